namespace FSEINI.Access.Responses
{
    /// <summary>
    /// Mille Access 1.0.4 - Contiene dati di risposta atti a raccogliere gli esiti del servizio di <see cref="Access.InformativeDocumentRetrieval(Requests.InformativeDocumentRetrievalRequestData)" />
    /// </summary>
    public class InformativeDocumentRetrievalResponseData : BaseResponseData
    {
        /// <summary>
        /// Identificativo
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// Tipologia file di ringhiera, ad esempio "application/pdf"
        /// </summary>
        public string DocumentMimeType { get; set; }
        /// <summary>
        /// Documento di ringhiera, in formato <see cref="DocumentMimeType"/>
        /// </summary>
        public string Document { get; set; }
        /// <summary>
        /// Tipologia file associato all'opzione di consenso
        /// </summary>
        public string ModuleMimeType { get; set; }
        /// <summary>
        /// File associato all'opzione di consenso, in formato <see cref="ModuleMimeType" />
        /// </summary>
        public string Module { get; set; }
    }
}
