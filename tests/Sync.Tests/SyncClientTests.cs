using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using MilleBridge;
using MilleBridge.DBModel;
using SyncMLServer;
using Utility;
using Xunit;

namespace Sync.Tests
{
    /// <summary>
    /// The cloud sync jobs (133 SyncClient as 031 SyncMLProcessor and 196 SyncCom run them) against the
    /// sync server stand-in on its own database (db/99_syncml_cloud.sql); the local side is millewin.
    /// </summary>
    public class SyncClientTests : IDisposable
    {
        private static readonly DBConnectionParams Cloud = SyncMLServerStub.Database("syncml_cloud");
        private readonly SyncMLServerStub server = new SyncMLServerStub("http://127.0.0.1:18125/", Cloud, "rrsuser:rrspwd");
        private readonly string doctor = MilleBridgeUtility.getUid(7);
        private readonly string patient = MilleBridgeUtility.getUid(22);

        public SyncClientTests()
        {
            // The process's own registry, with the "milleps" DSN of the host database (UpdaterTests).
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(UpdaterTests).TypeHandle);
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Database"))
                key.SetValue("Connectstring", "DSN=milleps");
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus"))
            {
                key.SetValue("CLOUD_Endpoint", "127.0.0.1");
                key.SetValue("CLOUD_Port", "18125/");
                key.SetValue("CLOUD_UseHttps", "false");
            }
            using (var local = new MilleDbStorage(SyncMLLibCommonTests.Db))
                Assert.True(local.SaveBeans(new List<object>
                {
                    new users { userid = doctor, cognomeuser = "NERI", ut_cf = "NRESRA70A41" + doctor.Substring(0, 5), tipo_utente = "T" },
                    new user_opzioni { userid = doctor, opzione = "syncenabled", valore = "true" },
                    new user_opzioni { userid = doctor, opzione = "PSSP_RRS_9", valore = "rrsuser|cnJzcHdk" },
                }));
        }

        [Fact]
        public void VerificaCredenziali_AcceptsTheAccount_RefusesAWrongPassword()
        {
            var sync = new SyncClient.Sync(SyncMLLibCommonTests.Db, "rrsuser", "rrspwd");
            Assert.True(sync.VerificaCredenziali("rrsuser", "rrspwd", "rrsuser", out int days));
            Assert.Equal(90, days);
            Assert.ThrowsAny<Exception>(() => sync.VerificaCredenziali("rrsuser", "wrong", "rrsuser", out days));
        }

        [Fact]
        public void VerificaCredenziali_LogsTheRequestWithoutThePassword()
        {
            var settings = DAO.Millewin.ManagerProxy.getInstance().PropertiesManager;
            settings.setResourceForNation(string.Empty, DAO.Millewin.ManagerProxy.LOG_WEBSERVICE, "1");
            try
            {
                Assert.True(new SyncClient.Sync(SyncMLLibCommonTests.Db, "rrsuser", "rrspwd").VerificaCredenziali("rrsuser", "rrspwd", "rrsuser", out int days));
            }
            finally
            {
                settings.setResourceForNation(string.Empty, DAO.Millewin.ManagerProxy.LOG_WEBSERVICE, "0");
            }
            string log = File.ReadAllText(Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "request_*.xml", SearchOption.AllDirectories)
                .Where(f => f.Contains("VerificaCredenziali")).OrderBy(File.GetLastWriteTime).Last());
            Assert.Contains("rrsuser", log);
            Assert.DoesNotContain("rrspwd", log);
        }

        [Fact]
        public void SendPatients_UploadsTheDoctorsPatientToTheCloud()
        {
            using (var local = new MilleDbStorage(SyncMLLibCommonTests.Db))
                Assert.True(local.SaveBeans(new List<object> { new pazienti { codice = patient, cognome = "VERDI", nome = "ANNA" }, new nos_002 { codice = patient, pa_medi = doctor } }));

            SyncMLProcessor.SendPatients.ExecuteWithBW(doctor, new List<string> { patient }, SyncMLLibCommonTests.Db, "rrsuser", "rrspwd", "", null, DateTime.Now);

            using (var cloud = new MilleDbStorage(Cloud))
                Assert.Equal("VERDI", cloud.LoadPatientInfoFromCodice(patient)?.cognome);
        }

        [Fact]
        public void ComSync_SyncPatient_UploadsAPatientWithItsAttachment()
        {
            // 196 MwSyncCom as the host calls it; the attachment row has no opening date, and its bean a property that is no column (userIdMw).
            using (var local = new MilleDbStorage(SyncMLLibCommonTests.Db))
                Assert.True(local.SaveBeans(new List<object> { new pazienti { codice = patient, cognome = "ROSA", nome = "LINA" }, new nos_002 { codice = patient, pa_medi = doctor } }));
            Sql(SyncMLLibCommonTests.Db, "INSERT INTO cart_immagini (codice, rowid, tabella, tipo, userid, data_upd, time_last) SELECT codice, codice, 'cart_visite', 'i', pa_medi, now(), now() FROM nos_002 WHERE codice = @p");
            var com = new SyncCom.ComSync();
            Assert.True(com.InitWithUserid("rrsuser", Deda32W0.rrs_pwd_crypt("rrspwd"), doctor));

            Assert.True(com.SyncPatient(new Beans.IdMwPatient(patient).IdEsa, false, false));
            Assert.Equal(doctor, Sql(Cloud, "SELECT userid FROM cart_immagini WHERE codice = @p"));
        }

        private object Sql(DBConnectionParams db, string sql)
        {
            using (var cnn = new Npgsql.NpgsqlConnection(db.ConnectionString()))
            using (var cmd = new Npgsql.NpgsqlCommand(sql, cnn))
            {
                cnn.Open();
                cmd.Parameters.AddWithValue("p", patient);
                return cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void DischargePatients_DownloadsAPatientOnlyOnTheCloud()
        {
            using (var cloud = new MilleDbStorage(Cloud))
                Assert.True(cloud.SaveBeans(new List<object> { new pazienti { codice = patient, cognome = "BIANCHI", nome = "LIA" }, new nos_002 { codice = patient, pa_medi = doctor } }));

            SyncMLProcessor.DischargePatients.ExecuteWithBW(doctor, new List<string> { patient }, SyncMLLibCommonTests.Db, "rrsuser", "rrspwd", "", null);

            using (var local = new MilleDbStorage(SyncMLLibCommonTests.Db))
                Assert.Equal("BIANCHI", local.LoadPatientInfoFromCodice(patient)?.cognome);
        }

        [Fact]
        public void SyncUser_PushesTheDoctorAndRecordsItsDeletionsToken()
        {
            // 014 and 031's user push: an empty local deletion history still completes (token saved, agendas next).
            var sync = new SyncClient.Sync(SyncMLLibCommonTests.Db, "rrsuser", "rrspwd", doctor);
            Assert.True(sync.SyncUser(new Beans.IdMwUser(doctor).IdEsa, false));
            Assert.NotEmpty(new SyncMLLibCommon.SyncEngine(SyncMLLibCommonTests.Db).tokens_get(doctor, MilleDbStorage.gettoni_origin_client, SyncMLContract.TipoGettone.PazienteCancellato));
        }

        [Fact]
        public void ComSync_Init_SignsInWithTheAccountAlone()
        {
            // 196 Init(user, password), the host's call without a userid.
            Assert.True(new SyncCom.ComSync().Init("rrsuser", Deda32W0.rrs_pwd_crypt("rrspwd")));
        }

        [Fact]
        public void ComSync_InitLetsTheSearchWindowRenewItsToken()
        {
            // 196 FindPatient: the search window renews its Basic header's token through the Sync that ComSync's Init built.
            var sync = new SyncClient.Sync();
            Assert.True(sync.Init("rrsuser", Deda32W0.rrs_pwd_crypt("rrspwd")));
            Assert.True(GenericUtils.IsValidJwt(sync.VerifyAndRenewToken("rrsuser:rrspwd")));
        }

        [Fact]
        public void NetPatientSearch_BuiltFromAHeader_SearchesWithItsBasicCredential()
        {
            // 196's search window built from the user, a Basic header, the searcher and a proxy (no Sync): the search goes out with that header.
            using (var cloud = new MilleDbStorage(Cloud))
                Assert.True(cloud.SaveBeans(new List<object> { new pazienti { codice = patient, cognome = "GIALLI", nome = "EVA" }, new nos_002 { codice = patient, pa_medi = doctor } }));
            using (var local = new MilleDbStorage(SyncMLLibCommonTests.Db))
                Assert.True(local.SaveBeans(new List<object> { new user_opzioni { userid = doctor, opzione = "cloudenabled", valore = "True" } }));
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus"))
                key.SetValue("CLOUD_Enabled", "true");
            var header = new SyncMLContract.SyncMLHdr { Credential = new SyncMLContract.SyncMLHCred { Type = SyncMLContract.SyncMLHCredType.Basic, Data = "rrsuser:rrspwd" } };
            var user = new MilleBridge.Adapter.UserAdapter(SyncMLLibCommonTests.Db).GetUserFromId(doctor);
            using (var form = new SyncCom.VelneVel.frmNetPatientSearch(doctor, user, header, new SyncCom.VelneVel.NetSearch(SyncMLLibCommonTests.Db), null))
            {
                const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                form.GetType().GetMethod("Ricerca", flags).Invoke(form, new object[] { "", "GIALLI", "", false, -1 });
                var found = (List<Beans.PazienteNet>)form.GetType().GetField("resultsPatientSearch", flags).GetValue(form);
                Assert.Equal(patient, found.Single().codice);
            }
        }

        [Fact]
        public void ComSync_GetSyncInfo_ReportsTheUsersSyncModes()
        {
            string info = new SyncCom.ComSync().GetSyncInfo(doctor, "", "");
            Assert.Contains("syncenabled: True", info);
            Assert.Contains("NewRRS_cloud_enabled: False", info);
        }

        public void Dispose()
        {
            server.Dispose();
            foreach (var db in new[] { SyncMLLibCommonTests.Db, Cloud })
                using (var storage = new MilleDbStorage(db))
                {
                    Sql(db, "DELETE FROM cart_immagini WHERE codice = @p");
                    new MilleBridge.Adapter.PazienteAdapter(db).DeletePatient(patient, true);
                    storage.DeleteGettoni(patient);
                    storage.SqlExecute("DELETE FROM user_opzioni WHERE userid = '" + doctor + "'");
                    storage.SqlExecute("DELETE FROM users WHERE userid = '" + doctor + "'");
                    storage.DeleteGettoni(doctor);
                }
        }
    }
}
