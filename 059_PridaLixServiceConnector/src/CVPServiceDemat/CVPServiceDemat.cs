namespace PridaLix.ServiceConnector.CVPServiceDemat {
    
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class farmaco : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string codATCField;
        
        private string codiceField;
        
        private string codNotaCUFField;
        
        private string descATCField;
        
        private string descrizioneField;
        
        private string fasciaField;
        
        private string flagFarmacoSostituibileField;
        
        private string impPrestazioneField;
        
        private string notaField;
        
        private string quantitaField;
        
        private string statoPrescField;
        
        private string codGruppoEquivalField;
        
        private string descrGruppoEquivalField;
        
        private string motivazNoteField;
        
        private string codMotivazioneField;
        
        private string notaProdField;
        
        private string prescrizione1Field;
        
        private string prescrizione2Field;
        
        private string codProdPrestErogField;
        
        private string descrProdPrestErogField;
        
        private string flagErogField;
        
        private string motivazSostProdField;
        
        private string targaField;
        
        private string dichTargaDoppiaField;
        
        private string tipoErogazioneFarmField;
        
        private string prezzoField;
        
        private string ticketConfezioneField;
        
        private string diffGenericoField;
        
        private string quantitaErogataField;
        
        private string dataIniErogField;
        
        private string dataFineErogField;
        
        private string onereProdField;
        
        private string scontoSSNField;
        
        private string extraScontoIndustriaField;
        
        private string extraScontoPaybackField;
        
        private string extraScontoDL31052010Field;
        
        private string dispFust1Field;
        
        private string dispFust2Field;
        
        private string dispFust3Field;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string codATC {
            get {
                return this.codATCField;
            }
            set {
                this.codATCField = value;
                this.RaisePropertyChanged("codATC");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string codice {
            get {
                return this.codiceField;
            }
            set {
                this.codiceField = value;
                this.RaisePropertyChanged("codice");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string codNotaCUF {
            get {
                return this.codNotaCUFField;
            }
            set {
                this.codNotaCUFField = value;
                this.RaisePropertyChanged("codNotaCUF");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string descATC {
            get {
                return this.descATCField;
            }
            set {
                this.descATCField = value;
                this.RaisePropertyChanged("descATC");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string descrizione {
            get {
                return this.descrizioneField;
            }
            set {
                this.descrizioneField = value;
                this.RaisePropertyChanged("descrizione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string fascia {
            get {
                return this.fasciaField;
            }
            set {
                this.fasciaField = value;
                this.RaisePropertyChanged("fascia");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string flagFarmacoSostituibile {
            get {
                return this.flagFarmacoSostituibileField;
            }
            set {
                this.flagFarmacoSostituibileField = value;
                this.RaisePropertyChanged("flagFarmacoSostituibile");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string impPrestazione {
            get {
                return this.impPrestazioneField;
            }
            set {
                this.impPrestazioneField = value;
                this.RaisePropertyChanged("impPrestazione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string nota {
            get {
                return this.notaField;
            }
            set {
                this.notaField = value;
                this.RaisePropertyChanged("nota");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string quantita {
            get {
                return this.quantitaField;
            }
            set {
                this.quantitaField = value;
                this.RaisePropertyChanged("quantita");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string statoPresc {
            get {
                return this.statoPrescField;
            }
            set {
                this.statoPrescField = value;
                this.RaisePropertyChanged("statoPresc");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string codGruppoEquival {
            get {
                return this.codGruppoEquivalField;
            }
            set {
                this.codGruppoEquivalField = value;
                this.RaisePropertyChanged("codGruppoEquival");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string descrGruppoEquival {
            get {
                return this.descrGruppoEquivalField;
            }
            set {
                this.descrGruppoEquivalField = value;
                this.RaisePropertyChanged("descrGruppoEquival");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string motivazNote {
            get {
                return this.motivazNoteField;
            }
            set {
                this.motivazNoteField = value;
                this.RaisePropertyChanged("motivazNote");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string codMotivazione {
            get {
                return this.codMotivazioneField;
            }
            set {
                this.codMotivazioneField = value;
                this.RaisePropertyChanged("codMotivazione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string notaProd {
            get {
                return this.notaProdField;
            }
            set {
                this.notaProdField = value;
                this.RaisePropertyChanged("notaProd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string prescrizione1 {
            get {
                return this.prescrizione1Field;
            }
            set {
                this.prescrizione1Field = value;
                this.RaisePropertyChanged("prescrizione1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string prescrizione2 {
            get {
                return this.prescrizione2Field;
            }
            set {
                this.prescrizione2Field = value;
                this.RaisePropertyChanged("prescrizione2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string codProdPrestErog {
            get {
                return this.codProdPrestErogField;
            }
            set {
                this.codProdPrestErogField = value;
                this.RaisePropertyChanged("codProdPrestErog");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string descrProdPrestErog {
            get {
                return this.descrProdPrestErogField;
            }
            set {
                this.descrProdPrestErogField = value;
                this.RaisePropertyChanged("descrProdPrestErog");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string flagErog {
            get {
                return this.flagErogField;
            }
            set {
                this.flagErogField = value;
                this.RaisePropertyChanged("flagErog");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string motivazSostProd {
            get {
                return this.motivazSostProdField;
            }
            set {
                this.motivazSostProdField = value;
                this.RaisePropertyChanged("motivazSostProd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string targa {
            get {
                return this.targaField;
            }
            set {
                this.targaField = value;
                this.RaisePropertyChanged("targa");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public string dichTargaDoppia {
            get {
                return this.dichTargaDoppiaField;
            }
            set {
                this.dichTargaDoppiaField = value;
                this.RaisePropertyChanged("dichTargaDoppia");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public string tipoErogazioneFarm {
            get {
                return this.tipoErogazioneFarmField;
            }
            set {
                this.tipoErogazioneFarmField = value;
                this.RaisePropertyChanged("tipoErogazioneFarm");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string prezzo {
            get {
                return this.prezzoField;
            }
            set {
                this.prezzoField = value;
                this.RaisePropertyChanged("prezzo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string ticketConfezione {
            get {
                return this.ticketConfezioneField;
            }
            set {
                this.ticketConfezioneField = value;
                this.RaisePropertyChanged("ticketConfezione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string diffGenerico {
            get {
                return this.diffGenericoField;
            }
            set {
                this.diffGenericoField = value;
                this.RaisePropertyChanged("diffGenerico");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public string quantitaErogata {
            get {
                return this.quantitaErogataField;
            }
            set {
                this.quantitaErogataField = value;
                this.RaisePropertyChanged("quantitaErogata");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public string dataIniErog {
            get {
                return this.dataIniErogField;
            }
            set {
                this.dataIniErogField = value;
                this.RaisePropertyChanged("dataIniErog");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public string dataFineErog {
            get {
                return this.dataFineErogField;
            }
            set {
                this.dataFineErogField = value;
                this.RaisePropertyChanged("dataFineErog");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public string onereProd {
            get {
                return this.onereProdField;
            }
            set {
                this.onereProdField = value;
                this.RaisePropertyChanged("onereProd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string scontoSSN {
            get {
                return this.scontoSSNField;
            }
            set {
                this.scontoSSNField = value;
                this.RaisePropertyChanged("scontoSSN");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public string extraScontoIndustria {
            get {
                return this.extraScontoIndustriaField;
            }
            set {
                this.extraScontoIndustriaField = value;
                this.RaisePropertyChanged("extraScontoIndustria");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public string extraScontoPayback {
            get {
                return this.extraScontoPaybackField;
            }
            set {
                this.extraScontoPaybackField = value;
                this.RaisePropertyChanged("extraScontoPayback");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public string extraScontoDL31052010 {
            get {
                return this.extraScontoDL31052010Field;
            }
            set {
                this.extraScontoDL31052010Field = value;
                this.RaisePropertyChanged("extraScontoDL31052010");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public string dispFust1 {
            get {
                return this.dispFust1Field;
            }
            set {
                this.dispFust1Field = value;
                this.RaisePropertyChanged("dispFust1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public string dispFust2 {
            get {
                return this.dispFust2Field;
            }
            set {
                this.dispFust2Field = value;
                this.RaisePropertyChanged("dispFust2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public string dispFust3 {
            get {
                return this.dispFust3Field;
            }
            set {
                this.dispFust3Field = value;
                this.RaisePropertyChanged("dispFust3");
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class datiRico : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string quesitoDiagnosticoField;
        
        private string relazioneRicoveroField;
        
        private string richiestaRicoveroField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string quesitoDiagnostico {
            get {
                return this.quesitoDiagnosticoField;
            }
            set {
                this.quesitoDiagnosticoField = value;
                this.RaisePropertyChanged("quesitoDiagnostico");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string relazioneRicovero {
            get {
                return this.relazioneRicoveroField;
            }
            set {
                this.relazioneRicoveroField = value;
                this.RaisePropertyChanged("relazioneRicovero");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string richiestaRicovero {
            get {
                return this.richiestaRicoveroField;
            }
            set {
                this.richiestaRicoveroField = value;
                this.RaisePropertyChanged("richiestaRicovero");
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class datiSpec : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string codBrancaField;
        
        private string codEsenzioneField;
        
        private string codPrioritaPrestazioneField;
        
        private string descBrancaField;
        
        private string descEsenzioneField;
        
        private string flagCiclicaField;
        
        private prestazione[] prestazioniField;
        
        private string quesitoDiagnosticoField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string codBranca {
            get {
                return this.codBrancaField;
            }
            set {
                this.codBrancaField = value;
                this.RaisePropertyChanged("codBranca");
            }
        }
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string codPrioritaPrestazione {
            get {
                return this.codPrioritaPrestazioneField;
            }
            set {
                this.codPrioritaPrestazioneField = value;
                this.RaisePropertyChanged("codPrioritaPrestazione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string descBranca {
            get {
                return this.descBrancaField;
            }
            set {
                this.descBrancaField = value;
                this.RaisePropertyChanged("descBranca");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string descEsenzione {
            get {
                return this.descEsenzioneField;
            }
            set {
                this.descEsenzioneField = value;
                this.RaisePropertyChanged("descEsenzione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string flagCiclica {
            get {
                return this.flagCiclicaField;
            }
            set {
                this.flagCiclicaField = value;
                this.RaisePropertyChanged("flagCiclica");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=6)]
        [System.Xml.Serialization.XmlArrayItemAttribute("prestazionePrescritta")]
        public prestazione[] prestazioni {
            get {
                return this.prestazioniField;
            }
            set {
                this.prestazioniField = value;
                this.RaisePropertyChanged("prestazioni");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string quesitoDiagnostico {
            get {
                return this.quesitoDiagnosticoField;
            }
            set {
                this.quesitoDiagnosticoField = value;
                this.RaisePropertyChanged("quesitoDiagnostico");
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class prestazione : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string codiceField;
        
        private string descrizioneField;
        
        private string impPrestazioneField;
        
        private string notaField;
        
        private string quantitaField;
        
        private string statoPrescField;
        
        private string testoLiberoField;
        
        private string descrTestoLiberoNoteField;
        
        private string codProdPrestErogField;
        
        private string descrProdPrestErogField;
        
        private string flagErogField;
        
        private string codBrancaField;
        
        private string prezzoField;
        
        private string quantitaErogataField;
        
        private string dataIniErogField;
        
        private string dataFineErogField;
        
        private string prezzoRimborsoField;
        
        private string codPresidioField;
        
        private string codRepartoField;
        
        private string prescrizione1Field;
        
        private string prescrizione2Field;
        
        private string dispFust1Field;
        
        private string dispFust2Field;
        
        private string dispFust3Field;
        
        private string codCatalogoPrescrField;
        
        private string tipoAccessoField;

        private string codNomenclNazField;
        
        private string codCatalogoErogField;
        
        private string garanziaTempiMaxField;
        
        private string dataPrenotazioneField;
        
        private string numSeduteField;
        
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
        public string impPrestazione {
            get {
                return this.impPrestazioneField;
            }
            set {
                this.impPrestazioneField = value;
                this.RaisePropertyChanged("impPrestazione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string nota {
            get {
                return this.notaField;
            }
            set {
                this.notaField = value;
                this.RaisePropertyChanged("nota");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string quantita {
            get {
                return this.quantitaField;
            }
            set {
                this.quantitaField = value;
                this.RaisePropertyChanged("quantita");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string statoPresc {
            get {
                return this.statoPrescField;
            }
            set {
                this.statoPrescField = value;
                this.RaisePropertyChanged("statoPresc");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string testoLibero {
            get {
                return this.testoLiberoField;
            }
            set {
                this.testoLiberoField = value;
                this.RaisePropertyChanged("testoLibero");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string descrTestoLiberoNote {
            get {
                return this.descrTestoLiberoNoteField;
            }
            set {
                this.descrTestoLiberoNoteField = value;
                this.RaisePropertyChanged("descrTestoLiberoNote");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string codProdPrestErog {
            get {
                return this.codProdPrestErogField;
            }
            set {
                this.codProdPrestErogField = value;
                this.RaisePropertyChanged("codProdPrestErog");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string descrProdPrestErog {
            get {
                return this.descrProdPrestErogField;
            }
            set {
                this.descrProdPrestErogField = value;
                this.RaisePropertyChanged("descrProdPrestErog");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string flagErog {
            get {
                return this.flagErogField;
            }
            set {
                this.flagErogField = value;
                this.RaisePropertyChanged("flagErog");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string codBranca {
            get {
                return this.codBrancaField;
            }
            set {
                this.codBrancaField = value;
                this.RaisePropertyChanged("codBranca");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string prezzo {
            get {
                return this.prezzoField;
            }
            set {
                this.prezzoField = value;
                this.RaisePropertyChanged("prezzo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string quantitaErogata {
            get {
                return this.quantitaErogataField;
            }
            set {
                this.quantitaErogataField = value;
                this.RaisePropertyChanged("quantitaErogata");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string dataIniErog {
            get {
                return this.dataIniErogField;
            }
            set {
                this.dataIniErogField = value;
                this.RaisePropertyChanged("dataIniErog");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string dataFineErog {
            get {
                return this.dataFineErogField;
            }
            set {
                this.dataFineErogField = value;
                this.RaisePropertyChanged("dataFineErog");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string prezzoRimborso {
            get {
                return this.prezzoRimborsoField;
            }
            set {
                this.prezzoRimborsoField = value;
                this.RaisePropertyChanged("prezzoRimborso");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public string codPresidio {
            get {
                return this.codPresidioField;
            }
            set {
                this.codPresidioField = value;
                this.RaisePropertyChanged("codPresidio");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string codReparto {
            get {
                return this.codRepartoField;
            }
            set {
                this.codRepartoField = value;
                this.RaisePropertyChanged("codReparto");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public string prescrizione1 {
            get {
                return this.prescrizione1Field;
            }
            set {
                this.prescrizione1Field = value;
                this.RaisePropertyChanged("prescrizione1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string prescrizione2 {
            get {
                return this.prescrizione2Field;
            }
            set {
                this.prescrizione2Field = value;
                this.RaisePropertyChanged("prescrizione2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string dispFust1 {
            get {
                return this.dispFust1Field;
            }
            set {
                this.dispFust1Field = value;
                this.RaisePropertyChanged("dispFust1");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public string dispFust2 {
            get {
                return this.dispFust2Field;
            }
            set {
                this.dispFust2Field = value;
                this.RaisePropertyChanged("dispFust2");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public string dispFust3 {
            get {
                return this.dispFust3Field;
            }
            set {
                this.dispFust3Field = value;
                this.RaisePropertyChanged("dispFust3");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public string codCatalogoPrescr {
            get {
                return this.codCatalogoPrescrField;
            }
            set {
                this.codCatalogoPrescrField = value;
                this.RaisePropertyChanged("codCatalogoPrescr");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string tipoAccesso {
            get {
                return this.tipoAccessoField;
            }
            set {
                this.tipoAccessoField = value;
                this.RaisePropertyChanged("tipoAccesso");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order = 26)]
        public string codNomenclNaz {
            get {
                return this.codNomenclNazField;
            }
            set {
                this.codNomenclNazField = value;
                this.RaisePropertyChanged("codNomenclNaz");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public string codCatalogoErog {
            get {
                return this.codCatalogoErogField;
            }
            set {
                this.codCatalogoErogField = value;
                this.RaisePropertyChanged("codCatalogoErog");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public string garanziaTempiMax {
            get {
                return this.garanziaTempiMaxField;
            }
            set {
                this.garanziaTempiMaxField = value;
                this.RaisePropertyChanged("garanziaTempiMax");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public string dataPrenotazione {
            get {
                return this.dataPrenotazioneField;
            }
            set {
                this.dataPrenotazioneField = value;
                this.RaisePropertyChanged("dataPrenotazione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public string numSedute {
            get {
                return this.numSeduteField;
            }
            set {
                this.numSeduteField = value;
                this.RaisePropertyChanged("numSedute");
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class prescrittore : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string codMedicoPrescrittoreField;
        
        private string codMedicoSostituitoField;
        
        private string cognomeMedicoPrescrittoreField;
        
        private string cognomeMedicoSostituitoField;
        
        private string flagRegimeSostituzioneField;
        
        private string nomeMedicoPrescrittoreField;
        
        private string nomeMedicoSostituitoField;
        
        private string codASLAoField;
        
        private string codSpecializzazioneField;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string codMedicoPrescrittore {
            get {
                return this.codMedicoPrescrittoreField;
            }
            set {
                this.codMedicoPrescrittoreField = value;
                this.RaisePropertyChanged("codMedicoPrescrittore");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string codMedicoSostituito {
            get {
                return this.codMedicoSostituitoField;
            }
            set {
                this.codMedicoSostituitoField = value;
                this.RaisePropertyChanged("codMedicoSostituito");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string cognomeMedicoPrescrittore {
            get {
                return this.cognomeMedicoPrescrittoreField;
            }
            set {
                this.cognomeMedicoPrescrittoreField = value;
                this.RaisePropertyChanged("cognomeMedicoPrescrittore");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string cognomeMedicoSostituito {
            get {
                return this.cognomeMedicoSostituitoField;
            }
            set {
                this.cognomeMedicoSostituitoField = value;
                this.RaisePropertyChanged("cognomeMedicoSostituito");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string flagRegimeSostituzione {
            get {
                return this.flagRegimeSostituzioneField;
            }
            set {
                this.flagRegimeSostituzioneField = value;
                this.RaisePropertyChanged("flagRegimeSostituzione");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string nomeMedicoPrescrittore {
            get {
                return this.nomeMedicoPrescrittoreField;
            }
            set {
                this.nomeMedicoPrescrittoreField = value;
                this.RaisePropertyChanged("nomeMedicoPrescrittore");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string nomeMedicoSostituito {
            get {
                return this.nomeMedicoSostituitoField;
            }
            set {
                this.nomeMedicoSostituitoField = value;
                this.RaisePropertyChanged("nomeMedicoSostituito");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string codASLAo {
            get {
                return this.codASLAoField;
            }
            set {
                this.codASLAoField = value;
                this.RaisePropertyChanged("codASLAo");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string codSpecializzazione {
            get {
                return this.codSpecializzazioneField;
            }
            set {
                this.codSpecializzazioneField = value;
                this.RaisePropertyChanged("codSpecializzazione");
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9037.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class farmErogato : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string codProdPrestErogField;
        
        private string gruppoEquivalenzaField;
        
        private string targaField;
        
        private string quantitaField;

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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string gruppoEquivalenza {
            get {
                return this.gruppoEquivalenzaField;
            }
            set {
                this.gruppoEquivalenzaField = value;
                this.RaisePropertyChanged("gruppoEquivalenza");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string targa {
            get {
                return this.targaField;
            }
            set {
                this.targaField = value;
                this.RaisePropertyChanged("targa");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string quantita {
            get {
                return this.quantitaField;
            }
            set {
                this.quantitaField = value;
                this.RaisePropertyChanged("quantita");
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
