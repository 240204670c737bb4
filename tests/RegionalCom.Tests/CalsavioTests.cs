using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Npgsql;
using VaccinazioniServer;
using Xunit;

namespace RegionalCom.Tests
{
    // 167 Calsavio.BELVATO jobs 1 and 3 as the host calls them, against the registry stand-in (Regione\URI_Vaccini).
    public class CalsavioTests
    {
        private const string Url = "http://127.0.0.1:18151/", Paziente = "VACCT00000000000000001", Cf = "RSSLCU80A41H501Y";

        // @p the patient, @cf its fiscal code, @id the registry's id.
        private static string Sql(string sql, string id = "")
        {
            using (var cnn = new NpgsqlConnection("Host=127.0.0.1;Database=millewin;Username=millewin;Password=millewin"))
            using (var cmd = new NpgsqlCommand(sql, cnn))
            {
                cmd.Parameters.AddWithValue("p", Paziente);
                cmd.Parameters.AddWithValue("cf", Cf);
                cmd.Parameters.AddWithValue("id", id);
                cnn.Open();
                return Convert.ToString(cmd.ExecuteScalar());
            }
        }

        private static string Hex(string s) => string.Concat(Encoding.ASCII.GetBytes(s).Select(b => b.ToString("x2")));

        [Fact]
        public void SendsUpdatesListsAndDeletesAVaccination()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Database"))
                key.SetValue("Connectstring", "DSN=calsavio_tests");
            using (RegistryKey dsn = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\calsavio_tests"))
                foreach (var v in new[] { ("Servername", "127.0.0.1"), ("Port", "5432"), ("Database", "millewin"), ("Username", "millewin"), ("Password", "millewin") })
                    dsn.SetValue(v.Item1, v.Item2);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\Regione"))
                key.SetValue("URI_Vaccini", Url + "belvato");
            string clean = "DELETE FROM cart_vaccini WHERE codice = @p; DELETE FROM cart_virtual WHERE codice = @p; DELETE FROM cart_immagini WHERE codice = @p;" +
                "DELETE FROM pazienti WHERE codice = @p; DELETE FROM nos_002 WHERE codice = @p; DELETE FROM users WHERE userid = 'VACCT01'; DELETE FROM marcheassvaccinale WHERE assvacfarmaco = 'AICT0001';";
            Sql(clean + "INSERT INTO users (userid, ut_cf, nomeuser, cognomeuser, tipo_utente) VALUES ('VACCT01', 'VRDMRA70A01H501Z', 'MARIO', 'VERDI', 'U');" +
                "INSERT INTO pazienti (codice, cognome, nome, codice_fiscale) VALUES (@p, 'ROSSI', 'LUCIA', @cf); INSERT INTO nos_002 (codice, pa_medi) VALUES (@p, 'VACCT01');" +
                "INSERT INTO cart_vaccini (rowid, codice, userid, co_codifa, va_data) VALUES ('VACCTV1', @p, 'VACCT01', 'AICT0001', '2026-01-10'), ('VACCTV2', @p, 'VACCT01', 'AICT0001', '2026-01-10');" +
                "INSERT INTO marcheassvaccinale (assvacfarmaco, assvaccinalemw) VALUES ('AICT0001', 'ASSFLU');");
            string xml = $"<VACCINAZIONE><CODICEVACCINAZIONE>{Hex("VACCTV1")}</CODICEVACCINAZIONE><CODICE_PREP>{Hex(Paziente)}</CODICE_PREP><CODICEMEDICO>VACCT01</CODICEMEDICO>" +
                "<LOTTO_VACCINO>L123</LOTTO_VACCINO><DATASCADLOTTO>2026-12-31</DATASCADLOTTO><ADOMICILIO>N</ADOMICILIO><COMUNEVAC>058091</COMUNEVAC><CODICESITOVAC>A</CODICESITOVAC>" +
                "<CODICEVIAVAC>C</CODICEVIAVAC><AIC>AICT0001</AIC><DATAESECVAC>2026-01-10</DATAESECVAC></VACCINAZIONE>";
            // The confirmation boxes the component shows are closed as the user would.
            var closer = new Timer { Interval = 300 };
            closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close(); };
            closer.Start();
            try
            {
                using (var stub = new VaccinazioniStub(Url))
                {
                    var com = new Calsavio.BELVATO.VaccinazioniBELVATO();
                    // Sends the registry refuses (no lot) keep one entry each in the patient's list of those sent.
                    com.InvioVaccinazione(xml.Replace("L123", ""), "medico", "pw");
                    com.InvioVaccinazione(xml.Replace(Hex("VACCTV1"), Hex("VACCTV2")).Replace("L123", ""), "medico", "pw");
                    string rifiutate = Sql("SELECT dati FROM cart_immagini WHERE codice = @p AND rowid = 'VACCINAZIONI_INVIATE'");
                    Assert.Contains("\"MwId\":\"VACCTV1\"", rifiutate);
                    Assert.Contains("\"MwId\":\"VACCTV2\"", rifiutate);

                    string id = com.InvioVaccinazione(xml, "medico", "pw");
                    Assert.Equal("L123", (string)stub.Vaccinazioni.Single(v => v.Id == id && v.CodiceFiscale == Cf).Dati.GetValue("CodiceLotto", StringComparison.OrdinalIgnoreCase));

                    // The host keeps the registry's id on the vaccination: the next send updates it.
                    Sql("INSERT INTO cart_virtual (rowid, codice, virtual_id, virtual_sub_id, item_id, valore, data_open) VALUES ('VACCTX1', @p, 'vaccino', 'VACCTV1', 'id_vaccino_esterno', @id, now())", id);
                    Assert.Equal(id, com.InvioVaccinazione(xml.Replace("L123", "L456"), "medico", "pw"));
                    // The update keeps a vaccination given in the surgery (ADOMICILIO N) as not given at home.
                    Assert.Equal("False", (string)stub.Vaccinazioni.Single(v => v.Id == id).Dati.GetValue("ADomicilio", StringComparison.OrdinalIgnoreCase));
                    Assert.Contains("\"CodiceLotto\":\"L456\"", com.RecuperoDatiVaccinali(Cf, "VRDMRA70A01H501Z", "U01", "pw"));

                    Assert.True(com.CancellaVaccinazione(xml, "medico", "pw"));
                    Assert.Empty(stub.Vaccinazioni);
                    Assert.False(com.CancellaVaccinazione(xml, "medico", "pw"));

                    // A second vaccination of the patient joins the list of those sent.
                    string id2 = com.InvioVaccinazione(xml.Replace(Hex("VACCTV1"), Hex("VACCTV2")), "medico", "pw");
                    string inviate = Sql("SELECT dati FROM cart_immagini WHERE codice = @p AND rowid = 'VACCINAZIONI_INVIATE'");
                    Assert.Contains("\"MwId\":\"VACCTV1\"", inviate);
                    Assert.Contains($"\"ImmunizationId\":\"{id2}\"", inviate);
                }
            }
            finally
            {
                closer.Stop();
                Sql(clean);
            }
        }

        // 167 CupWeb (the CUP booking plug-in of the desktop host): the booking page signs in to Cohesion with the
        // stored credentials of the prevailing holder; without them the doctor is told and nothing opens.
        [Fact]
        public void CupWeb_WithoutTheHoldersCredentials_WarnsAndOpensNoPage()
        {
            string clean = "DELETE FROM pazienti WHERE codice = @p; DELETE FROM nos_002 WHERE codice = @p; DELETE FROM users WHERE userid = 'VACCT01';";
            Sql(clean + "INSERT INTO users (userid, ut_cf, nomeuser, cognomeuser, tipo_utente) VALUES ('VACCT01', 'VRDMRA70A01H501Z', 'MARIO', 'VERDI', 'U');" +
                "INSERT INTO pazienti (codice, cognome, nome, codice_fiscale) VALUES (@p, 'ROSSI', 'LUCIA', @cf); INSERT INTO nos_002 (codice, pa_medi) VALUES (@p, 'VACCT01');");
            var millewin = new DAO.Millewin.Millewin();
            millewin.Connetti("TEST", "CupWeb", new Beans.User { IdMw = new Beans.IdMwUser("VACCT01"), CodiceFiscale = "VRDMRA70A01H501Z", Tipo = Eu.Teltaza.MilleCommons.Beans.TipoUtente.Utente },
                new Utility.DBConnectionParams { HostName = "127.0.0.1", PortNumber = 5432, DataBaseName = "millewin", UserName = "millewin", UserPassword = "millewin" });
            var plugin = new Calsavio.CupWeb();
            plugin.Init(millewin);
            string shown = null;
            var closer = new Timer { Interval = 300 };
            closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) { shown = f.Text.Length > 0 ? f.Text : shown; f.Close(); } };
            closer.Start();
            try
            {
                plugin.Manager(new Beans.QueueRow { PatientId = Paziente, Nre = "080A00000001" }, out bool promemoria, out string messaggio);
                Assert.Equal("Informazioni precompilazione busta sanitaria", shown);
                Assert.False(System.IO.File.Exists(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), "tmp", "__redirect.html")));
            }
            finally
            {
                closer.Stop();
                Sql(clean);
            }
        }
    }
}
