namespace FSEINI.Access.Requests
{
    /// <summary>
    /// Mille Access 1.0.4 - Contiene dati di richiesta atti a ritrovare informazioni sul documento sorgente residente presso la struttura erogatrice
    /// </summary>
    public class DigitalDocumentInfoRequestData : DocumentInfoRequestData
    {
        /// <summary>
        /// [Obbligatorio] Tipologia documento
        /// </summary>
        public string DocumentType { get; set; }
    }
}
