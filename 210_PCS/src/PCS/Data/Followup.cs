/*
 * Wraps the diagnostica element inside followup, so the serializer reaches the exam list through
 * it.
 */
using System.Xml.Serialization;

namespace PCS.Data
{
    [XmlRoot(ElementName= "followup")]
    public class Followup
    {
        [XmlElement(ElementName = "diagnostica")]
        public Diagnostica Diagnostica { get; set; }
    }

}
