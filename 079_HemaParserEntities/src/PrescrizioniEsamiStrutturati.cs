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
    [XmlRoot(ElementName = "trxCartellaPDTATrxPrescrizioneEsStru")]
    public class prescrizioniEsamiStrutturati
    {
        public string trxDataPrescrizione { get; set; }
        public string trxCodRegionaleEsStru { get; set; }
        public string trxCodificaRegionale { get; set; }
        public string trxDexEsStru { get; set; }
        public string trxCodICD { get; set; }
        public string trxCodNazEsStru { get; set; }
        public string trxDataEsecuzione { get; set; }
        public string trxDexDiagnosi { get; set; }
        public string trxDexReferto { get; set; }
        public string trxCosto { get; set; }
        public string trxCodEsenzione { get; set; }
        public string trxCodRegionaleEsenzione { get; set; }
        public string codInvioSA { get; set; }
        public string codNRE { get; set; }
        public string codEsterno { get; set; }
        public string contatorePAI { get; set; }
        public string codiceArruolamento { get; set; }
        public string trxNote { get; set; }
    }
}
