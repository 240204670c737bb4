using System.Xml.Serialization;

namespace HemaParser.Entities;

/// <summary>
/// One prescribed item of a PRESCRIZIONI_REQUEST; every value is kept as the raw element string.
/// </summary>
[XmlRoot(ElementName = "prestazione")]
public class Prestazione
{
    [XmlElement(ElementName = "RIF_CM_PRESTAZIONE")]
    public string RIF_CM_PRESTAZIONE { get; set; }

    [XmlElement(ElementName = "RIF_PAI")]
    public string RIF_PAI { get; set; }

    [XmlElement(ElementName = "COD_PREST_REG")]
    public string COD_PREST_REG { get; set; }

    [XmlElement(ElementName = "DATA_PREVISTA")]
    public string DATA_PREVISTA { get; set; }

    [XmlElement(ElementName = "TIPO_PREST")]
    public string TIPO_PREST { get; set; }

    [XmlElement(ElementName = "COD_AIC")]
    public string COD_AIC { get; set; }

    [XmlElement(ElementName = "IUP")]
    public string IUP { get; set; }

    [XmlElement(ElementName = "COD_NRE")]
    public string COD_NRE { get; set; }

    [XmlElement(ElementName = "COD_IUP")]
    public string COD_IUP { get; set; }

    [XmlElement(ElementName = "DATA_RICETTA")]
    public string DATA_RICETTA { get; set; }

    [XmlElement(ElementName = "COD_ESENZIONE")]
    public string COD_ESENZIONE { get; set; }

    [XmlElement(ElementName = "COD_PRIORITA")]
    public string COD_PRIORITA { get; set; }

    [XmlElement(ElementName = "QUESITO_DIAGNOSTICO")]
    public string QUESITO_DIAGNOSTICO { get; set; }

    [XmlElement(ElementName = "BASE64_PROMEMORIA")]
    public string BASE64_PROMEMORIA { get; set; }

    [XmlElement(ElementName = "ESCLUSO")]
    public string ESCLUSO { get; set; }

    [XmlElement(ElementName = "MOTIVO_ESCLUSIONE")]
    public string MOTIVO_ESCLUSIONE { get; set; }
}
