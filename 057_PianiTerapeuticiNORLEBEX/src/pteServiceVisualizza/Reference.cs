namespace PianiTerapeutici_NORLEBEX.pteServiceVisualizza {
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="visualizzazionePianoTerapeuticoAifaBinding_v1.0", Namespace="http://visualizzazionepianoterapeuticoaifa.wsdl.pianiterapeutici.sanita.norlebex.it-v" +
        "1")]
    public class visualizzazionePianoTerapeuticoAifa_v10 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback visualizzazionePianoTerapeuticoAifaOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public visualizzazionePianoTerapeuticoAifa_v10() {
            this.Url = global::PianiTerapeutici_NORLEBEX.Properties.Settings.Default.PianiTerapeutici_NORLEBEX_ptServiceVisualizza_visualizzazionePianoTerapeuticoAifa_v1_0;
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
        
        /// <remarks/>
        public event visualizzazionePianoTerapeuticoAifaCompletedEventHandler visualizzazionePianoTerapeuticoAifaCompleted;
        
        /// <remarks/>
        [TraceExtension.TraceExtension()]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("VisualizzazionePianoTerapeuticoAifaRicevuta", Namespace="http://visualizzazionepianoterapeuticoaifaricevuta.xsd.pianiterapeutici.sanita.norlebex.it-" +
            "v1.0")]
        public VisualizzazionePianoTerapeuticoAifaRicevuta visualizzazionePianoTerapeuticoAifa([System.Xml.Serialization.XmlElementAttribute(Namespace="http://visualizzazionepianoterapeuticoaifarichiesta.xsd.pianiterapeutici.sanita.norlebex.it-v" +
            "1.0")] VisualizzazionePianoTerapeuticoAifaRichiesta VisualizzazionePianoTerapeuticoAifaRichiesta) {
            object[] results = this.Invoke("visualizzazionePianoTerapeuticoAifa", new object[] {
                        VisualizzazionePianoTerapeuticoAifaRichiesta});
            return ((VisualizzazionePianoTerapeuticoAifaRicevuta)(results[0]));
        }
        
        /// <remarks/>
        public void visualizzazionePianoTerapeuticoAifaAsync(VisualizzazionePianoTerapeuticoAifaRichiesta VisualizzazionePianoTerapeuticoAifaRichiesta) {
            this.visualizzazionePianoTerapeuticoAifaAsync(VisualizzazionePianoTerapeuticoAifaRichiesta, null);
        }
        
        /// <remarks/>
        public void visualizzazionePianoTerapeuticoAifaAsync(VisualizzazionePianoTerapeuticoAifaRichiesta VisualizzazionePianoTerapeuticoAifaRichiesta, object userState) {
            if ((this.visualizzazionePianoTerapeuticoAifaOperationCompleted == null)) {
                this.visualizzazionePianoTerapeuticoAifaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnvisualizzazionePianoTerapeuticoAifaOperationCompleted);
            }
            this.InvokeAsync("visualizzazionePianoTerapeuticoAifa", new object[] {
                        VisualizzazionePianoTerapeuticoAifaRichiesta}, this.visualizzazionePianoTerapeuticoAifaOperationCompleted, userState);
        }
        
        private void OnvisualizzazionePianoTerapeuticoAifaOperationCompleted(object arg) {
            if ((this.visualizzazionePianoTerapeuticoAifaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.visualizzazionePianoTerapeuticoAifaCompleted(this, new visualizzazionePianoTerapeuticoAifaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://visualizzazionepianoterapeuticoaifarichiesta.xsd.pianiterapeutici.sanita.norlebex." +
        "it-v1.0")]
    public class VisualizzazionePianoTerapeuticoAifaRichiesta {
        
        private string pinCodeField;
        
        private string cfMedicoField;
        
        private string codRegioneField;
        
        private string codASLAoField;
        
        private string codStrutturaField;
        
        private string codSpecializzazioneField;
        
        private string numProtocolloField;
        
        private string cfAssistitoField;
        
        private opzioniType[] opzioniRequestField;
        
        private string prodottoCmeField;
        
        /// <remarks/>
        public string pinCode {
            get {
                return this.pinCodeField;
            }
            set {
                this.pinCodeField = value;
            }
        }
        
        /// <remarks/>
        public string cfMedico {
            get {
                return this.cfMedicoField;
            }
            set {
                this.cfMedicoField = value;
            }
        }
        
        /// <remarks/>
        public string codRegione {
            get {
                return this.codRegioneField;
            }
            set {
                this.codRegioneField = value;
            }
        }
        
        /// <remarks/>
        public string codASLAo {
            get {
                return this.codASLAoField;
            }
            set {
                this.codASLAoField = value;
            }
        }
        
        /// <remarks/>
        public string codStruttura {
            get {
                return this.codStrutturaField;
            }
            set {
                this.codStrutturaField = value;
            }
        }
        
        /// <remarks/>
        public string codSpecializzazione {
            get {
                return this.codSpecializzazioneField;
            }
            set {
                this.codSpecializzazioneField = value;
            }
        }
        
        /// <remarks/>
        public string numProtocollo {
            get {
                return this.numProtocolloField;
            }
            set {
                this.numProtocolloField = value;
            }
        }
        
        /// <remarks/>
        public string cfAssistito {
            get {
                return this.cfAssistitoField;
            }
            set {
                this.cfAssistitoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("OpzioniRequest")]
        public opzioniType[] OpzioniRequest {
            get {
                return this.opzioniRequestField;
            }
            set {
                this.opzioniRequestField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Qualified, Namespace="http://tipodativisualizzazionepianoterapeuticoaifa.xsd.pianiterapeutici.sanita.fv" +
            "g.it-v1.0")]
        public string prodottoCme {
            get {
                return this.prodottoCmeField;
            }
            set {
                this.prodottoCmeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tipodativisualizzazionepianoterapeuticoaifa.xsd.pianiterapeutici.sanita.norlebex.it-v" +
        "1.0")]
    public class opzioniType {
        
        private string chiaveField;
        
        private string valoreField;
        
        private string tipoField;
        
        /// <remarks/>
        public string chiave {
            get {
                return this.chiaveField;
            }
            set {
                this.chiaveField = value;
            }
        }
        
        /// <remarks/>
        public string valore {
            get {
                return this.valoreField;
            }
            set {
                this.valoreField = value;
            }
        }
        
        /// <remarks/>
        public string tipo {
            get {
                return this.tipoField;
            }
            set {
                this.tipoField = value;
            }
        }
    }
}
