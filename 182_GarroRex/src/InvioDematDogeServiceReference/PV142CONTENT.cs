using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;

namespace GarroRex.InvioDematDogeServiceReference
{
    /// <remarks/>
    [Serializable]
    [XmlType(TypeName = "PV1.42.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    public class PV142CONTENT : PL
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        public PV142CONTENT()
        {
            this.itemField = ProtectedStrings.Get(1960146160 ^ 890718490 ^ 1103327914);

            this.typeField = ProtectedStrings.Get(1939363474 ^ 1939413518);

            this.longNameField = ProtectedStrings.Get(-1225056269 ^ -1225109319);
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
