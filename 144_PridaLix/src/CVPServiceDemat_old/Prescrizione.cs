namespace PridaLix.CVPServiceDemat_old
{
    

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="registraErogazioneSpecResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public class registraErogazioneSpecResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string esitoField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string IUPField;
        
        [System.Runtime.Serialization.OptionalField()]
        private elencoAnomalie elencoAnomalieField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string esito
        {
            get
            {
                return this.esitoField;
            }
            set
            {
                if ((object.ReferenceEquals(this.esitoField, value) != true))
                {
                    this.esitoField = value;
                    this.RaisePropertyChanged("esito");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string IUP
        {
            get
            {
                return this.IUPField;
            }
            set
            {
                if ((object.ReferenceEquals(this.IUPField, value) != true))
                {
                    this.IUPField = value;
                    this.RaisePropertyChanged("IUP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public elencoAnomalie elencoAnomalie
        {
            get
            {
                return this.elencoAnomalieField;
            }
            set
            {
                if ((object.ReferenceEquals(this.elencoAnomalieField, value) != true))
                {
                    this.elencoAnomalieField = value;
                    this.RaisePropertyChanged("elencoAnomalie");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="registraErogazioneFarmResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public class registraErogazioneFarmResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string esitoField;
        
        [System.Runtime.Serialization.OptionalField()]
        private elencoAnomalie elencoAnomalieField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string esito
        {
            get
            {
                return this.esitoField;
            }
            set
            {
                if ((object.ReferenceEquals(this.esitoField, value) != true))
                {
                    this.esitoField = value;
                    this.RaisePropertyChanged("esito");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public elencoAnomalie elencoAnomalie
        {
            get
            {
                return this.elencoAnomalieField;
            }
            set
            {
                if ((object.ReferenceEquals(this.elencoAnomalieField, value) != true))
                {
                    this.elencoAnomalieField = value;
                    this.RaisePropertyChanged("elencoAnomalie");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="prescrizioneIdentificataResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public class prescrizioneIdentificataResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string cdaInstanceField;
        
        [System.Runtime.Serialization.OptionalField()]
        private prescrizione prescrizioneField;
        
        [System.Runtime.Serialization.OptionalField()]
        private datiAssistitoInChiaro datiAssistitoInChiaroField;
        
        [System.Runtime.Serialization.OptionalField()]
        private elencoAnomalie elencoAnomalieField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string cdaInstance
        {
            get
            {
                return this.cdaInstanceField;
            }
            set
            {
                if ((object.ReferenceEquals(this.cdaInstanceField, value) != true))
                {
                    this.cdaInstanceField = value;
                    this.RaisePropertyChanged("cdaInstance");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public prescrizione prescrizione
        {
            get
            {
                return this.prescrizioneField;
            }
            set
            {
                if ((object.ReferenceEquals(this.prescrizioneField, value) != true))
                {
                    this.prescrizioneField = value;
                    this.RaisePropertyChanged("prescrizione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public datiAssistitoInChiaro datiAssistitoInChiaro
        {
            get
            {
                return this.datiAssistitoInChiaroField;
            }
            set
            {
                if ((object.ReferenceEquals(this.datiAssistitoInChiaroField, value) != true))
                {
                    this.datiAssistitoInChiaroField = value;
                    this.RaisePropertyChanged("datiAssistitoInChiaro");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public elencoAnomalie elencoAnomalie
        {
            get
            {
                return this.elencoAnomalieField;
            }
            set
            {
                if ((object.ReferenceEquals(this.elencoAnomalieField, value) != true))
                {
                    this.elencoAnomalieField = value;
                    this.RaisePropertyChanged("elencoAnomalie");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="prescrizione", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public class prescrizione : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string annotazioneField;
        
        [System.Runtime.Serialization.OptionalField()]
        private assistito assistitoField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string codRicettaField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string dataEmissioneField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string dataScadenzaField;
        
        [System.Runtime.Serialization.OptionalField()]
        private datiFarm datiFarmField;
        
        [System.Runtime.Serialization.OptionalField()]
        private datiRico datiRicoField;
        
        [System.Runtime.Serialization.OptionalField()]
        private datiSpec datiSpecField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string flagSuggeritaField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string impPrescrizioneField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string IUPField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string naturaPrescrizioneField;
        
        [System.Runtime.Serialization.OptionalField()]
        private prescrittore prescrittoreField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string statoPrescrizioneField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ticketPrescrizioneField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string tipoPrescrizioneField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string codRegioneField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string codStrutturaField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string testata2Field;
        
        [System.Runtime.Serialization.OptionalField()]
        private string tipoRicField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string oscuramDatiField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ricettaInternaField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string codEsenzioneField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string nonEsenteField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string redditoField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string codDiagnosiField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string descrizioneDiagnosiField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string tipoVisitaField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string dispRegField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string indicazionePrescrField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string altroField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string classePrioritaField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string chiusuraDiffField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string chiusuraForzataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string prescrizioneFruitaField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string tipoErogazioneSpecField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string tipoErogazioneFarmField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string quotaFissaField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string franchigiaField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string galDirChiamAltroField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string dispRic1Field;
        
        [System.Runtime.Serialization.OptionalField()]
        private string dispRic2Field;
        
        [System.Runtime.Serialization.OptionalField()]
        private string dispRic3Field;
        
        [System.Runtime.Serialization.OptionalField()]
        private string codAutenticazioneMedicoField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string codAutenticazioneErogatoreField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string annotazione
        {
            get
            {
                return this.annotazioneField;
            }
            set
            {
                if ((object.ReferenceEquals(this.annotazioneField, value) != true))
                {
                    this.annotazioneField = value;
                    this.RaisePropertyChanged("annotazione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public assistito assistito
        {
            get
            {
                return this.assistitoField;
            }
            set
            {
                if ((object.ReferenceEquals(this.assistitoField, value) != true))
                {
                    this.assistitoField = value;
                    this.RaisePropertyChanged("assistito");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codRicetta
        {
            get
            {
                return this.codRicettaField;
            }
            set
            {
                if ((object.ReferenceEquals(this.codRicettaField, value) != true))
                {
                    this.codRicettaField = value;
                    this.RaisePropertyChanged("codRicetta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dataEmissione
        {
            get
            {
                return this.dataEmissioneField;
            }
            set
            {
                if ((object.ReferenceEquals(this.dataEmissioneField, value) != true))
                {
                    this.dataEmissioneField = value;
                    this.RaisePropertyChanged("dataEmissione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dataScadenza
        {
            get
            {
                return this.dataScadenzaField;
            }
            set
            {
                if ((object.ReferenceEquals(this.dataScadenzaField, value) != true))
                {
                    this.dataScadenzaField = value;
                    this.RaisePropertyChanged("dataScadenza");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public datiFarm datiFarm
        {
            get
            {
                return this.datiFarmField;
            }
            set
            {
                if ((object.ReferenceEquals(this.datiFarmField, value) != true))
                {
                    this.datiFarmField = value;
                    this.RaisePropertyChanged("datiFarm");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public datiRico datiRico
        {
            get
            {
                return this.datiRicoField;
            }
            set
            {
                if ((object.ReferenceEquals(this.datiRicoField, value) != true))
                {
                    this.datiRicoField = value;
                    this.RaisePropertyChanged("datiRico");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public datiSpec datiSpec
        {
            get
            {
                return this.datiSpecField;
            }
            set
            {
                if ((object.ReferenceEquals(this.datiSpecField, value) != true))
                {
                    this.datiSpecField = value;
                    this.RaisePropertyChanged("datiSpec");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string flagSuggerita
        {
            get
            {
                return this.flagSuggeritaField;
            }
            set
            {
                if ((object.ReferenceEquals(this.flagSuggeritaField, value) != true))
                {
                    this.flagSuggeritaField = value;
                    this.RaisePropertyChanged("flagSuggerita");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string impPrescrizione
        {
            get
            {
                return this.impPrescrizioneField;
            }
            set
            {
                if ((object.ReferenceEquals(this.impPrescrizioneField, value) != true))
                {
                    this.impPrescrizioneField = value;
                    this.RaisePropertyChanged("impPrescrizione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string IUP
        {
            get
            {
                return this.IUPField;
            }
            set
            {
                if ((object.ReferenceEquals(this.IUPField, value) != true))
                {
                    this.IUPField = value;
                    this.RaisePropertyChanged("IUP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string naturaPrescrizione
        {
            get
            {
                return this.naturaPrescrizioneField;
            }
            set
            {
                if ((object.ReferenceEquals(this.naturaPrescrizioneField, value) != true))
                {
                    this.naturaPrescrizioneField = value;
                    this.RaisePropertyChanged("naturaPrescrizione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public prescrittore prescrittore
        {
            get
            {
                return this.prescrittoreField;
            }
            set
            {
                if ((object.ReferenceEquals(this.prescrittoreField, value) != true))
                {
                    this.prescrittoreField = value;
                    this.RaisePropertyChanged("prescrittore");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string statoPrescrizione
        {
            get
            {
                return this.statoPrescrizioneField;
            }
            set
            {
                if ((object.ReferenceEquals(this.statoPrescrizioneField, value) != true))
                {
                    this.statoPrescrizioneField = value;
                    this.RaisePropertyChanged("statoPrescrizione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string ticketPrescrizione
        {
            get
            {
                return this.ticketPrescrizioneField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ticketPrescrizioneField, value) != true))
                {
                    this.ticketPrescrizioneField = value;
                    this.RaisePropertyChanged("ticketPrescrizione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string tipoPrescrizione
        {
            get
            {
                return this.tipoPrescrizioneField;
            }
            set
            {
                if ((object.ReferenceEquals(this.tipoPrescrizioneField, value) != true))
                {
                    this.tipoPrescrizioneField = value;
                    this.RaisePropertyChanged("tipoPrescrizione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string codRegione
        {
            get
            {
                return this.codRegioneField;
            }
            set
            {
                if ((object.ReferenceEquals(this.codRegioneField, value) != true))
                {
                    this.codRegioneField = value;
                    this.RaisePropertyChanged("codRegione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public string codStruttura
        {
            get
            {
                return this.codStrutturaField;
            }
            set
            {
                if ((object.ReferenceEquals(this.codStrutturaField, value) != true))
                {
                    this.codStrutturaField = value;
                    this.RaisePropertyChanged("codStruttura");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public string testata2
        {
            get
            {
                return this.testata2Field;
            }
            set
            {
                if ((object.ReferenceEquals(this.testata2Field, value) != true))
                {
                    this.testata2Field = value;
                    this.RaisePropertyChanged("testata2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
        public string tipoRic
        {
            get
            {
                return this.tipoRicField;
            }
            set
            {
                if ((object.ReferenceEquals(this.tipoRicField, value) != true))
                {
                    this.tipoRicField = value;
                    this.RaisePropertyChanged("tipoRic");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
        public string oscuramDati
        {
            get
            {
                return this.oscuramDatiField;
            }
            set
            {
                if ((object.ReferenceEquals(this.oscuramDatiField, value) != true))
                {
                    this.oscuramDatiField = value;
                    this.RaisePropertyChanged("oscuramDati");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
        public string ricettaInterna
        {
            get
            {
                return this.ricettaInternaField;
            }
            set
            {
                if ((object.ReferenceEquals(this.ricettaInternaField, value) != true))
                {
                    this.ricettaInternaField = value;
                    this.RaisePropertyChanged("ricettaInterna");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=22)]
        public string codEsenzione
        {
            get
            {
                return this.codEsenzioneField;
            }
            set
            {
                if ((object.ReferenceEquals(this.codEsenzioneField, value) != true))
                {
                    this.codEsenzioneField = value;
                    this.RaisePropertyChanged("codEsenzione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=23)]
        public string nonEsente
        {
            get
            {
                return this.nonEsenteField;
            }
            set
            {
                if ((object.ReferenceEquals(this.nonEsenteField, value) != true))
                {
                    this.nonEsenteField = value;
                    this.RaisePropertyChanged("nonEsente");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=24)]
        public string reddito
        {
            get
            {
                return this.redditoField;
            }
            set
            {
                if ((object.ReferenceEquals(this.redditoField, value) != true))
                {
                    this.redditoField = value;
                    this.RaisePropertyChanged("reddito");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=25)]
        public string codDiagnosi
        {
            get
            {
                return this.codDiagnosiField;
            }
            set
            {
                if ((object.ReferenceEquals(this.codDiagnosiField, value) != true))
                {
                    this.codDiagnosiField = value;
                    this.RaisePropertyChanged("codDiagnosi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=26)]
        public string descrizioneDiagnosi
        {
            get
            {
                return this.descrizioneDiagnosiField;
            }
            set
            {
                if ((object.ReferenceEquals(this.descrizioneDiagnosiField, value) != true))
                {
                    this.descrizioneDiagnosiField = value;
                    this.RaisePropertyChanged("descrizioneDiagnosi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=27)]
        public string tipoVisita
        {
            get
            {
                return this.tipoVisitaField;
            }
            set
            {
                if ((object.ReferenceEquals(this.tipoVisitaField, value) != true))
                {
                    this.tipoVisitaField = value;
                    this.RaisePropertyChanged("tipoVisita");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=28)]
        public string dispReg
        {
            get
            {
                return this.dispRegField;
            }
            set
            {
                if ((object.ReferenceEquals(this.dispRegField, value) != true))
                {
                    this.dispRegField = value;
                    this.RaisePropertyChanged("dispReg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=29)]
        public string indicazionePrescr
        {
            get
            {
                return this.indicazionePrescrField;
            }
            set
            {
                if ((object.ReferenceEquals(this.indicazionePrescrField, value) != true))
                {
                    this.indicazionePrescrField = value;
                    this.RaisePropertyChanged("indicazionePrescr");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=30)]
        public string altro
        {
            get
            {
                return this.altroField;
            }
            set
            {
                if ((object.ReferenceEquals(this.altroField, value) != true))
                {
                    this.altroField = value;
                    this.RaisePropertyChanged("altro");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=31)]
        public string classePriorita
        {
            get
            {
                return this.classePrioritaField;
            }
            set
            {
                if ((object.ReferenceEquals(this.classePrioritaField, value) != true))
                {
                    this.classePrioritaField = value;
                    this.RaisePropertyChanged("classePriorita");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=32)]
        public string chiusuraDiff
        {
            get
            {
                return this.chiusuraDiffField;
            }
            set
            {
                if ((object.ReferenceEquals(this.chiusuraDiffField, value) != true))
                {
                    this.chiusuraDiffField = value;
                    this.RaisePropertyChanged("chiusuraDiff");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=33)]
        public string chiusuraForzata
        {
            get
            {
                return this.chiusuraForzataField;
            }
            set
            {
                if ((object.ReferenceEquals(this.chiusuraForzataField, value) != true))
                {
                    this.chiusuraForzataField = value;
                    this.RaisePropertyChanged("chiusuraForzata");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=34)]
        public string prescrizioneFruita
        {
            get
            {
                return this.prescrizioneFruitaField;
            }
            set
            {
                if ((object.ReferenceEquals(this.prescrizioneFruitaField, value) != true))
                {
                    this.prescrizioneFruitaField = value;
                    this.RaisePropertyChanged("prescrizioneFruita");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=35)]
        public string tipoErogazioneSpec
        {
            get
            {
                return this.tipoErogazioneSpecField;
            }
            set
            {
                if ((object.ReferenceEquals(this.tipoErogazioneSpecField, value) != true))
                {
                    this.tipoErogazioneSpecField = value;
                    this.RaisePropertyChanged("tipoErogazioneSpec");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=36)]
        public string tipoErogazioneFarm
        {
            get
            {
                return this.tipoErogazioneFarmField;
            }
            set
            {
                if ((object.ReferenceEquals(this.tipoErogazioneFarmField, value) != true))
                {
                    this.tipoErogazioneFarmField = value;
                    this.RaisePropertyChanged("tipoErogazioneFarm");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=37)]
        public string quotaFissa
        {
            get
            {
                return this.quotaFissaField;
            }
            set
            {
                if ((object.ReferenceEquals(this.quotaFissaField, value) != true))
                {
                    this.quotaFissaField = value;
                    this.RaisePropertyChanged("quotaFissa");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=38)]
        public string franchigia
        {
            get
            {
                return this.franchigiaField;
            }
            set
            {
                if ((object.ReferenceEquals(this.franchigiaField, value) != true))
                {
                    this.franchigiaField = value;
                    this.RaisePropertyChanged("franchigia");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=39)]
        public string galDirChiamAltro
        {
            get
            {
                return this.galDirChiamAltroField;
            }
            set
            {
                if ((object.ReferenceEquals(this.galDirChiamAltroField, value) != true))
                {
                    this.galDirChiamAltroField = value;
                    this.RaisePropertyChanged("galDirChiamAltro");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=40)]
        public string dispRic1
        {
            get
            {
                return this.dispRic1Field;
            }
            set
            {
                if ((object.ReferenceEquals(this.dispRic1Field, value) != true))
                {
                    this.dispRic1Field = value;
                    this.RaisePropertyChanged("dispRic1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=41)]
        public string dispRic2
        {
            get
            {
                return this.dispRic2Field;
            }
            set
            {
                if ((object.ReferenceEquals(this.dispRic2Field, value) != true))
                {
                    this.dispRic2Field = value;
                    this.RaisePropertyChanged("dispRic2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=42)]
        public string dispRic3
        {
            get
            {
                return this.dispRic3Field;
            }
            set
            {
                if ((object.ReferenceEquals(this.dispRic3Field, value) != true))
                {
                    this.dispRic3Field = value;
                    this.RaisePropertyChanged("dispRic3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=43)]
        public string codAutenticazioneMedico
        {
            get
            {
                return this.codAutenticazioneMedicoField;
            }
            set
            {
                if ((object.ReferenceEquals(this.codAutenticazioneMedicoField, value) != true))
                {
                    this.codAutenticazioneMedicoField = value;
                    this.RaisePropertyChanged("codAutenticazioneMedico");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=44)]
        public string codAutenticazioneErogatore
        {
            get
            {
                return this.codAutenticazioneErogatoreField;
            }
            set
            {
                if ((object.ReferenceEquals(this.codAutenticazioneErogatoreField, value) != true))
                {
                    this.codAutenticazioneErogatoreField = value;
                    this.RaisePropertyChanged("codAutenticazioneErogatore");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="datiAssistitoInChiaro", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public class datiAssistitoInChiaro : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged
    {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string cognNomeField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string indirizzoField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string cognNome
        {
            get
            {
                return this.cognNomeField;
            }
            set
            {
                if ((object.ReferenceEquals(this.cognNomeField, value) != true))
                {
                    this.cognNomeField = value;
                    this.RaisePropertyChanged("cognNome");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string indirizzo
        {
            get
            {
                return this.indirizzoField;
            }
            set
            {
                if ((object.ReferenceEquals(this.indirizzoField, value) != true))
                {
                    this.indirizzoField = value;
                    this.RaisePropertyChanged("indirizzo");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
