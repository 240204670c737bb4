using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace PridaLix.Tests
{
    public class PridaLixComTests
    {
        // 128 job 1: Login tells the host bus of the SIST session, sets up the SIST library for the doctor's ASL and
        // fails where the workstation has no smart-card reader.
        [Fact]
        public void LoginWithoutCardReaderFails()
        {
            // SistHelper notifies the host's bus on its fixed loopback port.
            using (var bus = new HostBus.HostBusStub("http://127.0.0.1:10101/"))
            {
                global::Utility.HostBusSettings.Url = bus.BaseUrl;
                var ex = Assert.ThrowsAny<Exception>(() => new PridaLixCom().Login("RSSMRA80A01H501U", "160", "114"));
                Assert.Equal("SmartCardReader_Not_Found", ex.Message);
            }
        }

        private const string Medico = "RSSMRA80A01H501U";

        // After Login as the host does it (PridaLixCom on the host bus; signing with the self-signed certificate, the
        // host's mw_gate setting), in one session.
        private static void ConSist(Action<PridaLixCom> job)
        {
            using (var bus = new HostBus.HostBusStub("http://127.0.0.1:10101/"))
            using (RegistryKey gate = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\mw_gate"))
            {
                global::Utility.HostBusSettings.Url = bus.BaseUrl;
                gate.SetValue("SIST_self_signed_certificate", "1");
                try
                {
                    var com = new PridaLixCom();
                    Assert.True(com.Login(Medico, "160", "114"));
                    job(com);
                }
                finally
                {
                    gate.DeleteValue("SIST_self_signed_certificate");
                }
            }
        }

        // 128 job 3 with the sender's registration (169): a prescription signed and registered on SIST is read back
        // with its state, cancelled once, and then shows cancelled; a second cancellation and one of an IUP SIST
        // never had return SIST's anomaly.
        [Fact]
        public void RegisteredPrescriptionIsReadAndCancelledOnceOnSist()
        {
            ConSist(com =>
            {
                string cda = "<ClinicalDocument xmlns=\"urn:hl7-org:v3\"><id root=\"2.16.840.1.113883.2.9.2.160.4.4\" extension=\"1600A4000777\"/>"
                    + "<recordTarget><patientRole><id root=\"2.16.840.1.113883.2.9.4.3.2\" extension=\"PZNPZN80A01H501X\"/></patientRole></recordTarget></ClinicalDocument>";
                var main = new Main();
                main.InizializzaPridaLix(Medico, "160", "114", false, null, null, true);
                Assert.Equal("OK", main.Servizi.New_SetRegistraPrescrizione(Convert.ToBase64String(Main.SignCda(cda)), false, false));

                Assert.Contains("extension=\"1600A4000777\"", com.GetPrescrizioneIdentificata("PZNPZN80A01H501X", "1600A4000777"));
                // SIST may also send the CDA entity-encoded: it reads back as the same markup.
                Assert.Equal(cda, Servizi.XmlDecode(System.Security.SecurityElement.Escape(cda)));
                Assert.Equal("PRESCRITTA", com.GetStatoPrescrizione("PZNPZN80A01H501X", "1600A4000777"));
                Assert.Equal("True", com.SetAnnullaPrescrizione("1600A4000777"));
                Assert.Equal("ANNULLATA", com.GetStatoPrescrizione("PZNPZN80A01H501X", "1600A4000777"));
                Assert.Contains("gia' annullata", com.SetAnnullaPrescrizione("1600A4000777"));
                Assert.Contains("inesistente", com.SetAnnullaPrescrizione("1600A4000999"));
            });
        }

        // 128's registry query answers from the host database's patients; 128 job InvioVaccinazione sends a done
        // vaccination of the doctor's patient (place and ASL supply from cart_vaccini.fatto_io) to SIST, sends it
        // again changed as an update, and CancellaVaccinazione cancels it; a second cancel is refused by SIST.
        [Fact]
        public void RegistryAnswersAndAVaccinationIsSentUpdatedAndCancelled()
        {
            string codice = "S" + Guid.NewGuid().ToString("N").Substring(0, 21), cf = "VRDLGU70" + codice.Substring(1, 7).ToUpper();
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Database"))
                key.SetValue("Connectstring", "DSN=pridalix_tests");
            using (var dsn = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\pridalix_tests"))
                foreach (var (name, value) in new[] { ("Servername", "127.0.0.1"), ("Port", "5432"), ("Database", "millewin"), ("Username", "millewin"), ("Password", "millewin") })
                    dsn.SetValue(name, value);
            Sql("INSERT INTO pazienti (codice, cognome, nome, codice_fiscale, nascita) VALUES (@p0, 'Verdi', 'Luigi', @p1, '1970-03-04');" +
                "INSERT INTO users (userid, ut_cf, tipo_utente, ut_usl) VALUES ('VREGT01', @p2, 'T', '114'); INSERT INTO nos_002 (codice, pa_medi) VALUES (@p0, 'VREGT01');" +
                "INSERT INTO cart_vaccini (rowid, codice, userid, va_code, fatto_io, va_data) VALUES ('VREGTV1', @p0, 'VREGT01', '0005', 'D', '2024-10-01');" +
                "INSERT INTO cart_vaccini_info (codice, rowid_vaccino, sito_inoculo, via_somministrazione, campagna_vaccinale, percorso_vaccinale, motivo_vaccinazione, codice_pip, " +
                "codice_istat_luogo, codice_distretto_luogo, oscurato) VALUES (@p0, 'VREGTV1', 'LD', 'IM', '1', '0', 'M1', 'PIP1', '058091', 'D1', 'S')", codice, cf, Medico);
            string xml = "<Evento><ELENCO_PARAMETRI><codice_mw_vaccino>0005</codice_mw_vaccino><luogo_esecuzione>1</luogo_esecuzione><id_inoculatore_mw>" + Hex("VREGT01") +
                "</id_inoculatore_mw><id_prescrizione_mw>" + Hex("VREGTV1") + "</id_prescrizione_mw><codice_mw_categoria_rischio_vaccino/><lotto>L1</lotto><data_scadenza_lotto>2025/12/31</data_scadenza_lotto>" +
                "<nome_farmaco>VAX</nome_farmaco><codice_minsan>012345678</codice_minsan><data_esecuzione>2024/10/01</data_esecuzione></ELENCO_PARAMETRI><Elenco_pazienti><PAZIENTE id_paziente_mw=\"" +
                Hex(codice) + "\"><MMG><PERSONA><codice_fiscale>" + Medico + "</codice_fiscale></PERSONA></MMG></PAZIENTE></Elenco_pazienti></Evento>";
            // The confirmation boxes the component shows are closed as the user would.
            var closer = new Timer { Interval = 300 };
            closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close(); };
            closer.Start();
            try
            {
                using (RegistryKey gate = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\mw_gate"))
                    gate.SetValue("SIST_Invio_Vaccinazioni_Realtime", "1");
                ConSist(com =>
                {
                    Assert.Contains(">" + cf + "</codiceFiscale>", com.GetAssistibili(cf, "", "", "", ""));
                    string id = com.InvioVaccinazione(xml);
                    Assert.StartsWith("VAC", id);
                    Assert.Equal(id, com.InvioVaccinazione(xml.Replace("<lotto>L1", "<lotto>L2")));
                    // The extra data kept with the vaccination stays through both sends.
                    Assert.Equal("LD IM 1 0 M1 PIP1 058091 D1 S " + id, Sql("SELECT concat_ws(' ', sito_inoculo, via_somministrazione, campagna_vaccinale, percorso_vaccinale, " +
                        "motivo_vaccinazione, codice_pip, codice_istat_luogo, codice_distretto_luogo, oscurato, id_vaccinazione_regionale) FROM cart_vaccini_info WHERE codice = @p0", codice));
                    Assert.Equal("true", ((IPridaLix)com).CancellaVaccinazione(xml));
                    Assert.Equal("false", ((IPridaLix)com).CancellaVaccinazione(xml));
                });
            }
            finally
            {
                closer.Stop();
                using (RegistryKey gate = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\mw_gate"))
                    gate.DeleteValue("SIST_Invio_Vaccinazioni_Realtime");
                Sql("DELETE FROM cart_vaccini WHERE codice = @p0; DELETE FROM cart_vaccini_info WHERE codice = @p0; DELETE FROM cart_immagini WHERE codice = @p0;" +
                    "DELETE FROM nos_002 WHERE codice = @p0; DELETE FROM pazienti WHERE codice = @p0; DELETE FROM users WHERE userid = 'VREGT01'", codice);
            }
        }

        private static string Hex(string s) => string.Concat(System.Text.Encoding.ASCII.GetBytes(s).Select(b => b.ToString("X2")));

        private static object Sql(string sql, params object[] values)
        {
            using (var cnn = new Npgsql.NpgsqlConnection("Host=127.0.0.1;Database=millewin;Username=millewin;Password=millewin"))
            using (var cmd = new Npgsql.NpgsqlCommand(sql, cnn))
            {
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("p" + i, values[i]);
                cnn.Open();
                return cmd.ExecuteScalar();
            }
        }
    }
}
