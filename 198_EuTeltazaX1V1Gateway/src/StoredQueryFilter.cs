/*
 * Carries the criteria for a stored query over document entries, and is marked obsolete. The
 * criteria are a patient identifier, an author, a creation-time range and several code strings.
 * The constructor gives every criterion a non-null starting value: empty strings for the text
 * fields and DateTime.MinValue for both time bounds. Code that reads the filter can therefore
 * check for an unset criterion by comparing with those values rather than with null.
 */
using System;

namespace Eu.Teltaza.X1V1Gateway
{
    [Obsolete("Passare alla nuova classe filtro completa: XDSbStoredQueryFilter e alle funzionalità di X1V1XDSbManager")]
    public class StoredQueryFilter
    {
        public Core.PatientIdentifier XDSDocumentEntryPatientId;
        public string XDSDocumentEntryAuthorPerson;
        public DateTime XDSDocumentEntryCreationTimeFrom;
        public DateTime XDSDocumentEntryCreationTimeTo;
        public string XDSDocumentEntryHealthcareFacilityTypeCode;
        public string XDSDocumentEntryClassCode;
        public string XDSDocumentEntryTypeCode;
        public string XDSDocumentEntryPracticeSettingCode;
        public string XDSDocumentEntryEventCodeList;
        public string XDSDocumentEntryConfidentialityCode;
        public string XDSDocumentEntryFormatCode;
        public string XDSDocumentEntryEntryUUID;

        public StoredQueryFilter ()
        {
            this.XDSDocumentEntryPatientId = new Core.PatientIdentifier ();
            // DateTime cannot be null, so MinValue is the starting value for both ends of the
            // range.
            this.XDSDocumentEntryCreationTimeFrom = DateTime.MinValue;
            this.XDSDocumentEntryCreationTimeTo = DateTime.MinValue;
            this.XDSDocumentEntryAuthorPerson = string.Empty;
            this.XDSDocumentEntryHealthcareFacilityTypeCode = string.Empty;
            this.XDSDocumentEntryClassCode = string.Empty;;
            this.XDSDocumentEntryTypeCode = string.Empty;;
            this.XDSDocumentEntryPracticeSettingCode = string.Empty;
            this.XDSDocumentEntryEventCodeList = string.Empty;;
            this.XDSDocumentEntryConfidentialityCode = string.Empty;;
            this.XDSDocumentEntryFormatCode = string.Empty;;
            this.XDSDocumentEntryEntryUUID = string.Empty;;
        }

    }
}
