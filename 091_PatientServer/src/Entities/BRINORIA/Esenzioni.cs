/*
 * Wrapper whose repeated Esenzione children deserialize straight into the list; Patient turns each
 * one into an Exemption.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PatientServer.Entities.BRINORIA
{
    [XmlRoot(ElementName = "Esenzioni")]
    public class Esenzioni
    {
        [XmlElement(ElementName = "Esenzione")]
        public List<Esenzione> Esenzione { get; set; }
    }
}
