// Proxy of the QUAVETIA mmg (doctor credentials) SOAP service, in the form the
// "Add Web Reference" generator gives (the generated Reference.cs kept only the delegates).
// Written from its callers in CertificateSigning.MmgServiceHelper.
namespace DRASARIO.QUAVETIA_mmg_services {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.Web.Services.WebServiceBindingAttribute(Name="MMGServiceSoapBinding", Namespace="http://ws.quavetia.tn.it")]
    public partial class MMGService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        public SecuritySoapHeader SecurityHeader;

        public MMGService() {
            this.Url = "https://ampere.quavetia.tn.it:9460/secure/mmg/services";
        }

        [TraceExtension.TraceExtensionAttribute()]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:verifyPassword", RequestNamespace="http://ws.quavetia.tn.it", ResponseNamespace="http://ws.quavetia.tn.it", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public verifyPasswordResponseDTO verifyPassword([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] verifyPasswordRequestDTO arg0) {
            object[] results = this.Invoke("verifyPassword", new object[] { arg0 });
            return ((verifyPasswordResponseDTO)(results[0]));
        }

        [TraceExtension.TraceExtensionAttribute()]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:checkCertificate", RequestNamespace="http://ws.quavetia.tn.it", ResponseNamespace="http://ws.quavetia.tn.it", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public checkCertificateResponseDTO checkCertificate([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] checkCertificateRequestDTO arg0) {
            object[] results = this.Invoke("checkCertificate", new object[] { arg0 });
            return ((checkCertificateResponseDTO)(results[0]));
        }

        [TraceExtension.TraceExtensionAttribute()]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:getCertificate", RequestNamespace="http://ws.quavetia.tn.it", ResponseNamespace="http://ws.quavetia.tn.it", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public getCertificateResponseDTO getCertificate([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] getCertificateRequestDTO arg0) {
            object[] results = this.Invoke("getCertificate", new object[] { arg0 });
            return ((getCertificateResponseDTO)(results[0]));
        }

        [TraceExtension.TraceExtensionAttribute()]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:getCacheValidity", RequestNamespace="http://ws.quavetia.tn.it", ResponseNamespace="http://ws.quavetia.tn.it", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public getCacheValidityResponseDTO getCacheValidity([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] getCacheValidityRequestDTO arg0) {
            object[] results = this.Invoke("getCacheValidity", new object[] { arg0 });
            return ((getCacheValidityResponseDTO)(results[0]));
        }

        [TraceExtension.TraceExtensionAttribute()]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:changePassword", RequestNamespace="http://ws.quavetia.tn.it", ResponseNamespace="http://ws.quavetia.tn.it", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public changePasswordResponseDTO changePassword([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] changePasswordRequestDTO arg0) {
            object[] results = this.Invoke("changePassword", new object[] { arg0 });
            return ((changePasswordResponseDTO)(results[0]));
        }

        [TraceExtension.TraceExtensionAttribute()]
        [System.Web.Services.Protocols.SoapHeaderAttribute("SecurityHeader")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("urn:resetPassword", RequestNamespace="http://ws.quavetia.tn.it", ResponseNamespace="http://ws.quavetia.tn.it", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("return", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public resetPasswordResponseDTO resetPassword([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] resetPasswordRequestDTO arg0) {
            object[] results = this.Invoke("resetPassword", new object[] { arg0 });
            return ((resetPasswordResponseDTO)(results[0]));
        }
    }

    [System.Xml.Serialization.XmlRootAttribute("Security", Namespace="http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd", IsNullable=false)]
    public partial class SecuritySoapHeader : System.Web.Services.Protocols.SoapHeader {
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd")]
        public Timestamp Timestamp { get; set; }
        public UsernameToken UsernameToken { get; set; }
    }

    public partial class Timestamp {
        public string Created { get; set; }
        public string Expires { get; set; }
    }

    public partial class UsernameToken {
        public string Username { get; set; }
        public string Password { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.quavetia.tn.it")]
    public partial class errorInfoDTO {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string errorCode { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string errorMessage { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.quavetia.tn.it")]
    public partial class verifyPasswordRequestDTO {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string username { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string password { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.quavetia.tn.it")]
    public partial class verifyPasswordResponseDTO {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool valid { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public errorInfoDTO errorInfo { get; set; }
    }

    public partial class verifyPasswordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal verifyPasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public verifyPasswordResponseDTO Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((verifyPasswordResponseDTO)(this.results[0]));
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.quavetia.tn.it")]
    public partial class checkCertificateRequestDTO {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string alias { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public long serialNumber { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.quavetia.tn.it")]
    public partial class checkCertificateResponseDTO {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool valid { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public errorInfoDTO errorInfo { get; set; }
    }

    public partial class checkCertificateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal checkCertificateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public checkCertificateResponseDTO Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((checkCertificateResponseDTO)(this.results[0]));
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.quavetia.tn.it")]
    public partial class getCertificateRequestDTO {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string username { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.quavetia.tn.it")]
    public partial class getCertificateResponseDTO {
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public byte[] certificate { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public errorInfoDTO errorInfo { get; set; }
    }

    public partial class getCertificateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal getCertificateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public getCertificateResponseDTO Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((getCertificateResponseDTO)(this.results[0]));
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.quavetia.tn.it")]
    public partial class getCacheValidityRequestDTO {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string username { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.quavetia.tn.it")]
    public partial class getCacheValidityResponseDTO {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int cacheValidity { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public errorInfoDTO errorInfo { get; set; }
    }

    public partial class getCacheValidityCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal getCacheValidityCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public getCacheValidityResponseDTO Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((getCacheValidityResponseDTO)(this.results[0]));
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.quavetia.tn.it")]
    public partial class changePasswordRequestDTO {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string username { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string oldPassword { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string newPassword { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.quavetia.tn.it")]
    public partial class changePasswordResponseDTO {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool changePasswordOk { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public byte[] certificate { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public errorInfoDTO errorInfo { get; set; }
    }

    public partial class changePasswordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal changePasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public changePasswordResponseDTO Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((changePasswordResponseDTO)(this.results[0]));
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.quavetia.tn.it")]
    public partial class resetPasswordRequestDTO {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string username { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ws.quavetia.tn.it")]
    public partial class resetPasswordResponseDTO {
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool resetOk { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public errorInfoDTO errorInfo { get; set; }
    }

    public partial class resetPasswordCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        internal resetPasswordCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public resetPasswordResponseDTO Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((resetPasswordResponseDTO)(this.results[0]));
            }
        }
    }
}
