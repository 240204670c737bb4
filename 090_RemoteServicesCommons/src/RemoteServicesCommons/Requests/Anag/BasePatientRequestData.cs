/*
 * Request for patient records that extends the base request with two identifier lists, a details
 * flag, nullable paging values and three flags selecting new, current or revoked entries.
 */
using System.Collections.Generic;

namespace RemoteServicesCommons.Requests.Anag
{
    public class BasePatientRequestData : BaseRequestData
    {
        public List<Models.Anag.IdentifierData> Ids {get;set;}
        public List<Models.Anag.IdentifierData> DbIds {get;set;}
        public bool FullDetails { get;set;}
        public int? ElementsPerPage { get; set; }
        public int? PageNumber { get; set; }
        public bool GetNew { get; set; }
        public bool GetCurrent { get; set; }
        public bool GetRevoked { get; set; }
    }
}
