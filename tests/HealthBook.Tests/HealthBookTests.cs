using System;
using System.Collections.Generic;
using System.Linq;
using Beans;
using HealthBook;
using HealthBook.Manager.Services;
using HostBus;
using MilleBridge.Adapter;
using Npgsql;
using Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HealthBook.Tests
{
    /// <summary>The health-book jobs: the COM start on the host bus (130) and the patient view / measures / register of PazienteService (165) on the db/ database.</summary>
    public class HealthBookTests
    {
        private static readonly DBConnectionParams Db = new DBConnectionParams
        {
            HostName = "127.0.0.1", PortNumber = 5432, DataBaseName = "millewin", UserName = "millewin", UserPassword = "millewin",
        };

        private static string NewPatient()
        {
            string p = "HB" + Guid.NewGuid().ToString("N").Substring(0, 20);
            using (var cnn = new NpgsqlConnection("Host=127.0.0.1;Port=5432;Database=millewin;Username=millewin;Password=millewin"))
            {
                cnn.Open();
                foreach (var sql in new[]
                {
                    "INSERT INTO pazienti (codice, cognome, nome, codice_fiscale, sesso, nascita, pa_convenzione) VALUES (@p, 'Verdi', 'Ada', @p, 'F', '1970-02-03', 'S')",
                    "INSERT INTO nos_002 (codice, pa_medi, pa_dscelta) VALUES (@p, 'MEDHB01', now() - interval '30 days')",
                })
                    using (var cmd = new NpgsqlCommand(sql, cnn))
                    {
                        cmd.Parameters.AddWithValue("p", p);
                        cmd.ExecuteNonQuery();
                    }
            }
            return p;
        }

        [Fact]
        public void Start_TellsTheHostBusWhichPatientToOpen()
        {
            using (var bus = new HostBusStub("http://127.0.0.1:18132/"))
            {
                HostBusSettings.Url = bus.BaseUrl;
                new SalutePersonale(Db).Start("medico", "pwd", "MMG", "PAZ42");

                Assert.Equal("\"PAZ42\"", MW_SessionParams.Get("SALUTE_PERSONALE_PATIENT"));
            }
        }

        [Fact]
        public void PatientSentToTheApp_IsNotSentAgainWhileUnchanged()
        {
            using (var api = new MyHealthBookApi.HealthBookApiStub("http://127.0.0.1:18133/"))
            using (new SalutePersonale(Db))   // the COM object the host creates first sets up the health-book log
            {
                new MyHealthBook.Client.HealthBookClient(api.BaseUrl, 10000).SetDoctor(new MyHealthBook.Web.Api.Dto.DoctorDto2 { CodiceFiscale = "RSSMRA70A01H501U", Username = "mario", Password = "pw1" }, "key", "secret");
                var auth = new MMGAuthentication(api.BaseUrl, new User(), 10000, null);
                auth.JwtToken = auth.GetJwtToken("mario", "pw1");
                string cf = "P" + Guid.NewGuid().ToString("N").Substring(0, 15).ToUpper();
                var dto = new MyHealthBook.Web.Api.Dto.PatientDto4 { CodiceFiscale = cf + " ", Cognome = "Verdi", Nome = "Ada" };

                new MMGCrud().setPatientWithCheckLastSend(auth, dto, Db, "MEDHB01", cf);
                Assert.Equal(cf, new MMGCrud().getPaziente(auth, cf + " ").CodiceFiscale);

                api.Dispose();   // a call now would fail
                new MMGCrud().setPatientWithCheckLastSend(auth, dto, Db, "MEDHB01", cf);
            }
        }

        [Fact]
        public void MeasuresWrittenBack_AppearInThePatientView_ButNotThoseOfTheApp()
        {
            string p = NewPatient();
            var ps = new PazienteService(Db);
            ps.SetPesoPaziente(new Peso { IdPazienteMw = new IdMwPatient(p), IdMedico = new IdMwUser("MEDHB01"), Valore = "71", UnitaMisura = "kg", DataEsecuzione = DateTime.Today });
            ps.SetPesoPaziente(new Peso { IdPazienteMw = new IdMwPatient(p), IdMedico = new IdMwUser("MILBOOK"), Valore = "99", UnitaMisura = "kg", DataEsecuzione = DateTime.Today });
            ps.SetMisurePressionePaziente(new MisurePressione { IdPazienteMw = new IdMwPatient(p), IdMedico = new IdMwUser("MEDHB01"), Massima = "130", Minima = "80", DataEsecuzione = DateTime.Today });

            PazienteMW view = ps.GetPazienteById(new IdMwPatient(p));

            Assert.Equal("Verdi", view.Cognome);
            Assert.Equal(new[] { "71" }, view.RilevazioniPeso.Select(x => x.Valore).ToArray());
            Assert.Equal("130", view.Pressioni.Single().Massima);
        }

        [Fact]
        public void Enrolment_CountsOnlyRegister0037StillOpen()
        {
            string p = NewPatient();
            var ps = new PazienteService(Db);
            Assert.False(ps.IsPazienteArruolato(new IdMwPatient(p)));

            var registro = new Registro { Id = MilleBridge.MilleBridgeUtility.getUid6(), IdPazienteMw = new IdMwPatient(p), IdMedico = new IdMwUser("MEDHB01"), NumeroRegistro = "0037", DataAutorizzazione = DateTime.Today.AddDays(-10), DataFineAutorizzazione = DateTime.Today.AddDays(-1) };
            new RegistriAdapter(Db).Store(new List<Registro> { registro }, false);
            Assert.False(ps.IsPazienteArruolato(new IdMwPatient(p)));

            registro.DataFineAutorizzazione = DateTime.Today;
            new RegistriAdapter(Db).Store(new List<Registro> { registro }, false);
            Assert.True(ps.IsPazienteArruolato(new IdMwPatient(p)));
        }
    }
}
