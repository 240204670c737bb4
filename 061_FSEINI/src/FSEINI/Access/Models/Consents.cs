using System;

namespace FSEINI.Access.Models
{
    /// <summary>
    /// Object containing the patient's consents
    /// </summary>
    public class Consents
    {
        #region local_fields
        /// <summary>
        /// Consent flags default to false until set.
        /// </summary>
        private bool feedingConsent;
        private bool readingConsent;
        private bool historicalConsent;
        /// <summary>
        /// The date fields are value types, so they can never be null; the constructor fills them
        /// with the current time instead.
        /// </summary>
        private DateTime feedingConsentDate;
        private DateTime readingConsentDate;
        private DateTime historicalConsentDate;
        #endregion
        #region properties

        /// <summary>
        /// True if patient has consented to file feeding
        /// </summary>
        public bool FeedingConsent { get => feedingConsent; set => feedingConsent = value; }

        /// <summary>
        /// True if patient has consented to file reading
        /// </summary>
        public bool ReadingConsent { get => readingConsent; set => readingConsent = value; }

        /// <summary>
        /// True if patient has filled in the questionnaire for historical data
        /// </summary>
        public bool HistoricalConsent { get => historicalConsent; set => historicalConsent = value; }

        /// <summary>
        /// Date of file feeding consent
        /// </summary>
        public DateTime FeedingConsentDate { get => feedingConsentDate; set => feedingConsentDate = value; }

        /// <summary>
        /// Date of file reading consent
        /// </summary>
        public DateTime ReadingConsentDate { get => readingConsentDate; set => readingConsentDate = value; }

        /// <summary>
        /// Date of historical data compilation consent
        /// </summary>
        public DateTime HistoricalConsentDate { get => historicalConsentDate; set => historicalConsentDate = value; }

        #endregion

        #region Constructors

        /// <summary>
        /// Each date starts as the local current time, so a date that was never set cannot be told
        /// apart from a real one by its value alone.
        /// </summary>
        public Consents() : base()
        {
            // Three separate reads of the clock, so the three dates may differ by a few ticks.
            this.FeedingConsentDate = DateTime.Now;
            this.ReadingConsentDate = DateTime.Now;
            this.HistoricalConsentDate = DateTime.Now;
        }
        #endregion Constructors
    }
}
