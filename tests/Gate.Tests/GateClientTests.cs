using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using DematServer;
using Elvetia.NORVATEC.DematClient;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Contract;
using Eu.Teltaza.MilleDemat;
using Eu.Teltaza.MilleDemat.InvioDematServiceReference;
using Xunit;

namespace Gate.Tests
{
    public class GateClientTests
    {
        private static string FreePrefix()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        // The client picks a gate that is not built in by loading its type from the gate file in
        // the plug-in folder (TORLATIX from Eu.Teltaza.MilleDemat.dll) and drives it as IDemat: a
        // cancellation of an NRE the regional service holds deletes the row.
        [Fact]
        public void GetDematInstance_LoadsGateFromFileAndCancels()
        {
            string prefix = FreePrefix();
            using (new DematStub(prefix, true))
            {
                var sent = new demInvioPrescritto { Url = prefix }.invioPrescritto(new InvioPrescrittoRichiesta
                {
                    cfMedico1 = "RSSMRA70A01H501U", codiceAss = "PZNPZN80A01H501X", codRegione = "010",
                    ElencoDettagliPrescrizioni = new[] { new dettaglioPrescrizioneType { codProdPrest = "87.03", quantita = "1" } },
                });
                string folder = Path.GetDirectoryName(typeof(TORLATIX).Assembly.Location);

                IDemat gate = DEMAT_client.GetDematInstance("Eu.Teltaza.MilleDemat.TORLATIX", "Eu.Teltaza.MilleDemat.dll", folder, "TORLATIX", "010");
                gate.Init("TORLATIX", new Dictionary<string, object>());
                var response = gate.Main(new PrescriptionDemat
                {
                    PrescriptionMetadata = new PrescriptionMetadata
                    {
                        IsCancellation = true,
                        NreForCancellation = sent.nre,
                        DataSetVersion = "4.0",
                        RegionalParameters = new Dictionary<string, string>
                        {
                            { "PublImpegnativa", Convert.ToBase64String(Encoding.UTF8.GetBytes("<invioPrescrittoRichiesta><cfMedico1>RSSMRA70A01H501U</cfMedico1><nre>" + sent.nre + "</nre></invioPrescrittoRichiesta>")) },
                            { "UrlDemat", prefix },
                            { "CertificatoDemat", Convert.ToBase64String(new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "demat.cer")).Export(X509ContentType.Cert)) },
                        },
                    },
                    Actors = new Actors { CredenzialiPerDemat = new Credentials { Username = "medico", Password = "secret", Pincode = "1234" } },
                });

                Assert.Equal(PrescriptionStatus.DELETED, response.ResponseMetadata.Status);
            }
        }

        // A project whose gate file is not in the folder stops the send.
        [Fact]
        public void GetDematInstance_MissingGateFileThrows()
        {
            var ex = Assert.Throws<Exception>(() => DEMAT_client.GetDematInstance("Elvetia.NORVATEC.Gate.DEMAT_NORLEBEX", "DEMAT_NORLEBEX.dll", Path.GetTempPath(), "NORLEBEX", "030"));
            Assert.Equal("Missing DEMAT_NORLEBEX.dll file in working directory", ex.Message);
        }
    }
}
