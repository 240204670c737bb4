/*
 * Maps an ARRUOL_REQUEST XML document for XmlSerializer into a headerRichiesta header and an
 * anagraficaAssistito section.
 */
using System.Xml.Serialization;
namespace HemaParser.Entities;

[XmlRoot(ElementName = "ARRUOL_REQUEST")]
public class ARRUOL_REQUEST
{
    [XmlElement(ElementName = "headerRichiesta")]
    public HeaderRichiesta HeaderRichiesta { get; set; }

    [XmlElement(ElementName = "anagraficaAssistito")]
    public AnagraficaAssistito AnagraficaAssistito { get; set; }
}
