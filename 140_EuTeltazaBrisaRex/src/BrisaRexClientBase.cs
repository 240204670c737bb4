/*
 * Builds SOAP envelopes from resource templates, posts them over HTTP to a configured endpoint and
 * returns the response body as text, and can request a security token and check an assertion's XML
 * signature. RequestSecurityToken and X1V1SoapRequest fill placeholders in a template, and both
 * then hand the envelope to SendSoapMessage. SendSoapMessage normalizes the envelope and frames it
 * as MIME multipart for SOAP 1.2 or as plain XML for SOAP 1.1. It writes the result to the
 * webRequest field, and GetHttpResult then reads the matching webResponse from it. Because that
 * request and response live in instance fields, one instance must finish a call before starting
 * another. A stored SecurityToken turns on the timestamp header in HandleSecurity and supplies the
 * assertion that SendSoapMessage inserts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;
using System.Net;
using System.Net.Security;
using System.Text.RegularExpressions;
using Eu.Teltaza.X1V1Gateway.DAL;
using System.Xml.Serialization;

namespace Eu.Teltaza.BrisaRex
{
    /// <summary>
    /// Base client that holds the endpoint settings, the optional stored token and the per-call
    /// HTTP request and response. SendSoapMessage, HandleSecurity and
    /// ExtractEnvelopeStringFromResponse are protected, so derived classes can reach them.
    /// </summary>
    public class BrisaRexClientBase : LoggableClass, IDisposable
    {
        /// <summary>
        /// UTC timestamp with milliseconds and a literal Z. The colons and dot are quoted so they
        /// print as written, not as the current culture's time separator. It fills the
        /// $CURRENTTIME$, $EXPIRYTIME$ and $CREATIONTIME$ placeholders.
        /// </summary>
        internal const string UTCDATETIMEFORMATTEMPLATE = "yyyy-MM-ddTHH':'mm':'ss'.'fffZ";
        /// <summary>
        /// Fourteen-digit compact timestamp; the token parser below uses the same pattern written
        /// out as a literal.
        /// </summary>
        internal const string SIMPLEDATEFORMATTEMPLATE = "yyyyMMddHHmmss";
        internal const string BIRTHDATEFORMATTEMPLATE = "yyyyMMdd";
        #region "Variabili di istanza private e protected"
        /// <summary>
        /// Request of the current call. SendSoapMessage creates it and writes to it, then
        /// GetHttpResult reads the response from it, so the two must run in that order on the same
        /// instance.
        /// </summary>
        HttpWebRequest webRequest;
        /// <summary>
        /// Response of the latest call. GetHttpResult assigns it and closes it in its finally
        /// block.
        /// </summary>
        HttpWebResponse webResponse;

        /// <summary>
        /// Configurazioni di contesto per il web service DALBENO
        /// </summary>
        public EndpointConfiguration WebServiceEndpoint;

        /// <summary>
        /// Configurazioni di contesto per il servizio DALBENO IGRUpdateGatewayTokenSecurity
        /// </summary>
        public EndpointConfiguration SecurityEndpoint;

        /// <summary>
        /// Versione della libreria per verifica del client
        /// </summary>
        string gatewayDLLVersion = null;

        /// <summary>
        /// SecurityToken di sicurezza recuperato in precedenza che verrà automaticamente incluso nelle chiamate SOAP al servizio. In alternativa è possibile passare un SecurityToken come input di ogni metodo del gateway
        /// </summary>
        DalbenoSecurityToken securityToken = null;

        /// <summary>
        /// Flag per attivare la validazione dei certificati ssl
        /// </summary>
        bool sslCertificateValidationFlag = true;

        #endregion

        #region "Proprietà esposte"

        /// <summary>
        /// Restituisce la versione corrente della DLL
        /// </summary>
        public string GatewayDLLVersion { get { return gatewayDLLVersion; } }

        /// <summary>
        /// SecurityToken di sicurezza recuperato in precedenza che verrà automaticamente incluso nelle chiamate SOAP al servizio. In alternativa è possibile passare un SecurityToken come input di ogni metodo del gateway.
        /// </summary>
        public DalbenoSecurityToken SecurityToken
        {
            get { return securityToken; }
            set
            {
                securityToken = value;
            }
        }

        /// <summary>
        /// utilizzare questo flag se si vuole forzare il controllo di validazione dei certificati SSL. In caso di certificati non validati, verrà generata una exception. 
        /// </summary>
        public bool SSLCertificateValidation { get { return sslCertificateValidationFlag; } set { sslCertificateValidationFlag = value; } }
        #endregion

        /// <summary>
        /// Nothing to release here: the request stream is closed in SendSoapMessage, and the reader
        /// and response are closed in GetHttpResult.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// True exactly when a token is stored. HandleSecurity uses it to decide whether the
        /// timestamp security header goes into the envelope.
        /// </summary>
        internal bool UseSecurityFlag { get { return securityToken != null; } }

    #region "Metodi Generali BrisaRex"

        //
        // Funzioni di autenticazione
        //

        #region "RequestSecurityToken"

        /// <summary>
        /// Autentica l'utente Dalbeno con le credenziali fornite e restituisce un Security Token. Richiede Username, Password e versione della SAML (SAML11,SAML20).
        /// </summary>
        /// <param name="Username">Username</param>
        /// <param name="Password">Password</param>
        /// <param name="Version">Versione SAML accettata (SAML11, SAML20)</param>
        /// <returns></returns>
        public DalbenoSecurityToken RequestSecurityToken(string Username, string Password, SAMLVersion Version)
        {
            // Passes a null claim list, so the claims placeholder in the template is left
            // untouched.
            return RequestSecurityToken(Username, Password, Version, null);
        }

        /// <summary>
        /// Autentica l'utente Dalbeno con le credenziali fornite e restituisce un Security Token. Richiede Username, Password e versione della SAML (SAML11,SAML20).
        /// </summary>
        /// 
        /// <param name="Username">Username</param>
        /// <param name="Password">Password</param>
        /// <param name="Version">Versione SAML accettata (SAML11, SAML20)</param>
        /// <param name="ClaimList">claim di sicurezza</param>
        /// <returns></returns>
        public DalbenoSecurityToken RequestSecurityToken(string Username, string Password, SAMLVersion Version, List<BrisaRexClaim> ClaimList)
        {
            // Stays null when the reply has no RequestSecurityTokenResponse element under
            // Envelope/Body, so that case returns null rather than throwing.
            DalbenoSecurityToken retToken = null;
            string strResponse = string.Empty;

            // Null or empty credentials are rejected before any template is loaded or any network
            // call is made.
            if (string.IsNullOrEmpty(Username) || string.IsNullOrEmpty(Password))
            {
                throw new BrisaRexException("Credenziali non specificate");
            }

            try
            {

                string templateFilePath;
                string soapAction;

                // Any version other than SAML20 falls to the SAML 1.1 template and action.
                if (Version == SAMLVersion.SAML20)
                {
                    templateFilePath = BrisaRexResourcesNames.SecurityRequestTokenSAML20;
                    soapAction = "RequestSecurityTokenSAML2";
                }
                else //(Version == SAMLVersion.SAML11)
                {
                    templateFilePath = BrisaRexResourcesNames.SecurityRequestTokenSAML11;
                    soapAction = "RequestSecurityTokenSAML1";
                }

                string strEnvelopeTemplate = DalbenoSoapResourceManager.Get(templateFilePath);

                //aggiorna scadenze (indipendentemente dalla config forzo 5 minuti)
                DateTime dtNow = DateTime.UtcNow;
                // Validity times are regenerated on every call: created now and expiring five
                // minutes later, in UTC. For example, a call at 10:00:00.000Z gets an expiry of
                // 10:05:00.000Z.
                strEnvelopeTemplate = Regex.Replace(strEnvelopeTemplate, "\\$CURRENTTIME\\$", dtNow.ToString(UTCDATETIMEFORMATTEMPLATE), RegexOptions.IgnoreCase);
                strEnvelopeTemplate = Regex.Replace(strEnvelopeTemplate, "\\$EXPIRYTIME\\$", dtNow.AddMinutes(5).ToString(UTCDATETIMEFORMATTEMPLATE), RegexOptions.IgnoreCase);

                //sostituzioni nel template
                strEnvelopeTemplate = RegexReplace(strEnvelopeTemplate, "\\$USERNAME\\$", System.Security.SecurityElement.Escape(Username).Replace("$", "$$"), "Username");
                // Credentials are XML-escaped so characters such as < or & cannot break the
                // envelope. Each $ is doubled because Regex.Replace reads $ in a replacement as a
                // group reference. For example, the password pa$1 is passed as pa$$1 and written
                // out as pa$1.
                strEnvelopeTemplate = RegexReplace(strEnvelopeTemplate, "\\$PASSWORD\\$", System.Security.SecurityElement.Escape(Password).Replace("$", "$$"), "Password");
                // A null or empty endpoint URL gives an empty $TOURL$ value instead of a null
                // argument to the replacement.
                string url = string.IsNullOrEmpty(WebServiceEndpoint.Url) ? string.Empty : WebServiceEndpoint.Url;
                strEnvelopeTemplate = RegexReplace(strEnvelopeTemplate, "\\$TOURL\\$", url, "EndPointUrl", true);

                #region "Claims"

                // With a list, each claim becomes an Attribute element with its WSID as the id and
                // its URI as an xs:string value. The placeholder comment is appended after them,
                // so the marker stays in the envelope. An empty list replaces the placeholder with
                // itself.
                if (ClaimList != null)
                {
                    string strClaimPlaceHolder = "<!--CLAIMHERE-->";
                    string strComposed = string.Empty;
                    string strClaims = string.Empty;
                    foreach (BrisaRexClaim claim in ClaimList)
                    {
                        // Each claim adds three lines: an Attribute element wrapping one
                        // AttributeValue.
                        strComposed = "<Attribute AttributeId=\"" + claim.WSID + "\">\r\n                    <AttributeValue xsi:type=\"xs:string\">" + claim.URI + "</AttributeValue>\r\n                </Attribute>\r\n";
                        strClaims += strComposed;
                    }

                    strClaims += strClaimPlaceHolder;

                    strEnvelopeTemplate = RegexReplace(strEnvelopeTemplate, strClaimPlaceHolder, strClaims, "Claims", true);
                }

                #endregion

                // Sent to the security endpoint rather than the web service endpoint. A token
                // already stored still fills $SAMLASSERTION$ if the template contains it.
                strResponse = SendSoapMessage(strEnvelopeTemplate, soapAction, SecurityEndpoint, securityToken, null);

                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(strResponse);
                    // The local-name() tests ignore namespace prefixes, so any prefix on Envelope,
                    // Body or the response element matches. The path is absolute and must start at
                    // the root Envelope.
                    XmlNode respTokenNode = xmlDoc.DocumentElement.SelectSingleNode("/*[local-name()='Envelope']/*[local-name()='Body']/*[local-name()='RequestSecurityTokenResponse']");
                    if (respTokenNode != null)
                    {
                        retToken = new DalbenoSecurityToken();
                        retToken.Username = Username;
                        // GetSingleNodeValue returns null when TokenType is missing, so ValueType
                        // can be null.
                        retToken.ValueType = GetSingleNodeValue(respTokenNode, "TokenType");
                        XmlNode xmlNode = respTokenNode.SelectSingleNode("*[local-name()='Lifetime']");
                        if (xmlNode != null)
                        {
                            string createdDate = GetSingleNodeValue(xmlNode, "Created");
                            if (!string.IsNullOrEmpty(createdDate))
                            {
                                // Created must be exactly yyyyMMddHHmmss; any other form, such as
                                // an ISO timestamp, makes ParseExact throw, and the catch below
                                // wraps that as a parsing error. With AssumeUniversal alone, the
                                // parsed UTC value is converted to local time with Kind Local.
                                retToken.Created = DateTime.ParseExact(createdDate, "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal);
                            }
                        }
                        xmlNode = respTokenNode.SelectSingleNode("*[local-name()='RequestedSecurityToken']");
                        if (xmlNode != null)
                        {
                            // Keeps the inner markup of RequestedSecurityToken, that is, the token
                            // element or elements without the wrapper.
                            retToken.Assertion = xmlNode.InnerXml;
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    // Any failure while loading or reading the reply, including malformed XML, is
                    // logged and wrapped with the inner exception attached.
                    throw new BrisaRexException("Errore in parsing risposta di autenticazione. ", ex);
                }
            }
            catch (BrisaRexException exRef)
            {
                // A BrisaRexException from the steps above is rethrown as is; only other
                // exceptions are logged and wrapped below.
                throw exRef;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw new BrisaRexException("Errore ",ex);
            }
            return retToken;
        }

        #endregion

        
    #endregion

        #region "Funzioni non pubbliche"

        /// <summary>
        /// Effettua la chiamata generica SOAP verso gateway
        /// <param name="XMLMessage">Xml serializzato XML</param>
        /// <param name="Action">nome dell'azione da effettuare</param>
        /// </summary>
        public string X1V1SoapRequest(string XMLMessage, string Action)
        {
            // The resource name is the base template name followed by the endpoint's SoapVersion
            // enum name, so each SOAP version needs its own template resource.
            string templateName = BrisaRexResourcesNames.X1V1RequestTemplate + WebServiceEndpoint.Version.ToString();
            // HandleSecurity runs first so the security placeholder is resolved before the
            // caller's XML is inserted.
            string template = HandleSecurity(DalbenoSoapResourceManager.Get(templateName));
            // Plain string Replace, not regex, so neither the XML body nor the action needs $
            // escaping. Because the body goes in first, an action placeholder appearing inside the
            // body text is replaced too.
            template = template.Replace(BrisaRexResourcesNames.X1V1InputXMLPlaceHolder, XMLMessage);
            template = template.Replace(BrisaRexResourcesNames.X1V1InputActionPlaceHolder, Action);
            // Uses the stored token, whose assertion fills $SAMLASSERTION$ if present.
            return SendSoapMessage(template, Action, WebServiceEndpoint, securityToken, null);
        }

        /// <summary>
        /// Sends one envelope and returns the response text. In order, it creates the request and
        /// sets the content type for the version, normalizes the envelope and inserts the
        /// assertion. It then renumbers boundaries and sets the address, frames SOAP 1.2 parts,
        /// computes ContentLength, writes the bytes and reads the reply through GetHttpResult.
        /// Attachments are framed only in the SOAP 1.2 branch. Any non-BrisaRexException is logged
        /// and wrapped.
        /// </summary>
        protected string SendSoapMessage(string message, string action, EndpointConfiguration endpoint, DalbenoSecurityToken SecToken, List<byte[]> soapAttachmentList)
        {
            string strEnvelope;
            string strResponse = string.Empty;
            List<string> listPartAttachments = null;
            try
            {
                // boundary1 separates the MIME parts. boundary2 is the Content-ID of the root
                // part, which the start parameter of the content type points at.
                string boundary1 = "uuid:" + Guid.NewGuid().ToString();
                string boundary2 = "uuid_" + Guid.NewGuid().ToString();
                webRequest = (HttpWebRequest)WebRequest.CreateDefault(new Uri(endpoint.Url));
                // The same millisecond value limits both getting a response and each stream read
                // or write.
                webRequest.Timeout = endpoint.SendTimeout;
                webRequest.ReadWriteTimeout = endpoint.SendTimeout;

                // SOAP 1.2 is always sent as multipart/related XOP, even without attachments; SOAP
                // 1.1 is sent as plain UTF-8 text/xml.
                if (endpoint.Version == SoapVersion.SOAP12)
                {
                    webRequest.ContentType = "multipart/related; type=\"application/xop+xml\"; start=\"<" + boundary2 + ">\"; start-info=\"text/xml\"; boundary=\"" + boundary1 + "\"";
                }
                else
                {
                    webRequest.ContentType = "text/xml;charset=\"utf-8\"";
                }
                webRequest.Method = "POST";
                // The SOAPAction header is added only for SOAP 1.1 with a non-empty action; SOAP
                // 1.2 requests get no action header here.
                if ((endpoint.Version == SoapVersion.SOAP11) && (!string.IsNullOrEmpty(action)))
                {
                    SetHttpWebHeader("SOAPAction", "\"http://www.x1v1gateway.example/x1v1/" + action + "\"");
                }

                // Rewrites env-prefixed envelopes to the soap prefix before any other
                // substitution, so the later regexes see one form.
                strEnvelope = LoadCleanEvelope(message);

                // The assertion text goes in as is; without a token the placeholder is removed.
                strEnvelope = Regex.Replace(strEnvelope, "\\$SAMLASSERTION\\$", SecToken != null ? SecToken.samlAssertion : string.Empty, RegexOptions.IgnoreCase);

                //sostituisce la gestione degli attachments con una nuova sequenza
                string newBoundary1Part = "--uuid_" + Guid.NewGuid().ToString();
                // Every --uuid_ marker followed by hex digits or dashes becomes the same fresh
                // value, so all such markers in one message agree and differ from the previous
                // message.
                strEnvelope = Regex.Replace(strEnvelope, "--uuid_[a-f0-9\\-]*", newBoundary1Part, RegexOptions.IgnoreCase);


                //sostituisce il WCF endPointUrl prelevato da server and http
                strEnvelope = RegexReplace(strEnvelope, "<wsa:Address>.*?</wsa:Address>", "<wsa:Address>" + endpoint.Url.Replace("$", "$$") + "</wsa:Address>", "EndPointUrl", true);


                // Leftover --uuid: markers from the template are deleted. This happens before the
                // framing below adds boundary1, which uses that same form, so the real boundaries
                // are not removed.
                strEnvelope = Regex.Replace(strEnvelope, "--uuid:[a-f0-9\\-]*", string.Empty, RegexOptions.IgnoreCase);


                // Stays empty for SOAP 1.1, so nothing is appended after the envelope.
                string strEndEnvelope = string.Empty;
                if (endpoint.Version == SoapVersion.SOAP12)
                {
                    // Prepends the root part headers; its Content-ID is boundary2, which matches
                    // the start parameter set on the request.
                    strEnvelope = "--" + boundary1 + "\r\nContent-Type: application/xop+xml; charset=utf-8; type=\"text/xml\"\r\nContent-Transfer-Encoding: binary\r\nContent-ID: <" + boundary2 + ">\r\n\r\n" + strEnvelope;

                    if (soapAttachmentList != null)
                    {
                        int attachmentIndex = 1;
                        listPartAttachments = new List<string>();
                        foreach (byte[] attachment in soapAttachmentList)
                        {
                            string contentId = Guid.NewGuid().ToString();
                            // Placeholders $ATTACHMENT1$, $ATTACHMENT2$ and so on are matched to
                            // list order and replaced by cid: references. For example, the second
                            // byte array replaces $ATTACHMENT2$ and gets its own GUID Content-ID.
                            // If a placeholder is missing, the part is still sent but nothing
                            // refers to it.
                            strEnvelope = strEnvelope.Replace(string.Format("$ATTACHMENT{0}$", attachmentIndex), "cid:" + contentId);
                            // Each header starts with CRLF to end the previous content and ends
                            // with a blank line. The attachment bytes are written separately after
                            // it.
                            string partHeader = "\r\n--" + boundary1 + "\r\nContent-Type: application/octet-stream\r\nContent-Transfer-Encoding: binary\r\n";
                            partHeader = partHeader + "Content-ID: <" + contentId + ">\r\n\r\n";
                            listPartAttachments.Add(partHeader);
                            attachmentIndex++;
                        }
                    }

                    // The closing delimiter is boundary1 followed by two dashes.
                    strEndEnvelope = "\r\n--" + boundary1 + "--\r\n";
                }

                try
                {
                    // With validation switched off, the process-wide
                    // ServicePointManager.SecurityProtocol is set to TLS 1.0 through 1.2. This
                    // affects every later connection in the process, not just this request.
                    if (!SSLCertificateValidation)
                    {
                        System.Net.ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                    }

                    // postData is built only for the trace log; the bytes actually sent are
                    // assembled separately below.
                    string postData = strEnvelope;
                    if (listPartAttachments != null)
                    {
                        foreach (string partHeader in listPartAttachments)
                        {
                            postData += partHeader;
                        }
                    }
                    postData += strEndEnvelope;
                    // The content of Password elements, with or without a prefix, is masked in the
                    // log. For example, <wsse:Password Type="x">secret</wsse:Password> is logged
                    // as <wsse:Password Type="x">***</wsse:Password>. Binary attachment bytes
                    // never appear in this string.
                    LogMessage("Posting Data to web service - Body" + Regex.Replace(postData, "(<(\\w+:)?Password\\b[^>]*>).*?(</(\\w+:)?Password>)", "$1***$3", RegexOptions.IgnoreCase | RegexOptions.Singleline), LoggingLevel.Trace);

                    // ContentLength must equal exactly the bytes written: the envelope, each part
                    // header, each attachment and the closing delimiter. For example, 1000 + 120 +
                    // 5000 + 48 gives 6168.
                    int byteSize = 0;

                    //Convert the strEnvelope into an UTF8Encoded byte array - also known as a buffer
                    var bufferToSend = Encoding.UTF8.GetBytes(strEnvelope);
                    byteSize += bufferToSend.Length;

                    //prepara gli attachments e aggiunge il boundary del secondo livello (il primo è sempre l'ultimo)
                    byte[] finalbufferToSend = null;
                    List<byte []> bufferList = null;

                    // Only SOAP 1.2 has a closing delimiter, so only then is a final buffer
                    // prepared.
                    if (!string.IsNullOrEmpty(strEndEnvelope))
                    {
                        finalbufferToSend = Encoding.UTF8.GetBytes(strEndEnvelope);
                        byteSize += finalbufferToSend.Length;
                    }

                    if (soapAttachmentList != null)
                    {
                        bufferList = new List<byte[]>();

                        // Walks the attachments and their part headers in parallel by index, since
                        // both were built in the same order.
                        for (int buffCount = 0; buffCount < soapAttachmentList.Count; buffCount++)
                        {
                            var currentAttachment = Encoding.UTF8.GetBytes(listPartAttachments[buffCount]);
                            bufferList.Add(currentAttachment);
                            byteSize += soapAttachmentList[buffCount].Length;
                            byteSize += currentAttachment.Length;
                        }
                    }

                    // Set before GetRequestStream, because HttpWebRequest fixes the length once
                    // the stream is opened.
                    webRequest.ContentLength = byteSize;

                    webRequest.KeepAlive = true;
                    // The write order is the envelope, then each header followed by its attachment
                    // bytes, then the closing delimiter. This order must match both the cid
                    // numbering and the length computed above.
                    Stream outStream = webRequest.GetRequestStream();

                    //Write the contents of the buffer to the outStream
                    outStream.Write(bufferToSend, 0, bufferToSend.Length);

                    if (soapAttachmentList != null)
                    {
                        for (int buffCount = 0; buffCount < soapAttachmentList.Count; buffCount++)
                        {
                            outStream.Write(bufferList[buffCount], 0, bufferList[buffCount].Length);
                            outStream.Write(soapAttachmentList[buffCount], 0, soapAttachmentList[buffCount].Length);
                        }
                    }

                    if (finalbufferToSend != null)
                    {
                        outStream.Write(finalbufferToSend, 0, finalbufferToSend.Length);
                    }

                    // Closing the stream completes the upload; the response is requested only
                    // afterwards.
                    outStream.Close();
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    // Failures while connecting or writing are logged and reported with the
                    // endpoint URL.
                    throw new BrisaRexException(string.Format("Errore in connessione a web service {0}", endpoint.Url), ex);
                }

                // Besides reading the body, this turns HTTP error responses into BrisaRexException
                // with the fault details it can parse.
                strResponse = GetHttpResult(endpoint.Version);

                // An empty body counts as a failed request, even if the HTTP status was
                // successful.
                if (string.IsNullOrEmpty(strResponse))
                {
                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, string.Format("Errore in richiesta al WebService {0}", endpoint.Url));
                }
            }
            catch (BrisaRexException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                LogException(ex);
                throw new BrisaRexException("Generic Error : ", ex);
            }

            return strResponse;
        }

        /// <summary>
        /// verifica la firma dell'assertion protetta
        /// </summary>
        /// <param name="SecTok">token di sicurezza contenente l'assertion</param>
        /// <returns>true se la firma è valida false altrimenti</returns>
        public static bool CheckSignature(DalbenoSecurityToken SecTok)
        {
            // Reads samlAssertion outside any try block, so a null token raises
            // NullReferenceException rather than BrisaRexException.
            return CheckSignature(SecTok.samlAssertion);
        }

        /// <summary>
        /// Loads the assertion and takes the first XML-DSig Signature element and the first
        /// X509Certificate element found anywhere in it. It then verifies the signature with that
        /// certificate. Passing false also validates the certificate itself, not just the
        /// signature. A document without a Signature gives false; any exception, such as malformed
        /// XML or a missing certificate, becomes BrisaRexException.
        /// </summary>
        public static bool CheckSignature(string AssertionString)
        {
            try
            {
                // Create a new XML document
                System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
                // Whitespace is part of the signed content, so dropping it would change the digest
                // and fail verification.
                xmlDocument.PreserveWhitespace = true;
                xmlDocument.LoadXml(AssertionString);

                System.Security.Cryptography.Xml.SignedXml signed = new System.Security.Cryptography.Xml.SignedXml(xmlDocument);

                // Find the "Signature" node and create a new XMlNodeList object
                System.Xml.XmlElement signatureNode = (System.Xml.XmlElement)xmlDocument.GetElementsByTagName("Signature", System.Security.Cryptography.Xml.SignedXml.XmlDsigNamespaceUrl)[0];
                if (signatureNode == null)
                {
                    return false;
                }
                // Load the signature node
                signed.LoadXml(signatureNode);

                // Get the certificate from the XML signature
                System.Security.Cryptography.X509Certificates.X509Certificate2 certificate = new System.Security.Cryptography.X509Certificates.X509Certificate2(System.Convert.FromBase64String(xmlDocument.SelectSingleNode(".//*[local-name()='X509Certificate']").InnerText));
                if (certificate == null)
                {
                    return false; // no cert
                }
                // Check the signature and the certificate, and return the result.
                return signed.CheckSignature(certificate, false);
            }
            catch (Exception ex)
            {
                // The full exception text goes into the message; no inner exception is attached.
                throw new BrisaRexException("Errore in verifica della firma \r\n" + ex.ToString());
            }
        }

        /// <summary>
        /// modifica il value di un http web header
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        void SetHttpWebHeader(string name, string value)
        {
            // Accept is a restricted header that HttpWebRequest rejects through Headers.Add, so it
            // goes through its property; Method sets the HTTP verb.
            switch (name)
            {
                case "Method":
                    webRequest.Method = value;
                    break;
                case "Accept":
                    webRequest.Accept = value;
                    break;
                default:
                    // Add appends, so calling it twice with the same name yields a comma-joined
                    // value.
                    webRequest.Headers.Add(name, value);
                    break;
            }
        }

        /// <summary>
        /// rimuove eventuali caratteri strani dalla stringa XML
        /// </summary>
        /// <param name="strEnvelope"></param>
        /// <returns></returns>
        string LoadCleanEvelope(string strEnvelope)
        {
            // First, every opening env:Envelope tag is replaced by a soap:Envelope tag declaring
            // the addressing, SOAP 1.2 and WS-Security namespaces; the second pass then finds
            // nothing. Next, the closing tag is renamed, and finally every remaining env: tag
            // prefix becomes soap:. For example, <env:Envelope
            // xmlns:env="..."><env:Body/></env:Envelope> becomes <soap:Envelope
            // ...><soap:Body/></soap:Envelope>. Envelopes already using soap pass through
            // unchanged.
            return Regex.Replace(Regex.Replace(Regex.Replace(Regex.Replace(strEnvelope, "<env:Envelope.*?>", "<soap:Envelope xmlns:wsa=\"http://www.w3.org/2005/08/addressing\" xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\" xmlns:wsse=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd\" xmlns:wsu=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd\">", RegexOptions.IgnoreCase), "<env:Envelope.*?>", "", RegexOptions.IgnoreCase), "</env:Envelope.*?>", "</soap:Envelope>", RegexOptions.IgnoreCase), "(</?)env:", "$1soap:", RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Imposta nel template dell'envelope le informazioni di sicurezza per l'invio (senza firma)
        /// </summary>
        /// <param name="MessageTemplate"></param>
        /// <returns></returns>
        protected string HandleSecurity(string MessageTemplate)
        {
            // Local text for the security header; it shadows the field of the same name and stays
            // empty when no token is stored.
            string securityToken = string.Empty;

            // Without a stored token the placeholder is replaced by an empty string, so the
            // envelope carries no security header.
            if (UseSecurityFlag)
            {
                securityToken = DalbenoSoapResourceManager.Get(BrisaRexResourcesNames.SecurityTimestampToken);

                //aggiorna scadenze (indipendentemente dalla config forzo 5 minuti)
                DateTime dtNow = DateTime.UtcNow;

                // Same five-minute validity window as the token request, starting at the current
                // UTC time.
                securityToken = Regex.Replace(securityToken, "\\$CREATIONTIME\\$", dtNow.ToString(UTCDATETIMEFORMATTEMPLATE), RegexOptions.IgnoreCase);
                securityToken = Regex.Replace(securityToken, "\\$EXPIRYTIME\\$", dtNow.AddMinutes(5).ToString(UTCDATETIMEFORMATTEMPLATE), RegexOptions.IgnoreCase);
            }
            // The placeholder name is used as a regex pattern, matched case-insensitively.
            return Regex.Replace(MessageTemplate, BrisaRexResourcesNames.SecurityHolderToken, securityToken, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// resitutisce in una stringa il contenuto del body del Http response
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        string GetHttpResult(SoapVersion version)
        {
            // Reads the reply to webRequest. A body without the XOP root part header is returned
            // unchanged. A multipart body has its <return> content replaced by Base64 text built
            // from its parts. A WebException is turned into a BrisaRexException carrying either
            // the fault details or the raw error body.
            StreamReader reader = null;
            string result = string.Empty;
            System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
            try
            {
                // GetResponse throws WebException for non-success statuses, which the first catch
                // handles.
                webResponse = (HttpWebResponse) webRequest.GetResponse();
                // Encoding.Default decodes the body with the platform default: the system ANSI
                // code page on .NET Framework and UTF-8 on .NET Core.
                Encoding enc = Encoding.Default;
                reader = new StreamReader(webResponse.GetResponseStream(), enc);
                string responseString = reader.ReadToEnd();
                LogMessage("Risposta web Service:\r\n" + responseString, LoggingLevel.Trace);

                // Prefix of the MIME boundaries in multipart replies, followed by digits.
                const string BoundarySearchStringWCF = "--=_Part_";

                // Fixed header blocks that identify a part; IndexOf needs them to match the reply
                // exactly, including the CRLFs.
                string WCFBasicPartString =
                "Content-Type: text/xml; charset=UTF-8\r\n" +
                "Content-Transfer-Encoding: binary\r\n" +
                "Content-ID: <root.message@cxf.apache.org>";

                string WCFBasicWebMethodString = "Content-Type: application/xop+xml; charset=UTF-8; type=\"text/xml\"\r\n" +
                     "Content-Transfer-Encoding: binary\r\n" +
                     "Content-ID: <root.message@cxf.apache.org>";

                string strTMP = string.Empty;

                // Only a header found past position 0 takes the multipart path; a header at index
                // 0 is treated as a plain body.
                int headStart = responseString.IndexOf(WCFBasicWebMethodString);

                if (headStart > 0)
                {
                    string endTempTag = "</soapenv:Envelope>";
                    int secondPartEnds = responseString.IndexOf(endTempTag);

                    // Adding 4 skips the blank line (CRLF CRLF) after the part headers. The
                    // envelope ends with the first </soapenv:Envelope>.
                    int envelopeStart = headStart + WCFBasicWebMethodString.Length + 4;
                    int envelopeEnd = secondPartEnds + endTempTag.Length;

                    strTMP = responseString.Substring(envelopeStart, envelopeEnd - envelopeStart);
                    // Takes the first boundary, for example --=_Part_123; the digits make it
                    // specific to this reply.
                    System.Text.RegularExpressions.Match m = new System.Text.RegularExpressions.Regex(BoundarySearchStringWCF + "[0-9]*").Match(responseString);
                    if (m.Success)
                    {
                        string boundaryString = m.Groups[0].Value;
                        int firstPartBoundaryStarts = responseString.IndexOf(BoundarySearchStringWCF);
                        // Searching the reversed text finds the last and second-to-last boundary
                        // occurrences. The original position is Length minus the reversed index
                        // minus the boundary length. For example, with length 1000 and a
                        // 12-character boundary at 900, the reversed index is 88, and 1000 - 88 -
                        // 12 gives 900.
                        char[] arr = responseString.ToCharArray();
                        Array.Reverse(arr);
                        string reverseResponse = new string(arr);

                        char[] barr = boundaryString.ToCharArray();
                        Array.Reverse(barr);
                        string reverseBoundary = new string(barr);
                        int firstIndexrev = reverseResponse.IndexOf(reverseBoundary);
                        int secondIndexrev = reverseResponse.IndexOf(reverseBoundary, firstIndexrev + reverseBoundary.Length);

                        // Start of the second-to-last boundary in the original text, which ends
                        // the first content block.
                        int revSecondBoundaryEnds = responseString.Length - secondIndexrev - boundaryString.Length;

                        int secondPartStart = responseString.IndexOf(WCFBasicWebMethodString) + WCFBasicWebMethodString.Length + 4;

                        // The first part runs from the first boundary through its headers, and its
                        // content runs up to the second-to-last boundary.
                        string firstPart = responseString.Substring(firstPartBoundaryStarts, secondPartStart - firstPartBoundaryStarts);
                        string firstPartContent = responseString.Substring(secondPartStart, revSecondBoundaryEnds - secondPartStart);

                        // Keeps only the Base64 characters of the content and drops any other
                        // bytes.
                        string encodedFirstPartContent = trimWrongBASE64ByteContent(firstPartContent);

                        string b64FirstPartFull = firstPart + encodedFirstPartContent;

                        convertiStringaInBase64(b64FirstPartFull);

                        // Finds the next plain text/xml header after the first content, again
                        // skipping the blank line.
                        secondPartStart = responseString.IndexOf(WCFBasicPartString, secondPartStart + firstPartContent.Length) + WCFBasicPartString.Length + 4;


                        // The second part runs from the second-to-last boundary to its content,
                        // which ends at the last boundary.
                        string secondPart = responseString.Substring(revSecondBoundaryEnds, secondPartStart - revSecondBoundaryEnds);
                        int revEnd = responseString.Length - firstIndexrev - boundaryString.Length;
                        string secondPartContent = responseString.Substring(secondPartStart, revEnd - secondPartStart);

                        string encodedSecondPartContent = trimWrongBASE64ByteContent(secondPartContent);

                        string b64SecondPartFull = secondPart + encodedSecondPartContent;

                        convertiStringaInBase64(b64SecondPartFull);
                        //il primo e il secondo payload concatenati sostituiscono il contenuto della risposta
                        string fullBASE64 = b64FirstPartFull + b64SecondPartFull;

                        // Everything between the first <return> and </return> in the extracted
                        // envelope is replaced by the Base64 of both parts joined, headers
                        // included.
                        string contentStartTag = "<return>";
                        int contentStart = strTMP.IndexOf(contentStartTag) + contentStartTag.Length;
                        string contentEndTag = "</return>";
                        int contentEnd = strTMP.IndexOf(contentEndTag);
                        string encodedContent = convertiStringaInBase64(fullBASE64);
                        result = strTMP.Substring(0, contentStart) + encodedContent + strTMP.Substring(contentEnd);
                    }
                    else
                    {
                        throw new Exception("Ancora non gestito:: vedere codice per la gestione degli oggetti binari");
                    }
                }
                else
                {
                    // Non-multipart replies are returned exactly as read.
                    result = responseString;
                }

                return result;
            }
            catch (WebException ex)
            {
                LogException(ex);
                string strFormattedResult = ex.Message;
                string strOriginalError = string.Empty;
                // Without a response, for example on a timeout, only the exception message is
                // reported.
                if (ex.Response != null)
                {
                    try
                    {
                        using (StreamReader sr = new StreamReader(ex.Response.GetResponseStream()))
                        {
                            strFormattedResult = sr.ReadToEnd();
                        }
                        LogMessage("Risposta web Service Errata:\r\n" + strFormattedResult, LoggingLevel.Error);

                        // Strips any text outside the outermost angle brackets before parsing the
                        // fault.
                        string strEnvelope = ExtractEnvelopeStringFromResponse(strFormattedResult);
                        xmlDocument = new XmlDocument();
                        try
                        {
                            xmlDocument.LoadXml(strEnvelope);
                        }
                        catch
                        {
                            throw new BrisaRexException("Errore in elaborazione di Fault dal web service: " + ex.Message, ex);
                        }
                        XmlNode xmlFault = xmlDocument.DocumentElement.SelectSingleNode("/soap:Envelope/soap:Body/soap:Fault");
                        string strDetail = string.Empty;

                        // SOAP 1.2 faults are read from Code/Value, Reason/Text, Role and Detail;
                        // the SOAP 1.1 branch below reads faultcode, faultstring and detail.
                        if (version == SoapVersion.SOAP12)
                        {
                            strOriginalError = GetSingleNodeValue(xmlFault, "Code/Value");
                            string faultString = GetSingleNodeValue(xmlFault, "Reason/Text");
                            string actor = GetSingleNodeValue(xmlFault, "Role");
                            XmlNode xmlDetail = xmlFault.SelectSingleNode("Detail");
                            if (xmlDetail != null)
                                strDetail = xmlDetail.InnerXml;
                            if (strOriginalError != null)
                            {
                                // When the code text contains one of the listed Fault tags, that
                                // tag is appended to the detail in brackets. For example, a code
                                // containing <ns2:Fault > adds [<ns2:Fault >]; other tags add
                                // nothing.
                                Match m = Regex.Match(strOriginalError, @"<*:Fault\b[^>]*>");
                                if (m.Success)
                                {
                                    strDetail += (string.IsNullOrEmpty(strDetail) ? string.Empty : "\r\n");
                                    string strOriginalLengthFaultTag = m.Value;
                                    switch (strOriginalLengthFaultTag)
                                    {
                                        case "<S:Fault>":
                                            strDetail += ("[" + strOriginalLengthFaultTag + "]");
                                            break;
                                        case "<SOAP-ENV:Fault>":
                                            strDetail += ("[" + strOriginalLengthFaultTag + "]");
                                            break;
                                        case "<S:Fault >":
                                            strDetail += ("[" + strOriginalLengthFaultTag + "]");
                                            break;
                                        case "<soapenv:Fault>":
                                            strDetail += ("[" + strOriginalLengthFaultTag + "]");
                                            break;
                                        case "<ns2:Fault>":
                                            strDetail += ("[" + strOriginalLengthFaultTag + "]");
                                            break;
                                        case "<ns2:Fault >":
                                            strDetail += ("[" + strOriginalLengthFaultTag + "]");
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            strFormattedResult = string.Format("Fault Code: {0}\r\nFault String: {1}\r\nOriginator: {2}\r\nDetail: {3}", strOriginalError, faultString, actor, strDetail);
                        }
                        else
                        {
                            strOriginalError = GetSingleNodeValue(xmlFault, "faultcode");
                            string faultString = GetSingleNodeValue(xmlFault, "faultstring");
                            XmlNode xmlDetail = xmlFault.SelectSingleNode("detail");
                            if (xmlDetail != null)
                                strDetail += xmlDetail.InnerText;
                            strFormattedResult = String.Format("Fault String: {0}\r\nActor: {1}; Detail: {2}", strOriginalError, faultString, strDetail);
                        }
                    }
                    catch (BrisaRexException)
                    {
                        // Only the unparseable-envelope error propagates from here. Any other
                        // failure while reading the fault is dropped, leaving the raw body or the
                        // message as the result.
                        throw;
                    }
                    catch
                    {
                        //gestione esclusiva di eccezioni non "fault based"
                    }
                }
                // Carries the formatted text and the fault code read, which is empty if nothing
                // was parsed and null if the code element was missing.
                throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.X1V1, strFormattedResult, strOriginalError, ex);
            }
            catch (BrisaRexException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LogException(ex);
                // A bare throw keeps the original stack trace.
                throw;
            }
            finally
            {
                // Runs on every path, so the reader and response are closed even after a fault.
                // The field still refers to the closed response afterwards.
                if (reader != null) reader.Close();
                if (webResponse != null) webResponse.Close();
            }
        }

        /// <summary>
        /// rimuove il contenuto extra che separa la parte utile della response dal envelope XML (solo per JAVA)
        /// </summary>
        /// <param name="InputMessage"></param>
        /// <returns></returns>
        protected string ExtractEnvelopeStringFromResponse(string InputMessage)
        {
            // Returns the input unchanged if it parses as XML. Otherwise it cuts from the first <
            // to the last > inclusive and checks that this slice parses, letting XmlException
            // reach the caller. For example, noise<a/>--end-- becomes <a/>. Input with no usable
            // brackets is returned unchanged.
            XmlDocument xmlDocument = new XmlDocument();
            //provo a caricare l'XML così com'è
            try
            {
                xmlDocument.LoadXml(InputMessage);
                return InputMessage;
            }
            catch
            {
                //prendo la prima di apertura
                int startindex = InputMessage.IndexOf('<');
                //prendo l'ultima di chiusura
                int endindex = InputMessage.LastIndexOf('>');
                if ((startindex >= 0) && (endindex > startindex))
                {
                    string strTruncated = InputMessage.Substring(startindex, endindex - startindex + 1);
                    xmlDocument.LoadXml(strTruncated);
                    return strTruncated;
                }
                else
                {
                    return InputMessage;
                }
            }
        }

        /// <summary>
        /// Effettua la sostituzione con regex e lancia l'eccezione gestita in caso di errori
        /// </summary>
        /// <param name="Input"></param>
        /// <param name="Pattern"></param>
        /// <param name="Replacement"></param>
        /// <param name="ParameterDesc"></param>
        /// <param name="ThrowExceptionOnError"></param>
        /// <returns></returns>
        internal string RegexReplace(string Input, string Pattern, string Replacement, string ParameterDesc, bool ThrowExceptionOnError = true)
        {
            // Pattern and replacement follow regex rules, so $ in the replacement must be doubled
            // to stay literal. When ThrowExceptionOnError is false, a failure is logged and an
            // empty string is returned, not the input.
            string strResult = string.Empty;

            try
            {
                strResult = Regex.Replace(Input, Pattern, Replacement, RegexOptions.IgnoreCase);
            }
            catch (Exception ex)
            {
                string strMessage = string.Format("Error in input parameter:{0}. RegEx Pattern:{1}", ParameterDesc, Pattern);
                if (ThrowExceptionOnError)
                    throw new BrisaRexException(ExceptionLevel.Error, ExceptionOrigin.Client, strMessage, ex);
                else
                    LogException(strMessage, null);
                //ignore eccezione
            }
            return (strResult);
        }

        /// <summary>
        /// cerca in ParentNode il path come inner text
        /// </summary>
        /// <param name="ParentNode"></param>
        /// <param name="Path"></param>
        /// <returns></returns>
        internal static string GetSingleNodeValue(XmlNode ParentNode, string Path)
        {
            if (ParentNode == null)
                return null;
            string[] path = Path.Split('/');

            string selectString = "./";
            foreach (string item in path)
            {
                    // Segments are inserted inside quotes as they are, so they must be plain
                    // element names.
                    selectString += string.Format("*[local-name()='{0}']/", item);
            }
            var node = ParentNode.SelectSingleNode(selectString.TrimEnd('/'));

            if (node != null)
                return node.InnerText;
            return null;
        }

        /// <summary>
        /// Converte una stringa in base64
        /// </summary>
        /// <param name="toEncode"></param>
        /// <returns></returns>
        private string convertiStringaInBase64(string toEncode)
        {
            // Takes the bytes in the platform default encoding and encodes them as Base64; for
            // example, AB gives bytes 65 and 66 and the result QUI=.
            byte[] toEncodeAsBytes = System.Text.Encoding.Default.GetBytes(toEncode);
            return System.Convert.ToBase64String(toEncodeAsBytes);
        }

        /// <summary>
        /// Costruisce un buffer valido per la codifica 64 rimuovendo caratteri non validi
        /// </summary>
        /// <param name="bufferContent"></param>
        /// <returns></returns>
        private static string trimWrongBASE64ByteContent(string bufferContent)
        {
            // Keeps digits, A–Z, a–z, +, / and =, which make up the Base64 alphabet, together with
            // CR and LF, and drops everything else. For example, QU-I=\r\n-- becomes QUI=\r\n.
            StringBuilder cleanedBufferContent = new StringBuilder();
            foreach (char c in bufferContent.ToCharArray())
            {
                int code = (int) c;
                if ((code >= 48 && code <= 57) || (code >= 65 && code <= 90) || (code >= 97 && code <= 122) || code == 43 || code == 47 || code == 13 || code == 10 || code == 61)
                {
                    cleanedBufferContent.Append(c);
                }
            }
            return (cleanedBufferContent.ToString());
        }
        #endregion
    }
}
