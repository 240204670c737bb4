#pragma warning disable 1591

namespace SAR_Lazio.EsenzioniRedditoAssistitoService {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.450")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class InterrogazioneAssEseRedditoDTO : object, System.ComponentModel.INotifyPropertyChanged {
        
        private AssistitoEseRedditoDTO assistitoEseRedditoField;
        
        private string cfAssistitoField;
        
        private string cfUtenteField;
        
        private string codErroreField;
        
        private string descErroreField;
        
        private string userIDField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AssistitoEseRedditoDTO assistitoEseReddito {
            get {
                return this.assistitoEseRedditoField;
            }
            set {
                this.assistitoEseRedditoField = value;
                this.RaisePropertyChanged("assistitoEseReddito");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cfAssistito {
            get {
                return this.cfAssistitoField;
            }
            set {
                this.cfAssistitoField = value;
                this.RaisePropertyChanged("cfAssistito");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cfUtente {
            get {
                return this.cfUtenteField;
            }
            set {
                this.cfUtenteField = value;
                this.RaisePropertyChanged("cfUtente");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codErrore {
            get {
                return this.codErroreField;
            }
            set {
                this.codErroreField = value;
                this.RaisePropertyChanged("codErrore");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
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
        [System.Xml.Serialization.XmlElementAttribute(Order=5, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string userID {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;
                this.RaisePropertyChanged("userID");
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class AssistitoEseRedditoDTO : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string cfMedicoField;
        
        private string codAslField;
        
        private string codFiscAssField;
        
        private string codRegField;
        
        private string cognomeField;
        
        private string nomeField;
        
        private EsenzioneRedditoDTO[] esenzioniField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cfMedico {
            get {
                return this.cfMedicoField;
            }
            set {
                this.cfMedicoField = value;
                this.RaisePropertyChanged("cfMedico");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codAsl {
            get {
                return this.codAslField;
            }
            set {
                this.codAslField = value;
                this.RaisePropertyChanged("codAsl");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codFiscAss {
            get {
                return this.codFiscAssField;
            }
            set {
                this.codFiscAssField = value;
                this.RaisePropertyChanged("codFiscAss");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codReg {
            get {
                return this.codRegField;
            }
            set {
                this.codRegField = value;
                this.RaisePropertyChanged("codReg");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string cognome {
            get {
                return this.cognomeField;
            }
            set {
                this.cognomeField = value;
                this.RaisePropertyChanged("cognome");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string nome {
            get {
                return this.nomeField;
            }
            set {
                this.nomeField = value;
                this.RaisePropertyChanged("nome");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=6, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public EsenzioneRedditoDTO[] esenzioni {
            get {
                return this.esenzioniField;
            }
            set {
                this.esenzioniField = value;
                this.RaisePropertyChanged("esenzioni");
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class EsenzioneRedditoDTO : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string codEseField;
        
        private System.Nullable<System.DateTime> dataAField;
        
        private System.Nullable<System.DateTime> dataDaField;
        
        private System.Nullable<decimal> protocolloField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string codEse {
            get {
                return this.codEseField;
            }
            set {
                this.codEseField = value;
                this.RaisePropertyChanged("codEse");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Nullable<System.DateTime> dataA {
            get {
                return this.dataAField;
            }
            set {
                this.dataAField = value;
                this.RaisePropertyChanged("dataA");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Nullable<System.DateTime> dataDa {
            get {
                return this.dataDaField;
            }
            set {
                this.dataDaField = value;
                this.RaisePropertyChanged("dataDa");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3, IsNullable=true, Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Nullable<decimal> protocollo {
            get {
                return this.protocolloField;
            }
            set {
                this.protocolloField = value;
                this.RaisePropertyChanged("protocollo");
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="interrogaAssEseReddito", WrapperNamespace="http://ejbs", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class interrogaAssEseRedditoRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ejbs", Order=0)]
        public string cfMedico;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ejbs", Order=1)]
        public string cfAssistito;
        
        public interrogaAssEseRedditoRequest() {
        }
        
        public interrogaAssEseRedditoRequest(string cfMedico, string cfAssistito) {
            this.cfMedico = cfMedico;
            this.cfAssistito = cfAssistito;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="interrogaAssEseRedditoResponse", WrapperNamespace="http://ejbs", IsWrapped=true)]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class interrogaAssEseRedditoResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://ejbs", Order=0)]
        public InterrogazioneAssEseRedditoDTO interrogaAssEseRedditoReturn;
        
        public interrogaAssEseRedditoResponse() {
        }
        
        public interrogaAssEseRedditoResponse(InterrogazioneAssEseRedditoDTO interrogaAssEseRedditoReturn) {
            this.interrogaAssEseRedditoReturn = interrogaAssEseRedditoReturn;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class InterrogaAssEseRedClient : System.ServiceModel.ClientBase<InterrogaAssEseRed>, InterrogaAssEseRed {
        
        public InterrogaAssEseRedClient() {
        }
        
        public InterrogaAssEseRedClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public InterrogaAssEseRedClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public InterrogaAssEseRedClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public InterrogaAssEseRedClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SAR_Lazio.EsenzioniRedditoAssistitoService.interrogaAssEseRedditoResponse SAR_Lazio.EsenzioniRedditoAssistitoService.InterrogaAssEseRed.interrogaAssEseReddito(SAR_Lazio.EsenzioniRedditoAssistitoService.interrogaAssEseRedditoRequest request) {
            return base.Channel.interrogaAssEseReddito(request);
        }
        
        public InterrogazioneAssEseRedditoDTO interrogaAssEseReddito(string cfMedico, string cfAssistito) {
            SAR_Lazio.EsenzioniRedditoAssistitoService.interrogaAssEseRedditoRequest inValue = new SAR_Lazio.EsenzioniRedditoAssistitoService.interrogaAssEseRedditoRequest();
            inValue.cfMedico = cfMedico;
            inValue.cfAssistito = cfAssistito;
            SAR_Lazio.EsenzioniRedditoAssistitoService.interrogaAssEseRedditoResponse retVal = ((SAR_Lazio.EsenzioniRedditoAssistitoService.InterrogaAssEseRed)(this)).interrogaAssEseReddito(inValue);
            return retVal.interrogaAssEseRedditoReturn;
        }
    }
}

#pragma warning restore 1591
