/*
 * Immutable triple of DbType, placeholder name and value, which a criterion produces and
 * GenericCommandComposer copies onto a provider parameter.
 */
using System.Data;

namespace Elvetia.SqlFilter.SqlCommand
{
    public class SqlParameter
    {
        private DbType m_type;
        private string m_name;
        private object m_value;

        public DbType Type => m_type;
        public string Name => m_name;
        public object Value => m_value;

        public SqlParameter(DbType dbType, string name, object value)
        {
            m_name = name;
            m_type = dbType;
            m_value = value;
        }
    }
}
