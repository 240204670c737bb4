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
    [XmlRoot(ElementName = "trxCartellaPDTATrxStileVita")]
    public class stileDiVita
    {
        public sbyte trxAttivitaFisica { get; set; }

        public sbyte trxStatoFumatore { get; set; }

        public sbyte trxQuantitaFumo { get; set; }

        public sbyte trxAlcol { get; set; }

        public sbyte trxQuantitaAlcol { get; set; }
    }
}
