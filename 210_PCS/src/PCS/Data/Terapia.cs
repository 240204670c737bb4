/*
 * Maps one terapia element: drug codes and the bloccato value are all kept as raw strings, plus
 * any number of pianificazione children.
 */
using System.Xml.Serialization;

namespace PCS.Data
{
    [XmlRoot(ElementName= "terapia")]
    public  class Terapia
    {
        [XmlElement(ElementName = "farmaco")]
        public string Farmaco { get; set; }

        [XmlElement(ElementName = "minsan")]
        public string Minsan { get; set; }

        [XmlElement(ElementName ="codice_equivalenza")]
        public string CodiceEquivalenza { get; set; }

        [XmlElement(ElementName = "atc")]
        public string ATC { get; set; }

        [XmlElement(ElementName = "bloccato")]
        public string Bloccato { get; set; }

        /// <summary>
        /// Repeated pianificazione elements sit directly under terapia, whereas Esame holds only
        /// one.
        /// </summary>
        [XmlElement(ElementName = "pianificazione")]
        public System.Collections.Generic.List<Pianificazione> Pianificazione { get; set; }
    }
}
