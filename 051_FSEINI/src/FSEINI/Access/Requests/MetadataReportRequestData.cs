using FSEINI.Access.Models;
using RemoteServicesCommons;

namespace FSEINI.Access.Requests
{
    /// <summary>
    /// Mille Access 1.0.4 - Contiene dati di richiesta atti a pubblicare metadati di riferimento su nuovo documento o documento in corso di aggiornamento
    /// </summary>
    public class MetadataReportRequestData : BaseRequestData
    {
        /// <summary>
        /// [Obbligatorio] Identificativo del paziente
        /// </summary>
        public string PatientFiscalCode { get; set; }
        /// <summary>
        /// [Obbligatorio] Contenuto documento codificato in base64
        /// </summary>
        public string Base64PatientSummary { get; set; }
        /// <summary>
        /// [Facoltativo] Se valorizzato, identifica il documento in aggiornamento, altrimenti in top-creation
        /// </summary>
        public string ExistingDocumentUniqueId { get; set; }
        /// <summary>
        /// [Obbligatorio] Tipologia del documento
        /// </summary>        
        public string DocumentType { get; set; }
        /// <summary>
        /// [Obbligatorio] Tipologia di confidenzialità
        /// </summary>        
        public string ConfidentialityCode { get; set; }
    }
}
