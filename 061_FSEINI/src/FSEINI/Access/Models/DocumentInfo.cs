using System;
using System.Linq;

namespace FSEINI.Access.Models
{
    /// <summary>
    /// Object containing the found document's information
    /// </summary>
    public class DocumentInfo
    {
        #region local_fields
        /// <summary>
        /// The three type levels come from distinct coding systems, listed on each property.
        /// </summary>
        private string highDocumentType;
        private string middleDocumentType;
        private string lowDocumentType;
        private string documentProducerStructureType;
        private string mimeType;
        private string uniqueDocumentIdentifier;
        private string documentIdentifier;
        private string repositoryIdentifier;
        private string organizationIdentifier;

        /// <summary>
        /// Dates default to DateTime.MinValue when not assigned, unlike the Consents dates.
        /// </summary>
        private DateTime serviceStartingDate;
        private DateTime validationDate;
        
        /// <summary>
        /// Null unless the search result supplies author data.
        /// </summary>
        private Author author;
        private string practiceSetting;
        /// <summary>
        /// The size is kept as text, so it is not checked to be numeric here.
        /// </summary>
        private string size;

        #endregion
        #region properties
        
        /// <summary>
        /// High level document type
        /// The ID of the coding system is 2.16.840.1.113883.2.9.5.3.1
        /// </summary>
        public string HighDocumentType { get => highDocumentType; set => highDocumentType = value; }

        /// <summary>
        /// Medium level document type
        /// The ID of the coding system is 2.16.840.1.113883.2.9.5.3.2
        /// </summary>
        public string MiddleDocumentType { get => middleDocumentType; set => middleDocumentType = value; }

        /// <summary>
        /// Low level document type
        /// The ID of the coding system is 2.16.840.1.113883.2.9.5.3.3
        /// </summary>
        public string LowDocumentType { get => lowDocumentType; set => lowDocumentType = value; }

        /// <summary>
        /// Identifies from which Document Producer Structure the document was created
        /// </summary>
        public string DocumentProducerStructureType { get => documentProducerStructureType; set => documentProducerStructureType = value; }

        /// <summary>
        /// File MIME type
        /// </summary>
        public string MimeType { get => mimeType; set => mimeType = value; }

        /// <summary>
        /// Document's unique identiier
        /// </summary>
        public string UniqueDocumentIdentifier { get => uniqueDocumentIdentifier; set => uniqueDocumentIdentifier = value; }

        /// <summary>
        /// Document's identiier
        /// </summary>
        public string DocumentIdentifier { get => documentIdentifier; set => documentIdentifier = value; }

        /// <summary>
        /// Repository's identiier
        /// </summary>
        public string RepositoryIdentifier { get => repositoryIdentifier; set => repositoryIdentifier = value; }

        /// <summary>
        /// Regional health agency's identiier that has uploaded the document
        /// </summary>
        public string OrganizationIdentifier { get => organizationIdentifier; set => organizationIdentifier = value; }

        /// <summary>
        /// Date and time of start of service event
        /// </summary>
        public DateTime ServiceStartingDate { get => serviceStartingDate; set => serviceStartingDate = value; }

        /// <summary>
        /// Document validation date
        /// </summary>
        public DateTime ValidationDate { get => validationDate; set => validationDate = value; }

        /// <summary>
        /// Author Object containing author information
        /// </summary>
        public Author Author { get => author; set => author = value; }

        /// <summary>
        /// Practice setting in which the document was created
        /// The ID of the coding system is 2.16.840.1.113883.2.9.5.3.4
        /// </summary>
        public string PracticeSetting { get => practiceSetting; set => practiceSetting = value; }

        /// <summary>
        /// Size of the document
        /// </summary>
        public string Size { get => size; set => size = value; }
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every reference field null and both dates at DateTime.MinValue.
        /// </summary>
        public DocumentInfo() : base()
        {
            
        }
        #endregion Constructors
    }
}
