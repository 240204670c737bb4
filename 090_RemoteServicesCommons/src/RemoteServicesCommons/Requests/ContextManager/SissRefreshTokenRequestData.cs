/*
 * Siss refresh request carrying only a refresh token beyond the base fields.
 */
namespace RemoteServicesCommons.Requests.ContextManager
{
    public class SissRefreshTokenRequestData : BaseRequestData
    {
        public string RefreshToken { get; set; }
    }
}
