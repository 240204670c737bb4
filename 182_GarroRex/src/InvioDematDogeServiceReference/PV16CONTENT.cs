using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;

namespace GarroRex.InvioDematDogeServiceReference
{
    /// <remarks/>
    [Serializable]
    [XmlType(TypeName = "PV1.6.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    public class PV16CONTENT : PL
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        public PV16CONTENT()
        {
            this.itemField = ProtectedStrings.Get(99484867 << 2 ^ 398023852);

            this.typeField = ProtectedStrings.Get(1437722526 ^ 1437641474);

            this.longNameField = ProtectedStrings.Get(unchecked(-(-441685650)) ^ 441637176);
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
