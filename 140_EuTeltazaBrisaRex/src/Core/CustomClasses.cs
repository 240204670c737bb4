namespace Eu.Teltaza.BrisaRex.Core
{
    using System;
    using System.Collections.Generic;

#pragma warning disable SA1600 // Elements should be documented
    [Obsolete("Utilizzare la classe Eu.Teltaza.BrisaRex.PatientIdentifier")]
    public class PatientIdentifier
    {
        [Obsolete("Utilizzare la proprietà IDAssigningAuthority.UniversalID")]
        public string AuthorityDomainId;
        public AssigningAuthority IDAssigningAuthority;

        [Obsolete("Utilizzare la proprietà ID")]
        public string Id;

        /// <summary>
        /// ID and Id share one backing field, so a value written through either name is visible
        /// through both.
        /// </summary>
        public string ID
        {
            get { return Id; }
            set { Id = value; }
        }

        public PatientIdentifier()
        {
            // The authority is created up front so that IDAssigningAuthority.UniversalID can be
            // set without a null check.
            this.IDAssigningAuthority = new AssigningAuthority();
        }
    }

    [Obsolete("Utilizzare la classe Eu.Teltaza.BrisaRex.SourcePatientInfo")]
    public class SourcePatientInfo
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

    [Obsolete("Utilizzare la classe Eu.Teltaza.BrisaRex.XDSbDocument")]
    public class XDSbDocument
    {
        public XDSbDocumentMetadata Metadata;
        public byte[] FileByteStream;
        public string mimeType;

        /// <summary>
        /// Every forwarding property reads and writes Metadata directly, so setting Metadata to
        /// null makes all of them throw.
        /// </summary>
        public DateTime creationTime
        {
            get { return Metadata.creationTime; }
            set { Metadata.creationTime = value; }
        }

        public PatientIdentifier sourcePatientId
        {
            get { return Metadata.sourcePatientId; }
            set { Metadata.sourcePatientId = value; }
        }

        public AuthorIdentifier authorPerson
        {
            get { return Metadata.authorPerson; }
            set { Metadata.authorPerson = value; }
        }

        public SourcePatientInfo sourcePatientInfo
        {
            get { return Metadata.sourcePatientInfo; }
            set { Metadata.sourcePatientInfo = value; }
        }
        public Dictionary<string, AffinityDomainMetadataValue> AffinityDomainMetadata
        {
            get { return Metadata.AffinityDomainMetadata; }
            set { Metadata.AffinityDomainMetadata = value; }
        }

        /// <summary>
        /// Writing here sets the internal field that XDSbDocumentMetadata exposes as read-only.
        /// </summary>
        public string RepositoryUniqueId
        {
            get { return Metadata.repositoryUniqueId; }
            set { Metadata.repositoryUniqueId = value; }
        }

        public string DocumentUniqueId
        {
            get { return Metadata.XDSDocumentEntryUniqueId; }
            set { Metadata.XDSDocumentEntryUniqueId = value; }
        }

        public string ExtrinsicObjectId
        {
            get { return Metadata.extrinsicObjectId; }
            set { Metadata.extrinsicObjectId = value; }
        }

        public XDSbDocument()
        {
            this.Metadata = new XDSbDocumentMetadata();
        }
    }

    [Obsolete("Utilizzare la classe Eu.Teltaza.BrisaRex.XDSbDocumentMetadata")]
    public class XDSbDocumentMetadata
    {
        public DateTime creationTime;
        public PatientIdentifier sourcePatientId;
        public AuthorIdentifier authorPerson;
        public SourcePatientInfo sourcePatientInfo;
        public Dictionary<string, AffinityDomainMetadataValue> AffinityDomainMetadata;

        public Dictionary<string, string> ExternalIdentifier;
        private string classCode;
        private string XDSsubmissionSetEntryUniqueID;

        private int fileSize;

        internal string repositoryUniqueId;
        internal string XDSDocumentEntryUniqueId;
        internal string extrinsicObjectId;

        public string RepositoryUniqueId
        {
            get { return repositoryUniqueId; }
        }

        public string DocumentUniqueId
        {
            get { return XDSDocumentEntryUniqueId; }
        }
        public string ExtrinsicObjectId
        {
            get { return extrinsicObjectId; }
        }
        public XDSbDocumentMetadata()
        {
            // This private value is kept apart from the X_CLASSCODE entry, and changing one does
            // not change the other.
            this.classCode = "1.2.380.3.10.1.2.1.41";
            // Nested objects are created eagerly, so their fields can be assigned without null
            // checks on a new instance.
            this.sourcePatientId = new PatientIdentifier();
            this.sourcePatientInfo = new SourcePatientInfo();
            this.authorPerson = new AuthorIdentifier();

            this.AffinityDomainMetadata = new Dictionary<string, AffinityDomainMetadataValue>();
            // These defaults are stored under fixed keys, so calling Add again with any of these
            // keys throws; use the indexer to replace a default instead.
            this.AffinityDomainMetadata.Add("X_CLASSCODE", new AffinityDomainMetadataValue("1.2.36.1.2001.1001.101.100.17.47601"));
            this.AffinityDomainMetadata.Add("X_HEALTHCARE_FACILITY_TYPECODE", new AffinityDomainMetadataValue("1.2.36.1.2001.1001.101.100.20.47682"));
            this.AffinityDomainMetadata.Add("X_PRACTICE_SETTING_CODE", new AffinityDomainMetadataValue("1.2.36.1.2001.1001.101.100.21.47610"));
            // "-1" marks the creation time as not yet supplied, separate from the creationTime
            // field.
            this.AffinityDomainMetadata.Add("X_CREATION_TIME", new AffinityDomainMetadataValue("-1"));
            this.AffinityDomainMetadata.Add("X_LANGUAGE", new AffinityDomainMetadataValue("ITA-ita"));
            this.AffinityDomainMetadata.Add("X_MIMETYPE", new AffinityDomainMetadataValue("application/pdf"));
            // "-1" marks the repository id as not yet supplied, separate from the
            // repositoryUniqueId field.
            this.AffinityDomainMetadata.Add("X_REPOSITORY_ID", new AffinityDomainMetadataValue("-1"));

            this.ExternalIdentifier = new Dictionary<string, string>();
        }
    }

    [Obsolete("Usare la classe XDSbAuthor")]
    public class AuthorIdentifier
    {
        public string Id;
        public string DomainId;

        public string FamilyName;
        public string GivenName;

        public List<string> authorInstitution;
        public List<string> authorRole;
        public List<string> authorSpecialty;

        /// <summary>
        /// The lists start empty rather than null, so callers can Add without creating them first.
        /// </summary>
        public AuthorIdentifier()
        {
            this.authorInstitution = new List<string>();
            this.authorRole = new List<string>();
            this.authorSpecialty = new List<string>();
        }
    }
#pragma warning restore SA1600 // Elements should be documented
}
