namespace PridaLix.ServiceConnector.CVPServiceDematNSSN {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="prestazioneErogataNSSN", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class prestazioneErogataNSSN : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string statoPrescField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string identificativoProdPrestField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codProdPrestErogField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descrProdPrestErogField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string flagErogField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string motivazSostProdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string targaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string prezzoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string altriCostiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string quantitaErogataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataErogazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataScadenzaFarmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string numPrestMancantiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dispFust3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codProdPrestField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descrProdPrestField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codGruppoEquivalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descGruppoEquivalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nonSostField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codMotivazNonSostField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string tdlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descrTestoLiberoNoteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string quantitaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string posologiaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string durataTrattamentoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string modalitaImpiegoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string preparazFarmaceuticaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string numRipetibilitaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string validitaFarmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string prescrizione1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string prescrizione2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string estremiDocumentoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string spedizRidottaFrazionataField;
        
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
        public string statoPresc {
            get {
                return this.statoPrescField;
            }
            set {
                if ((object.ReferenceEquals(this.statoPrescField, value) != true)) {
                    this.statoPrescField = value;
                    this.RaisePropertyChanged("statoPresc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string identificativoProdPrest {
            get {
                return this.identificativoProdPrestField;
            }
            set {
                if ((object.ReferenceEquals(this.identificativoProdPrestField, value) != true)) {
                    this.identificativoProdPrestField = value;
                    this.RaisePropertyChanged("identificativoProdPrest");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string codProdPrestErog {
            get {
                return this.codProdPrestErogField;
            }
            set {
                if ((object.ReferenceEquals(this.codProdPrestErogField, value) != true)) {
                    this.codProdPrestErogField = value;
                    this.RaisePropertyChanged("codProdPrestErog");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string descrProdPrestErog {
            get {
                return this.descrProdPrestErogField;
            }
            set {
                if ((object.ReferenceEquals(this.descrProdPrestErogField, value) != true)) {
                    this.descrProdPrestErogField = value;
                    this.RaisePropertyChanged("descrProdPrestErog");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string flagErog {
            get {
                return this.flagErogField;
            }
            set {
                if ((object.ReferenceEquals(this.flagErogField, value) != true)) {
                    this.flagErogField = value;
                    this.RaisePropertyChanged("flagErog");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string motivazSostProd {
            get {
                return this.motivazSostProdField;
            }
            set {
                if ((object.ReferenceEquals(this.motivazSostProdField, value) != true)) {
                    this.motivazSostProdField = value;
                    this.RaisePropertyChanged("motivazSostProd");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string targa {
            get {
                return this.targaField;
            }
            set {
                if ((object.ReferenceEquals(this.targaField, value) != true)) {
                    this.targaField = value;
                    this.RaisePropertyChanged("targa");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string prezzo {
            get {
                return this.prezzoField;
            }
            set {
                if ((object.ReferenceEquals(this.prezzoField, value) != true)) {
                    this.prezzoField = value;
                    this.RaisePropertyChanged("prezzo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string altriCosti {
            get {
                return this.altriCostiField;
            }
            set {
                if ((object.ReferenceEquals(this.altriCostiField, value) != true)) {
                    this.altriCostiField = value;
                    this.RaisePropertyChanged("altriCosti");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string quantitaErogata {
            get {
                return this.quantitaErogataField;
            }
            set {
                if ((object.ReferenceEquals(this.quantitaErogataField, value) != true)) {
                    this.quantitaErogataField = value;
                    this.RaisePropertyChanged("quantitaErogata");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string dataErogazione {
            get {
                return this.dataErogazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.dataErogazioneField, value) != true)) {
                    this.dataErogazioneField = value;
                    this.RaisePropertyChanged("dataErogazione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string dataScadenzaFarm {
            get {
                return this.dataScadenzaFarmField;
            }
            set {
                if ((object.ReferenceEquals(this.dataScadenzaFarmField, value) != true)) {
                    this.dataScadenzaFarmField = value;
                    this.RaisePropertyChanged("dataScadenzaFarm");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string numPrestMancanti {
            get {
                return this.numPrestMancantiField;
            }
            set {
                if ((object.ReferenceEquals(this.numPrestMancantiField, value) != true)) {
                    this.numPrestMancantiField = value;
                    this.RaisePropertyChanged("numPrestMancanti");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string dispFust3 {
            get {
                return this.dispFust3Field;
            }
            set {
                if ((object.ReferenceEquals(this.dispFust3Field, value) != true)) {
                    this.dispFust3Field = value;
                    this.RaisePropertyChanged("dispFust3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string codProdPrest {
            get {
                return this.codProdPrestField;
            }
            set {
                if ((object.ReferenceEquals(this.codProdPrestField, value) != true)) {
                    this.codProdPrestField = value;
                    this.RaisePropertyChanged("codProdPrest");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string descrProdPrest {
            get {
                return this.descrProdPrestField;
            }
            set {
                if ((object.ReferenceEquals(this.descrProdPrestField, value) != true)) {
                    this.descrProdPrestField = value;
                    this.RaisePropertyChanged("descrProdPrest");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string codGruppoEquival {
            get {
                return this.codGruppoEquivalField;
            }
            set {
                if ((object.ReferenceEquals(this.codGruppoEquivalField, value) != true)) {
                    this.codGruppoEquivalField = value;
                    this.RaisePropertyChanged("codGruppoEquival");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public string descGruppoEquival {
            get {
                return this.descGruppoEquivalField;
            }
            set {
                if ((object.ReferenceEquals(this.descGruppoEquivalField, value) != true)) {
                    this.descGruppoEquivalField = value;
                    this.RaisePropertyChanged("descGruppoEquival");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public string nonSost {
            get {
                return this.nonSostField;
            }
            set {
                if ((object.ReferenceEquals(this.nonSostField, value) != true)) {
                    this.nonSostField = value;
                    this.RaisePropertyChanged("nonSost");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
        public string codMotivazNonSost {
            get {
                return this.codMotivazNonSostField;
            }
            set {
                if ((object.ReferenceEquals(this.codMotivazNonSostField, value) != true)) {
                    this.codMotivazNonSostField = value;
                    this.RaisePropertyChanged("codMotivazNonSost");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
        public string tdl {
            get {
                return this.tdlField;
            }
            set {
                if ((object.ReferenceEquals(this.tdlField, value) != true)) {
                    this.tdlField = value;
                    this.RaisePropertyChanged("tdl");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
        public string descrTestoLiberoNote {
            get {
                return this.descrTestoLiberoNoteField;
            }
            set {
                if ((object.ReferenceEquals(this.descrTestoLiberoNoteField, value) != true)) {
                    this.descrTestoLiberoNoteField = value;
                    this.RaisePropertyChanged("descrTestoLiberoNote");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=22)]
        public string quantita {
            get {
                return this.quantitaField;
            }
            set {
                if ((object.ReferenceEquals(this.quantitaField, value) != true)) {
                    this.quantitaField = value;
                    this.RaisePropertyChanged("quantita");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=23)]
        public string posologia {
            get {
                return this.posologiaField;
            }
            set {
                if ((object.ReferenceEquals(this.posologiaField, value) != true)) {
                    this.posologiaField = value;
                    this.RaisePropertyChanged("posologia");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=24)]
        public string durataTrattamento {
            get {
                return this.durataTrattamentoField;
            }
            set {
                if ((object.ReferenceEquals(this.durataTrattamentoField, value) != true)) {
                    this.durataTrattamentoField = value;
                    this.RaisePropertyChanged("durataTrattamento");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=25)]
        public string modalitaImpiego {
            get {
                return this.modalitaImpiegoField;
            }
            set {
                if ((object.ReferenceEquals(this.modalitaImpiegoField, value) != true)) {
                    this.modalitaImpiegoField = value;
                    this.RaisePropertyChanged("modalitaImpiego");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=26)]
        public string preparazFarmaceutica {
            get {
                return this.preparazFarmaceuticaField;
            }
            set {
                if ((object.ReferenceEquals(this.preparazFarmaceuticaField, value) != true)) {
                    this.preparazFarmaceuticaField = value;
                    this.RaisePropertyChanged("preparazFarmaceutica");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=27)]
        public string numRipetibilita {
            get {
                return this.numRipetibilitaField;
            }
            set {
                if ((object.ReferenceEquals(this.numRipetibilitaField, value) != true)) {
                    this.numRipetibilitaField = value;
                    this.RaisePropertyChanged("numRipetibilita");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=28)]
        public string validitaFarm {
            get {
                return this.validitaFarmField;
            }
            set {
                if ((object.ReferenceEquals(this.validitaFarmField, value) != true)) {
                    this.validitaFarmField = value;
                    this.RaisePropertyChanged("validitaFarm");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=29)]
        public string prescrizione1 {
            get {
                return this.prescrizione1Field;
            }
            set {
                if ((object.ReferenceEquals(this.prescrizione1Field, value) != true)) {
                    this.prescrizione1Field = value;
                    this.RaisePropertyChanged("prescrizione1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=30)]
        public string prescrizione2 {
            get {
                return this.prescrizione2Field;
            }
            set {
                if ((object.ReferenceEquals(this.prescrizione2Field, value) != true)) {
                    this.prescrizione2Field = value;
                    this.RaisePropertyChanged("prescrizione2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=31)]
        public string estremiDocumento {
            get {
                return this.estremiDocumentoField;
            }
            set {
                if ((object.ReferenceEquals(this.estremiDocumentoField, value) != true)) {
                    this.estremiDocumentoField = value;
                    this.RaisePropertyChanged("estremiDocumento");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=32)]
        public string spedizRidottaFrazionata {
            get {
                return this.spedizRidottaFrazionataField;
            }
            set {
                if ((object.ReferenceEquals(this.spedizRidottaFrazionataField, value) != true)) {
                    this.spedizRidottaFrazionataField = value;
                    this.RaisePropertyChanged("spedizRidottaFrazionata");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="sospendiErogazioneNSSNResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class sospendiErogazioneNSSNResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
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
        private string codEsitoSospensioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private elencoAnomaliaNSSN elencoAnomaliaNSSNField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private elencoComunicazioni elencoComunicazioneNSSNField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string codEsitoSospensione {
            get {
                return this.codEsitoSospensioneField;
            }
            set {
                if ((object.ReferenceEquals(this.codEsitoSospensioneField, value) != true)) {
                    this.codEsitoSospensioneField = value;
                    this.RaisePropertyChanged("codEsitoSospensione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class setRegistraErogazioneFarmNSSNRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string erogazione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string tipoOperazione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public datiDiChiusuraRicettaNSSN datiDiChiusuraRicettaNSSN;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public bool oscurato;
        
        public setRegistraErogazioneFarmNSSNRequestBody() {
        }
        
        public setRegistraErogazioneFarmNSSNRequestBody(datiOperatore datiOperatore, datiApplicativo datiApplicativo, string erogazione, string tipoOperazione, datiDiChiusuraRicettaNSSN datiDiChiusuraRicettaNSSN, bool oscurato) {
            this.datiOperatore = datiOperatore;
            this.datiApplicativo = datiApplicativo;
            this.erogazione = erogazione;
            this.tipoOperazione = tipoOperazione;
            this.datiDiChiusuraRicettaNSSN = datiDiChiusuraRicettaNSSN;
            this.oscurato = oscurato;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class chkPrescrizioneNSSNRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public datiOperatore datiOperatore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string numIscrizAlbo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string indirMedico;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string telefMedico;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string specialClinica;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string testata1;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string testata2;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public datiApplicativo datiApplicativo;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public assistitoPrescrizione assistito;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string tipologia;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string dataPrescrizione;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string codMedicoPrescrittore;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public prestazioniPrescritteNSSN elencoPrestazioni;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string codDiagnosi;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string descrizioneDiagnosi;
        
        public chkPrescrizioneNSSNRequestBody() {
        }
        
        public chkPrescrizioneNSSNRequestBody(datiOperatore datiOperatore, string numIscrizAlbo, string indirMedico, string telefMedico, string specialClinica, string testata1, string testata2, datiApplicativo datiApplicativo, assistitoPrescrizione assistito, string tipologia, string dataPrescrizione, string codMedicoPrescrittore, prestazioniPrescritteNSSN elencoPrestazioni, string codDiagnosi, string descrizioneDiagnosi) {
            this.datiOperatore = datiOperatore;
            this.numIscrizAlbo = numIscrizAlbo;
            this.indirMedico = indirMedico;
            this.telefMedico = telefMedico;
            this.specialClinica = specialClinica;
            this.testata1 = testata1;
            this.testata2 = testata2;
            this.datiApplicativo = datiApplicativo;
            this.assistito = assistito;
            this.tipologia = tipologia;
            this.dataPrescrizione = dataPrescrizione;
            this.codMedicoPrescrittore = codMedicoPrescrittore;
            this.elencoPrestazioni = elencoPrestazioni;
            this.codDiagnosi = codDiagnosi;
            this.descrizioneDiagnosi = descrizioneDiagnosi;
        }
    }
}
