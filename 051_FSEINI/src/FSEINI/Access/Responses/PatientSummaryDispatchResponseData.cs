namespace FSEINI.Access.Responses
{
    /// <summary>
    /// Mille Access 1.0.4 - Contiene dati di risposta atti a raccogliere gli esiti del servizio di <see cref="Access.PatientSummaryDispatch(Requests.PatientSummaryDispatchRequestData)" />
    /// </summary>
    public class PatientSummaryDispatchResponseData : PatientSummaryPreviewResponseData
    {
        /// <summary>
        /// Identificativo documento
        /// </summary>
        public string DocumentId { get; set; }
        /// <summary>
        /// Identificativo repository id con pubblicazione del documento
        /// </summary>
        public string RepositoryId { get; set; }
        /// <summary>
        /// Identificativo organization id di pubblicazione
        /// </summary>
        public string OrganizationId { get; set; }
    }
}
