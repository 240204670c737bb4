using System.Data.Common;

namespace Utility
{
    /// <summary>
    /// Connection settings of a host program PostgreSQL database (as held by its ODBC DSN);
    /// ConnectionString() gives the Npgsql form.
    /// </summary>
    public class DBConnectionParams
    {
        public string HostName { get; set; } = "127.0.0.1";
        public int PortNumber { get; set; } = 5432;
        public string DataBaseName { get; set; }
        public string UserName { get; set; }
        public string UserPassword { get; set; }
        /// <summary>Invariant name of the ADO.NET provider factory.</summary>
        public string Provider { get; set; } = "Npgsql";
        /// <summary>Seconds; 0 leaves the provider's default.</summary>
        public int TimeOut { get; set; }
        public string Schema { get; set; }
        /// <summary>Further "key=value;..." settings appended to the connection string.</summary>
        public string Optionalpars { get; set; }

        public string ConnectionString()
        {
            var b = new DbConnectionStringBuilder
            {
                ["Server"] = HostName,
                ["Port"] = PortNumber,
                ["Database"] = DataBaseName,
                ["User Id"] = UserName,
                ["Password"] = UserPassword,
            };
            if (TimeOut > 0) { b["Timeout"] = TimeOut; b["Command Timeout"] = TimeOut; }
            if (!string.IsNullOrEmpty(Schema)) b["Search Path"] = Schema;
            return string.IsNullOrEmpty(Optionalpars) ? b.ConnectionString : b.ConnectionString + ";" + Optionalpars.Trim(';');
        }
    }
}
