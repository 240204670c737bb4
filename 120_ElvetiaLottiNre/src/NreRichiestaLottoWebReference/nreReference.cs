using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.Services.Description;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace Elvetia.LottiNre.NreRichiestaLottoWebReference {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="nreRichiestaLottoPortSoapBinding", Namespace="http://lottorichiesta.wsdl.nre.mirsac.sanita.finanze.it")]
    public class nreRichiestaLottoPort : System.Web.Services.Protocols.SoapHttpClientProtocol {

        private string _username;
        private string _password;

        private System.Threading.SendOrPostCallback richiestaLottoOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;

        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            HttpWebRequest request = (HttpWebRequest)base.GetWebRequest(uri);

            // Check if the username is null or empty.
            // If so, no authorization header will be added.
            if (string.IsNullOrEmpty(_username))
            {
                return request;
            }

            string authInfo = _username + ":" + _password;

            string encodedCredentials = Convert.ToBase64String(new UTF8Encoding().GetBytes(authInfo), Base64FormattingOptions.None);
            string authHeader = "Basic " + encodedCredentials;

            request.Headers.Add("Authorization", authHeader);

            return request;
        }

        /// <remarks/>
        public nreRichiestaLottoPort()
        {
            this.Url = Elvetia.LottiNre.Properties.Settings.Default.Elvetia_LottiNre_NreRichiestaLottoWebReference_nreRichiestaLottoPort;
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
        public event richiestaLottoCompletedEventHandler richiestaLottoCompleted;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://lottorichiesta.wsdl.nre.mirsac.sanita.finanze.it/LottoRichiesta", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [TraceExtension.TraceExtensionAttribute]
        [return: System.Xml.Serialization.XmlElementAttribute("LottoRicevutaNRE", Namespace="http://lottoricevuta.xsd.nre.mirsac.sanita.finanze.it")]
        public LottoRicevutaNRE richiestaLotto([System.Xml.Serialization.XmlElementAttribute(Namespace="http://lottorichiesta.xsd.nre.mirsac.sanita.finanze.it")] LottoRichiestaNRE LottoRichiestaNRE) {
            object[] results = this.Invoke("richiestaLotto", new object[] {
                        LottoRichiestaNRE});
            return ((LottoRicevutaNRE)(results[0]));
        }
        
        /// <remarks/>
        public void richiestaLottoAsync(LottoRichiestaNRE LottoRichiestaNRE) {
            this.richiestaLottoAsync(LottoRichiestaNRE, null);
        }
        
        /// <remarks/>
        public void richiestaLottoAsync(LottoRichiestaNRE LottoRichiestaNRE, object userState) {
            if ((this.richiestaLottoOperationCompleted == null)) {
                this.richiestaLottoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnrichiestaLottoOperationCompleted);
            }
            this.InvokeAsync("richiestaLotto", new object[] {
                        LottoRichiestaNRE}, this.richiestaLottoOperationCompleted, userState);
        }
        
        private void OnrichiestaLottoOperationCompleted(object arg) {
            if ((this.richiestaLottoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.richiestaLottoCompleted(this, new richiestaLottoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://lottorichiesta.xsd.nre.mirsac.sanita.finanze.it")]
    public class LottoRichiestaNRE {
        
        private string codRegioneField;
        
        private string identificativoLottoField;
        
        private string cFMedicoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CodRegione {
            get {
                return this.codRegioneField;
            }
            set {
                this.codRegioneField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IdentificativoLotto {
            get {
                return this.identificativoLottoField;
            }
            set {
                this.identificativoLottoField = value;
            }
        }
        
        /// <remarks/>
        public string CFMedico {
            get {
                return this.cFMedicoField;
            }
            set {
                this.cFMedicoField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.2117.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://lottoricevuta.xsd.nre.mirsac.sanita.finanze.it")]
    public class LottoRicevutaNRE {
        
        private string codRegioneField;
        
        private string codRagLottoField;
        
        private string identificativoLottoField;
        
        private string codLottoField;
        
        private string cFMedicoField;
        
        private string codEsitoField;
        
        private string esitoField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CodRegione {
            get {
                return this.codRegioneField;
            }
            set {
                this.codRegioneField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CodRagLotto {
            get {
                return this.codRagLottoField;
            }
            set {
                this.codRagLottoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IdentificativoLotto {
            get {
                return this.identificativoLottoField;
            }
            set {
                this.identificativoLottoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CodLotto {
            get {
                return this.codLottoField;
            }
            set {
                this.codLottoField = value;
            }
        }
        
        /// <remarks/>
        public string CFMedico {
            get {
                return this.cFMedicoField;
            }
            set {
                this.cFMedicoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CodEsito {
            get {
                return this.codEsitoField;
            }
            set {
                this.codEsitoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Esito {
            get {
                return this.esitoField;
            }
            set {
                this.esitoField = value;
            }
        }
    }
}

#pragma warning restore 1591
