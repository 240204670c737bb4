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
    [XmlRoot(ElementName = "trxCartellaPDTATrxVisitaMMG")]
    public class visitaMMG
    {
        public string trxDataVisita { get; set; }
        public string trxCodICD { get; set; }
        public string trxDexDiagnosi { get; set; }
        public string trxTipoVisita { get; set; }
        public string trxDexAltro { get; set; }
        public string trxNote { get; set; }
    }
}
