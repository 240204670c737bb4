#pragma warning disable 1591

namespace PridaLix.CVPServiceDemat_old {
    using System.Runtime.Serialization;
    using System;

    [Serializable]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="nreRichiestaLottoResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class nreRichiestaLottoResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codRegioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codRagLottoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string identificativoLottoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codLottoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string esitoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private elencoAnomalie elencoAnomalieField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string codRagLotto {
            get {
                return this.codRagLottoField;
            }
            set {
                if ((object.ReferenceEquals(this.codRagLottoField, value) != true)) {
                    this.codRagLottoField = value;
                    this.RaisePropertyChanged("codRagLotto");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string identificativoLotto {
            get {
                return this.identificativoLottoField;
            }
            set {
                if ((object.ReferenceEquals(this.identificativoLottoField, value) != true)) {
                    this.identificativoLottoField = value;
                    this.RaisePropertyChanged("identificativoLotto");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codLotto {
            get {
                return this.codLottoField;
            }
            set {
                if ((object.ReferenceEquals(this.codLottoField, value) != true)) {
                    this.codLottoField = value;
                    this.RaisePropertyChanged("codLotto");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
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

    [Serializable]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="sospendiErogazioneRilasciaPrescrizioneResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class sospendiErogazioneRilasciaPrescrizioneResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string esitoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private elencoAnomalie elencoAnomalieField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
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
}

namespace PridaLix.CVPServiceDemat_old {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class getArchivioAggiornatoRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string tipoArchivio;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string indiceOrdinamento1;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string indiceOrdinamento2;
        
        public getArchivioAggiornatoRequestBody() {
        }
        
        public getArchivioAggiornatoRequestBody(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string tipoArchivio, string indiceOrdinamento1, string indiceOrdinamento2) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.tipoArchivio = tipoArchivio;
            this.indiceOrdinamento1 = indiceOrdinamento1;
            this.indiceOrdinamento2 = indiceOrdinamento2;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class getErogazioniRegistrateSpecRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string dataErogazioneAl;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string codBranca;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string codFiscErogatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string codStrutErogatrice;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string dataErogazioneDal;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string versione;
        
        public getErogazioniRegistrateSpecRequestBody() {
        }
        
        public getErogazioniRegistrateSpecRequestBody(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string dataErogazioneAl, string codBranca, string codFiscErogatore, string codStrutErogatrice, string dataErogazioneDal, string versione) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.dataErogazioneAl = dataErogazioneAl;
            this.codBranca = codBranca;
            this.codFiscErogatore = codFiscErogatore;
            this.codStrutErogatrice = codStrutErogatrice;
            this.dataErogazioneDal = dataErogazioneDal;
            this.versione = versione;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class getPrescrizioniIdentificateRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string codStruttErog;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string codFiscale;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string codPrescrittore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string statoPrescr;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string tipoPrescr;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string dataEmissioneDal;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string dataEmissioneAl;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string dataErogazioneDal;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string dataErogazioneAl;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string versione;
        
        public getPrescrizioniIdentificateRequestBody() {
        }
        
        public getPrescrizioniIdentificateRequestBody(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string codStruttErog, string codFiscale, string codPrescrittore, string statoPrescr, string tipoPrescr, string dataEmissioneDal, string dataEmissioneAl, string dataErogazioneDal, string dataErogazioneAl, string versione) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.codStruttErog = codStruttErog;
            this.codFiscale = codFiscale;
            this.codPrescrittore = codPrescrittore;
            this.statoPrescr = statoPrescr;
            this.tipoPrescr = tipoPrescr;
            this.dataEmissioneDal = dataEmissioneDal;
            this.dataEmissioneAl = dataEmissioneAl;
            this.dataErogazioneDal = dataErogazioneDal;
            this.dataErogazioneAl = dataErogazioneAl;
            this.versione = versione;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class getRicoveroRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string annoRicovero;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string nrNosologico;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string codFiscale;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string codSanitario;
        
        public getRicoveroRequestBody() {
        }
        
        public getRicoveroRequestBody(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string annoRicovero, string nrNosologico, string codFiscale, string codSanitario) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.annoRicovero = annoRicovero;
            this.nrNosologico = nrNosologico;
            this.codFiscale = codFiscale;
            this.codSanitario = codSanitario;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class setAnnullaErogazioneFarmRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string IUP;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string versione;
        
        public setAnnullaErogazioneFarmRequestBody() {
        }
        
        public setAnnullaErogazioneFarmRequestBody(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string IUP, string versione) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.IUP = IUP;
            this.versione = versione;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class setAnnullaErogazioneSpecRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string IUP;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public elencoPrestazioniErog elencoPrestazioniErog;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string versione;
        
        public setAnnullaErogazioneSpecRequestBody() {
        }
        
        public setAnnullaErogazioneSpecRequestBody(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string IUP, elencoPrestazioniErog elencoPrestazioniErog, string versione) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.IUP = IUP;
            this.elencoPrestazioniErog = elencoPrestazioniErog;
            this.versione = versione;
        }
    }
}

#pragma warning restore 1591
