/*
 * Carries the send outcome that Program writes as one JSON line on stdout; failures set ErrorCode,
 * such as SEND_ERROR, INVALID_JSON or TIMEOUT.
 */
namespace PridaLix.Prescription.Sender
{
    /// <summary>
    /// Risultato dell'invio di una prescrizione
    /// </summary>
    public class PrescriptionResult
    {
        public bool Success { get; set; }
        public string ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public string StackTrace { get; set; }
        /// <summary>
        /// On success this is copied from the input IdRicetta, not read from a service reply.
        /// </summary>
        public string NRE { get; set; }
        public string IdentificativoPrescrizione { get; set; }
        public string Versione { get; set; }
        public object ResponseData { get; set; }
    }
}
