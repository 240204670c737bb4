using System;
using System.IO;
using DAO.Millewin;
using DogeServer;
using Eu.Teltaza.MilleCommons.Beans;
using Utility.SoapClient;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarroRex.Tests
{
    /// <summary>
    /// The DOGE library's jobs as the gate (207) calls them, against the DOGE stand-in: Veneto SAML
    /// assertion, send / view / cancel of private ("ricetta bianca") and SSN prescriptions.
    /// </summary>
    public class GarroRexTests
    {
        private const string Region = "050", Asl = "501", Doctor = "RSSMRA70A01L736X", Patient = "BNCLRA80A41L736Y";
        private static readonly DogeStub Stub = new DogeStub("http://127.0.0.1:8097/");
        private static readonly Credentials Cred = new Credentials { Username = "medico", Password = "segreta", Pincode = "1234" };

        static GarroRexTests()
        {
            // Settings as the host keeps them (Mono registry) and the certificate files it keeps beside the program.
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            foreach (var name in new[] { Region, Environment.MachineName, "8D02", "ssl_veneto_arsenale", "ws_host_annullarichetta_v1_pa_doc_pub", "doge_idp.cer" })
                File.Copy(Path.Combine(bin, "doge.cer"), Path.Combine(bin, name), true);
            foreach (var project in new[] { "0", "ARSENAL" })
            {
                // No client certificate is chosen (serial not in the store): the stand-in is plain HTTP.
                Directory.CreateDirectory(Path.Combine(bin, @"NORVATEC\" + project));
                File.WriteAllText(Path.Combine(bin, @"NORVATEC\" + project, "_aut.tmp"), "00");
            }
            var pm = ManagerProxy.getInstance().PropertiesManager;
            pm.setResourceForRegion("VENETO_FSE_ENVIRONMENT", "FSE_environment", Region, VenetoEnvironment.PRODUCTION);
            pm.setResourceForRegion(@"mw_gate\0", "use_saml_auth", Region, "1");
            pm.setResourceForRegion(@"mw_gate\0", "url", Region, Stub.BaseUrl + "idp");
            pm.setResourceForRegion(@"mw_gate\0", "security_url", Region, Stub.BaseUrl + "idp");
            pm.setResourceForRegion(@"mw_gate\0", "cert_file", Region, "doge_idp.cer");
            pm.setResourceForRegion("DEMAT_SERVICE_ADDRESS", "service.invio.prescritto.ricetta.demat", Region, Stub.BaseUrl + "invio");
            pm.setResourceForRegion("URLWcfGestioneDocSaml", "CallVisualizationServiceNoSSN", Region, Stub.BaseUrl + "visualizza");
            pm.setResourceForRegion("ws_host_annullarichetta_v1_pa_doc_url", "endpoint_url", Region, Stub.BaseUrl + "annulla");
            pm.setResourceForRegion(PropertyManager.GENERIC_SERVICE_SECTION, PropertyManager.RESPONSE_SERVICE_URL, Region, Stub.BaseUrl + "doge");
        }

        private static string SendNoSsn(string lines, out string xmlInternalResponse, out string notifyMessage)
        {
            string xml = "<RicettaBianca><cfMedico>" + Doctor + "</cfMedico><codASLAo>" + Asl + "</codASLAo>" + lines + "</RicettaBianca>";
            return GarroRex.CallPrescriptionServiceNoSSN(xml, VenetoPrescriptionType.GENERICA, new ResponseMetadata(), Cred, Doctor, Doctor, Doctor, Region, Asl, null,
                out _, out xmlInternalResponse, out notifyMessage, out _).ToString();
        }

        [Fact]
        public void SamlAssertion_IsIssuedForTheUser_AndBadCredentialsGiveTheProviderCode()
        {
            var token = GarroRex.GetSamlAssertion_VENETO(Stub.BaseUrl + "servizio", Cred, Doctor, Doctor, Doctor, Patient, Region, Asl);
            Assert.Contains(Doctor, token.Assertion);

            var ex = Assert.Throws<SoapClientException>(() => GarroRex.GetSamlAssertion_VENETO(Stub.BaseUrl + "servizio", new Credentials { Password = "segreta" }, Patient, Doctor, Doctor, Patient, Region, Asl));
            Assert.Equal(SecurityError.USERNAME_PASSWORD_ERROR, ex.Code);
        }

        [Fact]
        public void PrivatePrescription_IsSentViewedAndCancelled()
        {
            Assert.Equal("OK", SendNoSsn("<dettaglioPrescrizioneRicettaBianca><codProdPrest>A01</codProdPrest><quantita>1</quantita></dettaglioPrescrizioneRicettaBianca>", out string response, out _));
            string nrbe = System.Text.RegularExpressions.Regex.Match(response, "050\\d{12}").Value;
            Assert.NotEmpty(nrbe);

            Assert.Equal("0processed" + Environment.NewLine + "CA - " + VenetoMessage.MSG_SERV_PROCESSING,
                GarroRex.CallVisualizationServiceNoSSN(nrbe, Cred, Doctor, Doctor, Doctor, Patient, Region, Asl, null, null, null, null));

            string cancel = "<Annulla><cfMedico>" + Doctor + "</cfMedico><nrbe>" + nrbe + "</nrbe></Annulla>";
            Assert.Equal(ServerResponseStatusType.Cancelled, GarroRex.CallCancellationServiceNoSSN(cancel, Cred, Doctor, Doctor, Doctor, Region, Asl, null, out _, out _, out _, out _, null));
            Assert.Equal(ServerResponseStatusType.SERVER_ERROR, GarroRex.CallCancellationServiceNoSSN(cancel, Cred, Doctor, Doctor, Doctor, Region, Asl, null, out _, out _, out string notify, out _, null));
            Assert.Contains("già annullata", notify);
        }

        [Fact]
        public void PrivatePrescriptionWithoutLines_IsRefusedWithTheServiceErrors()
        {
            Assert.Equal("Unprocessable", SendNoSsn(string.Empty, out _, out string notify));
            Assert.Equal("65 nessun prodotto prescritto", notify);
        }

        [Fact]
        public void PrivatePrescriptionView_OfAnUnknownNrbe_GivesTheServiceError_AndALoginFaultItsMarker()
        {
            Assert.Equal("5001 - NRBE 050999999999999 non presente",
                GarroRex.CallVisualizationServiceNoSSN("050999999999999", Cred, Doctor, Doctor, Doctor, Patient, Region, Asl, null, null, null, null));
            Assert.StartsWith("1processed" + Environment.NewLine + "Codice: " + SecurityError.USERNAME_PASSWORD_ERROR,
                GarroRex.CallVisualizationServiceNoSSN("050999999999999", new Credentials { Password = "segreta" }, Patient, Doctor, Doctor, Patient, Region, Asl, null, null, null, null));
        }

        private static ServerResponseStatusType SendSsn(string lines, out string xmlInternalResponse, out string notifyMessage) =>
            GarroRex.CallPrescriptionService("<RicettaDoge><cfMedico1>" + Doctor + "</cfMedico1><codRegione>" + Region + "</codRegione><codiceAss>" + Patient + "</codiceAss>" + lines + "</RicettaDoge>",
                VenetoPrescriptionType.DEMATERIALIZZATA, null, Cred, Doctor, Doctor, Doctor, Region, Asl, null, out _, out xmlInternalResponse, out notifyMessage, out _);

        [Fact]
        public void SsnPrescription_IsSentViewedAndCancelled()
        {
            Assert.Equal(ServerResponseStatusType.Ok, SendSsn("<DettaglioPrescrizione><codProdPrest>89.7</codProdPrest><quantita>1</quantita></DettaglioPrescrizione>", out string response, out _));
            string nre = System.Text.RegularExpressions.Regex.Match(response, "050A\\d{11}").Value;
            Assert.NotEmpty(nre);

            Assert.Equal("0processed" + Environment.NewLine + "CA - " + VenetoMessage.MSG_SERV_PROCESSING,
                GarroRex.CallVisualizationService(nre, Cred, Doctor, Doctor, Doctor, Region, Asl, null, null, Stub.BaseUrl + "doge", null));

            string xml = "<emre_prescrizione><identificativo>" + nre + "</identificativo><prescrizione><medico_prescrittore><codice_fiscale>" + Doctor + "</codice_fiscale></medico_prescrittore></prescrizione></emre_prescrizione>";
            Assert.Equal(ServerResponseStatusType.OK, GarroRex.CallCancellationService(xml, Cred, Doctor, Doctor, Doctor, Region, Asl, out _, out _, out _, out _, null));
            GarroRex.CallCancellationService(xml, Cred, Doctor, Doctor, Doctor, Region, Asl, out _, out _, out string notify, out _, null);
            Assert.Contains("5001 ricetta " + nre + " già annullata", notify);
        }

        [Fact]
        public void SsnPrescriptionWithoutLines_IsRefusedWithTheValidationErrors()
        {
            Assert.Equal(ServerResponseStatusType.Error, SendSsn(string.Empty, out _, out string notify));
            Assert.Equal("2002 - nessuna prescrizione nella ricetta", notify);
        }

        // 207 job 3: the DOGE gate views a prescription from the host's preview parameters.
        [Fact]
        public void DogeGate_ViewsTheSentPrescription()
        {
            Assert.Equal(ServerResponseStatusType.Ok, SendSsn("<DettaglioPrescrizione><codProdPrest>89.7</codProdPrest><quantita>1</quantita></DettaglioPrescrizione>", out string response, out _));
            string nre = System.Text.RegularExpressions.Regex.Match(response, "050A\\d{11}").Value;
            string preview = "<parameters><parameter name=\"USERNAME\">medico</parameter><parameter name=\"PASSWORD\">segreta</parameter><parameter name=\"PIN\">1234</parameter>" +
                "<parameter name=\"CFMEDICO\">" + Doctor + "</parameter><parameter name=\"NRE\">" + nre + "</parameter><parameter name=\"REGIONE\">" + Region + "</parameter><parameter name=\"ASL\">" + Asl + "</parameter></parameters>";

            // The gate client hands the gate its log functions before any call.
            var gate = new Elvetia.NORVATEC.Gate.DEMAT_DOGE { DelegateLogFunction = (m, l, n, e) => { }, DelegateLogFileFunction = (t, f, o) => { } };
            string view = gate.DematVisualization(preview, null, Stub.BaseUrl + "doge");

            Assert.Equal("0processed" + Environment.NewLine + "CA - " + VenetoMessage.MSG_SERV_PROCESSING, view);
        }

        // 207 job 2: the DOGE gate cancels an SSN prescription through Main, as the gate client drives it.
        [Fact]
        public void DogeGate_CancelsASentPrescription()
        {
            SendSsn("<DettaglioPrescrizione><codProdPrest>89.7</codProdPrest><quantita>1</quantita></DettaglioPrescrizione>", out string response, out _);
            string nre = System.Text.RegularExpressions.Regex.Match(response, "050A\\d{11}").Value;
            string cancellation = "<emre_prescrizione><identificativo>" + nre + "</identificativo><prescrizione><medico_prescrittore><codice_fiscale>" + Doctor + "</codice_fiscale></medico_prescrittore></prescrizione></emre_prescrizione>";
            var doctor = new Practitioner { CodiceFiscale = Doctor, CodiceRegione = Region };
            var gate = new Elvetia.NORVATEC.Gate.DEMAT_DOGE { DelegateLogFunction = (m, l, n, e) => { }, DelegateLogFileFunction = (t, f, o) => { } };

            var answer = gate.Main(new PrescriptionDemat
            {
                PrescriptionMetadata = new PrescriptionMetadata { IsCancellation = true, NreForCancellation = nre,
                    RegionalParameters = new System.Collections.Generic.Dictionary<string, string> { { "PublImpegnativa", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(cancellation)) } } },
                Actors = new Actors { UtenteCorrente = doctor, TitolareAssistito = doctor, IntestatarioRicetta = doctor,
                    CredenzialiPerDemat = new Credentials { Username = "medico", Password = "segreta", Pincode = "1234", CodiceFiscaleIntestatario = Doctor } },
            });

            Assert.Equal(PrescriptionStatus.DELETED, answer.ResponseMetadata.Status);
        }

        [Fact]
        public void SsnPrescriptionView_OfAnUnknownNre_GivesTheDogeError()
        {
            Assert.Equal("5001 - NRE 050A00000099999 non presente",
                GarroRex.CallVisualizationService("050A00000099999", Cred, Doctor, Doctor, Doctor, Region, Asl, null, null, Stub.BaseUrl + "doge", null));
        }
    }
}
