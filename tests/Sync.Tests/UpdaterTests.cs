using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Microsoft.Win32;
using MilleBridge;
using SyncMLLibCommon.updater;
using UpdateServer;
using Xunit;

namespace Sync.Tests
{
    public class UpdaterTests
    {
        static UpdaterTests()
        {
            // The updaters find the host database through the "milleps" DSN; this process keeps its registry apart.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "sync_tests_registry_" + Guid.NewGuid().ToString("N")));
            using (var dsn = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\milleps"))
            {
                var db = SyncMLLibCommonTests.Db;
                dsn.SetValue("Servername", db.HostName);
                dsn.SetValue("Port", db.PortNumber.ToString());
                dsn.SetValue("Database", db.DataBaseName);
                dsn.SetValue("Username", db.UserName);
                dsn.SetValue("Password", db.UserPassword);
            }
        }

        [Fact]
        public void InstallWebSystems_DownloadsAndRunsNewerSystemTableScripts()
        {
            string table = "upd_" + MilleBridgeUtility.getUid(8).ToLower();
            string folder = Path.Combine(Path.GetTempPath(), table);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, table + ".sql"), "CREATE TABLE " + table + " (id integer); INSERT INTO " + table + " VALUES (7);");
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            using (var storage = new MilleDbStorage(SyncMLLibCommonTests.Db))
            using (var server = new UpdateServerStub("http://127.0.0.1:" + port + "/", folder))
            {
                bool setRegion = string.IsNullOrEmpty(storage.GetRecuperaCodiceRegione());
                if (setRegion)
                    storage.SqlExecute("INSERT INTO elenco_tabelle (tabella, chiave1) VALUES ('opzioni\\regione', '090')");
                try
                {
                    var installer = InstallWebFactory.CreateWebInstaller(Beans.Enums.DataType.System, server.BaseUrl, null);
                    Assert.True(installer.VerifyUpdate().ExistUpdate);
                    installer.Execute();
                    Assert.Equal(7, Convert.ToInt32(storage.ScalarExecute("SELECT id FROM " + table)));
                    Assert.False(installer.VerifyUpdate().ExistUpdate);
                }
                finally
                {
                    storage.SqlExecute("DROP TABLE IF EXISTS " + table);
                    if (setRegion)
                        storage.SqlExecute("DELETE FROM elenco_tabelle WHERE tabella = 'opzioni\\regione'");
                }
            }
        }
    }
}
