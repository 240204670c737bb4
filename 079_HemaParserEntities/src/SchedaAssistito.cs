using System;
using System.Xml.Serialization;

namespace HemaParser.Entities;

[Serializable()]
[XmlRootAttribute(ElementName = "trxCartellaPDTA")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
public class SchedaAssistito
{
    [XmlElementAttribute(ElementName = "trxIdentificazione")]
    public Identification ID { get; set; }

    [XmlElementAttribute(ElementName = "trxAnagrafica")]
    public anagrafica Anagrafica { get; set; }

    [System.Xml.Serialization.XmlArrayAttribute("trxEsenzioni")]
    [System.Xml.Serialization.XmlArrayItemAttribute("trxEsenzione")]
    public esenzioni[] Esenzioni { get; set; }

    [System.Xml.Serialization.XmlArrayAttribute("trxIntollFarmaci")]
    [System.Xml.Serialization.XmlArrayItemAttribute("trxIntollFarmaco")]
    public intolleranzaFarmaci[] IntollFarmaci { get; set; }

    [System.Xml.Serialization.XmlArrayAttribute("trxMalattieRilevanti")]
    [System.Xml.Serialization.XmlArrayItemAttribute("trxMalattiaRilevante")]
    public problemi[] Problemi { get; set; }

    [System.Xml.Serialization.XmlArrayAttribute("trxMonitoraggi")]
    [System.Xml.Serialization.XmlArrayItemAttribute("trxMonitoraggio")]
    public monitoraggio[] Monitoraggi { get; set; }

    [System.Xml.Serialization.XmlArrayItemAttribute("trxPrescrizioneEsLab")]
    [System.Xml.Serialization.XmlArrayAttribute("trxPrescrizioniEsLab")]
    public prescrizioniEsamiLaboratorio[] PrescrizioniEsamiLaboratorio { get; set; }

    [System.Xml.Serialization.XmlArrayAttribute("trxPrescrizioniEsStru")]
    [System.Xml.Serialization.XmlArrayItemAttribute("trxPrescrizioneEsStru")]
    public prescrizioniEsamiStrutturati[] PrescrizioniEsamiStrutturati { get; set; }

    [System.Xml.Serialization.XmlArrayItemAttribute("trxPrescrizioneFarmaco")]
    [System.Xml.Serialization.XmlArrayAttribute("trxPrescrizioniFarmaci")]
    public prescrizioniFarmaci[] PrescrizioniFarmaci { get; set; }

    [System.Xml.Serialization.XmlArrayAttribute("trxPrescrizioniVisiteSpec")]
    [System.Xml.Serialization.XmlArrayItemAttribute("trxPrescrizioneVisitaSpec")]
    public prescrizioniVisiteSpecialistiche[] PrescrizioniVisiteSpecialistiche { get; set; }

    [XmlElementAttribute(ElementName = "trxStileVita")]
    public stileDiVita StileDiVita { get; set; }

    [System.Xml.Serialization.XmlArrayItemAttribute("trxVisitaMMG")]
    [System.Xml.Serialization.XmlArrayAttribute("trxVisiteMMG")]
    public visitaMMG[] VisitaMMG { get; set; }

    public string trxXtraDati { get; set; }
}

[Serializable()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class intolleranzaFarmaci
{
    public string trxMinSanFarmaco { get; set; }

    public string trxDexFarmaco { get; set; }

    public string trxCodATC { get; set; }

    public string trxDexCodATC { get; set; }

    public string trxDataIns { get; set; }

    public string trxDataRilievo { get; set; }

    public string trxNote { get; set; }
}

[Serializable()]
[XmlRootAttribute(ElementName = "trxCartellaPDTATrxIntollFarmaciTrxIntollFarmaco")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class trxCartellaPDTATrxIntollFarmaciTrxIntollFarmaco
{

    private string trxMinSanFarmacoField;

    private string trxDexFarmacoField;

    private string trxCodATCField;

    private string trxDexCodATCField;

    private string trxDataInsField;

    private string trxDataRilievoField;

    private string trxNoteField;

    public string trxMinSanFarmaco
    {
        get
        {
            return this.trxMinSanFarmacoField;
        }
        set
        {
            this.trxMinSanFarmacoField = value;
        }
    }

    public string trxDexFarmaco
    {
        get
        {
            return this.trxDexFarmacoField;
        }
        set
        {
            this.trxDexFarmacoField = value;
        }
    }

    public string trxCodATC
    {
        get
        {
            return this.trxCodATCField;
        }
        set
        {
            this.trxCodATCField = value;
        }
    }

    public string trxDexCodATC
    {
        get
        {
            return this.trxDexCodATCField;
        }
        set
        {
            this.trxDexCodATCField = value;
        }
    }

    public string trxDataIns
    {
        get
        {
            return this.trxDataInsField;
        }
        set
        {
            this.trxDataInsField = value;
        }
    }

    public string trxDataRilievo
    {
        get
        {
            return this.trxDataRilievoField;
        }
        set
        {
            this.trxDataRilievoField = value;
        }
    }

    public string trxNote
    {
        get
        {
            return this.trxNoteField;
        }
        set
        {
            this.trxNoteField = value;
        }
    }
}

[Serializable()]
[XmlRootAttribute(ElementName = "trxCartellaPDTATrxIdentificazione")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class Identification
{
    [XmlElementAttribute(ElementName = "trxCodFiscaleAssistito")]
    public string CodiceFiscaleAssistito { get; set; }

    [XmlElementAttribute(ElementName = "trxCodFiscaleMedico")]
    public string CodiceFiscaleMedico { get; set; }

    public short trxCodRegioneAssistito { get; set; }

    public short trxCodAslAssistito { get; set; }
}

[Serializable()]
[XmlRootAttribute(ElementName = "trxCartellaPDTATrxAnagrafica")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class anagrafica
{
    [XmlElementAttribute(ElementName = "trxCognome")]
    public string Cognome { get; set; }

    [XmlElementAttribute(ElementName = "trxNome")]
    public string Nome { get; set; }

    [XmlElementAttribute(ElementName = "trxSesso")]
    public sbyte Sesso { get; set; }

    [XmlElementAttribute(ElementName = "trxDataNascita")]
    public string DataNascita { get; set; }

    [XmlElementAttribute(ElementName = "trxCognomeMedico")]
    public string CognomeMedico { get; set; }

    [XmlElementAttribute(ElementName = "trxNomeMedico")]
    public string NomeMedico { get; set; }

    [XmlElementAttribute(ElementName = "trxCodRegionaleMedico")]
    public string CodRegionaleMedico { get; set; }

    [XmlElementAttribute(ElementName = "trxCodAslMedico")]
    public short CodAslMedico { get; set; }

    [XmlElementAttribute(ElementName = "trxProvAslMedico")]
    public string ProvAslMedico { get; set; }

    [XmlElementAttribute(ElementName = "trxCodComuneNascita")]
    public int CodComuneNascita { get; set; }

    [XmlElementAttribute(ElementName = "trxComuneNascita")]
    public string ComuneNascita { get; set; }

    [XmlElementAttribute(ElementName = "trxIndirizzoResidenza")]
    public string IndirizzoResidenza { get; set; }

    [XmlElementAttribute(ElementName = "trxCapResidenza")]
    public string CapResidenza { get; set; }

    [XmlElementAttribute(ElementName = "trxCodResidenza")]
    public string CodResidenza { get; set; }

    [XmlElementAttribute(ElementName = "trxComuneResidenza")]
    public string ComuneResidenza { get; set; }

    [XmlElementAttribute(ElementName = "trxNumeroTelefono")]
    public sbyte NumeroTelefono { get; set; }

    [XmlElementAttribute(ElementName = "trxCognomeRiferimento")]
    public string CognomeRiferimento { get; set; }

    [XmlElementAttribute(ElementName = "trxNomeRiferimento")]
    public string NomeRiferimento { get; set; }

    [XmlElementAttribute(ElementName = "trxNumeroTelefonoRiferimento")]
    public string NumeroTelefonoRiferimento { get; set; }

    [XmlElementAttribute(ElementName = "trxSiglaProvinciaResidenza")]
    public string SiglaProvinciaResidenza { get; set; }

    [XmlElementAttribute(ElementName = "trxGruppoSang")]
    public sbyte GruppoSang { get; set; }

    [XmlElementAttribute(ElementName = "trxFattoreRH")]
    public sbyte FattoreRH { get; set; }

    [XmlElementAttribute(ElementName = "trxSottoGruppoSang")]
    public string SottoGruppoSang { get; set; }

    [XmlElementAttribute(ElementName = "trxNote")]
    public string Note { get; set; }
}

[Serializable()]
[XmlRootAttribute(ElementName = "trxCartellaPDTATrxEsenzione")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class esenzioni
{

    [XmlElementAttribute(ElementName = "trxCodEsenzione")]
    public string CodEsenzione { get; set; }

    [XmlElementAttribute(ElementName = "trxDexEsenzione")]
    public string DescrizioneEsenzione { get; set; }

    [XmlElementAttribute(ElementName = "trxCodRegionaleEsenzione")]
    public string CodRegionaleEsenzione { get; set; }

    [XmlElementAttribute(ElementName = "trxCodICD")]
    public string CodICD { get; set; }

    [XmlElementAttribute(ElementName = "trxDataInizioEsenzione")]
    public string DataInizioEsenzione { get; set; }

    [XmlElementAttribute(ElementName = "trxDataScadEsenzione")]
    public string DataScadEsenzione { get; set; }

    [XmlElementAttribute(ElementName = "trxNote")]
    public string Note { get; set; }
}
