namespace IntegrazioneFENRATRA.ServicePrinelin {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Prescrizione.RicettaType", Namespace="http://schemas.datacontract.org/2004/07/Prinelin.CCE.Integrazione.CartelleClinicheMM" +
        "G")]
    public class PrescrizioneRicettaType : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BarCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CampoPrioritaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodiceEsenzione1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodiceEsenzione2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodiceEsenzioneInvaliditaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodiceEsenzioneRedditoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodiceIcd9Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PrescrizioneRicettaType.PrestazioneType[] ElencoPrestazioniField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FattoreRischioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool FlagAltreEsenzioniField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool FlagAltroField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FlagEsenzionePatologiaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FlagEsenzioneRedditoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool FlagFuoriRegioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool FlagMultiprescrivibileField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool FlagOspedalieraField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool FlagRipetibileField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool FlagSuggeritaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool FlagUrgenzaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IupField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NotaRicettaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NreField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumeroRicettaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string QuesitoDiagnosticoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RicettaElettronicaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TipoAccessoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TipoRicettaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TipologiaRicettaField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BarCode {
            get {
                return this.BarCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.BarCodeField, value) != true)) {
                    this.BarCodeField = value;
                    this.RaisePropertyChanged("BarCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CampoPriorita {
            get {
                return this.CampoPrioritaField;
            }
            set {
                if ((object.ReferenceEquals(this.CampoPrioritaField, value) != true)) {
                    this.CampoPrioritaField = value;
                    this.RaisePropertyChanged("CampoPriorita");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodiceEsenzione1 {
            get {
                return this.CodiceEsenzione1Field;
            }
            set {
                if ((object.ReferenceEquals(this.CodiceEsenzione1Field, value) != true)) {
                    this.CodiceEsenzione1Field = value;
                    this.RaisePropertyChanged("CodiceEsenzione1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodiceEsenzione2 {
            get {
                return this.CodiceEsenzione2Field;
            }
            set {
                if ((object.ReferenceEquals(this.CodiceEsenzione2Field, value) != true)) {
                    this.CodiceEsenzione2Field = value;
                    this.RaisePropertyChanged("CodiceEsenzione2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodiceEsenzioneInvalidita {
            get {
                return this.CodiceEsenzioneInvaliditaField;
            }
            set {
                if ((object.ReferenceEquals(this.CodiceEsenzioneInvaliditaField, value) != true)) {
                    this.CodiceEsenzioneInvaliditaField = value;
                    this.RaisePropertyChanged("CodiceEsenzioneInvalidita");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodiceEsenzioneReddito {
            get {
                return this.CodiceEsenzioneRedditoField;
            }
            set {
                if ((object.ReferenceEquals(this.CodiceEsenzioneRedditoField, value) != true)) {
                    this.CodiceEsenzioneRedditoField = value;
                    this.RaisePropertyChanged("CodiceEsenzioneReddito");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodiceIcd9 {
            get {
                return this.CodiceIcd9Field;
            }
            set {
                if ((object.ReferenceEquals(this.CodiceIcd9Field, value) != true)) {
                    this.CodiceIcd9Field = value;
                    this.RaisePropertyChanged("CodiceIcd9");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PrescrizioneRicettaType.PrestazioneType[] ElencoPrestazioni {
            get {
                return this.ElencoPrestazioniField;
            }
            set {
                if ((object.ReferenceEquals(this.ElencoPrestazioniField, value) != true)) {
                    this.ElencoPrestazioniField = value;
                    this.RaisePropertyChanged("ElencoPrestazioni");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FattoreRischio {
            get {
                return this.FattoreRischioField;
            }
            set {
                if ((object.ReferenceEquals(this.FattoreRischioField, value) != true)) {
                    this.FattoreRischioField = value;
                    this.RaisePropertyChanged("FattoreRischio");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool FlagAltreEsenzioni {
            get {
                return this.FlagAltreEsenzioniField;
            }
            set {
                if ((this.FlagAltreEsenzioniField.Equals(value) != true)) {
                    this.FlagAltreEsenzioniField = value;
                    this.RaisePropertyChanged("FlagAltreEsenzioni");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool FlagAltro {
            get {
                return this.FlagAltroField;
            }
            set {
                if ((this.FlagAltroField.Equals(value) != true)) {
                    this.FlagAltroField = value;
                    this.RaisePropertyChanged("FlagAltro");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FlagEsenzionePatologia {
            get {
                return this.FlagEsenzionePatologiaField;
            }
            set {
                if ((object.ReferenceEquals(this.FlagEsenzionePatologiaField, value) != true)) {
                    this.FlagEsenzionePatologiaField = value;
                    this.RaisePropertyChanged("FlagEsenzionePatologia");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FlagEsenzioneReddito {
            get {
                return this.FlagEsenzioneRedditoField;
            }
            set {
                if ((object.ReferenceEquals(this.FlagEsenzioneRedditoField, value) != true)) {
                    this.FlagEsenzioneRedditoField = value;
                    this.RaisePropertyChanged("FlagEsenzioneReddito");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool FlagFuoriRegione {
            get {
                return this.FlagFuoriRegioneField;
            }
            set {
                if ((this.FlagFuoriRegioneField.Equals(value) != true)) {
                    this.FlagFuoriRegioneField = value;
                    this.RaisePropertyChanged("FlagFuoriRegione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool FlagMultiprescrivibile {
            get {
                return this.FlagMultiprescrivibileField;
            }
            set {
                if ((this.FlagMultiprescrivibileField.Equals(value) != true)) {
                    this.FlagMultiprescrivibileField = value;
                    this.RaisePropertyChanged("FlagMultiprescrivibile");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool FlagOspedaliera {
            get {
                return this.FlagOspedalieraField;
            }
            set {
                if ((this.FlagOspedalieraField.Equals(value) != true)) {
                    this.FlagOspedalieraField = value;
                    this.RaisePropertyChanged("FlagOspedaliera");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool FlagRipetibile {
            get {
                return this.FlagRipetibileField;
            }
            set {
                if ((this.FlagRipetibileField.Equals(value) != true)) {
                    this.FlagRipetibileField = value;
                    this.RaisePropertyChanged("FlagRipetibile");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool FlagSuggerita {
            get {
                return this.FlagSuggeritaField;
            }
            set {
                if ((this.FlagSuggeritaField.Equals(value) != true)) {
                    this.FlagSuggeritaField = value;
                    this.RaisePropertyChanged("FlagSuggerita");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool FlagUrgenza {
            get {
                return this.FlagUrgenzaField;
            }
            set {
                if ((this.FlagUrgenzaField.Equals(value) != true)) {
                    this.FlagUrgenzaField = value;
                    this.RaisePropertyChanged("FlagUrgenza");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Iup {
            get {
                return this.IupField;
            }
            set {
                if ((object.ReferenceEquals(this.IupField, value) != true)) {
                    this.IupField = value;
                    this.RaisePropertyChanged("Iup");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NotaRicetta {
            get {
                return this.NotaRicettaField;
            }
            set {
                if ((object.ReferenceEquals(this.NotaRicettaField, value) != true)) {
                    this.NotaRicettaField = value;
                    this.RaisePropertyChanged("NotaRicetta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Nre {
            get {
                return this.NreField;
            }
            set {
                if ((object.ReferenceEquals(this.NreField, value) != true)) {
                    this.NreField = value;
                    this.RaisePropertyChanged("Nre");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumeroRicetta {
            get {
                return this.NumeroRicettaField;
            }
            set {
                if ((this.NumeroRicettaField.Equals(value) != true)) {
                    this.NumeroRicettaField = value;
                    this.RaisePropertyChanged("NumeroRicetta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string QuesitoDiagnostico {
            get {
                return this.QuesitoDiagnosticoField;
            }
            set {
                if ((object.ReferenceEquals(this.QuesitoDiagnosticoField, value) != true)) {
                    this.QuesitoDiagnosticoField = value;
                    this.RaisePropertyChanged("QuesitoDiagnostico");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RicettaElettronica {
            get {
                return this.RicettaElettronicaField;
            }
            set {
                if ((object.ReferenceEquals(this.RicettaElettronicaField, value) != true)) {
                    this.RicettaElettronicaField = value;
                    this.RaisePropertyChanged("RicettaElettronica");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TipoAccesso {
            get {
                return this.TipoAccessoField;
            }
            set {
                if ((object.ReferenceEquals(this.TipoAccessoField, value) != true)) {
                    this.TipoAccessoField = value;
                    this.RaisePropertyChanged("TipoAccesso");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TipoRicetta {
            get {
                return this.TipoRicettaField;
            }
            set {
                if ((object.ReferenceEquals(this.TipoRicettaField, value) != true)) {
                    this.TipoRicettaField = value;
                    this.RaisePropertyChanged("TipoRicetta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TipologiaRicetta {
            get {
                return this.TipologiaRicettaField;
            }
            set {
                if ((object.ReferenceEquals(this.TipologiaRicettaField, value) != true)) {
                    this.TipologiaRicettaField = value;
                    this.RaisePropertyChanged("TipologiaRicetta");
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Runtime.Serialization.DataContractAttribute(Name="Prescrizione.RicettaType.PrestazioneType", Namespace="http://schemas.datacontract.org/2004/07/Prinelin.CCE.Integrazione.CartelleClinicheMM" +
            "G")]
        public class PrestazioneType : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
            
            [System.NonSerializedAttribute()]
            private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string BrancaSpecialisticaField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string ClasseFarmacoField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string CodiceFarmacoField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string CodiceGruppoEquivalenzaField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string CodicePrincipioAttivoField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string CodiceSissPrestazioneField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string DescrizioneFarmacoField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string DescrizioneGruppoEquivalenzaField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string DescrizionePrestazioneField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string DescrizionePrincipioAttivoField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private System.Nullable<int> MassimaQuantitaPrestazioneField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private bool NonSostituibileField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string NotaCufPrestazioneField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string NotaPrestazioneField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private System.Nullable<int> NumeroPrestazioneCicloField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private int OrdineField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string PosologiaPrestazioneField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private string QuantitaPrestazioneField;
            
            [System.Runtime.Serialization.OptionalFieldAttribute()]
            private bool StampaFarmacoField;
            
            public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
                get {
                    return this.extensionDataField;
                }
                set {
                    this.extensionDataField = value;
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string BrancaSpecialistica {
                get {
                    return this.BrancaSpecialisticaField;
                }
                set {
                    if ((object.ReferenceEquals(this.BrancaSpecialisticaField, value) != true)) {
                        this.BrancaSpecialisticaField = value;
                        this.RaisePropertyChanged("BrancaSpecialistica");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string ClasseFarmaco {
                get {
                    return this.ClasseFarmacoField;
                }
                set {
                    if ((object.ReferenceEquals(this.ClasseFarmacoField, value) != true)) {
                        this.ClasseFarmacoField = value;
                        this.RaisePropertyChanged("ClasseFarmaco");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string CodiceFarmaco {
                get {
                    return this.CodiceFarmacoField;
                }
                set {
                    if ((object.ReferenceEquals(this.CodiceFarmacoField, value) != true)) {
                        this.CodiceFarmacoField = value;
                        this.RaisePropertyChanged("CodiceFarmaco");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string CodiceGruppoEquivalenza {
                get {
                    return this.CodiceGruppoEquivalenzaField;
                }
                set {
                    if ((object.ReferenceEquals(this.CodiceGruppoEquivalenzaField, value) != true)) {
                        this.CodiceGruppoEquivalenzaField = value;
                        this.RaisePropertyChanged("CodiceGruppoEquivalenza");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string CodicePrincipioAttivo {
                get {
                    return this.CodicePrincipioAttivoField;
                }
                set {
                    if ((object.ReferenceEquals(this.CodicePrincipioAttivoField, value) != true)) {
                        this.CodicePrincipioAttivoField = value;
                        this.RaisePropertyChanged("CodicePrincipioAttivo");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string CodiceSissPrestazione {
                get {
                    return this.CodiceSissPrestazioneField;
                }
                set {
                    if ((object.ReferenceEquals(this.CodiceSissPrestazioneField, value) != true)) {
                        this.CodiceSissPrestazioneField = value;
                        this.RaisePropertyChanged("CodiceSissPrestazione");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string DescrizioneFarmaco {
                get {
                    return this.DescrizioneFarmacoField;
                }
                set {
                    if ((object.ReferenceEquals(this.DescrizioneFarmacoField, value) != true)) {
                        this.DescrizioneFarmacoField = value;
                        this.RaisePropertyChanged("DescrizioneFarmaco");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string DescrizioneGruppoEquivalenza {
                get {
                    return this.DescrizioneGruppoEquivalenzaField;
                }
                set {
                    if ((object.ReferenceEquals(this.DescrizioneGruppoEquivalenzaField, value) != true)) {
                        this.DescrizioneGruppoEquivalenzaField = value;
                        this.RaisePropertyChanged("DescrizioneGruppoEquivalenza");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string DescrizionePrestazione {
                get {
                    return this.DescrizionePrestazioneField;
                }
                set {
                    if ((object.ReferenceEquals(this.DescrizionePrestazioneField, value) != true)) {
                        this.DescrizionePrestazioneField = value;
                        this.RaisePropertyChanged("DescrizionePrestazione");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string DescrizionePrincipioAttivo {
                get {
                    return this.DescrizionePrincipioAttivoField;
                }
                set {
                    if ((object.ReferenceEquals(this.DescrizionePrincipioAttivoField, value) != true)) {
                        this.DescrizionePrincipioAttivoField = value;
                        this.RaisePropertyChanged("DescrizionePrincipioAttivo");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public System.Nullable<int> MassimaQuantitaPrestazione {
                get {
                    return this.MassimaQuantitaPrestazioneField;
                }
                set {
                    if ((this.MassimaQuantitaPrestazioneField.Equals(value) != true)) {
                        this.MassimaQuantitaPrestazioneField = value;
                        this.RaisePropertyChanged("MassimaQuantitaPrestazione");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool NonSostituibile {
                get {
                    return this.NonSostituibileField;
                }
                set {
                    if ((this.NonSostituibileField.Equals(value) != true)) {
                        this.NonSostituibileField = value;
                        this.RaisePropertyChanged("NonSostituibile");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string NotaCufPrestazione {
                get {
                    return this.NotaCufPrestazioneField;
                }
                set {
                    if ((object.ReferenceEquals(this.NotaCufPrestazioneField, value) != true)) {
                        this.NotaCufPrestazioneField = value;
                        this.RaisePropertyChanged("NotaCufPrestazione");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string NotaPrestazione {
                get {
                    return this.NotaPrestazioneField;
                }
                set {
                    if ((object.ReferenceEquals(this.NotaPrestazioneField, value) != true)) {
                        this.NotaPrestazioneField = value;
                        this.RaisePropertyChanged("NotaPrestazione");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public System.Nullable<int> NumeroPrestazioneCiclo {
                get {
                    return this.NumeroPrestazioneCicloField;
                }
                set {
                    if ((this.NumeroPrestazioneCicloField.Equals(value) != true)) {
                        this.NumeroPrestazioneCicloField = value;
                        this.RaisePropertyChanged("NumeroPrestazioneCiclo");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public int Ordine {
                get {
                    return this.OrdineField;
                }
                set {
                    if ((this.OrdineField.Equals(value) != true)) {
                        this.OrdineField = value;
                        this.RaisePropertyChanged("Ordine");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string PosologiaPrestazione {
                get {
                    return this.PosologiaPrestazioneField;
                }
                set {
                    if ((object.ReferenceEquals(this.PosologiaPrestazioneField, value) != true)) {
                        this.PosologiaPrestazioneField = value;
                        this.RaisePropertyChanged("PosologiaPrestazione");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string QuantitaPrestazione {
                get {
                    return this.QuantitaPrestazioneField;
                }
                set {
                    if ((object.ReferenceEquals(this.QuantitaPrestazioneField, value) != true)) {
                        this.QuantitaPrestazioneField = value;
                        this.RaisePropertyChanged("QuantitaPrestazione");
                    }
                }
            }
            
            [System.Runtime.Serialization.DataMemberAttribute()]
            public bool StampaFarmaco {
                get {
                    return this.StampaFarmacoField;
                }
                set {
                    if ((this.StampaFarmacoField.Equals(value) != true)) {
                        this.StampaFarmacoField = value;
                        this.RaisePropertyChanged("StampaFarmaco");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PazienteCronicoRequest", Namespace="http://schemas.datacontract.org/2004/07/Prinelin.CCE.Integrazione.CartelleClinicheMM" +
        "G")]
    public class PazienteCronicoRequest : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodiceFiscaleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Header HeaderField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LibrettoSanitarioField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodiceFiscale {
            get {
                return this.CodiceFiscaleField;
            }
            set {
                if ((object.ReferenceEquals(this.CodiceFiscaleField, value) != true)) {
                    this.CodiceFiscaleField = value;
                    this.RaisePropertyChanged("CodiceFiscale");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Header Header {
            get {
                return this.HeaderField;
            }
            set {
                if ((object.ReferenceEquals(this.HeaderField, value) != true)) {
                    this.HeaderField = value;
                    this.RaisePropertyChanged("Header");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LibrettoSanitario {
            get {
                return this.LibrettoSanitarioField;
            }
            set {
                if ((object.ReferenceEquals(this.LibrettoSanitarioField, value) != true)) {
                    this.LibrettoSanitarioField = value;
                    this.RaisePropertyChanged("LibrettoSanitario");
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
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PazienteCronico", Namespace="http://schemas.datacontract.org/2004/07/Prinelin.CCE.Integrazione.CartelleClinicheMM" +
        "G")]
    public class PazienteCronico : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodStatoAssistioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodiceFiscaleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CodicePatologiaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CognomeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContatorePaiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescrizionePatologiaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int EventIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdCronicoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LibrettoSanitarioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NomeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NumeroProtocolloField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SessoField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodStatoAssistio {
            get {
                return this.CodStatoAssistioField;
            }
            set {
                if ((object.ReferenceEquals(this.CodStatoAssistioField, value) != true)) {
                    this.CodStatoAssistioField = value;
                    this.RaisePropertyChanged("CodStatoAssistio");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodiceFiscale {
            get {
                return this.CodiceFiscaleField;
            }
            set {
                if ((object.ReferenceEquals(this.CodiceFiscaleField, value) != true)) {
                    this.CodiceFiscaleField = value;
                    this.RaisePropertyChanged("CodiceFiscale");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CodicePatologia {
            get {
                return this.CodicePatologiaField;
            }
            set {
                if ((object.ReferenceEquals(this.CodicePatologiaField, value) != true)) {
                    this.CodicePatologiaField = value;
                    this.RaisePropertyChanged("CodicePatologia");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Cognome {
            get {
                return this.CognomeField;
            }
            set {
                if ((object.ReferenceEquals(this.CognomeField, value) != true)) {
                    this.CognomeField = value;
                    this.RaisePropertyChanged("Cognome");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContatorePai {
            get {
                return this.ContatorePaiField;
            }
            set {
                if ((object.ReferenceEquals(this.ContatorePaiField, value) != true)) {
                    this.ContatorePaiField = value;
                    this.RaisePropertyChanged("ContatorePai");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DescrizionePatologia {
            get {
                return this.DescrizionePatologiaField;
            }
            set {
                if ((object.ReferenceEquals(this.DescrizionePatologiaField, value) != true)) {
                    this.DescrizionePatologiaField = value;
                    this.RaisePropertyChanged("DescrizionePatologia");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EventId {
            get {
                return this.EventIdField;
            }
            set {
                if ((this.EventIdField.Equals(value) != true)) {
                    this.EventIdField = value;
                    this.RaisePropertyChanged("EventId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IdCronico {
            get {
                return this.IdCronicoField;
            }
            set {
                if ((this.IdCronicoField.Equals(value) != true)) {
                    this.IdCronicoField = value;
                    this.RaisePropertyChanged("IdCronico");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LibrettoSanitario {
            get {
                return this.LibrettoSanitarioField;
            }
            set {
                if ((object.ReferenceEquals(this.LibrettoSanitarioField, value) != true)) {
                    this.LibrettoSanitarioField = value;
                    this.RaisePropertyChanged("LibrettoSanitario");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Nome {
            get {
                return this.NomeField;
            }
            set {
                if ((object.ReferenceEquals(this.NomeField, value) != true)) {
                    this.NomeField = value;
                    this.RaisePropertyChanged("Nome");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string NumeroProtocollo {
            get {
                return this.NumeroProtocolloField;
            }
            set {
                if ((object.ReferenceEquals(this.NumeroProtocolloField, value) != true)) {
                    this.NumeroProtocolloField = value;
                    this.RaisePropertyChanged("NumeroProtocollo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Sesso {
            get {
                return this.SessoField;
            }
            set {
                if ((object.ReferenceEquals(this.SessoField, value) != true)) {
                    this.SessoField = value;
                    this.RaisePropertyChanged("Sesso");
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
