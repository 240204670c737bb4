using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Beans;
using Beans.Commons;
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
    /// the sync server stand-in on its own database (db/99_syncml_cloud.sql).
    /// </summary>
    public class SyncPluginsTests
    {
        private static readonly DBConnectionParams Cloud = SyncMLServerStub.Database("syncml_cloud");

        // 099 job 1 and 213 jobs 1, 3, 4: Start (213 with a JWT from the cloud) pulls the doctor's patients changed on
        // the cloud into sync_queue; the pass downloads each into the local database and deletes its row.
        [Theory]
        [InlineData("Plugin_SyncPortable.dll", "cnJzcHdk")]
        [InlineData("Plugin_SyncML.dll", "cnJzcHdk")] // both read the password through Deda32W0.rrs_pwd_decrypt
        public void CloudPatientIsQueuedAndDownloaded(string pluginFile, string storedPwd)
        {
            string doctor = MilleBridgeUtility.getUid(7), patient = MilleBridgeUtility.getUid(22);
            using (var cloud = new MilleDbStorage(Cloud))
                Assert.True(cloud.SaveBeans(new List<object> { new pazienti { codice = patient, cognome = "BIANCHI", nome = "LIA" }, new nos_002 { codice = patient, pa_medi = doctor } }, DateTime.Now, true));
            Assert.Empty(RunPass(pluginFile, storedPwd, doctor, patient, true));
            using (var local = new MilleDbStorage(QueueJobsTests.Db))
                Assert.Equal("BIANCHI", local.LoadPatientInfoFromCodice(patient)?.cognome);
        }

        // 099 job 1 and 213 job 1, upload side: a patient the host queued as changed here ("C") is sent to the cloud.
        [Theory]
        [InlineData("Plugin_SyncPortable.dll", "cnJzcHdk")]
        [InlineData("Plugin_SyncML.dll", "cnJzcHdk")]
        public void LocallyChangedPatientIsUploaded(string pluginFile, string storedPwd)
        {
            string doctor = MilleBridgeUtility.getUid(7), patient = MilleBridgeUtility.getUid(22);
            using (var local = new MilleDbStorage(QueueJobsTests.Db))
                Assert.True(local.SaveBeans(new List<object> { new pazienti { codice = patient, cognome = "VERDI", nome = "ANNA" }, new nos_002 { codice = patient, pa_medi = doctor } }, DateTime.Now, true));
            using (var queue = new SyncQueueDao(QueueJobsTests.Db))
                queue.Put(new SyncQueue { Status = "N", Direction = "C", Type = "P", SubType = "", PatientId = new IdMwPatient(patient).IdEsa, UserId = new IdMwUser(doctor).IdEsa, TimeLast = DateTime.Now, DateUpd = DateTime.Now });
            Assert.Empty(RunPass(pluginFile, storedPwd, doctor, patient, false));
            using (var cloud = new MilleDbStorage(Cloud))
                Assert.Equal("VERDI", cloud.LoadPatientInfoFromCodice(patient)?.cognome);
        }

        // 099 job 2 and 213 job 1's gate: before the first send (no 7E or 1E token) Start leaves the sync off and
        // pulls nothing from the cloud (the doctor has an own patient here, so 213 asks nothing).
        [Theory]
        [InlineData("Plugin_SyncPortable.dll", "cnJzcHdk")]
        [InlineData("Plugin_SyncML.dll", "cnJzcHdk")]
        public void BeforeTheFirstSendNothingIsPulled(string pluginFile, string storedPwd)
        {
            string doctor = MilleBridgeUtility.getUid(7), patient = MilleBridgeUtility.getUid(22), own = MilleBridgeUtility.getUid(22);
            using (var cloud = new MilleDbStorage(Cloud))
                Assert.True(cloud.SaveBeans(new List<object> { new pazienti { codice = patient, cognome = "BIANCHI", nome = "LIA" }, new nos_002 { codice = patient, pa_medi = doctor } }, DateTime.Now, true));
            using (var local = new MilleDbStorage(QueueJobsTests.Db))
                Assert.True(local.SaveBeans(new List<object> { new pazienti { codice = own, cognome = "VERDI", nome = "ANNA" }, new nos_002 { codice = own, pa_medi = doctor } }));
            Assert.Empty(RunPass(pluginFile, storedPwd, doctor, patient, false, false));
        }

        /// <summary>
        /// Signs the doctor in (sync credentials stored, first send done: a 7E token), starts the plug-in as the host
        /// does against the stand-in, waits for the patient's row (when Start queues it), schedules a pass and
        /// returns the patient's rows left in sync_queue once they are gone or 20 s have passed (a pass every 5 s).
        /// </summary>
        private static List<SyncQueue> RunPass(string pluginFile, string storedPwd, string doctor, string patient, bool queuedByStart, bool firstSendDone = true)
        {
            var medico = new User { IdMw = new IdMwUser(doctor), CodiceFiscale = "NRESRA70A41" + doctor.Substring(0, 5), Tipo = TipoUtente.Medico };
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
            using (var local = new MilleDbStorage(QueueJobsTests.Db))
                Assert.True(local.SaveBeans(new List<object>
                {
                    new users { userid = doctor, cognomeuser = "NERI", ut_cf = medico.CodiceFiscale, tipo_utente = "T" },
                    new user_opzioni { userid = doctor, opzione = "syncenabled", valore = "true" },
                    new user_opzioni { userid = doctor, opzione = "PSSP_RRS_9", valore = "rrsuser|" + storedPwd },
                }));
            using (new SyncMLServerStub("http://127.0.0.1:18127/", Cloud, "rrsuser:rrspwd"))
            using (var queue = new SyncQueueDao(QueueJobsTests.Db))
            {
                if (firstSendDone)
                    new SyncClient.Sync(QueueJobsTests.Db, "rrsuser", "rrspwd", doctor).UpdatePatientSendingToken(doctor, null, DateTime.Now.AddDays(-1));
                var services = new PluginServices();
                string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, pluginFile);
                services.AddPlugin(file);
                var plugin = services.AvailablePlugins.Find(file).Instance;
                plugin.Connection = QueueJobsTests.Db;
                plugin.User = Globals.User;
                plugin.Start();
                string patientEsa = new IdMwPatient(patient).IdEsa;
                if (!firstSendDone)
                {
                    plugin.Stop();
                    return queue.GetList(patientEsa);
                }
                for (DateTime end = DateTime.Now.AddSeconds(20); queuedByStart && queue.GetList(patientEsa).Count == 0 && DateTime.Now < end; System.Threading.Thread.Sleep(100))
                    Application.DoEvents();
                Assert.Single(queue.GetList(patientEsa));
                // a pass now, and again every 5 s while the row waits, as the host's timer retries a pass that failed
                for (DateTime end = DateTime.Now.AddSeconds(20), next = DateTime.Now; queue.GetList(patientEsa).Count > 0 && DateTime.Now < end; System.Threading.Thread.Sleep(100))
                {
                    if (DateTime.Now >= next) { plugin.property_set("schedule_now", string.Empty); next = DateTime.Now.AddSeconds(5); }
                    Application.DoEvents();
                }
                plugin.Stop();
                return queue.GetList(patientEsa);
            }
        }
    }
}
