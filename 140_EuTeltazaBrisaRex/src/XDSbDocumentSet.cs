namespace Eu.Teltaza.BrisaRex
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
     List<Eu.Teltaza.BrisaRex.Core.AuthorIdentifier> docAuthors)
        {
        }
#pragma warning restore SA1600 // Elements should be documented
    }
}
