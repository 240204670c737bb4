/*
 * Request data type adding no members to BaseRequestData; its constructor does nothing.
 */
namespace RemoteServicesCommons.Requests.Anag
{
    public class GetPatientMpiRequestData : BaseRequestData
    {
        public GetPatientMpiRequestData()
        {
        }

    }

}
