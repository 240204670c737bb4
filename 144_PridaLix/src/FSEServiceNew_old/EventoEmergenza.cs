namespace PridaLix.FSEServiceNew_old
{
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System;
    using System.Collections.Generic;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="eventoEmergenzaResponse", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class eventoEmergenzaResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string annoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cdaRefertoIntegratoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cdaRefertoValidoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codCdaRefertoIntegratoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codCdaRefertoValidoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codEventoRicoveroField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codImmunoprofilassiTetanicaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codIstitutoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codModalitaDimissioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codPrognosiRiservataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codSpecialitaClinicaServizioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codStatoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codTriageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataArrivoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataEventoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataInfortunioIncidenteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string dataUscitaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private datiAssistibile datiAssistibileField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string denominazioneIstitutoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descAltreNotizieField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descDiagnosiAmmissioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descDiagnosiDimissioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descImmunoprofilassiTetanicaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descInfortunioIncidenteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descModalitaDimissioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descPrescrizioniField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descPrognosiRiservataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descServizioDiIstitutoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descStatoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descTerapieField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descTriageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private elencoConsulenze elencoConsulenzeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private elencoPrestazioniEmergenza elencoPrestazioniEmergenzaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string numeroGiorniPrognosiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string numeroOreOsservazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string oraArrivoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string oraInfortunioIncidenteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string oraUscitaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string progServizioField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string progressivoField;
        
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
        public string cdaRefertoIntegrato {
            get {
                return this.cdaRefertoIntegratoField;
            }
            set {
                if ((object.ReferenceEquals(this.cdaRefertoIntegratoField, value) != true)) {
                    this.cdaRefertoIntegratoField = value;
                    this.RaisePropertyChanged("cdaRefertoIntegrato");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string cdaRefertoValido {
            get {
                return this.cdaRefertoValidoField;
            }
            set {
                if ((object.ReferenceEquals(this.cdaRefertoValidoField, value) != true)) {
                    this.cdaRefertoValidoField = value;
                    this.RaisePropertyChanged("cdaRefertoValido");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codCdaRefertoIntegrato {
            get {
                return this.codCdaRefertoIntegratoField;
            }
            set {
                if ((object.ReferenceEquals(this.codCdaRefertoIntegratoField, value) != true)) {
                    this.codCdaRefertoIntegratoField = value;
                    this.RaisePropertyChanged("codCdaRefertoIntegrato");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codCdaRefertoValido {
            get {
                return this.codCdaRefertoValidoField;
            }
            set {
                if ((object.ReferenceEquals(this.codCdaRefertoValidoField, value) != true)) {
                    this.codCdaRefertoValidoField = value;
                    this.RaisePropertyChanged("codCdaRefertoValido");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codEventoRicovero {
            get {
                return this.codEventoRicoveroField;
            }
            set {
                if ((object.ReferenceEquals(this.codEventoRicoveroField, value) != true)) {
                    this.codEventoRicoveroField = value;
                    this.RaisePropertyChanged("codEventoRicovero");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codImmunoprofilassiTetanica {
            get {
                return this.codImmunoprofilassiTetanicaField;
            }
            set {
                if ((object.ReferenceEquals(this.codImmunoprofilassiTetanicaField, value) != true)) {
                    this.codImmunoprofilassiTetanicaField = value;
                    this.RaisePropertyChanged("codImmunoprofilassiTetanica");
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
        public string codPrognosiRiservata {
            get {
                return this.codPrognosiRiservataField;
            }
            set {
                if ((object.ReferenceEquals(this.codPrognosiRiservataField, value) != true)) {
                    this.codPrognosiRiservataField = value;
                    this.RaisePropertyChanged("codPrognosiRiservata");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string codSpecialitaClinicaServizio {
            get {
                return this.codSpecialitaClinicaServizioField;
            }
            set {
                if ((object.ReferenceEquals(this.codSpecialitaClinicaServizioField, value) != true)) {
                    this.codSpecialitaClinicaServizioField = value;
                    this.RaisePropertyChanged("codSpecialitaClinicaServizio");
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
        public string codTriage {
            get {
                return this.codTriageField;
            }
            set {
                if ((object.ReferenceEquals(this.codTriageField, value) != true)) {
                    this.codTriageField = value;
                    this.RaisePropertyChanged("codTriage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dataArrivo {
            get {
                return this.dataArrivoField;
            }
            set {
                if ((object.ReferenceEquals(this.dataArrivoField, value) != true)) {
                    this.dataArrivoField = value;
                    this.RaisePropertyChanged("dataArrivo");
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
        public string dataInfortunioIncidente {
            get {
                return this.dataInfortunioIncidenteField;
            }
            set {
                if ((object.ReferenceEquals(this.dataInfortunioIncidenteField, value) != true)) {
                    this.dataInfortunioIncidenteField = value;
                    this.RaisePropertyChanged("dataInfortunioIncidente");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string dataUscita {
            get {
                return this.dataUscitaField;
            }
            set {
                if ((object.ReferenceEquals(this.dataUscitaField, value) != true)) {
                    this.dataUscitaField = value;
                    this.RaisePropertyChanged("dataUscita");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public datiAssistibile datiAssistibile {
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
        public string descAltreNotizie {
            get {
                return this.descAltreNotizieField;
            }
            set {
                if ((object.ReferenceEquals(this.descAltreNotizieField, value) != true)) {
                    this.descAltreNotizieField = value;
                    this.RaisePropertyChanged("descAltreNotizie");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descDiagnosiAmmissione {
            get {
                return this.descDiagnosiAmmissioneField;
            }
            set {
                if ((object.ReferenceEquals(this.descDiagnosiAmmissioneField, value) != true)) {
                    this.descDiagnosiAmmissioneField = value;
                    this.RaisePropertyChanged("descDiagnosiAmmissione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descDiagnosiDimissione {
            get {
                return this.descDiagnosiDimissioneField;
            }
            set {
                if ((object.ReferenceEquals(this.descDiagnosiDimissioneField, value) != true)) {
                    this.descDiagnosiDimissioneField = value;
                    this.RaisePropertyChanged("descDiagnosiDimissione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descImmunoprofilassiTetanica {
            get {
                return this.descImmunoprofilassiTetanicaField;
            }
            set {
                if ((object.ReferenceEquals(this.descImmunoprofilassiTetanicaField, value) != true)) {
                    this.descImmunoprofilassiTetanicaField = value;
                    this.RaisePropertyChanged("descImmunoprofilassiTetanica");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descInfortunioIncidente {
            get {
                return this.descInfortunioIncidenteField;
            }
            set {
                if ((object.ReferenceEquals(this.descInfortunioIncidenteField, value) != true)) {
                    this.descInfortunioIncidenteField = value;
                    this.RaisePropertyChanged("descInfortunioIncidente");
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
        public string descPrescrizioni {
            get {
                return this.descPrescrizioniField;
            }
            set {
                if ((object.ReferenceEquals(this.descPrescrizioniField, value) != true)) {
                    this.descPrescrizioniField = value;
                    this.RaisePropertyChanged("descPrescrizioni");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descPrognosiRiservata {
            get {
                return this.descPrognosiRiservataField;
            }
            set {
                if ((object.ReferenceEquals(this.descPrognosiRiservataField, value) != true)) {
                    this.descPrognosiRiservataField = value;
                    this.RaisePropertyChanged("descPrognosiRiservata");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descServizioDiIstituto {
            get {
                return this.descServizioDiIstitutoField;
            }
            set {
                if ((object.ReferenceEquals(this.descServizioDiIstitutoField, value) != true)) {
                    this.descServizioDiIstitutoField = value;
                    this.RaisePropertyChanged("descServizioDiIstituto");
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
        public string descTerapie {
            get {
                return this.descTerapieField;
            }
            set {
                if ((object.ReferenceEquals(this.descTerapieField, value) != true)) {
                    this.descTerapieField = value;
                    this.RaisePropertyChanged("descTerapie");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descTriage {
            get {
                return this.descTriageField;
            }
            set {
                if ((object.ReferenceEquals(this.descTriageField, value) != true)) {
                    this.descTriageField = value;
                    this.RaisePropertyChanged("descTriage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public elencoConsulenze elencoConsulenze {
            get {
                return this.elencoConsulenzeField;
            }
            set {
                if ((object.ReferenceEquals(this.elencoConsulenzeField, value) != true)) {
                    this.elencoConsulenzeField = value;
                    this.RaisePropertyChanged("elencoConsulenze");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public elencoPrestazioniEmergenza elencoPrestazioniEmergenza {
            get {
                return this.elencoPrestazioniEmergenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.elencoPrestazioniEmergenzaField, value) != true)) {
                    this.elencoPrestazioniEmergenzaField = value;
                    this.RaisePropertyChanged("elencoPrestazioniEmergenza");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string numeroGiorniPrognosi {
            get {
                return this.numeroGiorniPrognosiField;
            }
            set {
                if ((object.ReferenceEquals(this.numeroGiorniPrognosiField, value) != true)) {
                    this.numeroGiorniPrognosiField = value;
                    this.RaisePropertyChanged("numeroGiorniPrognosi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string numeroOreOsservazione {
            get {
                return this.numeroOreOsservazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.numeroOreOsservazioneField, value) != true)) {
                    this.numeroOreOsservazioneField = value;
                    this.RaisePropertyChanged("numeroOreOsservazione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string oraArrivo {
            get {
                return this.oraArrivoField;
            }
            set {
                if ((object.ReferenceEquals(this.oraArrivoField, value) != true)) {
                    this.oraArrivoField = value;
                    this.RaisePropertyChanged("oraArrivo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string oraInfortunioIncidente {
            get {
                return this.oraInfortunioIncidenteField;
            }
            set {
                if ((object.ReferenceEquals(this.oraInfortunioIncidenteField, value) != true)) {
                    this.oraInfortunioIncidenteField = value;
                    this.RaisePropertyChanged("oraInfortunioIncidente");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string oraUscita {
            get {
                return this.oraUscitaField;
            }
            set {
                if ((object.ReferenceEquals(this.oraUscitaField, value) != true)) {
                    this.oraUscitaField = value;
                    this.RaisePropertyChanged("oraUscita");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string progServizio {
            get {
                return this.progServizioField;
            }
            set {
                if ((object.ReferenceEquals(this.progServizioField, value) != true)) {
                    this.progServizioField = value;
                    this.RaisePropertyChanged("progServizio");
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
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="elencoConsulenze", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ItemName="consulenza")]
    public class elencoConsulenze : System.Collections.Generic.List<consulenza> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="elencoPrestazioniEmergenza", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ItemName="prestazioneEmergenza")]
    public class elencoPrestazioniEmergenza : System.Collections.Generic.List<prestazioneEmergenza> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="consulenza", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class consulenza : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codiceSpecialitaClinicaConsulenzaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descQuesitoDiagnConsulenzaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descRefertoConsulenzaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descRepartoConsulenzaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private elencoPrestazioniInConsulenza elencoPrestazioniInConsulenzaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string numeroConsulenzaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string progRepartoConsulenzaField;
        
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
        public string codiceSpecialitaClinicaConsulenza {
            get {
                return this.codiceSpecialitaClinicaConsulenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.codiceSpecialitaClinicaConsulenzaField, value) != true)) {
                    this.codiceSpecialitaClinicaConsulenzaField = value;
                    this.RaisePropertyChanged("codiceSpecialitaClinicaConsulenza");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descQuesitoDiagnConsulenza {
            get {
                return this.descQuesitoDiagnConsulenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.descQuesitoDiagnConsulenzaField, value) != true)) {
                    this.descQuesitoDiagnConsulenzaField = value;
                    this.RaisePropertyChanged("descQuesitoDiagnConsulenza");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descRefertoConsulenza {
            get {
                return this.descRefertoConsulenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.descRefertoConsulenzaField, value) != true)) {
                    this.descRefertoConsulenzaField = value;
                    this.RaisePropertyChanged("descRefertoConsulenza");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descRepartoConsulenza {
            get {
                return this.descRepartoConsulenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.descRepartoConsulenzaField, value) != true)) {
                    this.descRepartoConsulenzaField = value;
                    this.RaisePropertyChanged("descRepartoConsulenza");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public elencoPrestazioniInConsulenza elencoPrestazioniInConsulenza {
            get {
                return this.elencoPrestazioniInConsulenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.elencoPrestazioniInConsulenzaField, value) != true)) {
                    this.elencoPrestazioniInConsulenzaField = value;
                    this.RaisePropertyChanged("elencoPrestazioniInConsulenza");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string numeroConsulenza {
            get {
                return this.numeroConsulenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.numeroConsulenzaField, value) != true)) {
                    this.numeroConsulenzaField = value;
                    this.RaisePropertyChanged("numeroConsulenza");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string progRepartoConsulenza {
            get {
                return this.progRepartoConsulenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.progRepartoConsulenzaField, value) != true)) {
                    this.progRepartoConsulenzaField = value;
                    this.RaisePropertyChanged("progRepartoConsulenza");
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
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="elencoPrestazioniInConsulenza", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/", ItemName="prestazioneInConsulenza")]
    public class elencoPrestazioniInConsulenza : System.Collections.Generic.List<prestazioneInConsulenza> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="prestazioneInConsulenza", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class prestazioneInConsulenza : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codicePrestazioneInConsulenzaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descrizionePrestazioneInConsulenzaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string numeroSedutePrestazioneInConsulenzaField;
        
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
        public string codicePrestazioneInConsulenza {
            get {
                return this.codicePrestazioneInConsulenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.codicePrestazioneInConsulenzaField, value) != true)) {
                    this.codicePrestazioneInConsulenzaField = value;
                    this.RaisePropertyChanged("codicePrestazioneInConsulenza");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descrizionePrestazioneInConsulenza {
            get {
                return this.descrizionePrestazioneInConsulenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.descrizionePrestazioneInConsulenzaField, value) != true)) {
                    this.descrizionePrestazioneInConsulenzaField = value;
                    this.RaisePropertyChanged("descrizionePrestazioneInConsulenza");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string numeroSedutePrestazioneInConsulenza {
            get {
                return this.numeroSedutePrestazioneInConsulenzaField;
            }
            set {
                if ((object.ReferenceEquals(this.numeroSedutePrestazioneInConsulenzaField, value) != true)) {
                    this.numeroSedutePrestazioneInConsulenzaField = value;
                    this.RaisePropertyChanged("numeroSedutePrestazioneInConsulenza");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="prestazioneEmergenza", Namespace="www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/")]
    public class prestazioneEmergenza : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string codicePrestazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string descrizionePrestazioneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string numeroSedutePrestazioneField;
        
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
        public string codicePrestazione {
            get {
                return this.codicePrestazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.codicePrestazioneField, value) != true)) {
                    this.codicePrestazioneField = value;
                    this.RaisePropertyChanged("codicePrestazione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string descrizionePrestazione {
            get {
                return this.descrizionePrestazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.descrizionePrestazioneField, value) != true)) {
                    this.descrizionePrestazioneField = value;
                    this.RaisePropertyChanged("descrizionePrestazione");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string numeroSedutePrestazione {
            get {
                return this.numeroSedutePrestazioneField;
            }
            set {
                if ((object.ReferenceEquals(this.numeroSedutePrestazioneField, value) != true)) {
                    this.numeroSedutePrestazioneField = value;
                    this.RaisePropertyChanged("numeroSedutePrestazione");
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
