namespace PridaLix.ServiceConnector.AAGCServiceNew {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public partial class getPianoTerapeuticoDem2 : object, System.ComponentModel.INotifyPropertyChanged {
        
        private pianoTerapeuticoDemRequest pianoTerapeuticoVoField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public pianoTerapeuticoDemRequest pianoTerapeuticoVo {
            get {
                return this.pianoTerapeuticoVoField;
            }
            set {
                this.pianoTerapeuticoVoField = value;
                this.RaisePropertyChanged("pianoTerapeuticoVo");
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
    public partial class elencoRicevuta : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string numProtocolloField;
        
        private string dataInizioValiditaField;
        
        private string dataFineValiditaField;
        
        private string argomentoField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string numProtocollo {
            get {
                return this.numProtocolloField;
            }
            set {
                this.numProtocolloField = value;
                this.RaisePropertyChanged("numProtocollo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string dataInizioValidita {
            get {
                return this.dataInizioValiditaField;
            }
            set {
                this.dataInizioValiditaField = value;
                this.RaisePropertyChanged("dataInizioValidita");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string dataFineValidita {
            get {
                return this.dataFineValiditaField;
            }
            set {
                this.dataFineValiditaField = value;
                this.RaisePropertyChanged("dataFineValidita");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string argomento {
            get {
                return this.argomentoField;
            }
            set {
                this.argomentoField = value;
                this.RaisePropertyChanged("argomento");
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
    public partial class getElencoPianoTerapeuticoDemResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string protocolloTransazioneField;
        
        private string timestampField;
        
        private elencoRicevuta[] listaProtocolliPTField;
        
        private string codEsitoField;
        
        private elencoErrori[] elencoErroriField;
        
        private elencoComunicazioni[] elencoComunicazioniField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string protocolloTransazione {
            get {
                return this.protocolloTransazioneField;
            }
            set {
                this.protocolloTransazioneField = value;
                this.RaisePropertyChanged("protocolloTransazione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string timestamp {
            get {
                return this.timestampField;
            }
            set {
                this.timestampField = value;
                this.RaisePropertyChanged("timestamp");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("listaProtocolliPT", IsNullable=true, Order=2)]
        public elencoRicevuta[] listaProtocolliPT {
            get {
                return this.listaProtocolliPTField;
            }
            set {
                this.listaProtocolliPTField = value;
                this.RaisePropertyChanged("listaProtocolliPT");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string codEsito {
            get {
                return this.codEsitoField;
            }
            set {
                this.codEsitoField = value;
                this.RaisePropertyChanged("codEsito");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("elencoErrori", IsNullable=true, Order=4)]
        public elencoErrori[] elencoErrori {
            get {
                return this.elencoErroriField;
            }
            set {
                this.elencoErroriField = value;
                this.RaisePropertyChanged("elencoErrori");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("elencoComunicazioni", IsNullable=true, Order=5)]
        public elencoComunicazioni[] elencoComunicazioni {
            get {
                return this.elencoComunicazioniField;
            }
            set {
                this.elencoComunicazioniField = value;
                this.RaisePropertyChanged("elencoComunicazioni");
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
    public partial class getElencoPianoTerapeuticoDemRequest : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string pinCodeField;
        
        private string cfMedicoField;
        
        private string codRegioneField;
        
        private string codASLAoField;
        
        private string codStrutturaField;
        
        private string codSpecializzazioneField;
        
        private string cfAssistitoField;
        
        private string argomentoField;
        
        private string listaPianiField;
        
        private string dataInizioPeriodoField;
        
        private string dataFinePeriodoField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string pinCode {
            get {
                return this.pinCodeField;
            }
            set {
                this.pinCodeField = value;
                this.RaisePropertyChanged("pinCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string cfMedico {
            get {
                return this.cfMedicoField;
            }
            set {
                this.cfMedicoField = value;
                this.RaisePropertyChanged("cfMedico");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string codRegione {
            get {
                return this.codRegioneField;
            }
            set {
                this.codRegioneField = value;
                this.RaisePropertyChanged("codRegione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string codASLAo {
            get {
                return this.codASLAoField;
            }
            set {
                this.codASLAoField = value;
                this.RaisePropertyChanged("codASLAo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string codStruttura {
            get {
                return this.codStrutturaField;
            }
            set {
                this.codStrutturaField = value;
                this.RaisePropertyChanged("codStruttura");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string codSpecializzazione {
            get {
                return this.codSpecializzazioneField;
            }
            set {
                this.codSpecializzazioneField = value;
                this.RaisePropertyChanged("codSpecializzazione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string cfAssistito {
            get {
                return this.cfAssistitoField;
            }
            set {
                this.cfAssistitoField = value;
                this.RaisePropertyChanged("cfAssistito");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string argomento {
            get {
                return this.argomentoField;
            }
            set {
                this.argomentoField = value;
                this.RaisePropertyChanged("argomento");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string listaPiani {
            get {
                return this.listaPianiField;
            }
            set {
                this.listaPianiField = value;
                this.RaisePropertyChanged("listaPiani");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string dataInizioPeriodo {
            get {
                return this.dataInizioPeriodoField;
            }
            set {
                this.dataInizioPeriodoField = value;
                this.RaisePropertyChanged("dataInizioPeriodo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string dataFinePeriodo {
            get {
                return this.dataFinePeriodoField;
            }
            set {
                this.dataFinePeriodoField = value;
                this.RaisePropertyChanged("dataFinePeriodo");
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
    public partial class getVaccinazioniItem : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string idVaccinazioneField;
        
        private string codiceFiscaleVaccinatoreField;
        
        private string tipologiaErogatoreField;
        
        private string codiceFiscaleAssistitoField;
        
        private string condizioneRischioField;
        
        private string categoriaRischioField;
        
        private string codiceAICField;
        
        private string viaSomministrazioneField;
        
        private string numeroLottoField;
        
        private string scadenzaLottoField;
        
        private string modalitaPagamentoField;
        
        private string dataSomministrazioneField;
        
        private string sitoInoculazioneField;
        
        private string nomeFarmacoField;
        
        private string[] antigeniFarmacoField;
        
        private string oscuramentoFSEField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string idVaccinazione {
            get {
                return this.idVaccinazioneField;
            }
            set {
                this.idVaccinazioneField = value;
                this.RaisePropertyChanged("idVaccinazione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string codiceFiscaleVaccinatore {
            get {
                return this.codiceFiscaleVaccinatoreField;
            }
            set {
                this.codiceFiscaleVaccinatoreField = value;
                this.RaisePropertyChanged("codiceFiscaleVaccinatore");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string tipologiaErogatore {
            get {
                return this.tipologiaErogatoreField;
            }
            set {
                this.tipologiaErogatoreField = value;
                this.RaisePropertyChanged("tipologiaErogatore");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string codiceFiscaleAssistito {
            get {
                return this.codiceFiscaleAssistitoField;
            }
            set {
                this.codiceFiscaleAssistitoField = value;
                this.RaisePropertyChanged("codiceFiscaleAssistito");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string condizioneRischio {
            get {
                return this.condizioneRischioField;
            }
            set {
                this.condizioneRischioField = value;
                this.RaisePropertyChanged("condizioneRischio");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string categoriaRischio {
            get {
                return this.categoriaRischioField;
            }
            set {
                this.categoriaRischioField = value;
                this.RaisePropertyChanged("categoriaRischio");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string codiceAIC {
            get {
                return this.codiceAICField;
            }
            set {
                this.codiceAICField = value;
                this.RaisePropertyChanged("codiceAIC");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string viaSomministrazione {
            get {
                return this.viaSomministrazioneField;
            }
            set {
                this.viaSomministrazioneField = value;
                this.RaisePropertyChanged("viaSomministrazione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string numeroLotto {
            get {
                return this.numeroLottoField;
            }
            set {
                this.numeroLottoField = value;
                this.RaisePropertyChanged("numeroLotto");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string scadenzaLotto {
            get {
                return this.scadenzaLottoField;
            }
            set {
                this.scadenzaLottoField = value;
                this.RaisePropertyChanged("scadenzaLotto");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string modalitaPagamento {
            get {
                return this.modalitaPagamentoField;
            }
            set {
                this.modalitaPagamentoField = value;
                this.RaisePropertyChanged("modalitaPagamento");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string dataSomministrazione {
            get {
                return this.dataSomministrazioneField;
            }
            set {
                this.dataSomministrazioneField = value;
                this.RaisePropertyChanged("dataSomministrazione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string sitoInoculazione {
            get {
                return this.sitoInoculazioneField;
            }
            set {
                this.sitoInoculazioneField = value;
                this.RaisePropertyChanged("sitoInoculazione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string nomeFarmaco {
            get {
                return this.nomeFarmacoField;
            }
            set {
                this.nomeFarmacoField = value;
                this.RaisePropertyChanged("nomeFarmaco");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=14)]
        [System.Xml.Serialization.XmlArrayItemAttribute("antigene")]
        public string[] antigeniFarmaco {
            get {
                return this.antigeniFarmacoField;
            }
            set {
                this.antigeniFarmacoField = value;
                this.RaisePropertyChanged("antigeniFarmaco");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string oscuramentoFSE {
            get {
                return this.oscuramentoFSEField;
            }
            set {
                this.oscuramentoFSEField = value;
                this.RaisePropertyChanged("oscuramentoFSE");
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
    public partial class getVaccinazioniResponseItem : object, System.ComponentModel.INotifyPropertyChanged {
        
        private getVaccinazioniItem[] successoField;
        
        private Errore[] erroreField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=0)]
        [System.Xml.Serialization.XmlArrayItemAttribute("vaccinazione", IsNullable=false)]
        public getVaccinazioniItem[] successo {
            get {
                return this.successoField;
            }
            set {
                this.successoField = value;
                this.RaisePropertyChanged("successo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("errore", IsNullable=true, Order=1)]
        public Errore[] errore {
            get {
                return this.erroreField;
            }
            set {
                this.erroreField = value;
                this.RaisePropertyChanged("errore");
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
    public partial class Errore : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string codiceField;
        
        private string descrizioneField;
        
        private string idVaccinazioneField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string codice {
            get {
                return this.codiceField;
            }
            set {
                this.codiceField = value;
                this.RaisePropertyChanged("codice");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string descrizione {
            get {
                return this.descrizioneField;
            }
            set {
                this.descrizioneField = value;
                this.RaisePropertyChanged("descrizione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string idVaccinazione {
            get {
                return this.idVaccinazioneField;
            }
            set {
                this.idVaccinazioneField = value;
                this.RaisePropertyChanged("idVaccinazione");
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
    public partial class deleteVaccinazioneItem : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string esitoField;
        
        private string idVaccinazioneField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string idVaccinazione {
            get {
                return this.idVaccinazioneField;
            }
            set {
                this.idVaccinazioneField = value;
                this.RaisePropertyChanged("idVaccinazione");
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
    public partial class deleteVaccinazioneResItem : object, System.ComponentModel.INotifyPropertyChanged {
        
        private deleteVaccinazioneItem successoField;
        
        private Errore[] erroreField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public deleteVaccinazioneItem successo {
            get {
                return this.successoField;
            }
            set {
                this.successoField = value;
                this.RaisePropertyChanged("successo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("errore", IsNullable=true, Order=1)]
        public Errore[] errore {
            get {
                return this.erroreField;
            }
            set {
                this.erroreField = value;
                this.RaisePropertyChanged("errore");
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
    public partial class updateVaccinazioneItem : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string esitoField;
        
        private string idVaccinazioneField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string idVaccinazione {
            get {
                return this.idVaccinazioneField;
            }
            set {
                this.idVaccinazioneField = value;
                this.RaisePropertyChanged("idVaccinazione");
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
    public partial class updateVaccinazioneResItem : object, System.ComponentModel.INotifyPropertyChanged {
        
        private updateVaccinazioneItem successoField;
        
        private Errore[] erroreField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public updateVaccinazioneItem successo {
            get {
                return this.successoField;
            }
            set {
                this.successoField = value;
                this.RaisePropertyChanged("successo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("errore", IsNullable=true, Order=1)]
        public Errore[] errore {
            get {
                return this.erroreField;
            }
            set {
                this.erroreField = value;
                this.RaisePropertyChanged("errore");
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
    public partial class paiDomiciliareResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int idPAIField;
        
        private string dataAutorizzazioneField;
        
        private int idDocumentoFirmatoField;
        
        private int distrettoField;
        
        private string codiceFiscaleField;
        
        private string cognomeAssistitoField;
        
        private string nomeAssistitoField;
        
        private int tipologiaAssistenzaAutorizzataField;
        
        private string dataConcessioneAutorizzazioneField;
        
        private string dataInizioRiferimentoField;
        
        private string dataFineRiferimentoField;
        
        private string[] elencoMediciResponsabiliField;
        
        private bool interruzioneAnticipataField;
        
        private bool periodiSospensioneField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int idPAI {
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
        public int idDocumentoFirmato {
            get {
                return this.idDocumentoFirmatoField;
            }
            set {
                this.idDocumentoFirmatoField = value;
                this.RaisePropertyChanged("idDocumentoFirmato");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int distretto {
            get {
                return this.distrettoField;
            }
            set {
                this.distrettoField = value;
                this.RaisePropertyChanged("distretto");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string codiceFiscale {
            get {
                return this.codiceFiscaleField;
            }
            set {
                this.codiceFiscaleField = value;
                this.RaisePropertyChanged("codiceFiscale");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string cognomeAssistito {
            get {
                return this.cognomeAssistitoField;
            }
            set {
                this.cognomeAssistitoField = value;
                this.RaisePropertyChanged("cognomeAssistito");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string nomeAssistito {
            get {
                return this.nomeAssistitoField;
            }
            set {
                this.nomeAssistitoField = value;
                this.RaisePropertyChanged("nomeAssistito");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public int tipologiaAssistenzaAutorizzata {
            get {
                return this.tipologiaAssistenzaAutorizzataField;
            }
            set {
                this.tipologiaAssistenzaAutorizzataField = value;
                this.RaisePropertyChanged("tipologiaAssistenzaAutorizzata");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string dataConcessioneAutorizzazione {
            get {
                return this.dataConcessioneAutorizzazioneField;
            }
            set {
                this.dataConcessioneAutorizzazioneField = value;
                this.RaisePropertyChanged("dataConcessioneAutorizzazione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string dataInizioRiferimento {
            get {
                return this.dataInizioRiferimentoField;
            }
            set {
                this.dataInizioRiferimentoField = value;
                this.RaisePropertyChanged("dataInizioRiferimento");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string dataFineRiferimento {
            get {
                return this.dataFineRiferimentoField;
            }
            set {
                this.dataFineRiferimentoField = value;
                this.RaisePropertyChanged("dataFineRiferimento");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=11)]
        [System.Xml.Serialization.XmlArrayItemAttribute("medico", IsNullable=false)]
        public string[] elencoMediciResponsabili {
            get {
                return this.elencoMediciResponsabiliField;
            }
            set {
                this.elencoMediciResponsabiliField = value;
                this.RaisePropertyChanged("elencoMediciResponsabili");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public bool interruzioneAnticipata {
            get {
                return this.interruzioneAnticipataField;
            }
            set {
                this.interruzioneAnticipataField = value;
                this.RaisePropertyChanged("interruzioneAnticipata");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public bool periodiSospensione {
            get {
                return this.periodiSospensioneField;
            }
            set {
                this.periodiSospensioneField = value;
                this.RaisePropertyChanged("periodiSospensione");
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
    public partial class elencoPAIDomiciliareRequest : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string codiceNazionaleField;
        
        private string distrettoField;
        
        private string dataInizioRiferimentoField;
        
        private string dataFineRiferimentoField;
        
        private int tipologiaAssistenzaAutorizzataField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string codiceNazionale {
            get {
                return this.codiceNazionaleField;
            }
            set {
                this.codiceNazionaleField = value;
                this.RaisePropertyChanged("codiceNazionale");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string distretto {
            get {
                return this.distrettoField;
            }
            set {
                this.distrettoField = value;
                this.RaisePropertyChanged("distretto");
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
        public int tipologiaAssistenzaAutorizzata {
            get {
                return this.tipologiaAssistenzaAutorizzataField;
            }
            set {
                this.tipologiaAssistenzaAutorizzataField = value;
                this.RaisePropertyChanged("tipologiaAssistenzaAutorizzata");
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
