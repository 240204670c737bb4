/*
 * Root pdtaMessaggi element: each repeated pdtaMessaggio child becomes one Message entry.
 */
using System;
using System.Xml.Serialization;

namespace HemaParser.Entities;

[Serializable()]
[XmlRootAttribute("pdtaMessaggi")]
public class Messages
{
    [XmlElement(ElementName = "pdtaMessaggio")]
    public Message[] Message { get; set; }
}
