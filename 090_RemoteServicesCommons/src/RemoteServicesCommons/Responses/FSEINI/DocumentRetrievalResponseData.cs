/*
 * Retrieved document response: content and an attachment, each paired with its MIME type, a Cda
 * string, and the document, repository and organization ids that the retrieval request also uses.
 */
namespace RemoteServicesCommons.Responses.FSEINI
{
    public class DocumentRetrievalResponseData : BaseResponseData
    {
        public string MimeType { get; set; }
        public string Content { get; set; }
        public string Attachment { get; set; }
        public string AttachmentMimeType { get; set; }
        public string Cda { get; set; }
        public string DocumentId { get; set; }
        public string RepositoryId { get; set; }
        public string OrganizationId { get; set; }
    }
}
