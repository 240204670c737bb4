using System;
using System.Collections.Generic;
using System.IO;
using Elvetia.SANIARP.COM;
using HL7Parser;
using SISS;
using Xunit;

namespace RegionalCom.Tests
{
    public class RegionalComTests
    {
        [Fact]
        public void CupSlotReplyIsParsedIntoHeaderAndResources()
        {
            string xml = "<SQR_S25><MSH><MSH.9><MSG.1>UF1</MSG.1><MSG.2>NRE123</MSG.2><MSG.3>RISP9</MSG.3></MSH.9><MSH.14>DISP</MSH.14></MSH>"
                + "<xml-fragment><SCH.1>R1</SCH.1><SCH.3>P7</SCH.3><AIL><AIL.3>S1<TQ3.4><CE.1>897</CE.1><CE.2>VISITA</CE.2></TQ3.4></AIL.3><AIL.10>202403151030</AIL.10></AIL></xml-fragment></SQR_S25>";

            SQR_S25_SCHEDULE schedule = SQR_S25_SCHEDULE.Deserialize(xml);

            Assert.Equal("NRE123", schedule.Header.Nre);
            Assert.Equal("RISP9", schedule.Header.IdFillerAppointment);
            Assert.Equal("DISP", schedule.Header.DisponibilitaCodice);
            var risorsa = Assert.Single(schedule.RESOURCES);
            Assert.Equal("P7", risorsa.codiceProposta);
            var servizio = Assert.Single(risorsa.SERVICES.Values);
            Assert.Equal("897", servizio.PRESTAZIONE_CODICE);
            Assert.Equal(new DateTime(2024, 3, 15, 10, 30, 0), servizio.PRESTAZIONE_DATA);
        }

        [Fact]
        public void CupSlotReplyWithAnXmlDeclarationIsParsed()
        {
            string xml = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><SQR_S25><MSH><MSH.9><MSG.2>NRE123</MSG.2></MSH.9><MSH.14>DISP</MSH.14></MSH>"
                + "<xml-fragment><SCH.3>P7</SCH.3></xml-fragment></SQR_S25>";

            SQR_S25_SCHEDULE schedule = SQR_S25_SCHEDULE.Deserialize(xml);

            Assert.Equal(("NRE123", "DISP"), (schedule.Header.Nre, schedule.Header.DisponibilitaCodice));
            Assert.Equal("P7", Assert.Single(schedule.RESOURCES).codiceProposta);
        }

        [Fact]
        public void SaniarpSendExposesTheReceiptAndFailsOnRejection()
        {
            string good = Path.GetTempFileName(), bad = Path.GetTempFileName();
            File.WriteAllText(good, "<invio><ricetta/></invio>");
            File.WriteAllText(bad, "not xml");
            var com = new Saniarp();

            Assert.True(com.invioTelematicoSanita(good, "user", "pwd"));
            Assert.Equal("OK", com.CodiceEsito);
            Assert.Equal(Path.GetFileName(good), com.NomeFileAllegato);
            Assert.Equal(new FileInfo(good).Length.ToString(), com.DimensioneFileAllegato);
            Assert.False(com.invioTelematicoSanita(bad, "user", "pwd"));
            Assert.Throws<ArgumentNullException>(() => com.invioTelematicoSanita(good, "user", ""));
        }

        [Fact]
        public void SissDocumentListJsonBecomesXmlWithSecondaryDocuments()
        {
            string json = "{\"fascicolo\":[{\"documento\":{\"docPrincipale\":{\"idDocumento\":\"D1\",\"formato\":\"PDF\"},\"docSecondario\":{\"idDocumento\":\"D2\",\"formato\":\"CDA\"},"
                + "\"dataRedazioneDocumento\":\"20240315123000\",\"codTipoDocumento\":\"REF\",\"prestazioni\":[{\"codPrestazione\":\"897\"}],\"codRicetta\":\"NRE1\",\"descTipoDocumento\":\"Referto\",\"descPresidio\":\"Ospedale\"}}]}";
            var links = new List<SissDocumentLink>();

            Assert.Equal(2, links.FromJSON(json));
            string xml = links.ToXML();

            Assert.Contains("<Doc><uri>D1</uri><data_ora>2024-03-15 12:30</data_ora><tipologia>REF</tipologia><formato>PDF</formato><codice_prestazione>897</codice_prestazione><NRE>NRE1</NRE>", xml);
            Assert.Contains("<uri>D2</uri><data_ora>2024-03-15 12:30</data_ora><tipologia>REF</tipologia><formato>CDA</formato>", xml);
        }

        [Fact]
        public void SissDocumentWithoutDraftingDateIsStillListed()
        {
            string json = "{\"fascicolo\":[{\"documento\":{\"docPrincipale\":{\"idDocumento\":\"D1\",\"formato\":\"PDF\"},\"codTipoDocumento\":\"REF\"}}]}";
            var links = new List<SissDocumentLink>();

            Assert.Equal(1, links.FromJSON(json));
            Assert.Contains("<Doc><uri>D1</uri>", links.ToXML());
        }

        [Fact]
        public void MonthlyFormIdentifierUsesDecemberOnlyForAsl098()
        {
            var com = new WelvaVio.WelvaVio();

            Assert.Equal("202401AB1   42      ", com.GetStringaIdentificativaTXT(2023, 5, "AB1", "42", "123"));
            Assert.Equal("202312;AB1   ;42      ", com.GetStringaIdentificativaCSV(2023, 5, "AB1", "42", "098", ";"));
        }
    }
}
