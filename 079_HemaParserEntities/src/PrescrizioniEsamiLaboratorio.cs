using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace HemaParser.Entities
{
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable]
    [XmlRoot(ElementName = "trxCartellaPDTATrxPrescrizioneEsLab")]
    public class prescrizioniEsamiLaboratorio
    {
        public trxCartellaPDTATrxPrescrizioneEsLabTrxPrescrizione trxPrescrizione { get; set; }
        [XmlArrayItem("trxRisultato", IsNullable = false)]
        public trxCartellaPDTATrxPrescrizioneEsLabTrxRisultato[] trxRisultati { get; set; }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable]
    [XmlRoot(ElementName = "trxCartellaPDTATrxPrescrizioneEsLabTrxPrescrizione")]
    public class trxCartellaPDTATrxPrescrizioneEsLabTrxPrescrizione
    {
        public string trxDataPrescrizione { get; set; }
        public string trxCodRegionaleEsLab { get; set; }
        public string trxCodificaRegionale { get; set; }
        public string trxDexEsLab { get; set; }
        public string trxCodICD { get; set; }
        public string trxCodNazEsLab { get; set; }
        public string trxDexDiagnosi { get; set; }
        public float trxCosto { get; set; }
        public string trxCodEsenzione { get; set; }
        public string trxCodRegionaleEsenzione { get; set; }
        public string codInvioSA { get; set; }
        public string codNRE { get; set; }
        public string codEsterno { get; set; }
        public string contatorePAI { get; set; }
        public string codiceArruolamento { get; set; }
        public string trxNote { get; set; }
    }

    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [GeneratedCode("xsd", "4.6.1055.0")]
    [Serializable]
    [XmlRoot(ElementName = "trxCartellaPDTATrxPrescrizioneEsLabTrxRisultato")]
    public class trxCartellaPDTATrxPrescrizioneEsLabTrxRisultato
    {
        public string trxDataEsecuzione { get; set; }
        public string trxDexRisultato { get; set; }
        public string trxEsito { get; set; }
        public string trxUnitaMisura { get; set; }
        public string trxMin { get; set; }
        public string trxMax { get; set; }
    }
}
