/*
 * Patient summary preview request with patient and practitioner ids, a bearer string and
 * generation options; the dispatch request inherits all of these.
 */
using RemoteServicesCommons.Models.FSEINI;

namespace RemoteServicesCommons.Requests.FSEINI
{
    public class PatientSummaryPreviewRequestData : BaseRequestData
    {
        public string PatientId { get; set; }
        public string PractitionerId { get; set; }
        public string Bearer { get; set; }
        public PatientSummaryGenerationOptions Options { get; set; }
    }
}
