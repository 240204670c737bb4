namespace HealthBook.HealthBook_Crud {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class clsItemMedico {
        
        private string idField;
        
        private string descrizioneField;
        
        private string specializzazioneField;
        
        private string cellulareField;
        
        private string eMailField;
        
        private string indirizzo1Field;
        
        private string orari1Field;
        
        private string telefono1Field;
        
        private string fax1Field;
        
        private string indirizzo2Field;
        
        private string orari2Field;
        
        private string telefono2Field;
        
        private string fax2Field;
        
        private string cartellaClinicaField;
        
        private string frasiCircostanzaField;

        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        public string Descrizione {
            get {
                return this.descrizioneField;
            }
            set {
                this.descrizioneField = value;
            }
        }

        public string Specializzazione {
            get {
                return this.specializzazioneField;
            }
            set {
                this.specializzazioneField = value;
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

        public string Indirizzo1 {
            get {
                return this.indirizzo1Field;
            }
            set {
                this.indirizzo1Field = value;
            }
        }

        public string Orari1 {
            get {
                return this.orari1Field;
            }
            set {
                this.orari1Field = value;
            }
        }

        public string Telefono1 {
            get {
                return this.telefono1Field;
            }
            set {
                this.telefono1Field = value;
            }
        }

        public string Fax1 {
            get {
                return this.fax1Field;
            }
            set {
                this.fax1Field = value;
            }
        }

        public string Indirizzo2 {
            get {
                return this.indirizzo2Field;
            }
            set {
                this.indirizzo2Field = value;
            }
        }

        public string Orari2 {
            get {
                return this.orari2Field;
            }
            set {
                this.orari2Field = value;
            }
        }

        public string Telefono2 {
            get {
                return this.telefono2Field;
            }
            set {
                this.telefono2Field = value;
            }
        }

        public string Fax2 {
            get {
                return this.fax2Field;
            }
            set {
                this.fax2Field = value;
            }
        }

        public string CartellaClinica {
            get {
                return this.cartellaClinicaField;
            }
            set {
                this.cartellaClinicaField = value;
            }
        }

        public string FrasiCircostanza {
            get {
                return this.frasiCircostanzaField;
            }
            set {
                this.frasiCircostanzaField = value;
            }
        }
    }
}
