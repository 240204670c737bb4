/*
 * Status outcome that can also carry a retrieved document, its attachment and CDA as strings.
 */
namespace FSEINI.Entities
{
    public class Document : Outcome
    {
        public string Content { get; set; }
        public string MimeType { get; set; }
        public string Attachment { get; set; }
        public string AttachmentMimeType { get; set; }
        public string Cda { get; set; }

        /// <summary>
        /// Copies the five status fields into a new Document and leaves every content field null,
        /// so an error Outcome can be returned where a Document is expected.
        /// </summary>
        public new static Document FromOutcome(Outcome outcome) 
        {
            return new Document() 
            { 
                Message = outcome.Message, 
                Warning = outcome.Warning, 
                Error = outcome.Error, 
                LockAccount = outcome.LockAccount ,
                Code = outcome.Code
            };
        }
    }
}
