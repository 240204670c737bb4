using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;
using NorlebexServer;
using Xunit;

namespace FSE.Tests
{
    /// <summary>122 PelleRa (COM PelleRaCom) as the host calls it: login with the doctor's local certificate, then the NORLEBEX services (stand-in).</summary>
    public class PelleRaTests
    {
        private const string Cf = "RSSMRA70A01H501S";

        private static PelleRa.Servizi Login()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            Directory.SetCurrentDirectory(bin);
            Directory.CreateDirectory("Fse");
            Directory.CreateDirectory(Path.Combine(bin, "CertificatiLocali"));
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Database"))
                key.SetValue("Connectstring", "DSN=fse_tests");
            using (RegistryKey dsn = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\fse_tests"))
            {
                dsn.SetValue("Servername", "127.0.0.1"); dsn.SetValue("Port", "5432"); dsn.SetValue("Database", "millewin");
                dsn.SetValue("Username", "millewin"); dsn.SetValue("Password", "millewin");
            }
            using (RegistryKey fse = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\Fse"))
                fse.SetValue("usaCertificatiLocali", "SI");
            File.Copy(Path.Combine(bin, "norlebex.p12"), Path.Combine(bin, @"CertificatiLocali\" + Cf + ".p12"), true);
            File.WriteAllText(Path.Combine(bin, @"CertificatiLocali\" + Cf + ".pin"), "prova");
            var com = new PelleRa.Servizi();
            string card = com.Login(Cf, "101");
            Assert.Contains("<SerialNumber>" + new X509Certificate2(Path.Combine(bin, "norlebex.p12"), "prova").SerialNumber + "</SerialNumber>", card);
            Assert.Contains("<Pin>70726F7661</Pin>", card);
            return com;
        }

        // Jobs 1-2: login with the local certificate, then a lot of NRE numbers from the regional service.
        [Fact]
        public void LoginThenAcquiresALotOfPrescriptionNumbers()
        {
            var com = Login();
            using (new NorlebexStub("http://127.0.0.1:18941/"))
            {
                using (RegistryKey srts = Registry.LocalMachine.CreateSubKey(@"Software\DEDALUS\SRTSExt"))
                    srts.SetValue("URL_RichiestaLottoSVIL", "http://127.0.0.1:18941/RichiestaLotto.asmx");

                string lotto = com.AcquisizioneLotti(Cf, "060", "LOTTO123", "", "", "");
                Assert.Contains("<NRE>060LOTTO12300001</NRE>", lotto);
                var refused = Assert.ThrowsAny<Exception>(() => com.AcquisizioneLotti("RSSMRA", "060", "LOTTO123", "", "", ""));
                Assert.Contains("Codice fiscale del medico non valido", refused.Message);
            }
        }

        // Job 6: the health-record documents of a patient, newest first, without the patient summaries.
        [Fact]
        public void ListsThePatientsHealthRecordDocumentsNewestFirst()
        {
            var com = Login();
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "fse-norlebex"), patient = Path.Combine(folder, "NRELCU80A41H501Y");
            Directory.CreateDirectory(patient);
            foreach (var doc in new[] { "Referto_1.xml", "PatientSummary_2.xml", "Referto_3.pdf" })
                File.WriteAllText(Path.Combine(patient, doc), doc);
            File.SetLastWriteTime(Path.Combine(patient, "Referto_1.xml"), DateTime.Now.AddDays(-3));
            using (new NorlebexStub("http://127.0.0.1:18941/", folder))
            {
                using (RegistryKey srts = Registry.LocalMachine.CreateSubKey(@"Software\DEDALUS\SRTSExt"))
                    srts.SetValue("URL_FSE_GetEntry", "http://127.0.0.1:18941/FSESecureWS224.asmx");

                string entries = com.FSE_GetEntry("", "", "", "NRELCU80A41H501Y", Cf, "STR1", "Presa in carico", "");

                Assert.DoesNotContain("PatientSummary_2", entries);
                Assert.True(entries.IndexOf("Referto_3") >= 0 && entries.IndexOf("Referto_3") < entries.IndexOf("Referto_1"), entries);
                Assert.Equal("E01: Motivazione della presa in carico assente", Assert.ThrowsAny<Exception>(() => com.FSE_GetEntry("", "", "", "NRELCU80A41H501Y", Cf, "STR1", "", "")).Message);
            }
        }

        // Jobs 7-8: the patient summary upload and a document's content, from the patient's health record.
        [Fact]
        public void UploadsThePatientSummaryAndOpensADocument()
        {
            var com = Login();
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "fse-norlebex"), patient = Path.Combine(folder, "NRELCU80A41H501Y");
            Directory.CreateDirectory(patient);
            File.WriteAllText(Path.Combine(patient, "Referto_9.pdf"), "%PDF-1.4 referto 9");
            using (new NorlebexStub("http://127.0.0.1:18941/", folder))
            {
                using (RegistryKey srts = Registry.LocalMachine.CreateSubKey(@"Software\DEDALUS\SRTSExt"))
                    srts.SetValue("URL_FSE_GetEntry", "http://127.0.0.1:18941/FSESecureWS224.asmx");

                string sent = com.InvioPatientSummary("", "", "", "<ClinicalDocument>PS</ClinicalDocument>", "<html><body>PS</body></html>", "NRELCU80A41H501Y", Cf, "STR1", "No");
                string id = System.Xml.Linq.XDocument.Parse(sent).Descendants().First(e => e.Name.LocalName == "idDocumento").Value;
                Assert.Equal("<ClinicalDocument>PS</ClinicalDocument>", File.ReadAllText(Path.Combine(patient, id + ".xml")));
                Assert.Contains(id, com.FSE_GetEntry("", "", "", "NRELCU80A41H501Y", Cf, "STR1", "Presa in carico", "PatientSummary"));

                // The content is written to a temporary PDF, which the system's viewer then opens.
                Exception viewer = Record.Exception(() => com.FSE_GetContenutoDocumento("", "", "", "NRELCU80A41H501Y", Cf, "STR1", "Referto_9", "NORLEBEX", "application/pdf", "Referto", "Presa in carico"));
                Assert.Contains(Directory.GetFiles(Path.GetTempPath(), "file_*.Pdf"), f => File.ReadAllText(f) == "%PDF-1.4 referto 9");
                Assert.Equal("E02: Documento Referto_0 non trovato", Assert.ThrowsAny<Exception>(() => com.FSE_GetContenutoDocumento("", "", "", "NRELCU80A41H501Y", Cf, "STR1", "Referto_0", "NORLEBEX", "application/pdf", "Referto", "")).Message);
            }
        }

        // Jobs 3-4: the outcome lists of the prescription files sent to the SAR.
        [Fact]
        public void ListsTheOutcomesOfThePrescriptionsSent()
        {
            var com = Login();
            string bin = AppDomain.CurrentDomain.BaseDirectory, zip = Path.Combine(bin, "temp", "MMG_116.zip");
            Directory.CreateDirectory(Path.Combine(bin, "temp"));
            File.WriteAllText(Path.Combine(bin, "temp", "MMG_116.xml"), "<Ricetta xmlns:m=\"urn:melsarix:dpcm:2010:melsarix:0_2\"><m:NRE>060A00000042</m:NRE></Ricetta>");
            Utility.Zip.ZipFile(Path.Combine(bin, "temp", "MMG_116.xml"), zip, false);
            using (new NorlebexStub("http://127.0.0.1:18941/"))
            {
                using (RegistryKey srts = Registry.LocalMachine.CreateSubKey(@"Software\DEDALUS\SRTSExt"))
                    foreach (string key in new[] { "URL_InvioSarSVIL", "URL_InvioSAR_visualElencoSintetico", "URL_InvioSAR_visualElencoAnaliticoInviiSVIL" })
                        srts.SetValue(key, "http://127.0.0.1:18941/" + key);
                string primo = com.InvioRicette(zip, new PelleRa.UserInformation(Cf)), protocollo = com.InvioRicette(zip, new PelleRa.UserInformation(Cf));

                // The day's sends, newest first.
                string invii = com.ElencoSintenticoStatoInvii("", DateTime.Today.ToString("dd/MM/yyyy"), DateTime.Today.ToString("dd/MM/yyyy"), "", "", "");
                Assert.True(invii.IndexOf("<protocollo>" + protocollo + "</protocollo>") >= 0 && invii.IndexOf("<protocollo>" + protocollo + "</protocollo>") < invii.IndexOf("<protocollo>" + primo + "</protocollo>"), invii);
                Assert.Contains("<protocollo>" + protocollo + "</protocollo><ricetta>060A00000042</ricetta>", com.ElencoAnaliticoEsitoRicette("", DateTime.Today.ToString("dd/MM/yyyy"), DateTime.Today.ToString("dd/MM/yyyy"), "", "", ""));
                Assert.Equal("Nessun record trovato", Assert.ThrowsAny<Exception>(() => com.ElencoAnaliticoEsitoRicette("0", "", "", "", "", "")).Message);
            }
        }

        [Fact]
        public void LoginRefusesATaxCodeShorterThan16()
        {
            Login();
            Assert.Throws<ArgumentException>(() => new PelleRa.Servizi().Login("RSSMRA70A01", "101"));
        }
    }
}
