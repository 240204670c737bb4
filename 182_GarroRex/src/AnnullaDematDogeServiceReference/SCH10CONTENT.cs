namespace GarroRex.AnnullaDematDogeServiceReference {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(TypeName="SCH.10.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class SCH10CONTENT : CE {
        
        private string itemField;

        private string typeField;

        private string longNameField;

        public SCH10CONTENT() {
            itemField = "SCH10";
            typeField = "CX";
            longNameField = "0203";
        }

        [XmlAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [XmlAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [XmlAttribute()]
        public string LongName {
            get {
                return this.longNameField;
            }
            set {
                this.longNameField = value;
            }
        }
    }
}
