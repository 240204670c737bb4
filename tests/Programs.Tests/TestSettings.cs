using System;
using System.IO;
using Microsoft.Win32;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Programs.Tests
{
    /// <summary>
    /// The host's settings as the programs read them, in a registry of this process (and of the
    /// programs it starts) only: the DSN of the database db/ creates.
    /// </summary>
    internal static class TestSettings
    {
        internal const string Cnn = "Server=127.0.0.1;Port=5432;Database=millewin;User Id=millewin;Password=millewin";

        static TestSettings()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "programs_tests_" + Guid.NewGuid().ToString("N")));
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Database"))
                key.SetValue("Connectstring", "DSN=programs_tests");
            using (var dsn = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\programs_tests"))
            {
                dsn.SetValue("Servername", "127.0.0.1");
                dsn.SetValue("Port", "5432");
                dsn.SetValue("Database", "millewin");
                dsn.SetValue("Username", "millewin");
                dsn.SetValue("Password", "millewin");
            }
        }

        internal static void Init() { }

        internal static void Sql(string sql)
        {
            using (var cnn = new NpgsqlConnection(Cnn))
            using (var cmd = new NpgsqlCommand(sql, cnn))
            {
                cnn.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }
}
