// The client proxy of the SharpDocumental authenticated web service (AuthenticatedWebService.asmx),
// in the form "Add Web Reference" writes it; only the operations and types the callers use.
#pragma warning disable 1591

namespace SharpDocumentalAuthClientLib.ReferenceToAuthenticatedService {
    using System;
    using System.ComponentModel;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AuthenticatedWebServiceSoap", Namespace=AuthenticatedWebService.Ns)]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClassType))]
    public partial class AuthenticatedWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        public const string Ns = "http://sharpDocumental.it/auth";

        public AuthenticatedWebService() {
            this.Url = global::SharpDocumentalAuthClientLib.Properties.Settings.Default.SharpDocumentalAuthClientLib_ReferenceToAuthenticatedService_AuthenticatedWebService;
        }

        private object[] Call(string name, params object[] args) { return this.Invoke(name, args); }

        [SoapDocumentMethod(Ns + "/GetMaxBufferSize", RequestNamespace=Ns, ResponseNamespace=Ns, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public int GetMaxBufferSize() { return (int)Call("GetMaxBufferSize")[0]; }

        [SoapDocumentMethod(Ns + "/CreateDocument", RequestNamespace=Ns, ResponseNamespace=Ns, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string CreateDocument(Document document) { return (string)Call("CreateDocument", document)[0]; }

        [SoapDocumentMethod(Ns + "/CreateDocumentInFolder", RequestNamespace=Ns, ResponseNamespace=Ns, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string CreateDocumentInFolder(Document document, string cfTitolare, string folderId) { return (string)Call("CreateDocumentInFolder", document, cfTitolare, folderId)[0]; }

        [SoapDocumentMethod(Ns + "/DeleteDocument", RequestNamespace=Ns, ResponseNamespace=Ns, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool DeleteDocument(string documentId, bool deleteAllVersions) { return (bool)Call("DeleteDocument", documentId, deleteAllVersions)[0]; }

        [SoapDocumentMethod(Ns + "/GetDocument", RequestNamespace=Ns, ResponseNamespace=Ns, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public RetrievedDocument GetDocument(string documentId) { return (RetrievedDocument)Call("GetDocument", documentId)[0]; }

        [SoapDocumentMethod(Ns + "/GetDocumentsByPatient", RequestNamespace=Ns, ResponseNamespace=Ns, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public RetrievedDocument[] GetDocumentsByPatient(string userId, string patientId) { return (RetrievedDocument[])Call("GetDocumentsByPatient", userId, patientId)[0]; }

        [SoapDocumentMethod(Ns + "/LinkDocumentToFolder", RequestNamespace=Ns, ResponseNamespace=Ns, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool LinkDocumentToFolder(string documentId, string folderId) { return (bool)Call("LinkDocumentToFolder", documentId, folderId)[0]; }

        [SoapDocumentMethod(Ns + "/GetFolderByPath", RequestNamespace=Ns, ResponseNamespace=Ns, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string GetFolderByPath(string path) { return (string)Call("GetFolderByPath", path)[0]; }

        [SoapDocumentMethod(Ns + "/CheckIfFolderExistsByPath", RequestNamespace=Ns, ResponseNamespace=Ns, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool CheckIfFolderExistsByPath(string path) { return (bool)Call("CheckIfFolderExistsByPath", path)[0]; }

        [SoapDocumentMethod(Ns + "/CreateFolder", RequestNamespace=Ns, ResponseNamespace=Ns, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string CreateFolder(string parentFolderId, string folderName) { return (string)Call("CreateFolder", parentFolderId, folderName)[0]; }

        [SoapDocumentMethod(Ns + "/GetClassTypeByName", RequestNamespace=Ns, ResponseNamespace=Ns, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public RetrievedClassType GetClassTypeByName(string className) { return (RetrievedClassType)Call("GetClassTypeByName", className)[0]; }

        [SoapDocumentMethod(Ns + "/RequestSize", RequestNamespace=Ns, ResponseNamespace=Ns, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public UserQuota RequestSize() { return (UserQuota)Call("RequestSize")[0]; }

        [SoapDocumentMethod(Ns + "/RequestUserSize", RequestNamespace=Ns, ResponseNamespace=Ns, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public UserQuota RequestUserSize(string folderId) { return (UserQuota)Call("RequestUserSize", folderId)[0]; }

        [SoapDocumentMethod(Ns + "/ValidateExternalUser", RequestNamespace=Ns, ResponseNamespace=Ns, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool ValidateExternalUser(string cfMedico, bool createIfMissing) { return (bool)Call("ValidateExternalUser", cfMedico, createIfMissing)[0]; }

        [SoapDocumentMethod(Ns + "/CreateUserMetadata", RequestNamespace=Ns, ResponseNamespace=Ns, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string CreateUserMetadata(string userCf) { return (string)Call("CreateUserMetadata", userCf)[0]; }

        [SoapDocumentMethod(Ns + "/CheckOrCreatePatientFolder", RequestNamespace=Ns, ResponseNamespace=Ns, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public string CheckOrCreatePatientFolder(string cfPatient, string userFolderId) { return (string)Call("CheckOrCreatePatientFolder", cfPatient, userFolderId)[0]; }

        [SoapDocumentMethod(Ns + "/UpdatePropertyOfDocument", RequestNamespace=Ns, ResponseNamespace=Ns, Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public bool UpdatePropertyOfDocument(string documentId, string propertyName, string propertyValue) { return (bool)Call("UpdatePropertyOfDocument", documentId, propertyName, propertyValue)[0]; }
    }

    [Serializable]
    [XmlType(Namespace=AuthenticatedWebService.Ns)]
    [XmlInclude(typeof(RetrievedDocument))]
    public class Document {
        public string ClassName { get; set; }
        public string RootDocumentID { get; set; }
        [XmlElement(IsNullable=true)]
        public DateTime? CreationDate { get; set; }
        public Property[] Properties { get; set; }
        public Content[] Contents { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=AuthenticatedWebService.Ns)]
    public class RetrievedDocument : Document {
        public string ID { get; set; }
        public string Creator { get; set; }
        public RetrievedContent[] ContentRets { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=AuthenticatedWebService.Ns)]
    [XmlInclude(typeof(RetrievedContent))]
    public class Content {
        public string ContentMimeType { get; set; }
        public string ContentFileName { get; set; }
        public string ContentExtension { get; set; }
        public long ContentLenght { get; set; }
        [XmlElement(DataType="base64Binary")]
        public byte[] ContentBytes { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=AuthenticatedWebService.Ns)]
    public class RetrievedContent : Content {
        public string ID { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=AuthenticatedWebService.Ns)]
    public class Property {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=AuthenticatedWebService.Ns)]
    public class RetrievedClassType : ClassType {
        public string ID { get; set; }
    }

    [Serializable]
    [XmlType(Namespace=AuthenticatedWebService.Ns)]
    public class UserQuota {
        public long SpazioComprato { get; set; }
        public long SpazioUsato { get; set; }
    }
}
#pragma warning restore 1591
