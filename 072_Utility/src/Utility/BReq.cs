namespace Utility
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Xml;

    /// <summary>
    /// Classe di utility per la navigazione web mediante oggetti HttpWebRequest e HttpWebResponse.
    /// </summary>
    public class BReq
    {
        /// <summary>
        /// User agent da passare nelle richieste POST
        /// </summary>
        public string UserAgent;

        /// <summary>
        /// Raccolta dei cookie della sessione
        /// </summary>
        private CookieContainer cookies;
        /// <summary>
        /// Stored but never read by any request method here.
        /// </summary>
        private bool _SSLCertValidation;
        public bool SSLCertificateValidation
        {
            get { return _SSLCertValidation; }
            set { _SSLCertValidation = value; }
        }
        /// <summary>
        /// Esegue una richiesta GET alla url indicata.
        /// </summary>
        /// <param name="url">URL di destinazione</param>
        /// <returns>La pagina HTML recuperata</returns>
        public string HttpGet(string url)
        {
            // http://stackoverflow.com/questions/6777906/connect-outside-with-rest-webservice-as-client
            HttpWebRequest WEBClient = (HttpWebRequest)WebRequest.Create(url);
            // A null proxy bypasses the system proxy, so the request always goes straight to the
            // host.
            WEBClient.Proxy = null;
            WEBClient.Timeout = 15000; // valore in millisecondi
            // All GETs from one instance share this container, so cookies set by one reply go out
            // with the next request.
            WEBClient.CookieContainer = this.cookies;
            WEBClient.UserAgent = this.UserAgent;
            WEBClient.KeepAlive = false;
            WEBClient.Method = "GET";

            // A status other than success throws WebException here; the response and its stream
            // are never disposed.
            var WEBResponse = (HttpWebResponse)WEBClient.GetResponse();
            Stream cose = WEBResponse.GetResponseStream();

            var reader = new StreamReader(cose);
            string html = reader.ReadToEnd();

            return html;
        }

        /// <summary>
        /// Esegue una richiesta GET alla url indicata.
        /// Può essere specificato il Timeout della connessione e il Proxy da utilizzare
        /// </summary>
        /// <param name="url">URL di destinazione</param>
        /// <param name="timeout">Timeout della connessione (default :60000)</param>
        /// <param name="proxy">Proxy da utilizzare (default: null)</param>
        /// <returns>La pagina HTML recuperata</returns>
        public string HttpGet(string url, int timeout = 60000, WebProxy proxy = null)
        {
            // http://stackoverflow.com/questions/6777906/connect-outside-with-rest-webservice-as-client
            HttpWebRequest WEBClient = (HttpWebRequest)WebRequest.Create(url);
            // Unlike the first overload, this one uses no shared cookies unless the caller passes
            // a proxy and timeout; a two-argument call picks this overload.
            WEBClient.Proxy = proxy;
            WEBClient.Timeout = timeout; // valore in millisecondi
            WEBClient.CookieContainer = this.cookies;
            WEBClient.UserAgent = this.UserAgent;
            WEBClient.KeepAlive = false;
            WEBClient.Method = "GET";

            var WEBResponse = (HttpWebResponse)WEBClient.GetResponse();
            Stream cose = WEBResponse.GetResponseStream();

            var reader = new StreamReader(cose);
            string html = reader.ReadToEnd();

            return html;
        }

        /// <summary>
        /// Esegue una richiesta POST alla url indicata.
        /// </summary>
        /// <param name="url">URL di destinazione</param>
        /// <param name="post">Stringa da inviare con l verbo POST</param>
        /// <param name="refer">Valore del Content-Type (default=application/x-www-form-urlencoded)</param>
        /// <param name="cookie">Oggetto Cookie da aggiungere nella Request</param>
        /// <param name="timeout">Timeout della connessione (default :60000)</param>
        /// <param name="proxy">Proxy da utilizzare (default: null)</param>
        /// <returns>La pagina HTML recuperata</returns>
        public string HttpPost(string url, string post, string refer = "", string auth = "", Cookie cookie = null, int timeout = 60000, WebProxy proxy = null)
        {
            HttpWebRequest WEBClient = (HttpWebRequest)WebRequest.Create(url);
            WEBClient.Proxy = proxy;
            WEBClient.Timeout = timeout; // valore in millisecondi
            WEBClient.Method = "POST";
            // An empty refer means form encoding; a null refer is not equal to the empty string
            // and is passed through as is.
            WEBClient.ContentType = (refer == string.Empty) ? "application/x-www-form-urlencoded" : refer;
            WEBClient.KeepAlive = false;
            // Without this, the body would wait for a 100-Continue reply, which some servers never
            // send.
            WEBClient.ServicePoint.Expect100Continue = false;
            // This changes the protocol setting for the whole process, not just this request.
            System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            if (!string.IsNullOrEmpty(auth))
                WEBClient.Headers.Add("Authorization", auth);
            if (cookie != null)
            {
                // A new request has no container, so the instance cookie store is not used for
                // POSTs.
                if (WEBClient.CookieContainer == null)
                {
                    WEBClient.CookieContainer = new CookieContainer();
                }
                // The cookie is bound to the host of the requested url, so it is sent with this
                // request.
                WEBClient.CookieContainer.Add(WEBClient.RequestUri, cookie);
            }
            // se richiesta POST tipo Application/Xml, allora re-inizializza la stringa e inserisce
            // il tag iniziale
            if (WEBClient.ContentType == "application/xml")
            {
                // An XML body is wrapped in a single root element with a UTF-8 declaration; the
                // original text becomes escaped inner text.
                XmlDocument temp = new XmlDocument();
                XmlDeclaration xmldecl = temp.CreateXmlDeclaration("1.0", Encoding.UTF8.WebName, null);
                temp.AppendChild(xmldecl);
                XmlElement newElem = temp.CreateElement(string.Empty, "Simone", string.Empty);
                newElem.InnerText = post;
                temp.AppendChild(newElem);

                post = temp.InnerXml;
            }
            using (StreamWriter writer = new StreamWriter(WEBClient.GetRequestStream()))
            {
                // WriteLine adds a line break after the body.
                writer.WriteLine(post);
            }

            using (var response = this._HttpWebResponse(WEBClient))
            {
                // Non-success responses reach this point because _HttpWebResponse returns them
                // instead of throwing; here they become a plain Exception carrying the status
                // text.
                if (!response.StatusCode.Equals(HttpStatusCode.OK))
                throw new Exception(this._CheckWebResponseError(response));

                var reader = new StreamReader(response.GetResponseStream());
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// HttpPost for the local bus: the cookie is bound to the host of url, so it reaches it.
        /// </summary>
        public string HttpPostImproved(string url, string post, string refer = "", string auth = "", Cookie cookie = null, int timeout = 60000, WebProxy proxy = null)
        {
            HttpWebRequest WEBClient = (HttpWebRequest)WebRequest.Create(url);
            WEBClient.Proxy = proxy;
            WEBClient.Timeout = timeout;
            WEBClient.Method = "POST";
            WEBClient.ContentType = (refer == string.Empty) ? "application/x-www-form-urlencoded" : refer;
            WEBClient.KeepAlive = false;
            WEBClient.ServicePoint.Expect100Continue = false;
            if (!string.IsNullOrEmpty(auth))
                WEBClient.Headers.Add("Authorization", auth);
            if (cookie != null)
            {
                WEBClient.CookieContainer = new CookieContainer();
                WEBClient.CookieContainer.Add(new Uri(url), cookie);
            }
            using (StreamWriter writer = new StreamWriter(WEBClient.GetRequestStream()))
            {
                writer.Write(post);
            }
            using (var response = this._HttpWebResponse(WEBClient))
            {
                if (!response.StatusCode.Equals(HttpStatusCode.OK))
                    throw new Exception(this._CheckWebResponseError(response));
                using (var reader = new StreamReader(response.GetResponseStream()))
                    return reader.ReadToEnd();
            }
        }

        private string _CheckWebResponseError(HttpWebResponse response)
        {
            var message = response.StatusDescription;
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                message = "Accesso non autorizzato: " + message;
            return message;
        }

        /// <summary>
        /// HTTP error statuses come back as responses so the caller can read them; network failures
        /// with no response are rethrown.
        /// </summary>
        private HttpWebResponse _HttpWebResponse(HttpWebRequest request)
        {
            try
            {
                return (HttpWebResponse)request.GetResponse();
            }
            catch (WebException WEBexc)
            {
                if (WEBexc.Response is System.Net.HttpWebResponse)
                {
                    return WEBexc.Response as HttpWebResponse;
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// helper fast per WebApi che accetta in ingresso un testo da inviare con la chiamata
        /// </summary>
        /// <param name="url">Url di callback</param>
        /// <param name="TextToSend">Testo da inviare alla WebApi</param>
        /// <returns>Xml ritornato dalla WebApi, string.Empty se nessun dato torna</returns>
        public static string WebApiCallFast(string Url, string TextToSend, int Timeout)
        {
            var WEBrequest = (HttpWebRequest)WebRequest.Create(Url);
            WEBrequest.Proxy = null;
            WEBrequest.Timeout = Timeout;
            WEBrequest.Method = "POST";
            WEBrequest.KeepAlive = false;
            WEBrequest.ContentType = "text/plain";

            using (StreamWriter writer = new StreamWriter(WEBrequest.GetRequestStream()))
            {
                writer.WriteLine(TextToSend);
            }

            // Chiamata WebApi e lettura risposta
            HttpWebResponse response = null;

            try
            {
                response = (HttpWebResponse)WEBrequest.GetResponse();

                // Failures are rethrown as they are; "throw exc" resets the stack trace, and a
                // socket cause is raised in place of its wrapper.
                if (response != null)
                {
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            // Catch del timeout
            catch (TimeoutException toexc)
            {
                throw toexc;
            }
            catch (System.Net.WebException exc)
            {
                throw exc;
            }
            // Catch di altri errori
            catch (Exception exc)
            {
                if (exc.InnerException != null && exc.InnerException is System.Net.Sockets.SocketException)
                {
                    throw exc.InnerException;
                }

                throw exc;
            }

            // Reached only if GetResponse returns null.
            return string.Empty;
        }

        public string WebApiCall(string url_base, int port, string method, string post, string refer = "", string auth = "", Cookie cookie = null)
        {
            string url = url_base;
            //Compongo l'url host:porta/metodo
            if (port > 0)
                url += ":" + port.ToString();
            url += method;
            HttpWebRequest WEBClient = (HttpWebRequest)WebRequest.Create(url);
            WEBClient.Proxy = null;
            WEBClient.Timeout = 15000; // valore in millisecondi
            WEBClient.Method = "POST";
            WEBClient.ContentType = (refer == string.Empty) ? "application/x-www-form-urlencoded" : refer;
            WEBClient.KeepAlive = false;
            WEBClient.ServicePoint.Expect100Continue = false;
            if (!string.IsNullOrEmpty(auth))
                WEBClient.Headers.Add("Authorization", auth);
            if (cookie != null)
            {
                if (WEBClient.CookieContainer == null)
                {
                    WEBClient.CookieContainer = new CookieContainer();
                }
                // url_base must be an absolute URI, or building the Uri throws.
                WEBClient.CookieContainer.Add(new Uri(url_base), cookie);
            }
            using (StreamWriter writer = new StreamWriter(WEBClient.GetRequestStream()))
            {
                writer.WriteLine(post);
            }

            // Unlike HttpPost, error statuses throw WebException here instead of being returned.
            var WEBResponse = (HttpWebResponse)WEBClient.GetResponse();
            var reader = new StreamReader(WEBResponse.GetResponseStream());
            return reader.ReadToEnd();
        }

        /// <summary>
        /// Metodo di debug che scrive il risutato di una HttpRequest su file.
        /// </summary>
        /// <param name="html">Pagina HTML</param>
        public void DebugHtml(string html)
        {
            // Overwrites the same file on each call; the folder must already exist.
            StreamWriter writer = new StreamWriter(Config.RpgPath + "\\Febbre\\Logs\\debughtml.html");
            writer.Write(html);
            writer.Close();
        }

        public BReq()
        {
            // Impostazione del user agent (simulare un utente reale è meglio)
            this.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1)";

            // Inizializzazione dei cookie
            this.cookies = new CookieContainer();
        }
        ~BReq()
        {
        }
    }
}
