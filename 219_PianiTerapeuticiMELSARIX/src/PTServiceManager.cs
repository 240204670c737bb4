using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Text;
using Eu.Teltaza.MilleCommons.Utility;
using DAO.Millewin;
using Beans;
using Eu.Teltaza.MilleCommons.Core;
using System.Collections;
using PianiTerapeuticiCom;
using System.Security.Cryptography.X509Certificates;
using Beans.Interface;
using Beans.Session;
using System.Net;
using System.Xml.Serialization;
using System.Reflection;
using System.IO;
using Utility;
using PianiTerapeutici_MELSARIX.TrasmissionePTReference;
using PianiTerapeutici_MELSARIX.VisualizzaPTReference;
using PianiTerapeutici_MELSARIX.AnnullaPTReference;
using PianiTerapeutici_MELSARIX.ElencoProtocolliPTReference;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Xml.Linq;
using RestSharp;
using System.Net;
using log4net;
using System.Collections.Generic;
using System.Text;
using TraceExtension;

namespace PianiTerapeutici_MELSARIX
{
    /// <summary>
    /// Implements IServiceManager; most members are virtual so a subclass can swap the transport
    /// (MtomSoapMessage), the certificate, the post-send header hook or the log project name.
    /// Instance fields are overwritten by every operation, so the credentials and captures always
    /// belong to the most recent call.
    /// </summary>
    public class PTServiceManager : IServiceManager
    {
        protected DelegateLogHelper logHelper = DaoTools.GetLogHelper("MillePTE", null);
        /// <summary>
        /// Static log4net logger shared by all instances; every public operation's catch block
        /// writes the original exception here before replacing it with a user-facing message, so
        /// this is the only place the full stack trace survives.
        /// </summary>
        private static ILog logger = LogManager.GetLogger("Piani_Terapeutici");

        /// <summary>
        /// Public static and not readonly, so other code can reassign the text; AnnullaPTLogic's
        /// timeout branch is the one place in this class that reads it.
        /// </summary>
        public static string MSG_SERV_NON_RAGG_TIMEOUT = "Servizio Piani Terapeutici non raggiungibile per Timeout." + Environment.NewLine +
                                                         "Se la Connessione ad Internet è attiva contattare Help Desk Progetto Tessera Sanitaria (800.030.070) per segnalare il problema.";

        /// <summary>
        /// Raw text of the last MTOM request and response, reset to empty at the start of each
        /// public operation. When non-empty, the finally blocks of InviaPiano and VisualizzaPT log
        /// these instead of the TraceExtension capture; only InviaPianoCoreMTOM sets mtomRequest,
        /// while both MTOM methods set mtomResponse.
        /// </summary>
        private string mtomRequest = string.Empty;
        private string mtomResponse = string.Empty;

        #region Private Variables

        /// <summary>
        /// Caller passed to the most recent SetCredentials call.
        /// </summary>
        private IUser user;

        /// <summary>
        /// Client certificate returned by the credential store; when it is set, SetClient attaches
        /// it instead of username and password, and the MTOM path adds it to the RestClient
        /// options.
        /// </summary>
        public X509Certificate2 _authCert = null;
        /// <summary>
        /// Username, password and pin are filled by SetCredentials; the pin goes into every
        /// request, encrypted when GetCertificate returns a certificate.
        /// </summary>
        public string _username = string.Empty;
        public string _password = string.Empty;
        public string _pinUtente = string.Empty;

        #endregion

        #region IServiceManager Members

        // ACCESS TOKEN OAUTH2 (Per Endpoint Gateway)
        public string Token { get; set; }

        /// <summary>
        /// Returns false here, so InviaPianoCore and VisualizzaPTCore use the generated SOAP
        /// proxies; a subclass returning true sends both through the RestSharp MTOM methods
        /// instead. ElencoPTCore and AnnullaPTCore never consult this flag.
        /// </summary>
        public virtual bool MtomSoapMessage()
        {
            //Gateway Piani Terapeutici
            return false;
        }

        /// <summary>
        /// Setta le credenziali per l'invio al web-service
        /// </summary>
        /// <param name="utente"></param>
        public virtual void SetCredentials(IUser utente)
        {
            // Kept on the instance together with the credential fields below.
            user = utente;

            // Reads the stored credentials for this user; the certificate, if any, is written
            // straight into _authCert through the out parameter, replacing the one from any
            // earlier call.
            Credenziali creds = EncryptedCredentialsWrapper.GetCredenziali("sogei", true, string.Empty, utente, out _authCert, "_uid", true);

            // Every later step (SetClient, Basic auth, pin encryption) reads these fields, so
            // SetCredentials must run before any SetRequest* or *Core method.
            _username = creds.Username;
            _password = creds.Password;
            _pinUtente = creds.Pincode;

            // Fails when no username is stored, or when the password is the marker "cns_mode"
            // (certificate mode) but no certificate came back; for example username set, password
            // "cns_mode" and _authCert null throws here.
            if (string.IsNullOrEmpty(_username) || (_password == "cns_mode" && _authCert == null))
                throw new Exception("Credenziali non inserite!");

            // The "_BLOCKED" password marker gets its own message telling the user to renew the
            // credentials on the portal.
            if (_password.Equals("_BLOCKED"))
                throw new Exception("Le credenziali dell'utente non sono valide." + Environment.NewLine +
                              "Controllare o rinnovare le stesse se scadute collegandosi al portale Progetto Tessera Sanitaria.");
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="xdResponseMw"></param>
        /// <param name="utente"></param>
        /// <param name="paziente"></param>
        /// <param name="tipoPiano"></param>
        /// <param name="protocollo"></param>
        /// <returns></returns>
        public virtual XmlDocument InviaPiano(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string tipoPiano, string protocollo, string tipoScheda, string xmlData, string xmlDatiAggiuntivi, out bool lockCredenziali)
        {
            // Runs before the try block, so credential errors from SetCredentials propagate
            // unchanged: they skip the message mapping below and the finally-block logging.
            SetCredentials(utente);

            TrasmissionePianiTerapeuticiAifaRicevuta encResponse = null;


            // Clears the static request/response capture so the finally block cannot log XML left
            // over from a previous call.
            TraceExtension.TraceExtension.ClearAll();

            // Reset so the finally block only prefers MTOM text captured during this call.
            mtomRequest = string.Empty;
            mtomResponse = string.Empty;

            // Endpoint is configurable under the "PT_invia" key; an empty or missing value falls
            // back to the default service URL.
            string endpointDefinitionFileUrl = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "PT_invia", "");
            if (string.IsNullOrEmpty(endpointDefinitionFileUrl))
                endpointDefinitionFileUrl = "https://demservice.sanita.finanze.it/ServiziPianiTerapeuticiAifaWeb/services/trasmissionePianoTerapeuticoAifa";

            // Assigned before the try so that success and every unmapped error report false; only
            // the credential-related branches below set it to true.
            lockCredenziali = false;

            try
            {
                //2973/3137 creazione di un metodo isolabile per la chiamata al connettore dalla INTERFACE DDS
                TrasmissionePianiTerapeuticiAifaRichiesta req = SetRequestInvioPT(utente, paziente, tipoPiano, tipoScheda, xmlData, protocollo, xmlDatiAggiuntivi);

                // InviaPianoCore picks the proxy or MTOM transport according to MtomSoapMessage.
                encResponse = InviaPianoCore(endpointDefinitionFileUrl, paziente.CodiceFiscale, req);

                // The rules method turns the receipt into the caller's response document, which is
                // then returned.
                xdResponseMw = PianiTerapeutici.InviaPT_Melsarix_Rules(xdResponseMw, encResponse);

                return xdResponseMw;
            }
            catch (Exception ex)
            {
                // Logs the original exception before it is replaced; the message mapping below
                // checks substrings of the lowercased outer message in order, and the first match
                // wins.
                logger.Error(ex);

                // Example: a message "Password scaduta per l'utente" lowercases to contain
                // "password scaduta", so lockCredenziali becomes true and MSG_SERV_PASSW_EXPIRED
                // is thrown. Order matters because a message containing both "timeout" and
                // "element" hits the timeout branch first.
                if (ex.Message != null)
                {
                    // Policy rejections and "unauthorized" both map to the authentication message
                    // without locking the credentials.
                    if (ex.Message.ToLower().Contains("rejected by policy"))
                    {
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_AUTHENTICATION_ERROR);
                    }

                    // Lock set for expired password, invalid credentials, disabled user and
                    // invalid user; not for an expired user, policy rejection, unauthorized or
                    // timeout.
                    if (ex.Message.ToLower().Contains("password scaduta"))
                    {
                        lockCredenziali = true;
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_PASSW_EXPIRED);
                    }

                    // An expired user gets the same disabled-user message as "utente disabilitato"
                    // but, unlike that branch, does not lock the credentials.
                    if (ex.Message.ToLower().Contains("utente scaduto"))
                    {
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_USER_DISABLED);
                    }

                    if (ex.Message.ToLower().Contains("credenziali invalide"))
                    {
                        lockCredenziali = true;
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_CRED_NOT_VALID);
                    }

                    if (ex.Message.ToLower().Contains("utente disabilitato"))
                    {
                        lockCredenziali = true;
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_USER_DISABLED);
                    }

                    if (ex.Message.ToLower().Contains("utente non valido"))
                    {
                        lockCredenziali = true;
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_CRED_NOT_VALID);
                    }

                    if (ex.Message.ToLower().Contains("unauthorized"))
                    {
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_AUTHENTICATION_ERROR);
                    }

                    // Covers both wordings a transport timeout may use, for example a message
                    // ending in "timed out".
                    if (ex.Message.ToLower().Contains("timeout") || ex.Message.ToLower().Contains("timed out"))
                    {
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_NON_RAGG_TIMEOUT);
                    }

                    // These three branches rethrow the same text as a new plain Exception, which
                    // drops the original type, stack trace and inner exception.
                    if (ex.Message.ToLower().Contains("credenziali non presenti"))
                    {
                        throw new Exception(ex.Message);
                    }

                    // Substring match, so any message containing "element" anywhere, including
                    // "elements", is passed through as is.
                    if (ex.Message.ToLower().Contains("element"))
                    {
                        throw new Exception(ex.Message);
                    }

                    if (ex.Message.ToLower().Contains("non gestito"))
                    {
                        throw new Exception(ex.Message);
                    }
                }

                // With no pattern matched, the inner exception's message is preferred over the
                // outer one; the patterns themselves were only checked against the outer message.
                if (ex.InnerException != null)
                {
                    throw new Exception(ex.InnerException.Message);
                }

                throw new Exception(ex.Message);
            }
            finally
            {
                // Runs on success and failure alike; MTOM text wins when present, otherwise the
                // TraceExtension capture is used, which may be null when nothing was captured.
                string xmlRequest = string.Empty;
                string xmlResponse = string.Empty;

                if (!string.IsNullOrEmpty(mtomRequest))
                    xmlRequest = mtomRequest;
                else
                    xmlRequest = TraceExtension.TraceExtension.XmlRequest?.InnerXml;

                if (!string.IsNullOrEmpty(mtomResponse))
                    xmlResponse = mtomResponse;
                else
                    xmlResponse = TraceExtension.TraceExtension.XmlResponse?.InnerXml;

                // The method name obtained by reflection is used as the log label, so request and
                // response files are grouped under this operation.
                LogMessage(xmlRequest, xmlResponse, MethodInfo.GetCurrentMethod().Name);
            }
        }

        //Per servizi nuovi gateway AGID
        public virtual TrasmissionePianiTerapeuticiAifaRicevuta InviaPianoCore(string url, string cfAssistitoInChiaro, TrasmissionePianiTerapeuticiAifaRichiesta request)
        {
            // Both settings are process-wide ServicePointManager state and affect every
            // HttpWebRequest in the process: the callback accepts a server certificate only when
            // there are no SSL policy errors, and TLS 1.0, 1.1 and 1.2 are enabled.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // The plain tax code argument is only forwarded to the MTOM method.
            if (MtomSoapMessage())
                return InviaPianoCoreMTOM(url, cfAssistitoInChiaro, request);
            else
            {
                // Generated proxy for the send service; SetClient sets its URL, proxy,
                // authentication and 30-second timeout before the call.
                trasmissionePianiTerapeuticiAifa method = new trasmissionePianiTerapeuticiAifa();
                SetClient(url,method);
                TrasmissionePianiTerapeuticiAifaRicevuta encResponse = method.CalltrasmissionePianiTerapeuticiAifa(request);
                // Hands the proxy's response headers to the AfterSend hook, which does nothing in
                // this class.
                AfterSend(method.Headers);
                return encResponse;
            }
        }

        /// <summary>
        /// Builds a multipart/related MTOM request by hand: a SOAP envelope whose documento element
        /// points to an attachment, followed by the zipped plan as raw bytes. It posts this through
        /// RestSharp with Basic and/or Bearer authorization and decodes either a MIME or a plain
        /// SOAP reply.
        /// </summary>
        public virtual TrasmissionePianiTerapeuticiAifaRicevuta InviaPianoCoreMTOM(string url, string cfAssistitoInChiaro, TrasmissionePianiTerapeuticiAifaRichiesta requestPT)
        {
            //Invia Piano MTOM da gateway
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            // Same process-wide TLS settings as InviaPianoCore, repeated because this method can
            // also be called directly.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // A new RestRequest per call, so no headers carry over between sends.
            RestRequest restRequest = new RestRequest();

            // Only region code "090" gets an explicit multipart content-type header. The boundary
            // in this header must match the delimiter lines written into the body below, which are
            // "--" followed by the same boundary text.
            if (requestPT.codRegione == "090")
                restRequest.AddHeader("content-type", "multipart/related; type=\"application/xop+xml\"; start-info=\"text/xml\"; boundary=\"----=_Part_0_19471303.1542626161634\"");

            // SOAP over HTTP: always POST with the SOAPAction header of the send operation.
            restRequest.Method = Method.Post;
            restRequest.AddHeader("SOAPAction", "http://trasmissionepianiterapeuticiaifa.wsdl.sanita.finanze.it/TrasmissionePianiTerapeuticiAifa");

            // Basic auth is base64 of UTF-8 "username:password"; for example "ab" and "cd" give
            // "ab:cd" and the header "Basic YWI6Y2Q=".
            if (!string.IsNullOrWhiteSpace(_username))
            {
                var basicAuth = "Basic " + Convert.ToBase64String(new UTF8Encoding().GetBytes(_username + ":" + _password));
                restRequest.AddHeader("Authorization", basicAuth);
            }

            //GESTIONE ACCESS TOKEN
            if (!string.IsNullOrWhiteSpace(Token))
            {
                //HEADER Valore ricevuto in AUTHORIZATION, Authorization: Bearer "+access_token;
                restRequest.AddHeader("Authorization", "Bearer " + Token);
            }

            // Client certificate only when SetCredentials returned one; the proxy comes from
            // PianiTerapeutici.Proxy, and 120000 ms is a two-minute timeout, four times the 30000
            // ms that SetClient gives the proxies.
            RestClient client = new RestClient(new RestClientOptions(url)
            {
                //PER IL TEST USARE IL CERTIFICATO BASATO SUL CodiceFiscale
                ClientCertificates = _authCert == null ? null : ((new X509CertificateCollection() { _authCert })),
                // Configurazione Proxy
                Proxy = PianiTerapeutici.Proxy,
                Timeout = TimeSpan.FromMilliseconds(120000)
            }, null, null, false);
            // Body layout: an empty line, a boundary line, the root part headers
            // (application/xop+xml, Content-ID rootpart), the SOAP envelope, then a second
            // boundary and the zip part headers with Content-ID allegato.zip. That Content-ID is
            // what the xop:Include written by CreateSoapMessage refers to through
            // "cid:allegato.zip".
            StringBuilder sbBody = new StringBuilder();
            sbBody.Append("\n");
            sbBody.Append("------=_Part_0_19471303.1542626161634\n");
            sbBody.Append("Content-Type: application/xop+xml; charset=UTF-8; type=\"text/xml\"\n");
            sbBody.Append("Content-Transfer-Encoding: 8bit\n");
            sbBody.Append("Content-ID: <rootpart@soapui.org>\n");
            sbBody.Append("\n");
            // For this request type, CreateSoapMessage replaces the documento content with the
            // xop:Include reference, so the zip bytes appear only in the attachment part.
            sbBody.Append(CreateSoapMessage(requestPT, "http://trasmissionepianiterapeuticiaifarichiesta.xsd.sanita.finanze.it"));
            sbBody.Append("\n");
            sbBody.Append("------=_Part_0_19471303.1542626161634\n");
            sbBody.Append("Content-Type: application/zip\n");
            sbBody.Append("Content-Transfer-Encoding: binary\n");
            sbBody.Append("Content-ID: <allegato.zip>\n");
            sbBody.Append("Content-Disposition: attachment; name=\"allegato.zip\"\n");
            sbBody.Append("\n");
            // The body is assembled in a file in a subfolder of the application base directory,
            // overwritten on every send; WriteAllText throws DirectoryNotFoundException if that
            // folder does not exist.
            string pathRequest = System.IO.Path.Combine(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SOGEI"), "request_melsarix.txt");
            // The text part is written first, the raw zip bytes are appended without any text
            // encoding, and the closing delimiter with its trailing "--" ends the multipart body.
            System.IO.File.WriteAllText(pathRequest, sbBody.ToString());
            AppendAllBytes(pathRequest, requestPT.documento);
            System.IO.File.AppendAllText(pathRequest, "\n------=_Part_0_19471303.1542626161634--\n");
            // Reading the file back yields the complete body as bytes, text headers and binary zip
            // together.
            byte[] fileReq = System.IO.File.ReadAllBytes(pathRequest);

            // The bytes are sent as the raw request body.
            restRequest.AddParameter("multipart/related; type=\"application/xop+xml\"; start-info=\"text/xml\"; boundary=\"----=_Part_0_19471303.1542626161634\"", fileReq, ParameterType.RequestBody, true);

            // Same file read as text only so the finally block in InviaPiano can log it; the zip
            // section is not meaningful as text.
            mtomRequest = System.IO.File.ReadAllText(pathRequest);

            // Synchronous call; transport failures come back in the response object rather than as
            // exceptions.
            var response = client.Execute(restRequest);

            // Throws only when the body is empty and there is an error message or status
            // description. The text "{error}\r\n{status} - {description}" keeps the transport
            // error, so an error saying "timed out" still reaches InviaPiano's timeout mapping.
            mtomResponse = response?.Content;
            if (string.IsNullOrEmpty(response?.Content) && (!string.IsNullOrEmpty(response?.ErrorMessage) || !string.IsNullOrEmpty(response?.StatusDescription)))
            {
                mtomResponse = string.Format("{0}\r\n{1} - {2}", response?.ErrorMessage, response?.StatusCode, response?.StatusDescription);
                throw new WebException(mtomResponse);
            }

            //Verifica 
            try
            {
                // Any exception from the hook or from ToDictionary, which throws on duplicate
                // header names, is ignored so that the receipt is still decoded.
                AfterSend(response.Headers.ToDictionary(k => k.Name, k => k.Value.ToString()));
            }
            catch (Exception ex) { }

            TrasmissionePianiTerapeuticiAifaRicevuta encResponse;


            // A reply that starts with "--" is a MIME multipart message and is decoded from the
            // raw bytes; anything else is treated as a plain SOAP envelope whose body is
            // deserialized directly.
            if (response.Content.TrimStart().StartsWith("--"))
            {
                //RispostaMTOM

                encResponse = DecodeTrasmissioneMTOM(response.RawBytes);
            }
            else
            {
                // Tools.GetSoapBody supplies the receipt XML that Deserialize expects, in the
                // receipt's namespace.
                string xmlResponse = Tools.GetSoapBody(response.Content);
                encResponse = Deserialize<TrasmissionePianiTerapeuticiAifaRicevuta>(xmlResponse, "http://trasmissionepianiterapeuticiaifaricevuta.xsd.sanita.finanze.it");
            }

            return encResponse;
        }

        /// <summary>
        /// Visualizza Piano Terapeutico con MTOM da Gateway
        /// </summary>
        /// <param name="requestPT"></param>
        /// <param name="cfAssistitoInChiaro"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public virtual VisualizzazionePianoTerapeuticoAifaRicevuta VisualizzaPTCoreMTOM(VisualizzazionePianoTerapeuticoAifaRichiesta requestPT, string cfAssistitoInChiaro, string url)
        {
            //Visualizza Piano MTOM da gateway
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            // Same process-wide TLS settings as the other transport methods.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            // Like the send path, but the request carries no attachment: the body is just the SOAP
            // envelope text.
            RestSharp.RestRequest restRequest = new RestSharp.RestRequest();

            // POST with the SOAPAction of the view operation; the authorization headers follow the
            // same rules as the send path.
            restRequest.Method = Method.Post;
            restRequest.AddHeader("SOAPAction", "http://visualizzazionepianoterapeuticoaifa.wsdl.sanita.finanze.it/VisualizzazionePianoTerapeuticoAifa");

            if (!string.IsNullOrWhiteSpace(_username))
            {
                var basicAuth = "Basic " + Convert.ToBase64String(new UTF8Encoding().GetBytes(_username + ":" + _password));
                restRequest.AddHeader("Authorization", basicAuth);
            }

            //GESTIONE ACCESS TOKEN
            if (!string.IsNullOrWhiteSpace(Token))
            {
                //HEADER Valore ricevuto in AUTHORIZATION, Authorization: Bearer "+access_token;
                restRequest.AddHeader("Authorization", "Bearer " + Token);
            }

            // Same certificate, proxy and two-minute timeout as InviaPianoCoreMTOM.
            RestClient client = new RestClient(new RestClientOptions(url)
            {
                //PER IL TEST USARE IL CERTIFICATO BASATO SUL CodiceFiscale
                ClientCertificates = _authCert == null ? null : ((new X509CertificateCollection() { _authCert })),
                // Configurazione Proxy
                Proxy = PianiTerapeutici.Proxy,
                Timeout = TimeSpan.FromMilliseconds(120000)
            }, null, null, false);

            // The xop:Include replacement in CreateSoapMessage only runs for the send request, so
            // this envelope is plain serialized XML.
            string body = CreateSoapMessage(requestPT, "http://visualizzazionepianoterapeuticoaifarichiesta.xsd.sanita.finanze.it");

            // Body content type is "text/plain" except for region "090", which gets "text/xml".
            var bodyContentType = "text/plain";

            if (requestPT.codRegione == "090")
                bodyContentType = "text/xml";

            restRequest.AddParameter(bodyContentType, body, ParameterType.RequestBody, true);
            var response = client.Execute(restRequest);
            // The raw reply is kept for the finally block of VisualizzaPT.
            mtomResponse = response?.Content;

            // Unlike the send path, any non-empty ErrorMessage throws even when a body arrived,
            // and the logged response becomes the error text.
            if (!string.IsNullOrEmpty(response.ErrorMessage))
            {
                mtomResponse = response?.ErrorMessage;
                throw new WebException(response.ErrorMessage);
            }

            VisualizzazionePianoTerapeuticoAifaRicevuta encResponse;

            // "--" at the start means a MIME reply; only in this branch is AfterSend called,
            // whereas the send path calls it for every reply.
            if (response.Content.TrimStart().StartsWith("--"))
            {
                //Messaggio MIME

                //Verifica 
                try
                {
                    AfterSend(response.Headers.ToDictionary(k => k.Name, k => k.Value.ToString()));
                }
                catch (Exception ex) { }

                // The document arrives as a separate MIME part and is attached by
                // DecodeVisualizzaMTOM.
                encResponse = DecodeVisualizzaMTOM(response.RawBytes);

            }
            else
            {
                // Plain SOAP reply: the body is deserialized, and documento holds whatever the XML
                // carries.
                string xmlResponse = Tools.GetSoapBody(response.Content);

                encResponse = Deserialize<VisualizzazionePianoTerapeuticoAifaRicevuta>(xmlResponse, "http://visualizzazionepianoterapeuticoaifaricevuta.xsd.sanita.finanze.it");
            }

            return encResponse;
        }

        /// <summary>
        /// Splits a MIME reply with HttpMultipartParser: the first parsed part holds the SOAP
        /// receipt, and a second part, when present, holds the document bytes.
        /// </summary>
        private VisualizzazionePianoTerapeuticoAifaRicevuta DecodeVisualizzaMTOM(byte[] mimeBinary)
        {
            // The parser reads from a stream, so the raw reply bytes are wrapped in one.
            Stream mimeBinaryStream = new MemoryStream(mimeBinary);

            HttpMultipartParser.MultipartFormDataParser parser = HttpMultipartParser.MultipartFormDataParser.Parse(mimeBinaryStream);

            // The first part is decoded as UTF-8 and its SOAP body extracted as the receipt XML.
            byte[] b = streamToByteArray(parser.Files[0].Data);
            var  input = Encoding.UTF8.GetString(b);
            string encBase64 = Tools.GetSoapBody(input);

            //inizio fix per eccezione "Non è stato istanziato alcun oggetto riferimento"
            try
            {
                // Setting InnerText to empty removes whatever the documento element contains, so
                // the serializer sees an empty value; the real bytes are taken from the second
                // MIME part below.
                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(encBase64);

                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xDoc.NameTable);
                // Both prefixes map to the same namespace; only ns3 is used in the XPath.
                nsmgr.AddNamespace("ns3", "http://visualizzazionepianoterapeuticoaifaricevuta.xsd.sanita.finanze.it");
                nsmgr.AddNamespace("ns", "http://visualizzazionepianoterapeuticoaifaricevuta.xsd.sanita.finanze.it");

                // If the node is missing, SelectSingleNode returns null and this line throws; the
                // empty catch then keeps encBase64 as the unmodified body text, as it does for an
                // XmlException from LoadXml.
                xDoc.SelectSingleNode("//ns3:VisualizzazionePianoTerapeuticoAifaRicevuta/ns3:documento", nsmgr).InnerText = "";

                encBase64 = xDoc.InnerXml;
            }
            catch (Exception ex)
            { }

            // Deserialization expects the receipt root in this namespace; a mismatch makes
            // XmlSerializer throw InvalidOperationException, which reaches the caller's message
            // mapping.
            var encResponse = Deserialize<VisualizzazionePianoTerapeuticoAifaRicevuta>(encBase64, "http://visualizzazionepianoterapeuticoaifaricevuta.xsd.sanita.finanze.it");

            // With only one part, documento keeps the deserialized value, which is empty when the
            // blanking above succeeded.
            if (parser.Files.Count > 1)
            {
                //Documento in formato PDF
                encResponse.documento = streamToByteArray(parser.Files[1].Data);
            }

            return encResponse;
        }

        /// <summary>
        /// Same decoding as DecodeVisualizzaMTOM for the send receipt, where the second MIME part
        /// fills the pdf field instead of documento.
        /// </summary>
        private TrasmissionePianiTerapeuticiAifaRicevuta DecodeTrasmissioneMTOM(byte[] mimeBinary)
        {
            // The raw reply bytes are wrapped in a stream for the parser.
            Stream mimeBinaryStream = new MemoryStream(mimeBinary);

            HttpMultipartParser.MultipartFormDataParser parser = HttpMultipartParser.MultipartFormDataParser.Parse(mimeBinaryStream);

            // The first part is decoded as UTF-8 and its SOAP body extracted.
            byte[] b = streamToByteArray(parser.Files[0].Data);
            var input = Encoding.UTF8.GetString(b);
            string encBase64 = Tools.GetSoapBody(input);

            //inizio fix per eccezione "Non è stato istanziato alcun oggetto riferimento"
            try
            {
                // The pdf element is emptied so the serializer ignores its inline content; the PDF
                // bytes come from the second part.
                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(encBase64);

                XmlNamespaceManager nsmgr = new XmlNamespaceManager(xDoc.NameTable);
                nsmgr.AddNamespace("ns3", "http://trasmissionepianiterapeuticiaifaricevuta.xsd.sanita.finanze.it");
                nsmgr.AddNamespace("ns", "http://trasmissionepianiterapeuticiaifaricevuta.xsd.sanita.finanze.it");

                // A missing pdf node makes this line throw, and the catch below keeps the
                // unmodified XML.
                xDoc.SelectSingleNode("//ns3:TrasmissionePianiTerapeuticiAifaRicevuta/ns3:pdf", nsmgr).InnerText = "";

                encBase64 = xDoc.InnerXml;
            }
            catch (Exception ex)
            { }

            // Receipt root expected in the send-receipt namespace.
            var encResponse = Deserialize<TrasmissionePianiTerapeuticiAifaRicevuta>(encBase64, "http://trasmissionepianiterapeuticiaifaricevuta.xsd.sanita.finanze.it");

            // Without a second part, pdf stays as deserialized.
            if (parser.Files.Count > 1)
            {
                //Documento in formato PDF
                encResponse.pdf = streamToByteArray(parser.Files[1].Data);
            }

            return encResponse;
        }

        /// <summary>
        /// Copies from the stream's current position to its end into a new array.
        /// </summary>
        private static byte[] streamToByteArray(Stream input)
        {
            MemoryStream ms = new MemoryStream();

            input.CopyTo(ms);

            return ms.ToArray();
        }

        /// <summary>
        /// Deserializza un oggetto serializzato in xml
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="xElement"></param>
        /// <returns></returns>
        private static T Deserialize<T>(string xElement, string nameSpace)
        {
            // The namespace passed in becomes the serializer's default namespace, so the root
            // element must be in it for deserialization to succeed.
            using (var reader = new StringReader(xElement))
            {
                var xs = new XmlSerializer(typeof(T), nameSpace);

                return (T)xs.Deserialize(reader);
            }
        }


        /// <summary>
        /// Walks from the given node up through its ancestors and returns the first prefix whose
        /// in-scope namespace URI equals namespaceUrl, or "" when none matches. The loop stops at
        /// the node without a parent, so the document node itself is never examined, and a match on
        /// a default namespace also returns "", the same as no match.
        /// </summary>
        private static string getNamespacePrefix(XmlNode xDoc, string namespaceUrl)
        {

            while (xDoc.ParentNode != null)
            {
                // Get the namespaces in scope.
                System.Xml.XPath.XPathNavigator navigator = xDoc.CreateNavigator();


                // Local scope only, so each level reports just the declarations made on that node.
                IDictionary<string, string> namespaces = navigator.GetNamespacesInScope(XmlNamespaceScope.Local);

                // Output the namespaces used...
                foreach (KeyValuePair<string, string> kvp in namespaces)
                {

                    if (kvp.Value == namespaceUrl)
                        return kvp.Key;

                }

                xDoc = xDoc.ParentNode;
            }

            return "";

        }





        /// <summary>
        /// FileMode.Append creates the file if missing and writes after any existing content; this
        /// is how InviaPianoCoreMTOM adds the binary zip after the text headers.
        /// </summary>
        private static void AppendAllBytes(string path, byte[] bytes)
        {
            using (var stream = new FileStream(path, FileMode.Append))
            {
                stream.Write(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// Crea il soap envelopment
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="prescritto"></param>
        /// <returns></returns>
        public string CreateSoapMessage<T>(T prescritto, string defaultNamespace)
        {
            // Serializes the request with defaultNamespace as its unprefixed namespace and no XML
            // declaration, wraps it in a SOAP 1.1 Envelope and Body that declare the prefix "elen"
            // for the same namespace, then rewrites the root tag to use that prefix.
            StringBuilder bodyString = new StringBuilder();
            bodyString.Append("<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">");
            bodyString.Append("<soap:Body xmlns:elen=\"" + defaultNamespace + "\">");
            var xmlString = string.Empty;

            XmlSerializerNamespaces ns = new XmlSerializerNamespaces();

            var settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;

            using (var sww = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(sww, settings))
                {
                    XmlSerializer xsSubmit = new XmlSerializer(typeof(T));
                    // The empty prefix is bound to the target namespace, so the serializer emits
                    // it as the default xmlns instead of inventing its own prefix.
                    ns.Add(string.Empty, defaultNamespace);
                    // The serialized text is read from the StringWriter after Serialize returns.
                    xsSubmit.Serialize(writer, prescritto, ns);
                    xmlString = sww.ToString();
                }
            }

            //Begin Man.En. to set Node CID
            if (xmlString.Contains("TrasmissionePianiTerapeuticiAifaRichiesta"))
            {
                // Only the send request carries an attachment. Its documento content becomes the
                // placeholder "#cid#", and after InnerXml that placeholder is replaced as text
                // with the xop:Include element, because assigning markup through InnerText would
                // escape the angle brackets.
                XmlDocument xml_Doc = new XmlDocument();

                xml_Doc.LoadXml(xmlString);

                XmlNamespaceManager ns2 = new XmlNamespaceManager(xml_Doc.NameTable);
                ns2.AddNamespace("ns", defaultNamespace);

                xml_Doc.SelectSingleNode("//TrasmissionePianiTerapeuticiAifaRichiesta/ns:documento", ns2).InnerText = "#cid#";

                xmlString = xml_Doc.InnerXml;

                // The Include points at "cid:allegato.zip", which must match the attachment part's
                // Content-ID written by InviaPianoCoreMTOM.
                xmlString = xmlString.Replace("#cid#", @"<inc:Include href=""cid:allegato.zip"" xmlns:inc=""http://www.w3.org/2004/08/xop/include""/>");
            }
            //End Man.En. to set Node CID

            string root=xmlString.Substring(0, xmlString.IndexOf(">"));
            // root is the text before the first ">", such as "<Foo" for "<Foo>"; replacing it
            // gives "<elen:Foo". Replace changes every occurrence of that text, not only the root
            // tag.
            xmlString = xmlString.Replace(root, "<elen:" + root.Substring(1));

            // Rewrites the closing tag the same way: "/Foo" becomes "/elen:Foo", turning "</Foo>"
            // into "</elen:Foo>".
            xmlString = xmlString.Replace("/" + root.Substring(1), "/elen:" + root.Substring(1));

            bodyString.Append(xmlString);
            bodyString.Append("</soap:Body>");
            bodyString.Append("</soap:Envelope>");

            var result = bodyString.ToString();

            return result;
        }

        /// <summary>
        /// dynamic so one method can set up any of the generated proxy types; each member is
        /// resolved at run time, and a proxy lacking one throws RuntimeBinderException at that
        /// line.
        /// </summary>
        public virtual void SetClient(string url, dynamic client)
        {
            // Proxy and URL are set on every call, before authentication is chosen.
            client.Proxy = PianiTerapeutici.Proxy;
            client.Url = url;

            // Inserimento certificato in caso di CNS
            if (_authCert != null)
            {
                // A certificate (CNS mode) takes priority; in that case no username, password or
                // NetworkCredential is set on the client.
                client.ClientCertificates.Add(_authCert);
            }
            else
            {
                // Without a certificate, the same username and password go both into a
                // NetworkCredential and into the proxy's own Username/Password members.
                NetworkCredential credentialCache = new NetworkCredential(_username,
                                                                          _password);
                client.Credentials = credentialCache;
                client.Username = _username;
                client.Password = _password;
            }

            // 30000 ms, a 30-second call timeout for the proxy path.
            client.Timeout = 30000;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="utente"></param>
        /// <param name="paziente"></param>
        /// <param name="tipoPiano"></param>
        /// <param name="xmlData"></param>
        /// <param name="protocollo"></param>
        /// <returns></returns>
        private TrasmissionePianiTerapeuticiAifaRichiesta SetRequestInvioPT(IUser utente, IPaziente paziente, string tipoPiano, string tipoScheda, string xmlData,
string protocollo, string xmlDatiAggiuntivi)
        {
            // contratto becomes the request's argomento and selects how the plan data is prepared
            // below.
            string contratto = string.Empty;
            // Attachment name is the patient tax code, "_" and the local time to the second (for
            // example "<CF>_yyyyMMddHHmmss"); two sends for the same patient within one second
            // produce the same name and the same temporary file paths.
            string nomefile = paziente.CodiceFiscale + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");

            //Man.En per non sbagliare mai...
            if (tipoPiano.Equals("97") || tipoPiano.Equals("FANV"))
            {
                // "97" and "FANV" both go through the Nota 97 preparation and are always sent as
                // argomento "FANV".
                xmlData = ManageFileNota97(xmlData, utente, paziente, tipoScheda);

                contratto = "FANV";
            }
            else
            {
                // Any other plan type is prepared by PianiTerapeutici with the service certificate
                // and sent with its type unchanged.
                xmlData = PianiTerapeutici.ManageFilePianoGenerico(xmlData, utente, paziente, tipoScheda, xmlDatiAggiuntivi, GetCertificate());

                contratto = tipoPiano;
            }

            TrasmissionePianiTerapeuticiAifaRichiesta request = new TrasmissionePianiTerapeuticiAifaRichiesta();
            // The same timestamped name is used for the zip content in generateZipAttach.
            request.nomeFileAllegato = nomefile;

            request.argomento = contratto;

            // Fetched again here for the pin; a null certificate means the pin is sent
            // unencrypted.
            X509Certificate2 cert = GetCertificate();

            // Plain pin by default. With a certificate it is encrypted with the RSA public key and
            // base64-encoded with line breaks removed; the cast requires the key to be an
            // RSACryptoServiceProvider.
            request.pinCode = _pinUtente;
            if (cert != null)
            {
                RSACryptoServiceProvider csp = (RSACryptoServiceProvider)cert.PublicKey.Key; //encryption key: public key
                request.pinCode = MilleUtils.EncryptBase64(csp, _pinUtente).Replace(Environment.NewLine, string.Empty);
            }

            // The prepared XML is zipped and sent as bytes; the MTOM path later moves these bytes
            // into the attachment part.
            request.documento = generateZipAttach(xmlData, nomefile);

            // Doctor, region and ASL codes come from the user; the structure code is always empty.
            request.cfMedico = utente.CodiceFiscale;
            request.codRegione = utente.CodiceRegione;
            request.codASLAo = utente.CodiceAsl;
            request.codStruttura = string.Empty;
            request.codSpecializzazione = PianiTerapeutici.GetSpecializzazione(utente);
            // No protocol means a new plan ("1"), any protocol a change to an existing one ("2");
            // for example protocollo "" gives "1" and numProtocollo "".
            request.tipoOperazione = string.IsNullOrEmpty(protocollo) ? "1" : "2";
            request.numProtocollo = protocollo;

            return request;
        }

        /// <summary>
        /// Writes the XML to a temporary file, zips it with Utility.Zip, reads the zip bytes and
        /// deletes both files; if zipping or reading throws, the temporary files stay on disk.
        /// </summary>
        private byte[] generateZipAttach(string sData, string nomeFile)
        {
            // Both temporary files live in the same subfolder of the application base directory
            // used by the MTOM request file.
            string SOGEIPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SOGEI");

            string xmlPath = System.IO.Path.Combine(SOGEIPath, nomeFile + ".xml");
            string zipPath = System.IO.Path.Combine(SOGEIPath, nomeFile + ".zip");

            // WriteAllText encodes the text as UTF-8.
            System.IO.File.WriteAllText(xmlPath, sData);

            Utility.Zip.ZipFile(xmlPath, zipPath, false);

            //To create an instance of a Stream object for a given file path, use the FileStream constructor.
            FileStream fs = new FileStream(zipPath, FileMode.Open, FileAccess.Read);
            // Closing the BinaryReader also closes the underlying FileStream, which must happen
            // before the file can be deleted.
            BinaryReader br = new BinaryReader(fs);
            // The length is cast to int, so the zip must stay below 2 GB for ReadBytes to get the
            // full file.
            long numBytes = new FileInfo(zipPath).Length;
            byte[] data = br.ReadBytes((int)numBytes);
            br.Close();

            // Both temporary files are removed; only the returned bytes remain.
            System.IO.File.Delete(xmlPath);
            System.IO.File.Delete(zipPath);

            return data;
        }

        #region Pr.1026 FANV - Nota 97

        /// <summary>
        /// Gestione di eventuali operazioni sul documento da inviare
        /// </summary>
        /// <param name="sData"></param>
        /// <param name="utente"></param>
        /// <param name="paziente"></param>
        /// <param name="tipoScheda"></param>
        /// <returns></returns>
        private string ManageFileNota97(string sData, IUser utente, IPaziente paziente, string tipoScheda)
        {
            // "V" selects the assessment form; any other value, including "", selects the
            // follow-up form, and a null tipoScheda throws at Equals.
            string schedaFANV_Nota97 = tipoScheda.Equals("V") ? "schedaValutazioneNota97" : "schedaFollowUpNota97";


            //Aggiunta operazione ENCRYPT sul campo codice fiscale
            XmlDocument xdXml = new XmlDocument();
            // Invalid XML throws XmlException before the patient's tax code is checked.
            xdXml.LoadXml(sData);

            // A patient without a tax code stops the send here.
            if (string.IsNullOrEmpty(paziente.CodiceFiscale))
                throw new Exception("Codice Fiscale del paziente non presente in anagrafica");

            X509Certificate2 cert = GetCertificate();

            // Looks for cfAssistito under the selected form; if the element is absent, nothing is
            // written and no error is raised.
            XmlNode xnCf = xdXml.SelectSingleNode(@"//PianoTerapeuticoNota97/" + schedaFANV_Nota97 + @"/cfAssistito");
            // With a certificate, the tax code is RSA-encrypted with the public key and
            // base64-encoded with line breaks removed; without one, the plain code is written.
            if (cert != null)
            {
                RSACryptoServiceProvider csp = (RSACryptoServiceProvider)cert.PublicKey.Key; //encryption key: public key

                if (xnCf != null) xnCf.InnerText = MilleUtils.EncryptBase64(csp, paziente.CodiceFiscale).Replace(Environment.NewLine, string.Empty);
            }
            else
            {
                if (xnCf != null) xnCf.InnerText = paziente.CodiceFiscale;
            }


            // Joins street, postcode, town and province with "|", adding a separator only after
            // non-empty parts. For example street "A", empty postcode, town "B" and province "C"
            // give "A|B|C"; with an empty province the result is "A|B|", and with no residence at
            // all it is "".
            string resInfo = paziente.Residenza?.Via + (string.IsNullOrEmpty(paziente.Residenza?.Via) ? "" : "|") +
                                  paziente.Residenza?.Cap + (string.IsNullOrEmpty(paziente.Residenza?.Cap) ? "" : "|") +
                                  paziente.Residenza?.Comune?.Nome + (string.IsNullOrEmpty(paziente.Residenza?.Comune?.Nome) ? "" : "|") +
                                  paziente.Residenza?.Provincia;

            // The same variable is reused for the residence node, which is also skipped when
            // absent.
            xnCf = xdXml.SelectSingleNode(@"//PianoTerapeuticoNota97/" + schedaFANV_Nota97 + @"/residenzaPaziente");

            if (xnCf != null) xnCf.InnerText = resInfo;

            // Re-parsing through XDocument makes ToString return indented XML without an XML
            // declaration.
            XDocument xdoc = System.Xml.Linq.XDocument.Parse(xdXml.InnerXml);


            return xdoc.ToString();
        }

        #endregion

        /// <summary>
        /// Service certificate used to encrypt pin and tax codes in every SetRequest* method; when
        /// this returns null, all of them send those values in plain text.
        /// </summary>
        public virtual X509Certificate2 GetCertificate()
        {
            return ManagerProxy.getInstance().CertManager.getResourceForNation("SOGEI\\SanitelCF.cer");
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="xdResponseMw"></param>
        /// <param name="utente"></param>
        /// <param name="paziente"></param>
        /// <param name="tipoPiano"></param>
        /// <param name="listaPiani"></param>
        /// <param name="dataDa"></param>
        /// <param name="dataA"></param>
        /// <returns></returns>
        public XmlDocument ElencoPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string tipoPiano, string listaPiani, DateTime? dataDa, DateTime? dataA, out bool lockCredenziali)
        {
            // As in InviaPiano, credential errors are raised before the try and bypass the message
            // mapping.
            SetCredentials(utente);


            // Clears captures and MTOM strings, although this operation only logs the
            // TraceExtension capture.
            TraceExtension.TraceExtension.ClearAll();
            mtomRequest = string.Empty;
            mtomResponse = string.Empty;

            // Stays false unless a credential-related branch below sets it.
            lockCredenziali = false;

            try
            {
                // Endpoint key "PT_elenco" with a fallback URL; this lookup is inside the try, so
                // its failures also go through the mapping.
                string endpointDefinitionFileUrl = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "PT_elenco", "");
                if (string.IsNullOrEmpty(endpointDefinitionFileUrl))
                    endpointDefinitionFileUrl = "https://demservice.sanita.finanze.it/ServiziPianiTerapeuticiAifaWeb/services/elencoProtocolliPianiTerapeutici";

                // SetRequestElencoPT requires dates when listaPiani is "P".
                ElencoProtocolliPianiTerapeuticiRichiesta req = SetRequestElencoPT(utente, paziente, tipoPiano, listaPiani, dataDa, dataA);

                // Always sent through the generated proxy; MtomSoapMessage is not consulted for
                // listing.
                ElencoProtocolliPianiTerapeuticiRicevuta encResponse = ElencoPTCore(req, paziente.CodiceFiscale, endpointDefinitionFileUrl);

                // The listing receipt is turned into the caller's response document.
                xdResponseMw = PianiTerapeutici.ElencoPT_Melsarix_Rules(xdResponseMw, encResponse);

                return xdResponseMw;
            }
            catch (Exception ex)
            {
                // Same ordered substring mapping as InviaPiano, with the same lock rules.
                logger.Error(ex);

                if (ex.Message != null)
                {
                    if (ex.Message.ToLower().Contains("rejected by policy"))
                    {
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_AUTHENTICATION_ERROR);
                    }

                    if (ex.Message.ToLower().Contains("password scaduta"))
                    {
                        lockCredenziali = true;
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_PASSW_EXPIRED);
                    }

                    if (ex.Message.ToLower().Contains("utente scaduto"))
                    {
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_USER_DISABLED);
                    }

                    if (ex.Message.ToLower().Contains("credenziali invalide"))
                    {
                        lockCredenziali = true;
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_CRED_NOT_VALID);
                    }

                    if (ex.Message.ToLower().Contains("utente disabilitato"))
                    {
                        lockCredenziali = true;
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_USER_DISABLED);
                    }

                    if (ex.Message.ToLower().Contains("utente non valido"))
                    {
                        lockCredenziali = true;
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_CRED_NOT_VALID);
                    }

                    if (ex.Message.ToLower().Contains("unauthorized"))
                    {
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_AUTHENTICATION_ERROR);
                    }

                    if (ex.Message.ToLower().Contains("timeout") || ex.Message.ToLower().Contains("timed out"))
                    {
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_NON_RAGG_TIMEOUT);
                    }

                    if (ex.Message.ToLower().Contains("credenziali non presenti"))
                    {
                        throw new Exception(ex.Message);
                    }

                    if (ex.Message.ToLower().Contains("element"))
                    {
                        throw new Exception(ex.Message);
                    }

                    if (ex.Message.ToLower().Contains("non gestito"))
                    {
                        throw new Exception(ex.Message);
                    }
                }

                if (ex.InnerException != null)
                {
                    throw new Exception(ex.InnerException.Message);
                }

                throw new Exception(ex.Message);
            }
            finally
            {
                // Logs only the TraceExtension capture, since ElencoPTCore has no MTOM path.
                LogMessage(TraceExtension.TraceExtension.XmlRequest?.InnerXml, TraceExtension.TraceExtension.XmlResponse?.InnerXml, MethodInfo.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Both sides are written through DebugLogManager with the project name from GetProject and
        /// an ".xml" extension; either side may be null when nothing was captured.
        /// </summary>
        public virtual void LogMessage(string request, string response, string method)
        {
            // Request first, then response.
            ManagerProxy.getInstance().DebugLogManager.LogRequest(request, GetProject(), method, ".xml", false);
            ManagerProxy.getInstance().DebugLogManager.LogResponse(response, GetProject(), method, ".xml", false);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cfAssistitoInChiaro"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public virtual ElencoProtocolliPianiTerapeuticiRicevuta ElencoPTCore(ElencoProtocolliPianiTerapeuticiRichiesta request, string cfAssistitoInChiaro, string url)
        {
            // Process-wide TLS settings, as in the other transport methods.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // Generated proxy for the listing service, configured by SetClient.
            elencoProtocolliPianiTerapeutici client = new elencoProtocolliPianiTerapeutici();

            SetClient(url, client);


            // Synchronous SOAP call; the returned headers go to the AfterSend hook.
            ElencoProtocolliPianiTerapeuticiRicevuta encResponse = client.CallelencoProtocolliPianiTerapeutici(request);
            AfterSend(client.Headers);

            return encResponse;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dictionary"></param>
        public virtual void AfterSend(Dictionary<string, string> dictionary)
        {
            //no action

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="utente"></param>
        /// <param name="paziente"></param>
        /// <param name="tipoPiano"></param>
        /// <param name="listaPiani"></param>
        /// <param name="dataDa"></param>
        /// <param name="dataA"></param>
        /// <returns></returns>
        public ElencoProtocolliPianiTerapeuticiRichiesta SetRequestElencoPT(IUser utente, IPaziente paziente, string tipoPiano, string listaPiani, DateTime? dataDa, DateTime? dataA)
        {
            // The argomento for the listing request.
            string contratto = string.Empty;

            // Only "97" is mapped to "FANV"; "FANV" itself passes through unchanged, so both end
            // up as "FANV", and for example "X" stays "X".
            contratto = tipoPiano.Equals("97") ? "FANV" : tipoPiano;

            ElencoProtocolliPianiTerapeuticiRichiesta request = new ElencoProtocolliPianiTerapeuticiRichiesta();

            // Pin and patient tax code start plain and are both replaced by RSA/base64 values when
            // a certificate exists.
            X509Certificate2 cert = GetCertificate();

            request.pinCode = _pinUtente;
            request.cfAssistito = paziente.CodiceFiscale;
            if (cert != null)
            {
                RSACryptoServiceProvider csp = (RSACryptoServiceProvider)cert.PublicKey.Key; //encryption key: public key
                request.pinCode = MilleUtils.EncryptBase64(csp, _pinUtente).Replace(Environment.NewLine, string.Empty);
                request.cfAssistito = MilleUtils.EncryptBase64(csp, paziente.CodiceFiscale).Replace(Environment.NewLine, string.Empty);
            }


            // Doctor, region and ASL from the user; the structure code is always empty.
            request.cfMedico = utente.CodiceFiscale;
            request.codRegione = utente.CodiceRegione;
            request.codASLAo = utente.CodiceAsl;
            request.codStruttura = string.Empty;
            request.codSpecializzazione = PianiTerapeutici.GetSpecializzazione(utente);

            // listaPiani is sent as given; only the value "P" triggers the date range below.
            request.argomento = contratto;
            request.listaPiani = listaPiani;


            // "P" is matched case-insensitively and then requires both dates: a null dataDa or
            // dataA throws InvalidOperationException at Value. Dates are formatted as yyyyMMdd,
            // and a null listaPiani throws at ToUpper.
            if (listaPiani.ToUpper().Equals("P"))
            {
                request.dataInizioPeriodo = dataDa.Value.ToString("yyyyMMdd");
                request.dataFinePeriodo = dataA.Value.ToString("yyyyMMdd");
            }

            return request;
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="xdResponseMw"></param>
        /// <param name="utente"></param>
        /// <param name="paziente"></param>
        /// <param name="protocollo"></param>
        /// <returns></returns>
        public XmlDocument VisualizzaPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string protocollo, out bool lockCredenziali)
        {

            // Endpoint key "PT_visualizza" with a fallback URL; here the lookup runs before the
            // credentials are loaded.
            string endpointDefinitionFileUrl = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "PT_visualizza", "");
            if (string.IsNullOrEmpty(endpointDefinitionFileUrl))
                endpointDefinitionFileUrl = "https://demservice.sanita.finanze.it/ServiziPianiTerapeuticiAifaWeb/services/visualizzazionePianoTerapeuticoAifa";

            // Captures are cleared before SetCredentials, which again runs outside the try.
            TraceExtension.TraceExtension.ClearAll();
            mtomRequest = string.Empty;
            mtomResponse = string.Empty;

            SetCredentials(utente);

            VisualizzazionePianoTerapeuticoAifaRicevuta encResponse;
            // jsonResponse receives the text of the first ".xml" file found in the returned zip,
            // and pdfDocument the bytes of the first ".pdf".
            string jsonResponse = string.Empty;
            byte[] pdfDocument = null;

            // Stays false unless a credential-related branch below sets it.
            lockCredenziali = false;

            try
            {
                VisualizzazionePianoTerapeuticoAifaRichiesta req = SetRequestVisualizzaPT(utente, paziente, protocollo);

                // VisualizzaPTCore chooses the proxy or MTOM transport.
                encResponse = VisualizzaPTCore(req, paziente.CodiceFiscale, endpointDefinitionFileUrl);

                // A non-null documento is treated as a zip. It is extracted into a new folder
                // named after the patient tax code and timestamp, and the XML and PDF are read and
                // deleted.
                if (encResponse.documento != null)
                {
                    string nomedir = paziente.CodiceFiscale + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                    string SOGEIPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SOGEI");
                    string path = System.IO.Path.Combine(SOGEIPath, nomedir);
                    System.IO.Directory.CreateDirectory(path);

                    // UnZip writes and removes its own temporary zip inside the same folder, so
                    // only extracted files remain for the scans below.
                    UnZip(encResponse.documento, path);

                    // GetFiles order is not specified, so with several XML files "first" is
                    // whichever the file system returns first.
                    string[] files = System.IO.Directory.GetFiles(path, "*.xml");
                    if (files.Length > 0)
                    {
                        jsonResponse = File.ReadAllText(files[0]);

                        System.IO.File.Delete(files[0]);
                    }

                    files = System.IO.Directory.GetFiles(path, "*.pdf");
                    if (files.Length > 0)
                    {
                        pdfDocument = System.IO.File.ReadAllBytes(files[0]);
                        System.IO.File.Delete(files[0]);
                    }

                    // Directory.Delete without recursion throws IOException if anything else was
                    // extracted, and that exception goes through the mapping below.
                    System.IO.Directory.Delete(path);
                }

                // The receipt, plan text and PDF go to the rules method; without a documento,
                // jsonResponse stays "" and pdfDocument null.
                xdResponseMw = PianiTerapeutici.VisualizzaPT_Melsarix_Rules(xdResponseMw, encResponse, jsonResponse, pdfDocument);

                return xdResponseMw;
            }
            catch (Exception ex)
            {
                // Same ordered substring mapping and lock rules as InviaPiano.
                logger.Error(ex);
                if (ex.Message != null)
                {
                    if (ex.Message.ToLower().Contains("rejected by policy"))
                    {
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_AUTHENTICATION_ERROR);
                    }

                    if (ex.Message.ToLower().Contains("password scaduta"))
                    {
                        lockCredenziali = true;
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_PASSW_EXPIRED);
                    }

                    if (ex.Message.ToLower().Contains("utente scaduto"))
                    {
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_USER_DISABLED);
                    }

                    if (ex.Message.ToLower().Contains("credenziali invalide"))
                    {
                        lockCredenziali = true;
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_CRED_NOT_VALID);
                    }

                    if (ex.Message.ToLower().Contains("utente disabilitato"))
                    {
                        lockCredenziali = true;
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_USER_DISABLED);
                    }

                    if (ex.Message.ToLower().Contains("utente non valido"))
                    {
                        lockCredenziali = true;
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_CRED_NOT_VALID);
                    }

                    if (ex.Message.ToLower().Contains("unauthorized"))
                    {
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_AUTHENTICATION_ERROR);
                    }

                    if (ex.Message.ToLower().Contains("timeout") || ex.Message.ToLower().Contains("timed out"))
                    {
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_NON_RAGG_TIMEOUT);
                    }

                    if (ex.Message.ToLower().Contains("credenziali non presenti"))
                    {
                        throw new Exception(ex.Message);
                    }

                    if (ex.Message.ToLower().Contains("element"))
                    {
                        throw new Exception(ex.Message);
                    }

                    if (ex.Message.ToLower().Contains("non gestito"))
                    {
                        throw new Exception(ex.Message);
                    }
                }

                if (ex.InnerException != null)
                {
                    throw new Exception(ex.InnerException.Message);
                }

                throw new Exception(ex.Message);
            }
            finally
            {
                // Prefers MTOM captures when set, as in InviaPiano.
                string xmlRequest = string.Empty;
                string xmlResponse = string.Empty;

                if (!string.IsNullOrEmpty(mtomRequest))
                    xmlRequest = mtomRequest;
                else
                    xmlRequest = TraceExtension.TraceExtension.XmlRequest?.InnerXml;

                if (!string.IsNullOrEmpty(mtomResponse))
                    xmlResponse = mtomResponse;
                else
                    xmlResponse = TraceExtension.TraceExtension.XmlResponse?.InnerXml;

                // Logged under this operation's method name.
                LogMessage(xmlRequest, xmlResponse, MethodInfo.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cfAssistitoInChiaro"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public virtual VisualizzazionePianoTerapeuticoAifaRicevuta VisualizzaPTCore(VisualizzazionePianoTerapeuticoAifaRichiesta request, string cfAssistitoInChiaro, string url)
        {
            // Same dispatch as InviaPianoCore: MTOM when MtomSoapMessage returns true, otherwise
            // the generated proxy configured by SetClient.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            if (MtomSoapMessage())
                return VisualizzaPTCoreMTOM(request, cfAssistitoInChiaro, url);
            else
            {
                // Generated proxy for the view service.
                visualizzazionePianoTerapeuticoAifa method = new visualizzazionePianoTerapeuticoAifa();
                SetClient(url, method);
                VisualizzazionePianoTerapeuticoAifaRicevuta encResponse = method.CallvisualizzazionePianoTerapeuticoAifa(request);
                // Response headers go to the AfterSend hook.
                AfterSend(method.Headers);
                return encResponse;
            }
        }

        /// <summary>
        /// Crea la request per la visualizzazione del piano
        /// </summary>
        /// <param name="utente"></param>
        /// <param name="paziente"></param>
        /// <param name="protocollo"></param>
        /// <returns></returns>
        private VisualizzazionePianoTerapeuticoAifaRichiesta SetRequestVisualizzaPT(IUser utente, IPaziente paziente, string protocollo)
        {
            // A view request needs only the doctor's identifiers, the protocol and the patient;
            // there is no attachment.
            VisualizzazionePianoTerapeuticoAifaRichiesta request = new VisualizzazionePianoTerapeuticoAifaRichiesta();

            request.cfMedico = utente.CodiceFiscale;
            request.codRegione = utente.CodiceRegione;
            request.codASLAo = utente.CodiceAsl;
            request.codStruttura = string.Empty;
            request.codSpecializzazione = PianiTerapeutici.GetSpecializzazione(utente);
            request.numProtocollo = protocollo;

            // Pin and tax code are encrypted exactly as in the listing request when a certificate
            // exists.
            request.pinCode = _pinUtente;
            request.cfAssistito = paziente.CodiceFiscale;

            X509Certificate2 cert = GetCertificate();
            if (cert != null)
            {
                RSACryptoServiceProvider csp = (RSACryptoServiceProvider)cert.PublicKey.Key; //encryption key: public key
                request.pinCode = MilleUtils.EncryptBase64(csp, _pinUtente).Replace(Environment.NewLine, string.Empty);
                request.cfAssistito = MilleUtils.EncryptBase64(csp, paziente.CodiceFiscale).Replace(Environment.NewLine, string.Empty);
            }

            return request;
        }

        #region Metodi comuni



        /// <summary>
        /// Writes the zip bytes into the target folder under the folder's own name plus ".zip",
        /// extracts into that folder and deletes the zip; for example folder "X_ts" gives
        /// "X_ts/X_ts.zip".
        /// </summary>
        private void UnZip(byte[] zipData, string unzipPath)
        {
            string tempZipPath = Path.Combine(unzipPath, (new DirectoryInfo(unzipPath).Name + ".zip"));
            File.WriteAllBytes(tempZipPath, zipData);

            Utility.Zip.Unzip(tempZipPath, unzipPath);

            File.Delete(tempZipPath);
        }

        #endregion // Metodi comuni

        #region Pr.1026 FANV - Nota 97

        /// <summary>
        /// Man. En. for Nota97 Interruzione
        /// </summary>
        /// <param name="xdResponseMw"></param>
        /// <param name="utente"></param>
        /// <param name="paziente"></param>
        /// <param name="protocollo"></param>
        /// <returns></returns>
        public virtual XmlDocument InterrompiPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string protocollo, out bool lockCredenziali)
        {
            // Interruption is a cancellation request carrying the option INTERRUZIONE=1.
            return AnnullaPTLogic(xdResponseMw, utente, paziente, protocollo, out lockCredenziali, true);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="xdResponseMw"></param>
        /// <param name="utente"></param>
        /// <param name="paziente"></param>
        /// <param name="protocollo"></param>
        /// <returns></returns>
        public virtual XmlDocument AnnullaPT(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string protocollo, out bool lockCredenziali)
        {
            // Plain cancellation: same request and flow, but without options.
            return AnnullaPTLogic(xdResponseMw, utente, paziente, protocollo, out lockCredenziali, false);
        }


        /// <summary>
        /// 
        /// </summary>
        /// <param name="xdResponseMw"></param>
        /// <param name="utente"></param>
        /// <param name="paziente"></param>
        /// <param name="protocollo"></param>
        /// <returns></returns>
        private XmlDocument AnnullaPTLogic(XmlDocument xdResponseMw, IUser utente, IPaziente paziente, string protocollo, out bool lockCredenziali, bool interrompiPT)
        {

            // Credentials are loaded before the try, so their errors bypass the mapping and the
            // logging.
            SetCredentials(utente);

            TraceExtension.TraceExtension.ClearAll();
            mtomRequest = string.Empty;
            mtomResponse = string.Empty;

            // Endpoint key "PT_annulla" with a fallback URL; both cancellation and interruption
            // use it.
            string endpointDefinitionFileUrl = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "PT_annulla", "");
            if (string.IsNullOrEmpty(endpointDefinitionFileUrl))
                endpointDefinitionFileUrl = "https://demservice.sanita.finanze.it/ServiziPianiTerapeuticiAifaWeb/services/annullamentoPianoTerapeuticoAifa";

            // Stays false unless a credential-related branch below sets it.
            lockCredenziali = false;

            try
            {
                // interrompiPT decides whether SetRequestAnnullaPT adds the interruption option.
                AnnullamentoPianoTerapeuticoAifaRichiesta req = SetRequestAnnullaPT(utente, paziente, protocollo, interrompiPT);

                // Always sent through the generated proxy, whatever MtomSoapMessage returns.
                AnnullamentoPianoTerapeuticoAifaRicevuta encResponse = AnnullaPTCore(endpointDefinitionFileUrl, paziente.CodiceFiscale, req);

                // The cancellation receipt becomes the caller's response document.
                xdResponseMw = PianiTerapeutici.AnnullaPT_Melsarix_Rules(xdResponseMw, encResponse);

                return xdResponseMw;
            }
            catch (Exception ex)
            {
                // Same ordered substring mapping as the other operations, except for which timeout
                // text is used.
                logger.Error(ex);

                if (ex.Message != null)
                {
                    if (ex.Message.ToLower().Contains("rejected by policy"))
                    {
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_AUTHENTICATION_ERROR);
                    }

                    if (ex.Message.ToLower().Contains("password scaduta"))
                    {
                        lockCredenziali = true;
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_PASSW_EXPIRED);
                    }

                    if (ex.Message.ToLower().Contains("utente scaduto"))
                    {
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_USER_DISABLED);
                    }

                    if (ex.Message.ToLower().Contains("credenziali invalide"))
                    {
                        lockCredenziali = true;
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_CRED_NOT_VALID);
                    }

                    if (ex.Message.ToLower().Contains("utente disabilitato"))
                    {
                        lockCredenziali = true;
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_USER_DISABLED);
                    }

                    if (ex.Message.ToLower().Contains("utente non valido"))
                    {
                        lockCredenziali = true;
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_CRED_NOT_VALID);
                    }

                    if (ex.Message.ToLower().Contains("unauthorized"))
                    {
                        throw new Exception(MelsarixErrorMessage.MSG_SERV_AUTHENTICATION_ERROR);
                    }

                    if (ex.Message.ToLower().Contains("timeout") || ex.Message.ToLower().Contains("timed out"))
                    {
                        // This uses the class's own timeout message, where the other operations
                        // use MelsarixErrorMessage's.
                        throw new Exception(MSG_SERV_NON_RAGG_TIMEOUT);
                    }

                    if (ex.Message.ToLower().Contains("credenziali non presenti"))
                    {
                        throw new Exception(ex.Message);
                    }

                    if (ex.Message.ToLower().Contains("element"))
                    {
                        throw new Exception(ex.Message);
                    }

                    if (ex.Message.ToLower().Contains("non gestito"))
                    {
                        throw new Exception(ex.Message);
                    }
                }

                if (ex.InnerException != null)
                {
                    throw new Exception(ex.InnerException.Message);
                }

                throw new Exception(ex.Message);
            }
            finally
            {
                // Logs only the TraceExtension capture; no MTOM path exists for cancellation.
                LogMessage(TraceExtension.TraceExtension.XmlRequest?.InnerXml, TraceExtension.TraceExtension.XmlResponse?.InnerXml, MethodInfo.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Project name used by LogMessage for the debug logs; virtual so a subclass can log under
        /// its own name.
        /// </summary>
        public virtual string GetProject()
        {
            return "MELSARIX";
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="url"></param>
        /// <param name="cfAssistitoInChiaro"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        public virtual AnnullamentoPianoTerapeuticoAifaRicevuta AnnullaPTCore(string url, string cfAssistitoInChiaro, AnnullamentoPianoTerapeuticoAifaRichiesta request)
        {
            // Process-wide TLS settings, as in the other transport methods.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            // Generated proxy for the cancellation service, configured by SetClient.
            annullamentoPianoTerapeuticoAifa method = new annullamentoPianoTerapeuticoAifa();

            SetClient(url, method);



            // Synchronous call; headers go to the AfterSend hook.
            AnnullamentoPianoTerapeuticoAifaRicevuta encResponse = method.CallannullamentoPianoTerapeuticoAifa(request);
            AfterSend(method.Headers);

            return encResponse;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="utente"></param>
        /// <param name="paziente"></param>
        /// <param name="protocollo"></param>
        /// <returns></returns>
        private AnnullamentoPianoTerapeuticoAifaRichiesta SetRequestAnnullaPT(IUser utente, IPaziente paziente, string protocollo, bool interrompiPT)
        {
            // Pin and patient tax code start plain and are both RSA/base64-encrypted when a
            // certificate exists.
            AnnullamentoPianoTerapeuticoAifaRichiesta request = new AnnullamentoPianoTerapeuticoAifaRichiesta();

            request.pinCode = _pinUtente;
            request.cfAssistito = paziente.CodiceFiscale;
            X509Certificate2 cert = GetCertificate();
            if (cert != null)
            {
                RSACryptoServiceProvider csp = (RSACryptoServiceProvider)cert.PublicKey.Key; //encryption key: public key
                request.pinCode = MilleUtils.EncryptBase64(csp, _pinUtente).Replace(Environment.NewLine, string.Empty);
                request.cfAssistito = MilleUtils.EncryptBase64(csp, paziente.CodiceFiscale).Replace(Environment.NewLine, string.Empty);
            }

            // Doctor, region and ASL from the user; the structure code is always empty.
            request.cfMedico = utente.CodiceFiscale;
            request.codRegione = utente.CodiceRegione;
            request.codASLAo = utente.CodiceAsl;
            request.codStruttura = string.Empty;
            request.codSpecializzazione = PianiTerapeutici.GetSpecializzazione(utente);
            request.numProtocollo = protocollo;


            //Gestione Annullamento/Interruzione
            if (interrompiPT)
            {
                // Exactly one option with chiave "INTERRUZIONE" and valore "1"; for a plain
                // cancellation OpzioniRequest is never assigned.
                request.OpzioniRequest = new AnnullaPTReference.opzioniType[1];
                request.OpzioniRequest[0] = new AnnullaPTReference.opzioniType();
                request.OpzioniRequest[0].chiave = "INTERRUZIONE";
                request.OpzioniRequest[0].valore = "1";
            }


            return request;
        }
        #endregion

        /// <summary>
        /// Empty: nothing held by this class is released here.
        /// </summary>
        public void Dispose()
        {
        }
    }
    #endregion
}
