/*
 * Binds the headerRichiesta element to six string properties for XmlSerializer, so every value
 * stays as raw text.
 */
using System.Xml.Serialization;

namespace HemaParser.Entities;

[XmlRoot(ElementName = "headerRichiesta")]
public class HeaderRichiesta
{
    [XmlElement(ElementName = "ID_CLIENT")]
    public string ID_CLIENT { get; set; }

    /// <summary>
    /// Because this is a string, any date format in the XML deserializes without error.
    /// </summary>
    [XmlElement(ElementName = "DATA_RICHIESTA")]
    public string DATA_RICHIESTA { get; set; }

    [XmlElement(ElementName = "ID_RICHIESTA")]
    public string ID_RICHIESTA { get; set; }

    [XmlElement(ElementName = "CODICE_MMM")]
    public string CODICE_MMM { get; set; }

    [XmlElement(ElementName = "CODICE_FISCALE_MMG")]
    public string CODICE_FISCALE_MMG { get; set; }

    [XmlElement(ElementName = "TIPO_OPR")]
    public string TIPO_OPR { get; set; }
}
