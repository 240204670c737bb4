// The rest of the SyncSignService proxy of Reference.cs (the generated part that was not in the
// repository): request/response wrappers, their types and the async event plumbing, written from
// the calls in RalreDorEngine and Reference.cs.
#pragma warning disable 1591

namespace RalreDor.it.brinoria.valdera.ralredor {
    using System.Xml.Serialization;

    [XmlType(AnonymousType=true, Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class OpenSignSessionReq {
        [XmlElement("OpenSignSessionReq", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeOpenSignSessionReq OpenSignSessionReq1 { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class OpenSignSessionResp {
        [XmlElement("OpenSignSessionResp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeOpenSignSessionResp OpenSignSessionResp1 { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class GetUserInfoReq {
        [XmlElement("GetUserInfoReq", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeGetUserInfoReq GetUserInfoReq1 { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class GetUserInfoResp {
        [XmlElement("GetUserInfoResp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeGetUserInfoResp GetUserInfoResp1 { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class GetUserInfoReq2 {
        [XmlElement("GetUserInfoReq2", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeGetUserInfoReq2 GetUserInfoReq21 { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class GetUserInfoResp2 {
        [XmlElement("GetUserInfoResp2", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeGetUserInfoResp2 GetUserInfoResp21 { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class SignDocReq {
        [XmlElement("SignDocReq", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeSignDocReq SignDocReq1 { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class SignDocResp {
        [XmlElement("SignDocResp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeSignDocResp SignDocResp1 { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class CloseSignSessionReq {
        [XmlElement("CloseSignSessionReq", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeCloseSignSessionReq CloseSignSessionReq1 { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class CloseSignSessionResp {
        [XmlElement("CloseSignSessionResp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeCloseSignSessionResp CloseSignSessionResp1 { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class SignOneDocReq {
        [XmlElement("SignOneDocReq", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeSignOneDocReq SignOneDocReq1 { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class SignOneDocResp {
        [XmlElement("SignOneDocResp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeSignOneDocResp SignOneDocResp1 { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class DespatchOtpReq {
        [XmlElement("DespatchOtpReq", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeDespatchOtpReq DespatchOtpReq1 { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class DespatchOtpResp {
        [XmlElement("DespatchOtpResp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeDespatchOtpResp DespatchOtpResp1 { get; set; }
    }

    [XmlType(AnonymousType=true, Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class CertListResp {
        [XmlElement("CertListResp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeCertListResp CertListResp1 { get; set; }
    }

    [XmlType(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class typeUser {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ssn { get; set; }
    }

    [XmlType(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class typeCredentials {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string password { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string otp { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string type { get; set; }
    }

    [XmlType(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class typeMessage {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string code { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string message { get; set; }
    }

    [XmlType(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class typeDespatchOtpReq {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeUser user { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeCredentials credentials { get; set; }
    }

    [XmlType(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class typeDespatchOtpResp {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeMessage message { get; set; }
    }

    [XmlType(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class typeOpenSignSessionReq {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeUser user { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeCredentials credentials { get; set; }
    }

    [XmlType(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class typeOpenSignSessionResp {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sessionId { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeMessage message { get; set; }
    }

    [XmlType(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class typeCloseSignSessionReq {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sessionId { get; set; }
    }

    [XmlType(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class typeCloseSignSessionResp {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sessionId { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeMessage message { get; set; }
    }

    [XmlType(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class typeDocument {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string docBin { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string docType { get; set; }
    }

    [XmlType(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class typePadesProperties {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string page { get; set; }
    }

    [XmlType(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class typeSignProperties {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string signMode { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typePadesProperties padesProperties { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string processId { get; set; }
    }

    [XmlType(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class typeSignDocReq {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sessionId { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool automatic { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeDocument document { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeSignProperties signProperties { get; set; }
    }

    [XmlType(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class typeSignDocResp {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string sessionId { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string signedDocBin { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeMessage message { get; set; }
    }

    [XmlType(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class typeSignOneDocReq {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeUser user { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeCredentials credentials { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeDocument document { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeSignProperties signProperties { get; set; }
    }

    [XmlType(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class typeSignOneDocResp {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string signedDocBin { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeMessage message { get; set; }
    }

    [XmlType(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class typeGetUserInfoReq {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string username { get; set; }
    }

    [XmlType(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class typeGetUserInfoResp {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeSigningUser user { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeMessage message { get; set; }
    }

    [XmlType(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class typeSigningUser {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string username { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ssn { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string name { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string surname { get; set; }
    }

    [XmlType(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class typeGetUserInfoReq2 {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string username { get; set; }
    }

    [XmlType(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class typeGetUserInfoResp2 {
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeSigningUser user { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeMessage message { get; set; }
    }

    [XmlType(Namespace="http://www.pelrelio-solutions.it/RalreDorServer/")]
    public class typeCertListResp {
        [XmlElement("certificateId", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string[] certificateId { get; set; }
        [XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public typeMessage message { get; set; }
    }

    public delegate void CertListCompletedEventHandler(object sender, CertListCompletedEventArgs e);

    public class CertListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private readonly object[] results;

        internal CertListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public CertListResp Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CertListResp)(this.results[0]));
            }
        }
    }

    public delegate void OpenSignSessionCompletedEventHandler(object sender, OpenSignSessionCompletedEventArgs e);

    public class OpenSignSessionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private readonly object[] results;

        internal OpenSignSessionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public OpenSignSessionResp Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((OpenSignSessionResp)(this.results[0]));
            }
        }
    }

    public delegate void GetUserInfoCompletedEventHandler(object sender, GetUserInfoCompletedEventArgs e);

    public class GetUserInfoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private readonly object[] results;

        internal GetUserInfoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public GetUserInfoResp Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetUserInfoResp)(this.results[0]));
            }
        }
    }

    public delegate void SignDocCompletedEventHandler(object sender, SignDocCompletedEventArgs e);

    public class SignDocCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private readonly object[] results;

        internal SignDocCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public SignDocResp Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SignDocResp)(this.results[0]));
            }
        }
    }

    public delegate void GetUserInfo2CompletedEventHandler(object sender, GetUserInfo2CompletedEventArgs e);

    public class GetUserInfo2CompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private readonly object[] results;

        internal GetUserInfo2CompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public GetUserInfoResp2 Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GetUserInfoResp2)(this.results[0]));
            }
        }
    }

    public delegate void CloseSignSessionCompletedEventHandler(object sender, CloseSignSessionCompletedEventArgs e);

    public class CloseSignSessionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private readonly object[] results;

        internal CloseSignSessionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public CloseSignSessionResp Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((CloseSignSessionResp)(this.results[0]));
            }
        }
    }

    public delegate void SignOneDocCompletedEventHandler(object sender, SignOneDocCompletedEventArgs e);

    public class SignOneDocCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private readonly object[] results;

        internal SignOneDocCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public SignOneDocResp Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SignOneDocResp)(this.results[0]));
            }
        }
    }

    public delegate void DespatchOtpCompletedEventHandler(object sender, DespatchOtpCompletedEventArgs e);

    public class DespatchOtpCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private readonly object[] results;

        internal DespatchOtpCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }

        public DespatchOtpResp Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DespatchOtpResp)(this.results[0]));
            }
        }
    }

}

#pragma warning restore 1591
