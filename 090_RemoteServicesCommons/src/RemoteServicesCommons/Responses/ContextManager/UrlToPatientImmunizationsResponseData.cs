/*
 * URL response with no extra fields; only its distinct type sets it apart.
 */
namespace RemoteServicesCommons.Responses.ContextManager
{
    public class UrlToPatientImmunizationsResponseData : UrlResponseData
    {
    }
}
