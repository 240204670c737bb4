// Missing from this part: the XDS.b document, author, association, set and stored-query classes that
// X1V1XDSbManager and its callers use. Taken from the renamed copy of this SDK in 140_EuTeltazaBrisaRex
// (XDSbInfo.cs, XDSbDocumentSet.cs, XDSbStoredQueryFilter.cs, IX1V1PatientBase.cs), in this namespace.
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Eu.Teltaza.X1V1Gateway
{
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

        public int Count
        {
            get
            {
                // Each single link counts as 0 or 1 depending on whether it is null or empty, and
                // each HasAppend entry adds 1. Example: Replaces set plus two appends gives 1 + 2
                // = 3. Throws if HasAppend was set to null.
                return (String.IsNullOrEmpty(IsReplacedBy) ? 0 : 1)
                    + (String.IsNullOrEmpty(Replaces) ? 0 : 1)
                    + (String.IsNullOrEmpty(IsAppendedTo) ? 0 : 1)
                    + HasAppend.Count;
            }
        }

        public XDSbAssociations()
        {
            // HasAppend starts empty so Count works on a new instance.
            this._hasAppend = new List<string>();
        }
    }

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
        public List<string> authorTelecommunication;

        public XDSbAuthor()
        {
            authorTelecommunication = new List<string>();
            authorInstitution = new List<string>();
            authorRole = new List<string>();
            authorSpecialty = new List<string>();
        }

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

    [Serializable]
    public class XDSbDocument
    {
        /// <summary>
        /// Every metadata property of the document is read and written through this object, so
        /// replacing it replaces all of them together.
        /// </summary>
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
        /// Like every wrapper below, this reads Metadata directly and throws if Metadata has been
        /// set to null.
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

        public Dictionary<string, List<string>> AdditionalSlots
        {
            get { return this.Metadata.AdditionalSlots; }
            set { this.Metadata.AdditionalSlots = value; }
        }

        public string RepositoryUniqueId
        {
            get { return this.Metadata.repositoryUniqueId; }
            set { this.Metadata.repositoryUniqueId = value; }
        }

        public string DocumentUniqueId
        {
            // The public name DocumentUniqueId maps to the metadata field
            // XDSDocumentEntryUniqueId.
            get { return this.Metadata.XDSDocumentEntryUniqueId; }
            set { this.Metadata.XDSDocumentEntryUniqueId = value; }
        }

        /// <summary>
        /// Only the assembly can set this, matching the read-only ExtrinsicObjectId on the
        /// metadata.
        /// </summary>
        public string ExtrinsicObjectId
        {
            get { return this.Metadata.extrinsicObjectId; }
            set { this.Metadata.extrinsicObjectId = value; }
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

        // This version's members (service times, hash and size slots of the document entry).
        public DateTime? serviceStartTime { get; set; }

        public DateTime? serviceStopTime { get; set; }

        public string Hash
        {
            get { return this.Metadata.hash; }
            set { this.Metadata.hash = value; }
        }

        public int Size
        {
            get { return this.Metadata.size; }
            set { this.Metadata.size = value; }
        }

        public XDSbDocument()
        {
            this._metadata = new XDSbDocumentMetadata();
        }
    }

    [Serializable]
    public class XDSbDocumentMetadata
    {
        private string _name;
        private string _description;
        /// <summary>
        /// Internal with only a public getter, so status can be changed only from inside the
        /// assembly.
        /// </summary>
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

        private Dictionary<string, List<string>> _additionalSlots;

        private List<EventCodeValue> _eventCodeList;

        /// <summary>
        /// hash and size can be set only from inside the assembly and are not exposed by any public
        /// property.
        /// </summary>
        internal string hash;
        internal int size;

        internal string repositoryUniqueId;
        public string XDSDocumentEntryUniqueId;

        public string extrinsicObjectId;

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

        public Dictionary<string, List<string>> AdditionalSlots
        {
            get { return this._additionalSlots; }
            set { this._additionalSlots = value; }
        }

        public List<EventCodeValue> EventCodeList
        {
            get { return this._eventCodeList; }
            set { this._eventCodeList = value; }
        }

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


        public string ExtrinsicObjectId
        {
            get { return this.extrinsicObjectId; }
        }


        public XDSbDocumentMetadata()
        {
            // Every reference member is created here, so a new document's metadata has no null
            // collections or patient objects.
            patientId = new PatientIdentifier();
            sourcePatientId = new PatientIdentifier();
            sourcePatientInfo = new XDSbSourcePatientInfo();
            Authors = new List<XDSbAuthor>();

            // The affinity-domain entries this version registers up front, by the names its callers fill (149
            // X1V1GatewayUtils.GetXDSbDocumentSet), each with the classification scheme they read it under.
            // A later Add with any of these keys throws because of the duplicate, so set them through the indexer.
            this.AffinityDomainMetadata = new Dictionary<string, AffinityDomainMetadataValue>();
            this.AffinityDomainMetadata.Add("Document", new AffinityDomainMetadataValue("urn:uuid:2e82c1f6-a085-4c72-9da3-8640a32e42ab"));
            this.AffinityDomainMetadata.Add("UUID", new AffinityDomainMetadataValue("urn:uuid:f64ffdf0-4b97-4e06-b79f-a52b38ec2f8a"));
            this.AffinityDomainMetadata.Add("classCode", new AffinityDomainMetadataValue("urn:uuid:41a5887f-8865-4c09-adf7-e362475b143a"));
            this.AffinityDomainMetadata.Add("confidentialityCode", new AffinityDomainMetadataValue("urn:uuid:f4f85eac-e6cb-4883-b524-f2705394840f"));
            this.AffinityDomainMetadata.Add("UniqueId", new AffinityDomainMetadataValue("urn:uuid:f33fb8ac-18af-42cc-ae0e-ed0b0bdb91e1"));
            this.AffinityDomainMetadata.Add(string.Empty, new AffinityDomainMetadataValue("urn:uuid:3f3fc4f7-a447-4011-9c45-83d7e4412d78"));

            AdditionalExternalIdentifiers = new Dictionary<string, ExternalIdentifier>();
            AdditionalSlots = new Dictionary<string, List<string>>();
            EventCodeList = new List<EventCodeValue>();

            // Defaults to "en-US" until a caller sets the language.
            languageCode = "en-US";
        }
    }
}
