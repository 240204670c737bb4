using System.Xml.Serialization;
namespace HemaParser.Entities;

/// <summary>
/// Root of a prescriptions request (blob type PRESCRIZIONI_REQUEST); same header and patient
/// elements as ARRUOL_REQUEST, the patient carrying the prescribed items.
/// </summary>
[XmlRoot(ElementName = "PRESCRIZIONI_REQUEST")]
public class PRESCRIZIONI_REQUEST
{
    [XmlElement(ElementName = "headerRichiesta")]
    public HeaderRichiesta HeaderRichiesta { get; set; }

    [XmlElement(ElementName = "anagraficaAssistito")]
    public AnagraficaAssistito AnagraficaAssistito { get; set; }
}
