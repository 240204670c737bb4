using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using Beans;
using Elvetia.NORVATEC.RemotableObjects;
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

        /// <summary>QueueConsumer's IPC server, as Monitor registers it, in an application domain of its own; its observer keeps what it is sent.</summary>
        private class QueueConsumerServer : IObserver
        {
            public static void Start()
            {
                ChannelServices.RegisterChannel(new IpcChannel(new Hashtable { { "portName", "QUEUE_CONSUMER_SERVER_IpcChannel" } }, null, null), false);
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(MyRemotableObject), "QueueConsumerServer", WellKnownObjectMode.Singleton);
                Cache.Attach(new QueueConsumerServer());
            }

            public void SendMessage(string message) => AppDomain.CurrentDomain.SetData("received", AppDomain.CurrentDomain.GetData("received") + message + ";");

            public string SendMessageAndWaitForResponse(string message)
            {
                SendMessage(message);
                return "YES|";
            }
        }

        [Fact]
        public void LogoutAndPropertySetReachQueueConsumerThroughItsProxy()
        {
            AppDomain queueConsumer = AppDomain.CreateDomain("QueueConsumer", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                queueConsumer.DoCallBack(QueueConsumerServer.Start);
                using (var client = new QueueConsumerClient.QueueConsumerClient())
                {
                    client.Logout("QTEST01");
                    client.PropertySet("schedule_now", "1");
                    for (int i = 0; i < 100 && !Convert.ToString(queueConsumer.GetData("received")).Contains("SET"); i++) Thread.Sleep(50);
                }
                Assert.Equal("DIES;SET|schedule_now|1;", queueConsumer.GetData("received"));
            }
            finally
            {
                AppDomain.Unload(queueConsumer);
            }
        }

        // Login with the start flag ends the QueueConsumer that runs (under Mono a mono-sgen process) before it
        // starts one from the host's folder. The host's side runs in a domain of its own, whose unloading ends
        // its pending CONNECT.
        [Fact]
        public void LoginWithTheStartFlagRestartsTheRunningQueueConsumer()
        {
            var start = new System.Diagnostics.ProcessStartInfo("mono", "QueueConsumer.exe") { WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory, UseShellExecute = false };
            start.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "db", "registry"));
            var running = System.Diagnostics.Process.Start(start);
            AppDomain host = AppDomain.CreateDomain("Host", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                Assert.False(running.WaitForExit(3000));
                host.DoCallBack(() => new QueueConsumerClient.QueueConsumerClient().Login("utente", "segreta", new IdMwUser("QLOGIN1").IdEsa, "M", true, true));
                Assert.True(running.WaitForExit(10000));
            }
            finally
            {
                AppDomain.Unload(host);
                GenericUtils.FindAndKillProcess("QueueConsumer");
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

        [Fact]
        public void APatientSyncWithoutAPatientQueuesTheDoctorsRequest()
        {
            var user = new IdMwUser("Q" + Guid.NewGuid().ToString("N").Substring(0, 6));
            using (var client = new QueueConsumerClient.QueueConsumerClient())
                Assert.True(client.InsertQueuePatient(user.IdEsa, "Sync", ""));
            using (var dao = new MilleBridge.QueueAdapter.SyncQueueDao(Db))
                Assert.Single(dao.GetList(user), r => string.IsNullOrEmpty(r.PatientId) && r.Type == "P");
        }
    }
}
