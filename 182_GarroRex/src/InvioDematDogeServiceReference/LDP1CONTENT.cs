using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;

namespace GarroRex.InvioDematDogeServiceReference
{
    /// <remarks/>
    [Serializable]
    [XmlType(TypeName = "LDP.1.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    public class LDP1CONTENT : PL
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        public LDP1CONTENT()
        {
            this.itemField = ProtectedStrings.Get(604543011 ^ 604621305);

            this.typeField = ProtectedStrings.Get(unchecked(-(274007063)) ^ -273959051);

            this.longNameField = ProtectedStrings.Get(unchecked(1444039640 - 1842609740) ^ -398517144);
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
