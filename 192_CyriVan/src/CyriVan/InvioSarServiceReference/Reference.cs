/*
 * Sends a zip attachment to an HTTPS endpoint as a hand-built SOAP message and turns the XML reply
 * into a RicevutaSAC. inviaFileSanita builds the envelope text from the attachment name in
 * ParametriInvio and writes it, the raw zip bytes and a closing tag to a fixed file under the
 * application's Temp folder. It reads that file back and posts it with the instance's client
 * certificates and optional Basic credentials. A 200 reply body goes to getRicevutaSACFrom, which
 * always reads the outcome code and description, and reads protocol, date and file details only
 * for code "000". Url must be set before sending.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using System.Web;
using System.IO;
using System.Text;
using System.Net;
using System.Net.Security;
using log4net;
namespace CyriVan.InvioSarServiceReference {
    public class invioTelematicoSanitaService {
        /// <summary>
        /// Shared by all instances; only used to write the raw reply text at debug level after a
        /// successful call.
        /// </summary>
        private static ILog logger = LogManager.GetLogger(typeof(invioTelematicoSanitaService));
        /// <summary>
        /// Created once per instance and never replaced, so certificates callers add through
        /// ClientCertificates are attached to every later request.
        /// </summary>
        private X509CertificateCollection clientCertificatesfield = new X509CertificateCollection();
        private string Urlfield;
        private string Usernamefield;
        private string Passwordfield;
        public X509CertificateCollection ClientCertificates {
            get {
                return this.clientCertificatesfield;
            }
        }

        public RicevutaSAC inviaFileSanita(ParametriInvio parametri, byte[] zipAttachment) {
            // The whole request body is staged in this one fixed path, and WriteAllText below
            // overwrites it on each call. WriteAllText throws if the Temp folder does not exist.
            string requestFileName = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Temp"), "error.txt");
            // ServicePointManager settings are process-wide, so this replaces any validation
            // callback set elsewhere in the application. It accepts a server certificate only when
            // no SSL policy errors are reported.
            ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Urlfield);
            // 180000 ms is three minutes, covering both opening the request stream and waiting for
            // the response.
            request.Timeout = 180000;
            request.Method = "POST";
            request.ContentType = "application/xml";
            request.Headers.Add("Accept-Encoding", "none");
            if (!String.IsNullOrEmpty(this.Username)) {
                // Credentials are joined as "user:password" and base64-encoded from UTF-8, e.g.
                // user "u" and password "p" give "u:p", which becomes "Basic dTpw". An empty or
                // null Username sends no Authorization header at all.
                string upheader = "Basic " + Convert.ToBase64String(new UTF8Encoding().GetBytes(Username + ":" + Password), Base64FormattingOptions.None);
                request.Headers.Add("Authorization", upheader);
            }
            request.ClientCertificates = this.clientCertificatesfield;
            string nomeFileAllegato = parametri.nomeFileAllegato;
            // The raw name is later written into the Content-ID and Content-Disposition header
            // lines, where a CR or LF would end the header early, so such names are rejected
            // before anything is written.
            if (nomeFileAllegato != null && nomeFileAllegato.IndexOfAny(new char[] { '\r', '\n' }) >= 0) {
                throw new ArgumentException("Nome file allegato non valido");
            }
            // The escaped form is used only inside XML, e.g. "a&b.zip" becomes "a&amp;b.zip"; the
            // header lines at the end of the envelope keep the unescaped name.
            string nomeFileAllegatoXml = System.Security.SecurityElement.Escape(nomeFileAllegato);
            string requestString = "";
            requestString += "<SOAP-ENV:Envelope";
            requestString += " xmlns:SOAP-ENV=\"http://schemas.xmlsoap.org/soap/envelope/\"";
            requestString += " xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"";
            requestString += " xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"";
            requestString += " xmlns:ns1=\"http://www.w3.org/2003/05/soap-envelope\">";
            requestString += " <SOAP-ENV:Body>";
            requestString += " <invioTelematicoSanita:invioSac xmlns:NS1=\"http://www.w3.org/2001/XInclude\"";
            requestString += " xmlns:ds=\"http://www.w3.org/2000/09/xmldsig#\"";
            requestString += " xmlns:invioTelematicoSanita=\"http://www.regione.obdalin.it/ministero/invioTelematicoSanita\">";
            requestString += " <Allegato>";
            requestString += " <InfoFileAllegato>";
            requestString += " <NomeFileAllegato>" + nomeFileAllegatoXml + "</NomeFileAllegato>";
            requestString += " </InfoFileAllegato>";
            requestString += " <Base64> ";
            requestString += " </Base64>";
            requestString += " </Allegato>";
            // The second Allegato points at the binary part through an xop:Include whose cid
            // matches the attachment name. The same name appears in the Content-ID header that
            // follows the envelope.
            requestString += " <Allegato xsi:type=\"ns1:Allegati\">";
            requestString += " <InfoFileAllegato> <NomeFileAllegato>" + nomeFileAllegatoXml + "</NomeFileAllegato>";
            requestString += " </InfoFileAllegato> <Base64>";
            requestString += " <xop:Include href=\"cid:" + nomeFileAllegatoXml + "\" xmlns:xop=\"http://www.w3.org/2004/08/xop/include\"/>";
            requestString += " </Base64> </Allegato> </invioTelematicoSanita:invioSac> </SOAP-ENV:Body></SOAP-ENV:Envelope>\r\nContent-ID: <" + nomeFileAllegato + ">\r\nContent-Disposition: attachment; filename=\"" + nomeFileAllegato + "\"";
            // The blank line ends the header lines, so the zip bytes appended next start right
            // after it.
            requestString += "\r\n\r\n";
            string fileResponse = null;
            // Order matters: envelope text and headers first, then the zip bytes, then the closing
            // tag text. All three land in one file, which is read back whole into one byte array
            // for the request.
            File.WriteAllText(requestFileName, requestString);
            AppendAllBytes(requestFileName, zipAttachment);
            File.AppendAllText(requestFileName, " </ns1:invioSac>");
            byte[] requestBytes = File.ReadAllBytes(requestFileName);
            // Headers and certificates must all be set before this point, because getting the
            // request stream starts sending the request.
            using (Stream reqStream = request.GetRequestStream()) {
                reqStream.Write(requestBytes, 0, requestBytes.Length);
                reqStream.Close();
            }
            try {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse()) {
                    if (response != null) {
                        // A non-200 status that does not raise a WebException is turned into a
                        // plain Exception carrying the status description.
                        if (response.StatusCode != HttpStatusCode.OK)
                            throw new Exception(response.StatusDescription);
                        using (StreamReader streamReader = new StreamReader(response.GetResponseStream())) {
                            fileResponse = streamReader.ReadToEnd();
                            // The full reply text is passed with fixed labels to the debug log
                            // manager before any parsing, so it is recorded even if parsing later
                            // fails.
                            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(fileResponse, "CyriVan", "SIR", "RECUPERO_RICEVUTA_ASSISTITI", false);
                        }
                    } else {
                        throw new Exception("Attenzione nessun tipo di risposta ricevuta");
                    }
                }
            } catch (System.Net.WebException ex) {
                // With no response, for example on a timeout or a failed connection, only the
                // WebException message survives.
                if (ex.Response == null) {
                    throw new Exception(ex.Message);
                }
                using (WebResponse response = ex.Response) {
                    HttpStatusCode statusCode = ((HttpWebResponse)response).StatusCode;
                    string bodyResponse = null;
                    using (Stream wsStream = response.GetResponseStream()) {
                        bodyResponse = new StreamReader(wsStream).ReadToEnd();
                    }

                    // 500 and any unlisted status carry the reply body in an HttpException; 503
                    // gets a fixed message; 404 and 403 keep only the WebException message.
                    switch (statusCode) {
                        case HttpStatusCode.InternalServerError:
                            throw new HttpException((int)statusCode, bodyResponse);

                        case HttpStatusCode.ServiceUnavailable:
                            throw new HttpException((int)statusCode, "Internal Server Error, contattare l'amministratore");

                        case HttpStatusCode.NotFound:
                            throw new Exception(ex.Message);

                        case HttpStatusCode.Forbidden:
                            throw new Exception(ex.Message);

                        default:
                            throw new HttpException((int)statusCode, bodyResponse);
                    }
                }
            } catch (Exception ex) {
                throw ex;
            }
            logger.Debug(fileResponse);
            // This point is reached only through the 200 path, so fileResponse holds the reply
            // body read there.
            return getRicevutaSACFrom(fileResponse);
        }

        /// <summary>
        /// FileMode.Append creates the file if it is missing and positions at its end, so the bytes
        /// follow whatever text is already there.
        /// </summary>
        public static void AppendAllBytes(string path, byte[] bytes) {
            using (var stream = new FileStream(path, FileMode.Append)) {
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        private RicevutaSAC getRicevutaSACFrom(string s_xml) {
            XmlDocument doc = new XmlDocument();
            // LoadXml throws XmlException if the reply is not well-formed XML, for example if it
            // arrives wrapped in MIME parts.
            doc.LoadXml(s_xml);
           
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("ns1", "http://www.w3.org/2003/05/soap-envelope");
            nsmgr.AddNamespace("ns1", "http://www.w3.org/2004/08/xop/include");
            RicevutaSAC o = new RicevutaSAC();
            // The paths are absolute from the document root, so the reply's root must be
            // invioSacResponse in the namespace bound to ns1. If a node is missing,
            // SelectSingleNode returns null and reading InnerText throws NullReferenceException.
            o.codiceEsito = doc.SelectSingleNode("/ns1:invioSacResponse/InformazioniInvio/CodiceEsito", nsmgr).InnerText;
            o.descrizioneEsito = doc.SelectSingleNode("/ns1:invioSacResponse/InformazioniInvio/DescrizioneEsito", nsmgr).InnerText;
            // Only the code "000" leads to the four detail fields being read; for any other code
            // they stay null and the caller sees just the code and description.
            if ("000".Equals(o.codiceEsito)) {
                o.protocolloSAC = doc.SelectSingleNode("/ns1:invioSacResponse/InformazioniInvio/ProtocolloSAC", nsmgr).InnerText;
                o.dataAccoglienza = doc.SelectSingleNode("/ns1:invioSacResponse/InformazioniInvio/DataAccoglienza", nsmgr).InnerText;
                o.nomeFileAllegato = doc.SelectSingleNode("/ns1:invioSacResponse/EsitoControlli/RispostaAllegato/InfoFileAllegato/NomeFileAllegato", nsmgr).InnerText;
                o.dimensioneFileAllegato = doc.SelectSingleNode("/ns1:invioSacResponse/EsitoControlli/RispostaAllegato/InfoFileAllegato/DimensioneFileAllegato", nsmgr).InnerText;
            }
            return o;
        }

        /// <summary>
        /// Read by WebRequest.Create on every send; a null or malformed value makes inviaFileSanita
        /// throw before anything is written to the network.
        /// </summary>
        public string Url {
            get {
                return this.Urlfield;
            }
            set {
                this.Urlfield = value;
            }
        }
        /// <summary>
        /// Checked with IsNullOrEmpty to decide whether to send Basic authentication; Password is
        /// used only when this is non-empty.
        /// </summary>
        public string Username {
            get {
                return this.Usernamefield;
            }
            set {
                this.Usernamefield = value;
            }
        }
        public string Password {
            get {
                return this.Passwordfield;
            }
            set {
                this.Passwordfield = value;
            }
        }
    }

    /// <summary>
    /// Input to inviaFileSanita, which reads only nomeFileAllegato: it must not contain CR or LF,
    /// and it names the attachment in the XML and the header lines.
    /// </summary>
    public class ParametriInvio {
        private string nomeFileAllegatofield;
        private string telematico1field;
        private string telematico2field;
        private string telematico3field;


        public string nomeFileAllegato {
            get {
                return nomeFileAllegatofield;
            }
            set {
                this.nomeFileAllegatofield = value;
            }
        }
        public string telematico1 {
            get {
                return telematico1field;
            }
            set {
                this.telematico1field = value;
            }
        }
        public string telematico2 {
            get {
                return telematico2field;
            }
            set {
                this.telematico2field = value;
            }
        }
        public string telematico3 {
            get {
                return telematico3field;
            }
            set {
                this.telematico3field = value;
            }

        }
    }

    /// <summary>
    /// Filled from the reply by getRicevutaSACFrom. All values are kept as the raw element text, so
    /// the date and size are strings and are not parsed.
    /// </summary>
    public class RicevutaSAC {
        private string protocolloSACfield;
        private string dataAccoglimentofield;
        private string nomeFileAllegatofield;
        private string dimensioneFileAllegatofield;
        private string codiceEsitofield;
        private string descrizioneEsitofield;
        public string protocolloSAC {
            get {
                return this.protocolloSACfield;
            }
            set {
                this.protocolloSACfield = value;
            }
        }
        public string dataAccoglienza {
            get {
                return this.dataAccoglimentofield;
            }
            set {
                this.dataAccoglimentofield = value;
            }
        }
        public string nomeFileAllegato {
            get {
                return this.nomeFileAllegatofield;
            }
            set {
                this.nomeFileAllegatofield = value;
            }
        }
        public string dimensioneFileAllegato {
            get {
                return this.dimensioneFileAllegatofield;
            }
            set {
                this.dimensioneFileAllegatofield = value;
            }
        }
        public string codiceEsito {
            get {
                return this.codiceEsitofield;
            }
            set {
                this.codiceEsitofield = value;
            }
        }
        public string descrizioneEsito {
            get {
                return this.descrizioneEsitofield;
            }
            set {
                this.descrizioneEsitofield = value;
            }
        }
    }
}
