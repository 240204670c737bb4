namespace GarroRex.AnnullaDematDogeServiceReference {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [XmlTypeAttribute(TypeName="SCH.25.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SCH25CONTENT : CE {
        
        private string itemField;

        private string typeField;

        private string tableField;

        private string longNameField;

        public SCH25CONTENT() {
            itemField = "SCH25";
            typeField = "CX";
            tableField = "0203";
            longNameField = "Codice Fiscale del Mittente Originario";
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
        public string Table {
            get {
                return this.tableField;
            }
            set {
                this.tableField = value;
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
