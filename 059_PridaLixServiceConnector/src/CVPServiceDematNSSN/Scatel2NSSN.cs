namespace PridaLix.ServiceConnector.CVPServiceDematNSSN {
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="registraErogazioneFarmNSSNResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class registraErogazioneFarmNSSNResponse : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string esitoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nrbeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private elencoAnomalie elencoAnomalieField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string esito {
            get {
                return this.esitoField;
            }
            set {
                if ((object.ReferenceEquals(this.esitoField, value) != true)) {
                    this.esitoField = value;
                    this.RaisePropertyChanged("esito");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public elencoAnomalie elencoAnomalie {
            get {
                return this.elencoAnomalieField;
            }
            set {
                if ((object.ReferenceEquals(this.elencoAnomalieField, value) != true)) {
                    this.elencoAnomalieField = value;
                    this.RaisePropertyChanged("elencoAnomalie");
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
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="elencoAnomalie", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ItemName="anomalia")]
    public class elencoAnomalie : System.Collections.Generic.List<anomalia> {
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="anomalia", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class anomalia : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codCriticitaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descrizioneField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codCriticita {
            get {
                return this.codCriticitaField;
            }
            set {
                if ((object.ReferenceEquals(this.codCriticitaField, value) != true)) {
                    this.codCriticitaField = value;
                    this.RaisePropertyChanged("codCriticita");
                }
            }
        }
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descrizione {
            get {
                return this.descrizioneField;
            }
            set {
                if ((object.ReferenceEquals(this.descrizioneField, value) != true)) {
                    this.descrizioneField = value;
                    this.RaisePropertyChanged("descrizione");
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

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="assistitoPrescrizione", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class assistitoPrescrizione : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codIdentificativoAssistitoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codNazionaleAslResidenzaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codSanitarioAssFAnagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cognomeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataNascitaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nomeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nomeComuneResidenzaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sessoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string indirizzoResidenzaField;
        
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
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codIdentificativoAssistito {
            get {
                return this.codIdentificativoAssistitoField;
            }
            set {
                if ((object.ReferenceEquals(this.codIdentificativoAssistitoField, value) != true)) {
                    this.codIdentificativoAssistitoField = value;
                    this.RaisePropertyChanged("codIdentificativoAssistito");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codNazionaleAslResidenza {
            get {
                return this.codNazionaleAslResidenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.codNazionaleAslResidenzaField, value) != true)) {
                    this.codNazionaleAslResidenzaField = value;
                    this.RaisePropertyChanged("codNazionaleAslResidenza");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codSanitarioAssFAnag {
            get {
                return this.codSanitarioAssFAnagField;
            }
            set {
                if ((object.ReferenceEquals(this.codSanitarioAssFAnagField, value) != true)) {
                    this.codSanitarioAssFAnagField = value;
                    this.RaisePropertyChanged("codSanitarioAssFAnag");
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
        public string nomeComuneResidenza {
            get {
                return this.nomeComuneResidenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.nomeComuneResidenzaField, value) != true)) {
                    this.nomeComuneResidenzaField = value;
                    this.RaisePropertyChanged("nomeComuneResidenza");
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string indirizzoResidenza {
            get {
                return this.indirizzoResidenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.indirizzoResidenzaField, value) != true)) {
                    this.indirizzoResidenzaField = value;
                    this.RaisePropertyChanged("indirizzoResidenza");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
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

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="prestazioniPrescritteNSSN", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ItemName="prestazioniNSSN")]
    public class prestazioniPrescritteNSSN : System.Collections.Generic.List<prestazionePrescrittaNSSN> {
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="prestazionePrescrittaNSSN", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class prestazionePrescrittaNSSN : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codProdPrestField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descrProdPrestField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codGruppoEquivalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descrGruppoEquivalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nonSostField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codMotivazNonSostField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string tdlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descrTestoLiberoNoteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string quantitaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string posologiaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string durataTrattamentoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string modalitaImpiegoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string preparazFarmaceuticaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string numRipetibilitaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string validitaFarmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string prescrizione1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string prescrizione2Field;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codProdPrest {
            get {
                return this.codProdPrestField;
            }
            set {
                if ((object.ReferenceEquals(this.codProdPrestField, value) != true)) {
                    this.codProdPrestField = value;
                    this.RaisePropertyChanged("codProdPrest");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descrProdPrest {
            get {
                return this.descrProdPrestField;
            }
            set {
                if ((object.ReferenceEquals(this.descrProdPrestField, value) != true)) {
                    this.descrProdPrestField = value;
                    this.RaisePropertyChanged("descrProdPrest");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string codGruppoEquival {
            get {
                return this.codGruppoEquivalField;
            }
            set {
                if ((object.ReferenceEquals(this.codGruppoEquivalField, value) != true)) {
                    this.codGruppoEquivalField = value;
                    this.RaisePropertyChanged("codGruppoEquival");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string descrGruppoEquival {
            get {
                return this.descrGruppoEquivalField;
            }
            set {
                if ((object.ReferenceEquals(this.descrGruppoEquivalField, value) != true)) {
                    this.descrGruppoEquivalField = value;
                    this.RaisePropertyChanged("descrGruppoEquival");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string nonSost {
            get {
                return this.nonSostField;
            }
            set {
                if ((object.ReferenceEquals(this.nonSostField, value) != true)) {
                    this.nonSostField = value;
                    this.RaisePropertyChanged("nonSost");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string codMotivazNonSost {
            get {
                return this.codMotivazNonSostField;
            }
            set {
                if ((object.ReferenceEquals(this.codMotivazNonSostField, value) != true)) {
                    this.codMotivazNonSostField = value;
                    this.RaisePropertyChanged("codMotivazNonSost");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string tdl {
            get {
                return this.tdlField;
            }
            set {
                if ((object.ReferenceEquals(this.tdlField, value) != true)) {
                    this.tdlField = value;
                    this.RaisePropertyChanged("tdl");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string descrTestoLiberoNote {
            get {
                return this.descrTestoLiberoNoteField;
            }
            set {
                if ((object.ReferenceEquals(this.descrTestoLiberoNoteField, value) != true)) {
                    this.descrTestoLiberoNoteField = value;
                    this.RaisePropertyChanged("descrTestoLiberoNote");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string quantita {
            get {
                return this.quantitaField;
            }
            set {
                if ((object.ReferenceEquals(this.quantitaField, value) != true)) {
                    this.quantitaField = value;
                    this.RaisePropertyChanged("quantita");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string posologia {
            get {
                return this.posologiaField;
            }
            set {
                if ((object.ReferenceEquals(this.posologiaField, value) != true)) {
                    this.posologiaField = value;
                    this.RaisePropertyChanged("posologia");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string durataTrattamento {
            get {
                return this.durataTrattamentoField;
            }
            set {
                if ((object.ReferenceEquals(this.durataTrattamentoField, value) != true)) {
                    this.durataTrattamentoField = value;
                    this.RaisePropertyChanged("durataTrattamento");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string modalitaImpiego {
            get {
                return this.modalitaImpiegoField;
            }
            set {
                if ((object.ReferenceEquals(this.modalitaImpiegoField, value) != true)) {
                    this.modalitaImpiegoField = value;
                    this.RaisePropertyChanged("modalitaImpiego");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string preparazFarmaceutica {
            get {
                return this.preparazFarmaceuticaField;
            }
            set {
                if ((object.ReferenceEquals(this.preparazFarmaceuticaField, value) != true)) {
                    this.preparazFarmaceuticaField = value;
                    this.RaisePropertyChanged("preparazFarmaceutica");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string numRipetibilita {
            get {
                return this.numRipetibilitaField;
            }
            set {
                if ((object.ReferenceEquals(this.numRipetibilitaField, value) != true)) {
                    this.numRipetibilitaField = value;
                    this.RaisePropertyChanged("numRipetibilita");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string validitaFarm {
            get {
                return this.validitaFarmField;
            }
            set {
                if ((object.ReferenceEquals(this.validitaFarmField, value) != true)) {
                    this.validitaFarmField = value;
                    this.RaisePropertyChanged("validitaFarm");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string prescrizione1 {
            get {
                return this.prescrizione1Field;
            }
            set {
                if ((object.ReferenceEquals(this.prescrizione1Field, value) != true)) {
                    this.prescrizione1Field = value;
                    this.RaisePropertyChanged("prescrizione1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string prescrizione2 {
            get {
                return this.prescrizione2Field;
            }
            set {
                if ((object.ReferenceEquals(this.prescrizione2Field, value) != true)) {
                    this.prescrizione2Field = value;
                    this.RaisePropertyChanged("prescrizione2");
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

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="checkPrescrizioneNSSNResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class checkPrescrizioneNSSNResponse : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string protocolloTransazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nrbeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string pinNrbeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataInserimentoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codEsitoInserimentoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nomeMedicoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cognomeMedicoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private elencoAnomaliaNSSN elencoAnomaliaNSSNField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private elencoComunicazioni elencoComunicazioneNSSNField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string flagPromemoriaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] pdfPromemoriaField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string protocolloTransazione {
            get {
                return this.protocolloTransazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.protocolloTransazioneField, value) != true)) {
                    this.protocolloTransazioneField = value;
                    this.RaisePropertyChanged("protocolloTransazione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string dataInserimento {
            get {
                return this.dataInserimentoField;
            }
            set {
                if ((object.ReferenceEquals(this.dataInserimentoField, value) != true)) {
                    this.dataInserimentoField = value;
                    this.RaisePropertyChanged("dataInserimento");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string codEsitoInserimento {
            get {
                return this.codEsitoInserimentoField;
            }
            set {
                if ((object.ReferenceEquals(this.codEsitoInserimentoField, value) != true)) {
                    this.codEsitoInserimentoField = value;
                    this.RaisePropertyChanged("codEsitoInserimento");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string nomeMedico {
            get {
                return this.nomeMedicoField;
            }
            set {
                if ((object.ReferenceEquals(this.nomeMedicoField, value) != true)) {
                    this.nomeMedicoField = value;
                    this.RaisePropertyChanged("nomeMedico");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string cognomeMedico {
            get {
                return this.cognomeMedicoField;
            }
            set {
                if ((object.ReferenceEquals(this.cognomeMedicoField, value) != true)) {
                    this.cognomeMedicoField = value;
                    this.RaisePropertyChanged("cognomeMedico");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public elencoAnomaliaNSSN elencoAnomaliaNSSN {
            get {
                return this.elencoAnomaliaNSSNField;
            }
            set {
                if ((object.ReferenceEquals(this.elencoAnomaliaNSSNField, value) != true)) {
                    this.elencoAnomaliaNSSNField = value;
                    this.RaisePropertyChanged("elencoAnomaliaNSSN");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public elencoComunicazioni elencoComunicazioneNSSN {
            get {
                return this.elencoComunicazioneNSSNField;
            }
            set {
                if ((object.ReferenceEquals(this.elencoComunicazioneNSSNField, value) != true)) {
                    this.elencoComunicazioneNSSNField = value;
                    this.RaisePropertyChanged("elencoComunicazioneNSSN");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string flagPromemoria {
            get {
                return this.flagPromemoriaField;
            }
            set {
                if ((object.ReferenceEquals(this.flagPromemoriaField, value) != true)) {
                    this.flagPromemoriaField = value;
                    this.RaisePropertyChanged("flagPromemoria");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public byte[] pdfPromemoria {
            get {
                return this.pdfPromemoriaField;
            }
            set {
                if ((object.ReferenceEquals(this.pdfPromemoriaField, value) != true)) {
                    this.pdfPromemoriaField = value;
                    this.RaisePropertyChanged("pdfPromemoria");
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

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="elencoAnomaliaNSSN", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ItemName="anomaliaNSSN")]
    public class elencoAnomaliaNSSN : System.Collections.Generic.List<anomaliaNSSN> {
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="elencoComunicazioni", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ItemName="comunicazione")]
    public class elencoComunicazioni : System.Collections.Generic.List<comunicazione> {
    }
}
