using System;

namespace FSEINI.Access.Models
{
    /// <summary>
    /// Mille Access 1.0.2 - Modella il consenso dell'assistito
    /// </summary>
    public class Consents
    {
        /// <summary>
        /// Stato del consenso di alimentazione
        /// </summary>
        public bool FeedingConsent { get; set; }
        /// <summary>
        /// Stato del consenso di consultazione
        /// </summary>
        public bool ReadingConsent { get; set; }
        /// <summary>
        /// Storico di consultazione
        /// </summary>
        public bool HistoricalConsent { get; set; }
        /// <summary>
        /// Data consenso di alimentazione
        /// </summary>
        public DateTime FeedingConsentDate { get; set; }
        /// <summary>
        /// Data consenso di consultazione
        /// </summary>
        public DateTime ReadingConsentDate { get; set; }
        /// <summary>
        /// Data storico di consultazione
        /// </summary>
        public DateTime HistoricalConsentDate { get; set; }

        /// <summary>
        /// Costruttore
        /// </summary>
        public Consents()
        {
            // Each date starts at the local time of construction, not DateTime.MinValue, so a
            // Consents built without explicit dates still carries a plausible timestamp. Callers
            // must overwrite all three when real consent dates are known.
            FeedingConsentDate = DateTime.Now;
            ReadingConsentDate = DateTime.Now;
            HistoricalConsentDate = DateTime.Now;
        }
    }
}
