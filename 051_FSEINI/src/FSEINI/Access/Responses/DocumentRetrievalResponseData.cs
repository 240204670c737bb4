namespace FSEINI.Access.Responses
{
    /// <summary>
    /// Mille Access 1.0.4 - Contiene dati di risposta atti a raccogliere gli esiti del servizio di <see cref="Access.DocumentRetrieval(Requests.DocumentRetrievalRequestData)" />
    /// </summary>
    public class DocumentRetrievalResponseData : BaseResponseData
    {
        /// <summary>
        /// RFC della parte non-xml, ad esempio "application/pdf"
        /// </summary>
        public string MimeType { get; set; }
        /// <summary>
        /// Contenuto del file, se xml oppure se sia i metadati siano stati richiesti assieme al pdf
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// Contenuto del file non-xml trasferito assieme ai metadati xml
        /// </summary>
        public string Attachment { get; set; }
        /// <summary>
        /// RFC del file trasferito assieme ai metadati xml
        /// </summary>
        public string AttachmentMimeType { get; set; }
        /// <summary>
        /// Contenuto in formato CDA del documento
        /// </summary>
        public string Cda { get; set; }
        /// <summary>
        /// Identificativo del documento
        /// </summary>
        public string DocumentId { get; set; }
        /// <summary>
        /// Identificativo del repository
        /// </summary>
        public string RepositoryId { get; set; }
        /// <summary>
        /// Identificativo dell'organizzazione
        /// </summary>
        public string OrganizationId { get; set; }
    }
}
