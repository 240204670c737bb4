using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using HemaParser.Entities;
using Xunit;

namespace Foundation.Tests
{
    public class HemaParserEntitiesTests
    {
        [Fact]
        public void MessageContentDecodesTheBlobAndNamesItsRoot()
        {
            var blob = "<?xml version=\"1.0\" encoding=\"utf-8\"?><!-- pdta --><PRESCRIZIONI_REQUEST><headerRichiesta><ID_RICHIESTA>R1</ID_RICHIESTA></headerRichiesta>"
                + "<anagraficaAssistito><N_PROTOCOLLO>P9</N_PROTOCOLLO><prestazione><RIF_CM_PRESTAZIONE>C1</RIF_CM_PRESTAZIONE><RIF_PAI>PAI7</RIF_PAI><ESCLUSO>N</ESCLUSO></prestazione>"
                + "<prestazione><RIF_CM_PRESTAZIONE>C2</RIF_CM_PRESTAZIONE></prestazione></anagraficaAssistito></PRESCRIZIONI_REQUEST>";
            var xml = "<pdtaMessaggi><pdtaMessaggio><pdtaCodFiscale>RSSMRA80A01H501U</pdtaCodFiscale><pdtaBlob>"
                + Convert.ToBase64String(Encoding.UTF8.GetBytes(blob)) + "</pdtaBlob></pdtaMessaggio></pdtaMessaggi>";

            Messages messages;
            using (var reader = new StringReader(xml))
                messages = (Messages)new XmlSerializer(typeof(Messages)).Deserialize(reader);
            var content = messages.Message[0].Content;

            Assert.Equal("RSSMRA80A01H501U", messages.Message[0].CodFiscale);
            Assert.Equal("PRESCRIZIONI_REQUEST", content.Type);
            PRESCRIZIONI_REQUEST request;
            using (var reader = new StringReader(content.Content))
                request = (PRESCRIZIONI_REQUEST)new XmlSerializer(typeof(PRESCRIZIONI_REQUEST)).Deserialize(reader);
            Assert.Equal("R1", request.HeaderRichiesta.ID_RICHIESTA);
            Assert.Equal("P9", request.AnagraficaAssistito.N_PROTOCOLLO);
            Assert.Equal(2, request.AnagraficaAssistito.Prestazione.Count);
            Assert.Equal("PAI7", request.AnagraficaAssistito.Prestazione[0].RIF_PAI);
        }

        [Fact]
        public void PatientRecordReadsItsLifestyleElement()
        {
            var xml = "<trxCartellaPDTA><trxStileVita><trxAttivitaFisica>2</trxAttivitaFisica><trxStatoFumatore>1</trxStatoFumatore>"
                + "<trxAlcol>3</trxAlcol></trxStileVita></trxCartellaPDTA>";

            SchedaAssistito scheda;
            using (var reader = new StringReader(xml))
                scheda = (SchedaAssistito)new XmlSerializer(typeof(SchedaAssistito)).Deserialize(reader);

            Assert.NotNull(scheda.StileDiVita);
            Assert.Equal((sbyte)2, scheda.StileDiVita.trxAttivitaFisica);
            Assert.Equal((sbyte)1, scheda.StileDiVita.trxStatoFumatore);
            Assert.Equal((sbyte)3, scheda.StileDiVita.trxAlcol);
        }

        [Fact]
        public void EmptyBlobGivesNoContentAndBadBase64Throws()
        {
            Assert.Null(new Message { Blob64 = "" }.Content);
            Assert.Throws<FormatException>(() => new Message { Blob64 = "not base64!" }.Content);
        }
    }
}
