using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Contract;
using Microsoft.Win32;
using X1V1GatewayServer;
using Xunit;

namespace Demat.Tests
{
    public class X1V1GateTests
    {
        private const string Doctor = "RSSMRA70A01H501U";
        private const string Nre = "1000A4000123";
        private const string Metadata = "<Richiesta><SubmitObjectsRequest xmlns=\"urn:ihe:iti:xds-b:2007\"><RegistryObjectList xmlns=\"urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0\">"
            + "<RegistryPackage id=\"SubmissionSet01\" objectType=\"urn:uuid:7edca82f-054d-47f2-a032-9b2a5b5186c1\"><Slot name=\"sourceId\"><ValueList><Value>2.16.840.1.113883.2.9.2.100</Value></ValueList></Slot>"
            + "<ExternalIdentifier identificationScheme=\"urn:uuid:58a6f841-87b3-4a3e-92fd-a8ffeff98427\" value=\"PZNPZN80A01H501X^^^&amp;amp;2.16.840.1.113883.2.9.4.3.2&amp;amp;ISO\"/>"
            + "<ExternalIdentifier identificationScheme=\"urn:uuid:2e82c1f6-a085-4c72-9da3-8640a32e42ab\" value=\"2.16.840.1.113883.2.9.2.100.4.4^" + Nre + "\"/></RegistryPackage></RegistryObjectList></SubmitObjectsRequest></Richiesta>";

        // X1V1 (015): the gate as 137's client loads it for an X1V1 project (DEMAT_X1V1.dll, the session's
        // pd_x1v1_factory); the prescription deposited on the X1V1 gateway is then cancelled through it after
        // the demat login (the receipt deletes the row), and an NRE the gateway holds no document for is refused.
        [Fact]
        public void X1V1_InitAndCancelThroughGateway()
        {
            string url = TorlatixTests.FreePrefix();
            using (var gateway = new X1V1GatewayStub(url, new Dictionary<string, string> { { "medico", "secret" } }))
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\WsImpl_UMBRIA"))
            {
                foreach (string name in new[] { "Ws_EndpointBase_Security", "Ws_Endpoint_DOREQUESTSECURITYTOKEN", "Ws_Endpoint_DOLOGIN", "Ws_Endpoint_Cancellazione", "Ws_Endpoint_2.2.1.1" })
                    key.SetValue(name, url);
                key.SetValue("Ws_SAMLVersion_DOREQUESTSECURITYTOKEN", "SAML20");
                key.SetValue("Ws_SOAPVersion_DOREQUESTSECURITYTOKEN", "SOAP12");
                key.SetValue("Ws_SAMLVersion_DOLOGIN", "SAML20");
                key.SetValue("Ws_SOAPVersion_Cancellazione", "SOAP12");
                key.SetValue("Ws_SOAPVersion_2.2.1.1", "SOAP12");
                try
                {
                    var session = new Dictionary<string, object> { { "utenteCorrente", new Practitioner { CodiceFiscale = Doctor, CodiceRegione = "100" } }, { "pd_x1v1_factory", "X1V1" } };
                    var gate = (IDemat)Activator.CreateInstance(Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DEMAT_X1V1.dll")).GetType("Elvetia.NORVATEC.Gate.DEMAT_X1V1"));
                    gate.Init("UMBRIA", session);
                    Assert.IsType<X1V1.X1V1>(session["pd_x1v1"]);

                    string sent = "<Prescrizione xmlns:melsarix=\"urn:melsarix:dpcm:2010:melsarix:0_2\"><melsarix:Pincode>1234</melsarix:Pincode><melsarix:NRE>" + Nre + "</melsarix:NRE></Prescrizione>";
                    var x1v1 = (X1V1.X1V1)session["pd_x1v1"];
                    x1v1.LoginFull("medico", "secret");
                    Assert.Contains("ResponseStatusType:Success", x1v1.SendDocument("Prescrizione", Metadata, sent, "2.2.1.1", ""));
                    Func<string, PrescriptionResponse> cancel = nre => gate.Main(new PrescriptionDemat
                    {
                        PrescriptionMetadata = new PrescriptionMetadata
                        {
                            IsCancellation = true,
                            NreForCancellation = nre,
                            RegionalParameters = new Dictionary<string, string> { { "PublImpegnativa", Convert.ToBase64String(Encoding.UTF8.GetBytes(sent.Replace(Nre, nre))) }, { "CodiceFiscale", "PZNPZN80A01H501X" } },
                        },
                        PrescriptionData = new PrescriptionData { Impegnativa = new ImpegnativaDemat { Concesso_ssn = "S" } },
                        Actors = new Actors
                        {
                            UtenteCorrente = new Practitioner { CodiceFiscale = Doctor, CodiceRegione = "100" },
                            CredenzialiPerDemat = new Credentials { Username = "medico", Password = "secret", CodiceFiscaleIntestatario = Doctor },
                        },
                    });
                    var response = cancel(Nre);

                    Assert.Equal(PrescriptionStatus.DELETED, response.ResponseMetadata.Status);
                    Assert.Contains("<NRE>" + Nre + "</NRE>", gateway.Requests[gateway.Requests.Count - 1]);
                    Assert.Contains(Nre, response.ResponseMetadata.ReceivedResponseMessage);
                    Assert.NotEqual(PrescriptionStatus.DELETED, cancel("1000A4000999").ResponseMetadata.Status);
                }
                finally
                {
                    Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Elvetia-Dedalus\WsImpl_UMBRIA");
                }
            }
        }
    }
}
