#pragma warning disable 1591

namespace Elvetia.NORVATEC.Gate.InvioDematServiceReference {
    using System;
    using System.Net;
    using System.Text;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9037.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="InvioPrescrittoServiceSoapBinding", Namespace="http://invioprescritto.wsdl.dem.sanita.finanze.it")]
    public class InvioPrescrittoService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private string _username;
        
        private string _password;
        
        private System.Threading.SendOrPostCallback invioPrescrittoOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public string Username {
            get {
                return this._username;
            }
            set {
                this._username = value;
            }
        }
        
        /// <remarks/>
        public string Password {
            get {
                return this._password;
            }
            set {
                this._password = value;
            }
        }
        
        /// <remarks/>
        public event invioPrescrittoCompletedEventHandler invioPrescrittoCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://invioprescritto.wsdl.dem.sanita.finanze.it/InvioPrescritto", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [TraceExtension.TraceExtension()]
        [return: System.Xml.Serialization.XmlElementAttribute("InvioPrescrittoRicevuta", Namespace="http://invioprescrittoricevuta.xsd.dem.sanita.finanze.it")]
        public InvioPrescrittoRicevuta invioPrescritto([System.Xml.Serialization.XmlElementAttribute(Namespace="http://invioprescrittorichiesta.xsd.dem.sanita.finanze.it")] InvioPrescrittoRichiesta InvioPrescrittoRichiesta) {
            object[] results = this.Invoke("invioPrescritto", new object[] {
                        InvioPrescrittoRichiesta});
            return ((InvioPrescrittoRicevuta)(results[0]));
        }
        
        /// <remarks/>
        public void invioPrescrittoAsync(InvioPrescrittoRichiesta InvioPrescrittoRichiesta) {
            this.invioPrescrittoAsync(InvioPrescrittoRichiesta, null);
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }


        protected override System.Net.WebRequest GetWebRequest(Uri uri)
        {
            HttpWebRequest w = (HttpWebRequest)base.GetWebRequest(uri);
            if (String.IsNullOrEmpty(_username))
                return w;
            string authInfo = _username + ":" + _password;
            authInfo = Convert.ToBase64String(new UTF8Encoding().GetBytes(authInfo));
            string authorization = "Basic " + authInfo;
            w.Headers.Add("Authorization", authorization);
            return w;
        }


        public InvioPrescrittoService()
        {
            this.Url = global::Elvetia.NORVATEC.Gate.Properties.Settings.Default.DEMAT_EVRALIA_InvioDematServiceReference_InvioPrescrittoService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true))
            {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else
            {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (0 == string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase)))) {
                return true;
            }
            return false;
        }
    }
}

#pragma warning restore 1591
