/*
 * Describes an XDS.b document and its registry metadata as serializable data classes. XDSbDocument
 * pairs the file bytes and MIME type with one XDSbDocumentMetadata, and most of its properties
 * simply read and write that metadata object, so both views stay in step. The metadata constructor
 * fills in empty lists and dictionaries, six affinity-domain entries and a default language, so a
 * new document can be filled field by field without null checks. Helper classes model event codes,
 * external identifiers, source patient details, document associations and authors, and authors
 * compare by identifier rather than by reference.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Eu.Teltaza.BrisaRex
{
    /// <summary>
    /// An event code entry; every instance carries the same fixed classification scheme, and only
    /// Value, DisplayName and codingScheme vary per code.
    /// </summary>
    [Serializable]
    public class EventCodeValue
    {
        internal string classificationScheme;
        public string Value;
        public string DisplayName;
        public string codingScheme;

        /// <summary>
        /// The argument order is display name, coding scheme, then value, which differs from the
        /// field order, so calls must pass the code value last.
        /// </summary>
        public EventCodeValue(string displayName, string codingSch, string value)
        {
            // Internal and set only here, so code outside the assembly cannot change the scheme an
            // event code is filed under.
            classificationScheme = "1.3.6.1.4.1.19376.1.2.6.1";
            Value = value;
            DisplayName = displayName;
            codingScheme = codingSch;
        }
    }

    /// <summary>
    /// An identifier value tagged with the scheme it belongs to; the scheme is kept in URN form
    /// with a "urn:uuid:" prefix.
    /// </summary>
    [Serializable]
    public class ExternalIdentifier
    {
        private string _identificationScheme;
        private string _value;

        public string IdentificationScheme
        {
            get { return this._identificationScheme; }
            // Adds the prefix when it is missing and leaves null as null. For example, "abc" is
            // stored as "urn:uuid:abc", while "urn:uuid:abc" is stored unchanged, so the prefix is
            // not doubled.
            set
            {
                if (value != null && !value.StartsWith("urn:uuid:"))
                    value = "urn:uuid:" + value;

                this._identificationScheme = value;
            }
        }

        public string Value
        {
            get { return this._value; }
            set { this._value = value; }
        }

        public ExternalIdentifier()
        {
            // The assignment runs right to left: Value becomes empty, then the empty string passes
            // through the setter, so IdentificationScheme ends up as the bare "urn:uuid:" rather
            // than empty.
            IdentificationScheme = Value = string.Empty;
        }
        public ExternalIdentifier(string identificScheme, string value)
        {
            IdentificationScheme = identificScheme;
            // The property setter has already added the prefix, so this test finds it present and
            // changes nothing; a null scheme stays null.
            if (IdentificationScheme != null && !IdentificationScheme.StartsWith("urn:uuid:"))
                IdentificationScheme = "urn:uuid:" + IdentificationScheme;

            Value = value;
        }
    }

    /// <summary>
    /// Demographics of the patient as known to the source, held in plain public fields; all are
    /// null except BirthDate, which defaults to DateTime.MinValue.
    /// </summary>
    [Serializable]
    public class XDSbSourcePatientInfo
    {
        public string FamilyName;
        public string GivenName;

        public DateTime BirthDate;

        public string Gender;

        public string StreetAddress;
        public string City;
        public string PostalCode;
        public string State;
    }

    /// <summary>
    /// Links from one document to others; single links are held as strings and appends as a list.
    /// </summary>
    [Serializable]
    public class XDSbAssociations
    {
        private string _isReplacedBy;
        private string _replaces;
        private List<string> _hasAppend;
        private string _isAppendedTo;

        public string IsReplacedBy
        {
            get { return this._isReplacedBy; }
            set { this._isReplacedBy = value; }
        }

        public string Replaces
        {
            get { return this._replaces; }
            set { this._replaces = value; }
        }

        public List<string> HasAppend
        {
            get { return this._hasAppend; }
            set { this._hasAppend = value; }
        }

        public string IsAppendedTo
        {
            get { return this._isAppendedTo; }
            set { this._isAppendedTo = value; }
        }

        /// <summary>
        /// Counts the non-empty single links plus every HasAppend entry. For example, Replaces set,
        /// IsReplacedBy and IsAppendedTo empty, and two appends give 1 + 2 = 3. HasAppend must not
        /// be null here, which holds unless its setter is given null.
        /// </summary>
        public int Count
        {
            get
            {
                return (String.IsNullOrEmpty(IsReplacedBy) ? 0 : 1)
                    + (String.IsNullOrEmpty(Replaces) ? 0 : 1)
                    + (String.IsNullOrEmpty(IsAppendedTo) ? 0 : 1)
                    + HasAppend.Count;
            }
        }

        public XDSbAssociations()
        {
            // Only HasAppend is created here, because Count reads its Count directly while the
            // string links are tested with IsNullOrEmpty.
            this._hasAppend = new List<string>();
        }
    }

    /// <summary>
    /// An author with identifier, domain and name, plus lists of institutions, roles and
    /// specialties that start empty.
    /// </summary>
    [Serializable]
    public class XDSbAuthor
    {
        public string Id;
        public string DomainId;
        public string FamilyName;
        public string GivenName;
        public List<string> authorInstitution;
        public List<string> authorRole;
        public List<string> authorSpecialty;

        public XDSbAuthor()
        {
            authorInstitution = new List<string>();
            authorRole = new List<string>();
            authorSpecialty = new List<string>();
        }

        /// <summary>
        /// This overload also applies to every == between references typed as XDSbAuthor, including
        /// null checks, which take the ReferenceEquals branch. Two authors whose Id and DomainId
        /// are both null count as equal, since String.Compare ranks null equal to null.
        /// </summary>
        public static bool operator ==(XDSbAuthor CompareObj1, XDSbAuthor CompareObj2)
        {
            bool retval;

            if (ReferenceEquals(CompareObj1, null) || ReferenceEquals(CompareObj2, null))
                return ReferenceEquals(CompareObj1, CompareObj2);

            try
            {
                // Authors match on Id and DomainId compared case-insensitively; names,
                // institutions, roles and specialties are ignored. If either side is null the
                // result is true only when both are null.
                retval = (String.Compare(CompareObj1.Id, CompareObj2.Id, true) == 0 &&
                          String.Compare(CompareObj1.DomainId, CompareObj2.DomainId, true) == 0);
            }
            catch
            {
                retval = false;
            }

            return retval;
        }

        /// <summary>
        /// Keeps the same Id and DomainId rule as ==, so an edit to one operator needs the same
        /// edit in the other.
        /// </summary>
        public static bool operator !=(XDSbAuthor CompareObj1, XDSbAuthor CompareObj2)
        {
            bool retval;

            if (ReferenceEquals(CompareObj1, null) || ReferenceEquals(CompareObj2, null))
                return !ReferenceEquals(CompareObj1, CompareObj2);

            try
            {
                // Mirror of ==; with a null operand the result is true only when exactly one
                // side is null.
                retval = (String.Compare(CompareObj1.Id, CompareObj2.Id, true) != 0 ||
                          String.Compare(CompareObj1.DomainId, CompareObj2.DomainId, true) != 0);
            }
            catch
            {
                retval = false;
            }

            return retval;
        }

    }

    /// <summary>
    /// Document content plus metadata. The properties below, other than FileByteStream and
    /// mimeType, pass through to Metadata, so reading or writing them needs a non-null Metadata;
    /// the constructor ensures this until Metadata is set to null.
    /// </summary>
    [Serializable]
    public class XDSbDocument
    {
        private XDSbDocumentMetadata _metadata;
        private byte[] _fileByteStream;
        private string _mimeType;

        public XDSbDocumentMetadata Metadata
        {
            get { return this._metadata; }
            set { this._metadata = value; }
        }

        public byte[] FileByteStream
        {
            get { return this._fileByteStream; }
            set { this._fileByteStream = value; }
        }

        public string mimeType
        {
            get { return this._mimeType; }
            set { this._mimeType = value; }
        }

        /// <summary>
        /// Read-only here, because status is internal to the metadata and has no public setter on
        /// either class.
        /// </summary>
        public XDSbStatus Status => this.Metadata.status;

        public DateTime creationTime
        {
            get { return this.Metadata.creationTime; }
            set { this.Metadata.creationTime = value; }
        }

        public PatientIdentifier sourcePatientId
        {
            get { return this.Metadata.sourcePatientId; }
            set { this.Metadata.sourcePatientId = value; }
        }

        public PatientIdentifier patientId
        {
            get { return this.Metadata.patientId; }
            set { this.Metadata.patientId = value; }
        }

        /// <summary>
        /// Returns the metadata's own list rather than a copy, so adding an author here changes the
        /// metadata.
        /// </summary>
        public List<XDSbAuthor> Authors
        {
            get { return this.Metadata.Authors; }
            set { this.Metadata.Authors = value; }
        }

        public XDSbSourcePatientInfo sourcePatientInfo
        {
            get { return this.Metadata.sourcePatientInfo; }
            set { this.Metadata.sourcePatientInfo = value; }
        }

        public Dictionary<string, AffinityDomainMetadataValue> AffinityDomainMetadata
        {
            get { return this.Metadata.AffinityDomainMetadata; }
            set { this.Metadata.AffinityDomainMetadata = value; }
        }

        public List<EventCodeValue> EventCodeList
        {
            get { return this.Metadata.EventCodeList; }
            set { this.Metadata.EventCodeList = value; }
        }

        public Dictionary<string, ExternalIdentifier> AdditionalExternalIdentifiers
        {
            get { return this.Metadata.AdditionalExternalIdentifiers; }
            set { this.Metadata.AdditionalExternalIdentifiers = value; }
        }

        public Dictionary<string, string> AdditionalSlots
        {
            get { return this.Metadata.AdditionalSlots; }
            set { this.Metadata.AdditionalSlots = value; }
        }

        public string RepositoryUniqueId
        {
            get { return this.Metadata.repositoryUniqueId; }
            set { this.Metadata.repositoryUniqueId = value; }
        }

        /// <summary>
        /// Maps to the metadata field XDSDocumentEntryUniqueId, the same value that
        /// XDSbDocumentMetadata.DocumentUniqueId exposes.
        /// </summary>
        public string DocumentUniqueId
        {
            get { return this.Metadata.XDSDocumentEntryUniqueId; }
            set { this.Metadata.XDSDocumentEntryUniqueId = value; }
        }

        /// <summary>
        /// Readable publicly but writable only internally, so only code in this assembly assigns
        /// the extrinsic object id.
        /// </summary>
        public string ExtrinsicObjectId
        {
            get { return this.Metadata.extrinsicObjectId; }
            internal set { this.Metadata.extrinsicObjectId = value; }
        }

        public string DocumentName
        {
            get { return this.Metadata.Name; }
            set { this.Metadata.Name = value; }
        }

        public string DocumentDescription
        {
            get { return this.Metadata.Description; }
            set { this.Metadata.Description = value; }
        }

        public string DocumentLanguage
        {
            get { return this.Metadata.languageCode; }
            set { this.Metadata.languageCode = value; }
        }

        public string Nosologico
        {
            get { return this.Metadata.XDSDocumentEntryNosologico; }
            set { this.Metadata.XDSDocumentEntryNosologico = value; }
        }

        public string IdProntoSoccorso
        {
            get { return this.Metadata.XDSDocumentEntryIdProntoSoccorso; }
            set { this.Metadata.XDSDocumentEntryIdProntoSoccorso = value; }
        }

        public string IdentificativoOrdine
        {
            get { return this.Metadata.XDSDocumentEntryIdentificativoOrdine; }
            set { this.Metadata.XDSDocumentEntryIdentificativoOrdine = value; }
        }

        public XDSbDocument()
        {
            // Creating the metadata here gives every pass-through property a target; its
            // constructor also fills the default collections and language.
            this._metadata = new XDSbDocumentMetadata();
        }
    }

    /// <summary>
    /// Registry metadata for one document entry. The internal fields (status, hash, size, unique
    /// ids and extrinsic object id) can only be filled by code in this assembly, while the public
    /// properties expose them read-only or read-write as shown.
    /// </summary>
    [Serializable]
    public class XDSbDocumentMetadata
    {
        private string _name;
        private string _description;
        internal XDSbStatus status;
        private DateTime _creationTime;
        private PatientIdentifier _sourcePatientId;
        private PatientIdentifier _patientId;
        private List<XDSbAuthor> _authors;
        private XDSbSourcePatientInfo _sourcePatientInfo;
        private Dictionary<string, AffinityDomainMetadataValue> _affinityDomainMetadata;
        private string _languageCode;

        private string _XDSDocumentEntryNosologico;

        private string _XDSDocumentEntryIdProntoSoccorso;

        private string _XDSDocumentEntryIdentificativoOrdine;

        private Dictionary<string, ExternalIdentifier> _additionalExternalIdentifiers;

        private Dictionary<string, string> _additionalSlots;

        private List<EventCodeValue> _eventCodeList;

        /// <summary>
        /// Hash and size of the content are internal and have no property here, so they are neither
        /// visible nor settable outside the assembly.
        /// </summary>
        internal string hash;
        internal int size;

        internal string repositoryUniqueId;
        internal string XDSDocumentEntryUniqueId;

        internal string extrinsicObjectId;

        public string Name
        {
            get { return this._name; }
            set { this._name = value; }
        }

        public string Description
        {
            get { return this._description; }
            set { this._description = value; }
        }

        /// <summary>
        /// Has no setter; the status changes only through the internal field.
        /// </summary>
        public XDSbStatus Status
        {
            get { return this.status; }
        }

        public DateTime creationTime
        {
            get { return this._creationTime; }
            set { this._creationTime = value; }
        }

        public PatientIdentifier sourcePatientId
        {
            get { return this._sourcePatientId; }
            set { this._sourcePatientId = value; }
        }

        public PatientIdentifier patientId
        {
            get { return this._patientId; }
            set { this._patientId = value; }
        }

        public List<XDSbAuthor> Authors
        {
            get { return this._authors; }
            set { this._authors = value; }
        }

        public XDSbSourcePatientInfo sourcePatientInfo
        {
            get { return this._sourcePatientInfo; }
            set { this._sourcePatientInfo = value; }
        }

        public Dictionary<string, AffinityDomainMetadataValue> AffinityDomainMetadata
        {
            get { return this._affinityDomainMetadata; }
            set { this._affinityDomainMetadata = value; }
        }

        public string languageCode
        {
            get { return this._languageCode; }
            set { this._languageCode = value; }
        }

        public string XDSDocumentEntryNosologico
        {
            get { return this._XDSDocumentEntryNosologico; }
            set { this._XDSDocumentEntryNosologico = value; }
        }

        public string XDSDocumentEntryIdProntoSoccorso
        {
            get { return this._XDSDocumentEntryIdProntoSoccorso; }
            set { this._XDSDocumentEntryIdProntoSoccorso = value; }
        }
        public string XDSDocumentEntryIdentificativoOrdine
        {
            get { return this._XDSDocumentEntryIdentificativoOrdine; }
            set { this._XDSDocumentEntryIdentificativoOrdine = value; }
        }

        public Dictionary<string, ExternalIdentifier> AdditionalExternalIdentifiers
        {
            get { return this._additionalExternalIdentifiers; }
            set { this._additionalExternalIdentifiers = value; }
        }

        public Dictionary<string, string> AdditionalSlots
        {
            get { return this._additionalSlots; }
            set { this._additionalSlots = value; }
        }

        public List<EventCodeValue> EventCodeList
        {
            get { return this._eventCodeList; }
            set { this._eventCodeList = value; }
        }

        /// <summary>
        /// Public wrapper over the internal field, so outside code can read and set the repository
        /// id even though the field itself is internal.
        /// </summary>
        public string RepositoryUniqueId
        {
            get { return this.repositoryUniqueId; }
            set { this.repositoryUniqueId = value; }
        }

        public string DocumentUniqueId
        {
            get { return this.XDSDocumentEntryUniqueId; }
            set { this.XDSDocumentEntryUniqueId = value; }
        }


        /// <summary>
        /// Read-only counterpart of the internal extrinsicObjectId, which
        /// XDSbDocument.ExtrinsicObjectId writes through its internal setter.
        /// </summary>
        public string ExtrinsicObjectId
        {
            get { return this.extrinsicObjectId; }
        }


        public XDSbDocumentMetadata()
        {
            // The two patient identifiers, the source patient info and the author list are created
            // up front, so the XDSbDocument pass-through properties can be read and changed
            // without null checks.
            patientId = new PatientIdentifier();
            sourcePatientId = new PatientIdentifier();
            sourcePatientInfo = new XDSbSourcePatientInfo();
            Authors = new List<XDSbAuthor>();

            this.AffinityDomainMetadata = new Dictionary<string, AffinityDomainMetadataValue>();
            // Six entries are preset, each keyed by an XDSDocumentEntry attribute name and built
            // from a label string. Dictionary.Add throws on a repeated key, so code that later
            // stores one of these keys needs the indexer rather than Add.
            this.AffinityDomainMetadata.Add("XDSDocumentEntry.author", new AffinityDomainMetadataValue("Authors"));
            this.AffinityDomainMetadata.Add("XDSDocumentEntry.serviceStopTime",
                                            new AffinityDomainMetadataValue("ServiceStopTime"));
            this.AffinityDomainMetadata.Add("XDSDocumentEntry.eventCodeList",
                                            new AffinityDomainMetadataValue("EventCodeList"));
            this.AffinityDomainMetadata.Add("XDSDocumentEntry.confidentialityCode",
                                            new AffinityDomainMetadataValue("confidentialityCode"));
            this.AffinityDomainMetadata.Add("XDSDocumentEntry.healthcareFacilityTypeCode",
                                            new AffinityDomainMetadataValue("healthcareFacilityTypeCode"));
            this.AffinityDomainMetadata.Add("XDSDocumentEntry.practiceSettingCode",
                                            new AffinityDomainMetadataValue("practiceSettingCode"));

            AdditionalExternalIdentifiers = new Dictionary<string, ExternalIdentifier>();
            AdditionalSlots = new Dictionary<string, string>();
            EventCodeList = new List<EventCodeValue>();

            // Defaults to "en-US"; setting DocumentLanguage changes it per document.
            languageCode = "en-US";
        }
    }
}
