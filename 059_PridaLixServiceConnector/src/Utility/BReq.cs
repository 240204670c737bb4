/*
 * Wraps HttpWebRequest for GET and POST calls and returns the response body as a string. Only the
 * HttpGet overloads share the instance CookieContainer. HttpPost and WebApiCall attach one
 * optional cookie to a fresh container. HttpPost wraps text/xml bodies in a valore element and
 * turns any non-200 status into an Exception carrying the status description. WebApiCall and the
 * GET methods let a non-200 status surface as WebException. WebApiCallFast is static and posts the
 * text unchanged.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Xml;

namespace Utility
{
    public class BReq
    {
        public bool SSLCertificateValidation { get; set; }
        /// <summary>
        /// Shared by both HttpGet overloads, so cookies set by one GET response are sent on later
        /// GETs from the same instance.
        /// </summary>
        CookieContainer cJar;
        public BReq()
        {
            cJar = new CookieContainer();
        }
        ~BReq()
        {
        }
        public string UserAgent = "Mozilla/5.0 (Windows; Windows NT 6.1) AppleWebKit/534.23 (KHTML, like Gecko) Chrome/11.0.686.3 Safari/534.23";
        /// <summary>
        /// A call with only a URL binds to this overload, not to the one below, because C# prefers
        /// the candidate that needs no omitted optional arguments. A null Proxy sends the request
        /// with no proxy at all.
        /// </summary>
        public string HttpGet(string url)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Proxy = null;
            req.Timeout = 15000;
            req.CookieContainer = cJar;
            req.UserAgent = UserAgent;
            req.KeepAlive = false;
            req.Method = "GET";
            return new StreamReader(((HttpWebResponse)req.GetResponse()).GetResponseStream()).ReadToEnd();
        }

        /// <summary>
        /// Reached only when a timeout or proxy is passed; the timeout is in milliseconds, and a
        /// null proxy means a direct connection.
        /// </summary>
        public string HttpGet(string url, Int32 timeout = 60 * 1000, WebProxy proxy = null)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Proxy = proxy;
            req.Timeout = timeout;
            req.CookieContainer = cJar;
            req.UserAgent = UserAgent;
            req.KeepAlive = false;
            req.Method = "GET";
            return new StreamReader(((HttpWebResponse)req.GetResponse()).GetResponseStream()).ReadToEnd();
        }

        public string HttpPost(string url, string post, string refer = "", string auth = "", System.Net.Cookie cookie = null, Int32 timeout = 60 * 1000, WebProxy proxy = null)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Proxy = proxy;
            req.Timeout = timeout;
            req.Method = "POST";
            // When the caller passes an empty string, the Content-Type defaults to text/xml, which
            // also triggers the XML wrapping below.
            req.ContentType = refer == "" ? "text/xml" : refer;
            req.KeepAlive = false;
            // The body is sent at once rather than after waiting for a 100 Continue reply.
            req.ServicePoint.Expect100Continue = false;
            // SecurityProtocol is process-wide, so this setting also applies to every later
            // connection made by the process.
            ServicePointManager.SecurityProtocol = (SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12);
            if (!string.IsNullOrEmpty(auth))
            {
                req.Headers.Add("Authorization", auth);
            }
            if (cookie != null)
            {
                if (req.CookieContainer == null)
                {
                    req.CookieContainer = new System.Net.CookieContainer();
                }
                // The cookie is bound to the request URI; without one, no cookie container is
                // attached and cJar is never used here.
                req.CookieContainer.Add(req.RequestUri, cookie);
            }
            // The wrapping applies whenever the content type is exactly text/xml, even if the
            // caller passed it explicitly. For example, post "a<b" becomes <?xml version="1.0"
            // encoding="utf-8"?><valore>a&lt;b</valore>.
            if (req.ContentType == "text/xml")
            {
                XmlDocument xml = new XmlDocument();
                XmlDeclaration dec = xml.CreateXmlDeclaration("1.0", Encoding.UTF8.WebName, null);
                xml.AppendChild(dec);
                XmlElement root = xml.CreateElement("", "valore", "");
                root.InnerText = post;
                xml.AppendChild(root);
                post = xml.InnerXml;
            }
            using (StreamWriter streamWriter = new StreamWriter(req.GetRequestStream()))
            {
                // WriteLine adds a trailing newline to the body.
                streamWriter.WriteLine(post);
            }

            using (var resp = GetRawResponse(req))
            {
                // GetRawResponse returns error responses instead of throwing, so any status other
                // than 200 is reported here, including other 2xx codes such as 201.
                if (!resp.StatusCode.Equals(HttpStatusCode.OK))
                {
                    string error = DecodeMessage(resp);
                    throw new Exception(error);
                }

                return new StreamReader(resp.GetResponseStream()).ReadToEnd();
            }
        }

        private string DecodeMessage(HttpWebResponse response)
        {
            var resultMessage = response.StatusDescription;
            // For 401, the status text gets an Italian "not authorized" prefix.
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                resultMessage = "Utente non autorizzato: " + resultMessage;
            }
            return resultMessage;
        }

        private HttpWebResponse GetRawResponse(HttpWebRequest request)
        {
            try
            {
                // GetResponse throws WebException for non-success status codes; the catch below
                // hands that response back instead.
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                //Se lo status code è diverso da 200 la classe HttpWebRequest lancia una WebException, 
                //qui intercettiamo la WebException e restituiamo comunque la risposta HTTP
                //Necessario vedi: http://msdn.microsoft.com/en-us/library/system.net.httpwebrequest.getresponse.aspx
                if (ex.Response is HttpWebResponse)
                    return ex.Response as HttpWebResponse;
                else
                    throw;
            }
        }

        /// <summary>
        /// Static and cookieless; Timeout is in milliseconds, and the text is posted as text/xml
        /// with no wrapping.
        /// </summary>
        public static string WebApiCallFast(string Url, string TextToSend, int Timeout)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url);
            request.Proxy = null;
            request.Timeout = Timeout;
            request.Method = "POST";
            request.KeepAlive = false;
            request.ContentType = "text/xml";
            using (StreamWriter streamWriter = new StreamWriter(request.GetRequestStream()))
            {
                streamWriter.WriteLine(TextToSend);
            }

            HttpWebResponse webResponse = null;
            try
            {
                webResponse = (HttpWebResponse)request.GetResponse();
                if (webResponse != null)
                    using (var reader = new StreamReader(webResponse.GetResponseStream()))
                    {
                        string content = reader.ReadToEnd();
                        return content;
                    }
            }
            catch (System.TimeoutException toex)
            {
                throw toex;
            }
            catch (WebException wex)
            {
                throw wex;
            }
            catch (Exception e)
            {
                //Serve per gestire l'eccezione su http con SSL
                if (e.InnerException != null && e.InnerException is System.Net.Sockets.SocketException)
                {
                    // The caller receives the SocketException itself rather than its wrapper.
                    throw e.InnerException;
                }
                else
                {
                    throw e;
                }
            }
            // Reached only if GetResponse returns null.
            return string.Empty;
        }

        public string WebApiCall(string url_base, int port, string method, string post, string refer = "", string auth = "", System.Net.Cookie cookie = null)
        {
            string url = url_base;
            if (port > 0)
                url = url + ":" + port.ToString();
            url = url + method;
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Proxy = null;
            req.Timeout = 15000;
            req.Method = "POST";
            req.ContentType = refer == "" ? "text/xml" : refer;
            req.KeepAlive = false;
            req.ServicePoint.Expect100Continue = false;
            if (!string.IsNullOrEmpty(auth))
            {
                req.Headers.Add("Authorization", auth);
            }
            if (cookie != null)
            {
                if (req.CookieContainer == null)
                {
                    req.CookieContainer = new System.Net.CookieContainer();
                }
                // The cookie is registered against url_base, which has no port or method appended.
                req.CookieContainer.Add(new Uri(url_base), cookie);
            }
            using (StreamWriter streamWriter = new StreamWriter(req.GetRequestStream()))
            {
                streamWriter.WriteLine(post);
            }
            // Unlike HttpPost, a non-200 status surfaces here as a WebException thrown by
            // GetResponse.
            return new StreamReader(((HttpWebResponse)req.GetResponse()).GetResponseStream()).ReadToEnd();
        }

        public void DebugHtml(string html)
        {
            // The relative file name resolves against the current working directory, and each call
            // overwrites the previous debug.html.
            StreamWriter s = new StreamWriter("debug.html");
            s.Write(html);
            s.Close();
        }
    }
}
