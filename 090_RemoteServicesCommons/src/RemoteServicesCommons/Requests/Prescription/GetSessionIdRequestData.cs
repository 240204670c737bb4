/*
 * Session id request that relies only on the base request fields.
 */
namespace RemoteServicesCommons.Requests.Prescription
{
    public class GetSessionIdRequestData : BaseRequestData
    {
    }
}
