using System;
using System.IO;
using System.Windows.Forms;
using Beans;
using Elvetia.Millewin.Contract;
using Elvetia.Queue.Consumer.Dao;
using Eu.Teltaza.MilleCommons.Beans;
using Microsoft.Win32;
using MyHealthBook.Client;
using MyHealthBook.Web.Api.Dto;
using Npgsql;
using QueueConsumer;
using Utility;
using Xunit;

namespace Queue.Tests
{
    public class EPrescriptionDispacherTests
    {
        // 007 jobs 2 and 5: on start the old sent rows of queue.db3 are purged; on the timer's pass a SyncMB row
        // of a patient the health book knows is sent there from the local record and marked sent.
        [Fact]
        public void SyncMbRowUpdatesTheHealthBookPatientAndOldRowsArePurged()
        {
            string uid = "P" + MilleBridge.MilleBridgeUtility.getUid(6), codice = "E" + Guid.NewGuid().ToString("N").Substring(0, 21);
            string cf = "VRDDAA70B43H501" + uid.Substring(1, 1);
            var medico = new User { IdMw = new IdMwUser(uid), CodiceFiscale = "RSSMRA70A01H501U", Username = "mario", Password = "pw1", Tipo = TipoUtente.Dottore };
            var millewin = new DAO.Millewin.Millewin();
            millewin.Connetti("TEST", "QueueConsumer", medico, QueueJobsTests.Db);
            Globals.Millewin = millewin;
            Globals.User = new ACNUser(medico);
            using (var cnn = new NpgsqlConnection("Host=127.0.0.1;Port=5432;Database=millewin;Username=millewin;Password=millewin"))
            {
                cnn.Open();
                foreach (var sql in new[]
                {
                    "INSERT INTO pazienti (codice, cognome, nome, codice_fiscale, sesso, nascita, pa_convenzione) VALUES (@p, 'Verdi', 'Ada', @cf, 'F', '1970-02-03', 'S')",
                    "INSERT INTO nos_002 (codice, pa_medi, pa_dscelta, email) VALUES (@p, @u, now() - interval '30 days', 'ada@x.it')",
                    "INSERT INTO user_opzioni (userid, opzione, valore) VALUES (@u, 'is_pridadex_attivo', 'True'), (@u, 'user_healthbook', 'mario'), (@u, 'password_healthbook', 'pw1')",
                })
                    using (var cmd = new NpgsqlCommand(sql, cnn))
                    {
                        cmd.Parameters.AddWithValue("p", codice);
                        cmd.Parameters.AddWithValue("cf", cf);
                        cmd.Parameters.AddWithValue("u", uid);
                        cmd.ExecuteNonQuery();
                    }
            }
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "queue.db3"));
            var queue = new SQLiteQueueDao("Mono.Data.Sqlite", "Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "queue.db3") + ";Version=3;");
            queue.CheckDb();
            QueueEntry row = queue.Create(new QueueEntry { ProjectName = "SyncMB", Status = "N", RecordType = "S", Subtype = "S", UserIdMw = medico.IdMw, CertificateName = GenericUtils.ConvertToHex(codice), DateIns = DateTime.Now, DateUpd = DateTime.Now });
            QueueEntry old = queue.Create(new QueueEntry { ProjectName = "SyncML", Status = "S", RecordType = "S", Subtype = "S", UserIdMw = medico.IdMw, CertificateName = "00", DateIns = DateTime.Now.AddDays(-3), DateUpd = DateTime.Now.AddDays(-3) });

            using (var api = new MyHealthBookApi.HealthBookApiStub("http://127.0.0.1:18141/"))
            using (RegistryKey gate = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\mw_gate"))
            {
                gate.SetValue("pridadex_urltest", api.BaseUrl);
                new HealthBookClient(api.BaseUrl, 10000).SetDoctor(new DoctorDto2 { CodiceFiscale = medico.CodiceFiscale, Username = "mario", Password = "pw1" }, "key", "secret");
                var doctor = new HealthBookClient(api.BaseUrl, "mario", "pw1", 10000);
                string token = doctor.JwtLogin("mario", "pw1", "T");
                doctor.SetPatient(token, new PatientDto3 { CodiceFiscale = cf, Cognome = "Old", Nome = "Ada" });
                Assert.Null(doctor.GetPatient(token, cf).Misure);

                var services = new PluginServices();
                string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugin_ePrescriptionDispacher.dll");
                services.AddPlugin(file);
                var plugin = services.AvailablePlugins.Find(file).Instance;
                plugin.Connection = QueueJobsTests.Db;
                plugin.User = Globals.User;
                plugin.Start();
                Assert.Null(queue.Get(old.Id));
                // The host's timer makes the pass (every 30 s, on the window thread).
                for (DateTime end = DateTime.Now.AddSeconds(40); queue.Get(row.Id).Status == "N" && DateTime.Now < end; System.Threading.Thread.Sleep(100))
                    Application.DoEvents();
                plugin.Stop();

                Assert.Equal("S", queue.Get(row.Id).Status);
                // Sent without updating the stored values: the health book keeps them and takes the measures.
                Assert.NotNull(doctor.GetPatient(token, cf).Misure);
            }
        }
    }
}
