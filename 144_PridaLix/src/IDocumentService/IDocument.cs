namespace PridaLix.IDocumentService {
    using System;
    using System.ServiceModel;

    // Definizione del contratto del servizio
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/", ConfigurationName="IDocumentService.IDocument")]
    public interface IDocument {
        
        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/updateDocument", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        void updateDocument(ref documentURI documentURI, document document, repositoryDocumentURI repositoryDocumentURI);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/queryDocument", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="documents")]
        queryDocumentResponse queryDocument(queryDocumentRequest request);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/retrieveDocument", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="document")]
        document retrieveDocument(documentURI documentURI);

        [System.ServiceModel.OperationContractAttribute(ProtectionLevel=System.Net.Security.ProtectionLevel.None, Action="http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/addDocument", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="documentURI")]
        documentURI addDocument(document document, repositoryDocumentURI repositoryDocumentURI);
    }
}
