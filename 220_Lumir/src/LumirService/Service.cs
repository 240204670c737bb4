namespace Lumir.LumirService
{
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2053.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="WSHttpBinding_IPublishEventService", Namespace="http://tempuri.org/")]
    public class PublishEventService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback SetEventOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public string Username { get; set; }
        
        /// <remarks/>
        public string Password { get; set; }
        
        /// <remarks/>
        public string Assertion { get; set; }

    	protected override System.Xml.XmlWriter GetWriterForMessage(System.Web.Services.Protocols.SoapClientMessage message, int bufferSize)
        {
            SecurityHeader header = new SecurityHeader();
            header.MustUnderstand = true;
            header.UsernameToken = new UsernameTokenHeaderElement();
            header.UsernameToken.Username = new UsernameHeaderElement();
            header.UsernameToken.Username.Username = this.Username;
            header.UsernameToken.Password = new PasswordHeaderElement();
            header.UsernameToken.Password.Password = this.Password;
            message.Headers.Add(header);

            actHeader t1 = new actHeader();
            message.Headers.Add(t1);

            toHeader t2 = new toHeader();
            message.Headers.Add(t2);

            return base.GetWriterForMessage(message, bufferSize);
        }
        
        /// <remarks/>
        public PublishEventService() {
            this.SoapVersion = System.Web.Services.Protocols.SoapProtocolVersion.Soap12;
            this.Url = global::Lumir.Properties.Settings.Default.Lumir_LumirService_PublishEventService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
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
        public event SetEventCompletedEventHandler SetEventCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:SetEvent", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [TraceExtension.TraceExtensionAttribute()]
        public void SetEvent([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.intemaweb.com/lumir/datatypes")] ref Messaggio Messaggio) {
            object[] results = this.Invoke("SetEvent", new object[] {
                        Messaggio});
            Messaggio = ((Messaggio)(results[0]));
        }
        
        /// <remarks/>
        public void SetEventAsync(Messaggio Messaggio) {
            this.SetEventAsync(Messaggio, null);
        }
        
        /// <remarks/>
        public void SetEventAsync(Messaggio Messaggio, object userState) {
            if ((this.SetEventOperationCompleted == null)) {
                this.SetEventOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSetEventOperationCompleted);
            }
            this.InvokeAsync("SetEvent", new object[] {
                        Messaggio}, this.SetEventOperationCompleted, userState);
        }
        
        private void OnSetEventOperationCompleted(object arg) {
            if ((this.SetEventCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SetEventCompleted(this, new SetEventCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    [System.Xml.Serialization.XmlRootAttribute("Security", Namespace="http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd")]
    public class SecurityHeader : System.Web.Services.Protocols.SoapHeader {
        
        private UsernameTokenHeaderElement usernameTokenField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public UsernameTokenHeaderElement UsernameToken {
            get {
                return this.usernameTokenField;
            }
            set {
                this.usernameTokenField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("To", Namespace="http://www.w3.org/2005/08/addressing")]
    public class toHeader : System.Web.Services.Protocols.SoapHeader {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string ToValue;
        
        public toHeader() {
            this.ToValue = "https://203.0.113.10/PublishEventService/PublishEventService.svc/sec";
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("Action", Namespace="http://www.w3.org/2005/08/addressing")]
    public class actHeader : System.Web.Services.Protocols.SoapHeader {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string ActValue;
        
        public actHeader() {
            this.ActValue = "urn:SetEvent";
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("UsernameToken", Namespace="http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd")]
    public class UsernameTokenHeaderElement {
        
        private UsernameHeaderElement usernameField;
        
        private PasswordHeaderElement passwordField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public UsernameHeaderElement Username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute()]
        public PasswordHeaderElement Password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlRootAttribute("Username", Namespace="http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd")]
    public class UsernameHeaderElement {
        
        private string usernameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Username {
            get {
                return this.usernameField;
            }
            set {
                this.usernameField = value;
            }
        }
    }
}
