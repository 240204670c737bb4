/*
 * Same three-way grouping as GetAllPatientsIdsResponse but holding Patient objects; after
 * construction all three lists are empty rather than null.
 */
using System.Collections.Generic;

namespace PatientServer.Entities
{
    public class GetAllPatientsResponse
    {
        public List<Patient> NewPatients { get; set; }
        public List<Patient> RevokedPatients { get; set; }
        public List<Patient> DbPatients { get; set; }

        public GetAllPatientsResponse()
        {
            NewPatients = new List<Patient>();
            RevokedPatients = new List<Patient>();
            DbPatients = new List<Patient>();
        }
    }
}
