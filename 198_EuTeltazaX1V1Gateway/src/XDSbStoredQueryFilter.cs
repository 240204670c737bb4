// Missing from this part: taken from 140_EuTeltazaBrisaRex/XDSbStoredQueryFilter.cs, XDSbDocumentSet.cs and
// IX1V1PatientBase.cs (the renamed copy of this SDK), in this namespace.
using System;
using System.Collections.Generic;

namespace Eu.Teltaza.X1V1Gateway
{
    /// <summary>
    /// Marked serializable, so every member type must stay serializable too.
    /// </summary>
    [Serializable]
    public class XDSbStoredQueryFilter
    {
        public PatientIdentifier XDSDocumentEntryPatientId { get; set; }

        public XDSbStatus XDSDocumentEntryStatus { get; set; }

        //Document's author information
        public XDSbAuthor XDSDocumentEntryAuthorPerson { get; set; }

        //XDS Document Creation
        public Nullable<DateTime> XDSDocumentEntryCreationTimeFrom
        {
            get;
            set;
        }

        public Nullable<DateTime> XDSDocumentEntryCreationTimeTo
        {
            get;
            set;
        }
        public List<string> XDSDocumentEntryClassCode
        {
            get;
            set;
        }

        public List<string> XDSDocumentEntryTypeCode
        {
            get;
            set;
        }

        //Document's Practice Setting Code 
        public List<string> XDSDocumentEntryPracticeSettingCode
        {
            get;
            set;
        }

        //Document's Health Care Facility Type Code
        public List<string> XDSDocumentEntryHealthcareFacilityTypeCode
        {
            get;
            set;
        }

        //Document's Format Code
        public List<string> XDSDocumentEntryFormatCode
        {
            get;
            set;
        }

        //Document's Event Codes
        public List<string> XDSDocumentEntryEventCodeList
        {
            get;
            set;
        }

        public List<string> XDSDocumentEntryConfidentialityCode
        {
            get;
            set;
        }

        public string XDSDocumentEntryNosologico
        {
            get;
            set;
        }

        public string XDSDocumentEntryIdProntoSoccorso
        {
            get;
            set;
        }

        public string XDSDocumentEntryIdentificativoOrdine
        {
            get;
            set;
        }

        public string XDSDocumentEntryEntryUUID
        {
            get;
            set;
        }

        public string XDSDocumentEntryUniqueId
        {
            get;
            set;
        }

        /// <summary>
        /// Use it to send additional filters
        /// </summary>
        public Dictionary<string, string> CustomFilters
        {
            get;
            set;
        }

        /// <summary>
        /// Every list and string starts empty rather than null, so consumers can test Count or
        /// IsNullOrEmpty without null checks; the creation-time bounds are the only members left
        /// null.
        /// </summary>
        public XDSbStoredQueryFilter()
        {
            XDSDocumentEntryPatientId = new PatientIdentifier();

            //Document's Creation Time
            XDSDocumentEntryCreationTimeFrom = null;
            // A null bound is left open: no lower or upper limit on creation time.
            XDSDocumentEntryCreationTimeTo = null;

            //Document's Class and Type (Category)
            XDSDocumentEntryClassCode=new List<string>();
            XDSDocumentEntryHealthcareFacilityTypeCode = new List<string>();
            XDSDocumentEntryTypeCode = new List<string>();
            //Document's Practice Setting Code 
            XDSDocumentEntryPracticeSettingCode = new List<string>();
            //Document's Format Code
            XDSDocumentEntryFormatCode = new List<string>();
            //Document's Event Codes
            XDSDocumentEntryEventCodeList = new List<string>();
            //Document's Security Level List
            XDSDocumentEntryConfidentialityCode = new List<string>();

            XDSDocumentEntryNosologico = string.Empty;
            XDSDocumentEntryIdProntoSoccorso = string.Empty;
            XDSDocumentEntryIdentificativoOrdine = string.Empty;
            XDSDocumentEntryEntryUUID = string.Empty;
            XDSDocumentEntryUniqueId = string.Empty;

            //XDS Document's Availability Status
            XDSDocumentEntryStatus = XDSbStatus.Approved;

            // Extra name/value pairs beyond the typed filters; starts empty so entries can be
            // added straight away.
            CustomFilters = new Dictionary<string, string>();
        }
        /// <summary>
        /// Pairs each multi-valued code filter with its query parameter name. The lists are
        /// returned by reference, not copied, so changes through the dictionary reach this filter.
        /// Empty lists are still included, so callers must skip them themselves.
        /// </summary>
        internal Dictionary<string, List<string>> GetListFilters()
        {
            return new Dictionary<string, List<string>>()
            {
                {XDSbQueryConstants.CLASS_CODE_PARAMETERNAME,           XDSDocumentEntryClassCode},
                {XDSbQueryConstants.TYPE_CODE_PARAMETERNAME,            XDSDocumentEntryTypeCode},
                {XDSbQueryConstants.PRACTICE_SETTING_CODE_PARAMETERNAME,XDSDocumentEntryPracticeSettingCode},
                {XDSbQueryConstants.HEALTHCARE_FACILITY_TYPE_CODE_PARAMETERNAME,XDSDocumentEntryHealthcareFacilityTypeCode},
                {XDSbQueryConstants.FORMAT_CODE_PARAMETERNAME,          XDSDocumentEntryFormatCode},
                {XDSbQueryConstants.EVENT_CODE_PARAMETERNAME,           XDSDocumentEntryEventCodeList},
                {XDSbQueryConstants.CONFIDENTIALITY_CODE_PARAMETERNAME, XDSDocumentEntryConfidentialityCode}
            };
        }
    }
}

namespace Eu.Teltaza.X1V1Gateway
{
    using System.Collections.Generic;

#pragma warning disable SA1600 // Elements should be documented
    [System.Serializable]
    public class XDSbDocumentSet
    {
        public List<XDSbDocument> DocumentEntries;

        public string SubmissionUniqueId;

        public string SourceId;

        public AffinityDomainMetadataValue ContentTypeCode;

        // This version's members: the submission set's own id and authors, or the first entry's authors.
        public string RegistryPackageId;

        public bool UseDocEntryAuthorFlag;

        public List<XDSbAuthor> Authors = new List<XDSbAuthor>();

        public XDSbDocumentSet()
        {
            // Every new set starts with this placeholder content type code, so callers must
            // overwrite it before submission if the registry expects a real one.
            this.ContentTypeCode = new AffinityDomainMetadataValue("1.2.3.4.5");
            this.DocumentEntries = new List<XDSbDocument>();
        }

        /// <summary>
        /// The body is empty, so calling this changes nothing on the set or its documents.
        /// </summary>
        internal void LinkMetadataToDocument(
     PatientIdentifier docPatientId,
     List<Eu.Teltaza.X1V1Gateway.Core.AuthorIdentifier> docAuthors)
        {
        }
#pragma warning restore SA1600 // Elements should be documented
    }
}

namespace Eu.Teltaza.X1V1Gateway
{
    internal interface IX1V1PatientBase
    {
        /// <summary>
        /// This is nullable so a patient can exist without an MPI identifier, and likewise
        /// BirthDate can be absent.
        /// </summary>
        Nullable<Int64> MPIPatientId { get; set; }

        string FamilyName { get; set; }

        string GivenName { get; set; }

        Nullable<DateTime> BirthDate { get; set; }

        string Gender { get; set; }

        string Citizenship { get; set; }
    }
}

namespace Eu.Teltaza.X1V1Gateway
{
    // Missing: the stored-query parameter names of the list-valued filters (IHE ITI-18 slot names).
    internal static class XDSbQueryConstants
    {
        internal const string CLASS_CODE_PARAMETERNAME = "$XDSDocumentEntryClassCode";
        internal const string TYPE_CODE_PARAMETERNAME = "$XDSDocumentEntryTypeCode";
        internal const string PRACTICE_SETTING_CODE_PARAMETERNAME = "$XDSDocumentEntryPracticeSettingCode";
        internal const string HEALTHCARE_FACILITY_TYPE_CODE_PARAMETERNAME = "$XDSDocumentEntryHealthcareFacilityTypeCode";
        internal const string FORMAT_CODE_PARAMETERNAME = "$XDSDocumentEntryFormatCode";
        internal const string EVENT_CODE_PARAMETERNAME = "$XDSDocumentEntryEventCodeList";
        internal const string CONFIDENTIALITY_CODE_PARAMETERNAME = "$XDSDocumentEntryConfidentialityCode";
    }
}
