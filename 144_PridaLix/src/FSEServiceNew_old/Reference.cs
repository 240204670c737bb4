namespace PridaLix.FSEServiceNew_old {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="eventoDiCertificazioneResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public partial class eventoDiCertificazioneResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cdaInstanceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string certificatoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codRegionaleMedicoDiBaseField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codStatoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceDiagnosiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataEmissioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataEventoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataRegistrazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private datiAssistibile datiAssistibileField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descStatoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descrizioneDiagnosiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string idCertificatoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string tipoCertificatoField;
        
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
        public string cdaInstance {
            get {
                return this.cdaInstanceField;
            }
            set {
                if ((object.ReferenceEquals(this.cdaInstanceField, value) != true)) {
                    this.cdaInstanceField = value;
                    this.RaisePropertyChanged("cdaInstance");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string certificato {
            get {
                return this.certificatoField;
            }
            set {
                if ((object.ReferenceEquals(this.certificatoField, value) != true)) {
                    this.certificatoField = value;
                    this.RaisePropertyChanged("certificato");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codRegionaleMedicoDiBase {
            get {
                return this.codRegionaleMedicoDiBaseField;
            }
            set {
                if ((object.ReferenceEquals(this.codRegionaleMedicoDiBaseField, value) != true)) {
                    this.codRegionaleMedicoDiBaseField = value;
                    this.RaisePropertyChanged("codRegionaleMedicoDiBase");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codStato {
            get {
                return this.codStatoField;
            }
            set {
                if ((object.ReferenceEquals(this.codStatoField, value) != true)) {
                    this.codStatoField = value;
                    this.RaisePropertyChanged("codStato");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dataEmissione {
            get {
                return this.dataEmissioneField;
            }
            set {
                if ((object.ReferenceEquals(this.dataEmissioneField, value) != true)) {
                    this.dataEmissioneField = value;
                    this.RaisePropertyChanged("dataEmissione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dataEvento {
            get {
                return this.dataEventoField;
            }
            set {
                if ((object.ReferenceEquals(this.dataEventoField, value) != true)) {
                    this.dataEventoField = value;
                    this.RaisePropertyChanged("dataEvento");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dataRegistrazione {
            get {
                return this.dataRegistrazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.dataRegistrazioneField, value) != true)) {
                    this.dataRegistrazioneField = value;
                    this.RaisePropertyChanged("dataRegistrazione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public datiAssistibile datiAssistibile {
            get {
                return this.datiAssistibileField;
            }
            set {
                if ((object.ReferenceEquals(this.datiAssistibileField, value) != true)) {
                    this.datiAssistibileField = value;
                    this.RaisePropertyChanged("datiAssistibile");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descStato {
            get {
                return this.descStatoField;
            }
            set {
                if ((object.ReferenceEquals(this.descStatoField, value) != true)) {
                    this.descStatoField = value;
                    this.RaisePropertyChanged("descStato");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string idCertificato {
            get {
                return this.idCertificatoField;
            }
            set {
                if ((object.ReferenceEquals(this.idCertificatoField, value) != true)) {
                    this.idCertificatoField = value;
                    this.RaisePropertyChanged("idCertificato");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string tipoCertificato {
            get {
                return this.tipoCertificatoField;
            }
            set {
                if ((object.ReferenceEquals(this.tipoCertificatoField, value) != true)) {
                    this.tipoCertificatoField = value;
                    this.RaisePropertyChanged("tipoCertificato");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="datiAssistibile", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public partial class datiAssistibile : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codFiscaleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codIstatNascitaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codIstatResidenzaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codSanAssFAnagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codUSLResidenzaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cognomeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataDecessoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nomeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sessoField;
        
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
        public string codFiscale {
            get {
                return this.codFiscaleField;
            }
            set {
                if ((object.ReferenceEquals(this.codFiscaleField, value) != true)) {
                    this.codFiscaleField = value;
                    this.RaisePropertyChanged("codFiscale");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codIstatNascita {
            get {
                return this.codIstatNascitaField;
            }
            set {
                if ((object.ReferenceEquals(this.codIstatNascitaField, value) != true)) {
                    this.codIstatNascitaField = value;
                    this.RaisePropertyChanged("codIstatNascita");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codIstatResidenza {
            get {
                return this.codIstatResidenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.codIstatResidenzaField, value) != true)) {
                    this.codIstatResidenzaField = value;
                    this.RaisePropertyChanged("codIstatResidenza");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codSanAssFAnag {
            get {
                return this.codSanAssFAnagField;
            }
            set {
                if ((object.ReferenceEquals(this.codSanAssFAnagField, value) != true)) {
                    this.codSanAssFAnagField = value;
                    this.RaisePropertyChanged("codSanAssFAnag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codUSLResidenza {
            get {
                return this.codUSLResidenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.codUSLResidenzaField, value) != true)) {
                    this.codUSLResidenzaField = value;
                    this.RaisePropertyChanged("codUSLResidenza");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string cognome {
            get {
                return this.cognomeField;
            }
            set {
                if ((object.ReferenceEquals(this.cognomeField, value) != true)) {
                    this.cognomeField = value;
                    this.RaisePropertyChanged("cognome");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dataDecesso {
            get {
                return this.dataDecessoField;
            }
            set {
                if ((object.ReferenceEquals(this.dataDecessoField, value) != true)) {
                    this.dataDecessoField = value;
                    this.RaisePropertyChanged("dataDecesso");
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
        public string sesso {
            get {
                return this.sessoField;
            }
            set {
                if ((object.ReferenceEquals(this.sessoField, value) != true)) {
                    this.sessoField = value;
                    this.RaisePropertyChanged("sesso");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="elencoEventiSanitariResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public partial class elencoEventiSanitariResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private elencoEventiSanitari elencoEventiSanitariField;
        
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
        public elencoEventiSanitari elencoEventiSanitari {
            get {
                return this.elencoEventiSanitariField;
            }
            set {
                if ((object.ReferenceEquals(this.elencoEventiSanitariField, value) != true)) {
                    this.elencoEventiSanitariField = value;
                    this.RaisePropertyChanged("elencoEventiSanitari");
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
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="elencoEventiSanitari", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ItemName="eventoSanitario")]
    [System.SerializableAttribute()]
    public class elencoEventiSanitari : System.Collections.Generic.List<eventoSanitario> {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="eventoSanitario", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public partial class eventoSanitario : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataEventoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private eventoCertificazione eventoCertificazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private eventoEmergenza eventoEmergenzaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private eventoFarmaceutico eventoFarmaceuticoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private eventoRicovero eventoRicoveroField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private eventoSpecialistico eventoSpecialisticoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string flagConsensoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string idEventoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string statoEventoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string tipoEventoField;
        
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
        public string dataEvento {
            get {
                return this.dataEventoField;
            }
            set {
                if ((object.ReferenceEquals(this.dataEventoField, value) != true)) {
                    this.dataEventoField = value;
                    this.RaisePropertyChanged("dataEvento");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public eventoCertificazione eventoCertificazione {
            get {
                return this.eventoCertificazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.eventoCertificazioneField, value) != true)) {
                    this.eventoCertificazioneField = value;
                    this.RaisePropertyChanged("eventoCertificazione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public eventoEmergenza eventoEmergenza {
            get {
                return this.eventoEmergenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.eventoEmergenzaField, value) != true)) {
                    this.eventoEmergenzaField = value;
                    this.RaisePropertyChanged("eventoEmergenza");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public eventoFarmaceutico eventoFarmaceutico {
            get {
                return this.eventoFarmaceuticoField;
            }
            set {
                if ((object.ReferenceEquals(this.eventoFarmaceuticoField, value) != true)) {
                    this.eventoFarmaceuticoField = value;
                    this.RaisePropertyChanged("eventoFarmaceutico");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public eventoRicovero eventoRicovero {
            get {
                return this.eventoRicoveroField;
            }
            set {
                if ((object.ReferenceEquals(this.eventoRicoveroField, value) != true)) {
                    this.eventoRicoveroField = value;
                    this.RaisePropertyChanged("eventoRicovero");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public eventoSpecialistico eventoSpecialistico {
            get {
                return this.eventoSpecialisticoField;
            }
            set {
                if ((object.ReferenceEquals(this.eventoSpecialisticoField, value) != true)) {
                    this.eventoSpecialisticoField = value;
                    this.RaisePropertyChanged("eventoSpecialistico");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string flagConsenso {
            get {
                return this.flagConsensoField;
            }
            set {
                if ((object.ReferenceEquals(this.flagConsensoField, value) != true)) {
                    this.flagConsensoField = value;
                    this.RaisePropertyChanged("flagConsenso");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string idEvento {
            get {
                return this.idEventoField;
            }
            set {
                if ((object.ReferenceEquals(this.idEventoField, value) != true)) {
                    this.idEventoField = value;
                    this.RaisePropertyChanged("idEvento");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string statoEvento {
            get {
                return this.statoEventoField;
            }
            set {
                if ((object.ReferenceEquals(this.statoEventoField, value) != true)) {
                    this.statoEventoField = value;
                    this.RaisePropertyChanged("statoEvento");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string tipoEvento {
            get {
                return this.tipoEventoField;
            }
            set {
                if ((object.ReferenceEquals(this.tipoEventoField, value) != true)) {
                    this.tipoEventoField = value;
                    this.RaisePropertyChanged("tipoEvento");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="eventoCertificazione", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public partial class eventoCertificazione : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string certificatoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codMedicoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descCertificatoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string diagnosiField;
        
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
        public string certificato {
            get {
                return this.certificatoField;
            }
            set {
                if ((object.ReferenceEquals(this.certificatoField, value) != true)) {
                    this.certificatoField = value;
                    this.RaisePropertyChanged("certificato");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codMedico {
            get {
                return this.codMedicoField;
            }
            set {
                if ((object.ReferenceEquals(this.codMedicoField, value) != true)) {
                    this.codMedicoField = value;
                    this.RaisePropertyChanged("codMedico");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descCertificato {
            get {
                return this.descCertificatoField;
            }
            set {
                if ((object.ReferenceEquals(this.descCertificatoField, value) != true)) {
                    this.descCertificatoField = value;
                    this.RaisePropertyChanged("descCertificato");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string diagnosi {
            get {
                return this.diagnosiField;
            }
            set {
                if ((object.ReferenceEquals(this.diagnosiField, value) != true)) {
                    this.diagnosiField = value;
                    this.RaisePropertyChanged("diagnosi");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="eventoEmergenza", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public partial class eventoEmergenza : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codIstitutoRicoveroField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codTriageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private elencoPrestazioniErogate elencoPrestazioniErogateField;
        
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
        public string codIstitutoRicovero {
            get {
                return this.codIstitutoRicoveroField;
            }
            set {
                if ((object.ReferenceEquals(this.codIstitutoRicoveroField, value) != true)) {
                    this.codIstitutoRicoveroField = value;
                    this.RaisePropertyChanged("codIstitutoRicovero");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codTriage {
            get {
                return this.codTriageField;
            }
            set {
                if ((object.ReferenceEquals(this.codTriageField, value) != true)) {
                    this.codTriageField = value;
                    this.RaisePropertyChanged("codTriage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public elencoPrestazioniErogate elencoPrestazioniErogate {
            get {
                return this.elencoPrestazioniErogateField;
            }
            set {
                if ((object.ReferenceEquals(this.elencoPrestazioniErogateField, value) != true)) {
                    this.elencoPrestazioniErogateField = value;
                    this.RaisePropertyChanged("elencoPrestazioniErogate");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="eventoFarmaceutico", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public partial class eventoFarmaceutico : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codFarmacoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descFarmacoField;
        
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
        public string codFarmaco {
            get {
                return this.codFarmacoField;
            }
            set {
                if ((object.ReferenceEquals(this.codFarmacoField, value) != true)) {
                    this.codFarmacoField = value;
                    this.RaisePropertyChanged("codFarmaco");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descFarmaco {
            get {
                return this.descFarmacoField;
            }
            set {
                if ((object.ReferenceEquals(this.descFarmacoField, value) != true)) {
                    this.descFarmacoField = value;
                    this.RaisePropertyChanged("descFarmaco");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="eventoRicovero", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public partial class eventoRicovero : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codDiagnosiRicoveroField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codIstitutoRicoveroField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codSpecialitaClinicaAmmissioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codSpecialitaClinicaDimissioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descDiagnosiRicoveroField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string progRepartoAmmissioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string progRepartoDimissioneField;
        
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
        public string codDiagnosiRicovero {
            get {
                return this.codDiagnosiRicoveroField;
            }
            set {
                if ((object.ReferenceEquals(this.codDiagnosiRicoveroField, value) != true)) {
                    this.codDiagnosiRicoveroField = value;
                    this.RaisePropertyChanged("codDiagnosiRicovero");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codIstitutoRicovero {
            get {
                return this.codIstitutoRicoveroField;
            }
            set {
                if ((object.ReferenceEquals(this.codIstitutoRicoveroField, value) != true)) {
                    this.codIstitutoRicoveroField = value;
                    this.RaisePropertyChanged("codIstitutoRicovero");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codSpecialitaClinicaAmmissione {
            get {
                return this.codSpecialitaClinicaAmmissioneField;
            }
            set {
                if ((object.ReferenceEquals(this.codSpecialitaClinicaAmmissioneField, value) != true)) {
                    this.codSpecialitaClinicaAmmissioneField = value;
                    this.RaisePropertyChanged("codSpecialitaClinicaAmmissione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codSpecialitaClinicaDimissione {
            get {
                return this.codSpecialitaClinicaDimissioneField;
            }
            set {
                if ((object.ReferenceEquals(this.codSpecialitaClinicaDimissioneField, value) != true)) {
                    this.codSpecialitaClinicaDimissioneField = value;
                    this.RaisePropertyChanged("codSpecialitaClinicaDimissione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descDiagnosiRicovero {
            get {
                return this.descDiagnosiRicoveroField;
            }
            set {
                if ((object.ReferenceEquals(this.descDiagnosiRicoveroField, value) != true)) {
                    this.descDiagnosiRicoveroField = value;
                    this.RaisePropertyChanged("descDiagnosiRicovero");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string progRepartoAmmissione {
            get {
                return this.progRepartoAmmissioneField;
            }
            set {
                if ((object.ReferenceEquals(this.progRepartoAmmissioneField, value) != true)) {
                    this.progRepartoAmmissioneField = value;
                    this.RaisePropertyChanged("progRepartoAmmissione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string progRepartoDimissione {
            get {
                return this.progRepartoDimissioneField;
            }
            set {
                if ((object.ReferenceEquals(this.progRepartoDimissioneField, value) != true)) {
                    this.progRepartoDimissioneField = value;
                    this.RaisePropertyChanged("progRepartoDimissione");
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
