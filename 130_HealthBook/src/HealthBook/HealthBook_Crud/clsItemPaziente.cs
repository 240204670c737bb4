namespace HealthBook.HealthBook_Crud {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class clsItemPaziente {
        
        private string idField;
        
        private string cognomeField;
        
        private string nomeField;
        
        private System.DateTime dataNascitaField;
        
        private string sessoField;
        
        private string residenzaViaField;
        
        private string residenzaNroField;
        
        private string residenzaCapField;
        
        private string residenzaCittaField;
        
        private string residenzaISTATField;
        
        private string residenzaProvinciaField;
        
        private string domicilioViaField;
        
        private string domicilioNroField;
        
        private string domicilioCapField;
        
        private string domicilioCittaField;
        
        private string domicilioISTATField;
        
        private string domicilioProvinciaField;
        
        private string telefonoField;
        
        private string cellulareField;
        
        private string eMailField;
        
        private string urgenzeField;
        
        private string aSLResidenzaField;
        
        private string aSLAssistenzaField;
        
        private string medicoField;
        
        private bool aggiornatoField;

        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        public string Cognome {
            get {
                return this.cognomeField;
            }
            set {
                this.cognomeField = value;
            }
        }

        public string Nome {
            get {
                return this.nomeField;
            }
            set {
                this.nomeField = value;
            }
        }

        public System.DateTime DataNascita {
            get {
                return this.dataNascitaField;
            }
            set {
                this.dataNascitaField = value;
            }
        }

        public string Sesso {
            get {
                return this.sessoField;
            }
            set {
                this.sessoField = value;
            }
        }

        public string ResidenzaVia {
            get {
                return this.residenzaViaField;
            }
            set {
                this.residenzaViaField = value;
            }
        }

        public string ResidenzaNro {
            get {
                return this.residenzaNroField;
            }
            set {
                this.residenzaNroField = value;
            }
        }

        public string ResidenzaCap {
            get {
                return this.residenzaCapField;
            }
            set {
                this.residenzaCapField = value;
            }
        }

        public string ResidenzaCitta {
            get {
                return this.residenzaCittaField;
            }
            set {
                this.residenzaCittaField = value;
            }
        }

        public string ResidenzaISTAT {
            get {
                return this.residenzaISTATField;
            }
            set {
                this.residenzaISTATField = value;
            }
        }

        public string ResidenzaProvincia {
            get {
                return this.residenzaProvinciaField;
            }
            set {
                this.residenzaProvinciaField = value;
            }
        }

        public string DomicilioVia {
            get {
                return this.domicilioViaField;
            }
            set {
                this.domicilioViaField = value;
            }
        }

        public string DomicilioNro {
            get {
                return this.domicilioNroField;
            }
            set {
                this.domicilioNroField = value;
            }
        }

        public string DomicilioCap {
            get {
                return this.domicilioCapField;
            }
            set {
                this.domicilioCapField = value;
            }
        }

        public string DomicilioCitta {
            get {
                return this.domicilioCittaField;
            }
            set {
                this.domicilioCittaField = value;
            }
        }

        public string DomicilioISTAT {
            get {
                return this.domicilioISTATField;
            }
            set {
                this.domicilioISTATField = value;
            }
        }

        public string DomicilioProvincia {
            get {
                return this.domicilioProvinciaField;
            }
            set {
                this.domicilioProvinciaField = value;
            }
        }

        public string Telefono {
            get {
                return this.telefonoField;
            }
            set {
                this.telefonoField = value;
            }
        }

        public string Cellulare {
            get {
                return this.cellulareField;
            }
            set {
                this.cellulareField = value;
            }
        }

        public string EMail {
            get {
                return this.eMailField;
            }
            set {
                this.eMailField = value;
            }
        }

        public string Urgenze {
            get {
                return this.urgenzeField;
            }
            set {
                this.urgenzeField = value;
            }
        }

        public string ASLResidenza {
            get {
                return this.aSLResidenzaField;
            }
            set {
                this.aSLResidenzaField = value;
            }
        }

        public string ASLAssistenza {
            get {
                return this.aSLAssistenzaField;
            }
            set {
                this.aSLAssistenzaField = value;
            }
        }

        public string Medico {
            get {
                return this.medicoField;
            }
            set {
                this.medicoField = value;
            }
        }

        public bool Aggiornato {
            get {
                return this.aggiornatoField;
            }
            set {
                this.aggiornatoField = value;
            }
        }
    }
}
