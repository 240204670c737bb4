namespace PridaLix.ServiceConnector.IDocumentService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/", ConfigurationName = "IDocumentService.IDocument")]
    public interface IDocument
    {
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/updateDocument", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        updateDocumentResponse updateDocument(updateDocumentRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/updateDocument", ReplyAction = "*")]
        System.Threading.Tasks.Task<updateDocumentResponse> updateDocumentAsync(updateDocumentRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/queryDocument", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "documents")]
        queryDocumentResponse queryDocument(queryDocumentRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/queryDocument", ReplyAction = "*")]
        System.Threading.Tasks.Task<queryDocumentResponse> queryDocumentAsync(queryDocumentRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/retrieveDocument", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "documentRetrieve")]
        documentRetrieve retrieveDocument(documentURI documentURI);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/retrieveDocument", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "documentRetrieve")]
        System.Threading.Tasks.Task<documentRetrieve> retrieveDocumentAsync(documentURI documentURI);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/addDocument", ReplyAction = "*")]
        [System.ServiceModel.XmlSerializerFormat(SupportFaults = true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "documentURI")]
        documentURI addDocument(document document, repositoryDocumentURI repositoryDocumentURI);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None, Action = "http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/addDocument", ReplyAction = "*")]
        [return: System.ServiceModel.MessageParameterAttribute(Name = "documentURI")]
        System.Threading.Tasks.Task<documentURI> addDocumentAsync(document document, repositoryDocumentURI repositoryDocumentURI);
    }
}
