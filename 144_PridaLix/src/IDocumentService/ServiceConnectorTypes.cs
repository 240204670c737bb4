// The IDocument data types Servizi and Main name under PridaLix.IDocumentService: the proxy's
// types live in 059 (PridaLix.ServiceConnector.IDocumentService); each name here is that type.
namespace PridaLix.IDocumentService
{
    public class document : PridaLix.ServiceConnector.IDocumentService.document { }
    public class documentURI : PridaLix.ServiceConnector.IDocumentService.documentURI { }
    public class repositoryDocumentURI : PridaLix.ServiceConnector.IDocumentService.repositoryDocumentURI { }
    public class queryDocumentRequest : PridaLix.ServiceConnector.IDocumentService.queryDocumentRequest { }
    public class queryDocumentResponse : PridaLix.ServiceConnector.IDocumentService.queryDocumentResponse { }
}
