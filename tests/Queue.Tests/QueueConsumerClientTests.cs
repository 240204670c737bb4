using System;
using System.Collections.Generic;
using System.IO;
using Beans;
using Microsoft.Win32;
using MilleBridge.Queue;
using Utility;
using Xunit;

namespace Queue.Tests
{
    public class QueueConsumerClientTests
    {
        private static readonly DBConnectionParams Db = new DBConnectionParams
        {
            HostName = "127.0.0.1", PortNumber = 5432, DataBaseName = "millewin", UserName = "millewin", UserPassword = "millewin",
        };

        static QueueConsumerClientTests()
        {
            // The client finds the host database as the host program says: the registry's Connectstring
            // names a DSN. This process keeps its machine registry apart (MONO_REGISTRY_PATH), so the
            // other test projects' values are left alone.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "queue_tests_registry_" + Guid.NewGuid().ToString("N")));
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Database"))
                key.SetValue("Connectstring", "DSN=queue_tests");
            using (var dsn = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\queue_tests"))
            {
                dsn.SetValue("Servername", Db.HostName);
                dsn.SetValue("Port", "5432");
                dsn.SetValue("Database", Db.DataBaseName);
                dsn.SetValue("Username", Db.UserName);
                dsn.SetValue("Password", Db.UserPassword);
            }
        }

        [Fact]
        public void InsertQueuePutsANewEntryOnTheHostQueueAndSkipsAPendingSyncMbRepeat()
        {
            var user = new IdMwUser("Q" + Guid.NewGuid().ToString("N").Substring(0, 6));
            var patient = Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var client = new QueueConsumerClient.QueueConsumerClient())
            {
                string id = client.InsertQueue(null, patient, "", "S", "S", user.IdEsa, "<data/>", "SyncMB", "<parameters/>");

                Assert.Equal("", client.InsertQueue(null, patient, "", "S", "S", user.IdEsa, "<data/>", "SyncMB", "<parameters/>"));
                using (var dao = new QueueConsumerDao(Db))
                {
                    var entry = dao.Get(id);
                    Assert.Equal("N", entry.Status);
                    Assert.Equal(patient, entry.CertificateName);
                    Assert.Equal(1, dao.GetCount(null, new List<IdMwUser> { user }, null));
                }
            }
        }
    }
}
