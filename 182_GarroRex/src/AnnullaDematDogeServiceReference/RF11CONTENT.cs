using System;
using System.Xml.Serialization;

namespace GarroRex.AnnullaDematDogeServiceReference
{
    [Serializable]
    [XmlType(TypeName = "RF1.1.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RF11CONTENT : CE
    {

        private string itemField;

        private string typeField;

        private string tableField;

        private string longNameField;

        public RF11CONTENT()
        {
            this.itemField = "0";
            this.typeField = "ID";
            this.tableField = "0261";
            this.longNameField = "STATUS";
        }

        [XmlAttribute]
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

        [XmlAttribute]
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

        [XmlAttribute]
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

        [XmlAttribute]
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
