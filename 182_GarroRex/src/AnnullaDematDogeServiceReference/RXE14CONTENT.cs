namespace GarroRex.AnnullaDematDogeServiceReference
{
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "RXE.14.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    public class RXE14CONTENT : XCN
    {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        public RXE14CONTENT() {
            RuntimeProtection.Guard.Initialize();
            this.itemField = StringProtection.StringDecoder.GetString(-1752551676 ^ -1752491582);
            this.typeField = StringProtection.StringDecoder.GetString(839566011 ^ 631686413 ^ 397224606);
            this.longNameField = StringProtection.StringDecoder.GetString(unchecked(-1297554220 + 797064885) ^ -500558503);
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
