using System;
using System.IO;
using DogeServer;
using FhirServer;
using Hl7.Fhir.Model;
using Microsoft.Win32;
using Xunit;

namespace RemoteServices.Tests
{
    /// <summary>
    /// The COM component DogeCom.1.0 (202) as the host calls it, against the Veneto identity provider
    /// and services (DOGE stand-in) and the FHIR stand-in. Without a 2FA setting no OTP is asked.
    /// </summary>
    public class DogeComTests
    {
        private const string Doctor = "RSSMRA70A01L736X", Patient = "BNCLRA80A41L736Y";
        private static readonly DogeStub Doge;
        private readonly DogeCom.DogeCom com = new DogeCom.DogeCom();

        static DogeComTests()
        {
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "remoteservices_tests_" + Guid.NewGuid().ToString("N")));
            Doge = new DogeStub("http://127.0.0.1:18097/");
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\mw_gate\0"))
            {
                key.SetValue("use_saml_auth", "1");
                key.SetValue("url", Doge.BaseUrl + "idp");
                key.SetValue("security_url", Doge.BaseUrl + "idp");
                key.SetValue("cert_file", "doge.cer");
            }
            // The 2FA check looks the user up in the host database.
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Database"))
                key.SetValue("Connectstring", "DSN=dogecom_tests");
            using (var dsn = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\dogecom_tests"))
            {
                dsn.SetValue("Servername", "127.0.0.1"); dsn.SetValue("Port", "5432"); dsn.SetValue("Database", "millewin");
                dsn.SetValue("Username", "millewin"); dsn.SetValue("Password", "millewin");
            }
            // No client certificate is chosen (serial not in the store): the stand-ins are plain HTTP.
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            foreach (var project in new[] { "0", "VENETO", "DOGE" })
            {
                Directory.CreateDirectory(Path.Combine(bin, @"NORVATEC\" + project));
                File.WriteAllText(Path.Combine(bin, @"NORVATEC\" + project, "_aut.tmp"), "00");
            }
        }

        [Fact]
        public void UpdatePassword_IsAcceptedByTheIdentityProvider()
        {
            Assert.Null(Record.Exception(() => com.UpdatePassword("VENETO", Doge.BaseUrl + "idp", "doge.cer", "medico", "vecchia", "nuova", "050", "501")));
        }

        [Fact]
        public void GetSamlAssertion_OTP_IsTheAssertionForTheUser_AndBadCredentialsThrow()
        {
            string assertion = com.GetSamlAssertion_OTP("VENETO", "FSE", Doge.BaseUrl + "servizio", "medico", "segreta", Doctor, Doctor, "050", "501", Doctor, Patient, null, "123456");
            Assert.Contains("<NameID>" + Doctor + "</NameID>", assertion);

            // (another patient: a token already issued for the same context and patient is reused)
            var ex = Assert.ThrowsAny<Exception>(() => com.GetSamlAssertion_OTP("VENETO", "FSE", Doge.BaseUrl + "servizio", "", "segreta", Doctor, Doctor, "050", "501", Doctor, Doctor, null, null));
            Assert.Contains("password incorrect", ex.Message);
        }

        [Fact]
        public void SendSoapMessage_Auth2F_ReturnsTheServiceAnswer_AndAFaultThrows()
        {
            string answer = com.SendSoapMessage_Auth2F("visualizzaPrescritto", Doge.BaseUrl + "doge", "FSE", "medico", "segreta", Doctor, Doctor, Patient, "050", "501", null,
                "visualizzaPrescritto", "SOAP11", "<?xml version=\"1.0\"?><VisualizzaPrescrittoRichiesta><nre>050A00000099999</nre></VisualizzaPrescrittoRichiesta>", 10000);
            Assert.Contains("NRE 050A00000099999 non presente", answer);

            var ex = Assert.ThrowsAny<Exception>(() => com.SendSoapMessageWithAttachmentArray_Auth2F("x", Doge.BaseUrl + "doge", "FSE", "medico", "segreta", Doctor, Doctor, Patient, "050", "501", null,
                "x", "SOAP11", "<Sconosciuta/>", 10000, new[] { "allegato" }, false));
            Assert.Contains("Operazione non gestita", ex.Message);

            // as MTOM: the envelope travels as the root part beside the attachments
            answer = com.SendSoapMessageWithAttachmentArray_Auth2F("visualizzaPrescritto", Doge.BaseUrl + "doge", "FSE", "medico", "segreta", Doctor, Doctor, Patient, "050", "501", null,
                "visualizzaPrescritto", "SOAP11", "<?xml version=\"1.0\"?><VisualizzaPrescrittoRichiesta><nre>050A00000088888</nre></VisualizzaPrescrittoRichiesta>", 10000, new[] { "allegato" }, true);
            Assert.Contains("NRE 050A00000088888 non presente", answer);
        }

        [Fact]
        public void FhirServiceSearch_Auth2F_FindsThePatient()
        {
            using (var fhir = new FhirStub("http://127.0.0.1:18099/fhir/"))
            {
                fhir.Resources["Patient/1"] = new Patient { Id = "1", Identifier = { new Identifier("http://hl7.it/sid/codiceFiscale", Patient) } };

                string json = com.FhirServiceSearch_Auth2F("fhir", fhir.BaseUrl, "FSE", "medico", "segreta", Doctor, Doctor, Patient, "050", "501", null,
                    "Hl7.Fhir.Model.Patient", new object[] { "identifier=" + Patient }, 10000);

                Assert.Contains(Patient, json);
                Assert.StartsWith("Bearer ", fhir.LastAuthorization);
            }
        }
    }
}
