/*
 * Siss access-token request carrying the Code and State strings on top of the base fields.
 */
namespace RemoteServicesCommons.Requests.ContextManager
{
    public class SissAccessTokenRequestData : BaseRequestData
    {
        public string Code { get; set; }

        public string State { get; set; }
    }
}
