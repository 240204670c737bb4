using System.Collections.Generic;

namespace FSEINI.Access.Responses
{
    /// <summary>
    /// Mille Access 1.0.4 - Contiene dati di risposta atti a raccogliere gli esiti del servizio di <see cref="Access.DocumentsSearch(Requests.DocumentsSearchRequestData)" />
    /// </summary>
    public class DocumentsSearchResponseData : BaseResponseData
    {
        /// <summary>
        /// The list starts empty rather than null, so callers can iterate DocumentsInfo without a
        /// null check even when no results arrive.
        /// </summary>
        public DocumentsSearchResponseData()
        {
            DocumentsInfo = new List<Models.DocumentInfo>();
        }

        /// <summary>
        /// [Facoltativo] lista esiti
        /// </summary>
        public List<Models.DocumentInfo> DocumentsInfo { get; set; }
    }
}
