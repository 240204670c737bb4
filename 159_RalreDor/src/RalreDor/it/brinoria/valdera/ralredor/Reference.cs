#pragma warning disable 1591

namespace RalreDor.it.brinoria.valdera.ralredor {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3062.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SyncSignServiceSoapBinding", Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class SyncSignService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback CertListOperationCompleted;
        
        private System.Threading.SendOrPostCallback OpenSignSessionOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback SignDocOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUserInfo2OperationCompleted;
        
        private System.Threading.SendOrPostCallback CloseSignSessionOperationCompleted;
        
        private System.Threading.SendOrPostCallback SignOneDocOperationCompleted;
        
        private System.Threading.SendOrPostCallback DespatchOtpOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public SyncSignService() {
            this.Url = global::RalreDor.Properties.Settings.Default.RalreDor_it_brinoria_valdera_ralredor_SyncSignService;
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
        
        public event CertListCompletedEventHandler CertListCompleted;
        
        public event OpenSignSessionCompletedEventHandler OpenSignSessionCompleted;
        
        public event GetUserInfoCompletedEventHandler GetUserInfoCompleted;
        
        public event SignDocCompletedEventHandler SignDocCompleted;
        
        public event GetUserInfo2CompletedEventHandler GetUserInfo2Completed;
        
        public event CloseSignSessionCompletedEventHandler CloseSignSessionCompleted;
        
        public event SignOneDocCompletedEventHandler SignOneDocCompleted;
        
        public event DespatchOtpCompletedEventHandler DespatchOtpCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://demo.pelrelio-solutions.it/RalreDorServer/SyncSign/CertList", Use=System.Web.Services.Description.SoapBindingUse.@Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("CertListResp", Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
        public CertListResp CertList([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")] CertListReq CertListReq) {
            object[] results = this.Invoke("CertList", new object[] {
                        CertListReq});
            return ((CertListResp)(results[0]));
        }
        
        public void CertListAsync(CertListReq CertListReq) {
            this.CertListAsync(CertListReq, null);
        }
        
        public void CertListAsync(CertListReq CertListReq, object userState) {
            if ((this.CertListOperationCompleted == null)) {
                this.CertListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCertListOperationCompleted);
            }
            this.InvokeAsync("CertList", new object[] {
                        CertListReq}, this.CertListOperationCompleted, userState);
        }
        
        private void OnCertListOperationCompleted(object arg) {
            if ((this.CertListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CertListCompleted(this, new CertListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://demo.pelrelio-solutions.it/RalreDorServer/SyncSign/OpenSignSession", Use=System.Web.Services.Description.SoapBindingUse.@Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("OpenSignSessionResp", Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
        public OpenSignSessionResp OpenSignSession([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")] OpenSignSessionReq OpenSignSessionReq) {
            object[] results = this.Invoke("OpenSignSession", new object[] {
                        OpenSignSessionReq});
            return ((OpenSignSessionResp)(results[0]));
        }
        
        public void OpenSignSessionAsync(OpenSignSessionReq OpenSignSessionReq) {
            this.OpenSignSessionAsync(OpenSignSessionReq, null);
        }
        
        public void OpenSignSessionAsync(OpenSignSessionReq OpenSignSessionReq, object userState) {
            if ((this.OpenSignSessionOperationCompleted == null)) {
                this.OpenSignSessionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnOpenSignSessionOperationCompleted);
            }
            this.InvokeAsync("OpenSignSession", new object[] {
                        OpenSignSessionReq}, this.OpenSignSessionOperationCompleted, userState);
        }
        
        private void OnOpenSignSessionOperationCompleted(object arg) {
            if ((this.OpenSignSessionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.OpenSignSessionCompleted(this, new OpenSignSessionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://demo.pelrelio-solutions.it/RalreDorServer/SyncSign/GetUserInfo", Use=System.Web.Services.Description.SoapBindingUse.@Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserInfoResp", Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
        public GetUserInfoResp GetUserInfo([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")] GetUserInfoReq GetUserInfoReq) {
            object[] results = this.Invoke("GetUserInfo", new object[] {
                        GetUserInfoReq});
            return ((GetUserInfoResp)(results[0]));
        }
        
        public void GetUserInfoAsync(GetUserInfoReq GetUserInfoReq) {
            this.GetUserInfoAsync(GetUserInfoReq, null);
        }
        
        public void GetUserInfoAsync(GetUserInfoReq GetUserInfoReq, object userState) {
            if ((this.GetUserInfoOperationCompleted == null)) {
                this.GetUserInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserInfoOperationCompleted);
            }
            this.InvokeAsync("GetUserInfo", new object[] {
                        GetUserInfoReq}, this.GetUserInfoOperationCompleted, userState);
        }
        
        private void OnGetUserInfoOperationCompleted(object arg) {
            if ((this.GetUserInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUserInfoCompleted(this, new GetUserInfoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://demo.pelrelio-solutions.it/RalreDorServer/SyncSign/SignDoc", Use=System.Web.Services.Description.SoapBindingUse.@Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("SignDocResp", Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
        public SignDocResp SignDoc([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")] SignDocReq SignDocReq) {
            object[] results = this.Invoke("SignDoc", new object[] {
                        SignDocReq});
            return ((SignDocResp)(results[0]));
        }
        
        public void SignDocAsync(SignDocReq SignDocReq) {
            this.SignDocAsync(SignDocReq, null);
        }
        
        public void SignDocAsync(SignDocReq SignDocReq, object userState) {
            if ((this.SignDocOperationCompleted == null)) {
                this.SignDocOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSignDocOperationCompleted);
            }
            this.InvokeAsync("SignDoc", new object[] {
                        SignDocReq}, this.SignDocOperationCompleted, userState);
        }
        
        private void OnSignDocOperationCompleted(object arg) {
            if ((this.SignDocCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SignDocCompleted(this, new SignDocCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://demo.pelrelio-solutions.it/RalreDorServer/SyncSign/GetUserInfo2", Use=System.Web.Services.Description.SoapBindingUse.@Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserInfoResp2", Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
        public GetUserInfoResp2 GetUserInfo2([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")] GetUserInfoReq2 GetUserInfoReq2) {
            object[] results = this.Invoke("GetUserInfo2", new object[] {
                        GetUserInfoReq2});
            return ((GetUserInfoResp2)(results[0]));
        }
        
        public void GetUserInfo2Async(GetUserInfoReq2 GetUserInfoReq2) {
            this.GetUserInfo2Async(GetUserInfoReq2, null);
        }
        
        public void GetUserInfo2Async(GetUserInfoReq2 GetUserInfoReq2, object userState) {
            if ((this.GetUserInfo2OperationCompleted == null)) {
                this.GetUserInfo2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserInfo2OperationCompleted);
            }
            this.InvokeAsync("GetUserInfo2", new object[] {
                        GetUserInfoReq2}, this.GetUserInfo2OperationCompleted, userState);
        }
        
        private void OnGetUserInfo2OperationCompleted(object arg) {
            if ((this.GetUserInfo2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUserInfo2Completed(this, new GetUserInfo2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://demo.pelrelio-solutions.it/RalreDorServer/SyncSign/CloseSignSession", Use=System.Web.Services.Description.SoapBindingUse.@Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("CloseSignSessionResp", Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
        public CloseSignSessionResp CloseSignSession([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")] CloseSignSessionReq CloseSignSessionReq) {
            object[] results = this.Invoke("CloseSignSession", new object[] {
                        CloseSignSessionReq});
            return ((CloseSignSessionResp)(results[0]));
        }
        
        public void CloseSignSessionAsync(CloseSignSessionReq CloseSignSessionReq) {
            this.CloseSignSessionAsync(CloseSignSessionReq, null);
        }
        
        public void CloseSignSessionAsync(CloseSignSessionReq CloseSignSessionReq, object userState) {
            if ((this.CloseSignSessionOperationCompleted == null)) {
                this.CloseSignSessionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCloseSignSessionOperationCompleted);
            }
            this.InvokeAsync("CloseSignSession", new object[] {
                        CloseSignSessionReq}, this.CloseSignSessionOperationCompleted, userState);
        }
        
        private void OnCloseSignSessionOperationCompleted(object arg) {
            if ((this.CloseSignSessionCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CloseSignSessionCompleted(this, new CloseSignSessionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://demo.pelrelio-solutions.it/RalreDorServer/SyncSign/SignOneDoc", Use=System.Web.Services.Description.SoapBindingUse.@Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("SignOneDocResp", Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
        public SignOneDocResp SignOneDoc([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")] SignOneDocReq SignOneDocReq) {
            object[] results = this.Invoke("SignOneDoc", new object[] {
                        SignOneDocReq});
            return ((SignOneDocResp)(results[0]));
        }
        
        public void SignOneDocAsync(SignOneDocReq SignOneDocReq) {
            this.SignOneDocAsync(SignOneDocReq, null);
        }
        
        public void SignOneDocAsync(SignOneDocReq SignOneDocReq, object userState) {
            if ((this.SignOneDocOperationCompleted == null)) {
                this.SignOneDocOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSignOneDocOperationCompleted);
            }
            this.InvokeAsync("SignOneDoc", new object[] {
                        SignOneDocReq}, this.SignOneDocOperationCompleted, userState);
        }
        
        private void OnSignOneDocOperationCompleted(object arg) {
            if ((this.SignOneDocCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SignOneDocCompleted(this, new SignOneDocCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://demo.pelrelio-solutions.it/RalreDorServer/SyncSign/DespatchOtp", Use=System.Web.Services.Description.SoapBindingUse.@Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("DespatchOtpResp", Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
        [TraceExtension.TraceExtensionAttribute()]
        public DespatchOtpResp DespatchOtp([System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")] DespatchOtpReq DespatchOtpReq) {
            object[] results = this.Invoke("DespatchOtp", new object[] {
                        DespatchOtpReq});
            return ((DespatchOtpResp)(results[0]));
        }
        
        public void DespatchOtpAsync(DespatchOtpReq DespatchOtpReq) {
            this.DespatchOtpAsync(DespatchOtpReq, null);
        }
        
        public void DespatchOtpAsync(DespatchOtpReq DespatchOtpReq, object userState) {
            if ((this.DespatchOtpOperationCompleted == null)) {
                this.DespatchOtpOperationCompleted = new System.Threading.SendOrPostCallback(this.OnDespatchOtpOperationCompleted);
            }
            this.InvokeAsync("DespatchOtp", new object[] {
                        DespatchOtpReq}, this.DespatchOtpOperationCompleted, userState);
        }
        
        private void OnDespatchOtpOperationCompleted(object arg) {
            if ((this.DespatchOtpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.DespatchOtpCompleted(this, new DespatchOtpCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class CertListReq {
        
        private typeCertListReq certListReq1Field;
        
        [System.Xml.Serialization.XmlElementAttribute("CertListReq", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeCertListReq CertListReq1 {
            get {
                return this.certListReq1Field;
            }
            set {
                this.certListReq1Field = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class typeCertListReq {
        
        private typeUser userField;
        
        private typeCredentials credentialsField;
        
        private string certificateIdField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeUser user {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeCredentials credentials {
            get {
                return this.credentialsField;
            }
            set {
                this.credentialsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string certificateId {
            get {
                return this.certificateIdField;
            }
            set {
                this.certificateIdField = value;
            }
        }
    }
}

#pragma warning restore 1591
