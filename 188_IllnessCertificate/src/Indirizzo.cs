namespace IllnessCertificate {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "1.1.4322.2032")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://S-IN/CertificatiMalattia")]
    public partial class Indirizzo {
        
        private string cap;
        
        private string codicecatastale;
        
        private string comune;
        
        private string ncivico;
        
        private string provincia;
        
        private string via;
        
        public string Cap {
            get {
                return this.cap;
            }
            set {
                this.cap = value;
            }
        }
        
        public string CodiceCatastale {
            get {
                return this.codicecatastale;
            }
            set {
                this.codicecatastale = value;
            }
        }
        
        public string Comune {
            get {
                return this.comune;
            }
            set {
                this.comune = value;
            }
        }
        
        public string NCivico {
            get {
                return this.ncivico;
            }
            set {
                this.ncivico = value;
            }
        }
        
        public string Provincia {
            get {
                return this.provincia;
            }
            set {
                this.provincia = value;
            }
        }
        
        public string Via {
            get {
                return this.via;
            }
            set {
                this.via = value;
            }
        }
    }
}
