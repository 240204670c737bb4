/*
 * Response carrying one JWT token string in TokenJwt.
 */
namespace RemoteServicesCommons.Responses.ContextManager
{
    public class FhirTokenResponseData : BaseResponseData
    {
        public string TokenJwt { get; set; }
    }
}
