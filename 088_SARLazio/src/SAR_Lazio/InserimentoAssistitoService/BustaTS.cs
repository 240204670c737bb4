#pragma warning disable 1591

namespace SAR_Lazio.InserimentoAssistitoService {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.450")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AssistitoDTO))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://DTO.simossSsa.sanita.finanze.it")]
    public class BustaTS : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string pwdField;
        
        private string usernameField;
        
        private string codiceAslUtenteField;
        
        private string codiceRegioneUtenteField;
        
        private string idUtenteRichiedenteField;
        
        private System.ComponentModel.PropertyChangedEventHandler propertyChanged;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string pwd {
            get {
                return this.pwdField;
            }
            set {
                this.pwdField = value;
                this.RaisePropertyChanged("pwd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
                this.RaisePropertyChanged("username");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string codiceAslUtente {
            get {
                return this.codiceAslUtenteField;
            }
            set {
                this.codiceAslUtenteField = value;
                this.RaisePropertyChanged("codiceAslUtente");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public string codiceRegioneUtente {
            get {
                return this.codiceRegioneUtenteField;
            }
            set {
                this.codiceRegioneUtenteField = value;
                this.RaisePropertyChanged("codiceRegioneUtente");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public string idUtenteRichiedente {
            get {
                return this.idUtenteRichiedenteField;
            }
            set {
                this.idUtenteRichiedenteField = value;
                this.RaisePropertyChanged("idUtenteRichiedente");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChanged;
                System.ComponentModel.PropertyChangedEventHandler comparand;
                do {
                    comparand = propertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler propertyChanged2 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(comparand, value)));
                    propertyChanged = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, propertyChanged2, comparand);
                } while (((object)propertyChanged != (object)comparand));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChanged;
                System.ComponentModel.PropertyChangedEventHandler comparand;
                do {
                    comparand = propertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler propertyChanged2 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(comparand, value)));
                    propertyChanged = System.Threading.Interlocked.CompareExchange(ref this.propertyChanged, propertyChanged2, comparand);
                } while (((object)propertyChanged != (object)comparand));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

#pragma warning restore 1591
