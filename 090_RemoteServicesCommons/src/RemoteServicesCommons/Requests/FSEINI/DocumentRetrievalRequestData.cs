/*
 * Request locating one document by its document, repository and organization ids plus a high
 * document type.
 */
namespace RemoteServicesCommons.Requests.FSEINI
{
    public class DocumentRetrievalRequestData : BaseRequestData
    {
        public string DocumentId { get; set; }
        public string RepositoryId { get; set; }
        public string OrganizationId { get; set; }
        public string HighDocumentType { get; set; }
    }
}
