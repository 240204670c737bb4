/*
 * Groups patient identifiers into new, revoked and database lists, each created empty in the
 * constructor so callers can add without null checks.
 */
using System.Collections.Generic;

namespace PatientServer.Entities
{
    public class GetAllPatientsIdsResponse
    {
        public List<string> NewIds { get; set; }
        public List<string> RevokedIds { get; set; }
        public List<string> DbIds { get; set; }

        public GetAllPatientsIdsResponse()
        {
            NewIds = new List<string>();
            RevokedIds = new List<string>();
            DbIds = new List<string>();
        }
    }
}
