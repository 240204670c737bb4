/*
 * Response carrying a single Mpi string.
 */
namespace RemoteServicesCommons.Responses.Anag
{
    public class GetPatientMpiResponseData : BaseResponseData
    {
        public string Mpi { get; set; }
    }
}
