/*
 * Metadata report request with a base64 patient summary, an existing document unique id, a
 * document type and a confidentiality code.
 */
namespace RemoteServicesCommons.Requests.FSEINI
{
    public class MetadataReportRequestData : BaseRequestData
    {
        public string Base64PatientSummary { get; set; }
        public string ExistingDocumentUniqueId { get; set; }
        public string DocumentType { get; set; }
        public string ConfidentialityCode { get; set; }
    }
}
