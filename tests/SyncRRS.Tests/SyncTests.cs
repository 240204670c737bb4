extern alias SyncRRS216;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Reflection;
using System.IdentityModel.Tokens.Jwt;
using Microsoft.Win32;
using System.Security.Claims;
using ClientLibNewRRS;
using Microsoft.Extensions.Logging.Abstractions;
using NewRRS;
using NewRRSCloud;
using Npgsql;
using Xunit;

namespace SyncRRS.Tests
{
    public class SyncTests
    {
        private const string Local = "Host=127.0.0.1;Database=millewin;Username=millewin;Password=millewin";
        private const string Cloud = "Host=127.0.0.1;Database=newrrs_cloud;Username=millewin;Password=millewin";

        private static readonly string Install = Path.Combine(Path.GetTempPath(), "syncrrs_tests_" + Guid.NewGuid().ToString("N"));

        static SyncTests()
        {
            // A registry of this process only: the host program's database DSN, a second DSN for
            // the portable workstation, portable mode on, and the install folder (Millewin.Server).
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Install, "registry"));
            Directory.CreateDirectory(Path.Combine(Install, "NewRRS"));
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Elvetia-Teltaza\Database", "Connectstring", "DSN=millewin");
            foreach (string dsn in new[] { "millewin", "millewin_ws2" })
                foreach (var v in new[] { ("Servername", "127.0.0.1"), ("Port", "5432"), ("Database", dsn), ("Username", "millewin"), ("Password", "millewin") })
                    Registry.SetValue(@"HKEY_CURRENT_USER\Software\ODBC\ODBC.INI\" + dsn, v.Item1, v.Item2);
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\ElsaVel", "PRC_modalità_portatile", "yes");
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\Millewin.Server\CLSID", "", "{5E1A0001-0000-0000-0000-000000000001}");
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Classes\CLSID\{5E1A0001-0000-0000-0000-000000000001}\LocalServer32", "", Install + "/MILLEPAT.EXE");
        }

        internal static string Jwt(string cf)
        {
            var token = new JwtSecurityToken(claims: new[] { new Claim("certserialnumber", cf) }, expires: DateTime.UtcNow.AddHours(1));
            return new JwtSecurityTokenHandler().WriteToken(token);
        }

        internal static void Sql(string cs, string sql, params object[] values)
        {
            using (var c = new NpgsqlConnection(cs))
            {
                c.Open();
                using (var cmd = Command(sql, c, values)) cmd.ExecuteNonQuery();
            }
        }

        internal static object Scalar(string cs, string sql, params object[] values)
        {
            using (var c = new NpgsqlConnection(cs))
            {
                c.Open();
                using (var cmd = Command(sql, c, values)) return cmd.ExecuteScalar();
            }
        }

        // The values as @p0, @p1, ...
        private static NpgsqlCommand Command(string sql, NpgsqlConnection c, object[] values)
        {
            var cmd = new NpgsqlCommand(sql, c);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("p" + i, values[i]);
            return cmd;
        }

        private const string Ws2 = "Host=127.0.0.1;Database=millewin_ws2;Username=millewin;Password=millewin";

        private static void Clean()
        {
            // The test doctors (RRS...), their patients (RRSP...) and the service user 0000008
            // that Synchro_Doctor writes.
            foreach (string cs in new[] { Local, Cloud, Ws2 })
                Sql(cs, "DELETE FROM gettoni WHERE info_id LIKE 'RRS%'; DELETE FROM nos_002 WHERE codice LIKE 'RRSP%'; " +
                        "DELETE FROM pazienti WHERE codice LIKE 'RRSP%'; DELETE FROM users WHERE userid LIKE 'RRS%' OR userid = '0000008'; " +
                        "DELETE FROM figure WHERE fi_medi LIKE 'RRS%'; DELETE FROM delstory WHERE userid LIKE 'RRS%'; DELETE FROM autorizzazioni WHERE codice LIKE 'RRSP%'; " +
                        "DELETE FROM user_opzioni WHERE userid LIKE 'RRS%'");
        }

        private static string Sync(NewRRSCloudStub cloud, string db, string doctor)
        {
            using (var connection = new NpgsqlConnection(db))
            {
                connection.Open();
                MillewinDB.GetIstance(connection, null, NullLogger.Instance);
                var local = new MilleRRS(connection, false, NullLogger.Instance);
                var remote = new ClientNewRRS("RSSNNA70A41H501X", Jwt("RSSNNA70A41H501X"), NullLogger.Instance, cloud.BaseUrl);
                try { return new Synchro(NullLogger.Instance, null).Synchro_Doctor(doctor, local, remote, Synchro.synchro_type.FULL).Result; }
                finally { remote.Close(); }
            }
        }

        [Fact]
        public void Synchro_Doctor_moves_a_patient_between_two_workstations_through_the_cloud()
        {
            const string doctor = "RRS0001", patient = "RRSP001";
            Clean();
            foreach (string db in new[] { Local, Ws2 })
                Sql(db, "INSERT INTO users(userid, nomeuser, cognomeuser, tipo_utente, ut_cf, data_upd, time_last, datalog, datapass, time_accesso) " +
                        "VALUES (@p0, 'Anna', 'Rossi', 'T', 'RSSNNA70A41H501X', now(), now(), now(), now(), now())", doctor);
            Sql(Local, "INSERT INTO pazienti(codice, cognome, nome, nascita, data_upd, time_last) VALUES (@p0, 'Bianchi', 'Luca', '1980-05-01', now(), now()); " +
                       "INSERT INTO nos_002(codice, pa_medi, data_upd, time_last) VALUES (@p0, @p1, now(), now())", patient, doctor);
            using (var cloud = new NewRRSCloudStub("http://127.0.0.1:5081/", Cloud))
            {
                Assert.Equal("", Sync(cloud, Local, doctor));
                Assert.Equal("Bianchi", Scalar(Cloud, "SELECT cognome FROM pazienti WHERE codice = @p0", patient));
                Assert.Equal("", Sync(cloud, Ws2, doctor));
                Assert.Equal("Bianchi", Scalar(Ws2, "SELECT cognome FROM pazienti WHERE codice = @p0", patient));

                Sql(Ws2, "UPDATE pazienti SET cognome = 'Verdi', data_upd = now(), time_last = now() WHERE codice = @p0", patient);
                Assert.Equal("", Sync(cloud, Ws2, doctor));
                Assert.Equal("", Sync(cloud, Local, doctor));
                Assert.Equal("Verdi", Scalar(Local, "SELECT cognome FROM pazienti WHERE codice = @p0", patient));
            }
            Clean();
        }

        // A doctor in both databases and a patient of his only in the portable workstation's.
        private static void PortablePatient(string doctor, string patient)
        {
            Clean();
            foreach (string db in new[] { Local, Ws2 })
                Sql(db, "INSERT INTO users(userid, nomeuser, cognomeuser, tipo_utente, ut_cf, data_upd, time_last, datalog, datapass, time_accesso) " +
                        "VALUES (@p0, 'Marco', 'Neri', 'T', 'NREMRC60B02F205Y', now(), now(), now(), now(), now())", doctor);
            Sql(Ws2, "INSERT INTO pazienti(codice, cognome, nome, nascita, data_upd, time_last) VALUES (@p0, 'Gialli', 'Sara', '1975-02-03', now(), now()); " +
                     "INSERT INTO nos_002(codice, pa_medi, data_upd, time_last) VALUES (@p0, @p1, now(), now())", patient, doctor);
        }

        [Fact]
        public void doWork_aligns_the_portable_workstation_with_the_main_database()
        {
            const string doctor = "RRS0002", patient = "RRSP002";
            PortablePatient(doctor, patient);

            // As the host creates it through COM (examples/HostCom): the server exe's Main starts
            // first, then doWork, and getState is polled while the work runs.
            var output = new StringWriter();
            Console.SetOut(output);
            Type.GetType("HostCom.Program, HostCom").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new[] { "SyncNewRRSExe.class", "doWork", doctor, "millewin_ws2", "+", "while", "1", "getState" } });

            Assert.Equal("0", output.ToString().Trim());
            Assert.Equal("Gialli", Scalar(Local, "SELECT cognome FROM pazienti WHERE codice = @p0", patient));
            Clean();
        }

        [Fact]
        public void The_login_signs_in_at_the_cloud_address_of_the_registry_and_syncs_the_doctor()
        {
            const string doctor = "RRS0004", patient = "RRSP004";
            Clean();
            Sql(Local, "INSERT INTO users(userid, nomeuser, cognomeuser, tipo_utente, ut_cf, data_upd, time_last, datalog, datapass, time_accesso) " +
                       "VALUES (@p0, 'Anna', 'Rossi', 'T', 'RSSNNA70A41H501X', now(), now(), now(), now(), now()); " +
                       "INSERT INTO pazienti(codice, cognome, nome, nascita, data_upd, time_last) VALUES (@p1, 'Bianchi', 'Luca', '1980-05-01', now(), now()); " +
                       "INSERT INTO nos_002(codice, pa_medi, data_upd, time_last) VALUES (@p1, @p0, now(), now())", doctor, patient);
            // Under the name SyncMLUtility opens (with its trailing separator, which Mono keeps as another key in memory).
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ElsaVel\"))
            {
                key.SetValue("CLOUD_Endpoint", "127.0.0.1:5444");
                key.SetValue("NewRRS_Endpoint", "http://127.0.0.1:5084/");
            }
            // The stand-in's sign-in is HTTPS with its own certificate, which this process trusts.
            var certificate = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NewRRSCloud.pfx"), "");
            ServicePointManager.ServerCertificateValidationCallback = (s, c, chain, errors) => c.GetCertHashString() == certificate.GetCertHashString();
            using (var cloud = new NewRRSCloudStub("http://127.0.0.1:5084/", Cloud, null, "https://127.0.0.1:5444/", "rrsuser:rrspwd:RSSNNA70A41H501X"))
            using (var connection = new NpgsqlConnection(Local))
            {
                connection.Open();
                MillewinDB.GetIstance(connection, null, NullLogger.Instance);
                // As SyncNewRRSExe's login: the stored "user|encrypted password" through the cloud's sign-in.
                string userid = doctor;
                var remote = ClientNewRRS.CreateInstance(ref userid, "rrsuser|cnJzcHdk", true, NullLogger.Instance);
                Assert.Equal("", new Synchro(NullLogger.Instance, null).Synchro_Doctor(doctor, new MilleRRS(connection, false, NullLogger.Instance), remote, Synchro.synchro_type.FULL).Result);
                remote.Close();
                Assert.Equal("Bianchi", Scalar(Cloud, "SELECT cognome FROM pazienti WHERE codice = @p0", patient));
            }
            Clean();
        }

        [Fact]
        public void SyncRRS_NewCom_doWork_aligns_the_portable_workstation_with_the_main_database()
        {
            // 036 Com_RRSCaller's target (216, SyncRRS_New.dll) as the host creates it: its tray on an STA thread.
            const string doctor = "RRS0005", patient = "RRSP005";
            PortablePatient(doctor, patient);
            SyncRRS216::SyncRRS_New.SyncRRS_New component = null;
            var created = new ManualResetEventSlim();
            var tray = new Thread(() => { component = new SyncRRS216::SyncRRS_New.SyncRRS_New(); created.Set(); System.Windows.Forms.Application.Run(); }) { IsBackground = true };
            tray.SetApartmentState(ApartmentState.STA);
            tray.Start();
            created.Wait();
            component.doWork(doctor, "millewin_ws2");
            for (int i = 0; i < 600 && component.getState() == "1"; i++) Thread.Sleep(100);

            Assert.Equal("0", component.getState());
            Assert.Equal("Gialli", Scalar(Local, "SELECT cognome FROM pazienti WHERE codice = @p0", patient));
            Clean();
        }

        [Fact]
        public void SyncRRS_NewCom_tray_keeps_the_start_item_disabled_before_any_doWork()
        {
            // 216's tray menu before any doWork: no user to sync yet, so "Avvia la Sincro" is disabled.
            SyncRRS216::SyncRRS_New.SyncRRS_New component = null;
            var created = new ManualResetEventSlim();
            var tray = new Thread(() => { component = new SyncRRS216::SyncRRS_New.SyncRRS_New(); created.Set(); }) { IsBackground = true };
            tray.SetApartmentState(ApartmentState.STA);
            tray.Start();
            created.Wait();
            var icon = (System.Windows.Forms.NotifyIcon)component.GetType().GetField("notifyIcon1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(component);
            var start = icon.ContextMenuStrip.Items.Cast<System.Windows.Forms.ToolStripItem>().Single(i => i.Text == "Avvia la Sincro");
            Assert.False(start.Enabled);
        }

        [Fact]
        public void SyncRRS_NewCom_doWork_for_another_doctor_while_a_job_runs_leaves_the_running_jobs_doctor()
        {
            // 216: the host calls doWork for RRS0008 while a cloud sync job for RRS0007 is still running.
            SyncRRS216::SyncRRS_New.SyncRRS_New component = null;
            var created = new ManualResetEventSlim();
            var tray = new Thread(() => { component = new SyncRRS216::SyncRRS_New.SyncRRS_New(); created.Set(); System.Windows.Forms.Application.Run(); }) { IsBackground = true };
            tray.SetApartmentState(ApartmentState.STA);
            tray.Start();
            created.Wait();
            var type = component.GetType();
            Func<string, FieldInfo> field = name => type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static);
            var running = new System.Threading.Tasks.TaskCompletionSource<bool>();
            field("userid").SetValue(null, "RRS0007");
            field("pa_medi").SetValue(null, "RRS0007");
            field("MilleDSN").SetValue(null, "millewin");
            field("task").SetValue(null, running.Task);
            try
            {
                component.doWork("RRS0008", "millewin_ws2");
                Assert.Equal("RRS0007", field("pa_medi").GetValue(null));
                Assert.Equal("millewin", field("MilleDSN").GetValue(null));
            }
            finally
            {
                running.SetResult(true);
                field("task").SetValue(null, null);
            }
        }

        [Fact]
        public void A_received_patient_deletion_removes_only_a_patient_of_its_doctor()
        {
            // The cloud's deletion of RRSP010 sent for doctor RRS0009, who has another patient here.
            Clean();
            Sql(Cloud, "INSERT INTO delstory(ds_id, tabella, codice, riga_id, userid, accorpato_su, data_upd, time_last) VALUES ('RRSD009', 'pazienti', 'RRSP010', '', 'RRS0009', '', now(), now())");
            foreach (var (patient, doctor) in new[] { ("RRSP009", "RRS0009"), ("RRSP010", "RRS0010") })
                Sql(Local, "INSERT INTO pazienti(codice, cognome, nome, nascita, data_upd, time_last) VALUES (@p0, 'Bianchi', 'Luca', '1980-05-01', now(), now()); " +
                           "INSERT INTO nos_002(codice, pa_medi, userid, data_upd, time_last) VALUES (@p0, @p1, @p1, now(), now())", patient, doctor);
            Box deletion;
            using (var cloud = new NpgsqlConnection(Cloud))
            {
                cloud.Open();
                MillewinDB.GetIstance(cloud, null, NullLogger.Instance);
                var box = new Box();
                box.Parameters["table"] = "delstory";
                box.Codes["RRSD009"] = "";
                deletion = new MilleRRS(cloud, false, NullLogger.Instance).emit_table(box).Result;
            }
            deletion.Parameters["pa_medi"] = "RRS0009";
            using (var local = new NpgsqlConnection(Local))
            {
                local.Open();
                new MilleRRS(local, false, NullLogger.Instance).received_table(deletion).Wait();
            }
            Assert.Equal("Bianchi", Scalar(Local, "SELECT cognome FROM pazienti WHERE codice = 'RRSP010'"));
            Clean();
        }

        [Fact]
        public void emit_patients_selects_prescriptions_by_the_serving_ends_status_setting()
        {
            // A request for a patient's data with prescriptions, changed since a time or all of it,
            // from a client whose own status setting is empty: the serving end's setting chooses
            // the prescriptions.
            Sql(Local, "DELETE FROM app_queue WHERE id = 'RRSQ011'; INSERT INTO app_queue(id, patient_id, status, date_upd, time_last) VALUES ('RRSQ011', encode('RRSP011', 'hex'), 0, now(), now())");
            string setting = Settings.global.NEWRRS_APPQUEUE_STATUS;
            Settings.global.NEWRRS_APPQUEUE_STATUS = "status <> 9";
            try
            {
                foreach (string since in new[] { "2000-01-01 00:00:00", "" })
                    using (var connection = new NpgsqlConnection(Local))
                    {
                        connection.Open();
                        MillewinDB.GetIstance(connection, null, NullLogger.Instance);
                        var box = new Box();
                        box.Codes["RRSP011"] = since;
                        box.Parameters["SyncPrescriptionsEnabled"] = "yes";
                        box.Parameters["NEWRRS_APPQUEUE_STATUS"] = "";
                        byte[] rows = new MilleRRS(connection, false, NullLogger.Instance).emit_patients(box).Result.Data["app_queue"].ToByteArray();
                        Assert.Contains("RRSQ011", System.Text.Encoding.UTF8.GetString(rows));
                    }
            }
            finally
            {
                Settings.global.NEWRRS_APPQUEUE_STATUS = setting;
                Sql(Local, "DELETE FROM app_queue WHERE id = 'RRSQ011'");
            }
        }

        [Fact]
        public void Synchro_Doctor_stops_when_another_workstation_holds_the_doctors_sync_token()
        {
            Clean();
            Sql(Local, "INSERT INTO gettoni(gettone_id, origine, tipo, info_id, time_rilascio) VALUES ('SYNCHRO-RRS0003-9', 'E', '9', 'RRS0003', now_ts())");
            using (var connection = new NpgsqlConnection(Local))
            {
                connection.Open();
                MillewinDB.GetIstance(connection, null, NullLogger.Instance);
                var remote = new ClientNewRRS("RSSNNA70A41H501X", Jwt("RSSNNA70A41H501X"), NullLogger.Instance, "http://127.0.0.1:5082/");
                string result = new Synchro(NullLogger.Instance, null).Synchro_Doctor("RRS0003", new MilleRRS(connection, false, NullLogger.Instance), remote, Synchro.synchro_type.FULL).Result;
                Assert.Equal("concurrent_synchronization", result);
            }
            Clean();
        }

        [Fact]
        public void The_download_search_lists_the_cloud_patients_with_their_doctors_name()
        {
            // FormDonwloadPatients' "Cerca": the cloud's patient list, its doctor column made by the database's string().
            const string doctor = "RRS0006", patient = "RRSP006";
            Clean();
            Sql(Cloud, "INSERT INTO users(userid, nomeuser, cognomeuser, tipo_utente, ut_cf, data_upd, time_last, datalog, datapass, time_accesso) " +
                       "VALUES (@p0, 'Anna', 'Rossi', 'T', 'RSSNNA70A41H501X', now(), now(), now(), now(), now()); " +
                       "INSERT INTO pazienti(codice, cognome, nome, nascita, pa_convenzione, data_upd, time_last) VALUES (@p1, 'Bianchi', 'Luca', '1980-05-01', 'S', now(), now()); " +
                       "INSERT INTO nos_002(codice, pa_medi, data_upd, time_last) VALUES (@p1, @p0, now(), now()); " +
                       "INSERT INTO autorizzazioni(codice, tipo, attivata) VALUES (@p1, 'collaboratori', '1')", doctor, patient);
            using (var cloud = new NewRRSCloudStub("http://127.0.0.1:5085/", Cloud))
            {
                var remote = new ClientNewRRS("RSSNNA70A41H501X", Jwt("RSSNNA70A41H501X"), NullLogger.Instance, cloud.BaseUrl);
                var box = new Box();
                foreach (var p in new[] { ("cognome", "BIAN"), ("nome", ""), ("codice_fiscale", ""), ("pa_medi", doctor), ("LP", "NO"), ("H12", "YES") })
                    box.Parameters[p.Item1] = p.Item2;
                byte[] list = remote.get_download_patients_list(box).Result.Data["list_patients"].ToByteArray();
                remote.Close();
                Assert.Contains("Rossi Anna", System.Text.Encoding.UTF8.GetString(list));
            }
            Clean();
        }

        [Fact]
        public void The_download_search_lists_patients_without_authorisations_for_a_doctor_whose_network_option_allows_them()
        {
            // The doctor's user option rete_autorizza_non_registrati = 1: his patients are listed without an authorisation row.
            const string doctor = "RRS0012", patient = "RRSP012";
            Clean();
            Sql(Cloud, "INSERT INTO users(userid, nomeuser, cognomeuser, tipo_utente, ut_cf, data_upd, time_last, datalog, datapass, time_accesso) " +
                       "VALUES (@p0, 'Anna', 'Rossi', 'T', 'RSSNNA70A41H501X', now(), now(), now(), now(), now()); " +
                       "INSERT INTO pazienti(codice, cognome, nome, nascita, pa_convenzione, data_upd, time_last) VALUES (@p1, 'Bianchi', 'Luca', '1980-05-01', 'S', now(), now()); " +
                       "INSERT INTO nos_002(codice, pa_medi, data_upd, time_last) VALUES (@p1, @p0, now(), now()); " +
                       "INSERT INTO user_opzioni(userid, opzione, valore) VALUES (@p0, 'rete_autorizza_non_registrati', '1')", doctor, patient);
            using (var cloud = new NpgsqlConnection(Cloud))
            {
                cloud.Open();
                var box = new Box();
                foreach (var p in new[] { ("cognome", "BIAN"), ("nome", ""), ("codice_fiscale", ""), ("pa_medi", doctor), ("LP", "NO"), ("H12", "YES") })
                    box.Parameters[p.Item1] = p.Item2;
                byte[] list = new MilleRRS(cloud, false, NullLogger.Instance).get_download_patients_list(box).Result.Data["list_patients"].ToByteArray();
                Assert.Contains("Rossi Anna", System.Text.Encoding.UTF8.GetString(list));
            }
            Clean();
        }

        [Fact]
        public void UploadPatientsForZalveLia_writes_the_doctor_here_with_his_patient()
        {
            // The desktop database (millewin_ws2) holds the doctor and his patient; the doctor's code comes from Asso's registry.
            const string doctor = "RRS0013", patient = "RRSP013";
            Clean();
            Sql(Ws2, "INSERT INTO users(userid, nomeuser, cognomeuser, tipo_utente, ut_cf, data_upd, time_last, datalog, datapass, time_accesso) " +
                     "VALUES (@p0, 'Marco', 'Neri', 'T', 'NREMRC60B02F205Y', now(), now(), now(), now(), now()); " +
                     "INSERT INTO pazienti(codice, cognome, nome, nascita, data_upd, time_last) VALUES (@p1, 'Gialli', 'Sara', '1975-02-03', now(), now()); " +
                     "INSERT INTO nos_002(codice, pa_medi, data_upd, time_last) VALUES (@p1, @p0, now(), now()); " +
                     "CREATE TABLE IF NOT EXISTS tblanagrafica(codicefiscale text, mwcodmg text); DELETE FROM tblanagrafica; " +
                     "INSERT INTO tblanagrafica VALUES ('NREMRC60B02F205Y', @p0)", doctor, patient);
            var settings = (Settings.global.NEWRRS_MILLEWINDB_CONNECTIONSTRING, Settings.global.NEWRRS_ASSO_CONNECTIONSTRING, Settings.global.NEWRRS_APPQUEUE_STATUS);
            Settings.global.NEWRRS_MILLEWINDB_CONNECTIONSTRING = Settings.global.NEWRRS_ASSO_CONNECTIONSTRING = Ws2;
            Settings.global.NEWRRS_APPQUEUE_STATUS = "status <> 9";
            try
            {
                using (var cloud = new NpgsqlConnection(Cloud))
                {
                    cloud.Open();
                    MillewinDB.GetIstance(cloud, null, NullLogger.Instance);
                    var box = new Box();
                    box.Parameters["ut_cf"] = "NREMRC60B02F205Y";
                    box.Parameters["Codice"] = patient;
                    new MilleRRS(cloud, false, NullLogger.Instance).UploadPatientsForZalveLia(box).Wait();
                }
                Assert.Equal("Neri", Scalar(Cloud, "SELECT cognomeuser FROM users WHERE userid = @p0", doctor));
                Assert.Equal("Gialli", Scalar(Cloud, "SELECT cognome FROM pazienti WHERE codice = @p0", patient));
            }
            finally
            {
                (Settings.global.NEWRRS_MILLEWINDB_CONNECTIONSTRING, Settings.global.NEWRRS_ASSO_CONNECTIONSTRING, Settings.global.NEWRRS_APPQUEUE_STATUS) = settings;
            }
            Clean();
        }

        [Fact]
        public void ClientNewRRS_turns_a_cloud_error_reply_into_an_exception()
        {
            using (var cloud = new NewRRSCloudStub("http://127.0.0.1:5083/", Cloud))
            {
                var remote = new ClientNewRRS("RSSNNA70A41H501X", Jwt("RSSNNA70A41H501X"), NullLogger.Instance, cloud.BaseUrl);
                var box = new Box();
                box.Parameters["userid"] = "RRSNONE";
                var ex = Assert.ThrowsAny<Exception>(() => remote.get_id_sincro(box).Wait());
                Assert.Contains("Errore lato server cloud", ex.GetBaseException().Message);
                remote.Close();
            }
        }
    }
}
