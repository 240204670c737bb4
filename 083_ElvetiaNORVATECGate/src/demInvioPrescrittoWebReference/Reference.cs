using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Elvetia.NORVATEC.Gate.demInvioPrescrittoWebReference {

    [GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="http://invioprescrittorichiesta.xsd.dem.sanita.norlebex.it-v1.0")]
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

        private string prodottoCmeField;
        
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="inboundGatewayInvioPrescrittoSoap11_v1.0", Namespace="http://invioprescrittorichiesta.xsd.dem.sanita.norlebex.it-v1")]
    public class inboundGatewayInvioPrescrittoService_v10 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback InvioPrescrittoOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public inboundGatewayInvioPrescrittoService_v10() {
            this.Url = global::Elvetia.NORVATEC.Gate.Properties.Settings.Default.DEMAT_NORLEBEX_demInvioPrescrittoWebReference_inboundGatewayInvioPrescrittoService_v1_0;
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
        
        public event InvioPrescrittoCompletedEventHandler InvioPrescrittoCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("InvioPrescrittoRicevuta", Namespace="http://invioprescrittoricevuta.xsd.dem.sanita.norlebex.it-v1.0")]
        [TraceExtension.TraceExtension()]
        public InvioPrescrittoRicevuta InvioPrescritto([System.Xml.Serialization.XmlElementAttribute(Namespace="http://invioprescrittorichiesta.xsd.dem.sanita.norlebex.it-v1.0")] InvioPrescrittoRichiesta InvioPrescrittoRichiesta) {
            object[] results = this.Invoke("InvioPrescritto", new object[] {
                        InvioPrescrittoRichiesta});
            return ((InvioPrescrittoRicevuta)(results[0]));
        }
        
        public void InvioPrescrittoAsync(InvioPrescrittoRichiesta InvioPrescrittoRichiesta) {
            this.InvioPrescrittoAsync(InvioPrescrittoRichiesta, null);
        }
        
        public void InvioPrescrittoAsync(InvioPrescrittoRichiesta InvioPrescrittoRichiesta, object userState) {
            if ((this.InvioPrescrittoOperationCompleted == null)) {
                this.InvioPrescrittoOperationCompleted = new System.Threading.SendOrPostCallback(this.OninvioPrescrittoOperationCompleted);
            }
            this.InvokeAsync("InvioPrescritto", new object[] {
                        InvioPrescrittoRichiesta}, this.InvioPrescrittoOperationCompleted, userState);
        }
        
        private void OninvioPrescrittoOperationCompleted(object arg) {
            if ((this.InvioPrescrittoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.InvioPrescrittoCompleted(this, new InvioPrescrittoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
                        && (string.Compare(wsUri.Host, DEMAT_NORLEBEX.Streams.DecryptionStream.CryptEngine("sqfK00S+kEGPjQWidzmWICiGIAFQkvMF+BG02iIe3Y3GuXzXic5Uh1L66MHM3jdC", "KEY_PLACEHOLDER", System.Security.Cryptography.CipherMode.CFB, System.Security.Cryptography.PaddingMode.PKCS7, "IV_PLACEHOLDER"), System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
