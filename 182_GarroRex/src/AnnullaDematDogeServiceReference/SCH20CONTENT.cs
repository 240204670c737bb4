namespace GarroRex.AnnullaDematDogeServiceReference
{
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "SCH.20.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    public class SCH20CONTENT : XCN
    {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        public SCH20CONTENT() {
            RuntimeProtection.Guard.Initialize();
            this.itemField = StringProtection.StringDecoder.GetString(99484867 << 2 ^ 398009682);
            this.typeField = StringProtection.StringDecoder.GetString(1120268137 ^ 1120191041);
            this.longNameField = StringProtection.StringDecoder.GetString(-1325364367 ^ -1325286119);
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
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
