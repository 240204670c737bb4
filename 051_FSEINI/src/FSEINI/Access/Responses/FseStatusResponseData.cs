namespace FSEINI.Access.Responses
{
    /// <summary>
    /// Mille Access 1.0.4 - Contiene dati di risposta atti a raccogliere gli esiti del servizio di <see cref="Access.GetFseStatus(Requests.FseStatusRequestData)" />
    /// </summary>
    public class FseStatusResponseData : BaseResponseData
    {
        /// <summary>
        /// Stato del consenso di consultazione
        /// </summary>
        public bool ReadConsent { get; set; }
        /// <summary>
        /// Identificativo documento Profilo Sanitario Sintetico 
        /// </summary>
        public string DocumentIDPSS { get; set; }
        /// <summary>
        /// Identificativo repository PSS
        /// </summary>
        public string RepositoryIDPSS { get; set; }
    }
}
