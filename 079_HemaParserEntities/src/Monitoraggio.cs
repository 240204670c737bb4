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
    [XmlRoot(ElementName = "trxCartellaPDTATrxMonitoraggio")]
    public class monitoraggio
    {
        public string trxDataOraRilevazione { get; set; }
        public string trxPeso { get; set; }
        public string trxAltezza { get; set; }
        public string trxCirconfAddome { get; set; }
        public string trxPressSistolica { get; set; }
        public string trxPressDiastolica { get; set; }
        public string trxPressSistolicaGamba { get; set; }
        public string trxOrtoClino { get; set; }
        public string trxFreqCardiaca { get; set; }
        public string trxRitmoCardiaco { get; set; }
        public string trxLatoMisurazione { get; set; }
        public string trxNote { get; set; }
    }
}
