/*
 * Three consent flags, each paired with a date.
 */
using System;

namespace RemoteServicesCommons.Models.FSEINI
{
    public class Consents
    {
        public bool FeedingConsent { get; set; }
        public bool ReadingConsent { get; set; }
        public bool HistoricalConsent { get; set; }
        public DateTime FeedingConsentDate { get; set; }
        public DateTime ReadingConsentDate { get; set; }
        public DateTime HistoricalConsentDate { get; set; }

        /// <summary>
        /// All three dates start at the local time of construction, not DateTime.MinValue, so an
        /// unset date holds the creation time while its flag stays false.
        /// </summary>
        public Consents()
        {
            FeedingConsentDate = DateTime.Now;
            ReadingConsentDate = DateTime.Now;
            HistoricalConsentDate = DateTime.Now;
        }
    }
}
