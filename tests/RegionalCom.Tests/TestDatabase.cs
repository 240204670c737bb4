using Microsoft.Win32;
using Npgsql;

namespace RegionalCom.Tests
{
    /// <summary>The host's database as the components find it: the DSN of the database db/ creates.</summary>
    internal static class TestDatabase
    {
        internal static void Sql(string sql)
        {
            Scalar(sql);
        }

        internal static object Scalar(string sql)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Database"))
                key.SetValue("Connectstring", "DSN=regionalcom_tests");
            using (var dsn = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\regionalcom_tests"))
            {
                dsn.SetValue("Servername", "127.0.0.1");
                dsn.SetValue("Port", "5432");
                dsn.SetValue("Database", "millewin");
                dsn.SetValue("Username", "millewin");
                dsn.SetValue("Password", "millewin");
            }
            using (var cnn = new NpgsqlConnection("Server=127.0.0.1;Port=5432;Database=millewin;User Id=millewin;Password=millewin"))
            using (var cmd = new NpgsqlCommand(sql, cnn))
            {
                cnn.Open();
                return cmd.ExecuteScalar();
            }
        }
    }
}
