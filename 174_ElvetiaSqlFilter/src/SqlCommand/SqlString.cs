/*
 * Pairs rendered SQL text with its parameters. The one-argument constructor leaves SqlParameters
 * null, which CompositeExpression and GenericCommandComposer both check for.
 */
namespace Elvetia.SqlFilter.SqlCommand
{
    public class SqlString
    {
        private string m_sqlString;
        private SqlParameter[] m_parameters;

        public string Sql => m_sqlString;
        public SqlParameter[] SqlParameters => m_parameters;

        public SqlString(string sql)
        {
            m_sqlString = sql;
        }

        public SqlString(string sql, params SqlParameter[] sqlParameters) : this(sql)
        {
            m_parameters = sqlParameters;
        }
    }
}
