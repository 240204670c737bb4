namespace FSEINI.Access.Requests
{
    /// <summary>
    /// Mille Access 1.0.4 - Contiene dati di richiesta atti a ritrovare un documento all'interno all'interno del FSE 2.0
    /// </summary>
    public class DocumentRetrievalRequestData : BaseRequestData
    {
        /// <summary>
        /// [Obbligatorio] Codice fiscale del paziente
        /// </summary>
        public string PatientFiscalCode { get; set; }
        /// <summary>
        /// [Obbligatorio] Identificativo del documento
        /// </summary>
        public string DocumentId { get; set; }
        /// <summary>
        /// [Facoltativo] Identificativo del repository
        /// </summary>
        public string RepositoryId { get; set; }
        /// <summary>
        /// [Facoltativo] Identificativo dell'organizzazione
        /// </summary>
        public string OrganizationId { get; set; }
        /// <summary>
        /// [Facoltativo] Tipologia high del documento, se NULL o vuoto attende uno tra [html,pdf,], altrimenti forza la richiesta ad essere gestita lato server
        /// </summary>
        public string HighDocumentType { get; set; }
    }
}
