namespace BrabeVio.EsenzioniPatologiaServiceReference {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseBodyEsenzioni", Namespace="http://RicercaEsenzioniPato.central.services.auraws.aura.csi.it")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class ResponseBodyEsenzioni : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataInizioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataFineField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceDiagnosiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descrizioneDiagnosiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string aslEmittenteField;
        
        /// <remarks/>
        [System.ComponentModel.Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codice {
            get {
                return this.codiceField;
            }
            set {
                if ((object.ReferenceEquals(this.codiceField, value) != true)) {
                    this.codiceField = value;
                    this.RaisePropertyChanged("codice");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dataInizio {
            get {
                return this.dataInizioField;
            }
            set {
                if ((object.ReferenceEquals(this.dataInizioField, value) != true)) {
                    this.dataInizioField = value;
                    this.RaisePropertyChanged("dataInizio");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string dataFine {
            get {
                return this.dataFineField;
            }
            set {
                if ((object.ReferenceEquals(this.dataFineField, value) != true)) {
                    this.dataFineField = value;
                    this.RaisePropertyChanged("dataFine");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string codiceDiagnosi {
            get {
                return this.codiceDiagnosiField;
            }
            set {
                if ((object.ReferenceEquals(this.codiceDiagnosiField, value) != true)) {
                    this.codiceDiagnosiField = value;
                    this.RaisePropertyChanged("codiceDiagnosi");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string descrizioneDiagnosi {
            get {
                return this.descrizioneDiagnosiField;
            }
            set {
                if ((object.ReferenceEquals(this.descrizioneDiagnosiField, value) != true)) {
                    this.descrizioneDiagnosiField = value;
                    this.RaisePropertyChanged("descrizioneDiagnosi");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string aslEmittente {
            get {
                return this.aslEmittenteField;
            }
            set {
                if ((object.ReferenceEquals(this.aslEmittenteField, value) != true)) {
                    this.aslEmittenteField = value;
                    this.RaisePropertyChanged("aslEmittente");
                }
            }
        }

        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RicercaEsenzioniPatoRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RicercaEsenzioniPato", Namespace="http://RicercaEsenzioniPato.central.services.auraws.aura.csi.it", Order=0)]
        public BrabeVio.EsenzioniPatologiaServiceReference.RicercaEsenzioniPatoRequestBody Body;
        
        /// <remarks/>
        public RicercaEsenzioniPatoRequest() {
        }
        
        /// <remarks/>
        public RicercaEsenzioniPatoRequest(BrabeVio.EsenzioniPatologiaServiceReference.RicercaEsenzioniPatoRequestBody Body) {
            this.Body = Body;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://RicercaEsenzioniPato.central.services.auraws.aura.csi.it")]
    public partial class RicercaEsenzioniPatoRequestBody {
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public BrabeVio.EsenzioniPatologiaServiceReference.Request assistito;
        
        /// <remarks/>
        public RicercaEsenzioniPatoRequestBody() {
        }
        
        /// <remarks/>
        public RicercaEsenzioniPatoRequestBody(BrabeVio.EsenzioniPatologiaServiceReference.Request assistito) {
            this.assistito = assistito;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class RicercaEsenzioniPatoResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RicercaEsenzioniPatoResponse", Namespace="http://RicercaEsenzioniPato.central.services.auraws.aura.csi.it", Order=0)]
        public BrabeVio.EsenzioniPatologiaServiceReference.RicercaEsenzioniPatoResponseBody Body;
        
        /// <remarks/>
        public RicercaEsenzioniPatoResponse() {
        }
        
        /// <remarks/>
        public RicercaEsenzioniPatoResponse(BrabeVio.EsenzioniPatologiaServiceReference.RicercaEsenzioniPatoResponseBody Body) {
            this.Body = Body;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://RicercaEsenzioniPato.central.services.auraws.aura.csi.it")]
    public partial class RicercaEsenzioniPatoResponseBody {
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public BrabeVio.EsenzioniPatologiaServiceReference.Response RicercaEsenzioniPatoResult;
        
        /// <remarks/>
        public RicercaEsenzioniPatoResponseBody() {
        }
        
        /// <remarks/>
        public RicercaEsenzioniPatoResponseBody(BrabeVio.EsenzioniPatologiaServiceReference.Response RicercaEsenzioniPatoResult) {
            this.RicercaEsenzioniPatoResult = RicercaEsenzioniPatoResult;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface RicercaEsenzioniPatoSoapChannel : BrabeVio.EsenzioniPatologiaServiceReference.RicercaEsenzioniPatoSoap, System.ServiceModel.IClientChannel {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class RicercaEsenzioniPatoSoapClient : System.ServiceModel.ClientBase<BrabeVio.EsenzioniPatologiaServiceReference.RicercaEsenzioniPatoSoap>, BrabeVio.EsenzioniPatologiaServiceReference.RicercaEsenzioniPatoSoap {
        
        /// <remarks/>
        public RicercaEsenzioniPatoSoapClient() {
        }
        
        /// <remarks/>
        public RicercaEsenzioniPatoSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public RicercaEsenzioniPatoSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public RicercaEsenzioniPatoSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public RicercaEsenzioniPatoSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BrabeVio.EsenzioniPatologiaServiceReference.RicercaEsenzioniPatoResponse BrabeVio.EsenzioniPatologiaServiceReference.RicercaEsenzioniPatoSoap.RicercaEsenzioniPato(BrabeVio.EsenzioniPatologiaServiceReference.RicercaEsenzioniPatoRequest request) {
            return base.Channel.RicercaEsenzioniPato(request);
        }
        
        /// <remarks/>
        public BrabeVio.EsenzioniPatologiaServiceReference.Response RicercaEsenzioniPato(BrabeVio.EsenzioniPatologiaServiceReference.Request assistito) {
            BrabeVio.EsenzioniPatologiaServiceReference.RicercaEsenzioniPatoRequest inValue = new BrabeVio.EsenzioniPatologiaServiceReference.RicercaEsenzioniPatoRequest();
            inValue.Body = new BrabeVio.EsenzioniPatologiaServiceReference.RicercaEsenzioniPatoRequestBody();
            inValue.Body.assistito = assistito;
            BrabeVio.EsenzioniPatologiaServiceReference.RicercaEsenzioniPatoResponse retVal = ((BrabeVio.EsenzioniPatologiaServiceReference.RicercaEsenzioniPatoSoap)(this)).RicercaEsenzioniPato(inValue);
            return retVal.Body.RicercaEsenzioniPatoResult;
        }
    }
}
