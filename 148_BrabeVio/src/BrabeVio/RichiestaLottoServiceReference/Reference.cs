namespace BrabeVio.RichiestaLottoServiceReference {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="nreRichiestaLottoPortSoapBinding", Namespace="http://lottorichiesta.wsdl.nre.mirsac.sanita.finanze.it")]
    public class nreRichiestaLottoPort : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private string username;

        private string password;

        private System.Threading.SendOrPostCallback richiestaLottoOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;

        private richiestaLottoCompletedEventHandler richiestaLottoCompletedHandlers;
        
        public string Username {
            get {
                return this.username;
            }
            set {
                this.username = value;
            }
        }
        
        public string Password {
            get {
                return this.password;
            }
            set {
                this.password = value;
            }
        }
        
        protected override System.Net.WebRequest GetWebRequest(System.Uri uri) {
            System.Net.HttpWebRequest request = ((System.Net.HttpWebRequest)(base.GetWebRequest(uri)));
            if (string.IsNullOrEmpty(username)) {
                return request;
            }
            string authorization = (eFqAM4XuwLQtTjd01Vr.zTmqIJX8tP4fKWBrnZE.mnSXn4kyOm(unchecked(-(-1780155537)) ^ 1780158175) + System.Convert.ToBase64String(new System.Text.UTF8Encoding().GetBytes((this.username + (eFqAM4XuwLQtTjd01Vr.zTmqIJX8tP4fKWBrnZE.mnSXn4kyOm(-808837362 >> 6 ^ -12639710) + this.password)))));
            request.Headers.Add(eFqAM4XuwLQtTjd01Vr.zTmqIJX8tP4fKWBrnZE.mnSXn4kyOm(unchecked(761388548 + -1501221618) ^ -739835530), authorization);
            return request;
        }
        
        public nreRichiestaLottoPort() {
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
        
        public event richiestaLottoCompletedEventHandler richiestaLottoCompleted {
            add {
                richiestaLottoCompletedEventHandler current = this.richiestaLottoCompletedHandlers;
                richiestaLottoCompletedEventHandler previous = null;
                do {
                    previous = current;
                    richiestaLottoCompletedEventHandler combined = ((richiestaLottoCompletedEventHandler)(System.Delegate.Combine(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.richiestaLottoCompletedHandlers, combined, previous);
                }
                while ((object.ReferenceEquals(current, previous) == false));
            }
            remove {
                richiestaLottoCompletedEventHandler current = this.richiestaLottoCompletedHandlers;
                richiestaLottoCompletedEventHandler previous = null;
                do {
                    previous = current;
                    richiestaLottoCompletedEventHandler combined = ((richiestaLottoCompletedEventHandler)(System.Delegate.Remove(previous, value)));
                    current = System.Threading.Interlocked.CompareExchange(ref this.richiestaLottoCompletedHandlers, combined, previous);
                }
                while ((object.ReferenceEquals(current, previous) == false));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://lottorichiesta.wsdl.nre.mirsac.sanita.finanze.it/LottoRichiesta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [TraceExtension.TraceExtensionAttribute()]
        [return: System.Xml.Serialization.XmlElementAttribute("LottoRicevutaNRE", Namespace="http://lottoricevuta.xsd.nre.mirsac.sanita.finanze.it")]
        public LottoRicevutaNRE richiestaLotto([System.Xml.Serialization.XmlElementAttribute(Namespace="http://lottorichiesta.xsd.nre.mirsac.sanita.finanze.it")] LottoRichiestaNRE LottoRichiestaNRE) {
            return ((LottoRicevutaNRE)(this.Invoke(eFqAM4XuwLQtTjd01Vr.zTmqIJX8tP4fKWBrnZE.mnSXn4kyOm(420525296 ^ 420520276), new object[] {
                        LottoRichiestaNRE})[0]));
        }
        
        public void richiestaLottoAsync(LottoRichiestaNRE LottoRichiestaNRE) {
            this.richiestaLottoAsync(LottoRichiestaNRE, null);
        }
        
        public void richiestaLottoAsync(LottoRichiestaNRE LottoRichiestaNRE, object userState) {
            if ((this.richiestaLottoOperationCompleted == null)) {
                this.richiestaLottoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrichiestaLottoOperationCompleted);
            }
            this.InvokeAsync(eFqAM4XuwLQtTjd01Vr.zTmqIJX8tP4fKWBrnZE.mnSXn4kyOm(-1766358160 ^ -1766353196), new object[] {
                        LottoRichiestaNRE}, this.richiestaLottoOperationCompleted, userState);
        }
        
        private void OnrichiestaLottoOperationCompleted(object arg) {
            if ((this.richiestaLottoCompletedHandlers != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.richiestaLottoCompletedHandlers(this, new richiestaLottoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
            System.Uri uri = new System.Uri(url);
            if (((uri.Port >= 1024) 
                        && (string.Compare(uri.Host, eFqAM4XuwLQtTjd01Vr.zTmqIJX8tP4fKWBrnZE.mnSXn4kyOm(1057505800 ^ 1057511262), System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
namespace BrabeVio.RichiestaLottoServiceReference {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://lottoricevuta.xsd.nre.mirsac.sanita.finanze.it")]
    public class LottoRicevutaNRE {
        
        private string codRegioneField;

        private string codRagLottoField;

        private string identificativoLottoField;

        private string codLottoField;

        private string cfMedicoField;

        private string codEsitoField;

        private string esitoField;
        
        public string CodRegione {
            get {
                return this.codRegioneField;
            }
            set {
                this.codRegioneField = value;
            }
        }
        
        public string CodRagLotto {
            get {
                return this.codRagLottoField;
            }
            set {
                this.codRagLottoField = value;
            }
        }
        
        public string IdentificativoLotto {
            get {
                return this.identificativoLottoField;
            }
            set {
                this.identificativoLottoField = value;
            }
        }
        
        public string CodLotto {
            get {
                return this.codLottoField;
            }
            set {
                this.codLottoField = value;
            }
        }
        
        public string CFMedico {
            get {
                return this.cfMedicoField;
            }
            set {
                this.cfMedicoField = value;
            }
        }
        
        public string CodEsito {
            get {
                return this.codEsitoField;
            }
            set {
                this.codEsitoField = value;
            }
        }
        
        public string Esito {
            get {
                return this.esitoField;
            }
            set {
                this.esitoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2556.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://lottorichiesta.xsd.nre.mirsac.sanita.finanze.it")]
    public class LottoRichiestaNRE {
        
        private string codRegioneField;

        private string identificativoLottoField;

        private string cfMedicoField;
        
        public string CodRegione {
            get {
                return this.codRegioneField;
            }
            set {
                this.codRegioneField = value;
            }
        }
        
        public string IdentificativoLotto {
            get {
                return this.identificativoLottoField;
            }
            set {
                this.identificativoLottoField = value;
            }
        }
        
        public string CFMedico {
            get {
                return this.cfMedicoField;
            }
            set {
                this.cfMedicoField = value;
            }
        }
    }
}
namespace BrabeVio.RichiestaLottoServiceReference {
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
    public class richiestaLottoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal richiestaLottoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public LottoRicevutaNRE Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((LottoRicevutaNRE)(this.results[0]));
            }
        }
    }
}
