/*
 * One drug entry in a Nota 100 sheet, holding the active ingredient, the posology and a posology
 * value, all as unparsed strings.
 */
using System.Xml.Serialization;

namespace PianiTerapeutici_Galvevia
{
    [XmlRoot(ElementName = "farmaco")]
    public class Farmaco
    {
        [XmlElement(ElementName = "principioAttivo")]
        public string PrincipioAttivo { get; set; }

        [XmlElement(ElementName = "posologia")]
        public string Posologia { get; set; }

        /// <summary>
        /// Separate from posologia; neither value is validated against the other.
        /// </summary>
        [XmlElement(ElementName = "valorePosologia")]
        public string ValorePosologia { get; set; }
    }
}
