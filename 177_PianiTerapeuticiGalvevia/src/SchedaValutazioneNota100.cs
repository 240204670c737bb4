/*
 * Maps a Nota 100 evaluation sheet to string properties, plus one nested FarmaciNota100 drug list.
 * Properties serialize in declaration order, so altraMotivaz2 is written before altraMotivaz.
 */
using System.Xml.Serialization;

namespace PianiTerapeutici_Galvevia
{
    [XmlRoot(ElementName = "schedaValutazioneNota100")]
    public class SchedaValutazioneNota100
    {
        [XmlElement(ElementName = "argomento")]
        public string Argomento { get; set; }

        [XmlElement(ElementName = "ruoloMedico")]
        public string RuoloMedico { get; set; }

        [XmlElement(ElementName = "telefMedico")]
        public string TelefMedico { get; set; }

        [XmlElement(ElementName = "cfAssistito")]
        public string CfAssistito { get; set; }

        /// <summary>
        /// A plain string here, whereas the follow-up request model uses a ResidenzaPaziente
        /// object.
        /// </summary>
        [XmlElement(ElementName = "residenzaPaziente")]
        public string ResidenzaPaziente { get; set; }

        [XmlElement(ElementName = "catTerap")]
        public string CatTerap { get; set; }

        [XmlElement(ElementName = "metformina")]
        public string Metformina { get; set; }

        [XmlElement(ElementName = "obbGlicem")]
        public string ObbGlicem { get; set; }

        /// <summary>
        /// A single string here, while the request model holds a list of strings; nothing in this
        /// class converts between the two.
        /// </summary>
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
        /// Nested wrapper whose farmaco children fill FarmaciNota100.Farmaco; if the element is
        /// absent, this property stays null.
        /// </summary>
        [XmlElement(ElementName = "farmaci")]
        public FarmaciNota100 Farmaci { get; set; }

        [XmlElement(ElementName = "altraTerap")]
        public string AltraTerap { get; set; }

        /// <summary>
        /// Held as text, with no date parsing.
        /// </summary>
        [XmlElement(ElementName = "dataFollowup")]
        public string DataFollowup { get; set; }

        [XmlElement(ElementName = "altraMotivaz2")]
        public string AltraMotivaz2 { get; set; }

        [XmlElement(ElementName = "altraMotivaz")]
        public string AltraMotivaz { get; set; }
    }
}
