using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using DAO.Millewin;
using Elvetia.Lanvedor.Services;
using MedirServer;
using Xunit;

namespace FSE.Tests
{
    public class LanvedorServicesTests : IDisposable
    {
        private const string Cda = "<ClinicalDocument xmlns=\"urn:hl7-org:v3\"><id root=\"2.16.840.1.113883.2.9.4.3.6\" extension=\"20001\"/><code code=\"57833-6\" codeSystem=\"2.16.840.1.113883.6.1\"/>"
            + "<effectiveTime value=\"20260301101500\"/><confidentialityCode code=\"N\"/><recordTarget><patientRole><id root=\"2.16.840.1.113883.2.9.4.3.2\" extension=\"RSSMRA80A01H501U\"/></patientRole></recordTarget>"
            + "<author><assignedAuthor><id root=\"2.16.840.1.113883.2.9.4.3.2\" extension=\"VRDLGU60B02F205X\"/></assignedAuthor></author></ClinicalDocument>";
        private readonly MedirStub stub;
        private readonly GartaVo services = new GartaVo();

        public LanvedorServicesTests()
        {
            string people = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "medir_anagrafe.txt");
            File.WriteAllLines(people, new[] { "RSSMRA80A01H501U;ROSSI;MARIO;19800101;M;", "VRDLGU60B02F205X;VERDI;LUIGI;19600202;M;MED0042" });
            ManagerProxy.getInstance().PropertiesManager.setResourceForRegion("mw_gate", "MEDIR_url", "200", "http://127.0.0.1:8141/medir/");
            stub = new MedirStub("http://127.0.0.1:8141/medir/", people);
            // No card reader here: the login stops at the card, after the service clients are made.
            Assert.Contains("SmartCardReader_Not_Found", Assert.ThrowsAny<Exception>(() => services.Login("VRDLGU60B02F205X", "201")).Message);
            Assert.False(services.VerificaSmartCard());
        }

        public void Dispose() { stub.Dispose(); }

        [Fact]
        public void IdentifiesThePatientAndTheDoctorsRegionalCode()
        {
            Assert.Contains("ROSSI", services.identifyPatient("RSSMRA80A01H501U"));
            Assert.Equal("MED0042", services.GetCodiceRegionale("VRDLGU60B02F205X"));
            Assert.Equal("Il paziente indicato non risulta presente in Anagrafica.", Assert.ThrowsAny<Exception>(() => services.identifyPatient("BNCGNN70C03L219Z")).Message);
        }

        [Fact]
        public void SignsRegistersAndFindsTheDocument()
        {
            var cert = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "norlebex.p12"), "prova", X509KeyStorageFlags.PersistKeySet | X509KeyStorageFlags.Exportable);
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(cert);
            // Mono's store keeps only the certificate; it finds the key in the key container named
            // by the hash of the certificate's signed part, as a card's provider would hold it.
            byte[] raw = cert.RawData;
            int at = raw[1] > 0x80 ? raw[1] - 0x7E : 2, n = raw[at + 1] > 0x80 ? raw[at + 1] - 0x80 : 0, len = n == 0 ? raw[at + 1] : 0;
            for (int k = 0; k < n; k++) len = len * 256 + raw[at + 2 + k];
            string container = BitConverter.ToString(System.Security.Cryptography.SHA256.Create().ComputeHash(raw, at, 2 + n + len)).Replace("-", "");
            using (var key = new System.Security.Cryptography.RSACryptoServiceProvider(new System.Security.Cryptography.CspParameters { KeyContainerName = container }) { PersistKeyInCsp = true })
                key.ImportParameters(((System.Security.Cryptography.RSA)cert.PrivateKey).ExportParameters(true));
            try
            {
                string firmato = services.Firma(Cda, cert.SerialNumber);
                Assert.Contains("SignatureValue", firmato);
                Assert.Equal("<id>2.16.840.1.113883.2.9.4.3.6.20001</id>", services.RegistraDocumento(firmato));
                Assert.Equal("<esito>True</esito>", services.RegistraAssunzioneResponsabilita(firmato));

                string indice = services.RecuperaDocumentiDaIndice("RSSMRA80A01H501U", "VRDLGU60B02F205X", "01/02/2026", "", "", "2.16.840.1.113883.6.1.57833-6", false);
                Assert.Contains("<PrescriptionId>20001</PrescriptionId>", indice);
                Assert.Contains("SignatureValue", services.RecuperaDocumentoPerIUD("20001"));
            }
            finally
            {
                store.Remove(cert);
                store.Close();
            }
        }

        [Fact]
        public void ReadsTheDoctorsNotificationsAndSendOutcomes()
        {
            services.RegistraDocumento(Cda);
            Assert.Contains("<PrescriptionId>20001</PrescriptionId>", services.RecuperaNotifiche("RSSMRA80A01H501U", "VRDLGU60B02F205X") + services.RecuperaDocumentiDaIndice("RSSMRA80A01H501U", "VRDLGU60B02F205X", "01/02/2026", "", "", "2.16.840.1.113883.6.1.57833-6", false));
            Assert.Contains("<codRicetta>20001</codRicetta>", services.EsitoAnaliticoInvii("VRDLGU60B02F205X", "2026-02-01"));
            Assert.Equal("Nessun esito per le date richieste.", Assert.ThrowsAny<Exception>(() => services.EsitoAnaliticoInvii("VRDLGU60B02F205X", "2026-04-01")).Message);
        }

        [Fact]
        public void GeneratesAValidIud()
        {
            string iud = services.GetIUD("42");
            Assert.StartsWith("42", iud);
            Assert.True(GestioneIUD.checkValidity(iud));
            Assert.False(GestioneIUD.checkValidity(iud.Substring(0, iud.Length - 1) + (char)('0' + (iud[iud.Length - 1] - '0' + 1) % 10)));
        }
    }
}
