/*
 * Siss logout request carrying only a refresh token beyond the base fields.
 */
namespace RemoteServicesCommons.Requests.ContextManager
{
    public class SissLogoutRequestData : BaseRequestData
    {
        public string RefreshToken { get; set; }
    }
}
