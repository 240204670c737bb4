using System.Collections.Generic;

namespace FSEINI.Access.Responses
{
    /// <summary>
    /// Mille Access 1.0.4 - Contiene dati di risposta atti a raccogliere gli esiti del servizio di <see cref="Access.GetConsentsStatus(Requests.ConsentsStatusRequestData)" />
    /// </summary>
    public class ConsentsStatusResponseData : BaseResponseData
    {
        /// <summary>
        /// Codice fiscale del paziente
        /// </summary>
        public string PatientFiscalCode { get; set; }
        /// <summary>
        /// [Facoltativo] Codice fiscale dei tutori legali del paziente
        /// </summary>
        public List<string> LegalGuardianFiscalCodes { get; set; }
        /// <summary>
        /// Identificativo dell'ultimo documento informativo
        /// </summary>
        public string InformativeDocumentId { get; set; }
        /// <summary>
        /// [Facoltativo] Per un minore, può esistere un documento informativo per accedere al consenso del tutore legale.
        /// Questo elemento contiene l'identificativo del documento informativo da accedere per il consenso del tutore
        /// </summary>
        public string LatestInformativeDocumentId { get; set; }
        /// <summary>
        /// Stato consensi
        /// </summary>
        public Models.Consents Consents { get; set; }
    }
}
