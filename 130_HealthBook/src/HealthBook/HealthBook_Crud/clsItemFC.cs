namespace HealthBook.HealthBook_Crud {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class clsItemFC {
        
        private string idField;
        
        private string idPazienteField;
        
        private string dataField;
        
        private string inseritoIlField;
        
        private string modificatoIlField;
        
        private bool autoRilevataField;
        
        private int frequenzaCardiacaField;
        
        private bool aritmicoField;
        
        private string noteField;
        
        private string lettoIlField;
        
        private string sincronizzatoIlField;

        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        public string IdPaziente {
            get {
                return this.idPazienteField;
            }
            set {
                this.idPazienteField = value;
            }
        }

        public string Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }

        public string InseritoIl {
            get {
                return this.inseritoIlField;
            }
            set {
                this.inseritoIlField = value;
            }
        }

        public string ModificatoIl {
            get {
                return this.modificatoIlField;
            }
            set {
                this.modificatoIlField = value;
            }
        }

        public bool AutoRilevata {
            get {
                return this.autoRilevataField;
            }
            set {
                this.autoRilevataField = value;
            }
        }

        public int FrequenzaCardiaca {
            get {
                return this.frequenzaCardiacaField;
            }
            set {
                this.frequenzaCardiacaField = value;
            }
        }

        public bool Aritmico {
            get {
                return this.aritmicoField;
            }
            set {
                this.aritmicoField = value;
            }
        }

        public string Note {
            get {
                return this.noteField;
            }
            set {
                this.noteField = value;
            }
        }

        public string LettoIl {
            get {
                return this.lettoIlField;
            }
            set {
                this.lettoIlField = value;
            }
        }

        public string SincronizzatoIl {
            get {
                return this.sincronizzatoIlField;
            }
            set {
                this.sincronizzatoIlField = value;
            }
        }
    }
}
