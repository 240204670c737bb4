using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;

namespace GarroRex.InvioDematDogeServiceReference
{
    /// <remarks/>
    [Serializable]
    [XmlType(TypeName = "PRD.4.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    public class PRD4CONTENT : PL
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        public PRD4CONTENT()
        {
            this.itemField = ProtectedStrings.Get(99484867 << 2 ^ 398017302);

            this.typeField = ProtectedStrings.Get(-1910637998 ^ -1910720818);

            this.longNameField = ProtectedStrings.Get(595002760 ^ 594957742);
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
