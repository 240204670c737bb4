using System;
using System.Xml.Serialization;

namespace GarroRex.AnnullaDematDogeServiceReference
{
    [Serializable]
    [XmlType(TypeName = "PV2.45.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PV245CONTENT : CE
    {

        private string itemField;

        private string typeField;

        private string tableField;

        private string longNameField;

        public PV245CONTENT()
        {
            this.itemField = "<DietSupplementNutrientsFlags.45>";
            this.typeField = "VA";
            this.tableField = "0140";
            this.longNameField = "Diet Supplement/Nutrient Flags";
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
