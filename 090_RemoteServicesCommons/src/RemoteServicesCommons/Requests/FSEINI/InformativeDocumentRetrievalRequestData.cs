/*
 * Request that names, by id, the informative document to retrieve.
 */
namespace RemoteServicesCommons.Requests.FSEINI
{
    public class InformativeDocumentRetrievalRequestData : BaseRequestData
    {
        public string InformativeDocumentId { get; set; }
    }
}
