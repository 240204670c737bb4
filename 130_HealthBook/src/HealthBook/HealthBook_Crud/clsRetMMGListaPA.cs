namespace HealthBook.HealthBook_Crud {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class clsRetMMGListaPA {
        
        private bool resultField;
        
        private int countField;
        
        private string erroreField;
        
        private clsItemPA[] misureField;

        public bool Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }

        public int Count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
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

        public clsItemPA[] Misure {
            get {
                return this.misureField;
            }
            set {
                this.misureField = value;
            }
        }
    }
}
