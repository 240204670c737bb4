using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using DematServer;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Contract;
using Eu.Teltaza.MilleDemat;
using Eu.Teltaza.MilleDemat.InvioDematServiceReference;
using Xunit;

namespace Demat.Tests
{
    public class TorlatixTests
    {
        internal static string FreePrefix()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        internal static string DematCertificate() =>
            Convert.ToBase64String(new X509Certificate2(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "demat.cer")).Export(X509ContentType.Cert));

        private static PrescriptionDemat Cancellation(string url, string nre, string password)
        {
            var publ = "<invioPrescrittoRichiesta><cfMedico1>RSSMRA70A01H501U</cfMedico1><nre>" + nre + "</nre></invioPrescrittoRichiesta>";
            return new PrescriptionDemat
            {
                PrescriptionMetadata = new PrescriptionMetadata
                {
                    IsCancellation = true,
                    NreForCancellation = nre,
                    DataSetVersion = "4.0",
                    RegionalParameters = new Dictionary<string, string>
                    {
                        { "PublImpegnativa", Convert.ToBase64String(Encoding.UTF8.GetBytes(publ)) },
                        { "UrlDemat", url },
                        { "CertificatoDemat", DematCertificate() },
                    },
                },
                Actors = new Actors { CredenzialiPerDemat = new Credentials { Username = "medico", Password = password, Pincode = "1234" } },
            };
        }

        // The job as 137's client runs it: Init, then Main with a cancellation of an NRE the
        // regional service holds; the service marks it cancelled and the row is deleted.
        [Fact]
        public void Main_CancelsPrescriptionAtRegionalService()
        {
            string prefix = FreePrefix();
            using (new DematStub(prefix, true))
            {
                var sent = new demInvioPrescritto { Url = prefix }.invioPrescritto(new InvioPrescrittoRichiesta
                {
                    cfMedico1 = "RSSMRA70A01H501U", codiceAss = "PZNPZN80A01H501X", codRegione = "010",
                    ElencoDettagliPrescrizioni = new[] { new dettaglioPrescrizioneType { codProdPrest = "87.03", quantita = "1" } },
                });

                IDemat gate = new TORLATIX();
                gate.Init("TORLATIX", new Dictionary<string, object>());
                var response = gate.Main(Cancellation(prefix, sent.nre, "secret"));

                Assert.Equal(PrescriptionStatus.DELETED, response.ResponseMetadata.Status);
                // The service now holds it cancelled: a second cancellation is refused.
                var again = gate.Main(Cancellation(prefix, sent.nre, "secret"));
                Assert.Equal("DEMAT_CANCELLATION_FAILED", again.ResponseMetadata.SuspensionType);
                Assert.Contains("già annullata", again.ResponseMetadata.SuspensionMessage);
            }
        }

        // Credentials the client marked locked stop the call: the cancellation fails without
        // reaching the service.
        [Fact]
        public void Main_LockedCredentialsAreNotSent()
        {
            string prefix = FreePrefix();
            using (new DematStub(prefix, true))
            {
                IDemat gate = new TORLATIX();
                gate.Init("TORLATIX", new Dictionary<string, object>());
                var response = gate.Main(Cancellation(prefix, "0100A0000000001", DEMAT_MELSARIX.LockedPassword));

                Assert.Equal("DEMAT_CANCELLATION_FAILED", response.ResponseMetadata.SuspensionType);
                Assert.Equal(DematSirpeMessage.MSG_SERV_CRED_LOCKED, response.ResponseMetadata.SuspensionMessage);
            }
        }
    }
}
