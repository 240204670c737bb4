namespace PridaLix.CVPServiceDemat_old {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="datiOperatore", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public partial class datiOperatore : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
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
    public partial class datiApplicativo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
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
    [System.Runtime.Serialization.DataContractAttribute(Name="archivioAggiornatoResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public partial class archivioAggiornatoResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string indiceOrdinamento1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string indiceOrdinamento2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string tracciatoField;
        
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
        public string indiceOrdinamento1 {
            get {
                return this.indiceOrdinamento1Field;
            }
            set {
                if ((object.ReferenceEquals(this.indiceOrdinamento1Field, value) != true)) {
                    this.indiceOrdinamento1Field = value;
                    this.RaisePropertyChanged("indiceOrdinamento1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string indiceOrdinamento2 {
            get {
                return this.indiceOrdinamento2Field;
            }
            set {
                if ((object.ReferenceEquals(this.indiceOrdinamento2Field, value) != true)) {
                    this.indiceOrdinamento2Field = value;
                    this.RaisePropertyChanged("indiceOrdinamento2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string tracciato {
            get {
                return this.tracciatoField;
            }
            set {
                if ((object.ReferenceEquals(this.tracciatoField, value) != true)) {
                    this.tracciatoField = value;
                    this.RaisePropertyChanged("tracciato");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="erogazioniRegistrateSpecResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public partial class erogazioniRegistrateSpecResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PridaLix.CVPServiceDemat_old.erogazioniRegistrateSpec elencoField;
        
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
        public PridaLix.CVPServiceDemat_old.erogazioniRegistrateSpec elenco {
            get {
                return this.elencoField;
            }
            set {
                if ((object.ReferenceEquals(this.elencoField, value) != true)) {
                    this.elencoField = value;
                    this.RaisePropertyChanged("elenco");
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
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="erogazioniRegistrateSpec", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ItemName="erogazione")]
    [System.SerializableAttribute()]
    public partial class erogazioniRegistrateSpec : System.Collections.Generic.List<PridaLix.CVPServiceDemat_old.erogazione> {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="erogazione", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public partial class erogazione : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codFiscErogatoreField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataErogazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PridaLix.CVPServiceDemat_old.prescrizioneSpecialistica prescrizioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PridaLix.CVPServiceDemat_old.prestazioniErogate prestazioniErogateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string strutturaErogatriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ticketField;
        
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
        public string codFiscErogatore {
            get {
                return this.codFiscErogatoreField;
            }
            set {
                if ((object.ReferenceEquals(this.codFiscErogatoreField, value) != true)) {
                    this.codFiscErogatoreField = value;
                    this.RaisePropertyChanged("codFiscErogatore");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dataErogazione {
            get {
                return this.dataErogazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.dataErogazioneField, value) != true)) {
                    this.dataErogazioneField = value;
                    this.RaisePropertyChanged("dataErogazione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public PridaLix.CVPServiceDemat_old.prescrizioneSpecialistica prescrizione {
            get {
                return this.prescrizioneField;
            }
            set {
                if ((object.ReferenceEquals(this.prescrizioneField, value) != true)) {
                    this.prescrizioneField = value;
                    this.RaisePropertyChanged("prescrizione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public PridaLix.CVPServiceDemat_old.prestazioniErogate prestazioniErogate {
            get {
                return this.prestazioniErogateField;
            }
            set {
                if ((object.ReferenceEquals(this.prestazioniErogateField, value) != true)) {
                    this.prestazioniErogateField = value;
                    this.RaisePropertyChanged("prestazioniErogate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string strutturaErogatrice {
            get {
                return this.strutturaErogatriceField;
            }
            set {
                if ((object.ReferenceEquals(this.strutturaErogatriceField, value) != true)) {
                    this.strutturaErogatriceField = value;
                    this.RaisePropertyChanged("strutturaErogatrice");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ticket {
            get {
                return this.ticketField;
            }
            set {
                if ((object.ReferenceEquals(this.ticketField, value) != true)) {
                    this.ticketField = value;
                    this.RaisePropertyChanged("ticket");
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
