/*
 * Document search request with a type filter, a document type, and nullable start and finish times
 * bounding the search window.
 */
using System;

namespace RemoteServicesCommons.Requests.FSEINI
{
    public class DocumentsSearchRequestData : BaseRequestData
    {
        public string DocumentTypeFilter { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? FinishTime { get; set; }
        public string DocumentType { get; set; }
    }
}
