namespace FSEINI.Access.Responses
{
    /// <summary>
    /// Mille Access 1.0.4 - Contiene dati di risposta atti a raccogliere gli esiti del servizio di <see cref="Access.DocumentInfo(Requests.DocumentInfoRequestData)" />
    /// </summary>
    public class DocumentInfoResponseData : BaseResponseData
    {
        /// <summary>
        /// Numero di versione precedente del documento
        /// </summary>
        public string OldVersionNumber { get; set; }
        /// <summary>
        /// Set Id
        /// </summary>
        public string SetId { get; set; }
        /// <summary>
        /// Identificativo documento
        /// </summary>
        public string UniqueDocumentIdentifier { get; set; }
    }
}
