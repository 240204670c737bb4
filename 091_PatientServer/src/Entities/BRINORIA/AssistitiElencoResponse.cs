/*
 * Deserialization target for a list response: each repeated AssistitoCentraleId element directly
 * under the root becomes one list entry, with no wrapper element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PatientServer.Entities.BRINORIA
{
    [XmlRoot(ElementName = "AssistitiElencoResponse")]
    public class AssistitiElencoResponse
    {

        [XmlElement(ElementName = "AssistitoCentraleId")]
        public List<AssistitoCentraleId> AssistitoCentraleId { get; set; }
    }
}
