using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;

namespace GarroRex.InvioDematDogeServiceReference
{
    /// <remarks/>
    [Serializable]
    [XmlType(TypeName = "PV1.3.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    public class PV13CONTENT : PL
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        public PV13CONTENT()
        {
            this.itemField = ProtectedStrings.Get(-306234857 ^ -1848068021 ^ 2087112070);

            this.typeField = ProtectedStrings.Get(unchecked(-1297554220 + 797064885) ^ -500535531);

            this.longNameField = ProtectedStrings.Get(unchecked(2113968887 + 327524910) ^ -1853394239);
        }

        /// <remarks/>
        [XmlAttribute()]
        public string Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public string Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute()]
        public string LongName
        {
            get
            {
                return this.longNameField;
            }
            set
            {
                this.longNameField = value;
            }
        }
    }
}
