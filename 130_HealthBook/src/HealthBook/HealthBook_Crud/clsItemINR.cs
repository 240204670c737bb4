namespace HealthBook.HealthBook_Crud {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class clsItemINR {
        
        private string idField;
        
        private string idPazienteField;
        
        private string dataField;
        
        private string inseritoIlField;
        
        private string modificatoIlField;
        
        private bool autoRilevataField;
        
        private float valoreField;
        
        private string mINSANField;
        
        private string farmacoField;
        
        private string dosaggioField;
        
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

        public float Valore {
            get {
                return this.valoreField;
            }
            set {
                this.valoreField = value;
            }
        }

        public string MINSAN {
            get {
                return this.mINSANField;
            }
            set {
                this.mINSANField = value;
            }
        }

        public string Farmaco {
            get {
                return this.farmacoField;
            }
            set {
                this.farmacoField = value;
            }
        }

        public string Dosaggio {
            get {
                return this.dosaggioField;
            }
            set {
                this.dosaggioField = value;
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
