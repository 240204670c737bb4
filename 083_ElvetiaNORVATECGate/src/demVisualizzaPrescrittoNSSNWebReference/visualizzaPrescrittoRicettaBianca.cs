namespace Elvetia.NORVATEC.Gate.demVisualizzaPrescrittoNSSNWebReference {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="visualizzaPrescrittoRicettaBiancaBinding", Namespace="http://visualizzaprescrittoricettabianca.wsdl.ricettabianca.sanita.norlebex.it-1.0")]
    public class visualizzaPrescrittoRicettaBianca : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback callvisualizzaPrescrittoRicettaBiancaOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public visualizzaPrescrittoRicettaBianca() {
            this.Url = global::Elvetia.NORVATEC.Gate.Properties.Settings.Default.DEMAT_NORLEBEX_demVisualizzaPrescrittoNSSNWebReference_visualizzaPrescrittoRicettaBianca;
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

        public event CallvisualizzaPrescrittoRicettaBiancaCompletedEventHandler CallvisualizzaPrescrittoRicettaBiancaCompleted;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://visualizzaprescrittoricettabianca.wsdl.ricettabianca.sanita.norlebex.it-1.0/Vis" +
            "ualizzaPrescrittoRicettaBianca", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [TraceExtension.TraceExtensionAttribute()]
        [return: System.Xml.Serialization.XmlElementAttribute("VisualizzaPrescrittoRicettaBiancaRicevuta", Namespace="http://visualizzaprescrittoricettabiancaricevuta.xsd.ricettabianca.sanita.norlebex.it-1" +
            ".0")]
        public VisualizzaPrescrittoRicettaBiancaRicevuta CallvisualizzaPrescrittoRicettaBianca([System.Xml.Serialization.XmlElementAttribute(Namespace="http://visualizzaprescrittoricettabiancarichiesta.xsd.ricettabianca.sanita.norlebex.it-1.0")] VisualizzaPrescrittoRicettaBiancaRichiesta VisualizzaPrescrittoRicettaBiancaRichiesta) {
            object[] results = this.Invoke("CallvisualizzaPrescrittoRicettaBianca", new object[] {
                        VisualizzaPrescrittoRicettaBiancaRichiesta});
            return ((VisualizzaPrescrittoRicettaBiancaRicevuta)(results[0]));
        }
        
        public void CallvisualizzaPrescrittoRicettaBiancaAsync(VisualizzaPrescrittoRicettaBiancaRichiesta VisualizzaPrescrittoRicettaBiancaRichiesta) {
            this.CallvisualizzaPrescrittoRicettaBiancaAsync(VisualizzaPrescrittoRicettaBiancaRichiesta, null);
        }
        
        public void CallvisualizzaPrescrittoRicettaBiancaAsync(VisualizzaPrescrittoRicettaBiancaRichiesta VisualizzaPrescrittoRicettaBiancaRichiesta, object userState) {
            if ((this.callvisualizzaPrescrittoRicettaBiancaOperationCompleted == null)) {
                this.callvisualizzaPrescrittoRicettaBiancaOperationCompleted = new System.Threading.SendOrPostCallback(this.OncallvisualizzaPrescrittoRicettaBiancaOperationCompleted);
            }
            this.InvokeAsync("CallvisualizzaPrescrittoRicettaBianca", new object[] {
                        VisualizzaPrescrittoRicettaBiancaRichiesta}, this.callvisualizzaPrescrittoRicettaBiancaOperationCompleted, userState);
        }
        
        private void OncallvisualizzaPrescrittoRicettaBiancaOperationCompleted(object arg) {
            if ((this.CallvisualizzaPrescrittoRicettaBiancaCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CallvisualizzaPrescrittoRicettaBiancaCompleted(this, new CallvisualizzaPrescrittoRicettaBiancaCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
}
