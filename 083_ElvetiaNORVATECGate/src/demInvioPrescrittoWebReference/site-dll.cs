namespace Elvetia.NORVATEC.Gate.demInvioPrescrittoWebReference {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tipodati.xsd.dem.sanita.norlebex.it-v1.0")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tipodati.xsd.dem.sanita.norlebex.it-v1.0")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tipodati.xsd.dem.sanita.norlebex.it-v1.0")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class notaType {
        
        private string progrPrescField;
        
        private string codProdPrestField;
        
        private string tipoAmbulatorioField;
        
        public string progrPresc {
            get {
                return this.progrPrescField;
            }
            set {
                this.progrPrescField = value;
            }
        }
        
        public string codProdPrest {
            get {
                return this.codProdPrestField;
            }
            set {
                this.codProdPrestField = value;
            }
        }
        
        public string tipoAmbulatorio {
            get {
                return this.tipoAmbulatorioField;
            }
            set {
                this.tipoAmbulatorioField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tipodati.xsd.dem.sanita.norlebex.it-v1.0")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tipodati.xsd.dem.sanita.norlebex.it-v1.0")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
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
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://invioprescrittoricevuta.xsd.dem.sanita.norlebex.it-v1.0")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InvioPrescrittoRicevuta {
        
        private string nreField;
        
        private string codAutenticazioneField;
        
        private string dataInserimentoField;
        
        private string codEsitoInserimentoField;
        
        private erroreRicettaType[] elencoErroriRicetteField;

        private comunicazioneType[] elencoComunicazioniField;

        private notaType[] elencoNotaField;
        
        private string flagPromemoriaField;
        
        private byte[] pdfPromemoriaField;
        
        public string nre {
            get {
                return this.nreField;
            }
            set {
                this.nreField = value;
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
        
        public string codEsitoInserimento {
            get {
                return this.codEsitoInserimentoField;
            }
            set {
                this.codEsitoInserimentoField = value;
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
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Nota", Namespace="http://tipodati.xsd.dem.sanita.norlebex.it-v1.0", IsNullable=false)]
        public notaType[] ElencoNota {
            get {
                return this.elencoNotaField;
            }
            set {
                this.elencoNotaField = value;
            }
        }
        
        public string flagPromemoria {
            get {
                return this.flagPromemoriaField;
            }
            set {
                this.flagPromemoriaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] pdfPromemoria {
            get {
                return this.pdfPromemoriaField;
            }
            set {
                this.pdfPromemoriaField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InvioPrescrittoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal InvioPrescrittoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public InvioPrescrittoRicevuta Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((InvioPrescrittoRicevuta)(this.results[0]));
            }
        }
    }
}
namespace Elvetia.NORVATEC.Gate.demInvioPrescrittoNSSNWebReference {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="invioPrescrittoRicettaBiancaBinding", Namespace="http://invioprescrittoricettabianca.wsdl.ricettabianca.sanita.norlebex.it-1.0")]
    public class invioPrescrittoRicettaBianca : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback CallinvioPrescrittoRicettaBiancaOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public invioPrescrittoRicettaBianca() {
            this.Url = global::Elvetia.NORVATEC.Gate.Properties.Settings.Default.DEMAT_NORLEBEX_demInvioPrescrittoNSSNWebReference_invioPrescrittoRicettaBianca;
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
        
        public event CallinvioPrescrittoRicettaBiancaCompletedEventHandler CallinvioPrescrittoRicettaBiancaCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://invioprescrittoricettabianca.wsdl.ricettabianca.sanita.norlebex.it-1.0/invioPre" +
            "scrittoRicettaBianca", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [TraceExtension.TraceExtensionAttribute()]
        [return: System.Xml.Serialization.XmlElementAttribute("InvioPrescrittoRicettaBiancaRicevuta", Namespace="http://invioprescrittoricettabiancaricevuta.xsd.ricettabianca.sanita.norlebex.it-1.0")]
        public InvioPrescrittoRicettaBiancaRicevuta CallinvioPrescrittoRicettaBianca([System.Xml.Serialization.XmlElementAttribute(Namespace="http://invioprescrittoricettabiancarichiesta.xsd.ricettabianca.sanita.norlebex.it-1.0")] InvioPrescrittoRicettaBiancaRichiesta InvioPrescrittoRicettaBiancaRichiesta) {
            object[] results = this.Invoke("CallinvioPrescrittoRicettaBianca", new object[] {
                        InvioPrescrittoRicettaBiancaRichiesta});
            return ((InvioPrescrittoRicettaBiancaRicevuta)(results[0]));
        }
        
        public void CallinvioPrescrittoRicettaBiancaAsync(InvioPrescrittoRicettaBiancaRichiesta InvioPrescrittoRicettaBiancaRichiesta) {
            this.CallinvioPrescrittoRicettaBiancaAsync(InvioPrescrittoRicettaBiancaRichiesta, null);
        }
        
        public void CallinvioPrescrittoRicettaBiancaAsync(InvioPrescrittoRicettaBiancaRichiesta InvioPrescrittoRicettaBiancaRichiesta, object userState) {
            if ((this.CallinvioPrescrittoRicettaBiancaOperationCompleted == null)) {
                this.CallinvioPrescrittoRicettaBiancaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCallinvioPrescrittoRicettaBiancaOperationCompleted);
            }
            this.InvokeAsync("CallinvioPrescrittoRicettaBianca", new object[] {
                        InvioPrescrittoRicettaBiancaRichiesta}, this.CallinvioPrescrittoRicettaBiancaOperationCompleted, userState);
        }
        
        private void OnCallinvioPrescrittoRicettaBiancaOperationCompleted(object arg) {
            if ((this.CallinvioPrescrittoRicettaBiancaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CallinvioPrescrittoRicettaBiancaCompleted(this, new CallinvioPrescrittoRicettaBiancaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://invioprescrittoricettabiancarichiesta.xsd.ricettabianca.sanita.norlebex.it-1.0" +
        "")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class InvioPrescrittoRicettaBiancaRichiesta {
        
        private string pinCodeField;
        
        private string cfMedicoField;
        
        private string codRegioneField;
        
        private string codASLAoField;
        
        private string codStrutturaField;
        
        private string codSpecializzazioneField;
        
        private string specialClinicaField;
        
        private string numIscrizAlboField;
        
        private string indirMedicoField;
        
        private string telefMedicoField;
        
        private string testata1Field;
        
        private string testata2Field;
        
        private string codicePazienteField;
        
        private string cognNomeField;
        
        private string indirizzoField;
        
        private string tipoPrescrizioneField;
        
        private string codDiagnosiField;
        
        private string descrDiagnosiField;
        
        private string dataCompilazioneField;
        
        private opzioniType[] opzioniRequestField;

        private dettaglioPrescrizioneRicettaBiancaType[] dettaglioPrescrizioneRicettaBiancaField;

        private string prodottoCmeField;
        
        public string pinCode {
            get {
                return this.pinCodeField;
            }
            set {
                this.pinCodeField = value;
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
        
        public string specialClinica {
            get {
                return this.specialClinicaField;
            }
            set {
                this.specialClinicaField = value;
            }
        }
        
        public string numIscrizAlbo {
            get {
                return this.numIscrizAlboField;
            }
            set {
                this.numIscrizAlboField = value;
            }
        }
        
        public string indirMedico {
            get {
                return this.indirMedicoField;
            }
            set {
                this.indirMedicoField = value;
            }
        }
        
        public string telefMedico {
            get {
                return this.telefMedicoField;
            }
            set {
                this.telefMedicoField = value;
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
        
        public string codicePaziente {
            get {
                return this.codicePazienteField;
            }
            set {
                this.codicePazienteField = value;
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
        
        public string tipoPrescrizione {
            get {
                return this.tipoPrescrizioneField;
            }
            set {
                this.tipoPrescrizioneField = value;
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
        
        public string descrDiagnosi {
            get {
                return this.descrDiagnosiField;
            }
            set {
                this.descrDiagnosiField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute("opzioniRequest")]
        public opzioniType[] opzioniRequest {
            get {
                return this.opzioniRequestField;
            }
            set {
                this.opzioniRequestField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("dettaglioPrescrizioneRicettaBianca")]
        public dettaglioPrescrizioneRicettaBiancaType[] dettaglioPrescrizioneRicettaBianca {
            get {
                return this.dettaglioPrescrizioneRicettaBiancaField;
            }
            set {
                this.dettaglioPrescrizioneRicettaBiancaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://tipodatiinvioprescrittoricettabianca.xsd.ricettabianca.sanita.norlebex.it-1.0")]
        public string prodottoCme {
            get {
                return this.prodottoCmeField;
            }
            set {
                this.prodottoCmeField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tipodatiinvioprescrittoricettabianca.xsd.ricettabianca.sanita.norlebex.it-1.0")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class opzioniType {
        
        private string chiaveField;
        
        private string valoreField;
        
        private string tipoField;
        
        public string chiave {
            get {
                return this.chiaveField;
            }
            set {
                this.chiaveField = value;
            }
        }
        
        public string valore {
            get {
                return this.valoreField;
            }
            set {
                this.valoreField = value;
            }
        }
        
        public string tipo {
            get {
                return this.tipoField;
            }
            set {
                this.tipoField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tipodatiinvioprescrittoricettabianca.xsd.ricettabianca.sanita.norlebex.it-1.0")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tipodatiinvioprescrittoricettabianca.xsd.ricettabianca.sanita.norlebex.it-1.0")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class erroreRicettaType {
        
        private string codEsitoField;
        
        private string esitoField;
        
        private string identificativoProdPrestField;
        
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
        
        public string identificativoProdPrest {
            get {
                return this.identificativoProdPrestField;
            }
            set {
                this.identificativoProdPrestField = value;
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
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tipodatiinvioprescrittoricettabianca.xsd.ricettabianca.sanita.norlebex.it-1.0")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class dettaglioPrescrizioneRicettaBiancaType {
        
        private string codProdPrestField;
        
        private string descrProdPrestField;
        
        private string codGruppoEquivalField;
        
        private string descrGruppoEquivalField;
        
        private string nonSostField;
        
        private bool nonSostFieldSpecified;
        
        private codMotivazNonSostType codMotivazNonSostField;
        
        private bool codMotivazNonSostFieldSpecified;
        
        private tdlType tdlField;
        
        private string descrTestoLiberoNoteField;
        
        private string quantitaField;
        
        private string posologiaField;
        
        private string durataTrattamentoField;

        private string modalitaImpiegoField;
        
        private string preparazFarmaceuticaField;
        
        private string numRipetibilitaField;
        
        private string validitaFarmField;
        
        private string prescrizione1Field;
        
        private string prescrizione2Field;
        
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
        
        public string nonSost {
            get {
                return this.nonSostField;
            }
            set {
                this.nonSostField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nonSostSpecified {
            get {
                return this.nonSostFieldSpecified;
            }
            set {
                this.nonSostFieldSpecified = value;
            }
        }
        
        public codMotivazNonSostType codMotivazNonSost {
            get {
                return this.codMotivazNonSostField;
            }
            set {
                this.codMotivazNonSostField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool codMotivazNonSostSpecified {
            get {
                return this.codMotivazNonSostFieldSpecified;
            }
            set {
                this.codMotivazNonSostFieldSpecified = value;
            }
        }
        
        public tdlType tdl {
            get {
                return this.tdlField;
            }
            set {
                this.tdlField = value;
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
        
        public string quantita {
            get {
                return this.quantitaField;
            }
            set {
                this.quantitaField = value;
            }
        }
        
        public string posologia {
            get {
                return this.posologiaField;
            }
            set {
                this.posologiaField = value;
            }
        }
        
        public string durataTrattamento {
            get {
                return this.durataTrattamentoField;
            }
            set {
                this.durataTrattamentoField = value;
            }
        }
        
        public string modalitaImpiego {
            get {
                return this.modalitaImpiegoField;
            }
            set {
                this.modalitaImpiegoField = value;
            }
        }
        
        public string preparazFarmaceutica {
            get {
                return this.preparazFarmaceuticaField;
            }
            set {
                this.preparazFarmaceuticaField = value;
            }
        }
        
        public string numRipetibilita {
            get {
                return this.numRipetibilitaField;
            }
            set {
                this.numRipetibilitaField = value;
            }
        }
        
        public string validitaFarm {
            get {
                return this.validitaFarmField;
            }
            set {
                this.validitaFarmField = value;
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
    }
}
