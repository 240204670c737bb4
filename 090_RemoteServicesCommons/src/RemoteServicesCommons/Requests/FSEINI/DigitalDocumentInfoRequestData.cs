/*
 * Document info request that adds a document type string to its parent.
 */
namespace RemoteServicesCommons.Requests.FSEINI
{
    public class DigitalDocumentInfoRequestData : DocumentInfoRequestData
    {
        public string DocumentType { get; set; }
    }
}
