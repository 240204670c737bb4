/*
 * Sends one HTTP request per call to a URL built from a stored base URL and path, and reports the
 * outcome as an ApiResult. The constructor fixes the base URL's ending and stores the connection
 * settings. PostJson builds a fresh request each time, optionally adds a base64 credential header
 * and a JSON-serialized body, then reads the reply through GetResponse. Failures inside its try
 * block become status codes on the result instead of exceptions.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace Remote.Http
{
    internal class JsonRequestClient
    {
        string baseUrl;
        string path;
        string userName;
        string password;
        WebProxy proxy;
        int timeout;

        /// <summary>
        /// A WebException that carries an HttpWebResponse, such as a 500 reply, is returned like a
        /// normal response so its body and status reach the caller; failures with no response, such
        /// as a timeout, are rethrown to PostJson.
        /// </summary>
        HttpWebResponse GetResponse(HttpWebRequest request)
        {
            try
            {
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                if (ex.Response is HttpWebResponse)
                    return ex.Response as HttpWebResponse;
                else
                    throw;
            }
        }

        public JsonRequestClient(string o, string t, string u, string v, WebProxy w, int x = 0)
        {
            // Appends the encoded suffix only when it is missing, so joining base URL and path
            // never doubles it.
            if (!o.EndsWith(Protection.EncodedStrings.Get(313699206 ^ 913873602 ^ 617232470)))
                o += Protection.EncodedStrings.Get(~1091568273 ^ -1091570564);
            baseUrl = o;
            path = t;
            userName = u;
            password = v;
            proxy = w;
            timeout = x;
        }

        public ApiResult PostJson(object o)
        {
            System.Net.HttpWebRequest request = (HttpWebRequest)WebRequest.Create(baseUrl + path);
            request.Proxy = proxy;
            request.Method = Protection.EncodedStrings.Get(1317606028 ^ -678224183 ^ -1726347939);
            request.KeepAlive = false;
            request.ServicePoint.Expect100Continue = false;
            // Zero, the default, leaves the framework's own timeout in place.
            if (timeout > 0)
                request.Timeout = timeout;

            string contentType = Protection.EncodedStrings.Get(unchecked(-601167123 - -1255906775) ^ 654737888);
            request.ContentType = contentType;
            // A null or empty user name sends no credential header, and the password is then
            // ignored.
            if (!string.IsNullOrEmpty(userName))
            {
                string credentials = userName + Protection.EncodedStrings.Get(2120709807 ^ 2120712167) + password;
                // The joined credentials are turned into UTF-8 bytes and base64-encoded; for
                // example, the bytes of "ab" give "YWI=".
                string authorization = Protection.EncodedStrings.Get(-755389503 ^ -755391857) + Convert.ToBase64String(new UTF8Encoding().GetBytes(credentials));
                request.Headers.Add(Protection.EncodedStrings.Get(2100262795 ^ 2100264661), authorization);
            }

            ApiResult result = new ApiResult();
            try
            {
                if (o != null)
                {
                    string json = JsonConvert.SerializeObject(o);
                    using (StreamWriter writer = new StreamWriter(request.GetRequestStream()))
                    {
                        writer.WriteLine(json);
                    }
                }
                else
                {
                    // With no object to send, the request explicitly declares an empty body.
                    request.ContentLength = 0;
                }

                using (var response = GetResponse(request))
                {
                    var content = new StreamReader(response.GetResponseStream()).ReadToEnd();
                    result.SetContent(content);
                    result.SetStatusCode(response.StatusCode);
                }
            }
            catch (WebException wex)
            {
                // Timeouts map to 503 and other web failures map to 500, so callers can tell a
                // slow server from a failed call.
                result.SetError(wex.Message);
                if (wex.Status == WebExceptionStatus.Timeout)
                    result.SetStatusCode(System.Net.HttpStatusCode.ServiceUnavailable);
                else
                    result.SetStatusCode(System.Net.HttpStatusCode.InternalServerError);
            }
            catch (Exception ex)
            {
                // Any other exception, for example one from serialization, also becomes 500 and
                // keeps its message.
                result.SetError(ex.Message);
                result.SetStatusCode(System.Net.HttpStatusCode.InternalServerError);
            }
            return result;
        }
    }
}
