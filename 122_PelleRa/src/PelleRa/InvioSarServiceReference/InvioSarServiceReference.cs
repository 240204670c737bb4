/*
 * Sends a zipped file to a SOAP web service and turns the reply into a receipt. inviaFileSanita
 * builds the envelope by hand from a ParametriInvio, the Base64 zip and user details. It posts the
 * envelope to the configured Url with optional Basic credentials and client certificates, and maps
 * HTTP failures to exceptions. A successful body goes to BuildRicevutaSAC, which reads the outcome
 * code into a RicevutaSAC, and the receipt details only when that code is "0". Url must be set
 * before the call, and Username, Password and certificates are read during it.
 */
namespace PelleRa.InvioSarServiceReference {
    using System;
    using System.IO;
    using System.Web;
    using System.Xml;
    using System.Web.Services.Protocols;
    using System.Diagnostics;
    using System.Security.Cryptography.X509Certificates;
    using System.Xml.Serialization;
    using System.Net;
    
    public class invioTelematicoSanitaService {
        
        /// <summary>
        /// Shared by all instances, assigned once in the static constructor and used only to write
        /// the raw response at debug level.
        /// </summary>
        private static readonly log4net.ILog log;
        
        /// <summary>
        /// Created empty by the instance constructor and attached to the request in
        /// inviaFileSanita, so certificates added through ClientCertificates before a call are
        /// offered to the server when the connection uses TLS.
        /// </summary>
        private System.Security.Cryptography.X509Certificates.X509CertificateCollection clientCertificatesField;
        
        private string urlField;
        
        private System.Net.ICredentials credentialsField;
        
        private string UsernameField;
        
        private string PasswordField;
        
        /// <summary>
        /// Read-only: callers add certificates to the returned collection rather than replacing it.
        /// </summary>
        public System.Security.Cryptography.X509Certificates.X509CertificateCollection ClientCertificates {
            get {
                return this.clientCertificatesField;
            }
        }

        /// <summary>
        /// Blocks until the service answers or the timeout passes, then returns the parsed receipt.
        /// HTTP error statuses mostly surface as HttpException carrying the status code. A non-"0"
        /// outcome code is not an exception but a receipt with only codiceEsito and
        /// descrizioneEsito set.
        /// </summary>
        public RicevutaSAC inviaFileSanita(ParametriInvio parametri, byte[] zipAttachment, UserInformation userInfo)
        {
            // Fixed file name under the application's base directory, so each call overwrites the
            // previous trace. File.WriteAllText does not create the TEMP_DIR folder, so it must
            // already exist or the call fails before anything is sent.
            string tracciato = System.IO.Path.Combine(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, Constants.TEMP_DIR), "inviaFileSanita.xml");

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(this.urlField);
            request.UserAgent = userInfo.GetUserAgent();
            // Milliseconds: 300000 is five minutes, covering the wait for the request stream and
            // for the response.
            request.Timeout = 300000;

            request.Method = "POST";
            request.KeepAlive = true;
            request.ContentType = "text/xml";
            request.Headers.Add("SOAPAction", "http://www.sanita.norlebex.it/InvioFileSanita");

            // The header is added only for a non-empty Username, and a null Password concatenates
            // as empty, so Username "u" with no password encodes "u:". Example: "u" and "p" give
            // the UTF-8 bytes of "u:p", encoded as "dTpw", so the header value is "Basic dTpw".
            if (!string.IsNullOrEmpty(this.Username))
            {
                string auth = "Basic " + System.Convert.ToBase64String(new System.Text.UTF8Encoding().GetBytes(this.Username + ":" + this.Password), Base64FormattingOptions.None);
                request.Headers.Add(Constants.AUTH_HEADER, auth);
            }

            request.ClientCertificates = this.clientCertificatesField;

            // Values are concatenated into attributes exactly as given, without XML escaping, so
            // they must not contain quotes, ampersands or angle brackets. Null values become empty
            // attributes, and utenteMMG is always sent empty.
            string content =
                  "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:inv=\"http://www.sanita.norlebex.it/\">"
                + "<soapenv:Header/>"
                + "<soapenv:Body>"
                + "<inv:inviaFileSanita>"
                + "<inviaFileSanitaRequest>"
                + "<Parametri nomeFileAllegato=\"" + parametri.nomeFileAllegato + "\">"
                + "<Utenza telematico1=\"" + parametri.telematico1 + "\" telematico2=\"" + parametri.telematico2 + "\" telematico3 =\"" + parametri.telematico3 + "\" utenteMMG=\"" + "\" prodottoCME = \"" + userInfo.ProdottoCME + "\" versioneAddOn = \"" + userInfo.VersioneAddOn + "\"" + " />"
                + "</Parametri>"
                + "<inviaFileSanita>" + System.Convert.ToBase64String(zipAttachment) + "</inviaFileSanita>"
                + "</inviaFileSanitaRequest>"
                + "</inv:inviaFileSanita>"
                + "</soapenv:Body>"
                + "</soapenv:Envelope>";

            string xmlResponse = null;

            // The envelope goes to disk first; the bytes sent and the logged request both come from
            // this call's envelope. WriteAllText writes UTF-8 without a BOM.
            System.IO.File.WriteAllText(tracciato, content);
            // Length is in bytes, not characters. The zip is already Base64 text inside the
            // envelope, so every 3 zip bytes become 4 ASCII characters: a 300 KB zip adds about
            // 400 KB.
            var data = new System.Text.UTF8Encoding(false).GetBytes(content);
            // This sits outside the try below, so a connection failure here reaches the caller as
            // an untranslated WebException.
            using (var stream = request.GetRequestStream())
            {
                stream.Write(data, 0, data.Length);

                stream.Close();
            }
            try
            {
                using (HttpWebResponse webResponse = (HttpWebResponse)request.GetResponse())
                {
                    // The request is logged only when TraceExtension.XmlRequest is set, whereas
                    // the response below is logged whenever one is read.
                    if (TraceExtension.TraceExtension.XmlRequest != null) DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(content, Constants.DEBUG_EXTERNAL_CONNECTION_TYPE, Constants.DEBUG_MESSAGE_COMPONENT, "LABPS", false);


                    if (webResponse != null)
                    {
                        // GetResponse already throws WebException for 4xx and 5xx statuses, so
                        // this handles other non-200 answers such as 202. That plain Exception
                        // goes to the general catch, not the WebException one.
                        if (webResponse.StatusCode != HttpStatusCode.OK) //(200)
                            throw new Exception(webResponse.StatusDescription);

                        using (StreamReader responseStream = new StreamReader(webResponse.GetResponseStream()))
                        {
                            xmlResponse = responseStream.ReadToEnd();
                            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(xmlResponse, Constants.DEBUG_EXTERNAL_CONNECTION_TYPE, Constants.DEBUG_MESSAGE_COMPONENT, "LABPS", false); 
                        }
                    }
                    else
                    {
                        throw new Exception("Response vuota");
                    }

                }
            }
            catch (WebException webEx)
            {
                // Reopening the request stream after sending may itself throw, and any such error
                // is swallowed so the status mapping below still runs.
                try
                {
                    if (request.GetRequestStream() != null) request.GetRequestStream().Close();
                }
                catch
                {
                }

                // No response means no HTTP answer arrived, for example after a timeout or a
                // name-resolution failure, and only the message is carried on.
                if (webEx.Response == null)
                throw new Exception(webEx.Message);
                using (WebResponse response = webEx.Response)
                {
                    HttpWebResponse httpResponse = (HttpWebResponse)response;
                    HttpStatusCode statusCode = httpResponse.StatusCode;
                    string responseDetail = null;

                    using (var reader = response.GetResponseStream())
                    {
                        responseDetail = new StreamReader(reader).ReadToEnd();
                    }

                    // Exceptions thrown here leave the try statement directly. The catch
                    // (Exception) below handles only errors raised inside the try block, not in
                    // this sibling catch.
                    switch (statusCode)
                    {
                        // Status 500, like any unlisted status, carries the response body as the
                        // message together with the numeric code.
                        case HttpStatusCode.InternalServerError:
                            throw new HttpException((int)statusCode, responseDetail);

                        case HttpStatusCode.ServiceUnavailable:
                            // Status 503 replaces the body with a fixed message.
                            throw new HttpException((int)statusCode, "Non ci sono connessioni verso la CRS");

                        // Status 404 carries only the WebException message, without the body or
                        // the code.
                        case HttpStatusCode.NotFound:
                            throw new Exception(webEx.Message);

                        default:
                            throw new HttpException((int)statusCode, responseDetail);

                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    if (request.GetRequestStream() != null) request.GetRequestStream().Close();
                }
                catch
                {
                }
                
                // Rethrows the caught object to the caller. This path is reached for the non-200
                // and empty-response cases and for any other non-WebException error in the try
                // block.
                throw ex;
            }

            // xmlResponse is non-null here, because every path that leaves it unset throws.
            log.Debug(xmlResponse);

            RicevutaSAC ricevutaSAC = BuildRicevutaSAC(xmlResponse);
                        
            return ricevutaSAC;
        }

        /// <summary>
        /// FileMode.Append creates the file if it is missing and starts writing at its end, so the
        /// bytes follow any existing content. The stream is closed when the using block ends.
        /// </summary>
        public static void AppendAllBytes(string path, byte[] bytes)
        {
            using (var stream = new System.IO.FileStream(path, System.IO.FileMode.Append))
            {
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// Expects well-formed XML, since LoadXml throws XmlException otherwise.
        /// </summary>
        private RicevutaSAC BuildRicevutaSAC(string xmlResponse)
        {            
            XmlDocument importDoc = new XmlDocument();
            importDoc.LoadXml(xmlResponse);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(importDoc.NameTable);
            // Unprefixed names in the XPath expressions below match only elements with no
            // namespace. So return and its descendants must be unqualified in the reply for the
            // lookups to find them.
            nsmgr.AddNamespace("S", "http://schemas.xmlsoap.org/soap/envelope/");
            nsmgr.AddNamespace("ns2", "http://www.sanita.norlebex.it/");

            RicevutaSAC ricevutaSAC = new RicevutaSAC();

            // codiceEsito is mandatory: without ?. a missing node raises NullReferenceException,
            // while a missing descrizioneEsito just leaves null.
            ricevutaSAC.codiceEsito = importDoc.SelectSingleNode("//return/esitoInvioFileSanita/codiceEsito", nsmgr).InnerText;
            ricevutaSAC.descrizioneEsito = importDoc.SelectSingleNode("//return/esitoInvioFileSanita/descrizioneEsito", nsmgr)?.InnerText;

            // Example: codiceEsito "0" fills protocollo, which must be present, plus the three
            // optional fields. "5" or any other text leaves all four null.
            if ("0".Equals(ricevutaSAC.codiceEsito))
            {
                ricevutaSAC.protocollo = importDoc.SelectSingleNode("//return/ricevutaInvioFileSanita/protocollo", nsmgr).InnerText;
                ricevutaSAC.dataAccoglienza = importDoc.SelectSingleNode("//return/ricevutaInvioFileSanita/dataAccoglienza", nsmgr)?.InnerText;
                ricevutaSAC.nomeFileAllegato = importDoc.SelectSingleNode("//return/ricevutaInvioFileSanita/nomeFileAllegato", nsmgr)?.InnerText;
                ricevutaSAC.dimensioneFileAllegato = importDoc.SelectSingleNode("//return/ricevutaInvioFileSanita/dimensioneFileAllegato", nsmgr)?.InnerText;
            }

            return ricevutaSAC;
        }
        
        /// <summary>
        /// Read by inviaFileSanita when the request is created, so it must hold an absolute URI
        /// before the call.
        /// </summary>
        public string Url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
        
        public System.Net.ICredentials Credentials {
            get {
                return this.credentialsField;
            }
            set {
                this.credentialsField = value;
            }
        }
        
        /// <summary>
        /// A null or empty value leaves out the Basic authorization header.
        /// </summary>
        public string Username {
            get {
                return this.UsernameField;
            }
            set {
                this.UsernameField = value;
            }
        }
        
        public string Password {
            get {
                return this.PasswordField;
            }
            set {
                this.PasswordField = value;
            }
        }
        
        /// <summary>
        /// Runs once before the type is first used, so log is ready for every instance.
        /// </summary>
        static invioTelematicoSanitaService()
        {
            log = log4net.LogManager.GetLogger(typeof(invioTelematicoSanitaService));
        }
        
        public invioTelematicoSanitaService() {
            this.clientCertificatesField = new System.Security.Cryptography.X509Certificates.X509CertificateCollection();
        }
    }

    /// <summary>
    /// Values copied verbatim into the envelope: nomeFileAllegato into the Parametri element, and
    /// telematico1 to telematico3 into attributes of Utenza.
    /// </summary>
    public class ParametriInvio {
        
        private string nomeFileAllegatoField;
        
        private string telematico1Field;

        private string telematico2Field;

        private string telematico3Field;

        public string nomeFileAllegato {
            get {
                return this.nomeFileAllegatoField;
            }
            set {
                this.nomeFileAllegatoField = value;
            }
        }
        
        public string telematico1 {
            get {
                return this.telematico1Field;
            }
            set {
                this.telematico1Field = value;
            }
        }

        public string telematico2 {
            get {
                return this.telematico2Field;
            }
            set {
                this.telematico2Field = value;
            }
        }

        public string telematico3 {
            get {
                return this.telematico3Field;
            }
            set {
                this.telematico3Field = value;
            }
        }
    }
   
    /// <summary>
    /// Filled by BuildRicevutaSAC from the reply's return element. Every value stays as text, so
    /// callers wanting a number from dimensioneFileAllegato or a date from dataAccoglienza must
    /// parse it themselves.
    /// </summary>
    public class RicevutaSAC {
        
        private string protocolloField;
        
        private string dataAccoglienzaField;
        
        private string nomeFileAllegatoField;
        
        private string dimensioneFileAllegatoField;
        
        private string codiceEsitoField;
        
        private string descrizioneEsitoField;
        
        public string protocollo {
            get {
                return this.protocolloField;
            }
            set {
                this.protocolloField = value;
            }
        }
        
        public string dataAccoglienza {
            get {
                return this.dataAccoglienzaField;
            }
            set {
                this.dataAccoglienzaField = value;
            }
        }
        
        public string nomeFileAllegato {
            get {
                return this.nomeFileAllegatoField;
            }
            set {
                this.nomeFileAllegatoField = value;
            }
        }
        
        public string dimensioneFileAllegato {
            get {
                return this.dimensioneFileAllegatoField;
            }
            set {
                this.dimensioneFileAllegatoField = value;
            }
        }
        
        /// <summary>
        /// "0" is the only value for which BuildRicevutaSAC also reads protocollo and the other
        /// receipt fields.
        /// </summary>
        public string codiceEsito {
            get {
                return this.codiceEsitoField;
            }
            set {
                this.codiceEsitoField = value;
            }
        }
        
        public string descrizioneEsito {
            get {
                return this.descrizioneEsitoField;
            }
            set {
                this.descrizioneEsitoField = value;
            }
        }
    }
}
