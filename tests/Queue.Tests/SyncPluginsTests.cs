using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Beans;
using Elvetia.Millewin.Contract;
using Eu.Teltaza.MilleCommons.Beans;
using Microsoft.Win32;
using MilleBridge;
using MilleBridge.DBModel;
using MilleBridge.QueueAdapter;
using QueueConsumer;
using SyncMLServer;
using Utility;
using Xunit;

namespace Queue.Tests
{
    /// <summary>
    /// The cloud sync plug-ins 099 (Plugin_SyncPortable) and 213 (Plugin_SyncML) as QueueConsumer runs them, against
    /// the sync server stand-in on its own database (db/99_syncml_cloud.sql), a doctor whose first send is done.
    /// </summary>
    public class SyncPluginsTests
    {
        private static readonly DBConnectionParams Cloud = SyncMLServerStub.Database("syncml_cloud");

        // 099 job 1 and 213 jobs 1/3: Start pulls the doctor's patients changed on the cloud into sync_queue, the
        // pass downloads each into the local database and deletes its row.
        [Theory]
        [InlineData("Plugin_SyncPortable.dll", "rrspwd")]
        [InlineData("Plugin_SyncML.dll", "cnJzcHdk")] // 213 reads the password through Deda32W0.rrs_pwd_decrypt
        public void CloudPatientIsQueuedAndDownloaded(string pluginFile, string storedPwd)
        {
            var fa = new log4net.Appender.FileAppender { File = "/tmp/syncplug.log", Layout = new log4net.Layout.PatternLayout("%logger %message%newline"), AppendToFile = true }; fa.ActivateOptions(); log4net.Config.BasicConfigurator.Configure(fa); //DBG
            string doctor = MilleBridgeUtility.getUid(7), patient = MilleBridgeUtility.getUid(22);
            var medico = new User { IdMw = new IdMwUser(doctor), CodiceFiscale = "NRESRA70A41H501U", Tipo = TipoUtente.Medico };
            var millewin = new DAO.Millewin.Millewin();
            millewin.Connetti("TEST", "QueueConsumer", medico, QueueJobsTests.Db);
            Globals.Millewin = millewin;
            Globals.User = new ACNUser(medico);
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus"))
            {
                key.SetValue("CLOUD_Endpoint", "127.0.0.1");
                key.SetValue("CLOUD_Port", "18127/");
                key.SetValue("CLOUD_UseHttps", "false");
                key.SetValue("CLOUD_Enabled", "true");
            }
            using (var server = new SyncMLServerStub("http://127.0.0.1:18127/", Cloud, "rrsuser:rrspwd"))
            {
                using (var local = new MilleDbStorage(QueueJobsTests.Db))
                    Assert.True(local.SaveBeans(new List<object>
                    {
                        new users { userid = doctor, cognomeuser = "NERI", ut_cf = medico.CodiceFiscale, tipo_utente = "T" },
                        new user_opzioni { userid = doctor, opzione = "syncenabled", valore = "true" },
                        new user_opzioni { userid = doctor, opzione = "PSSP_RRS_9", valore = "rrsuser|" + storedPwd },
                    }));
                using (var cloud = new MilleDbStorage(Cloud))
                    Assert.True(cloud.SaveBeans(new List<object>
                    {
                        new pazienti { codice = patient, cognome = "BIANCHI", nome = "LIA" }, new nos_002 { codice = patient, pa_medi = doctor },
                    }));
                // The first send is done: the doctor has a patient-sending token (7E).
                new SyncClient.Sync(QueueJobsTests.Db, "rrsuser", "rrspwd", doctor).UpdatePatientSendingToken(doctor, null, DateTime.Now.AddDays(-1));

                var services = new PluginServices();
                string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, pluginFile);
                services.AddPlugin(file);
                var plugin = services.AvailablePlugins.Find(file).Instance;
                plugin.Connection = QueueJobsTests.Db;
                plugin.User = Globals.User;
                plugin.Start();
                using (var queue = new SyncQueueDao(QueueJobsTests.Db))
                {
                    for (DateTime end = DateTime.Now.AddSeconds(20); queue.GetList(new IdMwPatient(patient).IdEsa).Count == 0 && DateTime.Now < end; System.Threading.Thread.Sleep(100))
                        Application.DoEvents();
                    Assert.Single(queue.GetList(new IdMwPatient(patient).IdEsa));
                    plugin.property_set("schedule_now", string.Empty);
                    for (DateTime end = DateTime.Now.AddSeconds(20); queue.GetList(new IdMwPatient(patient).IdEsa).Count > 0 && DateTime.Now < end; System.Threading.Thread.Sleep(100))
                        Application.DoEvents();
                    plugin.Stop();
                    Assert.Empty(queue.GetList(new IdMwPatient(patient).IdEsa));
                }
                using (var local = new MilleDbStorage(QueueJobsTests.Db))
                    Assert.Equal("BIANCHI", local.LoadPatientInfoFromCodice(patient)?.cognome);
            }
        }
    }
}
