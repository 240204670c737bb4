namespace PridaLix.CVPServiceDemat_old {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="prestazione", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class prestazione : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descrizioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string impPrestazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string notaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string quantitaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string statoPrescField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string testoLiberoField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descrTestoLiberoNoteField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string flagErogField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataIniErogField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataFineErogField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codPresidioField;

        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codRepartoField;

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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string testoLibero {
            get {
                return this.testoLiberoField;
            }
            set {
                if ((object.ReferenceEquals(this.testoLiberoField, value) != true)) {
                    this.testoLiberoField = value;
                    this.RaisePropertyChanged("testoLibero");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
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
       
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=11)]
        public string codPresidio {
            get {
                return this.codPresidioField;
            }
            set {
                if ((object.ReferenceEquals(this.codPresidioField, value) != true)) {
                    this.codPresidioField = value;
                    this.RaisePropertyChanged("codPresidio");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string codReparto {
            get {
                return this.codRepartoField;
            }
            set {
                if ((object.ReferenceEquals(this.codRepartoField, value) != true)) {
                    this.codRepartoField = value;
                    this.RaisePropertyChanged("codReparto");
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="prestazioneErogata", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class prestazioneErogata : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codPrestErogataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descPrestErogataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string qtaErogataField;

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
        public string codPrestErogata {
            get {
                return this.codPrestErogataField;
            }
            set {
                if ((object.ReferenceEquals(this.codPrestErogataField, value) != true)) {
                    this.codPrestErogataField = value;
                    this.RaisePropertyChanged("codPrestErogata");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descPrestErogata {
            get {
                return this.descPrestErogataField;
            }
            set {
                if ((object.ReferenceEquals(this.descPrestErogataField, value) != true)) {
                    this.descPrestErogataField = value;
                    this.RaisePropertyChanged("descPrestErogata");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string qtaErogata {
            get {
                return this.qtaErogataField;
            }
            set {
                if ((object.ReferenceEquals(this.qtaErogataField, value) != true)) {
                    this.qtaErogataField = value;
                    this.RaisePropertyChanged("qtaErogata");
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="prescrizioniIdentificateResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class prescrizioniIdentificateResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private prescrizioniIdentificate elencoField;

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
        public prescrizioniIdentificate elenco {
            get {
                return this.elencoField;
            }
            set {
                if ((object.ReferenceEquals(this.elencoField, value) != true)) {
                    this.elencoField = value;
                    this.RaisePropertyChanged("elenco");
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="prescrizioniIdentificate", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ItemName="prescrizione")]
    public class prescrizioniIdentificate : System.Collections.Generic.List<datiParzialiPrescrizione> {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="datiParzialiPrescrizione", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class datiParzialiPrescrizione : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codAssistitoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codRicettaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataEmissioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IUPField;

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
        public string codAssistito {
            get {
                return this.codAssistitoField;
            }
            set {
                if ((object.ReferenceEquals(this.codAssistitoField, value) != true)) {
                    this.codAssistitoField = value;
                    this.RaisePropertyChanged("codAssistito");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codRicetta {
            get {
                return this.codRicettaField;
            }
            set {
                if ((object.ReferenceEquals(this.codRicettaField, value) != true)) {
                    this.codRicettaField = value;
                    this.RaisePropertyChanged("codRicetta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dataEmissione {
            get {
                return this.dataEmissioneField;
            }
            set {
                if ((object.ReferenceEquals(this.dataEmissioneField, value) != true)) {
                    this.dataEmissioneField = value;
                    this.RaisePropertyChanged("dataEmissione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string IUP {
            get {
                return this.IUPField;
            }
            set {
                if ((object.ReferenceEquals(this.IUPField, value) != true)) {
                    this.IUPField = value;
                    this.RaisePropertyChanged("IUP");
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ricoveroResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class ricoveroResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string annoRicoveroField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private assistito assistitoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codDRGField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codIstitutoRicoveroField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codModalitaDimissioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codMotivoRicoveroField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codProvenienzaPazienteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codRegimeRicoveroField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codRiscontroAutopticoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codTipoRicoveroOrdinarioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codTraumatismoIntossicazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataAccettazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataDimissioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IUPField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nrGiorniDhField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nrNosologicoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string pesoNascitaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private repartoAmmissione repartoAmmissioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private repartoDimissioneRicovero repartoDimissioneField;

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
        public string annoRicovero {
            get {
                return this.annoRicoveroField;
            }
            set {
                if ((object.ReferenceEquals(this.annoRicoveroField, value) != true)) {
                    this.annoRicoveroField = value;
                    this.RaisePropertyChanged("annoRicovero");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public assistito assistito {
            get {
                return this.assistitoField;
            }
            set {
                if ((object.ReferenceEquals(this.assistitoField, value) != true)) {
                    this.assistitoField = value;
                    this.RaisePropertyChanged("assistito");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codDRG {
            get {
                return this.codDRGField;
            }
            set {
                if ((object.ReferenceEquals(this.codDRGField, value) != true)) {
                    this.codDRGField = value;
                    this.RaisePropertyChanged("codDRG");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codIstitutoRicovero {
            get {
                return this.codIstitutoRicoveroField;
            }
            set {
                if ((object.ReferenceEquals(this.codIstitutoRicoveroField, value) != true)) {
                    this.codIstitutoRicoveroField = value;
                    this.RaisePropertyChanged("codIstitutoRicovero");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codModalitaDimissione {
            get {
                return this.codModalitaDimissioneField;
            }
            set {
                if ((object.ReferenceEquals(this.codModalitaDimissioneField, value) != true)) {
                    this.codModalitaDimissioneField = value;
                    this.RaisePropertyChanged("codModalitaDimissione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codMotivoRicovero {
            get {
                return this.codMotivoRicoveroField;
            }
            set {
                if ((object.ReferenceEquals(this.codMotivoRicoveroField, value) != true)) {
                    this.codMotivoRicoveroField = value;
                    this.RaisePropertyChanged("codMotivoRicovero");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codProvenienzaPaziente {
            get {
                return this.codProvenienzaPazienteField;
            }
            set {
                if ((object.ReferenceEquals(this.codProvenienzaPazienteField, value) != true)) {
                    this.codProvenienzaPazienteField = value;
                    this.RaisePropertyChanged("codProvenienzaPaziente");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codRegimeRicovero {
            get {
                return this.codRegimeRicoveroField;
            }
            set {
                if ((object.ReferenceEquals(this.codRegimeRicoveroField, value) != true)) {
                    this.codRegimeRicoveroField = value;
                    this.RaisePropertyChanged("codRegimeRicovero");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codRiscontroAutoptico {
            get {
                return this.codRiscontroAutopticoField;
            }
            set {
                if ((object.ReferenceEquals(this.codRiscontroAutopticoField, value) != true)) {
                    this.codRiscontroAutopticoField = value;
                    this.RaisePropertyChanged("codRiscontroAutoptico");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codTipoRicoveroOrdinario {
            get {
                return this.codTipoRicoveroOrdinarioField;
            }
            set {
                if ((object.ReferenceEquals(this.codTipoRicoveroOrdinarioField, value) != true)) {
                    this.codTipoRicoveroOrdinarioField = value;
                    this.RaisePropertyChanged("codTipoRicoveroOrdinario");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codTraumatismoIntossicazione {
            get {
                return this.codTraumatismoIntossicazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.codTraumatismoIntossicazioneField, value) != true)) {
                    this.codTraumatismoIntossicazioneField = value;
                    this.RaisePropertyChanged("codTraumatismoIntossicazione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dataAccettazione {
            get {
                return this.dataAccettazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.dataAccettazioneField, value) != true)) {
                    this.dataAccettazioneField = value;
                    this.RaisePropertyChanged("dataAccettazione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dataDimissione {
            get {
                return this.dataDimissioneField;
            }
            set {
                if ((object.ReferenceEquals(this.dataDimissioneField, value) != true)) {
                    this.dataDimissioneField = value;
                    this.RaisePropertyChanged("dataDimissione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string IUP {
            get {
                return this.IUPField;
            }
            set {
                if ((object.ReferenceEquals(this.IUPField, value) != true)) {
                    this.IUPField = value;
                    this.RaisePropertyChanged("IUP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string nrGiorniDh {
            get {
                return this.nrGiorniDhField;
            }
            set {
                if ((object.ReferenceEquals(this.nrGiorniDhField, value) != true)) {
                    this.nrGiorniDhField = value;
                    this.RaisePropertyChanged("nrGiorniDh");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string nrNosologico {
            get {
                return this.nrNosologicoField;
            }
            set {
                if ((object.ReferenceEquals(this.nrNosologicoField, value) != true)) {
                    this.nrNosologicoField = value;
                    this.RaisePropertyChanged("nrNosologico");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string pesoNascita {
            get {
                return this.pesoNascitaField;
            }
            set {
                if ((object.ReferenceEquals(this.pesoNascitaField, value) != true)) {
                    this.pesoNascitaField = value;
                    this.RaisePropertyChanged("pesoNascita");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public repartoAmmissione repartoAmmissione {
            get {
                return this.repartoAmmissioneField;
            }
            set {
                if ((object.ReferenceEquals(this.repartoAmmissioneField, value) != true)) {
                    this.repartoAmmissioneField = value;
                    this.RaisePropertyChanged("repartoAmmissione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=18)]
        public repartoDimissioneRicovero repartoDimissione {
            get {
                return this.repartoDimissioneField;
            }
            set {
                if ((object.ReferenceEquals(this.repartoDimissioneField, value) != true)) {
                    this.repartoDimissioneField = value;
                    this.RaisePropertyChanged("repartoDimissione");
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="repartoAmmissione", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class repartoAmmissione : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codSpecClinicaAmmField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string progressivoRepAmmField;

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
        public string codSpecClinicaAmm {
            get {
                return this.codSpecClinicaAmmField;
            }
            set {
                if ((object.ReferenceEquals(this.codSpecClinicaAmmField, value) != true)) {
                    this.codSpecClinicaAmmField = value;
                    this.RaisePropertyChanged("codSpecClinicaAmm");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string progressivoRepAmm {
            get {
                return this.progressivoRepAmmField;
            }
            set {
                if ((object.ReferenceEquals(this.progressivoRepAmmField, value) != true)) {
                    this.progressivoRepAmmField = value;
                    this.RaisePropertyChanged("progressivoRepAmm");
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="repartoDimissioneRicovero", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class repartoDimissioneRicovero : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codSpecClinicaDimField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string progressivoRepDimField;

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
        public string codSpecClinicaDim {
            get {
                return this.codSpecClinicaDimField;
            }
            set {
                if ((object.ReferenceEquals(this.codSpecClinicaDimField, value) != true)) {
                    this.codSpecClinicaDimField = value;
                    this.RaisePropertyChanged("codSpecClinicaDim");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string progressivoRepDim {
            get {
                return this.progressivoRepDimField;
            }
            set {
                if ((object.ReferenceEquals(this.progressivoRepDimField, value) != true)) {
                    this.progressivoRepDimField = value;
                    this.RaisePropertyChanged("progressivoRepDim");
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="annullaErogazioneFarmResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class annullaErogazioneFarmResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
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

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="elencoAnomalie", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ItemName="anomalia")]
    public class elencoAnomalie : System.Collections.Generic.List<anomalia> {
    }
}
