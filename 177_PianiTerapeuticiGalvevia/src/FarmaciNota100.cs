/*
 * Maps a farmaci XML element to a list of its repeated farmaco children, each read into a Farmaco.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PianiTerapeutici_Galvevia
{
    [XmlRoot(ElementName = "farmaci")]
    public class FarmaciNota100
    {
        [XmlElement(ElementName = "farmaco")]
        public List<Farmaco> Farmaco { get; set; }
    }
}
