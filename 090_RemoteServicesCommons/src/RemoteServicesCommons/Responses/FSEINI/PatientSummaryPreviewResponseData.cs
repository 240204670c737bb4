/*
 * Preview response carrying the patient summary as a base64 HTML string and a base64 PDF string.
 */
namespace RemoteServicesCommons.Responses.FSEINI
{
    public class PatientSummaryPreviewResponseData : BaseResponseData
    {
        public string Base64HtmlPatientSummary { get; set; }
        public string Base64PdfPatientSummary { get; set; }
    }
}
