using System;
using System.Collections.Generic;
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
    public class MelsarixTests
    {
        // The national gate 137 creates for MELSARIX: Init, then Main with a cancellation of an
        // NRE the national service holds, addressed by the MELSARIX_urltest_annulla_demat option.
        [Fact]
        public void Main_CancelsPrescriptionAtNationalService()
        {
            string prefix = TorlatixTests.FreePrefix();
            using (new DematStub(prefix))
            {
                var sent = new demInvioPrescritto { Url = prefix }.invioPrescritto(new InvioPrescrittoRichiesta
                {
                    cfMedico1 = "RSSMRA70A01H501U", codiceAss = "PZNPZN80A01H501X", codRegione = "120",
                    ElencoDettagliPrescrizioni = new[] { new dettaglioPrescrizioneType { codProdPrest = "89.7", quantita = "1" } },
                });
                var prescription = new PrescriptionDemat
                {
                    PrescriptionMetadata = new PrescriptionMetadata
                    {
                        IsCancellation = true,
                        NreForCancellation = sent.nre,
                        OPZIONE_MELSARIX_urltest_annulla_demat = prefix,
                        RegionalParameters = new Dictionary<string, string>
                        {
                            { "PublImpegnativa", Convert.ToBase64String(Encoding.UTF8.GetBytes("<Publ_Impegnativa/>")) },
                            { "CertificatoDemat", TorlatixTests.DematCertificate() },
                        },
                    },
                    Actors = new Actors
                    {
                        IntestatarioRicetta = new Practitioner { CodiceFiscale = "RSSMRA70A01H501U" },
                        CredenzialiPerDemat = new Credentials { Username = "medico", Password = "secret", Pincode = "1234" },
                    },
                };

                IDemat gate = new DEMAT_MELSARIX();
                gate.Init("MELSARIX", new Dictionary<string, object>());
                var response = gate.Main(prescription);

                Assert.Equal(PrescriptionStatus.DELETED, response.ResponseMetadata.Status);
                Assert.Equal(ServerResponseStatusType.Cancelled, response.ResponseMetadata.ServerResponseStatusType);
            }
        }
    }
}
