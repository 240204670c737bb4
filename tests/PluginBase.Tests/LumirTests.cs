using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Lumir;
using LumirServer;
using Xunit;

namespace PluginBase.Tests
{
    /// <summary>
    /// The LUMIR publication that Plugin_Basilicata_LUMIR (142) sends through Lumir.Servizi (220), against the
    /// PublishEventService stand-in.
    /// </summary>
    public class LumirTests : IDisposable
    {
        private const string Url = "http://127.0.0.1:18947/PublishEventService/";

        static LumirTests()
        {
            // The service address is the library's setting (Lumir.Properties.Settings, from the host program's
            // configuration); the test points it at the stand-in.
            var settings = (System.Configuration.ApplicationSettingsBase)typeof(Servizi).Assembly.GetType("Lumir.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["Lumir_LumirService_PublishEventService"] = Url;
        }

        private readonly LumirServerStub server = new LumirServerStub(Url, new Dictionary<string, string> { { "medico", "segreta" } });

        public void Dispose() { server.Dispose(); }

        private static Messaggio Message(string idContatto, string assistito)
        {
            return new Messaggio
            {
                version = "1.0",
                Intestazione = new Intestazione_Type
                {
                    InfoMittente = new InfoNodo_Type { Autore = new Autore_Type { CodiceFiscale = "VRDMRA70A01H501Z", Nome = "Mario", Cognome = "Verdi", TipoMedico = TipoMedico_Type.Item1 } },
                    DataOraInvio = DateTime.Now,
                    Assistito = assistito,
                },
                Item = new Pubblicazione_Type
                {
                    DocumentoDiContesto = new DocumentoDiContesto_Type { Item = new SceltaEventi_Type { Item = new Evento_Type { IdContatto = idContatto, TipoEvento = TipoEvento_Type.Item1, DataOraEvento = DateTime.Now } } },
                    AllegatiHL7 = new[] { new AllegatoHL7_Type { HL7ID = new HL7ID_Type { root = "2.16.840.1.113883.2.9.2.120.4.4", extension = idContatto }, HL7CDADoc = new byte[] { 60, 0, 47, 0, 62, 0 } } },
                },
            };
        }

        [Fact]
        public void SetEventPublishesTheEventWithTheDoctorsCredentials()
        {
            string id = new Servizi().CreaIdContatto();

            object result = new Servizi().SetEvent(Message(id, "NRELCU80A41H501Y"), "medico", "segreta");

            Assert.Equal(true, result);
            Assert.Contains("NRELCU80A41H501Y", server.Published[id]);
        }

        [Fact]
        public void AValidationFaultComesBackWithItsOutcomeCode()
        {
            var reply = new Servizi().SetEvent(Message(new Servizi().CreaIdContatto(), ""), "medico", "segreta") as LumirResponseHelper;

            Assert.NotNull(reply);
            Assert.Equal("4", reply.CodiceEsito);
            Assert.Equal("Assistito mancante", reply.MessaggioEsito);
        }

        // The CDA that CreaMessaggio attaches: the doctor's data go into the template's placeholders, the regional
        // code into its own.
        [Fact]
        public void CreaCda2PutsTheRegionalCodeInItsPlaceholder()
        {
            string template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "xslt", "Lumir", "Models", "cda2.xslt");
            Directory.CreateDirectory(Path.GetDirectoryName(template));
            File.WriteAllText(template, "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\" xmlns=\"urn:hl7-org:v3\">" +
                "<xsl:template match=\"/\"><ClinicalDocument><code code=\"57833-6\" displayName=\"Prescrizione\"/>" +
                "<author cf=\"TO_BE_REPLACED0\" reg=\"TO_BE_REPLACED01\" cognome=\"TO_BE_REPLACED1\"/></ClinicalDocument></xsl:template></xsl:stylesheet>");
            try
            {
                Intestazione_Type intestazione = Message("ID1", "").Intestazione;
                intestazione.InfoMittente.Autore.CodiceRegionale = "R0042";

                AllegatoHL7_Type cda = new Servizi().CreaCda2(intestazione, "ID1", "<impegnativa><aut><assignedAutInfo extension=\"\"/></aut></impegnativa>");

                Assert.Contains("cf=\"VRDMRA70A01H501Z\" reg=\"R0042\" cognome=\"Verdi\"", Encoding.Unicode.GetString(cda.HL7CDADoc));
            }
            finally
            {
                File.Delete(template);
            }
        }
    }
}
