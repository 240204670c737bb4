namespace HealthBook.HealthBook_Crud {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class clsItemReferto {
        
        private string idField;
        
        private string idPazienteField;
        
        private string idRicettaField;
        
        private string dataField;
        
        private string refertoDelField;
        
        private string inseritoIlField;
        
        private string descrizioneField;
        
        private string modificatoIlField;
        
        private string noteField;
        
        private string lettoIlField;
        
        private string sincronizzatoIlField;
        
        private string valutazioneField;
        
        private clsItemEsame[] esamiField;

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

        public string IdRicetta {
            get {
                return this.idRicettaField;
            }
            set {
                this.idRicettaField = value;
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

        public string RefertoDel {
            get {
                return this.refertoDelField;
            }
            set {
                this.refertoDelField = value;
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

        public string Descrizione {
            get {
                return this.descrizioneField;
            }
            set {
                this.descrizioneField = value;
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

        public string Valutazione {
            get {
                return this.valutazioneField;
            }
            set {
                this.valutazioneField = value;
            }
        }

        public clsItemEsame[] Esami {
            get {
                return this.esamiField;
            }
            set {
                this.esamiField = value;
            }
        }
    }
}
