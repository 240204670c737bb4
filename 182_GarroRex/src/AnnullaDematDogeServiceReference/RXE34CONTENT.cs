namespace GarroRex.AnnullaDematDogeServiceReference {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "RXE.34.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RXE34CONTENT : CWE {
        private string ItemField;
        private string TypeField;
        private string LongNameField;
        public RXE34CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            this.ItemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(115471793 - 1249879829) ^ -1134383068);
            this.TypeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(-1136909187 + 1715672920) ^ 578801517);
            this.LongNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(952964589 ^ 953018537);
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
