using System;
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
                Assert.Equal("PRESCRITTA", com.GetStatoPrescrizione("PZNPZN80A01H501X", "1600A4000777"));
                Assert.Equal("True", com.SetAnnullaPrescrizione("1600A4000777"));
                Assert.Equal("ANNULLATA", com.GetStatoPrescrizione("PZNPZN80A01H501X", "1600A4000777"));
                Assert.Contains("gia' annullata", com.SetAnnullaPrescrizione("1600A4000777"));
                Assert.Contains("inesistente", com.SetAnnullaPrescrizione("1600A4000999"));
            });
        }

        // 128's registry query and 144's vaccination send answer from the host database's patients: the assistibile
        // searched by fiscal code, and a vaccination kept once (a repeat gives SIST's L00010 with the held id).
        [Fact]
        public void RegistryAndVaccinationsAnswerFromTheDatabasePatients()
        {
            string codice = "S" + Guid.NewGuid().ToString("N").Substring(0, 7), cf = "VRDLGU70" + codice.Substring(1, 7).ToUpper();
            Sql("INSERT INTO pazienti (codice, cognome, nome, codice_fiscale, nascita) VALUES (@p0, 'Verdi', 'Luigi', @p1, '1970-03-04')", codice, cf);
            try
            {
                ConSist(com =>
                {
                    string xml = com.GetAssistibili(cf, "", "", "", "");
                    Assert.Contains(">" + cf + "</codiceFiscale>", xml);
                    Assert.Contains(">1970-03-04</dataNascita>", xml);

                    var main = new Main();
                    main.InizializzaPridaLix(Medico, "160", "114", false, null, null, true);
                    Func<global::PridaLix.ServiceConnector.AAGCServiceNew.setVaccinazioneResItem> vaccina = () => main.Servizi.SetVaccinazione(false, "", "012345678", cf, Medico, "160114", "",
                        "2024-10-01", "01", "L1", "2025-12-31", "", "", "", "0", "0", null, null);
                    string id = vaccina().successo.idVaccinazione;
                    Assert.False(string.IsNullOrEmpty(id));
                    var ripetuta = Assert.Single(vaccina().errore);
                    Assert.Equal(("L00010", id), (ripetuta.codice, ripetuta.idVaccinazione));
                });
            }
            finally
            {
                Sql("DELETE FROM pazienti WHERE codice = @p0", codice);
            }
        }

        private static void Sql(string sql, params object[] values)
        {
            using (var cnn = new Npgsql.NpgsqlConnection("Host=127.0.0.1;Database=millewin;Username=millewin;Password=millewin"))
            using (var cmd = new Npgsql.NpgsqlCommand(sql, cnn))
            {
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("p" + i, values[i]);
                cnn.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }
}
