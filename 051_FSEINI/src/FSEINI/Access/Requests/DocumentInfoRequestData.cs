namespace FSEINI.Access.Requests
{
    /// <summary>
    /// Mille Access 1.0.4 - Contiene dati di richiesta per il servizio di informazioni di un documento
    /// </summary>
    public class DocumentInfoRequestData : BaseRequestData
    {
        /// <summary>
        /// [Obbligatorio] Codice fiscale del paziente
        /// </summary>
        public string PatientFiscalCode { get; set; }
    }
}
