// WCF client proxies of the Lanvedor regional MEDIR services, written from their callers (GartaVo,
// Main, the MEDIR queue plug-in 217): patient identity, document registry, document repository,
// personnel management, subscriptions and notifications. SOAP 1.1 with data contracts in the
// services' namespace; the addresses are given by Main.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Elvetia.Lanvedor.Services.PatientIdentityReference
{
    [DataContract(Namespace = Main.ServicesNamespace)]
    public class Patient
    {
        [DataMember] public string Id { get; set; }
        [DataMember] public string FamilyName { get; set; }
        [DataMember] public string GivenName { get; set; }
        [DataMember] public string BirthTime { get; set; }
        [DataMember] public string Gender { get; set; }
    }

    [ServiceContract(Namespace = Main.ServicesNamespace)]
    public interface PatientIdentity
    {
        [OperationContract(Action = "identifyPatient")] Patient identifyPatient(string patientId);
    }

    public class PatientIdentityClient : ClientBase<PatientIdentity>, PatientIdentity
    {
        public PatientIdentityClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }
        public Patient identifyPatient(string patientId) { return Channel.identifyPatient(patientId); }
    }
}

namespace Elvetia.Lanvedor.Services.DocumentRegistryReference
{
    [DataContract(Namespace = Main.ServicesNamespace)]
    public class QueryRequestType
    {
        [DataMember] public string PatientID { get; set; }
        [DataMember] public string[] DocumentType { get; set; }
        [DataMember] public string[] StatusCode { get; set; }
        [DataMember] public DateTime RegistrationDataFrom { get; set; }
        [DataMember] public bool RegistrationDataFromSpecified { get; set; }
        [DataMember] public DateTime RegistrationDataEnd { get; set; }
        [DataMember] public bool RegistrationDataEndSpecified { get; set; }
    }

    [ServiceContract(Namespace = Main.ServicesNamespace)]
    public interface DocumentRegistry
    {
        [OperationContract(Action = "GetMetaDataClinicalDocuments")] string[] GetMetaDataClinicalDocuments(QueryRequestType query, string patientCertificate);
        [OperationContract(Action = "GetMetaDataClinicalDocumentsWithPatientCertificate")] string[] GetMetaDataClinicalDocumentsWithPatientCertificate(QueryRequestType query);
        [OperationContract(Action = "LocateDocument")] string LocateDocument(string documentUniqueId);
    }

    public class DocumentRegistryClient : ClientBase<DocumentRegistry>
    {
        public DocumentRegistryClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }
        public List<string> GetMetaDataClinicalDocuments(QueryRequestType query, string patientCertificate = null) { return new List<string>(Channel.GetMetaDataClinicalDocuments(query, patientCertificate) ?? new string[0]); }
        public List<string> GetMetaDataClinicalDocumentsWithPatientCertificate(QueryRequestType query) { return new List<string>(Channel.GetMetaDataClinicalDocumentsWithPatientCertificate(query) ?? new string[0]); }
        public string LocateDocument(string documentUniqueId) { return Channel.LocateDocument(documentUniqueId); }
    }
}

namespace Elvetia.Lanvedor.Services.DocumentRepositoryReference
{
    [ServiceContract(Namespace = Main.ServicesNamespace)]
    public interface DocumentRepository
    {
        [OperationContract(Action = "provideDocument")] string provideDocument(byte[] document);
        [OperationContract(Action = "retrieveDocument")] byte[] retrieveDocument(string documentUniqueId, string repositoryUniqueId, string patientCertificate);
        [OperationContract(Action = "retrieveDocumentWithPatientCertificate")] byte[] retrieveDocumentWithPatientCertificate(string documentUniqueId, string repositoryUniqueId);
    }

    public class DocumentRepositoryClient : ClientBase<DocumentRepository>
    {
        public DocumentRepositoryClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }
        public string provideDocument(byte[] document) { return Channel.provideDocument(document); }
        public byte[] retrieveDocument(string documentUniqueId, string repositoryUniqueId, string patientCertificate = null) { return Channel.retrieveDocument(documentUniqueId, repositoryUniqueId, patientCertificate); }
        public byte[] retrieveDocumentWithPatientCertificate(string documentUniqueId, string repositoryUniqueId) { return Channel.retrieveDocumentWithPatientCertificate(documentUniqueId, repositoryUniqueId); }
    }
}

namespace Elvetia.Lanvedor.Services.PersonnelManagementReference
{
    [ServiceContract(Namespace = Main.ServicesNamespace)]
    public interface PersonnelManagement
    {
        [OperationContract(Action = "SaveOwnResponsabilityOperator")] bool SaveOwnResponsabilityOperator(byte[] document);
        [OperationContract(Action = "GetCodiceRegionale")] string GetCodiceRegionale(string operatorId);
    }

    public class PersonnelManagementClient : ClientBase<PersonnelManagement>, PersonnelManagement
    {
        public PersonnelManagementClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }
        public bool SaveOwnResponsabilityOperator(byte[] document) { return Channel.SaveOwnResponsabilityOperator(document); }
        public string GetCodiceRegionale(string operatorId) { return Channel.GetCodiceRegionale(operatorId); }
    }
}

namespace Elvetia.Lanvedor.Services.SubscriptionManagerReference
{
    [DataContract(Namespace = Main.ServicesNamespace)]
    public class Identifier
    {
        [DataMember] public string UniqueID { get; set; }
    }

    [DataContract(Namespace = Main.ServicesNamespace)]
    public class Subscription
    {
        [DataMember] public Identifier Identifier { get; set; }
        [DataMember] public string URN { get; set; }
    }

    [ServiceContract(Namespace = Main.ServicesNamespace)]
    public interface SubscriptionManager
    {
        [OperationContract(Action = "GetSubscriptions")] Subscription[] GetSubscriptions(string subscriberId);
    }

    public class SubscriptionManagerClient : ClientBase<SubscriptionManager>, SubscriptionManager
    {
        public SubscriptionManagerClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }
        public Subscription[] GetSubscriptions(string subscriberId) { return Channel.GetSubscriptions(subscriberId); }
    }
}

namespace Elvetia.Lanvedor.Services.NotificationBrokerReference
{
    [DataContract(Namespace = Main.ServicesNamespace)]
    public class Identifier
    {
        [DataMember] public string UniqueID { get; set; }
    }

    [DataContract(Namespace = Main.ServicesNamespace)]
    public class NotificationRequest
    {
        [DataMember] public bool AllMessages { get; set; }
        [DataMember] public Identifier Identifier { get; set; }
    }

    [DataContract(Namespace = Main.ServicesNamespace)]
    public class NotificationMessage
    {
        [DataMember] public string MessageBody { get; set; }
    }

    [ServiceContract(Namespace = Main.ServicesNamespace)]
    public interface NotificationBroker
    {
        [OperationContract(Action = "GetNotification")] NotificationMessage[] GetNotification(NotificationRequest request);
    }

    public class NotificationBrokerClient : ClientBase<NotificationBroker>, NotificationBroker
    {
        public NotificationBrokerClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress) { }
        public NotificationMessage[] GetNotification(NotificationRequest request) { return Channel.GetNotification(request); }
    }
}
