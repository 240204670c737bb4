using FSEINI.Access.Models;
using FSEINI.PatientSummaryGenerator.Models;
using RemoteServicesCommons.Models;

namespace FSEINI.Access.Requests
{
    /// <summary>
    /// Mille Access 1.0.4 - Contiene dati di richiesta atti a preparare l'anteprima del Profilo Sanitario Sintetico 2
    /// </summary>
    public class PatientSummaryPreviewRequestData : BaseRequestData
    {
        /// <summary>
        /// [Facoltativo] Identificativo del paziente
        /// </summary>
        public string PatientId { get; set; }
        /// <summary>
        /// [Facoltativo] Identificativo del professionista
        /// </summary>
        public string PractitionerId { get; set; }
        /// <summary>
        /// [Facoltativo] Token di accesso all'applicativo
        /// </summary>        
        public string Bearer { get; set; }
        /// <summary>
        /// [Obbligatorio] Opzioni di generazione del Profilo Sanitario Sintetico
        /// </summary>
        public PatientSummaryGenerationOptions Options { get; set; }
    }
}
