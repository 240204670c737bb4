namespace GarroRex.AnnullaDematDogeServiceReference {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "RXA.25.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RXA25CONTENT : CWE {
        private string ItemField;
        private string TypeField;
        private string LongNameField;
        public RXA25CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            this.ItemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-869914479 ^ -869869709);
            this.TypeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(435638606 ^ 435660278);
            this.LongNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(191565381 ^ 1991405821 ^ 2111406422);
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
