/*
 * Plain data holder for the metadata of one document found by a search, with type described at
 * three levels plus identifiers, author data and dates.
 */
using System;

namespace FSEINI.Entities
{
    public class DocumentInfo
    {
        public string HighDocumentType { get; set; }
        public string MiddleDocumentType { get; set; }
        public string LowDocumentType { get; set; }
        public string DocumentProducerStructureType { get; set; }
        public string MimeType { get; set; }
        public string UniqueDocumentIdentifier { get; set; }
        public string DocumentIdentifier { get; set; }
        public string RepositoryIdentifier { get; set; }
        public string OrganizationIndentifier { get; set; }
        public string Visibility { get; set; }
        public string VersionInfo { get; set; }
        /// <summary>
        /// This property and ValidationDate are non-nullable, so an unset date reads as
        /// DateTime.MinValue rather than null.
        /// </summary>
        public DateTime ServiceStartingDate { get; set; }
        public DateTime ValidationDate { get; set; }
        public string AuthorInstitution { get; set; }
        public string AuthorFiscalCode { get; set; }
        public string PracticeSetting { get; set; }
        /// <summary>
        /// Size is kept as a string, exactly as received, and is not parsed to a number.
        /// </summary>
        public string Size { get; set; }
        public string AuthorTelcom { get; set; }
        public string AuthorRole { get; set; }
        public string AuthorSpeciality { get; set; }
    }
}
