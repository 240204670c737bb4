/*
 * Maps a Nota 100 follow-up sheet. It has every element of SchedaValutazioneNota100 except
 * metformina and obbGlicem, and adds primaRinnPresc, eventiAvv, motivEventiAvv, terapInCorso and
 * terapConfer. Everything is a string except the nested FarmaciNota100 drug list. Null properties
 * are omitted when serialized, and elements are written in declaration order.
 */
using System.Xml.Serialization;

namespace PianiTerapeutici_Galvevia
{
    [XmlRoot(ElementName = "schedaFollowUpNota100")]
    public class SchedaFollowUpNota100
    {
        [XmlElement(ElementName = "argomento")]
        public string Argomento { get; set; }

        [XmlElement(ElementName = "ruoloMedico")]
        public string RuoloMedico { get; set; }

        [XmlElement(ElementName = "telefMedico")]
        public string TelefMedico { get; set; }

        [XmlElement(ElementName = "cfAssistito")]
        public string CfAssistito { get; set; }

        [XmlElement(ElementName = "residenzaPaziente")]
        public string ResidenzaPaziente { get; set; }

        /// <summary>
        /// Kept as a string; this class does no conversion to or from enFollowup.
        /// </summary>
        [XmlElement(ElementName = "primaRinnPresc")]
        public string PrimaRinnPresc { get; set; }

        /// <summary>
        /// eventiAvv and motivEventiAvv are separate strings, and nothing here requires the reason
        /// when an event is set.
        /// </summary>
        [XmlElement(ElementName = "eventiAvv")]
        public string EventiAvv { get; set; }

        [XmlElement(ElementName = "motivEventiAvv")]
        public string MotivEventiAvv { get; set; }

        /// <summary>
        /// terapInCorso and terapConfer are independent text fields, with no check between them.
        /// </summary>
        [XmlElement(ElementName = "terapInCorso")]
        public string TerapInCorso { get; set; }

        [XmlElement(ElementName = "terapConfer")]
        public string TerapConfer { get; set; }

        [XmlElement(ElementName = "catTerap")]
        public string CatTerap { get; set; }

        [XmlElement(ElementName = "motivStratTerap")]
        public string MotivStratTerap { get; set; }

        [XmlElement(ElementName = "motivStratTerap2")]
        public string MotivStratTerap2 { get; set; }

        [XmlElement(ElementName = "peso")]
        public string Peso { get; set; }

        [XmlElement(ElementName = "altezza")]
        public string Altezza { get; set; }

        [XmlElement(ElementName = "valHba1c")]
        public string ValHba1c { get; set; }

        [XmlElement(ElementName = "obiettHba1c")]
        public string ObiettHba1c { get; set; }

        [XmlElement(ElementName = "egfr")]
        public string Egfr { get; set; }

        [XmlElement(ElementName = "albuminuria")]
        public string Albuminuria { get; set; }

        /// <summary>
        /// Same FarmaciNota100 wrapper as the evaluation sheet, so the drug-list XML shape is the
        /// same in both sheets.
        /// </summary>
        [XmlElement(ElementName = "farmaci")]
        public FarmaciNota100 Farmaci { get; set; }

        [XmlElement(ElementName = "altraTerap")]
        public string AltraTerap { get; set; }

        /// <summary>
        /// Element name is dataFollowup with a lowercase u, unlike the request model's dataFollowUp
        /// property.
        /// </summary>
        [XmlElement(ElementName = "dataFollowup")]
        public string DataFollowup { get; set; }

        [XmlElement(ElementName = "altraMotivaz2")]
        public string AltraMotivaz2 { get; set; }

        [XmlElement(ElementName = "altraMotivaz")]
        public string AltraMotivaz { get; set; }
    }
}
