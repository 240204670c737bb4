namespace PridaLix.ServiceConnector.CVPServiceDemat {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class prescrizione : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string annotazioneField;
        
        private assistito assistitoField;
        
        private string codRicettaField;
        
        private string dataEmissioneField;
        
        private string dataScadenzaField;
        
        private datiFarm datiFarmField;
        
        private datiRico datiRicoField;
        
        private datiSpec datiSpecField;
        
        private string flagSuggeritaField;
        
        private string impPrescrizioneField;
        
        private string iUPField;
        
        private string naturaPrescrizioneField;
        
        private prescrittore prescrittoreField;
        
        private string statoPrescrizioneField;
        
        private string ticketPrescrizioneField;
        
        private string tipoPrescrizioneField;
        
        private string codRegioneField;
        
        private string codStrutturaField;
        
        private string testata1Field;
        
        private string testata2Field;
        
        private string tipoRicField;
        
        private string oscuramDatiField;
        
        private string ricettaInternaField;
        
        private string codEsenzioneField;
        
        private string nonEsenteField;
        
        private string redditoField;
        
        private string codDiagnosiField;
        
        private string descrizioneDiagnosiField;
        
        private string tipoVisitaField;
        
        private string dispRegField;
        
        private string indicazionePrescrField;
        
        private string altroField;
        
        private string classePrioritaField;
        
        private string chiusuraDiffField;
        
        private string chiusuraForzataField;
        
        private string prescrizioneFruitaField;
        
        private string tipoErogazioneSpecField;
        
        private string tipoErogazioneFarmField;
        
        private string quotaFissaField;
        
        private string franchigiaField;
        
        private string galDirChiamAltroField;
        
        private string dataSpedizioneField;
        
        private string dispRic1Field;
        
        private string dispRic2Field;

        private string dispRic3Field;
        
        private string codAutenticazioneMedicoField;
        
        private string codAutenticazioneErogatoreField;
        
        private string codEseNazField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string annotazione {
            get {
                return this.annotazioneField;
            }
            set {
                this.annotazioneField = value;
                this.RaisePropertyChanged("annotazione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public assistito assistito {
            get {
                return this.assistitoField;
            }
            set {
                this.assistitoField = value;
                this.RaisePropertyChanged("assistito");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string codRicetta {
            get {
                return this.codRicettaField;
            }
            set {
                this.codRicettaField = value;
                this.RaisePropertyChanged("codRicetta");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string dataEmissione {
            get {
                return this.dataEmissioneField;
            }
            set {
                this.dataEmissioneField = value;
                this.RaisePropertyChanged("dataEmissione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string dataScadenza {
            get {
                return this.dataScadenzaField;
            }
            set {
                this.dataScadenzaField = value;
                this.RaisePropertyChanged("dataScadenza");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public datiFarm datiFarm {
            get {
                return this.datiFarmField;
            }
            set {
                this.datiFarmField = value;
                this.RaisePropertyChanged("datiFarm");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public datiRico datiRico {
            get {
                return this.datiRicoField;
            }
            set {
                this.datiRicoField = value;
                this.RaisePropertyChanged("datiRico");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public datiSpec datiSpec {
            get {
                return this.datiSpecField;
            }
            set {
                this.datiSpecField = value;
                this.RaisePropertyChanged("datiSpec");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string flagSuggerita {
            get {
                return this.flagSuggeritaField;
            }
            set {
                this.flagSuggeritaField = value;
                this.RaisePropertyChanged("flagSuggerita");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string impPrescrizione {
            get {
                return this.impPrescrizioneField;
            }
            set {
                this.impPrescrizioneField = value;
                this.RaisePropertyChanged("impPrescrizione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string IUP {
            get {
                return this.iUPField;
            }
            set {
                this.iUPField = value;
                this.RaisePropertyChanged("IUP");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string naturaPrescrizione {
            get {
                return this.naturaPrescrizioneField;
            }
            set {
                this.naturaPrescrizioneField = value;
                this.RaisePropertyChanged("naturaPrescrizione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public prescrittore prescrittore {
            get {
                return this.prescrittoreField;
            }
            set {
                this.prescrittoreField = value;
                this.RaisePropertyChanged("prescrittore");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string statoPrescrizione {
            get {
                return this.statoPrescrizioneField;
            }
            set {
                this.statoPrescrizioneField = value;
                this.RaisePropertyChanged("statoPrescrizione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string ticketPrescrizione {
            get {
                return this.ticketPrescrizioneField;
            }
            set {
                this.ticketPrescrizioneField = value;
                this.RaisePropertyChanged("ticketPrescrizione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string tipoPrescrizione {
            get {
                return this.tipoPrescrizioneField;
            }
            set {
                this.tipoPrescrizioneField = value;
                this.RaisePropertyChanged("tipoPrescrizione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string codRegione {
            get {
                return this.codRegioneField;
            }
            set {
                this.codRegioneField = value;
                this.RaisePropertyChanged("codRegione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string codStruttura {
            get {
                return this.codStrutturaField;
            }
            set {
                this.codStrutturaField = value;
                this.RaisePropertyChanged("codStruttura");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string testata1 {
            get {
                return this.testata1Field;
            }
            set {
                this.testata1Field = value;
                this.RaisePropertyChanged("testata1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string testata2 {
            get {
                return this.testata2Field;
            }
            set {
                this.testata2Field = value;
                this.RaisePropertyChanged("testata2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string tipoRic {
            get {
                return this.tipoRicField;
            }
            set {
                this.tipoRicField = value;
                this.RaisePropertyChanged("tipoRic");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string oscuramDati {
            get {
                return this.oscuramDatiField;
            }
            set {
                this.oscuramDatiField = value;
                this.RaisePropertyChanged("oscuramDati");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string ricettaInterna {
            get {
                return this.ricettaInternaField;
            }
            set {
                this.ricettaInternaField = value;
                this.RaisePropertyChanged("ricettaInterna");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public string codEsenzione {
            get {
                return this.codEsenzioneField;
            }
            set {
                this.codEsenzioneField = value;
                this.RaisePropertyChanged("codEsenzione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public string nonEsente {
            get {
                return this.nonEsenteField;
            }
            set {
                this.nonEsenteField = value;
                this.RaisePropertyChanged("nonEsente");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string reddito {
            get {
                return this.redditoField;
            }
            set {
                this.redditoField = value;
                this.RaisePropertyChanged("reddito");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string codDiagnosi {
            get {
                return this.codDiagnosiField;
            }
            set {
                this.codDiagnosiField = value;
                this.RaisePropertyChanged("codDiagnosi");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string descrizioneDiagnosi {
            get {
                return this.descrizioneDiagnosiField;
            }
            set {
                this.descrizioneDiagnosiField = value;
                this.RaisePropertyChanged("descrizioneDiagnosi");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public string tipoVisita {
            get {
                return this.tipoVisitaField;
            }
            set {
                this.tipoVisitaField = value;
                this.RaisePropertyChanged("tipoVisita");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public string dispReg {
            get {
                return this.dispRegField;
            }
            set {
                this.dispRegField = value;
                this.RaisePropertyChanged("dispReg");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public string indicazionePrescr {
            get {
                return this.indicazionePrescrField;
            }
            set {
                this.indicazionePrescrField = value;
                this.RaisePropertyChanged("indicazionePrescr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public string altro {
            get {
                return this.altroField;
            }
            set {
                this.altroField = value;
                this.RaisePropertyChanged("altro");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string classePriorita {
            get {
                return this.classePrioritaField;
            }
            set {
                this.classePrioritaField = value;
                this.RaisePropertyChanged("classePriorita");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public string chiusuraDiff {
            get {
                return this.chiusuraDiffField;
            }
            set {
                this.chiusuraDiffField = value;
                this.RaisePropertyChanged("chiusuraDiff");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public string chiusuraForzata {
            get {
                return this.chiusuraForzataField;
            }
            set {
                this.chiusuraForzataField = value;
                this.RaisePropertyChanged("chiusuraForzata");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public string prescrizioneFruita {
            get {
                return this.prescrizioneFruitaField;
            }
            set {
                this.prescrizioneFruitaField = value;
                this.RaisePropertyChanged("prescrizioneFruita");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public string tipoErogazioneSpec {
            get {
                return this.tipoErogazioneSpecField;
            }
            set {
                this.tipoErogazioneSpecField = value;
                this.RaisePropertyChanged("tipoErogazioneSpec");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public string tipoErogazioneFarm {
            get {
                return this.tipoErogazioneFarmField;
            }
            set {
                this.tipoErogazioneFarmField = value;
                this.RaisePropertyChanged("tipoErogazioneFarm");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public string quotaFissa {
            get {
                return this.quotaFissaField;
            }
            set {
                this.quotaFissaField = value;
                this.RaisePropertyChanged("quotaFissa");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=39)]
        public string franchigia {
            get {
                return this.franchigiaField;
            }
            set {
                this.franchigiaField = value;
                this.RaisePropertyChanged("franchigia");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=40)]
        public string galDirChiamAltro {
            get {
                return this.galDirChiamAltroField;
            }
            set {
                this.galDirChiamAltroField = value;
                this.RaisePropertyChanged("galDirChiamAltro");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=41)]
        public string dataSpedizione {
            get {
                return this.dataSpedizioneField;
            }
            set {
                this.dataSpedizioneField = value;
                this.RaisePropertyChanged("dataSpedizione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=42)]
        public string dispRic1 {
            get {
                return this.dispRic1Field;
            }
            set {
                this.dispRic1Field = value;
                this.RaisePropertyChanged("dispRic1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=43)]
        public string dispRic2 {
            get {
                return this.dispRic2Field;
            }
            set {
                this.dispRic2Field = value;
                this.RaisePropertyChanged("dispRic2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=44)]
        public string dispRic3 {
            get {
                return this.dispRic3Field;
            }
            set {
                this.dispRic3Field = value;
                this.RaisePropertyChanged("dispRic3");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=45)]
        public string codAutenticazioneMedico {
            get {
                return this.codAutenticazioneMedicoField;
            }
            set {
                this.codAutenticazioneMedicoField = value;
                this.RaisePropertyChanged("codAutenticazioneMedico");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=46)]
        public string codAutenticazioneErogatore {
            get {
                return this.codAutenticazioneErogatoreField;
            }
            set {
                this.codAutenticazioneErogatoreField = value;
                this.RaisePropertyChanged("codAutenticazioneErogatore");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=47)]
        public string codEseNaz {
            get {
                return this.codEseNazField;
            }
            set {
                this.codEseNazField = value;
                this.RaisePropertyChanged("codEseNaz");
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
