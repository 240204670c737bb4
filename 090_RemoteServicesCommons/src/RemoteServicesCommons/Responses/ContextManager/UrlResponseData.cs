/*
 * Base for the URL responses, carrying a single Url string.
 */
namespace RemoteServicesCommons.Responses.ContextManager
{
    public class UrlResponseData : BaseResponseData
    {
        public string Url { get; set; }
    }
}
