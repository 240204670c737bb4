namespace FSEINI.Access.Responses
{
    /// <summary>
    /// Mille Access 1.0.4 - Contiene dati di risposta atti a raccogliere esiti di anteprima del Profilo Sanitario Sintetico <see cref="Access.PatientSummaryPreview(Requests.PatientSummaryPreviewRequestData, Models.Proxy)" />
    /// </summary>
    public class PatientSummaryPreviewResponseData : BaseResponseData
    {
        /// <summary>
        /// Documento PSS in formato HTML, codificato in base64
        /// </summary>
        public string Base64HtmlPatientSummary { get; set; }
        /// <summary>
        /// Documento PSS in formato PDF, codificato in base64
        /// </summary>
        public string Base64PdfPatientSummary { get; set; }
    }
}
