namespace PridaLix.ServiceConnector.AAGCServiceNew {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class assistibileResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string codiceIdentificativoField;
        
        private string nomeField;
        
        private string cognomeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string codiceIdentificativo {
            get {
                return this.codiceIdentificativoField;
            }
            set {
                this.codiceIdentificativoField = value;
                this.RaisePropertyChanged("codiceIdentificativo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string nome {
            get {
                return this.nomeField;
            }
            set {
                this.nomeField = value;
                this.RaisePropertyChanged("nome");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string cognome {
            get {
                return this.cognomeField;
            }
            set {
                this.cognomeField = value;
                this.RaisePropertyChanged("cognome");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class propostaAccessoResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string dataPropostaField;
        
        private string idPropostaField;
        
        private assistibileResponse assistibileField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string dataProposta {
            get {
                return this.dataPropostaField;
            }
            set {
                this.dataPropostaField = value;
                this.RaisePropertyChanged("dataProposta");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string idProposta {
            get {
                return this.idPropostaField;
            }
            set {
                this.idPropostaField = value;
                this.RaisePropertyChanged("idProposta");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public assistibileResponse assistibile {
            get {
                return this.assistibileField;
            }
            set {
                this.assistibileField = value;
                this.RaisePropertyChanged("assistibile");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class pianoAssistenzialeDomiciliareResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string idPAIField;
        
        private string dataAutorizzazioneField;
        
        private string idDocumentoFirmatoField;
        
        private string dataInizioField;
        
        private string dataFineField;
        
        private string descNoteField;
        
        private string codProvenienzaField;
        
        private string numTelefonoCaseManagerField;
        
        private string descCaseManagerField;
        
        private string descCPSField;
        
        private string numTelefonoCPSField;
        
        private propostaAccessoResponse propostaAccessoField;
        
        private int tipologiaAssistenzaAutorizzataField;
        
        private responsabileResponse[] elencoResponsabiliPAIField;
        
        private interventoPAIResponse[] elencoInterventoPAIField;
        
        private periodoSospensioneResponse[] elencoSospensioniPAIField;
        
        private interruzioneAnticipataResponse interruzioneAnticipataField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string idPAI {
            get {
                return this.idPAIField;
            }
            set {
                this.idPAIField = value;
                this.RaisePropertyChanged("idPAI");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string dataAutorizzazione {
            get {
                return this.dataAutorizzazioneField;
            }
            set {
                this.dataAutorizzazioneField = value;
                this.RaisePropertyChanged("dataAutorizzazione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string idDocumentoFirmato {
            get {
                return this.idDocumentoFirmatoField;
            }
            set {
                this.idDocumentoFirmatoField = value;
                this.RaisePropertyChanged("idDocumentoFirmato");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string dataInizio {
            get {
                return this.dataInizioField;
            }
            set {
                this.dataInizioField = value;
                this.RaisePropertyChanged("dataInizio");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string dataFine {
            get {
                return this.dataFineField;
            }
            set {
                this.dataFineField = value;
                this.RaisePropertyChanged("dataFine");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string descNote {
            get {
                return this.descNoteField;
            }
            set {
                this.descNoteField = value;
                this.RaisePropertyChanged("descNote");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string codProvenienza {
            get {
                return this.codProvenienzaField;
            }
            set {
                this.codProvenienzaField = value;
                this.RaisePropertyChanged("codProvenienza");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string numTelefonoCaseManager {
            get {
                return this.numTelefonoCaseManagerField;
            }
            set {
                this.numTelefonoCaseManagerField = value;
                this.RaisePropertyChanged("numTelefonoCaseManager");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string descCaseManager {
            get {
                return this.descCaseManagerField;
            }
            set {
                this.descCaseManagerField = value;
                this.RaisePropertyChanged("descCaseManager");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string descCPS {
            get {
                return this.descCPSField;
            }
            set {
                this.descCPSField = value;
                this.RaisePropertyChanged("descCPS");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string numTelefonoCPS {
            get {
                return this.numTelefonoCPSField;
            }
            set {
                this.numTelefonoCPSField = value;
                this.RaisePropertyChanged("numTelefonoCPS");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public propostaAccessoResponse propostaAccesso {
            get {
                return this.propostaAccessoField;
            }
            set {
                this.propostaAccessoField = value;
                this.RaisePropertyChanged("propostaAccesso");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public int tipologiaAssistenzaAutorizzata {
            get {
                return this.tipologiaAssistenzaAutorizzataField;
            }
            set {
                this.tipologiaAssistenzaAutorizzataField = value;
                this.RaisePropertyChanged("tipologiaAssistenzaAutorizzata");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=13)]
        [System.Xml.Serialization.XmlArrayItemAttribute("responsabilePAI", IsNullable=false)]
        public responsabileResponse[] elencoResponsabiliPAI {
            get {
                return this.elencoResponsabiliPAIField;
            }
            set {
                this.elencoResponsabiliPAIField = value;
                this.RaisePropertyChanged("elencoResponsabiliPAI");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=14)]
        [System.Xml.Serialization.XmlArrayItemAttribute("interventoPAI", IsNullable=false)]
        public interventoPAIResponse[] elencoInterventoPAI {
            get {
                return this.elencoInterventoPAIField;
            }
            set {
                this.elencoInterventoPAIField = value;
                this.RaisePropertyChanged("elencoInterventoPAI");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=15)]
        [System.Xml.Serialization.XmlArrayItemAttribute("sospensioniPAI", IsNullable=false)]
        public periodoSospensioneResponse[] elencoSospensioniPAI {
            get {
                return this.elencoSospensioniPAIField;
            }
            set {
                this.elencoSospensioniPAIField = value;
                this.RaisePropertyChanged("elencoSospensioniPAI");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public interruzioneAnticipataResponse interruzioneAnticipata {
            get {
                return this.interruzioneAnticipataField;
            }
            set {
                this.interruzioneAnticipataField = value;
                this.RaisePropertyChanged("interruzioneAnticipata");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class pianoAssistenzialeResidenzialeRequest : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string idPAIField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string idPAI {
            get {
                return this.idPAIField;
            }
            set {
                this.idPAIField = value;
                this.RaisePropertyChanged("idPAI");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class medicoResponsabileResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string codiceRegionaleField;
        
        private string nomeField;
        
        private string cognomeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string codiceRegionale {
            get {
                return this.codiceRegionaleField;
            }
            set {
                this.codiceRegionaleField = value;
                this.RaisePropertyChanged("codiceRegionale");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string nome {
            get {
                return this.nomeField;
            }
            set {
                this.nomeField = value;
                this.RaisePropertyChanged("nome");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string cognome {
            get {
                return this.cognomeField;
            }
            set {
                this.cognomeField = value;
                this.RaisePropertyChanged("cognome");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class paiResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string idPAIField;
        
        private string codiceStrutturaField;
        
        private string descrizioneStrutturaField;
        
        private string dataInizioRiferimentoField;
        
        private string dataFineRiferimentoField;
        
        private string codiceFiscaleField;
        
        private string cognomeAssistitoField;
        
        private string nomeAssistitoField;
        
        private string dataNascitaField;
        
        private string dataAutorizzazioneField;
        
        private string distrettoField;
        
        private string codiceNazionaleField;
        
        private medicoResponsabileResponse[] elencoMediciResponsabiliField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string idPAI {
            get {
                return this.idPAIField;
            }
            set {
                this.idPAIField = value;
                this.RaisePropertyChanged("idPAI");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string codiceStruttura {
            get {
                return this.codiceStrutturaField;
            }
            set {
                this.codiceStrutturaField = value;
                this.RaisePropertyChanged("codiceStruttura");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string descrizioneStruttura {
            get {
                return this.descrizioneStrutturaField;
            }
            set {
                this.descrizioneStrutturaField = value;
                this.RaisePropertyChanged("descrizioneStruttura");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string dataInizioRiferimento {
            get {
                return this.dataInizioRiferimentoField;
            }
            set {
                this.dataInizioRiferimentoField = value;
                this.RaisePropertyChanged("dataInizioRiferimento");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string dataFineRiferimento {
            get {
                return this.dataFineRiferimentoField;
            }
            set {
                this.dataFineRiferimentoField = value;
                this.RaisePropertyChanged("dataFineRiferimento");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string codiceFiscale {
            get {
                return this.codiceFiscaleField;
            }
            set {
                this.codiceFiscaleField = value;
                this.RaisePropertyChanged("codiceFiscale");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string cognomeAssistito {
            get {
                return this.cognomeAssistitoField;
            }
            set {
                this.cognomeAssistitoField = value;
                this.RaisePropertyChanged("cognomeAssistito");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string nomeAssistito {
            get {
                return this.nomeAssistitoField;
            }
            set {
                this.nomeAssistitoField = value;
                this.RaisePropertyChanged("nomeAssistito");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string dataNascita {
            get {
                return this.dataNascitaField;
            }
            set {
                this.dataNascitaField = value;
                this.RaisePropertyChanged("dataNascita");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string dataAutorizzazione {
            get {
                return this.dataAutorizzazioneField;
            }
            set {
                this.dataAutorizzazioneField = value;
                this.RaisePropertyChanged("dataAutorizzazione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string distretto {
            get {
                return this.distrettoField;
            }
            set {
                this.distrettoField = value;
                this.RaisePropertyChanged("distretto");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string codiceNazionale {
            get {
                return this.codiceNazionaleField;
            }
            set {
                this.codiceNazionaleField = value;
                this.RaisePropertyChanged("codiceNazionale");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=12)]
        [System.Xml.Serialization.XmlArrayItemAttribute("medico", IsNullable=false)]
        public medicoResponsabileResponse[] elencoMediciResponsabili {
            get {
                return this.elencoMediciResponsabiliField;
            }
            set {
                this.elencoMediciResponsabiliField = value;
                this.RaisePropertyChanged("elencoMediciResponsabili");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class elencoPAIResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private paiResponse[] elencoPAIField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("pianoAssistenzialeIndividualizzato", IsNullable=false)]
        public paiResponse[] elencoPAI {
            get {
                return this.elencoPAIField;
            }
            set {
                this.elencoPAIField = value;
                this.RaisePropertyChanged("elencoPAI");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class elencoPAIRequest : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int distrettoField;
        
        private string codiceFiscaleField;
        
        private string dataInizioRiferimentoField;
        
        private string dataFineRiferimentoField;
        
        private string codiceStrutturaField;
        
        private string codiceNazionaleField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int distretto {
            get {
                return this.distrettoField;
            }
            set {
                this.distrettoField = value;
                this.RaisePropertyChanged("distretto");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string codiceFiscale {
            get {
                return this.codiceFiscaleField;
            }
            set {
                this.codiceFiscaleField = value;
                this.RaisePropertyChanged("codiceFiscale");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string dataInizioRiferimento {
            get {
                return this.dataInizioRiferimentoField;
            }
            set {
                this.dataInizioRiferimentoField = value;
                this.RaisePropertyChanged("dataInizioRiferimento");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string dataFineRiferimento {
            get {
                return this.dataFineRiferimentoField;
            }
            set {
                this.dataFineRiferimentoField = value;
                this.RaisePropertyChanged("dataFineRiferimento");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string codiceStruttura {
            get {
                return this.codiceStrutturaField;
            }
            set {
                this.codiceStrutturaField = value;
                this.RaisePropertyChanged("codiceStruttura");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string codiceNazionale {
            get {
                return this.codiceNazionaleField;
            }
            set {
                this.codiceNazionaleField = value;
                this.RaisePropertyChanged("codiceNazionale");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class datiSceltaMedico : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string codMotivoFineSceltaField;
        
        private string codMotivoInizioSceltaField;
        
        private string codiceMedicoField;
        
        private string cognomeMedicoField;
        
        private string dataFineSceltaField;
        
        private string dataInizioSceltaField;
        
        private string descrizioneMotivoFineSceltaField;
        
        private string descrizioneMotivoInizioSceltaField;
        
        private string nomeMedicoField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string codMotivoFineScelta {
            get {
                return this.codMotivoFineSceltaField;
            }
            set {
                this.codMotivoFineSceltaField = value;
                this.RaisePropertyChanged("codMotivoFineScelta");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string codMotivoInizioScelta {
            get {
                return this.codMotivoInizioSceltaField;
            }
            set {
                this.codMotivoInizioSceltaField = value;
                this.RaisePropertyChanged("codMotivoInizioScelta");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string codiceMedico {
            get {
                return this.codiceMedicoField;
            }
            set {
                this.codiceMedicoField = value;
                this.RaisePropertyChanged("codiceMedico");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string cognomeMedico {
            get {
                return this.cognomeMedicoField;
            }
            set {
                this.cognomeMedicoField = value;
                this.RaisePropertyChanged("cognomeMedico");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string dataFineScelta {
            get {
                return this.dataFineSceltaField;
            }
            set {
                this.dataFineSceltaField = value;
                this.RaisePropertyChanged("dataFineScelta");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string dataInizioScelta {
            get {
                return this.dataInizioSceltaField;
            }
            set {
                this.dataInizioSceltaField = value;
                this.RaisePropertyChanged("dataInizioScelta");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string descrizioneMotivoFineScelta {
            get {
                return this.descrizioneMotivoFineSceltaField;
            }
            set {
                this.descrizioneMotivoFineSceltaField = value;
                this.RaisePropertyChanged("descrizioneMotivoFineScelta");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string descrizioneMotivoInizioScelta {
            get {
                return this.descrizioneMotivoInizioSceltaField;
            }
            set {
                this.descrizioneMotivoInizioSceltaField = value;
                this.RaisePropertyChanged("descrizioneMotivoInizioScelta");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string nomeMedico {
            get {
                return this.nomeMedicoField;
            }
            set {
                this.nomeMedicoField = value;
                this.RaisePropertyChanged("nomeMedico");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class datiIscrizioneUSL : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string codMotivoFineIscrizioneField;
        
        private string codMotivoIscrizioneField;
        
        private string codNazionaleUSLField;
        
        private string dataFineIscrizioneField;
        
        private string dataInizioIscrizioneField;
        
        private string denominazioneUSLField;
        
        private string descMotivoFineIscrizioneField;
        
        private string descMotivoIscrizioneField;
        
        private string flagIscrizioneTemporaneaField;
        
        private string siglaUSLField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string codMotivoFineIscrizione {
            get {
                return this.codMotivoFineIscrizioneField;
            }
            set {
                this.codMotivoFineIscrizioneField = value;
                this.RaisePropertyChanged("codMotivoFineIscrizione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string codMotivoIscrizione {
            get {
                return this.codMotivoIscrizioneField;
            }
            set {
                this.codMotivoIscrizioneField = value;
                this.RaisePropertyChanged("codMotivoIscrizione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string codNazionaleUSL {
            get {
                return this.codNazionaleUSLField;
            }
            set {
                this.codNazionaleUSLField = value;
                this.RaisePropertyChanged("codNazionaleUSL");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string dataFineIscrizione {
            get {
                return this.dataFineIscrizioneField;
            }
            set {
                this.dataFineIscrizioneField = value;
                this.RaisePropertyChanged("dataFineIscrizione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string dataInizioIscrizione {
            get {
                return this.dataInizioIscrizioneField;
            }
            set {
                this.dataInizioIscrizioneField = value;
                this.RaisePropertyChanged("dataInizioIscrizione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string denominazioneUSL {
            get {
                return this.denominazioneUSLField;
            }
            set {
                this.denominazioneUSLField = value;
                this.RaisePropertyChanged("denominazioneUSL");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string descMotivoFineIscrizione {
            get {
                return this.descMotivoFineIscrizioneField;
            }
            set {
                this.descMotivoFineIscrizioneField = value;
                this.RaisePropertyChanged("descMotivoFineIscrizione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string descMotivoIscrizione {
            get {
                return this.descMotivoIscrizioneField;
            }
            set {
                this.descMotivoIscrizioneField = value;
                this.RaisePropertyChanged("descMotivoIscrizione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string flagIscrizioneTemporanea {
            get {
                return this.flagIscrizioneTemporaneaField;
            }
            set {
                this.flagIscrizioneTemporaneaField = value;
                this.RaisePropertyChanged("flagIscrizioneTemporanea");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string siglaUSL {
            get {
                return this.siglaUSLField;
            }
            set {
                this.siglaUSLField = value;
                this.RaisePropertyChanged("siglaUSL");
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
