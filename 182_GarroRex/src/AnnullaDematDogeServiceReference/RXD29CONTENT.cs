namespace GarroRex.AnnullaDematDogeServiceReference {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "RXD.29.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RXD29CONTENT : CWE {
        private string ItemField;
        private string TypeField;
        private string LongNameField;
        public RXD29CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            this.ItemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1721643597 ^ 1721683317);
            this.TypeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-(-441685650)) ^ 441672234);
            this.LongNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1067325023 ^ -1067378971);
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Item {
            get {
                return this.ItemField;
            }
            set {
                this.ItemField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Type {
            get {
                return this.TypeField;
            }
            set {
                this.TypeField = value;
            }
        }
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string LongName {
            get {
                return this.LongNameField;
            }
            set {
                this.LongNameField = value;
            }
        }
    }
}
