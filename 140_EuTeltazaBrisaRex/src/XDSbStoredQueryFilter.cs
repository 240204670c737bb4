/*
 * Collects the criteria for an XDS.b stored query over document entries: patient, status, author,
 * creation-time range, lists of codes, single identifiers and free-form extra filters. The
 * constructor gives every list and the extra-filter dictionary an empty instance, sets every
 * single identifier to an empty string, both dates to null and the status to Approved. A caller
 * therefore sets only what it needs and can add to lists without null checks. GetListFilters then
 * exposes the seven code lists, keyed by their query parameter names, to code in this assembly.
 */
using System;
using System.Collections.Generic;

namespace Eu.Teltaza.BrisaRex
{
    /// <summary>
    /// Marked for runtime serialization, so the whole filter, including its lists and dictionary,
    /// is serialized as one object graph.
    /// </summary>
    [Serializable]
    public class XDSbStoredQueryFilter
    {
        public PatientIdentifier XDSDocumentEntryPatientId { get; set; }

        /// <summary>
        /// The constructor sets this to Approved, so a query for any other status must change it
        /// explicitly.
        /// </summary>
        public XDSbStatus XDSDocumentEntryStatus { get; set; }

        //Document's author information
        public XDSbAuthor XDSDocumentEntryAuthorPerson { get; set; }

        //XDS Document Creation
        public Nullable<DateTime> XDSDocumentEntryCreationTimeFrom
        {
            // Lower bound of the creation-time range. It stays null until a value is given, as
            // does the upper bound below.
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
            // Keys are arbitrary strings. Calling Add with an existing key throws, while assigning
            // through the indexer replaces the value.
            get;
            set;
        }

        public XDSbStoredQueryFilter()
        {
            // PatientId gets an empty PatientIdentifier. The author is not set here and stays
            // null.
            XDSDocumentEntryPatientId = new PatientIdentifier();

            //Document's Creation Time
            XDSDocumentEntryCreationTimeFrom = null;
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
            // All five identifiers start as empty strings rather than null, so reading them yields
            // null only if a caller assigns null.
            XDSDocumentEntryUniqueId = string.Empty;

            //XDS Document's Availability Status
            XDSDocumentEntryStatus = XDSbStatus.Approved;

            CustomFilters = new Dictionary<string, string>();
        }
        internal Dictionary<string, List<string>> GetListFilters()
        {
            // Builds a new dictionary on each call but stores the same list objects. Items added
            // to a returned list show up in the property, and the reverse. A list property set to
            // null appears as a null value. Patient, status, author, dates, single identifiers and
            // CustomFilters are not part of this map.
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
