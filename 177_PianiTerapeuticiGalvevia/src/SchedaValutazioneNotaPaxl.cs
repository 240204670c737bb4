/*
 * Maps an assessment form to XML as element schedaValutazioneNotaPaxl, writing each of its 24
 * string properties under the camelCase name given by XmlElement and leaving out nulls. It covers
 * every field of ValutazionePaxlovid except telMedicoAssist, and it adds argomento, ruoloMedico
 * and cfAssistito.
 */
using System.Xml.Serialization;

namespace PianiTerapeutici_Galvevia
{
    /// <summary>
    /// XmlRoot applies only when this class is the root type given to XmlSerializer, because
    /// PianoTerapeuticoNota97 has no property of this type.
    /// </summary>
    [XmlRoot(ElementName = "schedaValutazioneNotaPaxl")]
    public class SchedaValutazioneNotaPaxl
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
        [XmlElement(ElementName = "kgAssistito")]
        public string KgAssistito { get; set; }
        [XmlElement(ElementName = "telefAssistito")]
        public string TelefAssistito { get; set; }
        [XmlElement(ElementName = "cfMedicoAssist")]
        public string CfMedicoAssist { get; set; }
        /// <summary>
        /// Eta, KgAssistito and the egfr values are strings, so this type enforces no numeric range
        /// or format.
        /// </summary>
        [XmlElement(ElementName = "eta")]
        public string Eta { get; set; }
        [XmlElement(ElementName = "testPositivo")]
        public string TestPositivo { get; set; }
        /// <summary>
        /// A date held as text, written without parsing.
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
        [XmlElement(ElementName = "fattoriRischio")]
        public string FattoriRischio { get; set; }
        /// <summary>
        /// One string yields at most one elencoFattoriRischio element, while ValutazionePaxlovid
        /// keeps this data as a List&lt;string&gt;.
        /// </summary>
        [XmlElement(ElementName = "elencoFattoriRischio")]
        public string ElencoFattoriRischio { get; set; }
        [XmlElement(ElementName = "interazioniFarmacologiche")]
        public string InterazioniFarmacologiche { get; set; }
        [XmlElement(ElementName = "assenzaGravidanza")]
        public string AssenzaGravidanza { get; set; }
        [XmlElement(ElementName = "gravidanza")]
        public string Gravidanza { get; set; }
        [XmlElement(ElementName = "metodoContraccettivo")]
        public string MetodoContraccettivo { get; set; }
        [XmlElement(ElementName = "egfrDa30A60")]
        public string EgfrDa30A60 { get; set; }
        [XmlElement(ElementName = "egfrDa60")]
        public string EgfrDa60 { get; set; }
    }
}
