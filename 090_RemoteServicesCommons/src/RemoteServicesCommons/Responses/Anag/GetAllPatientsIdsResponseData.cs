/*
 * Response with new, revoked and db id lists; the constructor creates all three empty, so none
 * starts null.
 */
using System.Collections.Generic;

namespace RemoteServicesCommons.Responses.Anag
{
    public class GetAllPatientsIdsResponseData : BaseResponseData
    {
        public List<string> NewIds { get; set; }
        public List<string> RevokedIds { get; set; }
        public List<string> DbIds { get; set; }

        public GetAllPatientsIdsResponseData() : base()
        {
            NewIds = new List<string>();
            RevokedIds = new List<string>();
            DbIds = new List<string>();
        }
    }
}
