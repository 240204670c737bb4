using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;

namespace GarroRex.InvioDematDogeServiceReference
{
    /// <remarks/>
    [Serializable]
    [XmlType(TypeName = "PDA.2.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    public class PDA2CONTENT : PL
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        public PDA2CONTENT()
        {
            this.itemField = ProtectedStrings.Get(~1144934876 ^ -1144979857);

            this.typeField = ProtectedStrings.Get(~-1289273261 ^ 1289351984);

            this.longNameField = ProtectedStrings.Get(-1067325023 ^ -1067402759);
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
