namespace GarroRex.AnnullaDematDogeServiceReference {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [XmlTypeAttribute(TypeName="STF.14.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    public class STF14CONTENT : CE {
        
        private string itemField;

        private string typeField;

        private string longNameField;

        public STF14CONTENT() {
            itemField = "STF14";
            typeField = "TS";
            longNameField = "Data Fine Validità Ruolo Ad Personam (YYYYMMDDHHMM)";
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
