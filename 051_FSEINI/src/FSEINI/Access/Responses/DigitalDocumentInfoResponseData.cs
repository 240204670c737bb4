namespace FSEINI.Access.Responses
{
    /// <summary>
    /// Mille Access 1.0.4 - Contiene dati di risposta atti a raccogliere gli esiti del servizio di <see cref="Access.DigitalDocumentInfo(Requests.DigitalDocumentInfoRequestData)" />
    /// </summary>
    public class DigitalDocumentInfoResponseData : BaseResponseData
    {
        /// <summary>
        /// Informazioni atti a ricercare il documento sorgente dal nodo federato
        /// </summary>
        public Models.DocumentInfo DocumentInfo { get; set; }
    }
}
