using System;
using FSEINI.Access.Models;

namespace FSEINI.Access.Requests
{
    /// <summary>
    /// Mille Access 1.0.4 - Contiene dati di richiesta per lo stato di esito delle transazioni atte a creare / eliminare metadati tra lo
    /// Starting e Finishing Time presi in considerazione
    /// </summary>
    public class MetadataReportOutcomeRequestData : BaseRequestData
    {
        /// <summary>
        /// [Obbligatorio] Data/ora di inizio servizio
        /// </summary>
        public DateTime StartTime { get; set; }
        /// <summary>
        /// [Obbligatorio] Data/ora di fine servizio
        /// </summary>
        public DateTime FinishTime { get; set; }
    }
}
