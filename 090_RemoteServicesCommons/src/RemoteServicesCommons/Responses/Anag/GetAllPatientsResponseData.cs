/*
 * Response holding new, revoked and db patients as three lists. The parameterless constructor
 * creates each list empty, so none is null unless a caller assigns null.
 */
using RemoteServicesCommons.Models.Anag;
using System.Collections.Generic;

namespace RemoteServicesCommons.Responses.Anag
{
    public class GetAllPatientsResponseData : BaseResponseData
    {
        public List<AnagPatient> NewPatients { get; set; }
        public List<AnagPatient> RevokedPatients { get; set; }
        public List<AnagPatient> DbPatients { get; set; }


        public GetAllPatientsResponseData() : base()
        {
            NewPatients = new List<AnagPatient>();
            RevokedPatients = new List<AnagPatient>();
            DbPatients = new List<AnagPatient>();
        }

    }
}
