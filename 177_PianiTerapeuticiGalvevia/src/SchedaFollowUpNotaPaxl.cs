/*
 * Maps a Paxl follow-up sheet element by element into string properties. It covers physician
 * contacts, patient identity, the positive test, symptoms, renal and hepatic status, risk factors,
 * interactions, pregnancy and contraception. No value is parsed or checked here, so weights, ages,
 * dates and yes/no answers stay exactly as they appear in the XML.
 */
using System.Xml.Serialization;

namespace PianiTerapeutici_Galvevia
{
    [XmlRoot(ElementName = "schedaFollowUpNotaPaxl")]
    public class SchedaFollowUpNotaPaxl
    {
        [XmlElement(ElementName = "argomento")]
        public string Argomento { get; set; }

        [XmlElement(ElementName = "ruoloMedico")]
        public string RuoloMedico { get; set; }

        [XmlElement(ElementName = "telefMedico")]
        public string TelefMedico { get; set; }

        [XmlElement(ElementName = "emailMedico")]
        public string EmailMedico { get; set; }

        [XmlElement(ElementName = "cfAssistito")]
        public string CfAssistito { get; set; }

        /// <summary>
        /// Weight is kept as text, so any unit or decimal separator passes through unchanged.
        /// </summary>
        [XmlElement(ElementName = "kgAssistito")]
        public string KgAssistito { get; set; }

        [XmlElement(ElementName = "telefAssistito")]
        public string TelefAssistito { get; set; }

        [XmlElement(ElementName = "cfMedicoAssist")]
        public string CfMedicoAssist { get; set; }

        [XmlElement(ElementName = "eta")]
        public string Eta { get; set; }

        [XmlElement(ElementName = "testPositivo")]
        public string TestPositivo { get; set; }

        /// <summary>
        /// No date format is enforced; the text is copied as is.
        /// </summary>
        [XmlElement(ElementName = "dataTestPositivo")]
        public string DataTestPositivo { get; set; }

        [XmlElement(ElementName = "sintomi")]
        public string Sintomi { get; set; }

        [XmlElement(ElementName = "ospedalizzato")]
        public string Ospedalizzato { get; set; }

        [XmlElement(ElementName = "ossigenoterapia")]
        public string Ossigenoterapia { get; set; }

        [XmlElement(ElementName = "compromissioneRenale")]
        public string CompromissioneRenale { get; set; }

        [XmlElement(ElementName = "compromissioneEpatica")]
        public string CompromissioneEpatica { get; set; }

        /// <summary>
        /// fattoriRischio and elencoFattoriRischio are separate elements, both plain strings with
        /// no link enforced between them.
        /// </summary>
        [XmlElement(ElementName = "fattoriRischio")]
        public string FattoriRischio { get; set; }
        
        [XmlElement(ElementName = "elencoFattoriRischio")]
        public string ElencoFattoriRischio { get; set; }

        [XmlElement(ElementName = "interazioniFarmacologiche")]
        public string InterazioniFarmacologiche { get; set; }

        /// <summary>
        /// assenzaGravidanza and gravidanza are independent strings, and nothing here stops both
        /// from being set.
        /// </summary>
        [XmlElement(ElementName = "assenzaGravidanza")]
        public string AssenzaGravidanza { get; set; }

        [XmlElement(ElementName = "gravidanza")]
        public string Gravidanza { get; set; }

        [XmlElement(ElementName = "metodoContraccettivo")]
        public string MetodoContraccettivo { get; set; }

        /// <summary>
        /// Two separate eGFR range fields, each a free string; a null value is left out of the
        /// serialized XML.
        /// </summary>
        [XmlElement(ElementName = "egfrDa30A60")]
        public string EgfrDa30A60 { get; set; }

        [XmlElement(ElementName = "egfrDa60")]
        public string EgfrDa60 { get; set; }
    }
}
