/*
 * Renders a pattern match of a field against one string parameter, choosing the case-insensitive
 * or ordinary operator by a flag.
 */
using System.Data;
using Elvetia.SqlFilter.Dialect;
using Elvetia.SqlFilter.SqlCommand;

namespace Elvetia.SqlFilter.Criterion
{
    public class LikeExpression : ICriterion
    {
        private string m_fieldName;
        private string m_fieldValue;
        private bool m_caseInsensitive;

        public LikeExpression(string fieldName, string fieldValue, bool caseInsensitive)
        {
            m_fieldName = fieldName;
            m_fieldValue = fieldValue;
            m_caseInsensitive = caseInsensitive;
        }

        public SqlString ToSqlString(IDialect dialect)
        {
            // The flag picks which operator key the dialect is asked for, and PostGreSqlDialect
            // and SqlServerDialect return that key unchanged.
            var oper = m_caseInsensitive ? dialect.GetOperator("ilike") : dialect.GetOperator("like");
            var parameter = dialect.GetNewParameter();
            // The pattern, wildcards included, is bound as a DbType.String parameter instead of
            // being placed in the text.
            return new SqlString(string.Format("{0} {1} {2}", m_fieldName, oper, parameter), new SqlParameter[] { new SqlParameter(DbType.String, parameter, m_fieldValue) });
        }
    }
}
