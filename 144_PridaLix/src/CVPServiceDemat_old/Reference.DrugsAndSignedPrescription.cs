namespace PridaLix.CVPServiceDemat_old {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="datiFarm", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class datiFarm : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codEsenzioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descEsenzioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private farmaci farmaciField;
        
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
        public string codEsenzione {
            get {
                return this.codEsenzioneField;
            }
            set {
                if ((object.ReferenceEquals(this.codEsenzioneField, value) != true)) {
                    this.codEsenzioneField = value;
                    this.RaisePropertyChanged("codEsenzione");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descEsenzione {
            get {
                return this.descEsenzioneField;
            }
            set {
                if ((object.ReferenceEquals(this.descEsenzioneField, value) != true)) {
                    this.descEsenzioneField = value;
                    this.RaisePropertyChanged("descEsenzione");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public farmaci farmaci {
            get {
                return this.farmaciField;
            }
            set {
                if ((object.ReferenceEquals(this.farmaciField, value) != true)) {
                    this.farmaciField = value;
                    this.RaisePropertyChanged("farmaci");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="datiRico", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class datiRico : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string quesitoDiagnosticoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string relazioneRicoveroField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string richiestaRicoveroField;
        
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
        public string quesitoDiagnostico {
            get {
                return this.quesitoDiagnosticoField;
            }
            set {
                if ((object.ReferenceEquals(this.quesitoDiagnosticoField, value) != true)) {
                    this.quesitoDiagnosticoField = value;
                    this.RaisePropertyChanged("quesitoDiagnostico");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string relazioneRicovero {
            get {
                return this.relazioneRicoveroField;
            }
            set {
                if ((object.ReferenceEquals(this.relazioneRicoveroField, value) != true)) {
                    this.relazioneRicoveroField = value;
                    this.RaisePropertyChanged("relazioneRicovero");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string richiestaRicovero {
            get {
                return this.richiestaRicoveroField;
            }
            set {
                if ((object.ReferenceEquals(this.richiestaRicoveroField, value) != true)) {
                    this.richiestaRicoveroField = value;
                    this.RaisePropertyChanged("richiestaRicovero");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="farmaci", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ItemName="farmaco")]
    public class farmaci : System.Collections.Generic.List<PridaLix.CVPServiceDemat_old.farmaco> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="farmaco", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class farmaco : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codATCField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codNotaCUFField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descATCField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descrizioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string fasciaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string flagFarmacoSostituibileField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string impPrestazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string notaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string quantitaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string statoPrescField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codGruppoEquivalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descrGruppoEquivalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string motivazNoteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codMotivazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string notaProdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string prescrizione1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string prescrizione2Field;
        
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
        private string dichTargaDoppiaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string prezzoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ticketConfezioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string diffGenericoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string quantitaErogataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataIniErogField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataFineErogField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string prezzoRimborsoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string onereProdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string scontoSSNField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string extraScontoIndustriaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string extraScontoPaybackField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string extraScontoDL31052010Field;
        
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
        public string codATC {
            get {
                return this.codATCField;
            }
            set {
                if ((object.ReferenceEquals(this.codATCField, value) != true)) {
                    this.codATCField = value;
                    this.RaisePropertyChanged("codATC");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codice {
            get {
                return this.codiceField;
            }
            set {
                if ((object.ReferenceEquals(this.codiceField, value) != true)) {
                    this.codiceField = value;
                    this.RaisePropertyChanged("codice");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string codNotaCUF {
            get {
                return this.codNotaCUFField;
            }
            set {
                if ((object.ReferenceEquals(this.codNotaCUFField, value) != true)) {
                    this.codNotaCUFField = value;
                    this.RaisePropertyChanged("codNotaCUF");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string descATC {
            get {
                return this.descATCField;
            }
            set {
                if ((object.ReferenceEquals(this.descATCField, value) != true)) {
                    this.descATCField = value;
                    this.RaisePropertyChanged("descATC");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string descrizione {
            get {
                return this.descrizioneField;
            }
            set {
                if ((object.ReferenceEquals(this.descrizioneField, value) != true)) {
                    this.descrizioneField = value;
                    this.RaisePropertyChanged("descrizione");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string fascia {
            get {
                return this.fasciaField;
            }
            set {
                if ((object.ReferenceEquals(this.fasciaField, value) != true)) {
                    this.fasciaField = value;
                    this.RaisePropertyChanged("fascia");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string flagFarmacoSostituibile {
            get {
                return this.flagFarmacoSostituibileField;
            }
            set {
                if ((object.ReferenceEquals(this.flagFarmacoSostituibileField, value) != true)) {
                    this.flagFarmacoSostituibileField = value;
                    this.RaisePropertyChanged("flagFarmacoSostituibile");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string impPrestazione {
            get {
                return this.impPrestazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.impPrestazioneField, value) != true)) {
                    this.impPrestazioneField = value;
                    this.RaisePropertyChanged("impPrestazione");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string nota {
            get {
                return this.notaField;
            }
            set {
                if ((object.ReferenceEquals(this.notaField, value) != true)) {
                    this.notaField = value;
                    this.RaisePropertyChanged("nota");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string descrGruppoEquival {
            get {
                return this.descrGruppoEquivalField;
            }
            set {
                if ((object.ReferenceEquals(this.descrGruppoEquivalField, value) != true)) {
                    this.descrGruppoEquivalField = value;
                    this.RaisePropertyChanged("descrGruppoEquival");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string motivazNote {
            get {
                return this.motivazNoteField;
            }
            set {
                if ((object.ReferenceEquals(this.motivazNoteField, value) != true)) {
                    this.motivazNoteField = value;
                    this.RaisePropertyChanged("motivazNote");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string codMotivazione {
            get {
                return this.codMotivazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.codMotivazioneField, value) != true)) {
                    this.codMotivazioneField = value;
                    this.RaisePropertyChanged("codMotivazione");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string notaProd {
            get {
                return this.notaProdField;
            }
            set {
                if ((object.ReferenceEquals(this.notaProdField, value) != true)) {
                    this.notaProdField = value;
                    this.RaisePropertyChanged("notaProd");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=22)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=23)]
        public string dichTargaDoppia {
            get {
                return this.dichTargaDoppiaField;
            }
            set {
                if ((object.ReferenceEquals(this.dichTargaDoppiaField, value) != true)) {
                    this.dichTargaDoppiaField = value;
                    this.RaisePropertyChanged("dichTargaDoppia");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=24)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=25)]
        public string ticketConfezione {
            get {
                return this.ticketConfezioneField;
            }
            set {
                if ((object.ReferenceEquals(this.ticketConfezioneField, value) != true)) {
                    this.ticketConfezioneField = value;
                    this.RaisePropertyChanged("ticketConfezione");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=26)]
        public string diffGenerico {
            get {
                return this.diffGenericoField;
            }
            set {
                if ((object.ReferenceEquals(this.diffGenericoField, value) != true)) {
                    this.diffGenericoField = value;
                    this.RaisePropertyChanged("diffGenerico");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=27)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=28)]
        public string dataIniErog {
            get {
                return this.dataIniErogField;
            }
            set {
                if ((object.ReferenceEquals(this.dataIniErogField, value) != true)) {
                    this.dataIniErogField = value;
                    this.RaisePropertyChanged("dataIniErog");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=29)]
        public string dataFineErog {
            get {
                return this.dataFineErogField;
            }
            set {
                if ((object.ReferenceEquals(this.dataFineErogField, value) != true)) {
                    this.dataFineErogField = value;
                    this.RaisePropertyChanged("dataFineErog");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=30)]
        public string prezzoRimborso {
            get {
                return this.prezzoRimborsoField;
            }
            set {
                if ((object.ReferenceEquals(this.prezzoRimborsoField, value) != true)) {
                    this.prezzoRimborsoField = value;
                    this.RaisePropertyChanged("prezzoRimborso");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=31)]
        public string onereProd {
            get {
                return this.onereProdField;
            }
            set {
                if ((object.ReferenceEquals(this.onereProdField, value) != true)) {
                    this.onereProdField = value;
                    this.RaisePropertyChanged("onereProd");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=32)]
        public string scontoSSN {
            get {
                return this.scontoSSNField;
            }
            set {
                if ((object.ReferenceEquals(this.scontoSSNField, value) != true)) {
                    this.scontoSSNField = value;
                    this.RaisePropertyChanged("scontoSSN");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=33)]
        public string extraScontoIndustria {
            get {
                return this.extraScontoIndustriaField;
            }
            set {
                if ((object.ReferenceEquals(this.extraScontoIndustriaField, value) != true)) {
                    this.extraScontoIndustriaField = value;
                    this.RaisePropertyChanged("extraScontoIndustria");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=34)]
        public string extraScontoPayback {
            get {
                return this.extraScontoPaybackField;
            }
            set {
                if ((object.ReferenceEquals(this.extraScontoPaybackField, value) != true)) {
                    this.extraScontoPaybackField = value;
                    this.RaisePropertyChanged("extraScontoPayback");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=35)]
        public string extraScontoDL31052010 {
            get {
                return this.extraScontoDL31052010Field;
            }
            set {
                if ((object.ReferenceEquals(this.extraScontoDL31052010Field, value) != true)) {
                    this.extraScontoDL31052010Field = value;
                    this.RaisePropertyChanged("extraScontoDL31052010");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="prescrizioneFirmataResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class prescrizioneFirmataResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cdaInstanceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private prescrizione prescrizioneField;
        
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
        public string cdaInstance {
            get {
                return this.cdaInstanceField;
            }
            set {
                if ((object.ReferenceEquals(this.cdaInstanceField, value) != true)) {
                    this.cdaInstanceField = value;
                    this.RaisePropertyChanged("cdaInstance");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public prescrizione prescrizione {
            get {
                return this.prescrizioneField;
            }
            set {
                if ((object.ReferenceEquals(this.prescrizioneField, value) != true)) {
                    this.prescrizioneField = value;
                    this.RaisePropertyChanged("prescrizione");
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
