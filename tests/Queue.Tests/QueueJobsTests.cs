using System;
using System.Collections.Generic;
using System.IO;
using Beans;
using Beans.Commons;
using DAO.Millewin;
using Elvetia.Millewin.Contract;
using Eu.Teltaza.MilleCommons.Beans;
using Microsoft.Win32;
using MilleBridge;
using MilleBridge.Queue;
using QueueConsumer;
using Utility;
using Xunit;

namespace Queue.Tests
{
    /// <summary>
    /// Queue plug-ins on MainQueuePlugin / PluginBASE as QueueConsumer (100) runs them: loaded from their Plugin_*.dll by
    /// its PluginServices, given the database and the signed-in user, started, a pass scheduled at once, on a row of the
    /// queue of the database that db/ creates.
    /// </summary>
    public class QueueJobsTests
    {
        internal static readonly DBConnectionParams Db = new DBConnectionParams
        {
            HostName = "127.0.0.1", PortNumber = 5432, DataBaseName = "millewin", UserName = "millewin", UserPassword = "millewin",
        };

        static QueueJobsTests()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "queuejobs-tests-" + Guid.NewGuid().ToString("N")));
            using (RegistryKey dsn = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\qj_tests"))
            {
                dsn.SetValue("Driver", "PostgreSQL Unicode");
                dsn.SetValue("Servername", Db.HostName);
                dsn.SetValue("Port", "5432");
                dsn.SetValue("Database", Db.DataBaseName);
                dsn.SetValue("Username", Db.UserName);
                dsn.SetValue("Password", Db.UserPassword);
            }
            using (RegistryKey db = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Database"))
                db.SetValue("Connectstring", "DSN=qj_tests");
        }

        /// <summary>Signs the doctor in as the host leaves the session and queues one row for them.</summary>
        internal static QueueEntry QueueRow(string project, string type, string status, string data, Dictionary<string, QueueParameter> parametri, string cf = "RSSMRA80A01H501U")
        {
            var medico = new User { IdMw = new IdMwUser("P" + MilleBridgeUtility.getUid(6)), CodiceFiscale = cf, CodiceRegione = "190", Tipo = TipoUtente.PRESCRIBENTE };
            var millewin = new DAO.Millewin.Millewin();
            millewin.Connetti("TEST", "QueueConsumer", null, null, Db);
            // The host's sign-in (DradeVia) stops at its hidden strings, so the session's user is set as it leaves it.
            typeof(DAO.Millewin.Millewin).GetField("user", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(millewin, medico);
            Globals.Millewin = millewin;
            Globals.User = new ACNUser(medico);
            var row = new QueueEntry
            {
                Id = Guid.NewGuid().ToString(), ProjectName = project, Status = status, UserIdMw = medico.IdMw, RecordType = type,
                Data = data, DataSend = (parametri ?? new Dictionary<string, QueueParameter>()).EncodeParameters(), DateIns = DateTime.Now, DateUpd = DateTime.Now,
            };
            using (var dao = new QueueConsumerDao(Db))
                dao.Create(row);
            return row;
        }

        internal static readonly List<string> Notices = new List<string>();

        internal static QueueEntry RunPass(string pluginFile, string rowId)
        {
            Notices.Clear();
            var services = new PluginServices();
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, pluginFile);
            services.AddPlugin(file);
            var plugin = services.AvailablePlugins.Find(file).Instance;
            plugin.Connection = Db;
            plugin.User = Globals.User;
            plugin.Notify += (s, na) => Notices.Add(na.Message);
            plugin.Start();
            plugin.property_set("schedule_now", string.Empty);
            plugin.Stop();
            using (var dao = new QueueConsumerDao(Db))
                return dao.Get(rowId);
        }

        private static List<string> Statuses(params QueueEntry[] rows)
        {
            using (var dao = new QueueConsumerDao(Db))
                return new List<QueueEntry>(rows).ConvertAll(r => dao.Get(r.Id)?.Status ?? "deleted");
        }

        private static QueueEntry Row(QueueEntry like, string project, string type, string status, DateTime updated)
        {
            var row = new QueueEntry { Id = Guid.NewGuid().ToString(), ProjectName = project, Status = status, UserIdMw = like.UserIdMw, RecordType = type, DataSend = like.DataSend, DateIns = updated, DateUpd = updated };
            using (var dao = new QueueConsumerDao(Db))
                dao.Create(row);
            return row;
        }

        // 109 jobs 2 and 4: a transient-mode THALES row is uploaded by SFTP to the row's server with the doctor's
        // password from PassMaker; a refused connection leaves it in error, a row naming no server is set aside.
        // Old closed THALES rows of the user are purged.
        [Fact]
        public void ThalesUploadToAnUnreachableServerLeavesTheRowInError()
        {
            string zip = Path.GetTempFileName();
            var p = new Dictionary<string, QueueParameter>();
            p.AddParameter("Userid", "41424344");
            p.AddParameter("CodiceFiscale", "RSSMRA80A01H501U");
            p.AddParameter("Server", "127.0.0.1");
            p.AddParameter("Filenamepath", zip);
            p.AddParameter("DataEstrazione", "2024-01-31 10:00");
            p.AddParameter("modo", "TRANSITORIO_DORDENEX");
            var row = QueueRow("THALES", "C", "N", "", p);
            var old = Row(row, "THALES", "C", "S", DateTime.Now.AddDays(-30));
            p.Remove("Server");
            var noServer = Row(new QueueEntry { UserIdMw = row.UserIdMw, DataSend = p.EncodeParameters() }, "THALES", "C", "N", DateTime.Now);

            QueueEntry done = RunPass("Plugin_Invio_DORDENEX.dll", row.Id);

            Assert.True(done.Status == "E", done.Status + " " + done.Response);
            Assert.Equal(new List<string> { "deleted", "W" }, Statuses(old, noServer));
        }

        // 025 jobs 1 and 2: a TELBELIA row registers its signed prescription on SIST and a SIST_DEL row cancels its IUP
        // (the CDA's id), both through the host bus; each row is then marked sent. A prescription SIST refuses (one
        // already registered) is not.
        [Fact]
        public void SistRegistersAndCancelsPrescriptionsAndMarksTheRowsSent()
        {
            var p = new Dictionary<string, QueueParameter>();
            p.AddParameter("codice_fisc_medico", "RSSMRA80A01H501U");
            p.AddParameter("codice_reg_medico", "160");
            p.AddParameter("codice_asl_medico", "114");
            var del = QueueRow("SIST_DEL", "C", "N", "<SETANNULLAPRESCRIZIONE><IUP>1600A4000123</IUP></SETANNULLAPRESCRIZIONE>", p);
            var reg = Row(del, "TELBELIA", "C", "N", DateTime.Now.AddMinutes(-1));
            reg.Blob = System.Text.Encoding.UTF8.GetBytes("<ClinicalDocument xmlns=\"urn:hl7-org:v3\"><id extension=\"1600A4000123\"/></ClinicalDocument>");
            var again = Row(del, "TELBELIA", "C", "N", DateTime.Now);
            again.Blob = reg.Blob;
            using (var dao = new QueueConsumerDao(Db))
            {
                dao.Update(reg);
                dao.Update(del); // rows go in order of update: the cancellation after the registration
                dao.Update(again);
            }
            ((User)Globals.Millewin.User).CodiceRegionale = "160";
            ((User)Globals.Millewin.User).CodiceAsl = "114";

            using (var bus = new HostBus.HostBusStub("http://127.0.0.1:10101/"))
            using (RegistryKey gate = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\mw_gate"))
            {
                global::Utility.HostBusSettings.Url = bus.BaseUrl;
                // The workstation signs with the self-signed certificate instead of a card (the host's mw_gate setting).
                gate.SetValue("SIST_self_signed_certificate", "1");
                try
                {
                    RunPass("Plugin_Telbelia_SIST.dll", del.Id);
                }
                finally
                {
                    gate.DeleteValue("SIST_self_signed_certificate");
                }
            }

            Assert.Equal(new List<string> { "S", "S", "W" }, Statuses(reg, del, again));
            Assert.Contains("Prescrizione inviata con successo.", Notices);
            Assert.Contains("Prescrizione 1600A4000123 ANNULLATA!", Notices);
        }

        // 052 job 2: the SOLE plug-in hands the row to the regional port (DRASARIO) for its prescriber and closes it
        // ("2"); with no certificate for the prescriber here the port cancels the send without failing it.
        [Fact]
        public void SolePassHandsTheRowToThePortAndClosesIt()
        {
            var p = new Dictionary<string, QueueParameter>();
            var row = QueueRow("MWPluginSOLE", "C", "N", "<ricetta/>", p);
            var medico = (User)Globals.Millewin.User;
            using (var c = new Npgsql.NpgsqlConnection(Db.ConnectionString()))
            using (var cmd = new Npgsql.NpgsqlCommand("INSERT INTO users (userid, ut_cf, ut_usl, tipo_utente) VALUES (@u, @cf, '080105', 'T')", c))
            {
                c.Open();
                cmd.Parameters.AddWithValue("u", medico.IdMw.IdStr);
                cmd.Parameters.AddWithValue("cf", medico.CodiceFiscale);
                cmd.ExecuteNonQuery();
            }
            p.AddParameter("type", "SATPE");
            p.AddParameter("user", medico.IdMw.IdEsa);
            row.DataSend = p.EncodeParameters();
            using (var dao = new QueueConsumerDao(Db))
                dao.Update(row);

            QueueEntry done = RunPass("Plugin_SOLE.dll", row.Id);

            Assert.Equal("2", done.Status);
            Assert.True(string.IsNullOrEmpty(done.Response), done.Response);
        }
    }
}
