/*
 * Deserialization target whose repeated Movimento elements under the root fill the list; each
 * entry can become a Patient.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PatientServer.Entities.BRINORIA
{
    [XmlRoot(ElementName = "MovimentiElencoResponse")]
    public class MovimentiElencoResponse
    {

        [XmlElement(ElementName = "Movimento")]
        public List<Movimento> Movimento { get; set; }
    }
}
