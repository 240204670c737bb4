using System ;
using System.ComponentModel ;
using System.Diagnostics ;
using System.Web.Services ;
using System.Web.Services.Protocols ;
using System.Xml.Serialization ;

namespace QuavoLio.WsInvioSms {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="InvioSmsServiceBinding", Namespace="http://www.regione.lazio.it/inviosms")]
    public partial class InvioSmsService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback invioNREOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public InvioSmsService() {
            this.Url = global::QuavoLio.Properties.Settings.Default.QuavoLio_WsInvioSms_InvioSmsService;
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
        
        public event invioNRECompletedEventHandler invioNRECompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("InvioNRE", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("InvioNRERicevuta", Namespace="http://www.regione.lazio.it/inviosms", IsNullable=true)]
        [TraceExtension.TraceExtension()]
        public InvioNRERicevutaType invioNRE([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.regione.lazio.it/inviosms", IsNullable=true)] InvioNRERichiestaType InvioNRERichiesta) {
            object[] results = this.Invoke(StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(967561830 ^ 967565194), new object[] {
                        InvioNRERichiesta});
            return ((InvioNRERicevutaType)(results[0]));
        }
        
        public void invioNREAsync(InvioNRERichiestaType InvioNRERichiesta) {
            this.invioNREAsync(InvioNRERichiesta, null);
        }
        
        public void invioNREAsync(InvioNRERichiestaType InvioNRERichiesta, object userState) {
            if ((this.invioNREOperationCompleted == null)) {
                this.invioNREOperationCompleted = new System.Threading.SendOrPostCallback(this.OninvioNREOperationCompleted);
            }
            this.InvokeAsync("invioNRE", new object[] {
                        InvioNRERichiesta}, this.invioNREOperationCompleted, userState);
        }
        
        private void OninvioNREOperationCompleted(object arg) {
            if ((this.invioNRECompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.invioNRECompleted(this, new invioNRECompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
                        && (string.Compare(wsUri.Host, StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(unchecked(-(-578634724)) ^ 578637284), System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.regione.lazio.it/inviosms")]
    public partial class InvioNRERichiestaType {
        
        private string mobileField;
        
        private string nreField;
        
        private tipoPrescrizione tipoPrescrizioneField;
        
        private System.DateTime dataPrescrizioneField;
        
        private string codiceFiscaleField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string mobile {
            get {
                return this.mobileField;
            }
            set {
                this.mobileField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="token")]
        public string nre {
            get {
                return this.nreField;
            }
            set {
                this.nreField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public tipoPrescrizione tipoPrescrizione {
            get {
                return this.tipoPrescrizioneField;
            }
            set {
                this.tipoPrescrizioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="date")]
        public System.DateTime dataPrescrizione {
            get {
                return this.dataPrescrizioneField;
            }
            set {
                this.dataPrescrizioneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="token")]
        public string codiceFiscale {
            get {
                return this.codiceFiscaleField;
            }
            set {
                this.codiceFiscaleField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.laitspa.it/sanita/dto")]
    public partial class codedMessage {
        
        private string codiceField;
        
        private messageLevel levelField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string codice {
            get {
                return this.codiceField;
            }
            set {
                this.codiceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public messageLevel level {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.3761.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.regione.lazio.it/inviosms")]
    public partial class InvioNRERicevutaType {
        
        private int codiceEsitoField;
        
        private string descrizioneEsitoField;
        
        private codedMessage[] messaggiField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int codiceEsito {
            get {
                return this.codiceEsitoField;
            }
            set {
                this.codiceEsitoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string descrizioneEsito {
            get {
                return this.descrizioneEsitoField;
            }
            set {
                this.descrizioneEsitoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute("messaggio", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public codedMessage[] messaggi {
            get {
                return this.messaggiField;
            }
            set {
                this.messaggiField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.3761.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class invioNRECompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal invioNRECompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public InvioNRERicevutaType Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((InvioNRERicevutaType)(this.results[0]));
            }
        }
    }
}
