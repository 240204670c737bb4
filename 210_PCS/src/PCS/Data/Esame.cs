/*
 * Maps the diagnostics part of an XML document onto objects for System.Xml.Serialization. A
 * diagnostica element holds a list of esame entries, and each entry carries its codes as strings
 * plus one nested pianificazione.
 */
using System.Xml.Serialization;


namespace PCS.Data
{
    [XmlRoot(ElementName= "esame")]
    public  class Esame
    {
        [XmlElement(ElementName = "accertamento")]
        public string Accertamento { get; set; }

        [XmlElement(ElementName = "codice")]
        public string Codice { get; set; }

        [XmlElement(ElementName = "codicemw")]
        public string Codicemw { get; set; }

        [XmlElement(ElementName = "codicent")]
        public string Codicent { get; set; }

        [XmlElement(ElementName = "branca")]
        public string Branca { get; set; }

        [XmlElement(ElementName = "ricetta")]
        public string Ricetta { get; set; }

        [XmlElement(ElementName = "pianificazione")]
        public Pianificazione Pianificazione { get; set; }
    }


    [XmlRoot(ElementName = "diagnostica")]
    public class Diagnostica
    {
        /// <summary>
        /// Because XmlElement is applied to a list, each esame is written as a direct repeated
        /// child of diagnostica, with no wrapping list element.
        /// </summary>
        [XmlElement(ElementName = "esame")]
        public System.Collections.Generic.List<Esame> Esame { get; set; }
    }
}
