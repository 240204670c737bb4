namespace HealthBook.HealthBook_Crud {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class clsItemEsame {
        
        private string idField;
        
        private string idRefertoField;
        
        private string idTabellaField;
        
        private string descrizioneField;
        
        private string dMRField;
        
        private string umField;
        
        private string rangeDaField;
        
        private string rangeAField;
        
        private string valoreField;
        
        private string noteField;
        
        private clsItemSottoEsame[] sottoEsamiField;

        public string ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        public string IdReferto {
            get {
                return this.idRefertoField;
            }
            set {
                this.idRefertoField = value;
            }
        }

        public string IdTabella {
            get {
                return this.idTabellaField;
            }
            set {
                this.idTabellaField = value;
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

        public string DMR {
            get {
                return this.dMRField;
            }
            set {
                this.dMRField = value;
            }
        }

        public string UM {
            get {
                return this.umField;
            }
            set {
                this.umField = value;
            }
        }

        public string RangeDa {
            get {
                return this.rangeDaField;
            }
            set {
                this.rangeDaField = value;
            }
        }

        public string RangeA {
            get {
                return this.rangeAField;
            }
            set {
                this.rangeAField = value;
            }
        }

        public string Valore {
            get {
                return this.valoreField;
            }
            set {
                this.valoreField = value;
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

        public clsItemSottoEsame[] SottoEsami {
            get {
                return this.sottoEsamiField;
            }
            set {
                this.sottoEsamiField = value;
            }
        }
    }
}
