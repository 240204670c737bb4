namespace FSEINI.Access.Requests
{
    /// <summary>
    /// Mille Access 1.0.4 - Contiene informazioni di richiesta atti a produrre il report di consenso per il paziente selezionato
    /// </summary>
    public class ConsentsReportRequestData : BaseRequestData
    {
        /// <summary>
        /// [Obbligatorio] Identificativo del documento informativo da cui acquisire il consenso
        /// </summary>
        public string InformativeDocumentId { get; set; }
        /// <summary>
        /// [Obbligatorio] Opzioni di consenso
        /// </summary>
        public Access.Models.Consents PatientConsents { get; set; }
    }
}
