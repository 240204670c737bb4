/*
 * Binds the anagraficaAssistito element for XmlSerializer: five values kept as raw strings, with
 * no parsing or validation, plus the repeated prestazione entries.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace HemaParser.Entities;

[XmlRoot(ElementName = "anagraficaAssistito")]
public class AnagraficaAssistito
{
    [XmlElement(ElementName = "NOME")]
    public string NOME { get; set; }

    [XmlElement(ElementName = "COGNOME")]
    public string COGNOME { get; set; }

    [XmlElement(ElementName = "CODICE_FISCALE")]
    public string CODICE_FISCALE { get; set; }

    [XmlElement(ElementName = "N_PROTOCOLLO")]
    public string N_PROTOCOLLO { get; set; }

    /// <summary>
    /// Stored as unparsed text, so any date layout deserializes and callers must parse it
    /// themselves.
    /// </summary>
    [XmlElement(ElementName = "DT_PRENOT_PIC")]
    public string DT_PRENOT_PIC { get; set; }

    /// <summary>
    /// Prescribed items of a PRESCRIZIONI_REQUEST, as repeated prestazione elements with no wrapper.
    /// </summary>
    [XmlElement(ElementName = "prestazione")]
    public List<Prestazione> Prestazione { get; set; }
}
