/*
 * Request pairing an informative document id with the patient consents it reports.
 */
using RemoteServicesCommons.Models.FSEINI;

namespace RemoteServicesCommons.Requests.FSEINI
{
    public class ConsentsReportRequestData : BaseRequestData
    {
        public string InformativeDocumentId { get; set; }
        public Consents PatientConsents { get; set; }
    }
}
