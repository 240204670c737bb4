namespace GarroRex.AnnullaDematDogeServiceReference {
    using System.Xml.Serialization;
    
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [XmlTypeAttribute(TypeName="SID.1.CONTENT", Namespace="urn:hl7-org:v2xml")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SID1CONTENT : CE {
        
        private string itemField;

        private string typeField;

        private string longNameField;

        public SID1CONTENT() {
            itemField = "SID1";
            typeField = "IS";
            longNameField = "PKCS#7";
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
