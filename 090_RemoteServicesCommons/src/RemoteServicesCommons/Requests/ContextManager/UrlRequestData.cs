/*
 * Base for the URL requests, adding a single Token string to the shared request fields.
 */
namespace RemoteServicesCommons.Requests.ContextManager
{
    public class UrlRequestData : BaseRequestData
    {
        public string Token { get; set; }
    }
}
