namespace GarroRex.AnnullaDematDogeServiceReference
{
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "TXA.10.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    public class TXA10CONTENT : XCN
    {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        public TXA10CONTENT() {
            RuntimeProtection.Guard.Initialize();
            this.itemField = StringProtection.StringDecoder.GetString(~-2101722823 ^ 2101644110);
            this.typeField = StringProtection.StringDecoder.GetString(-1434031125 >> 5 ^ -44753289);
            this.longNameField = StringProtection.StringDecoder.GetString(~909556765 ^ -909609360);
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
