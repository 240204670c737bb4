/*
 * Search result that pairs the status fields of an Outcome with a list of document metadata.
 */
using System.Collections.Generic;

namespace FSEINI.Entities
{
    public class DocumentsInfoList : Outcome
    {
        /// <summary>
        /// The object initializer runs after the constructor, so the returned list is empty rather
        /// than null.
        /// </summary>
        public new static DocumentsInfoList FromOutcome(Outcome outcome) 
        {
            return new DocumentsInfoList() 
            { 
                Message = outcome.Message, 
                Warning = outcome.Warning, 
                Error = outcome.Error, 
                LockAccount = outcome.LockAccount,
                Code = outcome.Code
            };
        }

        public List<DocumentInfo> DocumentsInfo { get; set; }

        public DocumentsInfoList() : base()
        {
            DocumentsInfo = new List<DocumentInfo>();
        }
    }
}
