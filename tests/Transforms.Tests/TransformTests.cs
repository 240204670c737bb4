using System;
using System.IO;
using System.Xml;
using Eu.Teltaza.MilleCommons.Utility;
using Xunit;

namespace Transforms.Tests
{
    // Each compiled stylesheet class is run the way the gates and memo printers run the class that
    // MilleUtils.GetXsl finds for them: MilleUtils.TransformXml, which loads it with
    // XslCompiledTransform.Load(Type), on a small source document made from what its templates read.
    public class TransformTests
    {
        private static XmlDocument Run(Type compiled, string source)
        {
            var doc = new XmlDocument();
            doc.LoadXml(MilleUtils.TransformXml(source, compiled));
            return doc;
        }

        [Fact]
        public void PrilaVia_turns_the_patient_record_into_the_exchange_format()
        {
            var doc = Run(typeof(PrilaVia),
                "<cartella><assistito><data_scelta>20200115</data_scelta><ssn>SSN123</ssn><note>allergico</note></assistito>" +
                "<esenzioni><esenzione><codice_esenzione>E01</codice_esenzione><nome_esenzione>Reddito</nome_esenzione></esenzione></esenzioni>" +
                "<problemi><problema><nome>Ipertensione</nome><codice>401</codice></problema></problemi></cartella>");

            Assert.Equal("SSN123", doc.SelectSingleNode("/Cartella_Completa/Elenco_pazienti/PAZIENTE/assistito_ssn").InnerText);
            Assert.Equal("2020-01-15", doc.SelectSingleNode("//PAZIENTE/mmg_data_scelta").InnerText);
            Assert.Equal("E01", doc.SelectSingleNode("//ESENZIONE/CODICE_ESENZIONE/@codice").Value);
            Assert.Equal("401", doc.SelectSingleNode("//PROBLEMA[nome_problema='Ipertensione']/codice_icd9_cm").InnerText);
        }
            private const string Fo = "http://www.w3.org/1999/XSL/Format";

        private static XmlNamespaceManager FoNames(XmlDocument doc)
        {
            var ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("fo", Fo);
            return ns;
        }

        private const string LanvedorPrescription =
            "<ricetta><assistito>ROSSI MARIO</assistito><nre>1234567890ABCDE</nre><esenzione>E02</esenzione>" +
            "<tipo_impegnativa>P</tipo_impegnativa><citta>TORINO</citta>" +
            "<sezione><prescrizione><descrizione>VISITA GENERALE</descrizione></prescrizione></sezione>{0}</ricetta>";

        [Fact]
        public void Lanvedor_memo_prints_patient_exemption_and_prescribed_items()
        {
            var doc = Run(typeof(DEMAT_LANVEDOR_to_PROMEMORIA), string.Format(LanvedorPrescription, ""));
            var ns = FoNames(doc);

            Assert.Equal("root", doc.DocumentElement.LocalName);
            Assert.NotNull(doc.SelectSingleNode("//fo:block[.='ROSSI MARIO']", ns));
            Assert.NotNull(doc.SelectSingleNode("//fo:block[.='TORINO']", ns));
            Assert.NotNull(doc.SelectSingleNode("//fo:inline[.='E02']", ns));
            Assert.NotNull(doc.SelectSingleNode("//fo:inline[normalize-space(.)='VISITA GENERALE']", ns));
        }

        [Fact]
        public void Lanvedor_memo_hides_the_patient_when_the_privacy_flag_is_set()
        {
            var doc = Run(typeof(DEMAT_LANVEDOR_to_PROMEMORIA), string.Format(LanvedorPrescription, "<oscuramento>1</oscuramento>"));

            Assert.DoesNotContain("ROSSI MARIO", doc.OuterXml);
            Assert.Contains("DATI DELL'ASSISTITO OSCURATI", doc.OuterXml);
        }
            [Fact]
        public void Telbelia_memo_prints_the_slip_of_the_prescription()
        {
            var doc = Run(typeof(DEMAT_TELBELIA_to_PROMEMORIA),
                "<ricetta><esenzione>E01</esenzione><citta>BARI</citta><codice_fiscale>RSSMRA80A01H501U</codice_fiscale><tipo_impegnativa>P</tipo_impegnativa>" +
                "<prescrizioni><prescrizione><descrizione>ECOGRAFIA ADDOME</descrizione></prescrizione></prescrizioni></ricetta>");
            var ns = FoNames(doc);

            Assert.NotNull(doc.SelectSingleNode("//fo:flow//fo:inline[.='BARI']", ns));
            Assert.NotNull(doc.SelectSingleNode("//fo:inline[.='E01']", ns));
            Assert.NotNull(doc.SelectSingleNode("//fo:inline[.='RSSMRA80A01H501U']", ns));
            Assert.NotNull(doc.SelectSingleNode("//fo:inline[normalize-space(.)='ECOGRAFIA ADDOME']", ns));
        }
            [Fact]
        public void Veneto_memo_prints_patient_address_and_the_prescription_table()
        {
            var doc = Run(typeof(DEMAT_VENETO_to_PROMEMORIA),
                "<ricetta><assistito>NERI ANNA</assistito><esenzione>E03</esenzione><tipo_ricetta>P</tipo_ricetta><citta>VENEZIA</citta>" +
                "<prescrizioni><prescrizione><descrizione>RX TORACE</descrizione><codice>87.44</codice></prescrizione></prescrizioni></ricetta>");
            var ns = FoNames(doc);

            Assert.NotNull(doc.SelectSingleNode("//fo:inline[.='NERI ANNA']", ns));
            Assert.NotNull(doc.SelectSingleNode("//fo:inline[.='VENEZIA']", ns));
            Assert.NotNull(doc.SelectSingleNode("//fo:inline[.='E03']", ns));
            Assert.NotNull(doc.SelectSingleNode("//fo:table-row/fo:table-cell//fo:inline[contains(., 'RX TORACE')]", ns));
            Assert.NotNull(doc.SelectSingleNode("//fo:inline[normalize-space(.)='87.44']", ns));
        }
            [Fact]
        public void Toscana_memo_prints_patient_barcode_excerpt_and_prescribed_items()
        {
            var doc = Run(typeof(DEMAT_TOSCANA_to_PROMEMORIA),
                "<ricetta><nre>A0900012345678</nre><assistito>BRUNI LUCA</assistito><esenzione>E04</esenzione><tipo_impegnativa>P</tipo_impegnativa>" +
                "<citta>FIRENZE</citta><prescrizioni><prescrizione><codice>87.03</codice><descrizione_prodotto>TAC CRANIO</descrizione_prodotto></prescrizione></prescrizioni></ricetta>");
            var ns = FoNames(doc);

            Assert.NotNull(doc.SelectSingleNode("//fo:inline[.='BRUNI LUCA']", ns));
            Assert.NotNull(doc.SelectSingleNode("//fo:inline[.='FIRENZE']", ns));
            Assert.NotNull(doc.SelectSingleNode("//fo:inline[.='E04']", ns));
            // characters 2 to 6 of the prescription number, between asterisks
            Assert.Contains("*09000*", doc.OuterXml);
            Assert.NotNull(doc.SelectSingleNode("//fo:inline[.='87.03 TAC CRANIO']", ns));
        }
            [Fact]
        public void Evralia_memo_prints_patient_diagnosis_and_prescribed_items_in_the_flow()
        {
            var doc = Run(typeof(DEMAT_EVRALIA_to_PROMEMORIA),
                "<ricetta><assistito>HUBER KARL</assistito><esenzione>E05</esenzione><tipo_impegnativa>P</tipo_impegnativa><diagnosi>Lombalgia</diagnosi>" +
                "<prescrizioni><prescrizione><descrizione>RM COLONNA</descrizione></prescrizione></prescrizioni></ricetta>");
            var ns = FoNames(doc);

            var flow = doc.SelectSingleNode("/fo:root/fo:page-sequence/fo:flow", ns);
            Assert.NotNull(flow);
            Assert.NotNull(flow.SelectSingleNode(".//fo:inline[.='HUBER KARL']", ns));
            Assert.NotNull(flow.SelectSingleNode(".//fo:inline[.='E05']", ns));
            Assert.NotNull(flow.SelectSingleNode(".//fo:inline[.='Lombalgia']", ns));
            Assert.NotNull(flow.SelectSingleNode(".//fo:inline[contains(., 'RM COLONNA')]", ns));
        }
    }
}
