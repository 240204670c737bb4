namespace GarroRex.AnnullaDematDogeServiceReference {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [XmlTypeAttribute(TypeName="STF.17.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class STF17CONTENT : CE {
        
        private string itemField;

        private string typeField;

        private string tableField;

        private string longNameField;

        public STF17CONTENT() {
            itemField = "STF17";
            typeField = "DT";
            tableField = "0360";
            longNameField = "Ruolo";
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
