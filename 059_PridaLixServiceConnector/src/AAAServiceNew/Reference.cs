namespace PridaLix.ServiceConnector.AAAServiceNew {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ruoliStruttureOperatoreResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class ruoliStruttureOperatoreResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PridaLix.ServiceConnector.AAAServiceNew.elencoIncarichi elencoIncarichiField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public PridaLix.ServiceConnector.AAAServiceNew.elencoIncarichi elencoIncarichi {
            get {
                return this.elencoIncarichiField;
            }
            set {
                if ((object.ReferenceEquals(this.elencoIncarichiField, value) != true)) {
                    this.elencoIncarichiField = value;
                    this.RaisePropertyChanged("elencoIncarichi");
                }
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="elencoIncarichi", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ItemName="incarico")]
    public partial class elencoIncarichi : System.Collections.Generic.List<PridaLix.ServiceConnector.AAAServiceNew.incarico> {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="incarico", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class incarico : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codAmministrazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codRuoloIstituzionaleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codStrutturaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descAmministrazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descRuoloIstituzionaleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descStrutturaField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codAmministrazione {
            get {
                return this.codAmministrazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.codAmministrazioneField, value) != true)) {
                    this.codAmministrazioneField = value;
                    this.RaisePropertyChanged("codAmministrazione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codRuoloIstituzionale {
            get {
                return this.codRuoloIstituzionaleField;
            }
            set {
                if ((object.ReferenceEquals(this.codRuoloIstituzionaleField, value) != true)) {
                    this.codRuoloIstituzionaleField = value;
                    this.RaisePropertyChanged("codRuoloIstituzionale");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codStruttura {
            get {
                return this.codStrutturaField;
            }
            set {
                if ((object.ReferenceEquals(this.codStrutturaField, value) != true)) {
                    this.codStrutturaField = value;
                    this.RaisePropertyChanged("codStruttura");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descAmministrazione {
            get {
                return this.descAmministrazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.descAmministrazioneField, value) != true)) {
                    this.descAmministrazioneField = value;
                    this.RaisePropertyChanged("descAmministrazione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descRuoloIstituzionale {
            get {
                return this.descRuoloIstituzionaleField;
            }
            set {
                if ((object.ReferenceEquals(this.descRuoloIstituzionaleField, value) != true)) {
                    this.descRuoloIstituzionaleField = value;
                    this.RaisePropertyChanged("descRuoloIstituzionale");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descStruttura {
            get {
                return this.descStrutturaField;
            }
            set {
                if ((object.ReferenceEquals(this.descStrutturaField, value) != true)) {
                    this.descStrutturaField = value;
                    this.RaisePropertyChanged("descStruttura");
                }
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
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getRuoliStruttureOperatoreRequest {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getRuoliStruttureOperatore", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", Order=0)]
        public PridaLix.ServiceConnector.AAAServiceNew.getRuoliStruttureOperatoreRequestBody Body;
        
        /// <remarks/>
        public getRuoliStruttureOperatoreRequest() {
        }
        
        /// <remarks/>
        public getRuoliStruttureOperatoreRequest(PridaLix.ServiceConnector.AAAServiceNew.getRuoliStruttureOperatoreRequestBody Body) {
            this.Body = Body;
        }
    }
}
