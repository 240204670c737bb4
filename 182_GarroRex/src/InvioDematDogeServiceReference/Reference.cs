namespace GarroRex.InvioDematDogeServiceReference {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="invioPrescrittoPTPortBinding", Namespace="http://invioprescritto.wsdl.dem.sanita.finanze.it")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SQR_S25CONTENT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StrucDocTitle))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(POCD_MT000040ClinicalDocument))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ANY1))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(anyHL7SegmentTYPE))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ERL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ELD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ICD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(JCC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LA1))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LA2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MA))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MOC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MOP))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MSG))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NA))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NDL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OCD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OSP))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PIP))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PLN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PPN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PRL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PTA))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QIP))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VH))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VID))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(VR))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(varies))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UVC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AD1))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CCD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CCP))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CD2))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CE1))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CF))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CNE))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CNN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DDI))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DIN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DLD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DLN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DLT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DR))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AUI))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DTN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ED1))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EI))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EIP))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RI))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WVI))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WVS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MO1))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NR))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CP))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TQ))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CX))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CWE))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SAD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XAD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RCD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QSC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RFR))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RMC))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RP))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RPT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OSD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PL))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SCV))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SPD))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SPS))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SRT))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TS1))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TX))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CSU))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XPN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XON))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XTN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(XCN))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(descrTestoLiberoNoteType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(periodtype))]
    public class InvioPrescrittoPTImplService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback invioPrescrittoOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public InvioPrescrittoPTImplService() {
            this.Url = global::GarroRex.Properties.Settings.Default.GarroRex_InvioDematDogeServiceReference_InvioPrescrittoPTImplService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public new string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        public event invioPrescrittoCompletedEventHandler invioPrescrittoCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://invioprescritto.wsdl.dem.sanita.finanze.it/InvioPrescritto", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("InvioPrescrittoRicevuta", Namespace="http://invioprescrittoricevuta.xsd.dem.sanita.finanze.it")]
        public InvioPrescrittoRicevuta invioPrescritto([System.Xml.Serialization.XmlElementAttribute(Namespace="http://invioprescrittorichiesta.xsd.dem.sanita.finanze.it")] InvioPrescrittoRichiesta InvioPrescrittoRichiesta) {
            object[] results = this.Invoke("invioPrescritto", new object[] {
                        InvioPrescrittoRichiesta});
            return ((InvioPrescrittoRicevuta)(results[0]));
        }
        
        public void invioPrescrittoAsync(InvioPrescrittoRichiesta InvioPrescrittoRichiesta) {
            this.invioPrescrittoAsync(InvioPrescrittoRichiesta, null);
        }
        
        public void invioPrescrittoAsync(InvioPrescrittoRichiesta InvioPrescrittoRichiesta, object userState) {
            if ((this.invioPrescrittoOperationCompleted == null)) {
                this.invioPrescrittoOperationCompleted = new System.Threading.SendOrPostCallback(this.OninvioPrescrittoOperationCompleted);
            }
            this.InvokeAsync("invioPrescritto", new object[] {
                        InvioPrescrittoRichiesta}, this.invioPrescrittoOperationCompleted, userState);
        }
        
        private void OninvioPrescrittoOperationCompleted(object arg) {
            if ((this.invioPrescrittoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.invioPrescrittoCompleted(this, new invioPrescrittoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://invioprescrittorichiesta.xsd.dem.sanita.finanze.it")]
    public class InvioPrescrittoRichiesta {
        
        private string pinCodeField;
        
        private string cfMedico1Field;
        
        private string cfMedico2Field;
        
        private string codRegioneField;
        
        private string codASLAoField;
        
        private string codStrutturaField;
        
        private string codSpecializzazioneField;
        
        private string testata1Field;
        
        private string testata2Field;
        
        private string nreField;
        
        private InvioPrescrittoRichiestaTipoRic tipoRicField;
        
        private bool tipoRicFieldSpecified;
        
        private string codiceAssField;
        
        private string cognNomeField;
        
        private string indirizzoField;
        
        private string oscuramDatiField;
        
        private string numTessSasnField;
        
        private string socNavigazField;
        
        private InvioPrescrittoRichiestaTipoPrescrizione tipoPrescrizioneField;
        
        private string ricettaInternaField;
        
        private object itemField;
        
        private string redditoField;
        
        private string codDiagnosiField;
        
        private string descrizioneDiagnosiField;
        
        private string dataCompilazioneField;
        
        private InvioPrescrittoRichiestaTipoVisita tipoVisitaField;
        
        private InvioPrescrittoRichiestaDispReg dispRegField;
        
        private string provAssistitoField;
        
        private string aslAssistitoField;
        
        private string indicazionePrescrField;
        
        private string altroField;
        
        private InvioPrescrittoRichiestaClassePriorita classePrioritaField;
        
        private bool classePrioritaFieldSpecified;
        
        private string statoEsteroField;
        
        private string istituzCompetenteField;
        
        private string numIdentPersField;
        
        private string numIdentTessField;
        
        private System.DateTime dataNascitaEsteroField;
        
        private bool dataNascitaEsteroFieldSpecified;
        
        private System.DateTime dataScadTesseraField;
        
        private bool dataScadTesseraFieldSpecified;
        
        private string confidentialityCodeField;
        
        private string sorgenteField;
        
        private dettaglioPrescrizioneType[] elencoDettagliPrescrizioniField;
        
        public string pinCode {
            get {
                return this.pinCodeField;
            }
            set {
                this.pinCodeField = value;
            }
        }
        
        public string cfMedico1 {
            get {
                return this.cfMedico1Field;
            }
            set {
                this.cfMedico1Field = value;
            }
        }
        
        public string cfMedico2 {
            get {
                return this.cfMedico2Field;
            }
            set {
                this.cfMedico2Field = value;
            }
        }
        
        public string codRegione {
            get {
                return this.codRegioneField;
            }
            set {
                this.codRegioneField = value;
            }
        }
        
        public string codASLAo {
            get {
                return this.codASLAoField;
            }
            set {
                this.codASLAoField = value;
            }
        }
        
        public string codStruttura {
            get {
                return this.codStrutturaField;
            }
            set {
                this.codStrutturaField = value;
            }
        }
        
        public string codSpecializzazione {
            get {
                return this.codSpecializzazioneField;
            }
            set {
                this.codSpecializzazioneField = value;
            }
        }
        
        public string testata1 {
            get {
                return this.testata1Field;
            }
            set {
                this.testata1Field = value;
            }
        }
        
        public string testata2 {
            get {
                return this.testata2Field;
            }
            set {
                this.testata2Field = value;
            }
        }
        
        public string nre {
            get {
                return this.nreField;
            }
            set {
                this.nreField = value;
            }
        }
        
        public InvioPrescrittoRichiestaTipoRic tipoRic {
            get {
                return this.tipoRicField;
            }
            set {
                this.tipoRicField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool tipoRicSpecified {
            get {
                return this.tipoRicFieldSpecified;
            }
            set {
                this.tipoRicFieldSpecified = value;
            }
        }
        
        public string codiceAss {
            get {
                return this.codiceAssField;
            }
            set {
                this.codiceAssField = value;
            }
        }
        
        public string cognNome {
            get {
                return this.cognNomeField;
            }
            set {
                this.cognNomeField = value;
            }
        }
        
        public string indirizzo {
            get {
                return this.indirizzoField;
            }
            set {
                this.indirizzoField = value;
            }
        }
        
        public string oscuramDati {
            get {
                return this.oscuramDatiField;
            }
            set {
                this.oscuramDatiField = value;
            }
        }
        
        public string numTessSasn {
            get {
                return this.numTessSasnField;
            }
            set {
                this.numTessSasnField = value;
            }
        }
        
        public string socNavigaz {
            get {
                return this.socNavigazField;
            }
            set {
                this.socNavigazField = value;
            }
        }
        
        public InvioPrescrittoRichiestaTipoPrescrizione tipoPrescrizione {
            get {
                return this.tipoPrescrizioneField;
            }
            set {
                this.tipoPrescrizioneField = value;
            }
        }
        
        public string ricettaInterna {
            get {
                return this.ricettaInternaField;
            }
            set {
                this.ricettaInternaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("codEsenzione", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("nonEsente", typeof(InvioPrescrittoRichiestaNonEsente))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        public string reddito {
            get {
                return this.redditoField;
            }
            set {
                this.redditoField = value;
            }
        }
        
        public string codDiagnosi {
            get {
                return this.codDiagnosiField;
            }
            set {
                this.codDiagnosiField = value;
            }
        }
        
        public string descrizioneDiagnosi {
            get {
                return this.descrizioneDiagnosiField;
            }
            set {
                this.descrizioneDiagnosiField = value;
            }
        }
        
        public string dataCompilazione {
            get {
                return this.dataCompilazioneField;
            }
            set {
                this.dataCompilazioneField = value;
            }
        }
        
        public InvioPrescrittoRichiestaTipoVisita tipoVisita {
            get {
                return this.tipoVisitaField;
            }
            set {
                this.tipoVisitaField = value;
            }
        }
        
        public InvioPrescrittoRichiestaDispReg dispReg {
            get {
                return this.dispRegField;
            }
            set {
                this.dispRegField = value;
            }
        }
        
        public string provAssistito {
            get {
                return this.provAssistitoField;
            }
            set {
                this.provAssistitoField = value;
            }
        }
        
        public string aslAssistito {
            get {
                return this.aslAssistitoField;
            }
            set {
                this.aslAssistitoField = value;
            }
        }
        
        public string indicazionePrescr {
            get {
                return this.indicazionePrescrField;
            }
            set {
                this.indicazionePrescrField = value;
            }
        }
        
        public string altro {
            get {
                return this.altroField;
            }
            set {
                this.altroField = value;
            }
        }
        
        public InvioPrescrittoRichiestaClassePriorita classePriorita {
            get {
                return this.classePrioritaField;
            }
            set {
                this.classePrioritaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool classePrioritaSpecified {
            get {
                return this.classePrioritaFieldSpecified;
            }
            set {
                this.classePrioritaFieldSpecified = value;
            }
        }
        
        public string statoEstero {
            get {
                return this.statoEsteroField;
            }
            set {
                this.statoEsteroField = value;
            }
        }
        
        public string istituzCompetente {
            get {
                return this.istituzCompetenteField;
            }
            set {
                this.istituzCompetenteField = value;
            }
        }
        
        public string numIdentPers {
            get {
                return this.numIdentPersField;
            }
            set {
                this.numIdentPersField = value;
            }
        }
        
        public string numIdentTess {
            get {
                return this.numIdentTessField;
            }
            set {
                this.numIdentTessField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataNascitaEstero {
            get {
                return this.dataNascitaEsteroField;
            }
            set {
                this.dataNascitaEsteroField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataNascitaEsteroSpecified {
            get {
                return this.dataNascitaEsteroFieldSpecified;
            }
            set {
                this.dataNascitaEsteroFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime dataScadTessera {
            get {
                return this.dataScadTesseraField;
            }
            set {
                this.dataScadTesseraField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dataScadTesseraSpecified {
            get {
                return this.dataScadTesseraFieldSpecified;
            }
            set {
                this.dataScadTesseraFieldSpecified = value;
            }
        }
        
        public string confidentialityCode {
            get {
                return this.confidentialityCodeField;
            }
            set {
                this.confidentialityCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("sorgente")]
        public string WDsorgente {
            get {
                return this.sorgenteField;
            }
            set {
                this.sorgenteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("DettaglioPrescrizione", Namespace="http://tipodati.xsd.dem.sanita.finanze.it", IsNullable=false)]
        public dettaglioPrescrizioneType[] ElencoDettagliPrescrizioni {
            get {
                return this.elencoDettagliPrescrizioniField;
            }
            set {
                this.elencoDettagliPrescrizioniField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tipodati.xsd.dem.sanita.finanze.it")]
    public class dettaglioPrescrizioneType {
        
        private string codProdPrestField;
        
        private string descrProdPrestField;
        
        private string codGruppoEquivalField;
        
        private string descrGruppoEquivalField;
        
        private string testoLiberoField;
        
        private object descrTestoLiberoNoteField;
        
        private string nonSostField;
        
        private string motivazNoteField;
        
        private string codMotivazioneField;
        
        private string notaProdField;
        
        private string quantitaField;
        
        private string prescrizione1Field;
        
        private object prescrizione2Field;
        
        private string codCatalogoPrescrField;
        
        private string tipoAccessoField;
        
        private string numeroNotaField;
        
        private string condErogabilitaField;
        
        private string approprPrescrittivaField;
        
        private string patologiaField;
        
        private string numsedulteField;
        
        public string codProdPrest {
            get {
                return this.codProdPrestField;
            }
            set {
                this.codProdPrestField = value;
            }
        }
        
        public string descrProdPrest {
            get {
                return this.descrProdPrestField;
            }
            set {
                this.descrProdPrestField = value;
            }
        }
        
        public string codGruppoEquival {
            get {
                return this.codGruppoEquivalField;
            }
            set {
                this.codGruppoEquivalField = value;
            }
        }
        
        public string descrGruppoEquival {
            get {
                return this.descrGruppoEquivalField;
            }
            set {
                this.descrGruppoEquivalField = value;
            }
        }
        
        public string testoLibero {
            get {
                return this.testoLiberoField;
            }
            set {
                this.testoLiberoField = value;
            }
        }
        
        public object descrTestoLiberoNote {
            get {
                return this.descrTestoLiberoNoteField;
            }
            set {
                this.descrTestoLiberoNoteField = value;
            }
        }
        
        public string nonSost {
            get {
                return this.nonSostField;
            }
            set {
                this.nonSostField = value;
            }
        }
        
        public string motivazNote {
            get {
                return this.motivazNoteField;
            }
            set {
                this.motivazNoteField = value;
            }
        }
        
        public string codMotivazione {
            get {
                return this.codMotivazioneField;
            }
            set {
                this.codMotivazioneField = value;
            }
        }
        
        public string notaProd {
            get {
                return this.notaProdField;
            }
            set {
                this.notaProdField = value;
            }
        }
        
        public string quantita {
            get {
                return this.quantitaField;
            }
            set {
                this.quantitaField = value;
            }
        }
        
        public string prescrizione1 {
            get {
                return this.prescrizione1Field;
            }
            set {
                this.prescrizione1Field = value;
            }
        }
        
        public object prescrizione2 {
            get {
                return this.prescrizione2Field;
            }
            set {
                this.prescrizione2Field = value;
            }
        }
        
        public string codCatalogoPrescr {
            get {
                return this.codCatalogoPrescrField;
            }
            set {
                this.codCatalogoPrescrField = value;
            }
        }
        
        public string tipoAccesso {
            get {
                return this.tipoAccessoField;
            }
            set {
                this.tipoAccessoField = value;
            }
        }
        
        public string numeroNota {
            get {
                return this.numeroNotaField;
            }
            set {
                this.numeroNotaField = value;
            }
        }
        
        public string condErogabilita {
            get {
                return this.condErogabilitaField;
            }
            set {
                this.condErogabilitaField = value;
            }
        }
        
        public string approprPrescrittiva {
            get {
                return this.approprPrescrittivaField;
            }
            set {
                this.approprPrescrittivaField = value;
            }
        }
        
        public string patologia {
            get {
                return this.patologiaField;
            }
            set {
                this.patologiaField = value;
            }
        }
        
        public string numsedute {
            get {
                return this.numsedulteField;
            }
            set {
                this.numsedulteField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2612.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="SQR_S25.CONTENT", Namespace="urn:hl7-org:v2xml")]
    public class SQR_S25CONTENT {
        
        private MSHCONTENT mSHField;
        
        private MSACONTENT mSAField;
        
        private ERRCONTENT[] eRRField;
        
        private QAKCONTENT qAKField;
        
        private SQR_S25SCHEDULECONTENT[] sQR_S25SCHEDULEField;
        
        private DSCCONTENT dSCField;
        
        public MSHCONTENT MSH {
            get {
                return this.mSHField;
            }
            set {
                this.mSHField = value;
            }
        }
        
        public MSACONTENT MSA {
            get {
                return this.mSAField;
            }
            set {
                this.mSAField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ERR")]
        public ERRCONTENT[] ERR {
            get {
                return this.eRRField;
            }
            set {
                this.eRRField = value;
            }
        }
        
        public QAKCONTENT QAK {
            get {
                return this.qAKField;
            }
            set {
                this.qAKField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("SQR_S25.SCHEDULE")]
        public SQR_S25SCHEDULECONTENT[] SQR_S25SCHEDULE {
            get {
                return this.sQR_S25SCHEDULEField;
            }
            set {
                this.sQR_S25SCHEDULEField = value;
            }
        }
        
        public DSCCONTENT DSC {
            get {
                return this.dSCField;
            }
            set {
                this.dSCField = value;
            }
        }
    }
}
