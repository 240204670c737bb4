/*
 * Wraps HttpWebRequest for simple text GET and POST calls that return the whole response body as a
 * string. An instance keeps one cookie container that both HttpGet overloads attach, so cookies
 * set by one GET are sent on the next. The POST methods do not use that container and send only a
 * single cookie passed in by the caller. HttpPost passes its response through GetRawResponse and
 * DecodeMessage, so any non-200 status becomes an exception carrying the status description;
 * WebApiCall and WebApiCallFast let GetResponse throw directly.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace SyncRRS_New
{
    public class BReq
    {
        /// <summary>
        /// Sent as the User-Agent header only by the two HttpGet overloads; callers may replace it
        /// per instance.
        /// </summary>
        public string UserAgent = "Mozilla/5.0 (Windows; Windows NT 6.1) AppleWebKit/534.23 (KHTML, like Gecko) Chrome/11.0.686.3 Safari/534.23";
        public bool SSLCertificateValidation { get; set; }

        /// <summary>
        /// Shared by every HttpGet call on this instance, so cookies persist across GETs for the
        /// object's lifetime.
        /// </summary>
        private CookieContainer cJar;
        public BReq()
        {
            cJar = new CookieContainer();
        }
        ~BReq() { }

        public string HttpGet(string url)
        {
        	    // Proxy null sends the request directly, ignoring any system proxy; the timeout is
        	    // 15 s, and KeepAlive false closes the connection after each call.
        	    HttpWebRequest request = (HttpWebRequest)System.Net.WebRequest.Create(url);
            request.Proxy = null;
            request.Timeout = 15000;
            request.CookieContainer = cJar;
            request.UserAgent = UserAgent;
            request.KeepAlive = false;
            request.Method = "GET";
            StreamReader reader = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream());
            return reader.ReadToEnd();
        }

        /// <summary>
        /// Same as the single-argument overload but with a caller-chosen timeout in milliseconds
        /// (default 60 s) and proxy; a null proxy means a direct connection.
        /// </summary>
        public string HttpGet(string url, int timeout = 60000, WebProxy proxy = null)
        {
            System.Net.HttpWebRequest request = (HttpWebRequest)System.Net.WebRequest.Create(url);

            request.Proxy = proxy;
            request.Timeout = timeout;
            request.CookieContainer = cJar;
            request.UserAgent = UserAgent;
            request.KeepAlive = false;
            request.Method = "GET";
            StreamReader reader = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream());
            return reader.ReadToEnd();
        }

        /// <summary>
        /// refer is not a referer: it becomes the Content-Type, and an empty value means text/xml.
        /// Only a text/xml body is wrapped in an XML document; any other content type is sent as
        /// is. Any non-200 status, including other 2xx codes, throws an Exception whose message
        /// comes from DecodeMessage.
        /// </summary>
        public String HttpPost(String url, String post, String refer = "", String auth = "", Cookie cookie = null, int timeout = 60000, WebProxy proxy = null)
        {
        	    System.Net.HttpWebRequest request = (HttpWebRequest)System.Net.WebRequest.Create(url);
            request.Proxy = proxy;
            request.Timeout = timeout;
            request.Method = "POST";
            request.ContentType = (refer == "") ? "text/xml" : refer;
            request.KeepAlive = false;
            request.ServicePoint.Expect100Continue = false;
            // This setting is process-wide, so it also affects every later HTTPS connection made
            // anywhere in the process.
            ServicePointManager.SecurityProtocol = (SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12);
            if (!string.IsNullOrEmpty(auth))
            {
                request.Headers.Add("Authorization", auth);
            }
            // HttpWebRequest starts without a cookie container, so a fresh one is created here;
            // the instance's cJar is not involved.
            if (cookie != null)
            {
                if (request.CookieContainer == null)
                {
                    request.CookieContainer = new CookieContainer();
                }
                request.CookieContainer.Add(request.RequestUri, cookie);
            }
            // True when refer was empty or exactly "text/xml". The post string is then replaced by
            // a serialized document with an XML declaration and a single root element holding the
            // text.
            if (request.ContentType == "text/xml")
            {
                XmlDocument inputDoc1 = new XmlDocument();
                XmlDeclaration declaration = inputDoc1.CreateXmlDeclaration("1.0", System.Text.Encoding.UTF8.WebName, null);
                inputDoc1.AppendChild(declaration);
                XmlElement element = inputDoc1.CreateElement("", "valore", "");
                // InnerText escapes markup, so "a<b" becomes <valore>a&lt;b</valore>.
                element.InnerText =post;
                inputDoc1.AppendChild(element);
                post = inputDoc1.InnerXml;
            }
            using (StreamWriter sw = new StreamWriter(request.GetRequestStream()))
            {
                // WriteLine adds a line terminator after the body. Disposing the writer closes the
                // request stream, which must happen before the response is requested.
                sw.WriteLine(post);
            }
           
            // GetRawResponse also hands back error responses, so the status check below sees them
            // instead of an exception.
            using (HttpWebResponse response = GetRawResponse(request))
            {

                if (!response.StatusCode.Equals(HttpStatusCode.OK))
                    throw new Exception(DecodeMessage(response));

                var sr = new StreamReader(response.GetResponseStream());

                return sr.ReadToEnd();
            }

        }

        private String DecodeMessage(HttpWebResponse response)
        {
            // Example: a 401 with description Unauthorized gives "Utente non autorizzato:
            // Unauthorized"; other statuses return the description alone.
            String msg =response.StatusDescription;
            if (response.StatusCode == HttpStatusCode.Unauthorized)
                msg = "Utente non autorizzato: " + msg;
            return msg;
        }

        /// <summary>
        /// GetResponse throws WebException for 4xx/5xx statuses; when that exception carries an
        /// HTTP response, it is returned as a normal result. Failures without a response, such as
        /// DNS errors or timeouts, are rethrown.
        /// </summary>
        private HttpWebResponse GetRawResponse(HttpWebRequest request)
        {
            try
            {
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException wex)
            {
                if(wex.Response is HttpWebResponse)
                    return wex.Response as HttpWebResponse;
                else
                    throw;
            }
        }

        /// <summary>
        /// Static, so no cookies or User-Agent are sent, and the body is posted unmodified as
        /// text/xml. HTTP error statuses throw WebException. A non-web exception whose inner
        /// exception is a SocketException is replaced by that socket exception.
        /// </summary>
        public static String WebApiCallFast(String Url, String TextToSend, int Timeout)
        {

        	    HttpWebRequest request = (HttpWebRequest)System.Net.WebRequest.Create(Url);
            request.Proxy = null;
            request.Timeout = Timeout;
            request.Method = "POST";
            request.KeepAlive = false;
            request.ContentType = "text/xml";
            // The 5 s lease and idle limits make the shared service point for this host drop
            // pooled connections quickly.
            request.ServicePoint.ConnectionLeaseTimeout = 5000;
            request.ServicePoint.MaxIdleTime = 5000;
            


            using (StreamWriter sw = new StreamWriter(request.GetRequestStream()))
            {
                sw.WriteLine(TextToSend);
            }
            
            HttpWebResponse response = null;
            try
            {
                response = (HttpWebResponse)request.GetResponse();

                if (response != null)
                {
                    using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                    {
                        return sr.ReadToEnd();
                    }
                }
            }
            catch (TimeoutException)
            {
                // to manage on client
                throw;
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null && ex.InnerException is System.Net.Sockets.SocketException)
                {
                    throw ex.InnerException;
                }
                else
                {
                    throw;
                }
            }

            return string.Empty;
        }

        public String WebApiCall(String url_base, int port, String method, String post, String refer = "", String auth = "", Cookie cookie = null)
        {
            var u = url_base;
            if (port > 0)
            {
                u = u + ":" + port.ToString();
            }
            u += method;
        	    HttpWebRequest request = (HttpWebRequest)System.Net.WebRequest.Create(u);
            request.Proxy = null;
            request.Timeout = 15000;
            request.Method = "POST";
            request.ContentType = (refer == "") ? "text/xml" : refer;
            request.KeepAlive = false;
            request.ServicePoint.Expect100Continue = false;
            if (!String.IsNullOrEmpty(auth)) { request.Headers.Add("Authorization", auth); }
            if (cookie != null)
            {
                if (request.CookieContainer == null) { request.CookieContainer = new CookieContainer(); }
                // The cookie is scoped to url_base rather than the full URL, so url_base must
                // parse as an absolute URI.
                request.CookieContainer.Add(new System.Uri(url_base), cookie);
            }
            using (StreamWriter sw = new StreamWriter(request.GetRequestStream()))
            {
                sw.WriteLine(post);
            }
            StreamReader reader = new StreamReader(((HttpWebResponse)request.GetResponse()).GetResponseStream());
            return reader.ReadToEnd();
        }

        public void DebugHtml(string html)
        {
            // Writes to debug.html in the current working directory, overwriting any previous
            // file.
            StreamWriter sw = new StreamWriter("debug.html");
            sw.Write(html);
            sw.Close();
        }
    }
}
