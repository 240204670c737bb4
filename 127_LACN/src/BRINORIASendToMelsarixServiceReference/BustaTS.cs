namespace LACN.BRINORIASendToMelsarixServiceReference {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ElencoRicettariDTO))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://regional-service.example")]
    public class BustaTS : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string pwdField;
        
        private string usernameField;
        
        private string codiceAslUtenteField;
        
        private string codiceRegioneUtenteField;

        private string idUtenteRichiedenteField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=0)]
        public string pwd {
            get {
                return this.pwdField;
            }
            set {
                this.pwdField = value;
                this.RaisePropertyChanged("pwd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=1)]
        public string username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
                this.RaisePropertyChanged("username");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=2)]
        public string codiceAslUtente {
            get {
                return this.codiceAslUtenteField;
            }
            set {
                this.codiceAslUtenteField = value;
                this.RaisePropertyChanged("codiceAslUtente");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=3)]
        public string codiceRegioneUtente {
            get {
                return this.codiceRegioneUtenteField;
            }
            set {
                this.codiceRegioneUtenteField = value;
                this.RaisePropertyChanged("codiceRegioneUtente");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true, Order=4)]
        public string idUtenteRichiedente {
            get {
                return this.idUtenteRichiedenteField;
            }
            set {
                this.idUtenteRichiedenteField = value;
                this.RaisePropertyChanged("idUtenteRichiedente");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
