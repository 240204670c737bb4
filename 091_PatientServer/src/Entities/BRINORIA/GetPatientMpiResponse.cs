/*
 * Carries a single Mpi string and has no XML mapping attributes.
 */
namespace PatientServer.Entities.BRINORIA
{
    public class GetPatientMpiResponse
    {
        public string Mpi { get; set; }
    }
}
