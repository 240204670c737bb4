/*
 * Maps an assessment form to XML as element schedaValutazioneNota97, writing each string property
 * under the camelCase name in its XmlElement attribute and leaving out nulls. Its 22 elements
 * match the fields of ValutazioneNota97 except specializzazioneClinica, and it adds argomento,
 * ruoloMedico and cfAssistito.
 */
using System.Xml.Serialization;

namespace PianiTerapeutici_Galvevia
{
    [XmlRoot(ElementName = "schedaValutazioneNota97")]
    public class SchedaValutazioneNota97
    {
        [XmlElement(ElementName = "argomento")]
        public string Argomento { get; set; }
        [XmlElement(ElementName = "ruoloMedico")]
        public string RuoloMedico { get; set; }
        [XmlElement(ElementName = "unitaOper")]
        public string UnitaOper { get; set; }
        [XmlElement(ElementName = "telefMedico")]
        public string TelefMedico { get; set; }
        [XmlElement(ElementName = "cfAssistito")]
        public string CfAssistito { get; set; }
        /// <summary>
        /// Flattened to one string, while ValutazioneNota97 and VisualizzaPrimaSchedaResponse nest
        /// a ResidenzaPaziente object.
        /// </summary>
        [XmlElement(ElementName = "residenzaPaziente")]
        public string ResidenzaPaziente { get; set; }
        [XmlElement(ElementName = "puntCha2ds2Vasc")]
        public string PuntCha2ds2Vasc { get; set; }
        /// <summary>
        /// A plain string yields at most one fattRischioEmorr element, whereas ValutazioneNota97
        /// keeps these values as a List&lt;string&gt;.
        /// </summary>
        [XmlElement(ElementName = "fattRischioEmorr")]
        public string FattRischioEmorr { get; set; }
        [XmlElement(ElementName = "creatinPlasm")]
        public string CreatinPlasm { get; set; }
        [XmlElement(ElementName = "altroFattRischioEmorr")]
        public string AltroFattRischioEmorr { get; set; }
        [XmlElement(ElementName = "velFiltrGlom")]
        public string VelFiltrGlom { get; set; }
        [XmlElement(ElementName = "hb")]
        public string Hb { get; set; }
        [XmlElement(ElementName = "propStrategTerap")]
        public string PropStrategTerap { get; set; }
        [XmlElement(ElementName = "specifAvk")]
        public string SpecifAvk { get; set; }
        /// <summary>
        /// Cased TargetInr here but TargetINR in SchedaFollowUpNota97; ElementName makes both
        /// serialize as targetInr.
        /// </summary>
        [XmlElement(ElementName = "targetInr")]
        public string TargetInr { get; set; }
        [XmlElement(ElementName = "specifNaoDoac")]
        public string SpecifNaoDoac { get; set; }
        [XmlElement(ElementName = "posolPrescrD")]
        public string PosolPrescrD { get; set; }
        [XmlElement(ElementName = "posolPrescrA")]
        public string PosolPrescrA { get; set; }
        [XmlElement(ElementName = "posolPrescrE")]
        public string PosolPrescrE { get; set; }
        [XmlElement(ElementName = "posolPrescrR")]
        public string PosolPrescrR { get; set; }
        [XmlElement(ElementName = "motivRiduzDose")]
        public string MotivRiduzDose { get; set; }
        /// <summary>
        /// Text only; no date format is enforced when serializing.
        /// </summary>
        [XmlElement(ElementName = "dataFollowUp")]
        public string DataFollowUp { get; set; }
    }
}
