/*
 * Status outcome describing a patient's consents, with one Consent per type plus guardian and
 * information-document identifiers.
 */
using System;
using CommonUtils.Utils.FSEINI;
using System.Collections.Generic;

namespace FSEINI.Entities
{
    public class PatientConsents : Outcome
    {
        public string PatientFiscalCode { get; set; }
        public DateTime PatientBirthDate { get; set; }
        public List<string> LegalGuardianFiscalCodes { get; set; }
        public string InformativeDocumentId { get; set; }
        public string LatestInformativeDocumentId { get; set; }

        /// <summary>
        /// These three stay null until InitConsents runs; neither the constructor nor FromOutcome
        /// creates them.
        /// </summary>
        public Consent FeedingConsent { get; set; }
        public Consent ReadingConsent { get; set; }
        public Consent HistoricalConsent { get; set; }

        public PatientConsents() : base() 
        {
            LegalGuardianFiscalCodes = new List<String>();
        }

        /// <summary>
        /// Replaces any existing consent objects. Each new one has Value false and Date set to
        /// DateTime.MinValue.
        /// </summary>
        public void InitConsents()
        {
            FeedingConsent = new Consent(ConsentTypeEnum.Feeding);
            ReadingConsent = new Consent(ConsentTypeEnum.Reading);
            HistoricalConsent = new Consent(ConsentTypeEnum.Historical);
        }

        /// <summary>
        /// The constructor runs first, so the guardian list is empty while the consents remain
        /// null.
        /// </summary>
        public new static PatientConsents FromOutcome(Outcome outcome)
        {
            return new PatientConsents
            {
                Message = outcome.Message,
                Warning = outcome.Warning,
                Error = outcome.Error,
                LockAccount = outcome.LockAccount,
                Code = outcome.Code
            };
        }
    }
}
