/*
 * One ranked identifier entry: Rank and AssistitoId come from attributes and the element's text
 * lands in Text; a non-integer Rank fails deserialization.
 */
using System.Xml.Serialization;

namespace PatientServer.Entities.BRINORIA
{
    [XmlRoot(ElementName = "AssistitoCentraleId")]
    public class AssistitoCentraleId
    {

        [XmlAttribute(AttributeName = "Rank")]
        public int Rank { get; set; }
        [XmlAttribute(AttributeName = "AssistitoId")]
        public string AssistitoId { get; set; }
        [XmlText]
        public string Text { get; set; }

    }
}
