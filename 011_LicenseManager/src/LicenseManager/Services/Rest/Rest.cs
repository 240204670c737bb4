/*
 * Sends JSON POST requests with HttpWebRequest and always returns a RestResponse instead of
 * throwing. Real HTTP error statuses are read from the exception's response, and transport
 * failures are turned into made-up status codes: 503 for a timeout and 500 for anything else, with
 * the exception message in ErrorMessage. LicenseManagerService reads these codes in
 * GestisciResponse.
 */
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Text;

namespace LicenseManager.Services.Rest
{
    class RestClient
    {
        /// <summary>
        /// HttpWebRequest throws WebException for non-success statuses such as 400 or 500. When the
        /// exception carries an HTTP response, that response is returned so the caller can read its
        /// status and body. Failures with no response, such as name resolution errors or timeouts,
        /// are rethrown to Execute.
        /// </summary>
        HttpWebResponse GetRawResponse(HttpWebRequest request)
        {
            try
            {
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException webEx)
            {
                if (webEx.Response is HttpWebResponse)
                    return webEx.Response as HttpWebResponse;

                throw;
            }
        }

        string baseUrl;
        string resource;
        string username;
        string password;
        WebProxy proxy;
        int timeout;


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
            HttpWebRequest rq = (HttpWebRequest)WebRequest.Create(this.baseUrl + this.resource);


            rq.Proxy = this.proxy;
            rq.Method = "POST";
            rq.KeepAlive = false;
            // Turns off the Expect: 100-continue handshake, so the body is sent at once with the
            // headers.
            rq.ServicePoint.Expect100Continue = false;


            // A value of 0 keeps the HttpWebRequest default timeout of 100 seconds.
            if (timeout > 0)
                rq.Timeout = timeout;

            const string contentType = "application/json";
            rq.ContentType = contentType;

            // Basic authentication is added only when a username is given, as UTF-8
            // "user:password" in Base64.
            if (!string.IsNullOrEmpty(username))
            {
                string auth = username + ":" + password;
                string header = "Basic " + Convert.ToBase64String(new UTF8Encoding().GetBytes(auth), Base64FormattingOptions.None);
                rq.Headers.Add("Authorization", header);
            }

            RestResponse output = new RestResponse();

            try
            {
                // A POST with no body still needs ContentLength 0 to be sent; a body is serialized
                // with Newtonsoft.Json and written followed by a newline.
                if (body != null)
                {
                    string json = JsonConvert.SerializeObject(body);

                    using (var streamWriter = new StreamWriter(rq.GetRequestStream()))
                        streamWriter.WriteLine(json);
                }
                else
                    rq.ContentLength = 0;

                using (var rsp = GetRawResponse(rq))
                {
                    string responseContent = new StreamReader(rsp.GetResponseStream()).ReadToEnd();

                    output.Content = responseContent;
                    output.StatusCode = rsp.StatusCode;
                }

            }
            catch (WebException wex)
            {
                output.ErrorMessage = wex.Message;

                // Only WebException timeouts become 503. Every other transport or serialization
                // failure becomes 500.
                if (wex.Status == WebExceptionStatus.Timeout)
                    output.StatusCode = HttpStatusCode.ServiceUnavailable;
                else
                    output.StatusCode = HttpStatusCode.InternalServerError;


            }
            catch (Exception ex)
            {
                output.ErrorMessage = ex.Message;
                output.StatusCode = HttpStatusCode.InternalServerError;
            }


            return output;
        }

    }
    class RestResponse
    {
        String _content;
        public String Content
        {
            get { return _content; }
            set { _content = value; }
        }

        HttpStatusCode _statusCode;
        public HttpStatusCode StatusCode
        {
            get { return _statusCode; }
            set { _statusCode = value; }
        }

        String _errorMessage;
        public String ErrorMessage
        {
            get { return _errorMessage; }
            set { _errorMessage = value; }
        }

    }
}
