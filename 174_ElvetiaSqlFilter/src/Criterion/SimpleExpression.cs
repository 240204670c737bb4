/*
 * Renders a binary comparison such as a = @0: the field name, then the dialect's form of the
 * operator, then a fresh placeholder bound to the value with its DbType.
 */
using System.Data;
using Elvetia.SqlFilter.Dialect;
using Elvetia.SqlFilter.SqlCommand;

namespace Elvetia.SqlFilter.Criterion
{
    public class SimpleExpression : ICriterion
    {
        private string m_fieldName;
        private DbType m_fieldDbType;
        private object m_fieldValue;
        private string m_op;

        public SimpleExpression(string fieldName, DbType dbType, object fieldValue, string op)
        {
            m_fieldName = fieldName;
            m_fieldDbType = dbType;
            m_fieldValue = fieldValue;
            m_op = op;
        }

        public SqlString ToSqlString(IDialect dialect)
        {
            var oper = dialect.GetOperator(m_op);
            // One placeholder is taken per render, so rendering the same criterion twice with one
            // dialect instance yields two different names.
            var parameter = dialect.GetNewParameter();
            return new SqlString(string.Format("{0} {1} {2}", m_fieldName, oper, parameter), new SqlParameter[] { new SqlParameter(m_fieldDbType, parameter, m_fieldValue) });
        }
    }
}
