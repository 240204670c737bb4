namespace HealthBook.HealthBook_Crud {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class clsRetCRUDResult {
        
        private bool resultField;
        
        private int rowsEffectField;
        
        private string informationField;
        
        private string erroreField;

        public bool Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }

        public int RowsEffect {
            get {
                return this.rowsEffectField;
            }
            set {
                this.rowsEffectField = value;
            }
        }

        public string Information {
            get {
                return this.informationField;
            }
            set {
                this.informationField = value;
            }
        }

        public string Errore {
            get {
                return this.erroreField;
            }
            set {
                this.erroreField = value;
            }
        }
    }
}
