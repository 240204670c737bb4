/*
 * Renders a field is-null test. It takes no value, so its SqlString has no parameters and
 * SqlParameters stays null.
 */
using Elvetia.SqlFilter.Dialect;
using Elvetia.SqlFilter.SqlCommand;

namespace Elvetia.SqlFilter.Criterion
{
    public class NullExpression : ICriterion
    {
        private readonly string m_fieldName;

        public NullExpression(string fieldName)
        {
            m_fieldName = fieldName;
        }

        public SqlString ToSqlString(IDialect dialect)
        {
            // No placeholder is requested here, so the dialect's counter does not advance.
            var oper = dialect.GetOperator("is null");
            return new SqlString(string.Format("{0} {1}", m_fieldName, oper));
        }
    }
}
