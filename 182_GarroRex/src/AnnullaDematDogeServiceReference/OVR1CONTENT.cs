namespace GarroRex.AnnullaDematDogeServiceReference {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "OVR.1.CONTENT", Namespace = "urn:hl7-org:v2xml")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class OVR1CONTENT : CWE {
        private string ItemField;
        private string TypeField;
        private string TableField;
        private string LongNameField;
        public OVR1CONTENT() {
            IjGtmykMVUc3gdLBgSFm.BWGTs6kMFWpKPtuQ7coD.ALakzw0gPIW();
            this.ItemField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(1584597183 ^ 1584531877);
            this.TypeField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(-1278872253 >> 5 ^ -39920878);
            this.TableField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(unchecked(115471793 - 1249879829) ^ -1134342214);
            this.LongNameField = MKTB0akrgtV1vNyqucEh.PEKrAHkrEkXxYaZDnNhP.esSkadvWjoL(839566011 ^ 631686413 ^ 397215374);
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
        public string Table {
            get {
                return this.TableField;
            }
            set {
                this.TableField = value;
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
