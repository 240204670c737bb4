/*
 * Fse status request that relies only on the base request fields.
 */
namespace RemoteServicesCommons.Requests.FSEINI
{
    public class FseStatusRequestData : BaseRequestData
    {
    }
}
