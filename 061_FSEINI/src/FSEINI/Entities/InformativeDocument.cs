/*
 * Status outcome that can carry an information document and its module, each with a MIME type.
 */
namespace FSEINI.Entities
{
    public class InformativeDocument : Outcome
    {
        public string Id { get; set; }
        public string DocumentMimeType { get; set; }
        public string Document { get; set; }
        public string ModuleMimeType { get; set; }
        public string Module { get; set; }

        /// <summary>
        /// Copies the five status fields only, so Id, both contents and both MIME types stay null.
        /// </summary>
        public new static InformativeDocument FromOutcome(Outcome outcome)
        {
            return new InformativeDocument()
            {
                Message = outcome.Message,
                Warning = outcome.Warning,
                Error = outcome.Error,
                LockAccount = outcome.LockAccount,
                Code = outcome.Code
            };
        }
    }
}
