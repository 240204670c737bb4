namespace DRASARIO.QUAVETIA_ampere_services {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9037.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AmperePortTypeServiceSoapBinding", Namespace="http://ws")]
    public class AmperePortTypeService : Microsoft.Web.Services3.WebServicesClientProtocol {
        
        private System.Threading.SendOrPostCallback sendMessageAOperationCompleted;
        
        private System.Threading.SendOrPostCallback sendMessageSOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public AmperePortTypeService() {
            this.Url = global::DRASARIO.Properties.Settings.Default.SoleRpcClient_QUAVETIA_ampere_services_AmperePortTypeService;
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
        public event sendMessageACompletedEventHandler sendMessageACompleted;
        
        /// <remarks/>
        public event sendMessageSCompletedEventHandler sendMessageSCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:sendMessageA", RequestNamespace="http://ws.quavetia.tn.it", ResponseNamespace="http://ws.quavetia.tn.it", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string sendMessageA(string servizio, string mittente, string hl7Buffer) {
            object[] results = this.Invoke("sendMessageA", new object[] {
                        servizio,
                        mittente,
                        hl7Buffer});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void sendMessageAAsync(string servizio, string mittente, string hl7Buffer) {
            this.sendMessageAAsync(servizio, mittente, hl7Buffer, null);
        }
        
        /// <remarks/>
        public void sendMessageAAsync(string servizio, string mittente, string hl7Buffer, object userState) {
            if ((this.sendMessageAOperationCompleted == null)) {
                this.sendMessageAOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendMessageAOperationCompleted);
            }
            this.InvokeAsync("sendMessageA", new object[] {
                        servizio,
                        mittente,
                        hl7Buffer}, this.sendMessageAOperationCompleted, userState);
        }
        
        private void OnsendMessageAOperationCompleted(object arg) {
            if ((this.sendMessageACompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendMessageACompleted(this, new sendMessageACompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:sendMessageS", RequestNamespace="http://ws.quavetia.tn.it", ResponseNamespace="http://ws.quavetia.tn.it", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return")]
        public string sendMessageS(string servizio, string mittente, string hl7Buffer) {
            object[] results = this.Invoke("sendMessageS", new object[] {
                        servizio,
                        mittente,
                        hl7Buffer});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void sendMessageSAsync(string servizio, string mittente, string hl7Buffer) {
            this.sendMessageSAsync(servizio, mittente, hl7Buffer, null);
        }
        
        /// <remarks/>
        public void sendMessageSAsync(string servizio, string mittente, string hl7Buffer, object userState) {
            if ((this.sendMessageSOperationCompleted == null)) {
                this.sendMessageSOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendMessageSOperationCompleted);
            }
            this.InvokeAsync("sendMessageS", new object[] {
                        servizio,
                        mittente,
                        hl7Buffer}, this.sendMessageSOperationCompleted, userState);
        }
        
        private void OnsendMessageSOperationCompleted(object arg) {
            if ((this.sendMessageSCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.sendMessageSCompleted(this, new sendMessageSCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9037.0")]
    public delegate void sendMessageACompletedEventHandler(object sender, sendMessageACompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9037.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class sendMessageACompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal sendMessageACompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9037.0")]
    public delegate void sendMessageSCompletedEventHandler(object sender, sendMessageSCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.9037.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class sendMessageSCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal sendMessageSCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
