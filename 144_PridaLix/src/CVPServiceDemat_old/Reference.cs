namespace PridaLix.CVPServiceDemat_old {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="prescrizioneSpecialistica", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class prescrizioneSpecialistica : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string annotazioneField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private assistito assistitoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codRicettaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataEmissioneField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataScadenzaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private datiSpec datiSpecField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string flagSuggeritaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IUPField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string impPrescrizioneField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string naturaPrescrizioneField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private prenotazione prenotazioneField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private prescrittore prescrittoreField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string statoPrescrizioneField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ticketPrescrizioneField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string tipoPrescrizioneField;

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
        public string annotazione {
            get {
                return this.annotazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.annotazioneField, value) != true)) {
                    this.annotazioneField = value;
                    this.RaisePropertyChanged("annotazione");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public assistito assistito {
            get {
                return this.assistitoField;
            }
            set {
                if ((object.ReferenceEquals(this.assistitoField, value) != true)) {
                    this.assistitoField = value;
                    this.RaisePropertyChanged("assistito");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codRicetta {
            get {
                return this.codRicettaField;
            }
            set {
                if ((object.ReferenceEquals(this.codRicettaField, value) != true)) {
                    this.codRicettaField = value;
                    this.RaisePropertyChanged("codRicetta");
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
        public string dataScadenza {
            get {
                return this.dataScadenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.dataScadenzaField, value) != true)) {
                    this.dataScadenzaField = value;
                    this.RaisePropertyChanged("dataScadenza");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public datiSpec datiSpec {
            get {
                return this.datiSpecField;
            }
            set {
                if ((object.ReferenceEquals(this.datiSpecField, value) != true)) {
                    this.datiSpecField = value;
                    this.RaisePropertyChanged("datiSpec");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string flagSuggerita {
            get {
                return this.flagSuggeritaField;
            }
            set {
                if ((object.ReferenceEquals(this.flagSuggeritaField, value) != true)) {
                    this.flagSuggeritaField = value;
                    this.RaisePropertyChanged("flagSuggerita");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string IUP {
            get {
                return this.IUPField;
            }
            set {
                if ((object.ReferenceEquals(this.IUPField, value) != true)) {
                    this.IUPField = value;
                    this.RaisePropertyChanged("IUP");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string impPrescrizione {
            get {
                return this.impPrescrizioneField;
            }
            set {
                if ((object.ReferenceEquals(this.impPrescrizioneField, value) != true)) {
                    this.impPrescrizioneField = value;
                    this.RaisePropertyChanged("impPrescrizione");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string naturaPrescrizione {
            get {
                return this.naturaPrescrizioneField;
            }
            set {
                if ((object.ReferenceEquals(this.naturaPrescrizioneField, value) != true)) {
                    this.naturaPrescrizioneField = value;
                    this.RaisePropertyChanged("naturaPrescrizione");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public prenotazione prenotazione {
            get {
                return this.prenotazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.prenotazioneField, value) != true)) {
                    this.prenotazioneField = value;
                    this.RaisePropertyChanged("prenotazione");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public prescrittore prescrittore {
            get {
                return this.prescrittoreField;
            }
            set {
                if ((object.ReferenceEquals(this.prescrittoreField, value) != true)) {
                    this.prescrittoreField = value;
                    this.RaisePropertyChanged("prescrittore");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string statoPrescrizione {
            get {
                return this.statoPrescrizioneField;
            }
            set {
                if ((object.ReferenceEquals(this.statoPrescrizioneField, value) != true)) {
                    this.statoPrescrizioneField = value;
                    this.RaisePropertyChanged("statoPrescrizione");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string ticketPrescrizione {
            get {
                return this.ticketPrescrizioneField;
            }
            set {
                if ((object.ReferenceEquals(this.ticketPrescrizioneField, value) != true)) {
                    this.ticketPrescrizioneField = value;
                    this.RaisePropertyChanged("ticketPrescrizione");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string tipoPrescrizione {
            get {
                return this.tipoPrescrizioneField;
            }
            set {
                if ((object.ReferenceEquals(this.tipoPrescrizioneField, value) != true)) {
                    this.tipoPrescrizioneField = value;
                    this.RaisePropertyChanged("tipoPrescrizione");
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="prestazioniErogate", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ItemName="prestazioneErogata")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class prestazioniErogate : System.Collections.Generic.List<prestazioneErogata> {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="assistito", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class assistito : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codFiscaleField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codIdCittadinoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codSanitarioField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codUslResidField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cognomeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataNascitaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descComuneResidField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string flagInAnagrafeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string indirizzoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nomeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sessoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string siglaUslResidField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string numTessSasnField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string socNavigazField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string statoEsteroField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string istituzCompetenteField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string numIdentPersField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string numIdentTessField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataNascitaEsteroField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataScadTesseraField;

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
        public string codIdCittadino {
            get {
                return this.codIdCittadinoField;
            }
            set {
                if ((object.ReferenceEquals(this.codIdCittadinoField, value) != true)) {
                    this.codIdCittadinoField = value;
                    this.RaisePropertyChanged("codIdCittadino");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codSanitario {
            get {
                return this.codSanitarioField;
            }
            set {
                if ((object.ReferenceEquals(this.codSanitarioField, value) != true)) {
                    this.codSanitarioField = value;
                    this.RaisePropertyChanged("codSanitario");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codUslResid {
            get {
                return this.codUslResidField;
            }
            set {
                if ((object.ReferenceEquals(this.codUslResidField, value) != true)) {
                    this.codUslResidField = value;
                    this.RaisePropertyChanged("codUslResid");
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
        public string dataNascita {
            get {
                return this.dataNascitaField;
            }
            set {
                if ((object.ReferenceEquals(this.dataNascitaField, value) != true)) {
                    this.dataNascitaField = value;
                    this.RaisePropertyChanged("dataNascita");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descComuneResid {
            get {
                return this.descComuneResidField;
            }
            set {
                if ((object.ReferenceEquals(this.descComuneResidField, value) != true)) {
                    this.descComuneResidField = value;
                    this.RaisePropertyChanged("descComuneResid");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string flagInAnagrafe {
            get {
                return this.flagInAnagrafeField;
            }
            set {
                if ((object.ReferenceEquals(this.flagInAnagrafeField, value) != true)) {
                    this.flagInAnagrafeField = value;
                    this.RaisePropertyChanged("flagInAnagrafe");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string indirizzo {
            get {
                return this.indirizzoField;
            }
            set {
                if ((object.ReferenceEquals(this.indirizzoField, value) != true)) {
                    this.indirizzoField = value;
                    this.RaisePropertyChanged("indirizzo");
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string siglaUslResid {
            get {
                return this.siglaUslResidField;
            }
            set {
                if ((object.ReferenceEquals(this.siglaUslResidField, value) != true)) {
                    this.siglaUslResidField = value;
                    this.RaisePropertyChanged("siglaUslResid");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string numTessSasn {
            get {
                return this.numTessSasnField;
            }
            set {
                if ((object.ReferenceEquals(this.numTessSasnField, value) != true)) {
                    this.numTessSasnField = value;
                    this.RaisePropertyChanged("numTessSasn");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string socNavigaz {
            get {
                return this.socNavigazField;
            }
            set {
                if ((object.ReferenceEquals(this.socNavigazField, value) != true)) {
                    this.socNavigazField = value;
                    this.RaisePropertyChanged("socNavigaz");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string statoEstero {
            get {
                return this.statoEsteroField;
            }
            set {
                if ((object.ReferenceEquals(this.statoEsteroField, value) != true)) {
                    this.statoEsteroField = value;
                    this.RaisePropertyChanged("statoEstero");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string istituzCompetente {
            get {
                return this.istituzCompetenteField;
            }
            set {
                if ((object.ReferenceEquals(this.istituzCompetenteField, value) != true)) {
                    this.istituzCompetenteField = value;
                    this.RaisePropertyChanged("istituzCompetente");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string numIdentPers {
            get {
                return this.numIdentPersField;
            }
            set {
                if ((object.ReferenceEquals(this.numIdentPersField, value) != true)) {
                    this.numIdentPersField = value;
                    this.RaisePropertyChanged("numIdentPers");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public string numIdentTess {
            get {
                return this.numIdentTessField;
            }
            set {
                if ((object.ReferenceEquals(this.numIdentTessField, value) != true)) {
                    this.numIdentTessField = value;
                    this.RaisePropertyChanged("numIdentTess");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public string dataNascitaEstero {
            get {
                return this.dataNascitaEsteroField;
            }
            set {
                if ((object.ReferenceEquals(this.dataNascitaEsteroField, value) != true)) {
                    this.dataNascitaEsteroField = value;
                    this.RaisePropertyChanged("dataNascitaEstero");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
        public string dataScadTessera {
            get {
                return this.dataScadTesseraField;
            }
            set {
                if ((object.ReferenceEquals(this.dataScadTesseraField, value) != true)) {
                    this.dataScadTesseraField = value;
                    this.RaisePropertyChanged("dataScadTessera");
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="datiSpec", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class datiSpec : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codBrancaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codEsenzioneField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codPrioritaPrestazioneField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descBrancaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descEsenzioneField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string flagCiclicaField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private prestazioni prestazioniField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string quesitoDiagnosticoField;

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
        public string codBranca {
            get {
                return this.codBrancaField;
            }
            set {
                if ((object.ReferenceEquals(this.codBrancaField, value) != true)) {
                    this.codBrancaField = value;
                    this.RaisePropertyChanged("codBranca");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codEsenzione {
            get {
                return this.codEsenzioneField;
            }
            set {
                if ((object.ReferenceEquals(this.codEsenzioneField, value) != true)) {
                    this.codEsenzioneField = value;
                    this.RaisePropertyChanged("codEsenzione");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codPrioritaPrestazione {
            get {
                return this.codPrioritaPrestazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.codPrioritaPrestazioneField, value) != true)) {
                    this.codPrioritaPrestazioneField = value;
                    this.RaisePropertyChanged("codPrioritaPrestazione");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descBranca {
            get {
                return this.descBrancaField;
            }
            set {
                if ((object.ReferenceEquals(this.descBrancaField, value) != true)) {
                    this.descBrancaField = value;
                    this.RaisePropertyChanged("descBranca");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descEsenzione {
            get {
                return this.descEsenzioneField;
            }
            set {
                if ((object.ReferenceEquals(this.descEsenzioneField, value) != true)) {
                    this.descEsenzioneField = value;
                    this.RaisePropertyChanged("descEsenzione");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string flagCiclica {
            get {
                return this.flagCiclicaField;
            }
            set {
                if ((object.ReferenceEquals(this.flagCiclicaField, value) != true)) {
                    this.flagCiclicaField = value;
                    this.RaisePropertyChanged("flagCiclica");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public prestazioni prestazioni {
            get {
                return this.prestazioniField;
            }
            set {
                if ((object.ReferenceEquals(this.prestazioniField, value) != true)) {
                    this.prestazioniField = value;
                    this.RaisePropertyChanged("prestazioni");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string quesitoDiagnostico {
            get {
                return this.quesitoDiagnosticoField;
            }
            set {
                if ((object.ReferenceEquals(this.quesitoDiagnosticoField, value) != true)) {
                    this.quesitoDiagnosticoField = value;
                    this.RaisePropertyChanged("quesitoDiagnostico");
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="prenotazione", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class prenotazione : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codNazionaleAziendaCupField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codStabilimentoOspedalieroErogatoreField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataPrenotazioneField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descAziendaCupField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descStabilimentoOspedalieroErogatoreField;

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
        public string codNazionaleAziendaCup {
            get {
                return this.codNazionaleAziendaCupField;
            }
            set {
                if ((object.ReferenceEquals(this.codNazionaleAziendaCupField, value) != true)) {
                    this.codNazionaleAziendaCupField = value;
                    this.RaisePropertyChanged("codNazionaleAziendaCup");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codStabilimentoOspedalieroErogatore {
            get {
                return this.codStabilimentoOspedalieroErogatoreField;
            }
            set {
                if ((object.ReferenceEquals(this.codStabilimentoOspedalieroErogatoreField, value) != true)) {
                    this.codStabilimentoOspedalieroErogatoreField = value;
                    this.RaisePropertyChanged("codStabilimentoOspedalieroErogatore");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dataPrenotazione {
            get {
                return this.dataPrenotazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.dataPrenotazioneField, value) != true)) {
                    this.dataPrenotazioneField = value;
                    this.RaisePropertyChanged("dataPrenotazione");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descAziendaCup {
            get {
                return this.descAziendaCupField;
            }
            set {
                if ((object.ReferenceEquals(this.descAziendaCupField, value) != true)) {
                    this.descAziendaCupField = value;
                    this.RaisePropertyChanged("descAziendaCup");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descStabilimentoOspedalieroErogatore {
            get {
                return this.descStabilimentoOspedalieroErogatoreField;
            }
            set {
                if ((object.ReferenceEquals(this.descStabilimentoOspedalieroErogatoreField, value) != true)) {
                    this.descStabilimentoOspedalieroErogatoreField = value;
                    this.RaisePropertyChanged("descStabilimentoOspedalieroErogatore");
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="prescrittore", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class prescrittore : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codMedicoPrescrittoreField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codMedicoSostituitoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cognomeMedicoPrescrittoreField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cognomeMedicoSostituitoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string flagRegimeSostituzioneField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nomeMedicoPrescrittoreField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nomeMedicoSostituitoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codASLAoField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codSpecializzazioneField;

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
        public string codMedicoPrescrittore {
            get {
                return this.codMedicoPrescrittoreField;
            }
            set {
                if ((object.ReferenceEquals(this.codMedicoPrescrittoreField, value) != true)) {
                    this.codMedicoPrescrittoreField = value;
                    this.RaisePropertyChanged("codMedicoPrescrittore");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codMedicoSostituito {
            get {
                return this.codMedicoSostituitoField;
            }
            set {
                if ((object.ReferenceEquals(this.codMedicoSostituitoField, value) != true)) {
                    this.codMedicoSostituitoField = value;
                    this.RaisePropertyChanged("codMedicoSostituito");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string cognomeMedicoPrescrittore {
            get {
                return this.cognomeMedicoPrescrittoreField;
            }
            set {
                if ((object.ReferenceEquals(this.cognomeMedicoPrescrittoreField, value) != true)) {
                    this.cognomeMedicoPrescrittoreField = value;
                    this.RaisePropertyChanged("cognomeMedicoPrescrittore");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string cognomeMedicoSostituito {
            get {
                return this.cognomeMedicoSostituitoField;
            }
            set {
                if ((object.ReferenceEquals(this.cognomeMedicoSostituitoField, value) != true)) {
                    this.cognomeMedicoSostituitoField = value;
                    this.RaisePropertyChanged("cognomeMedicoSostituito");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string flagRegimeSostituzione {
            get {
                return this.flagRegimeSostituzioneField;
            }
            set {
                if ((object.ReferenceEquals(this.flagRegimeSostituzioneField, value) != true)) {
                    this.flagRegimeSostituzioneField = value;
                    this.RaisePropertyChanged("flagRegimeSostituzione");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string nomeMedicoPrescrittore {
            get {
                return this.nomeMedicoPrescrittoreField;
            }
            set {
                if ((object.ReferenceEquals(this.nomeMedicoPrescrittoreField, value) != true)) {
                    this.nomeMedicoPrescrittoreField = value;
                    this.RaisePropertyChanged("nomeMedicoPrescrittore");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string nomeMedicoSostituito {
            get {
                return this.nomeMedicoSostituitoField;
            }
            set {
                if ((object.ReferenceEquals(this.nomeMedicoSostituitoField, value) != true)) {
                    this.nomeMedicoSostituitoField = value;
                    this.RaisePropertyChanged("nomeMedicoSostituito");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string codASLAo {
            get {
                return this.codASLAoField;
            }
            set {
                if ((object.ReferenceEquals(this.codASLAoField, value) != true)) {
                    this.codASLAoField = value;
                    this.RaisePropertyChanged("codASLAo");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string codSpecializzazione {
            get {
                return this.codSpecializzazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.codSpecializzazioneField, value) != true)) {
                    this.codSpecializzazioneField = value;
                    this.RaisePropertyChanged("codSpecializzazione");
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="prestazioni", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ItemName="prestazionePrescritta")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class prestazioni : System.Collections.Generic.List<prestazione> {
    }
}
