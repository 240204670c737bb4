namespace GarroRex.AnnullaDematDogeServiceReference
{
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "SCH.12.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    public class SCH12CONTENT : XCN
    {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        public SCH12CONTENT() {
            RuntimeProtection.Guard.Initialize();
            this.itemField = StringProtection.StringDecoder.GetString(-869914479 ^ -869857905);
            this.typeField = StringProtection.StringDecoder.GetString(-734473706 ^ -734396610);
            this.longNameField = StringProtection.StringDecoder.GetString(~-1866538314 ^ 1866477691);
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
