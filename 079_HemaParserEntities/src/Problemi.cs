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
    [XmlRoot(ElementName = "trxCartellaPDTATrxMalattiaRilevante")]
    public class problemi
    {
        public string trxDataDiagnosi { get; set; }
        public string trxCodICD { get; set; }
        public string trxDexDiagnosi { get; set; }
        public string trxMalattiaCronica { get; set; }
        public string trxDataSoluzione { get; set; }
        public string trxDexSoluzione { get; set; }
        public string trxNote { get; set; }
    }
}
