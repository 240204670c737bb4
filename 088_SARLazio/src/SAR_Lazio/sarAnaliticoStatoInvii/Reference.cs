#pragma warning disable 1591

namespace SAR_Lazio.sarAnaliticoStatoInvii {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.450")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://DTO.simossSsa.sanita.finanze.it")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ElencoAnaliticoEsitoRicetteDTO))]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class BustaTS : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string pwdField;
        
        private string usernameField;
        
        private string codiceAslUtenteField;
        
        private string codiceRegioneUtenteField;
        
        private string idUtenteRichiedenteField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pwd {
            get {
                return this.pwdField;
            }
            set {
                this.pwdField = value;
                this.RaisePropertyChanged("pwd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
                this.RaisePropertyChanged("username");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codiceAslUtente {
            get {
                return this.codiceAslUtenteField;
            }
            set {
                this.codiceAslUtenteField = value;
                this.RaisePropertyChanged("codiceAslUtente");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codiceRegioneUtente {
            get {
                return this.codiceRegioneUtenteField;
            }
            set {
                this.codiceRegioneUtenteField = value;
                this.RaisePropertyChanged("codiceRegioneUtente");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.450")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://elencoanaliticoesitoricette.dto.auxservices.mir.sanita.finanze.it")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ElencoAnaliticoEsitoRicetteDTO : BustaTS {
        
        private string descErroreField;
        
        private ElencoEsitoRicetteRecord[] elencoEsitoRicetteRecordsField;
        
        private string dataFineRangeField;
        
        private string dataIniRangeField;
        
        private System.Nullable<bool> isOperazioneValidaField;
        
        private MessageObj[] listaMessaggiField;
        
        private string operazioneField;
        
        private string pinCodeInField;
        
        private string protocolloSacField;
        
        private int statoMessaggioField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string descErrore {
            get {
                return this.descErroreField;
            }
            set {
                this.descErroreField = value;
                this.RaisePropertyChanged("descErrore");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ElencoEsitoRicetteRecord[] elencoEsitoRicetteRecords {
            get {
                return this.elencoEsitoRicetteRecordsField;
            }
            set {
                this.elencoEsitoRicetteRecordsField = value;
                this.RaisePropertyChanged("elencoEsitoRicetteRecords");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dataFineRange {
            get {
                return this.dataFineRangeField;
            }
            set {
                this.dataFineRangeField = value;
                this.RaisePropertyChanged("dataFineRange");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dataIniRange {
            get {
                return this.dataIniRangeField;
            }
            set {
                this.dataIniRangeField = value;
                this.RaisePropertyChanged("dataIniRange");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Nullable<bool> isOperazioneValida {
            get {
                return this.isOperazioneValidaField;
            }
            set {
                this.isOperazioneValidaField = value;
                this.RaisePropertyChanged("isOperazioneValida");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=5, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public MessageObj[] listaMessaggi {
            get {
                return this.listaMessaggiField;
            }
            set {
                this.listaMessaggiField = value;
                this.RaisePropertyChanged("listaMessaggi");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string operazione {
            get {
                return this.operazioneField;
            }
            set {
                this.operazioneField = value;
                this.RaisePropertyChanged("operazione");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string pinCodeIn {
            get {
                return this.pinCodeInField;
            }
            set {
                this.pinCodeInField = value;
                this.RaisePropertyChanged("pinCodeIn");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string protocolloSac {
            get {
                return this.protocolloSacField;
            }
            set {
                this.protocolloSacField = value;
                this.RaisePropertyChanged("protocolloSac");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int statoMessaggio {
            get {
                return this.statoMessaggioField;
            }
            set {
                this.statoMessaggioField = value;
                this.RaisePropertyChanged("statoMessaggio");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.450")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://elencoanaliticoesitoricette.dto.auxservices.mir.sanita.finanze.it")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ElencoEsitoRicetteRecord : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string codRicettaField;
        
        private string dataAccoglienzaField;
        
        private string protocolloSacField;
        
        private Errori[] erroriField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codRicetta {
            get {
                return this.codRicettaField;
            }
            set {
                this.codRicettaField = value;
                this.RaisePropertyChanged("codRicetta");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string dataAccoglienza {
            get {
                return this.dataAccoglienzaField;
            }
            set {
                this.dataAccoglienzaField = value;
                this.RaisePropertyChanged("dataAccoglienza");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string protocolloSac {
            get {
                return this.protocolloSacField;
            }
            set {
                this.protocolloSacField = value;
                this.RaisePropertyChanged("protocolloSac");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=3, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Errori[] errori {
            get {
                return this.erroriField;
            }
            set {
                this.erroriField = value;
                this.RaisePropertyChanged("errori");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.450")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://elencoanaliticoesitoricette.dto.auxservices.mir.sanita.finanze.it")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Errori : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string codiceField;
        
        private string descrizioneField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codice {
            get {
                return this.codiceField;
            }
            set {
                this.codiceField = value;
                this.RaisePropertyChanged("codice");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string descrizione {
            get {
                return this.descrizioneField;
            }
            set {
                this.descrizioneField = value;
                this.RaisePropertyChanged("descrizione");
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

#pragma warning restore 1591
