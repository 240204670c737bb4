namespace PridaLix.ServiceConnector.CVPServiceDemat {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class assistito : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string codFiscaleField;
        
        private string codIdCittadinoField;
        
        private string codSanitarioField;
        
        private string codUslResidField;
        
        private string cognomeField;
        
        private string dataNascitaField;
        
        private string descComuneResidField;
        
        private string flagInAnagrafeField;
        
        private string indirizzoField;
        
        private string nomeField;
        
        private string sessoField;
        
        private string siglaUslResidField;
        
        private string numTessSasnField;
        
        private string socNavigazField;
        
        private string dataNascitaEsteroField;
        
        private string dataScadTesseraField;
        
        private string istituzCompetenteField;
        
        private string numIdentPersField;
        
        private string numIdentTessField;

        private string statoEsteroField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string codFiscale {
            get {
                return this.codFiscaleField;
            }
            set {
                this.codFiscaleField = value;
                this.RaisePropertyChanged("codFiscale");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string codIdCittadino {
            get {
                return this.codIdCittadinoField;
            }
            set {
                this.codIdCittadinoField = value;
                this.RaisePropertyChanged("codIdCittadino");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string codSanitario {
            get {
                return this.codSanitarioField;
            }
            set {
                this.codSanitarioField = value;
                this.RaisePropertyChanged("codSanitario");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string codUslResid {
            get {
                return this.codUslResidField;
            }
            set {
                this.codUslResidField = value;
                this.RaisePropertyChanged("codUslResid");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string cognome {
            get {
                return this.cognomeField;
            }
            set {
                this.cognomeField = value;
                this.RaisePropertyChanged("cognome");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string dataNascita {
            get {
                return this.dataNascitaField;
            }
            set {
                this.dataNascitaField = value;
                this.RaisePropertyChanged("dataNascita");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string descComuneResid {
            get {
                return this.descComuneResidField;
            }
            set {
                this.descComuneResidField = value;
                this.RaisePropertyChanged("descComuneResid");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string flagInAnagrafe {
            get {
                return this.flagInAnagrafeField;
            }
            set {
                this.flagInAnagrafeField = value;
                this.RaisePropertyChanged("flagInAnagrafe");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string indirizzo {
            get {
                return this.indirizzoField;
            }
            set {
                this.indirizzoField = value;
                this.RaisePropertyChanged("indirizzo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string nome {
            get {
                return this.nomeField;
            }
            set {
                this.nomeField = value;
                this.RaisePropertyChanged("nome");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string sesso {
            get {
                return this.sessoField;
            }
            set {
                this.sessoField = value;
                this.RaisePropertyChanged("sesso");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string siglaUslResid {
            get {
                return this.siglaUslResidField;
            }
            set {
                this.siglaUslResidField = value;
                this.RaisePropertyChanged("siglaUslResid");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string numTessSasn {
            get {
                return this.numTessSasnField;
            }
            set {
                this.numTessSasnField = value;
                this.RaisePropertyChanged("numTessSasn");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string socNavigaz {
            get {
                return this.socNavigazField;
            }
            set {
                this.socNavigazField = value;
                this.RaisePropertyChanged("socNavigaz");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string dataNascitaEstero {
            get {
                return this.dataNascitaEsteroField;
            }
            set {
                this.dataNascitaEsteroField = value;
                this.RaisePropertyChanged("dataNascitaEstero");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string dataScadTessera {
            get {
                return this.dataScadTesseraField;
            }
            set {
                this.dataScadTesseraField = value;
                this.RaisePropertyChanged("dataScadTessera");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string istituzCompetente {
            get {
                return this.istituzCompetenteField;
            }
            set {
                this.istituzCompetenteField = value;
                this.RaisePropertyChanged("istituzCompetente");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string numIdentPers {
            get {
                return this.numIdentPersField;
            }
            set {
                this.numIdentPersField = value;
                this.RaisePropertyChanged("numIdentPers");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string numIdentTess {
            get {
                return this.numIdentTessField;
            }
            set {
                this.numIdentTessField = value;
                this.RaisePropertyChanged("numIdentTess");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string statoEstero {
            get {
                return this.statoEsteroField;
            }
            set {
                this.statoEsteroField = value;
                this.RaisePropertyChanged("statoEstero");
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
