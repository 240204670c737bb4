/*
 * URL request with no extra fields; only its distinct type sets it apart.
 */
namespace RemoteServicesCommons.Requests.ContextManager
{
    public class UrlToPatientImmunizationsRequestData : UrlRequestData
    {
    }
}
