namespace PridaLix.FSEServiceNew_old {
    using System.Runtime.Serialization;
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="eventoFarmaceuticoResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public partial class eventoFarmaceuticoResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cdaInstanceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codCdaInstanceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codStatoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceMinisterialeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataErogazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataEventoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PridaLix.FSEServiceNew_old.datiAssistibile datiAssistibileField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descStatoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string nomeFarmacoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string quantitaErogataField;
        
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
        public string codCdaInstance {
            get {
                return this.codCdaInstanceField;
            }
            set {
                if ((object.ReferenceEquals(this.codCdaInstanceField, value) != true)) {
                    this.codCdaInstanceField = value;
                    this.RaisePropertyChanged("codCdaInstance");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codStato {
            get {
                return this.codStatoField;
            }
            set {
                if ((object.ReferenceEquals(this.codStatoField, value) != true)) {
                    this.codStatoField = value;
                    this.RaisePropertyChanged("codStato");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codiceMinisteriale {
            get {
                return this.codiceMinisterialeField;
            }
            set {
                if ((object.ReferenceEquals(this.codiceMinisterialeField, value) != true)) {
                    this.codiceMinisterialeField = value;
                    this.RaisePropertyChanged("codiceMinisteriale");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dataEvento {
            get {
                return this.dataEventoField;
            }
            set {
                if ((object.ReferenceEquals(this.dataEventoField, value) != true)) {
                    this.dataEventoField = value;
                    this.RaisePropertyChanged("dataEvento");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public PridaLix.FSEServiceNew_old.datiAssistibile datiAssistibile {
            get {
                return this.datiAssistibileField;
            }
            set {
                if ((object.ReferenceEquals(this.datiAssistibileField, value) != true)) {
                    this.datiAssistibileField = value;
                    this.RaisePropertyChanged("datiAssistibile");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descStato {
            get {
                return this.descStatoField;
            }
            set {
                if ((object.ReferenceEquals(this.descStatoField, value) != true)) {
                    this.descStatoField = value;
                    this.RaisePropertyChanged("descStato");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string nomeFarmaco {
            get {
                return this.nomeFarmacoField;
            }
            set {
                if ((object.ReferenceEquals(this.nomeFarmacoField, value) != true)) {
                    this.nomeFarmacoField = value;
                    this.RaisePropertyChanged("nomeFarmaco");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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
    [System.Runtime.Serialization.DataContractAttribute(Name="eventoRicoveroResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public partial class eventoRicoveroResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string annoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cdaInstanceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cdaLetteraDimissioneIntegrataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cdaLetteraDimissioneValidaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codCdaInstanceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codCdaLetteraDimissioneIntegrataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codCdaLetteraDimissioneValidaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codIstitutoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codModalitaDimissioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codProvenienzaPazienteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codRegimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codRiscontroAutopticoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codStatoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codTraumIntossicazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceDRGField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataDimissioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataEventoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataRicoveroField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PridaLix.FSEServiceNew_old.datiAssistibile datiAssistibileField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string denominazioneIstitutoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descDRGField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descModalitaDimissioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descProvenienzaPazienteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descRegimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descRiscontroAutopticoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descStatoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descTraumIntossicazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PridaLix.FSEServiceNew_old.elencoDiagnosi elencoDiagnosiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PridaLix.FSEServiceNew_old.elencoEndoprotesi elencoEndoprotesiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PridaLix.FSEServiceNew_old.elencoInterventi elencoInterventiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string progressivoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PridaLix.FSEServiceNew_old.repartoDiAmmissione repartoDiAmmissioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PridaLix.FSEServiceNew_old.repartoDiDimissione repartoDiDimissioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PridaLix.FSEServiceNew_old.ricoveroDH ricoveroDHField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PridaLix.FSEServiceNew_old.ricoveroOrdinario ricoveroOrdinarioField;
        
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
        public string anno {
            get {
                return this.annoField;
            }
            set {
                if ((object.ReferenceEquals(this.annoField, value) != true)) {
                    this.annoField = value;
                    this.RaisePropertyChanged("anno");
                }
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
        public string cdaLetteraDimissioneIntegrata {
            get {
                return this.cdaLetteraDimissioneIntegrataField;
            }
            set {
                if ((object.ReferenceEquals(this.cdaLetteraDimissioneIntegrataField, value) != true)) {
                    this.cdaLetteraDimissioneIntegrataField = value;
                    this.RaisePropertyChanged("cdaLetteraDimissioneIntegrata");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string cdaLetteraDimissioneValida {
            get {
                return this.cdaLetteraDimissioneValidaField;
            }
            set {
                if ((object.ReferenceEquals(this.cdaLetteraDimissioneValidaField, value) != true)) {
                    this.cdaLetteraDimissioneValidaField = value;
                    this.RaisePropertyChanged("cdaLetteraDimissioneValida");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codCdaInstance {
            get {
                return this.codCdaInstanceField;
            }
            set {
                if ((object.ReferenceEquals(this.codCdaInstanceField, value) != true)) {
                    this.codCdaInstanceField = value;
                    this.RaisePropertyChanged("codCdaInstance");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codCdaLetteraDimissioneIntegrata {
            get {
                return this.codCdaLetteraDimissioneIntegrataField;
            }
            set {
                if ((object.ReferenceEquals(this.codCdaLetteraDimissioneIntegrataField, value) != true)) {
                    this.codCdaLetteraDimissioneIntegrataField = value;
                    this.RaisePropertyChanged("codCdaLetteraDimissioneIntegrata");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codCdaLetteraDimissioneValida {
            get {
                return this.codCdaLetteraDimissioneValidaField;
            }
            set {
                if ((object.ReferenceEquals(this.codCdaLetteraDimissioneValidaField, value) != true)) {
                    this.codCdaLetteraDimissioneValidaField = value;
                    this.RaisePropertyChanged("codCdaLetteraDimissioneValida");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codIstituto {
            get {
                return this.codIstitutoField;
            }
            set {
                if ((object.ReferenceEquals(this.codIstitutoField, value) != true)) {
                    this.codIstitutoField = value;
                    this.RaisePropertyChanged("codIstituto");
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
        public string codRegime {
            get {
                return this.codRegimeField;
            }
            set {
                if ((object.ReferenceEquals(this.codRegimeField, value) != true)) {
                    this.codRegimeField = value;
                    this.RaisePropertyChanged("codRegime");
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
        public string codStato {
            get {
                return this.codStatoField;
            }
            set {
                if ((object.ReferenceEquals(this.codStatoField, value) != true)) {
                    this.codStatoField = value;
                    this.RaisePropertyChanged("codStato");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codTraumIntossicazione {
            get {
                return this.codTraumIntossicazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.codTraumIntossicazioneField, value) != true)) {
                    this.codTraumIntossicazioneField = value;
                    this.RaisePropertyChanged("codTraumIntossicazione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codiceDRG {
            get {
                return this.codiceDRGField;
            }
            set {
                if ((object.ReferenceEquals(this.codiceDRGField, value) != true)) {
                    this.codiceDRGField = value;
                    this.RaisePropertyChanged("codiceDRG");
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dataEvento {
            get {
                return this.dataEventoField;
            }
            set {
                if ((object.ReferenceEquals(this.dataEventoField, value) != true)) {
                    this.dataEventoField = value;
                    this.RaisePropertyChanged("dataEvento");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dataRicovero {
            get {
                return this.dataRicoveroField;
            }
            set {
                if ((object.ReferenceEquals(this.dataRicoveroField, value) != true)) {
                    this.dataRicoveroField = value;
                    this.RaisePropertyChanged("dataRicovero");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public PridaLix.FSEServiceNew_old.datiAssistibile datiAssistibile {
            get {
                return this.datiAssistibileField;
            }
            set {
                if ((object.ReferenceEquals(this.datiAssistibileField, value) != true)) {
                    this.datiAssistibileField = value;
                    this.RaisePropertyChanged("datiAssistibile");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string denominazioneIstituto {
            get {
                return this.denominazioneIstitutoField;
            }
            set {
                if ((object.ReferenceEquals(this.denominazioneIstitutoField, value) != true)) {
                    this.denominazioneIstitutoField = value;
                    this.RaisePropertyChanged("denominazioneIstituto");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descDRG {
            get {
                return this.descDRGField;
            }
            set {
                if ((object.ReferenceEquals(this.descDRGField, value) != true)) {
                    this.descDRGField = value;
                    this.RaisePropertyChanged("descDRG");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descModalitaDimissione {
            get {
                return this.descModalitaDimissioneField;
            }
            set {
                if ((object.ReferenceEquals(this.descModalitaDimissioneField, value) != true)) {
                    this.descModalitaDimissioneField = value;
                    this.RaisePropertyChanged("descModalitaDimissione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descProvenienzaPaziente {
            get {
                return this.descProvenienzaPazienteField;
            }
            set {
                if ((object.ReferenceEquals(this.descProvenienzaPazienteField, value) != true)) {
                    this.descProvenienzaPazienteField = value;
                    this.RaisePropertyChanged("descProvenienzaPaziente");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descRegime {
            get {
                return this.descRegimeField;
            }
            set {
                if ((object.ReferenceEquals(this.descRegimeField, value) != true)) {
                    this.descRegimeField = value;
                    this.RaisePropertyChanged("descRegime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descRiscontroAutoptico {
            get {
                return this.descRiscontroAutopticoField;
            }
            set {
                if ((object.ReferenceEquals(this.descRiscontroAutopticoField, value) != true)) {
                    this.descRiscontroAutopticoField = value;
                    this.RaisePropertyChanged("descRiscontroAutoptico");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descStato {
            get {
                return this.descStatoField;
            }
            set {
                if ((object.ReferenceEquals(this.descStatoField, value) != true)) {
                    this.descStatoField = value;
                    this.RaisePropertyChanged("descStato");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descTraumIntossicazione {
            get {
                return this.descTraumIntossicazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.descTraumIntossicazioneField, value) != true)) {
                    this.descTraumIntossicazioneField = value;
                    this.RaisePropertyChanged("descTraumIntossicazione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public PridaLix.FSEServiceNew_old.elencoDiagnosi elencoDiagnosi {
            get {
                return this.elencoDiagnosiField;
            }
            set {
                if ((object.ReferenceEquals(this.elencoDiagnosiField, value) != true)) {
                    this.elencoDiagnosiField = value;
                    this.RaisePropertyChanged("elencoDiagnosi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public PridaLix.FSEServiceNew_old.elencoEndoprotesi elencoEndoprotesi {
            get {
                return this.elencoEndoprotesiField;
            }
            set {
                if ((object.ReferenceEquals(this.elencoEndoprotesiField, value) != true)) {
                    this.elencoEndoprotesiField = value;
                    this.RaisePropertyChanged("elencoEndoprotesi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public PridaLix.FSEServiceNew_old.elencoInterventi elencoInterventi {
            get {
                return this.elencoInterventiField;
            }
            set {
                if ((object.ReferenceEquals(this.elencoInterventiField, value) != true)) {
                    this.elencoInterventiField = value;
                    this.RaisePropertyChanged("elencoInterventi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string progressivo {
            get {
                return this.progressivoField;
            }
            set {
                if ((object.ReferenceEquals(this.progressivoField, value) != true)) {
                    this.progressivoField = value;
                    this.RaisePropertyChanged("progressivo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public PridaLix.FSEServiceNew_old.repartoDiAmmissione repartoDiAmmissione {
            get {
                return this.repartoDiAmmissioneField;
            }
            set {
                if ((object.ReferenceEquals(this.repartoDiAmmissioneField, value) != true)) {
                    this.repartoDiAmmissioneField = value;
                    this.RaisePropertyChanged("repartoDiAmmissione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public PridaLix.FSEServiceNew_old.repartoDiDimissione repartoDiDimissione {
            get {
                return this.repartoDiDimissioneField;
            }
            set {
                if ((object.ReferenceEquals(this.repartoDiDimissioneField, value) != true)) {
                    this.repartoDiDimissioneField = value;
                    this.RaisePropertyChanged("repartoDiDimissione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public PridaLix.FSEServiceNew_old.ricoveroDH ricoveroDH {
            get {
                return this.ricoveroDHField;
            }
            set {
                if ((object.ReferenceEquals(this.ricoveroDHField, value) != true)) {
                    this.ricoveroDHField = value;
                    this.RaisePropertyChanged("ricoveroDH");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public PridaLix.FSEServiceNew_old.ricoveroOrdinario ricoveroOrdinario {
            get {
                return this.ricoveroOrdinarioField;
            }
            set {
                if ((object.ReferenceEquals(this.ricoveroOrdinarioField, value) != true)) {
                    this.ricoveroOrdinarioField = value;
                    this.RaisePropertyChanged("ricoveroOrdinario");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="repartoDiAmmissione", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public partial class repartoDiAmmissione : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceSpecialitaAmmissioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descRepartoAmmissioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string progrRepartoAmmissioneField;
        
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
        public string codiceSpecialitaAmmissione {
            get {
                return this.codiceSpecialitaAmmissioneField;
            }
            set {
                if ((object.ReferenceEquals(this.codiceSpecialitaAmmissioneField, value) != true)) {
                    this.codiceSpecialitaAmmissioneField = value;
                    this.RaisePropertyChanged("codiceSpecialitaAmmissione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descRepartoAmmissione {
            get {
                return this.descRepartoAmmissioneField;
            }
            set {
                if ((object.ReferenceEquals(this.descRepartoAmmissioneField, value) != true)) {
                    this.descRepartoAmmissioneField = value;
                    this.RaisePropertyChanged("descRepartoAmmissione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string progrRepartoAmmissione {
            get {
                return this.progrRepartoAmmissioneField;
            }
            set {
                if ((object.ReferenceEquals(this.progrRepartoAmmissioneField, value) != true)) {
                    this.progrRepartoAmmissioneField = value;
                    this.RaisePropertyChanged("progrRepartoAmmissione");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="repartoDiDimissione", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public partial class repartoDiDimissione : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceSpecialitaDimissioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descRepartoDimissioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string progrRepartoDimissioneField;
        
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
        public string codiceSpecialitaDimissione {
            get {
                return this.codiceSpecialitaDimissioneField;
            }
            set {
                if ((object.ReferenceEquals(this.codiceSpecialitaDimissioneField, value) != true)) {
                    this.codiceSpecialitaDimissioneField = value;
                    this.RaisePropertyChanged("codiceSpecialitaDimissione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descRepartoDimissione {
            get {
                return this.descRepartoDimissioneField;
            }
            set {
                if ((object.ReferenceEquals(this.descRepartoDimissioneField, value) != true)) {
                    this.descRepartoDimissioneField = value;
                    this.RaisePropertyChanged("descRepartoDimissione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string progrRepartoDimissione {
            get {
                return this.progrRepartoDimissioneField;
            }
            set {
                if ((object.ReferenceEquals(this.progrRepartoDimissioneField, value) != true)) {
                    this.progrRepartoDimissioneField = value;
                    this.RaisePropertyChanged("progrRepartoDimissione");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="ricoveroDH", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    [System.SerializableAttribute()]
    public partial class ricoveroDH : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceMotivoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descMotivoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PridaLix.FSEServiceNew_old.elencoAccessi elencoAccessiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string numeroGiornateField;
        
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
        public string codiceMotivo {
            get {
                return this.codiceMotivoField;
            }
            set {
                if ((object.ReferenceEquals(this.codiceMotivoField, value) != true)) {
                    this.codiceMotivoField = value;
                    this.RaisePropertyChanged("codiceMotivo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descMotivo {
            get {
                return this.descMotivoField;
            }
            set {
                if ((object.ReferenceEquals(this.descMotivoField, value) != true)) {
                    this.descMotivoField = value;
                    this.RaisePropertyChanged("descMotivo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public PridaLix.FSEServiceNew_old.elencoAccessi elencoAccessi {
            get {
                return this.elencoAccessiField;
            }
            set {
                if ((object.ReferenceEquals(this.elencoAccessiField, value) != true)) {
                    this.elencoAccessiField = value;
                    this.RaisePropertyChanged("elencoAccessi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string numeroGiornate {
            get {
                return this.numeroGiornateField;
            }
            set {
                if ((object.ReferenceEquals(this.numeroGiornateField, value) != true)) {
                    this.numeroGiornateField = value;
                    this.RaisePropertyChanged("numeroGiornate");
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
