using System.Collections.Generic;
using RemoteServicesCommons;
using RemoteServicesCommons.Models;

namespace FSEINI.Access.Requests
{
    /// <summary>
    /// Mille Access 1.0.4 - Contiene dati di richiesta comuni a tutte le forme di servizio
    /// </summary>    
    public class BaseRequestData
    {
        /// <summary>
        /// Attore attivo del servizio
        /// </summary>
        public Practitioner Practitioner { get; set; }
        /// <summary>
        /// [Facoltativo] Se presente, il paziente, in caso di iterazione dedicata 
        /// al paziente e non dell'agente su suo conto
        /// </summary>
        public Patient Patient { get; set; }
        /// <summary>
        /// [Facoltativo] Per uso futuro, eventuali dati aggiuntivi
        /// </summary>
        public Dictionary<string,string> ExtraInfo { get; set; }        
    }
}
