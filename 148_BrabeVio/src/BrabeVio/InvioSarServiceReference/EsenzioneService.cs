/*
 * Sends a zip file by HTTPS POST as one multipart part to the address in Url and turns the SOAP
 * reply into a RicevutaSAC receipt. Callers set Url, optionally Username/Password, and add
 * certificates to ClientCertificates before calling inviaFileSanita. The request body is built in
 * a fixed temporary file, read back as bytes and written to the request stream. The reply is
 * status-checked, logged and parsed by TrattaRispostaInvioFileMMG. ParametriInvio is a plain
 * holder of four strings.
 */
using log4net;
using System;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Xml;
using System.Net;
using System.Xml.XPath;
using System.Text;
using TraceExtension;
using System.Web;

namespace BrabeVio.InvioSarServiceReference
{
    public class invioTelematicoSanitaService
    {
        private static ILog log = LogManager.GetLogger(typeof(invioTelematicoSanitaService));

        /// <summary>
        /// Created empty in the constructor and never replaced, so ClientCertificates is never
        /// null; certificates added to it are attached to each request.
        /// </summary>
        X509CertificateCollection clientCertificateCollection;
        /// <summary>
        /// Must be set through Url before inviaFileSanita, because WebRequest.Create fails on a
        /// null or malformed address.
        /// </summary>
        string url;
        ICredentials credentials;
        string username;
        string password;

        /// <summary>
        /// Get reference to the client certificate collection.
        /// </summary>
        /// <returns>Collection of the ClientCertificates</returns>
        public X509CertificateCollection ClientCertificates
        {
            get { return this.clientCertificateCollection; }
        }

        public RicevutaSAC inviaFileSanita(ParametriInvio parametri, byte[] zipAttachment)
        {
            // The path is fixed, so calls running at the same time in one process overwrite each
            // other's body. The Temp folder must already exist, since WriteAllText does not create
            // directories.
            string nomeFile = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp"), "richiesta.txt");

            // This callback is process-wide and replaces any earlier one. It accepts the server
            // certificate only when validation reported no errors.
            ServicePointManager.ServerCertificateValidationCallback = delegate (object s, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
            {
                return sslPolicyErrors == SslPolicyErrors.None;
            };
            // Also process-wide: it enables TLS 1.0, 1.1 and 1.2 for all later connections, not
            // only this one.
            ServicePointManager.SecurityProtocol = (SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12);

            var request = (HttpWebRequest)WebRequest.Create(url);

            // The value is in milliseconds, so 30 seconds. It applies to both getting the request
            // stream and waiting for the response.
            request.Timeout = 30000;
            request.Method = "POST";
            request.ContentType = "";
            request.Headers.Add("ClientId", "FARMA");

            // The header is added only for a non-empty username. A null password concatenates as
            // empty. For example, username "u" and password "p" give "u:p", whose UTF-8 bytes
            // encode to "Basic dTpw".
            if (!string.IsNullOrEmpty(username))
            {
                var auth = "Basic " + Convert.ToBase64String(new UTF8Encoding().GetBytes(username + ":" + password), Base64FormattingOptions.None);
                request.Headers.Add("Authorization", auth);
            }

            request.ClientCertificates = clientCertificateCollection;

            // The text holds the boundary line prefixed by "--" and three part headers. The empty
            // line at the end separates those headers from the binary content that follows.
            var requestFileContent = "";

            requestFileContent += "--";
            requestFileContent += "E7Ct5Gj7ZrY3st9PvBI8BTrAqRe6_ZVEPgQqH6VxLhKLyw";
            requestFileContent += "\r\n";

            requestFileContent += "Content-Type: application/octet-stream";
            requestFileContent += "\r\n";
            requestFileContent += "Content-Transfer-Encoding: binary";
            requestFileContent += "\r\n";

            requestFileContent += "Content-Disposition: form-data; name=\"file_soap\"; filename=\"InvioTelematicoSanita.zip\"";
            requestFileContent += "\r\n";
            requestFileContent += "\r\n";

            string responseFileContent = null;

            // WriteAllText overwrites the previous body. The zip bytes are then appended
            // unchanged, followed by a final CRLF.
            System.IO.File.WriteAllText(nomeFile, requestFileContent);
            AppendAllBytes(nomeFile, zipAttachment);
            System.IO.File.AppendAllText(nomeFile, "\r\n");

            // Reading the whole file sends the text and the binary content in one write. The file
            // stays on disk and is reused below for request logging.
            var requestFileBytes = File.ReadAllBytes(nomeFile);

            using (var stream = request.GetRequestStream())
            {
                //Write the .zip file to whatever ContentType you have set.
                stream.Write(requestFileBytes, 0, requestFileBytes.Length);
                stream.Close();
            }

            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    // The request is logged only when TraceExtension.XmlRequest is set; the
                    // response below is logged in every case.
                    if (TraceExtension.TraceExtension.XmlRequest != null)
                    {
                        DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(System.IO.File.ReadAllText(nomeFile), "", "SOAP", "invioTelematicoSanita", false);
                    }
                    if (response != null)
                    {
                        // GetResponse raises WebException for error statuses, so this check only
                        // catches other success codes, such as 202, which are treated as failures.
                        if (response.StatusCode != HttpStatusCode.OK)
                            throw new Exception(response.StatusDescription);

                        using (var streamReader = new StreamReader(response.GetResponseStream()))
                        {
                            responseFileContent = streamReader.ReadToEnd();
                            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(responseFileContent, "", "SOAP", "invioTelematicoSanita", false);
                        }
                    }
                    else
                        throw new Exception("Risposta NULL da parte del server Webservice");
                }
            }
            catch (WebException wex)
            {
                // With no response, for example on a timeout or a connection failure, only the
                // message is kept.
                if (wex.Response == null)
                {
                    throw new Exception(wex.Message);
                }

                using (WebResponse response = wex.Response)
                {
                    HttpStatusCode result = ((HttpWebResponse)response).StatusCode;
                    string strMsg = null;
                    using (Stream data = response.GetResponseStream())
                        strMsg = new StreamReader(data).ReadToEnd();

                    // A 500 response or any other status becomes an HttpException carrying the
                    // server body. A 503 response gets a fixed message. A 404 response becomes a
                    // plain Exception with the WebException message.
                    switch (result)
                    {
                        case HttpStatusCode.InternalServerError:
                            //for error 500 messages
                            throw new HttpException((int)result, strMsg);
                        case HttpStatusCode.ServiceUnavailable:
                            throw new HttpException((int)result, "Servizio non disponibile.");
                        case HttpStatusCode.NotFound:
                            throw new Exception(wex.Message);
                        default:
                            throw new HttpException((int)result, strMsg);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            log.Debug(responseFileContent);
            // Parsing happens only after a 200 reply; each error path above throws first.
            return TrattaRispostaInvioFileMMG(responseFileContent);
        }
        /// <summary>
        /// FileMode.Append creates the file if it is missing and always writes at the end.
        /// </summary>
        public static void AppendAllBytes(string path, byte[] bytes)
        {
            using (var stream = new FileStream(path, FileMode.Append))
            {
                stream.Write(bytes, 0, bytes.Length);
            }
        }
        /// <summary>
        /// LoadXml throws on an empty or non-XML reply. The // queries match elements at any depth
        /// in the given namespace. SelectSingleNode returns null for a missing element, so a reply
        /// without codiceEsito or descrizioneEsito fails with NullReferenceException. The other
        /// four fields are read only when codiceEsito is exactly "0"; otherwise they keep their
        /// defaults.
        /// </summary>
        private RicevutaSAC TrattaRispostaInvioFileMMG(string response)
        {
            var xml = new XmlDocument();
            xml.LoadXml(response);

            var mgr = new XmlNamespaceManager(xml.NameTable);
            mgr.AddNamespace("soapenv", "http://schemas.xmlsoap.org/soap/envelope/");
            mgr.AddNamespace("ns", "http://cspp.sea.it/services");

            RicevutaSAC ricevuta = new RicevutaSAC();
            ricevuta.codiceEsito = xml.SelectSingleNode("//ns:codiceEsito", mgr).InnerText;
            ricevuta.descrizioneEsito = xml.SelectSingleNode("//ns:descrizioneEsito", mgr).InnerText;
            if ("0".Equals(ricevuta.codiceEsito))
            {
                ricevuta.protocollo = xml.SelectSingleNode("//ns:protocollo", mgr).InnerText;
                ricevuta.dataAccoglienza = xml.SelectSingleNode("//ns:dataAccoglienza", mgr).InnerText;
                ricevuta.nomeFileAllegato = xml.SelectSingleNode("//ns:nomeFileAllegato", mgr).InnerText;
                ricevuta.dimensioneFileAllegato = xml.SelectSingleNode("//ns:dimensioneFileAllegato", mgr).InnerText;
            }

            return ricevuta;
        }

        public string Url
        {
            get { return this.url; }
            set { this.url = value; }
        }

        public ICredentials Credentials
        {
            get { return this.credentials; }
            set { this.credentials = value; }
        }

        /// <summary>
        /// Used only to build the Basic Authorization header, together with Password.
        /// </summary>
        public string Username
        {
            get { return this.username; }
            set { this.username = value; }
        }

        public string Password
        {
            get { return this.password; }
            set { this.password = value; }
        }

        public invioTelematicoSanitaService()
        {
            this.clientCertificateCollection = new X509CertificateCollection();
        }
    }

    /// <summary>
    /// Holds four strings with no validation; inviaFileSanita accepts it as a parameter.
    /// </summary>
    public class ParametriInvio
    {
        private string _nomeFileAllegato;
        private string _telematico1;
        private string _telematico2;
        private string _telematico3;

        public string nomeFileAllegato
        {
            get
            {
                return this._nomeFileAllegato;
            }
            set
            {
                this._nomeFileAllegato = value;
            }
        }

        public string telematico1
        {
            get
            {
                return this._telematico1;
            }
            set
            {
                this._telematico1 = value;
            }
        }

        public string telematico2
        {
            get
            {
                return this._telematico2;
            }
            set
            {
                this._telematico2 = value;
            }
        }

        public string telematico3
        {
            get
            {
                return this._telematico3;
            }
            set
            {
                this._telematico3 = value;
            }
        }
    }
}
