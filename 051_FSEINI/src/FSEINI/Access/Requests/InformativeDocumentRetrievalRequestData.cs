namespace FSEINI.Access.Requests
{
    /// <summary>
    /// Mille Access 1.0.4 - Contiene dati di richiesta atti a ritrovare il documento di ringhiera
    /// </summary>
    public class InformativeDocumentRetrievalRequestData : BaseRequestData
    {
        /// <summary>
        /// [Obbligatorio] Identificativo del documento di ringhiera
        /// </summary>
        public string InformativeDocumentId { get; set; }
    }
}
