// The IDocument data types Servizi and Main name under PridaLix.IDocumentService: the proxy's
// types live in 059 (PridaLix.ServiceConnector.IDocumentService); each name here is that type.
namespace PridaLix.IDocumentService
{
    public class document : PridaLix.ServiceConnector.IDocumentService.document { }
    public class documentURI : PridaLix.ServiceConnector.IDocumentService.documentURI { public string regionalNode { get; set; } }
    public class repositoryDocumentURI : PridaLix.ServiceConnector.IDocumentService.repositoryDocumentURI { }
    public class queryDocumentRequest : PridaLix.ServiceConnector.IDocumentService.queryDocumentRequest { }
    public class queryDocumentResponse : PridaLix.ServiceConnector.IDocumentService.queryDocumentResponse { public documentInfo[] documents { get; set; } }
    // The query's result rows as 025 reads them: each document's URI and metadata, an id with its coded values.
    public class documentInfo { public documentURI documentURI { get; set; } public metadata[] metadata { get; set; } }
    public class metadata { public string id { get; set; } public metadataValue[] values { get; set; } }
    public class metadataValue { public string code { get; set; } public string description { get; set; } }
}
