using System;
using System.Collections.Generic;
using System.Text;
using DematServer;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Contract;
using Eu.Teltaza.MilleDemat;
using Eu.Teltaza.MilleDemat.InvioDematServiceReference;
using Xunit;

namespace Demat.Tests
{
    public class ToscanaTests
    {
        private static PrescriptionDemat Cancellation(string url, string nre)
        {
            string cancellation = "<CancellationMessage><AnnullantePrescriptionSpecialistIdentifier>" + nre +
                "</AnnullantePrescriptionSpecialistIdentifier><CancellablePrescriptionSpecialistIdentifier>PZNPZN80A01H501X" +
                "</CancellablePrescriptionSpecialistIdentifier><CancelablePrescriptionMedRefId>RSSMRA70A01H501U</CancelablePrescriptionMedRefId></CancellationMessage>";
            return new PrescriptionDemat
            {
                PrescriptionMetadata = new PrescriptionMetadata
                {
                    IsCancellation = true,
                    NreForCancellation = nre,
                    RegionalParameters = new Dictionary<string, string>
                    {
                        { "PublImpegnativa", Convert.ToBase64String(Encoding.UTF8.GetBytes(cancellation)) },
                        { "ACCESSTOKEN", "token" },
                        { "HTTP_CALL_URL", url },
                    },
                },
                Actors = new Actors
                {
                    UtenteCorrente = new Practitioner { CodiceFiscale = "RSSMRA70A01H501U" },
                    CredenzialiPerDemat = new Credentials(),
                },
            };
        }

        // The Tuscany gate 137 creates: Init, then Main with the host's cancellation message; the
        // HL7v3 cancel goes to the service at HTTP_CALL_URL with the ACCESSTOKEN bearer token.
        [Fact]
        public void Main_CancelsPrescriptionWithHl7v3Request()
        {
            string prefix = TorlatixTests.FreePrefix();
            using (new DematStub(prefix))
            {
                var sent = new demInvioPrescritto { Url = prefix }.invioPrescritto(new InvioPrescrittoRichiesta
                {
                    cfMedico1 = "RSSMRA70A01H501U", codiceAss = "PZNPZN80A01H501X", codRegione = "090",
                    ElencoDettagliPrescrizioni = new[] { new dettaglioPrescrizioneType { codProdPrest = "89.7", quantita = "1" } },
                });
                var prescription = Cancellation(prefix, sent.nre);

                IDemat gate = new DEMAT_TOSCANA();
                gate.Init("TOSCANA", new Dictionary<string, object>());
                var first = gate.Main(prescription);
                var second = gate.Main(prescription);

                Assert.Equal(PrescriptionStatus.DELETED, first.ResponseMetadata.Status);
                Assert.Equal(ServerResponseStatusType.ERROR, second.ResponseMetadata.ServerResponseStatusType);
                Assert.Contains("già annullata", second.ResponseMetadata.SuspensionMessage);
            }
        }

        // A service that answers a plain-text server error: the cancellation fails as such, and
        // the doctor is asked whether to delete it from the record anyway.
        [Fact]
        public void Main_CancellationFailsOnPlainServerError()
        {
            using (var server = new Utility.Tests.LocalServer(_ => "Internal Server Error", 500, "text/plain"))
            {
                IDemat gate = new DEMAT_TOSCANA();
                gate.Init("TOSCANA", new Dictionary<string, object>());
                var response = gate.Main(Cancellation(server.Url, "090A00000001"));

                Assert.Equal(ServerResponseStatusType.INTERNAL_ERROR, response.ResponseMetadata.ServerResponseStatusType);
                Assert.Equal("DEMAT_CANCELLATION_FAILED", response.ResponseMetadata.SuspensionType);
            }
        }

        // A reply whose outcome detail carries other entries but no PARENT_CODE is read as the
        // others: the prescription is cancelled.
        [Fact]
        public void Main_CancelsOnReplyWithoutParentCode()
        {
            const string reply = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><MCCI_IN000002UV01 xmlns=\"urn:hl7-org:v3\">" +
                "<acknowledgement><acknowledgementDetail type=\"I\" typeCode=\"I\"><code code=\"FATAL_STD001\"/><text>OK</text><dataInfo Name=\"DETAIL\">OK</dataInfo></acknowledgementDetail>" +
                "</acknowledgement></MCCI_IN000002UV01></s:Body></s:Envelope>";
            using (var server = new Utility.Tests.LocalServer(_ => reply))
            {
                IDemat gate = new DEMAT_TOSCANA();
                gate.Init("TOSCANA", new Dictionary<string, object>());
                var response = gate.Main(Cancellation(server.Url, "090A00000001"));

                Assert.Equal(PrescriptionStatus.DELETED, response.ResponseMetadata.Status);
            }
        }

        // The memo the gate client previews (206 Utils.GetMemoPreview): the gate's memo stylesheet
        // prints the prescription it is given.
        [Fact]
        public void GetXslForMemo_PrintsTheTuscanMemo()
        {
            IDemat gate = new DEMAT_TOSCANA();
            string fo = Eu.Teltaza.MilleCommons.Utility.MilleUtils.TransformXml("<ricetta><nre>A0900012345678</nre><assistito>BRUNI LUCA</assistito>" +
                "<prescrizioni><prescrizione><codice>87.03</codice><descrizione_prodotto>TAC CRANIO</descrizione_prodotto></prescrizione></prescrizioni></ricetta>",
                gate.GetXslForMemo("P"));

            Assert.Contains("BRUNI LUCA", fo);
            Assert.Contains("87.03 TAC CRANIO", fo);
        }
    }
}
