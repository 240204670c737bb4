namespace PridaLix.ServiceConnector.CVPServiceDematNSSN
{
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="datiOperatore", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public class datiOperatore : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codStrutturaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceFiscaleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ruoloIstituzionaleField;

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
        public string codiceFiscale {
            get {
                return this.codiceFiscaleField;
            }
            set {
                if ((object.ReferenceEquals(this.codiceFiscaleField, value) != true)) {
                    this.codiceFiscaleField = value;
                    this.RaisePropertyChanged("codiceFiscale");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ruoloIstituzionale {
            get {
                return this.ruoloIstituzionaleField;
            }
            set {
                if ((object.ReferenceEquals(this.ruoloIstituzionaleField, value) != true)) {
                    this.ruoloIstituzionaleField = value;
                    this.RaisePropertyChanged("ruoloIstituzionale");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="datiApplicativo", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public class datiApplicativo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string applDigestField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string createdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nomeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nonceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string produttoreField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string versioneField;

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
        public string applDigest {
            get {
                return this.applDigestField;
            }
            set {
                if ((object.ReferenceEquals(this.applDigestField, value) != true)) {
                    this.applDigestField = value;
                    this.RaisePropertyChanged("applDigest");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string created {
            get {
                return this.createdField;
            }
            set {
                if ((object.ReferenceEquals(this.createdField, value) != true)) {
                    this.createdField = value;
                    this.RaisePropertyChanged("created");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string nome {
            get {
                return this.nomeField;
            }
            set {
                if ((object.ReferenceEquals(this.nomeField, value) != true)) {
                    this.nomeField = value;
                    this.RaisePropertyChanged("nome");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string nonce {
            get {
                return this.nonceField;
            }
            set {
                if ((object.ReferenceEquals(this.nonceField, value) != true)) {
                    this.nonceField = value;
                    this.RaisePropertyChanged("nonce");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string produttore {
            get {
                return this.produttoreField;
            }
            set {
                if ((object.ReferenceEquals(this.produttoreField, value) != true)) {
                    this.produttoreField = value;
                    this.RaisePropertyChanged("produttore");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string versione {
            get {
                return this.versioneField;
            }
            set {
                if ((object.ReferenceEquals(this.versioneField, value) != true)) {
                    this.versioneField = value;
                    this.RaisePropertyChanged("versione");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="datiDiChiusuraRicettaNSSN", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public class datiDiChiusuraRicettaNSSN : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceRegioneErogatoreField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceAslErogatoreField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceSsaErogatoreField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codPazienteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nrbeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string pinNrbeField;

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
        public string codiceRegioneErogatore {
            get {
                return this.codiceRegioneErogatoreField;
            }
            set {
                if ((object.ReferenceEquals(this.codiceRegioneErogatoreField, value) != true)) {
                    this.codiceRegioneErogatoreField = value;
                    this.RaisePropertyChanged("codiceRegioneErogatore");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string codiceAslErogatore {
            get {
                return this.codiceAslErogatoreField;
            }
            set {
                if ((object.ReferenceEquals(this.codiceAslErogatoreField, value) != true)) {
                    this.codiceAslErogatoreField = value;
                    this.RaisePropertyChanged("codiceAslErogatore");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string codiceSsaErogatore {
            get {
                return this.codiceSsaErogatoreField;
            }
            set {
                if ((object.ReferenceEquals(this.codiceSsaErogatoreField, value) != true)) {
                    this.codiceSsaErogatoreField = value;
                    this.RaisePropertyChanged("codiceSsaErogatore");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string codPaziente {
            get {
                return this.codPazienteField;
            }
            set {
                if ((object.ReferenceEquals(this.codPazienteField, value) != true)) {
                    this.codPazienteField = value;
                    this.RaisePropertyChanged("codPaziente");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string nrbe {
            get {
                return this.nrbeField;
            }
            set {
                if ((object.ReferenceEquals(this.nrbeField, value) != true)) {
                    this.nrbeField = value;
                    this.RaisePropertyChanged("nrbe");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string pinNrbe {
            get {
                return this.pinNrbeField;
            }
            set {
                if ((object.ReferenceEquals(this.pinNrbeField, value) != true)) {
                    this.pinNrbeField = value;
                    this.RaisePropertyChanged("pinNrbe");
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
}
