/*
 * Both dialects pass operators through unchanged and number placeholders from a per-instance
 * counter.
 */
namespace Elvetia.SqlFilter.Dialect
{
    public class PostGreSqlDialect : IDialect
    {
        private int m_incrementor;

        public string GetOperator(string op)
        {
            return op;
        }

        public string GetNewParameter()
        {
            // The post-increment makes the first name @0. The counter never resets, so one
            // instance keeps names unique across renders.
            return "@" + m_incrementor++;
        }
    }

    public class SqlServerDialect : IDialect
    {
        private int m_incrementor;

        public string GetOperator(string op)
        {
            return op;
        }

        public string GetNewParameter()
        {
            return "@" + m_incrementor++;
        }
    }
}
