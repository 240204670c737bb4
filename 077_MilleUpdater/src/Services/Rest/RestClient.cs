/*
 * Minimal JSON-over-HTTP client. Execute always POSTs to baseUrl plus resource, with optional
 * Basic authentication, proxy and timeout. It does not throw for network or HTTP errors: every
 * outcome comes back as a RestResponse with a status code, a body and an error message. HTTP error
 * replies keep their real status and body, timeouts become 503 and other failures become 500.
 * LicenseManagerService.GestisciResponse relies on these mappings.
 */
using Newtonsoft.Json;
using System;
using System.Text;

using System.Net;
using System.Web.Services.Description;
using System.IO;

namespace MilleUpdater.Services.Rest
{
    class RestClient
    {
        private string baseUrl;
        private string resource;
        private string username;
        private string password;
        private WebProxy proxy;
        /// <summary>
        /// GetResponse throws WebException for non-success status codes; the response inside it is
        /// returned so that 4xx/5xx bodies and codes reach the caller. Failures with no HTTP
        /// response are rethrown to Execute's catch.
        /// </summary>
        private HttpWebResponse GetRawResponse(HttpWebRequest request)
        {
            try
            {
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                if (ex.Response is HttpWebResponse)
                {
                    return ex.Response as HttpWebResponse;
                }
                throw;
            }
        }

        /// <summary>
        /// Milliseconds; 0 or less leaves HttpWebRequest's default timeout of 100 seconds in place.
        /// </summary>
        private int timeout = 0;

        public RestClient(string baseUrl, string resource, string username, string password, WebProxy proxy, int timeout = 0)
        {
            if (!baseUrl.EndsWith("/"))
                baseUrl += "/";

            this.baseUrl = baseUrl;
            this.resource = resource;
            this.username = username;
            this.password = password;
            this.proxy = proxy;
            this.timeout = timeout;
        }

        public RestResponse Execute(object body)
        {
            var uri = baseUrl + resource;
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(uri);

            httpWebRequest.Proxy = proxy;

            httpWebRequest.Method = "POST";
            // Each call opens a fresh connection, and the body is sent at once without waiting for
            // a 100-Continue reply.
            httpWebRequest.KeepAlive = false;
            httpWebRequest.ServicePoint.Expect100Continue = false;

            if (this.timeout > 0)
                httpWebRequest.Timeout = this.timeout;

            var contenttype = "application/json";

            httpWebRequest.ContentType = contenttype;

            if (!string.IsNullOrEmpty(this.username))
            {
                // For user "u" and password "p" the header is "Basic " plus Base64 of "u:p"; a
                // null password joins as an empty string.
                var encoded = username + ":" + password;
                var basic = "Basic " + Convert.ToBase64String(new UTF8Encoding().GetBytes(encoded));
                httpWebRequest.Headers.Add("Authorization", basic);
            }

            RestResponse ret = new RestResponse();

            try
            {

                if (body != null)
                {
                    var jsonString = JsonConvert.SerializeObject(body);

                    using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                    {
                        // WriteLine adds a line break after the JSON text in the body.
                        streamWriter.WriteLine(jsonString);
                    }
                }
                else
                {
                    // A bodyless POST must state a zero length explicitly.
                    httpWebRequest.ContentLength = 0;
                }

                using (HttpWebResponse httpResponse = GetRawResponse(httpWebRequest))
                {
                    var streamReader = new StreamReader(httpResponse.GetResponseStream());
                    string response = streamReader.ReadToEnd();

                    ret.Content = response;
                    ret.StatusCode = httpResponse.StatusCode;
                }
            }
            catch (WebException e)
            {
                ret.ErrorMessage = e.Message;
                // Timeouts become 503 so that GestisciResponse reports them as service
                // unavailable; every other WebException becomes 500.
                if (e.Status == WebExceptionStatus.Timeout)
                    ret.StatusCode = HttpStatusCode.ServiceUnavailable;
                else
                    ret.StatusCode = HttpStatusCode.InternalServerError;
            }
            catch (Exception e)
            {
                // Other failures, such as a body that cannot be serialized, are also reported as
                // 500 with the exception message.
                ret.ErrorMessage = e.Message;
                ret.StatusCode = HttpStatusCode.InternalServerError;
            }
            return ret;
        }
    }

    /// <summary>
    /// Result of one Execute call: Content is null when no response was read, and ErrorMessage is
    /// set only when an exception was caught.
    /// </summary>
    class RestResponse
    {
        private string _content;
        private System.Net.HttpStatusCode _statusCode;
        private string _errorMessage;

        public string Content
        {
            get { return _content; }
            set { _content = value; }
        }

        public System.Net.HttpStatusCode StatusCode
        {
            get { return _statusCode; }
            set { _statusCode = value; }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }
    }
}
