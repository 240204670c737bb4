namespace GarroRex.AnnullaDematDogeServiceReference
{
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "RXE.13.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    public class RXE13CONTENT : XCN
    {
        
        private string itemField;
        
        private string typeField;
        
        private string longNameField;
        
        public RXE13CONTENT() {
            RuntimeProtection.Guard.Initialize();
            this.itemField = StringProtection.StringDecoder.GetString(~1068382343 ^ -1068437422);
            this.typeField = StringProtection.StringDecoder.GetString(-1434031125 >> 5 ^ -44753289);
            this.longNameField = StringProtection.StringDecoder.GetString(-204419579 >> 3 ^ -25481484);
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
