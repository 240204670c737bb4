/*
 * Sends HTTP GET and POST requests through HttpWebRequest and returns each response body as a
 * string. The GET overloads share one cookie container across calls on the same instance. The POST
 * methods never use that container; they attach at most one supplied cookie to a new container.
 * HttpPost wraps text/xml payloads in a small XML document, and uses GetRawResponse and
 * DecodeMessage to turn non-OK statuses into exceptions. WebApiCallFast is static and keeps no
 * state, while WebApiCall builds its target from a base URL, an optional port and a path.
 */
using System;

using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml;
using System.Net.Sockets;

namespace SyncRRS_New
{
    public class BReq
    {
        public string UserAgent = "Mozilla/5.0 (Windows; Windows NT 6.1) AppleWebKit/534.23 (KHTML, like Gecko) Chrome/11.0.686.3 Safari/534.23";

        private CookieContainer cJar;

        public bool SSLCertificateValidation { get; set; }

        public BReq()
        {
            this.cJar = new CookieContainer();
        }

        ~BReq()
        {
        }

        public string HttpGet(string url)
        {
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            // A null proxy makes the request connect directly, with a fixed 15-second timeout.
            httpWebRequest.Proxy = null;
            httpWebRequest.Timeout = 15000;
            httpWebRequest.CookieContainer = this.cJar;
            httpWebRequest.UserAgent = this.UserAgent;
            httpWebRequest.KeepAlive = false;
            httpWebRequest.Method = "GET";
            return new StreamReader(((HttpWebResponse)httpWebRequest.GetResponse()).GetResponseStream()).ReadToEnd();
        }

        /// <summary>
        /// A call that passes only url binds to the overload above, so these defaults apply only
        /// when timeout or proxy is given.
        /// </summary>
        public string HttpGet(string url, int timeout = 60000, WebProxy proxy = null)
        {
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            httpWebRequest.Proxy = proxy;
            httpWebRequest.Timeout = timeout;
            httpWebRequest.CookieContainer = this.cJar;
            httpWebRequest.UserAgent = this.UserAgent;
            httpWebRequest.KeepAlive = false;
            httpWebRequest.Method = "GET";
            return new StreamReader(((HttpWebResponse)httpWebRequest.GetResponse()).GetResponseStream()).ReadToEnd();
        }

        public string HttpPost(
            string url,
            string post,
            string refer = "",
            string auth = "",
            Cookie cookie = null,
            int timeout = 60000,
            WebProxy proxy = null)
        {
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            httpWebRequest.Proxy = proxy;
            httpWebRequest.Timeout = timeout;
            httpWebRequest.Method = "POST";
            // The refer argument is used as the content type; empty selects text/xml, which
            // triggers the XML wrapping below.
            httpWebRequest.ContentType = refer == "" ? "text/xml" : refer;
            httpWebRequest.KeepAlive = false;
            // Sends the body with the headers instead of waiting for a 100 Continue reply.
            httpWebRequest.ServicePoint.Expect100Continue = false;
            // This is a static setting, so it also affects every later request in the process,
            // including those from WebApiCall and the GET methods.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            if (!string.IsNullOrEmpty(auth))
                httpWebRequest.Headers.Add("Authorization", auth);
            if (cookie != null)
            {
                // A new request has no container, so this one holds only the supplied cookie and
                // the instance cookie jar is not involved.
                if (httpWebRequest.CookieContainer == null)
                    httpWebRequest.CookieContainer = new CookieContainer();
                httpWebRequest.CookieContainer.Add(httpWebRequest.RequestUri, cookie);
            }
            if (httpWebRequest.ContentType == "text/xml")
            {
                XmlDocument xmlDocument = new XmlDocument();
                XmlDeclaration newChild = xmlDocument.CreateXmlDeclaration("1.0", Encoding.UTF8.WebName, (string)null);
                xmlDocument.AppendChild((XmlNode)newChild);
                // The payload becomes escaped text inside a single valore element, so "a<b" is
                // sent as "&lt;" inside valore.
                XmlElement element = xmlDocument.CreateElement("", "valore", "");
                element.InnerText = post;
                xmlDocument.AppendChild((XmlNode)element);
                // The result is the declaration followed by the element, for example <?xml
                // version="1.0" encoding="utf-8"?><valore>text</valore>.
                post = xmlDocument.InnerXml;
            }
            // WriteLine adds a newline after the body, and disposing the writer closes the request
            // stream, which must happen before the response is requested.
            using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                streamWriter.WriteLine(post);
            using (HttpWebResponse rawResponse = this.GetRawResponse(httpWebRequest))
            {
                // Only 200 counts as success, so a 201 or 204 also throws; a 401 becomes the
                // prefixed message from DecodeMessage.
                if (!rawResponse.StatusCode.Equals((object)HttpStatusCode.OK))
                    throw new Exception(this.DecodeMessage(rawResponse));
                return new StreamReader(rawResponse.GetResponseStream()).ReadToEnd();
            }
        }

        /// <summary>
        /// Builds the exception text from the status description, adding a prefix only for 401.
        /// </summary>
        private string DecodeMessage(HttpWebResponse response)
        {
            string str = response.StatusDescription;
            if (response.StatusCode == HttpStatusCode.Unauthorized)
                str = "Utente non autorizzato: " + str;
            return str;
        }

        private HttpWebResponse GetRawResponse(HttpWebRequest request)
        {
            try
            {
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                // An HTTP error such as 500 still carries a response and is returned for the
                // caller to inspect; failures without one, such as timeouts or name resolution
                // errors, are rethrown with their stack intact.
                if (ex.Response is HttpWebResponse)
                    return ex.Response as HttpWebResponse;
                throw;
            }
        }

        /// <summary>
        /// Unlike the instance methods, it sends no cookies and no user agent.
        /// </summary>
        public static string WebApiCallFast(string Url, string TextToSend, int Timeout)
        {
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(Url);
            httpWebRequest.Proxy = (IWebProxy)null;
            httpWebRequest.Timeout = Timeout;
            httpWebRequest.Method = "POST";
            httpWebRequest.KeepAlive = false;
            httpWebRequest.ContentType = "text/xml";
            using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                streamWriter.WriteLine(TextToSend);
            HttpWebResponse response = (HttpWebResponse)null;
            try
            {
                response = (HttpWebResponse)httpWebRequest.GetResponse();
                if (response != null)
                {
                    using (StreamReader streamReader = new StreamReader(response.GetResponseStream()))
                        return streamReader.ReadToEnd();
                }
            }
            catch (System.TimeoutException ex)
            {
                throw ex;
            }
            catch (System.Net.WebException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                // Rethrowing the inner SocketException lets callers catch the socket error
                // directly instead of its wrapper.
                if (ex.InnerException != null && ex.InnerException is SocketException)
                    throw ex.InnerException;
                throw ex;
            }
            return string.Empty;
        }

        public string WebApiCall(
          string url_base,
          int port,
          string method,
          string post,
          string refer = "",
          string auth = "",
          Cookie cookie = null)
        {
            string uriString = url_base;
            if (port > 0)
                uriString = uriString + ":" + port.ToString();
            string str = uriString + method;
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(str);
            httpWebRequest.Proxy = (IWebProxy)null;
            httpWebRequest.Timeout = 15000;
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = refer == "" ? "text/xml" : refer;
            httpWebRequest.KeepAlive = false;
            httpWebRequest.ServicePoint.Expect100Continue = false;
            if (!string.IsNullOrEmpty(auth))
                httpWebRequest.Headers.Add("Authorization", auth);
            if (cookie != null)
            {
                if (httpWebRequest.CookieContainer == null)
                    httpWebRequest.CookieContainer = new CookieContainer();
                // The cookie is registered against url_base rather than the full URL, and new Uri
                // throws if url_base is not absolute.
                httpWebRequest.CookieContainer.Add(new Uri(url_base), cookie);
            }
            using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                streamWriter.WriteLine(post);
            // There is no status check here; a non-success status surfaces as a WebException from
            // GetResponse.
            return new StreamReader(((HttpWebResponse)httpWebRequest.GetResponse()).GetResponseStream()).ReadToEnd();
        }

        public void DebugHtml(string html)
        {
            // The file is written to the current working directory and replaced on each call.
            StreamWriter streamWriter = new StreamWriter("debug.html");
            streamWriter.Write(html);
            streamWriter.Close();
        }
    }
}
