namespace HealthBook.HealthBook_Crud {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class clsItemPAZMUS {
        
        private string idField;
        
        private string idPazienteField;
        
        private string dataField;
        
        private string inseritoIlField;
        
        private string modificatoIlField;
        
        private string sincronizzatoIlField;
        
        private string risposteField;
        
        private string terapiaAttualeField;
        
        private string noteField;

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

        public string SincronizzatoIl {
            get {
                return this.sincronizzatoIlField;
            }
            set {
                this.sincronizzatoIlField = value;
            }
        }

        public string Risposte {
            get {
                return this.risposteField;
            }
            set {
                this.risposteField = value;
            }
        }

        public string TerapiaAttuale {
            get {
                return this.terapiaAttualeField;
            }
            set {
                this.terapiaAttualeField = value;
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
    }
}
