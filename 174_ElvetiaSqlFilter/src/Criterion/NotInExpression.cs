/*
 * Renders a field NOT IN list test with one dialect-issued placeholder per value, all bound with
 * the same DbType.
 */
using System.Collections.Generic;
using System.Data;
using Elvetia.SqlFilter.Dialect;
using Elvetia.SqlFilter.SqlCommand;

namespace Elvetia.SqlFilter.Criterion
{
    public class NotInExpression : ICriterion
    {
        private string m_fieldName;
        private DbType m_dbType;
        private List<object> m_fieldValues;

        public NotInExpression(string fieldName, DbType dbType, List<object> fieldValues)
        {
            m_fieldName = fieldName;
            m_dbType = dbType;
            m_fieldValues = fieldValues;
        }

        public SqlString ToSqlString(IDialect dialect)
        {
            var parameters = new List<SqlParameter>();
            var parameterstr = "";
            var i = 0;
            // Each value gets a fresh placeholder in list order, so the i-th parameter matches the
            // i-th name in the text.
            foreach (var val in m_fieldValues)
            {
                i++;

                var parameter = dialect.GetNewParameter();
                parameters.Add(new SqlParameter(m_dbType, parameter, val));

                parameterstr += parameter;

                // The separator here is a bare comma, added after every value except the last, so
                // three values give @0,@1,@2.
                if (i < m_fieldValues.Count)
                {
                    parameterstr += ",";
                }
            }
            parameterstr = parameterstr.Trim();
            // The keyword is whatever the dialect returns for the key "not in", and the field name
            // is inserted as given.
            var result = string.Format("{0} {1} ({2})", m_fieldName, dialect.GetOperator("not in"), parameterstr);
            return new SqlString(result, parameters.ToArray());
        }
    }
}
