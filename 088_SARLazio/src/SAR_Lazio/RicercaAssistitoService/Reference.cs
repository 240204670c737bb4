#pragma warning disable 1591

namespace SAR_Lazio.RicercaAssistitoService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.450")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://simossTeam.sanita.finanze.it")]
    public partial class AssistitoDTO : BustaTS
    {
        
        private string codiceRitornoCicsInsField;
        
        private string descrizioneCodiceRitornoCicsInsField;
        
        private string esenzioniField;
        
        private string flgE111Field;
        
        private string flgEsenzioneField;
        
        private string flgStoricoField;
        
        private string esitoAssistitoField;
        
        private string descrizioneEsitoRicercaField;
        
        private string codiceEsitoInserimentoField;
        
        private string descrizioneEsitoInserimentoField;
        
        private string capResidenzaField;
        
        private string codiceAslAssistenzaField;
        
        private string codiceAslResidenzaAslField;
        
        private string codiceAslResidenzaATField;
        
        private string codiceFiscaleField;
        
        private string codiceFiscaleMedicoField;
        
        private string codiceRegioneAssistenzaField;
        
        private string codiceRegioneResidenzaAslField;
        
        private string codiceRegioneResidenzaATField;
        
        private string codiceRitornoCicsField;
        
        private string codiceTipoAssistitoField;
        
        private string codiceValidateField;
        
        private string cognomeField;
        
        private string cognomeMedicoField;
        
        private string comuneNascitaField;
        
        private string comuneResidenzaField;
        
        private string dataAssociazioneMedicoField;
        
        private string dataDecessoField;
        
        private string dataFineValiditaField;
        
        private string dataFineValiditaSSNField;
        
        private string dataInizioValiditaField;
        
        private string dataNascitaField;
        
        private string descrizioneAslAssistenzaField;
        
        private string descrizioneAslResidenzaAslField;
        
        private string descrizioneAslResidenzaATField;
        
        private string descrizioneCodiceRitornoCicsField;
        
        private string descrizioneCodiceTipoAssistitoField;
        
        private string descrizioneCodiceValidateField;
        
        private string descrizioneRegioneAssistenzaField;
        
        private string descrizioneRegioneResidenzaAslField;
        
        private string descrizioneRegioneResidenzaATField;
        
        private string indirizzoResidenzaField;
        
        private string motivazioneFineValiditaField;
        
        private string nomeField;
        
        private string nomeMedicoField;
        
        private string operazioneField;
        
        private string provinciaNascitaField;
        
        private string provinciaResidenzaField;
        
        private string sessoField;
        
        private string tipoAssistitoField;
        
        private string codiceComuneResidenzaField;
        
        private string codiceFineValiditaField;
        
        private string codiceMunicipioField;
        
        private string codiceAssistitoField;
        
        private string flgPrenotazioneTSField;
        
        private string flgTSField;
        
        private MessageObj[] listaMessaggiField;
        
        private string dataDissociazioneMedicoField;
        
        private string descrizioneEsitoAssistitoField;
        
        private System.Nullable<bool> isDatFinSSNIllimitataField;
        
        private System.Nullable<bool> isDatFinValIllimitataField;
        
        private System.Nullable<bool> isOperazioneValidaField;
        
        private string codiceAslEmittenteField;
        
        private string codiceRegioneEmittenteField;
        
        private string dataEmissioneTesseraField;
        
        private string dataFinValCertificatoField;
        
        private string dataIniValCertificatoField;
        
        private string dataRilascioCertificatoField;
        
        private string dataScadenzaTesseraField;
        
        private string dataSpedizioneTesseraField;
        
        private string descrizioneAslEmittenteField;
        
        private string descrizioneRegioneEmittenteField;
        
        private string identificazioneModuloField;
        
        private string istituzioneCompetenteField;
        
        private string numeroTesseraField;
        
        private string recapitoTesseraField;
        
        private string statoTesseraField;
        
        private string statoMembroRilascianteField;
        
        private string tipoTesseraField;
        
        private string codiceAslDestinazioneField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string codiceRitornoCicsIns {
            get {
                return this.codiceRitornoCicsInsField;
            }
            set {
                this.codiceRitornoCicsInsField = value;
                this.RaisePropertyChanged("codiceRitornoCicsIns");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string descrizioneCodiceRitornoCicsIns {
            get {
                return this.descrizioneCodiceRitornoCicsInsField;
            }
            set {
                this.descrizioneCodiceRitornoCicsInsField = value;
                this.RaisePropertyChanged("descrizioneCodiceRitornoCicsIns");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string esenzioni {
            get {
                return this.esenzioniField;
            }
            set {
                this.esenzioniField = value;
                this.RaisePropertyChanged("esenzioni");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public string flgE111 {
            get {
                return this.flgE111Field;
            }
            set {
                this.flgE111Field = value;
                this.RaisePropertyChanged("flgE111");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public string flgEsenzione {
            get {
                return this.flgEsenzioneField;
            }
            set {
                this.flgEsenzioneField = value;
                this.RaisePropertyChanged("flgEsenzione");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public string flgStorico {
            get {
                return this.flgStoricoField;
            }
            set {
                this.flgStoricoField = value;
                this.RaisePropertyChanged("flgStorico");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public string esitoAssistito {
            get {
                return this.esitoAssistitoField;
            }
            set {
                this.esitoAssistitoField = value;
                this.RaisePropertyChanged("esitoAssistito");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
        public string descrizioneEsitoRicerca {
            get {
                return this.descrizioneEsitoRicercaField;
            }
            set {
                this.descrizioneEsitoRicercaField = value;
                this.RaisePropertyChanged("descrizioneEsitoRicerca");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
        public string codiceEsitoInserimento {
            get {
                return this.codiceEsitoInserimentoField;
            }
            set {
                this.codiceEsitoInserimentoField = value;
                this.RaisePropertyChanged("codiceEsitoInserimento");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
        public string descrizioneEsitoInserimento {
            get {
                return this.descrizioneEsitoInserimentoField;
            }
            set {
                this.descrizioneEsitoInserimentoField = value;
                this.RaisePropertyChanged("descrizioneEsitoInserimento");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=10)]
        public string capResidenza {
            get {
                return this.capResidenzaField;
            }
            set {
                this.capResidenzaField = value;
                this.RaisePropertyChanged("capResidenza");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=11)]
        public string codiceAslAssistenza {
            get {
                return this.codiceAslAssistenzaField;
            }
            set {
                this.codiceAslAssistenzaField = value;
                this.RaisePropertyChanged("codiceAslAssistenza");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=12)]
        public string codiceAslResidenzaAsl {
            get {
                return this.codiceAslResidenzaAslField;
            }
            set {
                this.codiceAslResidenzaAslField = value;
                this.RaisePropertyChanged("codiceAslResidenzaAsl");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=13)]
        public string codiceAslResidenzaAT {
            get {
                return this.codiceAslResidenzaATField;
            }
            set {
                this.codiceAslResidenzaATField = value;
                this.RaisePropertyChanged("codiceAslResidenzaAT");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=14)]
        public string codiceFiscale {
            get {
                return this.codiceFiscaleField;
            }
            set {
                this.codiceFiscaleField = value;
                this.RaisePropertyChanged("codiceFiscale");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=15)]
        public string codiceFiscaleMedico {
            get {
                return this.codiceFiscaleMedicoField;
            }
            set {
                this.codiceFiscaleMedicoField = value;
                this.RaisePropertyChanged("codiceFiscaleMedico");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=16)]
        public string codiceRegioneAssistenza {
            get {
                return this.codiceRegioneAssistenzaField;
            }
            set {
                this.codiceRegioneAssistenzaField = value;
                this.RaisePropertyChanged("codiceRegioneAssistenza");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=17)]
        public string codiceRegioneResidenzaAsl {
            get {
                return this.codiceRegioneResidenzaAslField;
            }
            set {
                this.codiceRegioneResidenzaAslField = value;
                this.RaisePropertyChanged("codiceRegioneResidenzaAsl");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=18)]
        public string codiceRegioneResidenzaAT {
            get {
                return this.codiceRegioneResidenzaATField;
            }
            set {
                this.codiceRegioneResidenzaATField = value;
                this.RaisePropertyChanged("codiceRegioneResidenzaAT");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=19)]
        public string codiceRitornoCics {
            get {
                return this.codiceRitornoCicsField;
            }
            set {
                this.codiceRitornoCicsField = value;
                this.RaisePropertyChanged("codiceRitornoCics");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=20)]
        public string codiceTipoAssistito {
            get {
                return this.codiceTipoAssistitoField;
            }
            set {
                this.codiceTipoAssistitoField = value;
                this.RaisePropertyChanged("codiceTipoAssistito");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=21)]
        public string codiceValidate {
            get {
                return this.codiceValidateField;
            }
            set {
                this.codiceValidateField = value;
                this.RaisePropertyChanged("codiceValidate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=22)]
        public string cognome {
            get {
                return this.cognomeField;
            }
            set {
                this.cognomeField = value;
                this.RaisePropertyChanged("cognome");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=23)]
        public string cognomeMedico {
            get {
                return this.cognomeMedicoField;
            }
            set {
                this.cognomeMedicoField = value;
                this.RaisePropertyChanged("cognomeMedico");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=24)]
        public string comuneNascita {
            get {
                return this.comuneNascitaField;
            }
            set {
                this.comuneNascitaField = value;
                this.RaisePropertyChanged("comuneNascita");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=25)]
        public string comuneResidenza {
            get {
                return this.comuneResidenzaField;
            }
            set {
                this.comuneResidenzaField = value;
                this.RaisePropertyChanged("comuneResidenza");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=26)]
        public string dataAssociazioneMedico {
            get {
                return this.dataAssociazioneMedicoField;
            }
            set {
                this.dataAssociazioneMedicoField = value;
                this.RaisePropertyChanged("dataAssociazioneMedico");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=27)]
        public string dataDecesso {
            get {
                return this.dataDecessoField;
            }
            set {
                this.dataDecessoField = value;
                this.RaisePropertyChanged("dataDecesso");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=28)]
        public string dataFineValidita {
            get {
                return this.dataFineValiditaField;
            }
            set {
                this.dataFineValiditaField = value;
                this.RaisePropertyChanged("dataFineValidita");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=29)]
        public string dataFineValiditaSSN {
            get {
                return this.dataFineValiditaSSNField;
            }
            set {
                this.dataFineValiditaSSNField = value;
                this.RaisePropertyChanged("dataFineValiditaSSN");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=30)]
        public string dataInizioValidita {
            get {
                return this.dataInizioValiditaField;
            }
            set {
                this.dataInizioValiditaField = value;
                this.RaisePropertyChanged("dataInizioValidita");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=31)]
        public string dataNascita {
            get {
                return this.dataNascitaField;
            }
            set {
                this.dataNascitaField = value;
                this.RaisePropertyChanged("dataNascita");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=32)]
        public string descrizioneAslAssistenza {
            get {
                return this.descrizioneAslAssistenzaField;
            }
            set {
                this.descrizioneAslAssistenzaField = value;
                this.RaisePropertyChanged("descrizioneAslAssistenza");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=33)]
        public string descrizioneAslResidenzaAsl {
            get {
                return this.descrizioneAslResidenzaAslField;
            }
            set {
                this.descrizioneAslResidenzaAslField = value;
                this.RaisePropertyChanged("descrizioneAslResidenzaAsl");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=34)]
        public string descrizioneAslResidenzaAT {
            get {
                return this.descrizioneAslResidenzaATField;
            }
            set {
                this.descrizioneAslResidenzaATField = value;
                this.RaisePropertyChanged("descrizioneAslResidenzaAT");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=35)]
        public string descrizioneCodiceRitornoCics {
            get {
                return this.descrizioneCodiceRitornoCicsField;
            }
            set {
                this.descrizioneCodiceRitornoCicsField = value;
                this.RaisePropertyChanged("descrizioneCodiceRitornoCics");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=36)]
        public string descrizioneCodiceTipoAssistito {
            get {
                return this.descrizioneCodiceTipoAssistitoField;
            }
            set {
                this.descrizioneCodiceTipoAssistitoField = value;
                this.RaisePropertyChanged("descrizioneCodiceTipoAssistito");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=37)]
        public string descrizioneCodiceValidate {
            get {
                return this.descrizioneCodiceValidateField;
            }
            set {
                this.descrizioneCodiceValidateField = value;
                this.RaisePropertyChanged("descrizioneCodiceValidate");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=38)]
        public string descrizioneRegioneAssistenza {
            get {
                return this.descrizioneRegioneAssistenzaField;
            }
            set {
                this.descrizioneRegioneAssistenzaField = value;
                this.RaisePropertyChanged("descrizioneRegioneAssistenza");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=39)]
        public string descrizioneRegioneResidenzaAsl {
            get {
                return this.descrizioneRegioneResidenzaAslField;
            }
            set {
                this.descrizioneRegioneResidenzaAslField = value;
                this.RaisePropertyChanged("descrizioneRegioneResidenzaAsl");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=40)]
        public string descrizioneRegioneResidenzaAT {
            get {
                return this.descrizioneRegioneResidenzaATField;
            }
            set {
                this.descrizioneRegioneResidenzaATField = value;
                this.RaisePropertyChanged("descrizioneRegioneResidenzaAT");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=41)]
        public string indirizzoResidenza {
            get {
                return this.indirizzoResidenzaField;
            }
            set {
                this.indirizzoResidenzaField = value;
                this.RaisePropertyChanged("indirizzoResidenza");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=42)]
        public string motivazioneFineValidita {
            get {
                return this.motivazioneFineValiditaField;
            }
            set {
                this.motivazioneFineValiditaField = value;
                this.RaisePropertyChanged("motivazioneFineValidita");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=43)]
        public string nome {
            get {
                return this.nomeField;
            }
            set {
                this.nomeField = value;
                this.RaisePropertyChanged("nome");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=44)]
        public string nomeMedico {
            get {
                return this.nomeMedicoField;
            }
            set {
                this.nomeMedicoField = value;
                this.RaisePropertyChanged("nomeMedico");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=45)]
        public string operazione {
            get {
                return this.operazioneField;
            }
            set {
                this.operazioneField = value;
                this.RaisePropertyChanged("operazione");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=46)]
        public string provinciaNascita {
            get {
                return this.provinciaNascitaField;
            }
            set {
                this.provinciaNascitaField = value;
                this.RaisePropertyChanged("provinciaNascita");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=47)]
        public string provinciaResidenza {
            get {
                return this.provinciaResidenzaField;
            }
            set {
                this.provinciaResidenzaField = value;
                this.RaisePropertyChanged("provinciaResidenza");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=48)]
        public string sesso {
            get {
                return this.sessoField;
            }
            set {
                this.sessoField = value;
                this.RaisePropertyChanged("sesso");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=49)]
        public string tipoAssistito {
            get {
                return this.tipoAssistitoField;
            }
            set {
                this.tipoAssistitoField = value;
                this.RaisePropertyChanged("tipoAssistito");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=50)]
        public string codiceComuneResidenza {
            get {
                return this.codiceComuneResidenzaField;
            }
            set {
                this.codiceComuneResidenzaField = value;
                this.RaisePropertyChanged("codiceComuneResidenza");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=51)]
        public string codiceFineValidita {
            get {
                return this.codiceFineValiditaField;
            }
            set {
                this.codiceFineValiditaField = value;
                this.RaisePropertyChanged("codiceFineValidita");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=52)]
        public string codiceMunicipio {
            get {
                return this.codiceMunicipioField;
            }
            set {
                this.codiceMunicipioField = value;
                this.RaisePropertyChanged("codiceMunicipio");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=53)]
        public string codiceAssistito {
            get {
                return this.codiceAssistitoField;
            }
            set {
                this.codiceAssistitoField = value;
                this.RaisePropertyChanged("codiceAssistito");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=54)]
        public string flgPrenotazioneTS {
            get {
                return this.flgPrenotazioneTSField;
            }
            set {
                this.flgPrenotazioneTSField = value;
                this.RaisePropertyChanged("flgPrenotazioneTS");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=55)]
        public string flgTS {
            get {
                return this.flgTSField;
            }
            set {
                this.flgTSField = value;
                this.RaisePropertyChanged("flgTS");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("listaMessaggi", IsNullable=true, Order=56)]
        public MessageObj[] listaMessaggi {
            get {
                return this.listaMessaggiField;
            }
            set {
                this.listaMessaggiField = value;
                this.RaisePropertyChanged("listaMessaggi");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=57)]
        public string dataDissociazioneMedico {
            get {
                return this.dataDissociazioneMedicoField;
            }
            set {
                this.dataDissociazioneMedicoField = value;
                this.RaisePropertyChanged("dataDissociazioneMedico");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=58)]
        public string descrizioneEsitoAssistito {
            get {
                return this.descrizioneEsitoAssistitoField;
            }
            set {
                this.descrizioneEsitoAssistitoField = value;
                this.RaisePropertyChanged("descrizioneEsitoAssistito");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=59)]
        public System.Nullable<bool> isDatFinSSNIllimitata {
            get {
                return this.isDatFinSSNIllimitataField;
            }
            set {
                this.isDatFinSSNIllimitataField = value;
                this.RaisePropertyChanged("isDatFinSSNIllimitata");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=60)]
        public System.Nullable<bool> isDatFinValIllimitata {
            get {
                return this.isDatFinValIllimitataField;
            }
            set {
                this.isDatFinValIllimitataField = value;
                this.RaisePropertyChanged("isDatFinValIllimitata");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=61)]
        public System.Nullable<bool> isOperazioneValida {
            get {
                return this.isOperazioneValidaField;
            }
            set {
                this.isOperazioneValidaField = value;
                this.RaisePropertyChanged("isOperazioneValida");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=62)]
        public string codiceAslEmittente {
            get {
                return this.codiceAslEmittenteField;
            }
            set {
                this.codiceAslEmittenteField = value;
                this.RaisePropertyChanged("codiceAslEmittente");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=63)]
        public string codiceRegioneEmittente {
            get {
                return this.codiceRegioneEmittenteField;
            }
            set {
                this.codiceRegioneEmittenteField = value;
                this.RaisePropertyChanged("codiceRegioneEmittente");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=64)]
        public string dataEmissioneTessera {
            get {
                return this.dataEmissioneTesseraField;
            }
            set {
                this.dataEmissioneTesseraField = value;
                this.RaisePropertyChanged("dataEmissioneTessera");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=65)]
        public string dataFinValCertificato {
            get {
                return this.dataFinValCertificatoField;
            }
            set {
                this.dataFinValCertificatoField = value;
                this.RaisePropertyChanged("dataFinValCertificato");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=66)]
        public string dataIniValCertificato {
            get {
                return this.dataIniValCertificatoField;
            }
            set {
                this.dataIniValCertificatoField = value;
                this.RaisePropertyChanged("dataIniValCertificato");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=67)]
        public string dataRilascioCertificato {
            get {
                return this.dataRilascioCertificatoField;
            }
            set {
                this.dataRilascioCertificatoField = value;
                this.RaisePropertyChanged("dataRilascioCertificato");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=68)]
        public string dataScadenzaTessera {
            get {
                return this.dataScadenzaTesseraField;
            }
            set {
                this.dataScadenzaTesseraField = value;
                this.RaisePropertyChanged("dataScadenzaTessera");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=69)]
        public string dataSpedizioneTessera {
            get {
                return this.dataSpedizioneTesseraField;
            }
            set {
                this.dataSpedizioneTesseraField = value;
                this.RaisePropertyChanged("dataSpedizioneTessera");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=70)]
        public string descrizioneAslEmittente {
            get {
                return this.descrizioneAslEmittenteField;
            }
            set {
                this.descrizioneAslEmittenteField = value;
                this.RaisePropertyChanged("descrizioneAslEmittente");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=71)]
        public string descrizioneRegioneEmittente {
            get {
                return this.descrizioneRegioneEmittenteField;
            }
            set {
                this.descrizioneRegioneEmittenteField = value;
                this.RaisePropertyChanged("descrizioneRegioneEmittente");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=72)]
        public string identificazioneModulo {
            get {
                return this.identificazioneModuloField;
            }
            set {
                this.identificazioneModuloField = value;
                this.RaisePropertyChanged("identificazioneModulo");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=73)]
        public string istituzioneCompetente {
            get {
                return this.istituzioneCompetenteField;
            }
            set {
                this.istituzioneCompetenteField = value;
                this.RaisePropertyChanged("istituzioneCompetente");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=74)]
        public string numeroTessera {
            get {
                return this.numeroTesseraField;
            }
            set {
                this.numeroTesseraField = value;
                this.RaisePropertyChanged("numeroTessera");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=75)]
        public string recapitoTessera {
            get {
                return this.recapitoTesseraField;
            }
            set {
                this.recapitoTesseraField = value;
                this.RaisePropertyChanged("recapitoTessera");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=76)]
        public string statoTessera {
            get {
                return this.statoTesseraField;
            }
            set {
                this.statoTesseraField = value;
                this.RaisePropertyChanged("statoTessera");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=77)]
        public string statoMembroRilasciante {
            get {
                return this.statoMembroRilascianteField;
            }
            set {
                this.statoMembroRilascianteField = value;
                this.RaisePropertyChanged("statoMembroRilasciante");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=78)]
        public string tipoTessera {
            get {
                return this.tipoTesseraField;
            }
            set {
                this.tipoTesseraField = value;
                this.RaisePropertyChanged("tipoTessera");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=79)]
        public string codiceAslDestinazione {
            get {
                return this.codiceAslDestinazioneField;
            }
            set {
                this.codiceAslDestinazioneField = value;
                this.RaisePropertyChanged("codiceAslDestinazione");
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.450")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://simossTeam.sanita.finanze.it")]
    public partial class MessageObj : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string riferimentoField;
        
        private string codiceMessaggioField;
        
        private string descrizioneMessaggioField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=0)]
        public string riferimento {
            get {
                return this.riferimentoField;
            }
            set {
                this.riferimentoField = value;
                this.RaisePropertyChanged("riferimento");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=1)]
        public string codiceMessaggio {
            get {
                return this.codiceMessaggioField;
            }
            set {
                this.codiceMessaggioField = value;
                this.RaisePropertyChanged("codiceMessaggio");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public string descrizioneMessaggio {
            get {
                return this.descrizioneMessaggioField;
            }
            set {
                this.descrizioneMessaggioField = value;
                this.RaisePropertyChanged("descrizioneMessaggio");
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="interrogaArchivio", WrapperNamespace="http://simossTeam.sanita.finanze.it", IsWrapped=true)]
    public partial class interrogaArchivioRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://simossTeam.sanita.finanze.it", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public AssistitoDTO objTS;
        
        /// <remarks/>
        public interrogaArchivioRequest() {
        }
        
        /// <remarks/>
        public interrogaArchivioRequest(AssistitoDTO objTS) {
            this.objTS = objTS;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="interrogaArchivioResponse", WrapperNamespace="http://simossTeam.sanita.finanze.it", IsWrapped=true)]
    public partial class interrogaArchivioResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://simossTeam.sanita.finanze.it", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public AssistitoDTO interrogaArchivioReturn;
        
        /// <remarks/>
        public interrogaArchivioResponse() {
        }
        
        /// <remarks/>
        public interrogaArchivioResponse(AssistitoDTO interrogaArchivioReturn) {
            this.interrogaArchivioReturn = interrogaArchivioReturn;
        }
    }
}

#pragma warning restore 1591
