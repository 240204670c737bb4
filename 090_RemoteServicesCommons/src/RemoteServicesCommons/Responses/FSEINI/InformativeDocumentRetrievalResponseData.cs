/*
 * Informative document response: an id plus two payloads, Document and Module, each with its own
 * MIME type string.
 */
namespace RemoteServicesCommons.Responses.FSEINI
{
    public class InformativeDocumentRetrievalResponseData : BaseResponseData
    {
        public string Id { get; set; }
        public string DocumentMimeType { get; set; }
        public string Document { get; set; }
        public string ModuleMimeType { get; set; }
        public string Module { get; set; }
    }
}
