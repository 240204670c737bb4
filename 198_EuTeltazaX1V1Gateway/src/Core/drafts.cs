/*
 * Holds an XDS.b document model marked obsolete: a patient identifier with an assigning authority,
 * patient demographics, and a document whose metadata lives in a separate XDSbDocumentMetadata
 * object. XDSbDocument creates its metadata in its constructor. Its convenience properties read
 * and write the metadata fields directly, so they act on whatever object Metadata holds at the
 * time of the call. The metadata constructor builds empty patient, author and demographic objects.
 * It also seeds the affinity-domain dictionary with seven fixed keys, so readers of those keys
 * find entries without adding them first.
 */
using System;
using System.Collections.Generic;
using Eu.Teltaza.X1V1Gateway;

namespace Eu.Teltaza.X1V1Gateway.Core
{
    [Obsolete("Utilizzare la classe Eu.Teltaza.X1V1Gateway.PatientIdentifier")]
    public class PatientIdentifier
    {
        public PatientIdentifier ()
        {
            // Created up front so a newly built identifier already has an authority object whose
            // fields can be filled in.
            this.IDAssigningAuthority = new AssigningAuthority ();
        }

        /// <summary>
        /// Nothing in this class links this string to IDAssigningAuthority, so setting one does not
        /// update the other.
        /// </summary>
        [Obsolete("Utilizzare la proprietà IDAssigningAuthority.UniversalID")]
        public string AuthorityDomainId;

        public AssigningAuthority IDAssigningAuthority;

        [Obsolete("Utilizzare la proprietà ID")]
        public string Id;
        /// <summary>
        /// A pass-through to the Id field, so both names share one storage slot: after ID = "123",
        /// Id also returns "123".
        /// </summary>
        public string ID
        {
            get
            {
                return this.Id;
            }
            set
            {
                this.Id = value ;
            }
        }

    }

    
    [Obsolete("Utilizzare la classe Eu.Teltaza.X1V1Gateway.SourcePatientInfo")]
    public class SourcePatientInfo
    {
        public string FamilyName;
        public string GivenName;
        /// <summary>
        /// DateTime is a value type, so an unset BirthDate reads as DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime BirthDate;
        public string Gender;
        public string StreetAddress;
        public string City;
        public string PostalCode;
        public string State;
    }


    [Obsolete("Utilizzare la classe Eu.Teltaza.X1V1Gateway.XDSbDocument")]
    public class XDSbDocument
    {
        public XDSbDocument()
        {
            // Every forwarding property below dereferences Metadata, so if it is later set to
            // null, those properties throw NullReferenceException.
            this.Metadata = new XDSbDocumentMetadata();
        }

        public XDSbDocumentMetadata Metadata;

        /// <summary>
        /// The content and its MIME type are kept only on the document and are not copied into
        /// Metadata.
        /// </summary>
        public byte[] FileByteStream;
        public string mimeType;


        public DateTime creationTime
        {
            get
            {
                return this.Metadata.creationTime;
            }
            set
            {
                this.Metadata.creationTime = value;
            }
        }

        public PatientIdentifier sourcePatientId
        {
            get
            {
                return this.Metadata.sourcePatientId;
            }
            set
            {
                this.Metadata.sourcePatientId = value;
            }
        }

        public AuthorIdentifier authorPerson
        {
            get
            {
                return this.Metadata.authorPerson;
            }
            set
            {
                this.Metadata.authorPerson = value;
            }
        }


        public SourcePatientInfo sourcePatientInfo
        {
            get
            {
                return this.Metadata.sourcePatientInfo;
            }
            set
            {
                this.Metadata.sourcePatientInfo = value;
            }
        }

        public Dictionary<string, AffinityDomainMetadataValue> AffinityDomainMetadata
        {
            get
            {
                return this.Metadata.AffinityDomainMetadata;
            }
            set
            {
                this.Metadata.AffinityDomainMetadata = value;
            }
        }

        /// <summary>
        /// Writes the metadata's internal repositoryUniqueId, which XDSbDocumentMetadata exposes
        /// publicly only through a getter.
        /// </summary>
        public string RepositoryUniqueId
        {
            get
            {
                return this.Metadata.repositoryUniqueId;
            }
            set
            {
                this.Metadata.repositoryUniqueId = value;
            }

        }

        /// <summary>
        /// The public name differs from the metadata field: DocumentUniqueId reads and writes
        /// XDSDocumentEntryUniqueId.
        /// </summary>
        public string DocumentUniqueId
        {
            get
            {
                return this.Metadata.XDSDocumentEntryUniqueId;
            }
            set
            {
                this.Metadata.XDSDocumentEntryUniqueId =  value;
            }
        }

        public string ExtrinsicObjectId
        {
            get
            {
                return this.Metadata.extrinsicObjectId;
            }
            set
            {
                this.Metadata.extrinsicObjectId = value;
            }
        }

    }

    [Obsolete("Utilizzare la classe Eu.Teltaza.X1V1Gateway.XDSbDocumentMetadata")]
    public class XDSbDocumentMetadata
    {
        public DateTime creationTime;
        public PatientIdentifier sourcePatientId;
        public AuthorIdentifier authorPerson;
        public SourcePatientInfo sourcePatientInfo;

        public Dictionary<string, AffinityDomainMetadataValue> AffinityDomainMetadata;

        public Dictionary<string, string> ExternalIdentifier;

        private string hash;
        private int size;


        /// <summary>
        /// Internal field paired with a get-only property: code outside the assembly can read the
        /// value, and only code inside it, such as XDSbDocument's setters, can write it.
        /// </summary>
        internal string repositoryUniqueId;
        public string RepositoryUniqueId
        {
            get
            {
                return this.repositoryUniqueId;
            }
        }

        internal string XDSDocumentEntryUniqueId;
        public string DocumentUniqueId
        {
            get
            {
                return this.XDSDocumentEntryUniqueId;
            }
        }

        internal string extrinsicObjectId;
        public string ExtrinsicObjectId
        {
            get
            {
                return this.extrinsicObjectId;
            }
        }


        private string languageCode = "IT";

        public XDSbDocumentMetadata()
        {
            // Each nested object is created so the forwarding properties on XDSbDocument return
            // non-null objects by default.
            sourcePatientId = new PatientIdentifier();
            sourcePatientInfo = new SourcePatientInfo();
            authorPerson = new AuthorIdentifier();

            // Dictionary.Add throws ArgumentException on a duplicate key, so changing one of these
            // seven seeded entries later must use the indexer, not Add.
            AffinityDomainMetadata = new Dictionary<string, AffinityDomainMetadataValue>();
            AffinityDomainMetadata.Add("classCode", new AffinityDomainMetadataValue ("urn:uuid:41a5887f-8865-4c09-adf7-e362475b143a"));
            AffinityDomainMetadata.Add("contentTypeCode", new AffinityDomainMetadataValue("urn:uuid:aa543740-bdda-424e-8c96-df4873be8500"));
            AffinityDomainMetadata.Add("typeCode", new AffinityDomainMetadataValue("urn:uuid:f0306f51-975f-434e-a61c-c59651d33983"));
            AffinityDomainMetadata.Add("formatCode", new AffinityDomainMetadataValue("urn:uuid:a09d5840-386c-46f2-b5ad-9c3699a4309d"));
            AffinityDomainMetadata.Add("healthcareFacilityTypeCode", new AffinityDomainMetadataValue("urn:uuid:f33fb8ac-18af-42cc-ae0e-ed0b0bdb91e1"));
            AffinityDomainMetadata.Add("practiceSettingCode", new AffinityDomainMetadataValue("urn:uuid:cccf5598-8b07-4b77-a05e-ae952c785ead"));
            AffinityDomainMetadata.Add("confidentialityCode", new AffinityDomainMetadataValue("urn:uuid:f4f85eac-e6cb-4883-b524-f2705394840f"));

            // Starts empty; nothing in the constructor adds external identifiers.
            this.ExternalIdentifier = new Dictionary<string, string>();
        }


    }


}
