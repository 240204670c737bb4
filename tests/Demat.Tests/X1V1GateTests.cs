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

        // X1V1 (015): the gate as 137's client loads it for an X1V1 project (DEMAT_X1V1.dll, the session's
        // pd_x1v1_factory), then a cancellation of the national gate's request goes out through the X1V1
        // gateway after the demat login; the gateway's receipt deletes the row.
        [Fact]
        public void X1V1_InitAndCancelThroughGateway()
        {
            string url = TorlatixTests.FreePrefix();
            using (var gateway = new X1V1GatewayStub(url, new Dictionary<string, string> { { "medico", "secret" } }))
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\WsImpl_UMBRIA"))
            {
                foreach (string name in new[] { "Ws_EndpointBase_Security", "Ws_Endpoint_DOREQUESTSECURITYTOKEN", "Ws_Endpoint_DOLOGIN", "Ws_Endpoint_Cancellazione" })
                    key.SetValue(name, url);
                key.SetValue("Ws_SAMLVersion_DOREQUESTSECURITYTOKEN", "SAML20");
                key.SetValue("Ws_SOAPVersion_DOREQUESTSECURITYTOKEN", "SOAP12");
                key.SetValue("Ws_SAMLVersion_DOLOGIN", "SAML20");
                key.SetValue("Ws_SOAPVersion_Cancellazione", "SOAP12");
                try
                {
                    var session = new Dictionary<string, object> { { "utenteCorrente", new Practitioner { CodiceFiscale = Doctor, CodiceRegione = "100" } }, { "pd_x1v1_factory", "X1V1" } };
                    var gate = (IDemat)Activator.CreateInstance(Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DEMAT_X1V1.dll")).GetType("Elvetia.NORVATEC.Gate.DEMAT_X1V1"));
                    gate.Init("UMBRIA", session);
                    Assert.IsType<X1V1.X1V1>(session["pd_x1v1"]);

                    string sent = "<Prescrizione xmlns:melsarix=\"urn:melsarix:dpcm:2010:melsarix:0_2\"><melsarix:Pincode>1234</melsarix:Pincode><melsarix:NRE>" + Nre + "</melsarix:NRE></Prescrizione>";
                    var response = gate.Main(new PrescriptionDemat
                    {
                        PrescriptionMetadata = new PrescriptionMetadata
                        {
                            IsCancellation = true,
                            NreForCancellation = Nre,
                            RegionalParameters = new Dictionary<string, string> { { "PublImpegnativa", Convert.ToBase64String(Encoding.UTF8.GetBytes(sent)) }, { "CodiceFiscale", "PZNPZN80A01H501X" } },
                        },
                        PrescriptionData = new PrescriptionData { Impegnativa = new ImpegnativaDemat { Concesso_ssn = "S" } },
                        Actors = new Actors
                        {
                            UtenteCorrente = new Practitioner { CodiceFiscale = Doctor, CodiceRegione = "100" },
                            CredenzialiPerDemat = new Credentials { Username = "medico", Password = "secret", CodiceFiscaleIntestatario = Doctor },
                        },
                    });

                    Assert.Equal(PrescriptionStatus.DELETED, response.ResponseMetadata.Status);
                    Assert.Contains("<NRE>" + Nre + "</NRE>", gateway.Requests[gateway.Requests.Count - 1]);
                    Assert.Contains(Nre, response.ResponseMetadata.ReceivedResponseMessage);
                }
                finally
                {
                    Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Elvetia-Dedalus\WsImpl_UMBRIA");
                }
            }
        }
    }
}
