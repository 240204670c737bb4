/*
 * Dispatch response: the inherited base64 HTML and PDF summaries plus the document, repository and
 * organization ids.
 */
namespace RemoteServicesCommons.Responses.FSEINI
{
    public class PatientSummaryDispatchResponseData : PatientSummaryPreviewResponseData
    {
        public string DocumentId { get; set; }
        public string RepositoryId { get; set; }
        public string OrganizationId { get; set; }
    }
}
