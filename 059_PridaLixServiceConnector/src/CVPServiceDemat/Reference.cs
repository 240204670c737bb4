namespace PridaLix.ServiceConnector.CVPServiceDemat {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class datiAssistitoInChiaro : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string cognNomeField;
        
        private string indirizzoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string cognNome {
            get {
                return this.cognNomeField;
            }
            set {
                this.cognNomeField = value;
                this.RaisePropertyChanged("cognNome");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string indirizzo {
            get {
                return this.indirizzoField;
            }
            set {
                this.indirizzoField = value;
                this.RaisePropertyChanged("indirizzo");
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class prescrizioneIdentificataResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string cdaInstanceField;
        
        private prescrizione prescrizioneField;
        
        private datiAssistitoInChiaro datiAssistitoInChiaroField;
        
        private string statoRicettaField;
        
        private farmErogato[] elencoFarmaciErogatiField;
        
        private bool oscuratoField;
        
        private bool oscuratoFieldSpecified;
        
        private anomalia[] elencoAnomalieField;
        
        private string testata2Field;
        
        private string testata1Field;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string cdaInstance {
            get {
                return this.cdaInstanceField;
            }
            set {
                this.cdaInstanceField = value;
                this.RaisePropertyChanged("cdaInstance");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public prescrizione prescrizione {
            get {
                return this.prescrizioneField;
            }
            set {
                this.prescrizioneField = value;
                this.RaisePropertyChanged("prescrizione");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public datiAssistitoInChiaro datiAssistitoInChiaro {
            get {
                return this.datiAssistitoInChiaroField;
            }
            set {
                this.datiAssistitoInChiaroField = value;
                this.RaisePropertyChanged("datiAssistitoInChiaro");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string statoRicetta {
            get {
                return this.statoRicettaField;
            }
            set {
                this.statoRicettaField = value;
                this.RaisePropertyChanged("statoRicetta");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=4)]
        public farmErogato[] elencoFarmaciErogati {
            get {
                return this.elencoFarmaciErogatiField;
            }
            set {
                this.elencoFarmaciErogatiField = value;
                this.RaisePropertyChanged("elencoFarmaciErogati");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool oscurato {
            get {
                return this.oscuratoField;
            }
            set {
                this.oscuratoField = value;
                this.RaisePropertyChanged("oscurato");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool oscuratoSpecified {
            get {
                return this.oscuratoFieldSpecified;
            }
            set {
                this.oscuratoFieldSpecified = value;
                this.RaisePropertyChanged("oscuratoSpecified");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=6)]
        public anomalia[] elencoAnomalie {
            get {
                return this.elencoAnomalieField;
            }
            set {
                this.elencoAnomalieField = value;
                this.RaisePropertyChanged("elencoAnomalie");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string testata2 {
            get {
                return this.testata2Field;
            }
            set {
                this.testata2Field = value;
                this.RaisePropertyChanged("testata2");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string testata1 {
            get {
                return this.testata1Field;
            }
            set {
                this.testata1Field = value;
                this.RaisePropertyChanged("testata1");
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class dettaglioTicket : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string codProdPrestErogField;
        
        private string progrPrescField;
        
        private string ticketConfezioneField;
        
        private string diffGenericoField;
        
        private string prezzoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string codProdPrestErog {
            get {
                return this.codProdPrestErogField;
            }
            set {
                this.codProdPrestErogField = value;
                this.RaisePropertyChanged("codProdPrestErog");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string progrPresc {
            get {
                return this.progrPrescField;
            }
            set {
                this.progrPrescField = value;
                this.RaisePropertyChanged("progrPresc");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ticketConfezione {
            get {
                return this.ticketConfezioneField;
            }
            set {
                this.ticketConfezioneField = value;
                this.RaisePropertyChanged("ticketConfezione");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string diffGenerico {
            get {
                return this.diffGenericoField;
            }
            set {
                this.diffGenericoField = value;
                this.RaisePropertyChanged("diffGenerico");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string prezzo {
            get {
                return this.prezzoField;
            }
            set {
                this.prezzoField = value;
                this.RaisePropertyChanged("prezzo");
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class registraErogazioneFarmResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string esitoField;
        
        private anomalia[] elencoAnomalieField;
        
        private string idRicettaField;
        
        private string calcoloEffettuatoField;
        
        private string ticketTotaleField;
        
        private dettaglioTicket[] elencoDettagliTicketField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string esito {
            get {
                return this.esitoField;
            }
            set {
                this.esitoField = value;
                this.RaisePropertyChanged("esito");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        public anomalia[] elencoAnomalie {
            get {
                return this.elencoAnomalieField;
            }
            set {
                this.elencoAnomalieField = value;
                this.RaisePropertyChanged("elencoAnomalie");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string idRicetta {
            get {
                return this.idRicettaField;
            }
            set {
                this.idRicettaField = value;
                this.RaisePropertyChanged("idRicetta");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string calcoloEffettuato {
            get {
                return this.calcoloEffettuatoField;
            }
            set {
                this.calcoloEffettuatoField = value;
                this.RaisePropertyChanged("calcoloEffettuato");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string ticketTotale {
            get {
                return this.ticketTotaleField;
            }
            set {
                this.ticketTotaleField = value;
                this.RaisePropertyChanged("ticketTotale");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=5)]
        public dettaglioTicket[] elencoDettagliTicket {
            get {
                return this.elencoDettagliTicketField;
            }
            set {
                this.elencoDettagliTicketField = value;
                this.RaisePropertyChanged("elencoDettagliTicket");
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class registraErogazioneSpecResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private anomalia[] elencoAnomalieField;
        
        private string esitoField;
        
        private string iUPField;
        
        private string idRicettaField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        public anomalia[] elencoAnomalie {
            get {
                return this.elencoAnomalieField;
            }
            set {
                this.elencoAnomalieField = value;
                this.RaisePropertyChanged("elencoAnomalie");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string esito {
            get {
                return this.esitoField;
            }
            set {
                this.esitoField = value;
                this.RaisePropertyChanged("esito");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string IUP {
            get {
                return this.iUPField;
            }
            set {
                this.iUPField = value;
                this.RaisePropertyChanged("IUP");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string idRicetta {
            get {
                return this.idRicettaField;
            }
            set {
                this.idRicettaField = value;
                this.RaisePropertyChanged("idRicetta");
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class prestazioneDiff : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string codGruppoEquivalField;
        
        private string codMotivazioneField;
        
        private string codProdPrestField;
        
        private string descrGruppoEquivalField;
        
        private string descrProdPrestField;
        
        private string descrTestoLiberoNoteField;
        
        private string motivazNoteField;
        
        private string nonSostField;
        
        private string notaProdField;
        
        private string prescrizione1Field;
        
        private string prescrizione2Field;
        
        private string quantitaField;
        
        private string codCatalogoPrescrField;
        
        private string tipoAccessoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string codGruppoEquival {
            get {
                return this.codGruppoEquivalField;
            }
            set {
                this.codGruppoEquivalField = value;
                this.RaisePropertyChanged("codGruppoEquival");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string codMotivazione {
            get {
                return this.codMotivazioneField;
            }
            set {
                this.codMotivazioneField = value;
                this.RaisePropertyChanged("codMotivazione");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string codProdPrest {
            get {
                return this.codProdPrestField;
            }
            set {
                this.codProdPrestField = value;
                this.RaisePropertyChanged("codProdPrest");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string descrGruppoEquival {
            get {
                return this.descrGruppoEquivalField;
            }
            set {
                this.descrGruppoEquivalField = value;
                this.RaisePropertyChanged("descrGruppoEquival");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string descrProdPrest {
            get {
                return this.descrProdPrestField;
            }
            set {
                this.descrProdPrestField = value;
                this.RaisePropertyChanged("descrProdPrest");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string descrTestoLiberoNote {
            get {
                return this.descrTestoLiberoNoteField;
            }
            set {
                this.descrTestoLiberoNoteField = value;
                this.RaisePropertyChanged("descrTestoLiberoNote");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string motivazNote {
            get {
                return this.motivazNoteField;
            }
            set {
                this.motivazNoteField = value;
                this.RaisePropertyChanged("motivazNote");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string nonSost {
            get {
                return this.nonSostField;
            }
            set {
                this.nonSostField = value;
                this.RaisePropertyChanged("nonSost");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string notaProd {
            get {
                return this.notaProdField;
            }
            set {
                this.notaProdField = value;
                this.RaisePropertyChanged("notaProd");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string prescrizione1 {
            get {
                return this.prescrizione1Field;
            }
            set {
                this.prescrizione1Field = value;
                this.RaisePropertyChanged("prescrizione1");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string prescrizione2 {
            get {
                return this.prescrizione2Field;
            }
            set {
                this.prescrizione2Field = value;
                this.RaisePropertyChanged("prescrizione2");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string quantita {
            get {
                return this.quantitaField;
            }
            set {
                this.quantitaField = value;
                this.RaisePropertyChanged("quantita");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string codCatalogoPrescr {
            get {
                return this.codCatalogoPrescrField;
            }
            set {
                this.codCatalogoPrescrField = value;
                this.RaisePropertyChanged("codCatalogoPrescr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string tipoAccesso {
            get {
                return this.tipoAccessoField;
            }
            set {
                this.tipoAccessoField = value;
                this.RaisePropertyChanged("tipoAccesso");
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class prescrizioneDiff : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string cfMedico1Field;
        
        private string cfAssistitoField;
        
        private string tipoRicField;
        
        private string cognNomeField;
        
        private string indirizzoField;
        
        private string codEsenzioneField;
        
        private string nonEsenteField;
        
        private string codDiagnosiField;
        
        private string descrizioneDiagnosiField;
        
        private string dataCompilazioneField;
        
        private string tipoVisitaField;
        
        private string dispRegField;
        
        private string provAssistitoField;
        
        private string aslAssistitoField;
        
        private string indicazionePrescrField;
        
        private string altroField;
        
        private string classePrioritaField;
        
        private prestazioneDiff[] elencoDettagliPrescrizioniDiffField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string cfMedico1 {
            get {
                return this.cfMedico1Field;
            }
            set {
                this.cfMedico1Field = value;
                this.RaisePropertyChanged("cfMedico1");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string cfAssistito {
            get {
                return this.cfAssistitoField;
            }
            set {
                this.cfAssistitoField = value;
                this.RaisePropertyChanged("cfAssistito");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string tipoRic {
            get {
                return this.tipoRicField;
            }
            set {
                this.tipoRicField = value;
                this.RaisePropertyChanged("tipoRic");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string cognNome {
            get {
                return this.cognNomeField;
            }
            set {
                this.cognNomeField = value;
                this.RaisePropertyChanged("cognNome");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string indirizzo {
            get {
                return this.indirizzoField;
            }
            set {
                this.indirizzoField = value;
                this.RaisePropertyChanged("indirizzo");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string codEsenzione {
            get {
                return this.codEsenzioneField;
            }
            set {
                this.codEsenzioneField = value;
                this.RaisePropertyChanged("codEsenzione");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string nonEsente {
            get {
                return this.nonEsenteField;
            }
            set {
                this.nonEsenteField = value;
                this.RaisePropertyChanged("nonEsente");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string codDiagnosi {
            get {
                return this.codDiagnosiField;
            }
            set {
                this.codDiagnosiField = value;
                this.RaisePropertyChanged("codDiagnosi");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string descrizioneDiagnosi {
            get {
                return this.descrizioneDiagnosiField;
            }
            set {
                this.descrizioneDiagnosiField = value;
                this.RaisePropertyChanged("descrizioneDiagnosi");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string dataCompilazione {
            get {
                return this.dataCompilazioneField;
            }
            set {
                this.dataCompilazioneField = value;
                this.RaisePropertyChanged("dataCompilazione");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string tipoVisita {
            get {
                return this.tipoVisitaField;
            }
            set {
                this.tipoVisitaField = value;
                this.RaisePropertyChanged("tipoVisita");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string dispReg {
            get {
                return this.dispRegField;
            }
            set {
                this.dispRegField = value;
                this.RaisePropertyChanged("dispReg");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string provAssistito {
            get {
                return this.provAssistitoField;
            }
            set {
                this.provAssistitoField = value;
                this.RaisePropertyChanged("provAssistito");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string aslAssistito {
            get {
                return this.aslAssistitoField;
            }
            set {
                this.aslAssistitoField = value;
                this.RaisePropertyChanged("aslAssistito");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string indicazionePrescr {
            get {
                return this.indicazionePrescrField;
            }
            set {
                this.indicazionePrescrField = value;
                this.RaisePropertyChanged("indicazionePrescr");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string altro {
            get {
                return this.altroField;
            }
            set {
                this.altroField = value;
                this.RaisePropertyChanged("altro");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string classePriorita {
            get {
                return this.classePrioritaField;
            }
            set {
                this.classePrioritaField = value;
                this.RaisePropertyChanged("classePriorita");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=17)]
        public prestazioneDiff[] elencoDettagliPrescrizioniDiff {
            get {
                return this.elencoDettagliPrescrizioniDiffField;
            }
            set {
                this.elencoDettagliPrescrizioniDiffField = value;
                this.RaisePropertyChanged("elencoDettagliPrescrizioniDiff");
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class registraPrescrizioneResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string esitoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string esito {
            get {
                return this.esitoField;
            }
            set {
                this.esitoField = value;
                this.RaisePropertyChanged("esito");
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class esame : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string codDiagnosiField;
        
        private string codEsenzioneField;
        
        private string codPresidioField;
        
        private string codStrutturaField;
        
        private string descDiagnosiField;
        
        private string descPresidioField;
        
        private string examCodeField;
        
        private string examDateField;
        
        private string idDoctorField;
        
        private string notesField;
        
        private string patientFiscalCodeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string codDiagnosi {
            get {
                return this.codDiagnosiField;
            }
            set {
                this.codDiagnosiField = value;
                this.RaisePropertyChanged("codDiagnosi");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string codEsenzione {
            get {
                return this.codEsenzioneField;
            }
            set {
                this.codEsenzioneField = value;
                this.RaisePropertyChanged("codEsenzione");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string codPresidio {
            get {
                return this.codPresidioField;
            }
            set {
                this.codPresidioField = value;
                this.RaisePropertyChanged("codPresidio");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string codStruttura {
            get {
                return this.codStrutturaField;
            }
            set {
                this.codStrutturaField = value;
                this.RaisePropertyChanged("codStruttura");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string descDiagnosi {
            get {
                return this.descDiagnosiField;
            }
            set {
                this.descDiagnosiField = value;
                this.RaisePropertyChanged("descDiagnosi");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string descPresidio {
            get {
                return this.descPresidioField;
            }
            set {
                this.descPresidioField = value;
                this.RaisePropertyChanged("descPresidio");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string examCode {
            get {
                return this.examCodeField;
            }
            set {
                this.examCodeField = value;
                this.RaisePropertyChanged("examCode");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string examDate {
            get {
                return this.examDateField;
            }
            set {
                this.examDateField = value;
                this.RaisePropertyChanged("examDate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string idDoctor {
            get {
                return this.idDoctorField;
            }
            set {
                this.idDoctorField = value;
                this.RaisePropertyChanged("idDoctor");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string notes {
            get {
                return this.notesField;
            }
            set {
                this.notesField = value;
                this.RaisePropertyChanged("notes");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string patientFiscalCode {
            get {
                return this.patientFiscalCodeField;
            }
            set {
                this.patientFiscalCodeField = value;
                this.RaisePropertyChanged("patientFiscalCode");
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class reportErogatoMensileResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string fileCSVField;
        
        private anomalia[] elencoAnomalieField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string fileCSV {
            get {
                return this.fileCSVField;
            }
            set {
                this.fileCSVField = value;
                this.RaisePropertyChanged("fileCSV");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        public anomalia[] elencoAnomalie {
            get {
                return this.elencoAnomalieField;
            }
            set {
                this.elencoAnomalieField = value;
                this.RaisePropertyChanged("elencoAnomalie");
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class sospendiErogazioneRilasciaPrescrizioneResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string esitoField;
        
        private anomalia[] elencoAnomalieField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string esito {
            get {
                return this.esitoField;
            }
            set {
                this.esitoField = value;
                this.RaisePropertyChanged("esito");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        public anomalia[] elencoAnomalie {
            get {
                return this.elencoAnomalieField;
            }
            set {
                this.elencoAnomalieField = value;
                this.RaisePropertyChanged("elencoAnomalie");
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
