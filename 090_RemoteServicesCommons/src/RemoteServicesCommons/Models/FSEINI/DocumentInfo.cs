/*
 * Descriptive fields for one document, mostly strings, Size included. ServiceStartingDate and
 * ValidationDate are non-nullable and default to DateTime.MinValue, and Author stays null until
 * set.
 */
using System;

namespace RemoteServicesCommons.Models.FSEINI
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
        public string OrganizationIdentifier { get; set; }
        public DateTime ServiceStartingDate { get; set; }
        public DateTime ValidationDate { get; set; }
        public Author Author { get; set; }    
        public string PracticeSetting { get; set; }
        public string Size { get; set; }
    }
}
