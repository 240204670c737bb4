// Missing from this part: the keys of XDSbDocument.AffinityDomainMetadata that the callers (149 XDSb2HL7Manager)
// look up, in the form of the keys XDSbDocumentMetadata registers ("XDSDocumentEntry.author", ...).
namespace Eu.Teltaza.X1V1Gateway
{
    public static class XDSbAffinityDomainMetadata
    {
        public const string SubmissionSetSourceId = "XDSSubmissionSet.sourceId";
        public const string SubmissionSetUniqueId = "XDSSubmissionSet.uniqueId";
        public const string DocumentEntryUniqueId = "XDSDocumentEntry.uniqueId";
        public const string DocumentEntryHash0 = "XDSDocumentEntry.hash";
    }
}
