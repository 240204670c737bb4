/*
 * URL response that also carries an HTML page encoded as a base64 string.
 */
namespace RemoteServicesCommons.Responses.ContextManager
{
    public class UrlToOnlineFseResponseData : UrlResponseData
    {
        public string Base64HtmlPage { get; set; }
    }
}
