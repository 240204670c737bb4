using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Beans;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Utility;
using MilleBridge;
using Utility;
using Microsoft.Win32;
using SmtpServer;
using Utility.SMTPEmail;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DAO.Tests
{
    /// <summary>
    /// The DAO_BASE jobs through ManagerProxy, as the parts call them: settings in the (Mono)
    /// registry, the debug log, the token store, the sync settings and the credential store on the
    /// database that db/ creates.
    /// </summary>
    public class DaoBaseTests
    {
        internal static readonly DBConnectionParams Db = new DBConnectionParams
        {
            HostName = "127.0.0.1", PortNumber = 5432, DataBaseName = "millewin", UserName = "millewin", UserPassword = "millewin",
        };

        private static readonly ManagerProxy Proxy = ManagerProxy.getInstance();

        [Fact]
        public void PropertiesManager_KeepsASettingForNationRegionAndAsl()
        {
            string key = "k" + Guid.NewGuid().ToString("N");
            Assert.True(Proxy.PropertiesManager.setResourceForRegion("DAO_TESTS", key, "080", "valore"));

            Assert.Equal("valore", Proxy.PropertiesManager.getResourceForNation("DAO_TESTS", key));
            // region and ASL do not pick another key: a value stored once is read at every level
            Assert.Equal("valore", Proxy.PropertiesManager.getResourceForASL("DAO_TESTS", key, "120", "201"));
            Assert.Equal("valore", Proxy.PropertiesManager.getResource("DAO_TESTS", "080", "101")[key]);
            // read by parallel tasks (a plug-in's workers and its window) while one of them stores another value
            var reads = Enumerable.Range(0, 4).Select(t => System.Threading.Tasks.Task.Run(() => Enumerable.Range(0, 300).Count(i =>
                (t > 0 || Proxy.PropertiesManager.setResourceForNation("DAO_TESTS", "counter", i.ToString()))
                && (string)Proxy.PropertiesManager.getResourceForNation("DAO_TESTS", key) == "valore"))).ToArray();
            Assert.All(reads, r => Assert.Equal(300, r.Result));
        }

        [Fact]
        public void DebugLogManager_WritesTheRequestEncryptedOnlyWhenGateDebugIsOn()
        {
            string service = "Svc" + Guid.NewGuid().ToString("N");
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp", "Log", "PRJ_" + service + "_request.xml");

            Proxy.PropertiesManager.setResourceForNation("mw_gate", "debug", "no");
            Proxy.DebugLogManager.LogRequest("<richiesta/>", "PRJ", service);
            Assert.False(File.Exists(file));

            Proxy.PropertiesManager.setResourceForNation("mw_gate", "debug", "yes");
            Proxy.DebugLogManager.LogRequest("<richiesta/>", "PRJ", service);
            string written = File.ReadAllText(file).Trim();
            Assert.NotEqual("<richiesta/>", written);
            Assert.Equal("<richiesta/>", Crypto.DecryptText(written));
            Proxy.PropertiesManager.setResourceForNation("mw_gate", "debug", "no");
        }

        [Fact]
        public void TokenManager_ReplacesTheTokenOfTheSameNameAndFiscalCode()
        {
            Proxy.TokenManager.PutToken("t1", "saml", "CF1", DateTime.Now.AddHours(1));
            Proxy.TokenManager.PutToken("t2", "saml", "CF1", DateTime.Now.AddHours(1));

            Assert.Equal("t2", Proxy.TokenManager.GetToken<string>("saml", "CF1"));
            Assert.Null(Proxy.TokenManager.GetToken<string>("saml", "CF2"));
            Assert.True(Proxy.TokenManager.RemoveToken("saml", "CF1"));
            Assert.Null(Proxy.TokenManager.GetToken<string>("saml", "CF1"));
        }

        [Fact]
        public void SyncUtility_ReadsTheSyncFlagAndTakesAnythingElseAsOff()
        {
            Proxy.PropertiesManager.setResourceForNation("", "SYNC_Enabled", "True");
            DAO.Sylenor.SyncUtility.ReadSyncProperties(out bool enabled);
            Assert.True(enabled);

            Proxy.PropertiesManager.setResourceForNation("", "SYNC_Enabled", "si");
            DAO.Sylenor.SyncUtility.ReadSyncProperties(out enabled);
            Assert.False(enabled);
        }

        [Fact]
        public void Credentials_AreStoredForTheUserAndThePasswordOnlyEncrypted()
        {
            var user = new User { IdMw = new IdMwUser("T" + MilleBridgeUtility.getUid(6)), CodiceRegione = "080" };
            Proxy.PropertiesManager.setResourceForRegion("mw_gate", "CREDENZIALI_DAOTEST_attiva_criptazione", "080", "yes");

            EncryptedCredentialsWrapper.SetCredenziali("DAOTEST", true, string.Empty, user,
                new Credenziali { Username = "medico", Password = "segreta", Pincode = "1234" }, Db);

            Credenziali read = EncryptedCredentialsWrapper.ML_GetCredenziali("DAOTEST", string.Empty, user, Db);
            Assert.Equal("medico", read.Username);
            Assert.Equal("segreta", read.Password);
            Assert.Equal("1234", read.Pincode);
            using (var storage = new MilleDbStorage(Db))
            {
                var options = storage.GetGenericUserOpzioni(user.IdMw.IdStr);
                Assert.DoesNotContain(options, o => o.valore == "segreta");
                Assert.Equal(string.Empty, options.Single(o => o.opzione == "DAOTEST_pwd").valore);
            }
        }

        [Fact]
        public void MailManager_SendsTheMailWithItsAttachmentToTheConfiguredServer()
        {
            using (var smtp = new SmtpServerStub(0, false))
            {
                using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza"))
                {
                    key.SetValue("smtpMailServer", "127.0.0.1");
                }
                Proxy.PropertiesManager.setResourceForNation("", "smtpMailServerPort", smtp.Port.ToString());

                DAO_BASE.MailManager.sendEmail("studio@example.org", "paziente@example.org", "Ricetta {{NRE}}",
                    new List<PDFMemoryItem> { new PDFMemoryItem { PDFName = "promemoria.pdf", PDFStream = new MemoryStream(new byte[] { 37, 80, 68, 70 }) } },
                    "In allegato il promemoria", new MailProperties { KeyValues = new Dictionary<string, string> { ["{{NRE}}"] = "080A1234" } }, (System.Net.WebProxy)null);

                Assert.True(smtp.Messages.TryDequeue(out SmtpServerStub.Message sent));
                Assert.Equal(new[] { "paziente@example.org" }, sent.To);
                Assert.Contains("Subject: Ricetta 080A1234", sent.Data);
                Assert.Contains("promemoria.pdf", sent.Data);

                // A send that asks for SSL is refused by a server without TLS: nothing goes in clear.
                Assert.Throws<NotSupportedException>(() => DAO_BASE.MailManager.SendEmailSSL("studio@example.org", "paziente@example.org", "Ricetta", string.Empty, "testo", string.Empty, null, (System.Net.WebProxy)null));
                Assert.Empty(smtp.Messages);
            }
        }

        [Fact]
        public void DaoTools_ContactsOfAnImpegnativa_LeaveOutTheParentsOfAnAdult()
        {
            string Publ(string nascita) =>
                "<Publ><Elenco_pazienti><PAZIENTE><id_paziente_mw>P1</id_paziente_mw><PERSONA><nome_persona>anna</nome_persona><cognome>Rossi</cognome>" +
                "<NASCITA><data_evento>" + nascita + "</data_evento></NASCITA><e-mail>anna@example.org</e-mail></PERSONA></PAZIENTE></Elenco_pazienti>" +
                "<Elenco_riferimenti><PAZIENTE tipo_riferimento=\"madre\"><PERSONA><nome_persona>MARIA</nome_persona><cognome>bianchi</cognome><e-mail>maria@example.org</e-mail></PERSONA></PAZIENTE></Elenco_riferimenti></Publ>";

            var adult = DaoTools.ExtractContactsFromPublImpegnativa(Publ("1980-05-01"));
            Assert.Equal(new[] { "Anna ROSSI", "Maria BIANCHI" }, adult.Select(c => c.fullName));
            Assert.Equal(new[] { "assistito" }, DaoTools.GetValidEmailContacts(adult).Select(c => c.role));

            var child = DaoTools.ExtractContactsFromPublImpegnativa(Publ(DateTime.Today.AddYears(-10).ToString("yyyy-MM-dd")));
            Assert.Equal(new[] { "assistito", "madre" }, DaoTools.GetValidEmailContacts(child).Select(c => c.role));
        }

        [Fact]
        public void DaoTools_SmsNumberOfAnImpegnativa_IsThePatientsMobile()
        {
            string publ = "<Publ><Elenco_pazienti><PAZIENTE><id_paziente_mw>P1</id_paziente_mw><PERSONA><nome_persona>anna</nome_persona><cognome>Rossi</cognome>" +
                "<NASCITA><data_evento>1980-05-01</data_evento></NASCITA><e-mail>anna@example.org</e-mail><telefono_cellulare>3331234567</telefono_cellulare></PERSONA></PAZIENTE></Elenco_pazienti></Publ>";

            Assert.True(DaoTools.GetSmsNumber(publ, DaoTools.Silent.Always, false, out string number));
            Assert.Equal("3331234567", number);
        }

        [Fact]
        public void DaoTools_PrescriptionCda_GetsTheStylesheetsOfItsPrescriptionType()
        {
            using (RegistryKey gate = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\mw_gate"))
            {
                gate.SetValue("JALVEBEX_xsl_path_pe_57833-6_PRINT", "Stampa.xsl");
                gate.SetValue("JALVEBEX_xsl_path_pe_57833-6_VIEW", "Vista.xsl");
            }
            var cda = new System.Xml.XmlDocument();
            cda.LoadXml("<ClinicalDocument xmlns=\"urn:hl7-org:v3\"><code code=\"57833-6\"/></ClinicalDocument>");

            DaoTools.RegionalizzaCdaVeneto(cda, "JALVEBEX", "SATPE");

            Assert.Contains("href=\"stampa.xsl\" title=\"PRINT\"", cda.OuterXml);
            Assert.Contains("href=\"vista.xsl\" title=\"VIEW\"", cda.OuterXml);
        }

        [Fact]
        public void SamlConfiguration_ReadsTheProjectSettingsAndRefusesAMissingCertificate()
        {
            string project = "PRJ" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Proxy.PropertiesManager.setResourceForNation(@"mw_gate\" + project, "url", "http://127.0.0.1:1/saml");
            Proxy.PropertiesManager.setResourceForNation(@"mw_gate\" + project, "cert_file", "mancante.cer");

            Exception refused = Assert.Throws<Exception>(() => DAO_BASE.SoapConfigurationManager.LoadConfigurationForGetSamlAssertion(project, "080", "101"));
            Assert.Contains("\"mancante.cer\"", refused.Message);
        }
    }
}
