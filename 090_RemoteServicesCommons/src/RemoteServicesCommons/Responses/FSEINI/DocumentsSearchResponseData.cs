/*
 * Search response whose constructor starts DocumentsInfo as an empty list, so the list is never
 * null unless it is reassigned.
 */
using RemoteServicesCommons.Models.FSEINI;
using System.Collections.Generic;

namespace RemoteServicesCommons.Responses.FSEINI
{
    public class DocumentsSearchResponseData : BaseResponseData
    {
        public List<DocumentInfo> DocumentsInfo { get; set; }

        public DocumentsSearchResponseData() => DocumentsInfo = new List<DocumentInfo>();
    }
}
