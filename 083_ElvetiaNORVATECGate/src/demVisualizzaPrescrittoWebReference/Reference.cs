namespace Elvetia.NORVATEC.Gate.demVisualizzaPrescrittoWebReference {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="inboundGatewayVisualizzaPrescrittoSoap11_v1.0", Namespace="http://visualizzaprescrittorichiesta.xsd.dem.sanita.norlebex.it-v1")]
    public class inboundGatewayVisualizzaPrescrittoService_v10 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback VisualizzaPrescrittoOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public inboundGatewayVisualizzaPrescrittoService_v10() {
            this.Url = global::Elvetia.NORVATEC.Gate.Properties.Settings.Default.DEMAT_NORLEBEX_demVisualizzaPrescrittoWebReference_inboundGatewayVisualizzaPrescrittoService_v1_0;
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
        
        public event VisualizzaPrescrittoCompletedEventHandler VisualizzaPrescrittoCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [TraceExtension.TraceExtensionAttribute()]
        [return: System.Xml.Serialization.XmlElementAttribute("VisualizzaPrescrittoRicevuta", Namespace="http://visualizzaprescrittoricevuta.xsd.dem.sanita.norlebex.it-v1.0")]
        public VisualizzaPrescrittoRicevuta VisualizzaPrescritto([System.Xml.Serialization.XmlElementAttribute(Namespace="http://visualizzaprescrittorichiesta.xsd.dem.sanita.norlebex.it-v1.0")] VisualizzaPrescrittoRichiesta VisualizzaPrescrittoRichiesta) {
            object[] results = this.Invoke("VisualizzaPrescritto", new object[] {
                        VisualizzaPrescrittoRichiesta});
            return ((VisualizzaPrescrittoRicevuta)(results[0]));
        }
        
        public void VisualizzaPrescrittoAsync(VisualizzaPrescrittoRichiesta VisualizzaPrescrittoRichiesta) {
            this.VisualizzaPrescrittoAsync(VisualizzaPrescrittoRichiesta, null);
        }
        
        public void VisualizzaPrescrittoAsync(VisualizzaPrescrittoRichiesta VisualizzaPrescrittoRichiesta, object userState) {
            if ((this.VisualizzaPrescrittoOperationCompleted == null)) {
                this.VisualizzaPrescrittoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnVisualizzaPrescrittoOperationCompleted);
            }
            this.InvokeAsync("VisualizzaPrescritto", new object[] {
                        VisualizzaPrescrittoRichiesta}, this.VisualizzaPrescrittoOperationCompleted, userState);
        }
        
        private void OnVisualizzaPrescrittoOperationCompleted(object arg) {
            if ((this.VisualizzaPrescrittoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.VisualizzaPrescrittoCompleted(this, new VisualizzaPrescrittoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://visualizzaprescrittorichiesta.xsd.dem.sanita.norlebex.it-v1.0")]
    public class VisualizzaPrescrittoRichiesta {
        
        private string pinCodeField;
        
        private string nreField;
        
        private string cfMedicoField;
        
        private string prodottoCmeField;
        
        public string pinCode {
            get {
                return this.pinCodeField;
            }
            set {
                this.pinCodeField = value;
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
        
        public string cfMedico {
            get {
                return this.cfMedicoField;
            }
            set {
                this.cfMedicoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://tipodati.xsd.dem.sanita.norlebex.it-v1.0")]
        public string prodottoCme {
            get {
                return this.prodottoCmeField;
            }
            set {
                this.prodottoCmeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://visualizzaprescrittoricevuta.xsd.dem.sanita.norlebex.it-v1.0")]
    public class VisualizzaPrescrittoRicevuta {
        
        private string nreField;
        
        private string cfMedico1Field;
        
        private string cfMedico2Field;
        
        private string codRegioneField;
        
        private string codASLAoField;
        
        private string codStrutturaField;
        
        private string codSpecializzazioneField;

        private string testata1Field;
        
        private string testata2Field;
        
        private string tipoRicField;
        
        private string codiceAssField;
        
        private string cognNomeField;
        
        private string indirizzoField;
        
        private string oscuramDatiField;
        
        private string numTessSasnField;
        
        private string socNavigazField;
        
        private string tipoPrescrizioneField;
        
        private string ricettaInternaField;
        
        private string codEsenzioneField;
        
        private string nonEsenteField;
        
        private string redditoField;
        
        private string codDiagnosiField;
        
        private string descrizioneDiagnosiField;
        
        private string dataCompilazioneField;
        
        private string tipoVisitaField;
        
        private string dispRegField;
        
        private string provAssistitoField;
        
        private string aslAssistitoField;
        
        private string indicazionePrescrField;
        
        private string altroField;
        
        private string classePrioritaField;
        
        private string statoEsteroField;
        
        private string istituzCompetenteField;
        
        private string numIdentPersField;
        
        private string numIdentTessField;
        
        private string dataNascitaEsteroField;
        
        private string dataScadTesseraField;

        private elencoDettagliPrescrizioniType elencoDettagliPrescrizioniField;
        
        private string statoProcessoField;
        
        private string codAutenticazioneField;
        
        private string dataInserimentoField;
        
        private string codEsitoVisualizzazioneField;
        
        private erroreRicettaType[] elencoErroriRicetteField;
        
        private comunicazioneType[] elencoComunicazioniField;
        
        public string nre {
            get {
                return this.nreField;
            }
            set {
                this.nreField = value;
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
        
        public string tipoRic {
            get {
                return this.tipoRicField;
            }
            set {
                this.tipoRicField = value;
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
        
        public string tipoPrescrizione {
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
        
        public string codEsenzione {
            get {
                return this.codEsenzioneField;
            }
            set {
                this.codEsenzioneField = value;
            }
        }
        
        public string nonEsente {
            get {
                return this.nonEsenteField;
            }
            set {
                this.nonEsenteField = value;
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
        
        public string tipoVisita {
            get {
                return this.tipoVisitaField;
            }
            set {
                this.tipoVisitaField = value;
            }
        }
        
        public string dispReg {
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
        
        public string classePriorita {
            get {
                return this.classePrioritaField;
            }
            set {
                this.classePrioritaField = value;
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
        
        public string dataNascitaEstero {
            get {
                return this.dataNascitaEsteroField;
            }
            set {
                this.dataNascitaEsteroField = value;
            }
        }
        
        public string dataScadTessera {
            get {
                return this.dataScadTesseraField;
            }
            set {
                this.dataScadTesseraField = value;
            }
        }

        public elencoDettagliPrescrizioniType ElencoDettagliPrescrizioni {
            get {
                return this.elencoDettagliPrescrizioniField;
            }
            set {
                this.elencoDettagliPrescrizioniField = value;
            }
        }
        
        public string statoProcesso {
            get {
                return this.statoProcessoField;
            }
            set {
                this.statoProcessoField = value;
            }
        }
        
        public string codAutenticazione {
            get {
                return this.codAutenticazioneField;
            }
            set {
                this.codAutenticazioneField = value;
            }
        }
        
        public string dataInserimento {
            get {
                return this.dataInserimentoField;
            }
            set {
                this.dataInserimentoField = value;
            }
        }
        
        public string codEsitoVisualizzazione {
            get {
                return this.codEsitoVisualizzazioneField;
            }
            set {
                this.codEsitoVisualizzazioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("ErroreRicetta", Namespace="http://tipodati.xsd.dem.sanita.norlebex.it-v1.0", IsNullable=false)]
        public erroreRicettaType[] ElencoErroriRicette {
            get {
                return this.elencoErroriRicetteField;
            }
            set {
                this.elencoErroriRicetteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Comunicazione", Namespace="http://tipodati.xsd.dem.sanita.norlebex.it-v1.0", IsNullable=false)]
        public comunicazioneType[] ElencoComunicazioni {
            get {
                return this.elencoComunicazioniField;
            }
            set {
                this.elencoComunicazioniField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tipodati.xsd.dem.sanita.norlebex.it-v1.0")]
    public class dettaglioPrescrizioneType {
        
        private string codProdPrestField;
        
        private string descrProdPrestField;
        
        private string codGruppoEquivalField;
        
        private string descrGruppoEquivalField;
        
        private string testoLiberoField;
        
        private string descrTestoLiberoNoteField;
        
        private string nonSostField;
        
        private string motivazNoteField;
        
        private string codMotivazioneField;
        
        private string notaProdField;
        
        private string quantitaField;
        
        private string prescrizione1Field;
        
        private string prescrizione2Field;
        
        private string codCatalogoPrescrField;
        
        private string tipoAccessoField;
        
        private string numeroNotaField;
        
        private string condErogabilitaField;
        
        private string approprPrescrittivaField;
        
        private string patologiaField;
        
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
        
        public string descrTestoLiberoNote {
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
        
        public string prescrizione2 {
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
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tipodati.xsd.dem.sanita.norlebex.it-v1.0")]
    public class elencoDettagliPrescrizioniType {
        
        private dettaglioPrescrizioneType[] dettaglioPrescrizioneField;
        
        private string versioneCRField;
        
        [System.Xml.Serialization.XmlElementAttribute("DettaglioPrescrizione")]
        public dettaglioPrescrizioneType[] DettaglioPrescrizione {
            get {
                return this.dettaglioPrescrizioneField;
            }
            set {
                this.dettaglioPrescrizioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified)]
        public string versioneCR {
            get {
                return this.versioneCRField;
            }
            set {
                this.versioneCRField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tipodati.xsd.dem.sanita.norlebex.it-v1.0")]
    public class erroreRicettaType {
        
        private string codEsitoField;
        
        private string esitoField;
        
        private string progPrescField;
        
        private string tipoErroreField;
        
        public string codEsito {
            get {
                return this.codEsitoField;
            }
            set {
                this.codEsitoField = value;
            }
        }
        
        public string esito {
            get {
                return this.esitoField;
            }
            set {
                this.esitoField = value;
            }
        }
        
        public string progPresc {
            get {
                return this.progPrescField;
            }
            set {
                this.progPrescField = value;
            }
        }
        
        public string tipoErrore {
            get {
                return this.tipoErroreField;
            }
            set {
                this.tipoErroreField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tipodati.xsd.dem.sanita.norlebex.it-v1.0")]
    public class comunicazioneType {
        
        private string codiceField;
        
        private string messaggioField;
        
        public string codice {
            get {
                return this.codiceField;
            }
            set {
                this.codiceField = value;
            }
        }
        
        public string messaggio {
            get {
                return this.messaggioField;
            }
            set {
                this.messaggioField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VisualizzaPrescrittoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal VisualizzaPrescrittoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public VisualizzaPrescrittoRicevuta Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((VisualizzaPrescrittoRicevuta)(this.results[0]));
            }
        }
    }
}
