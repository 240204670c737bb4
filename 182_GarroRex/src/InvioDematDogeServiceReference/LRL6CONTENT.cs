using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System.ComponentModel;

namespace GarroRex.InvioDematDogeServiceReference
{
    /// <remarks/>
    [Serializable]
    [XmlType(TypeName = "LRL.6.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCode("System.Xml", "4.7.2612.0")]
    public class LRL6CONTENT : PL
    {
        private string itemField;

        private string typeField;

        private string longNameField;

        public LRL6CONTENT()
        {
            this.itemField = ProtectedStrings.Get(unchecked(-1635816461 + -1104058721) ^ 1555137432);

            this.typeField = ProtectedStrings.Get(unchecked(-(-1064657163)) ^ 1064578455);

            this.longNameField = ProtectedStrings.Get(-1807827783 << 6 ^ 263094102);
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
