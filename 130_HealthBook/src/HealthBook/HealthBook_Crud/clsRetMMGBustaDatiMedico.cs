namespace HealthBook.HealthBook_Crud {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class clsRetMMGBustaDatiMedico {
        
        private bool resultField;
        
        private string erroreField;
        
        private clsItemMedico medicoField;

        public bool Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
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

        public clsItemMedico Medico {
            get {
                return this.medicoField;
            }
            set {
                this.medicoField = value;
            }
        }
    }
}
