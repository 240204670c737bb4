namespace PridaLix.ServiceConnector.CVPServiceDematNSSN {
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="prescrizioneIdentificataNSSNResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class prescrizioneIdentificataNSSNResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string protocolloTransazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataRicezioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nrbeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string pinNrbeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataPresaInCaricoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cdaInstanceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string statoProcessoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataSpedizioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codCatRicettaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dispRic3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codEsitoVisualizzazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cfMedicoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nomeMedicoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cognomeMedicoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codRegioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codASLAoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codStrutturaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codSpecializzazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string specialClinicaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string numIscrizAlboField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string indirMedicoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string telefMedicoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string testata1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string testata2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cognNomeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codicePazienteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string tipoPrescrizioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string indirizzoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codDiagnosiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descrDiagnosiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataCompilazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private elencoPrestazioneNSSN elencoPrestazioneNSSNField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private elencoPrestazioneErogataNSSN elencoPrestazioneErogataNSSNField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private elencoAnomaliaNSSN elencoAnomaliaNSSNField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private elencoComunicazioni elencoComunicazioneNSSNField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string flagPromemoriaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string pdfPromemoriaField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string dataRicezione {
            get {
                return this.dataRicezioneField;
            }
            set {
                if ((object.ReferenceEquals(this.dataRicezioneField, value) != true)) {
                    this.dataRicezioneField = value;
                    this.RaisePropertyChanged("dataRicezione");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string dataPresaInCarico {
            get {
                return this.dataPresaInCaricoField;
            }
            set {
                if ((object.ReferenceEquals(this.dataPresaInCaricoField, value) != true)) {
                    this.dataPresaInCaricoField = value;
                    this.RaisePropertyChanged("dataPresaInCarico");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string statoProcesso {
            get {
                return this.statoProcessoField;
            }
            set {
                if ((object.ReferenceEquals(this.statoProcessoField, value) != true)) {
                    this.statoProcessoField = value;
                    this.RaisePropertyChanged("statoProcesso");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string dataSpedizione {
            get {
                return this.dataSpedizioneField;
            }
            set {
                if ((object.ReferenceEquals(this.dataSpedizioneField, value) != true)) {
                    this.dataSpedizioneField = value;
                    this.RaisePropertyChanged("dataSpedizione");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string codCatRicetta {
            get {
                return this.codCatRicettaField;
            }
            set {
                if ((object.ReferenceEquals(this.codCatRicettaField, value) != true)) {
                    this.codCatRicettaField = value;
                    this.RaisePropertyChanged("codCatRicetta");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string dispRic3 {
            get {
                return this.dispRic3Field;
            }
            set {
                if ((object.ReferenceEquals(this.dispRic3Field, value) != true)) {
                    this.dispRic3Field = value;
                    this.RaisePropertyChanged("dispRic3");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string codEsitoVisualizzazione {
            get {
                return this.codEsitoVisualizzazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.codEsitoVisualizzazioneField, value) != true)) {
                    this.codEsitoVisualizzazioneField = value;
                    this.RaisePropertyChanged("codEsitoVisualizzazione");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string cfMedico {
            get {
                return this.cfMedicoField;
            }
            set {
                if ((object.ReferenceEquals(this.cfMedicoField, value) != true)) {
                    this.cfMedicoField = value;
                    this.RaisePropertyChanged("cfMedico");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string codRegione {
            get {
                return this.codRegioneField;
            }
            set {
                if ((object.ReferenceEquals(this.codRegioneField, value) != true)) {
                    this.codRegioneField = value;
                    this.RaisePropertyChanged("codRegione");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public string specialClinica {
            get {
                return this.specialClinicaField;
            }
            set {
                if ((object.ReferenceEquals(this.specialClinicaField, value) != true)) {
                    this.specialClinicaField = value;
                    this.RaisePropertyChanged("specialClinica");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
        public string numIscrizAlbo {
            get {
                return this.numIscrizAlboField;
            }
            set {
                if ((object.ReferenceEquals(this.numIscrizAlboField, value) != true)) {
                    this.numIscrizAlboField = value;
                    this.RaisePropertyChanged("numIscrizAlbo");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
        public string indirMedico {
            get {
                return this.indirMedicoField;
            }
            set {
                if ((object.ReferenceEquals(this.indirMedicoField, value) != true)) {
                    this.indirMedicoField = value;
                    this.RaisePropertyChanged("indirMedico");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
        public string telefMedico {
            get {
                return this.telefMedicoField;
            }
            set {
                if ((object.ReferenceEquals(this.telefMedicoField, value) != true)) {
                    this.telefMedicoField = value;
                    this.RaisePropertyChanged("telefMedico");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=22)]
        public string testata1 {
            get {
                return this.testata1Field;
            }
            set {
                if ((object.ReferenceEquals(this.testata1Field, value) != true)) {
                    this.testata1Field = value;
                    this.RaisePropertyChanged("testata1");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=23)]
        public string testata2 {
            get {
                return this.testata2Field;
            }
            set {
                if ((object.ReferenceEquals(this.testata2Field, value) != true)) {
                    this.testata2Field = value;
                    this.RaisePropertyChanged("testata2");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=24)]
        public string cognNome {
            get {
                return this.cognNomeField;
            }
            set {
                if ((object.ReferenceEquals(this.cognNomeField, value) != true)) {
                    this.cognNomeField = value;
                    this.RaisePropertyChanged("cognNome");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=25)]
        public string codicePaziente {
            get {
                return this.codicePazienteField;
            }
            set {
                if ((object.ReferenceEquals(this.codicePazienteField, value) != true)) {
                    this.codicePazienteField = value;
                    this.RaisePropertyChanged("codicePaziente");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=26)]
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=27)]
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=28)]
        public string codDiagnosi {
            get {
                return this.codDiagnosiField;
            }
            set {
                if ((object.ReferenceEquals(this.codDiagnosiField, value) != true)) {
                    this.codDiagnosiField = value;
                    this.RaisePropertyChanged("codDiagnosi");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=29)]
        public string descrDiagnosi {
            get {
                return this.descrDiagnosiField;
            }
            set {
                if ((object.ReferenceEquals(this.descrDiagnosiField, value) != true)) {
                    this.descrDiagnosiField = value;
                    this.RaisePropertyChanged("descrDiagnosi");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=30)]
        public string dataCompilazione {
            get {
                return this.dataCompilazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.dataCompilazioneField, value) != true)) {
                    this.dataCompilazioneField = value;
                    this.RaisePropertyChanged("dataCompilazione");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=31)]
        public elencoPrestazioneNSSN elencoPrestazioneNSSN {
            get {
                return this.elencoPrestazioneNSSNField;
            }
            set {
                if ((object.ReferenceEquals(this.elencoPrestazioneNSSNField, value) != true)) {
                    this.elencoPrestazioneNSSNField = value;
                    this.RaisePropertyChanged("elencoPrestazioneNSSN");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=32)]
        public elencoPrestazioneErogataNSSN elencoPrestazioneErogataNSSN {
            get {
                return this.elencoPrestazioneErogataNSSNField;
            }
            set {
                if ((object.ReferenceEquals(this.elencoPrestazioneErogataNSSNField, value) != true)) {
                    this.elencoPrestazioneErogataNSSNField = value;
                    this.RaisePropertyChanged("elencoPrestazioneErogataNSSN");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=33)]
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=34)]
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=35)]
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=36)]
        public string pdfPromemoria {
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
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="elencoPrestazioneNSSN", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ItemName="prestazionePrescrittaNSSN")]
    public class elencoPrestazioneNSSN : System.Collections.Generic.List<PridaLix.ServiceConnector.CVPServiceDematNSSN.prestazionePrescrittaNSSN> {
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="elencoPrestazioneErogataNSSN", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ItemName="elencoPrestazioneErogataNSSN")]
    public class elencoPrestazioneErogataNSSN : System.Collections.Generic.List<PridaLix.ServiceConnector.CVPServiceDematNSSN.prestazioneErogataNSSN> {
    }
}
