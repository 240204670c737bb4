using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
namespace GarroRex.InvioDematDogeServiceReference
{

    /// <remarks/>
    [XmlType(TypeName = "PV1.38.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [Serializable()]
    [DesignerCategory("code")]
    [DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.7.2612.0")]
    public class PV138CONTENT : CE1
    {

        private string itemField;

        private string typeField;

        private string tableField;

        private string longNameField;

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
        public string Table
        {
            get
            {
                return this.tableField;
            }
            set
            {
                this.tableField = value;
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
