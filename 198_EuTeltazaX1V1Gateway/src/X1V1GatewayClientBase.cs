/*
 * Builds SOAP envelopes from named templates, fills their placeholders, posts them over HTTP and
 * turns the replies or SOAP faults into strings, SAML tokens or X1V1GatewayException.
 * RequestSecurityToken and AttributeAuthorityQuery post to SecurityEndpoint and parse a token from
 * the reply, while X1V1SoapRequest wraps a caller's body in a generic envelope for
 * WebServiceEndpoint. All of them end in SendSoapMessage, which inserts the assertions held in the
 * authentication, security and XDSb token fields, writes the request through the webrequest field
 * and hands over to GetResponse to read it. The request and response live in instance fields, and
 * the certificate callback and protocol are changed process-wide during a send, so calls on one
 * instance must run one after another.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Text;
using System.Security.Cryptography.X509Certificates;

using System.Security.Cryptography.Xml;
using System.Web;
using System.Xml;
using System.Reflection;

using It.Eim.Logging;
using System.Text.RegularExpressions;
using System.Threading;


namespace Eu.Teltaza.X1V1Gateway
{
    /// <summary>
    /// Holds three token slots and two endpoint configurations that every send reads; derived
    /// classes reach SendSoapMessage, HandleSecurity and ExtractEnvelopeStringFromResponse because
    /// they are protected.
    /// </summary>
    public class X1V1GatewayClientBase : LoggableClass, IDisposable
    {
        /// <summary>
        /// MIME part headers in the multipart framing below must end with a carriage return and
        /// line feed, so this pair is used for every header line.
        /// </summary>
        private const string CRLF = "\r\n";

        /// <summary>
        /// Custom format with a literal T and Z, so the text claims UTC whatever the DateTime.Kind
        /// is; callers must pass UTC values. A time of 15:31:24.857 is written as
        /// ...T15:31:24.857Z.
        /// </summary>
        internal const string UTCDATETIMEFORMATTEMPLATE = "yyyy-MM-ddTHH':'mm':'ss'.'fffZ";

        /// <summary>
        /// Fourteen digits, year through seconds, with no separators; BIRTHDATEFORMATTEMPLATE keeps
        /// only the first eight (year, month, day).
        /// </summary>
        internal const string SIMPLEDATEFORMATTEMPLATE = "yyyyMMddHHmmss";
        internal const string BIRTHDATEFORMATTEMPLATE = "yyyyMMdd";

        #region Declares

        /// <summary>
        /// Set by each SendSoapMessage call and read afterwards by SetHeader and GetResponse, so
        /// those two always act on the request most recently created.
        /// </summary>
        private HttpWebRequest webrequest = null;
        /// <summary>
        /// Filled by GetResponse and closed in its finally block.
        /// </summary>
        private HttpWebResponse webresponse = null;
        #endregion

        // ---------------------------------------------------------
        // public properties

        public EndpointConfiguration WebServiceEndpoint;
        /// <summary>
        /// Target of RequestSecurityToken and AttributeAuthorityQuery; WebServiceEndpoint is the
        /// target of X1V1SoapRequest, and its Url is also written into the token request as the
        /// endpoint reference address.
        /// </summary>
        public EndpointConfiguration SecurityEndpoint;
        /// <summary>
        /// Version of the assembly that contains this class, captured once in the constructor.
        /// </summary>
        private string gatewayDLLVersion;
        public string GatewayDLLVersion { get { return gatewayDLLVersion; } }

        // fix alias
        private X1V1SecurityToken securityToken = null;

        /// <summary>
        /// SecurityToken and AttributeAuthorityToken read and write the same field, so setting
        /// either replaces the other; a non-null value turns on UseSecurityFlag, and
        /// SendSoapMessage inserts its assertion.
        /// </summary>
        public X1V1SecurityToken SecurityToken
        {
            get { return securityToken; }
            set { securityToken = value; }
        }
        public X1V1SecurityToken AttributeAuthorityToken
        {
            get { return securityToken; }
            set { securityToken = value; }
        }

        /// <summary>
        /// Its assertion goes first in the PLACEHOLDER_SAMLASSERTION text built by SendSoapMessage,
        /// ahead of the security and XDSb tokens.
        /// </summary>
        private X1V1SecurityToken authenticationToken = null;

        public X1V1SecurityToken AuthenticationToken
        {
            get { return authenticationToken; }
            set { authenticationToken = value; }
        }

        /// <summary>
        /// Backing field of XDSbToken; its assertion is appended last to the
        /// PLACEHOLDER_SAMLASSERTION text.
        /// </summary>
        private X1V1SecurityToken esbToken = null;
        public X1V1SecurityToken XDSbToken { get { return esbToken; } set { esbToken = value; } }

        /// <summary>
        /// Starts with empty endpoint configurations and both SSL switches off. SendSoapMessage
        /// builds a Uri from endpoint.Url, so a usable Url has to be set on the chosen endpoint
        /// before any send.
        /// </summary>
        public X1V1GatewayClientBase() : base(string.Empty, string.Empty)
        {
            logCategory = "X1V1Gateway";
            this.WebServiceEndpoint = new EndpointConfiguration();
            this.SecurityEndpoint = new EndpointConfiguration();
            this.SSLCertificateValidation = false;
            this.SSLForceSsl3Protocol = false;
            gatewayDLLVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Releases nothing; the HTTP response is already closed at the end of GetResponse.
        /// </summary>
        public void Dispose()
        {
            // nothing
        }

        /// <summary>
        /// True whenever the shared security token field is set; HandleSecurity then inserts the
        /// timestamped security header.
        /// </summary>
        internal bool UseSecurityFlag { get { return securityToken != null; } }
        // property
        public bool SSLCertificateValidation { get; set; }

        /// <summary>
        /// Imposta la comunicazione in SSL3 (applicabile in caso di endpoint remoti)
        /// default: false
        /// </summary>
        public bool SSLForceSsl3Protocol { get; set; }       

        // ---------------------------------------------------------
        // public methods

        #region RequestSecurityToken

        /// <summary>
        /// Ritorna il security token in formato SAML 2.0
        /// </summary>
        /// <param name="Username">Username da associare al token</param>
        /// <returns>X1V1SecurityToken</returns>
        public X1V1SecurityToken RequestSecurityToken(string Username, string Password, SAMLVersion Version)
        {
            // Shortest overload: no extra claims. The chain passes through the ClaimList overload,
            // which stamps the request with DateTime.UtcNow.
            return this.RequestSecurityToken(Username, Password, Version, (List<X1V1GatewayClaim>)null);
        }

        public X1V1SecurityToken RequestSecurityToken(string Username, string Password, SAMLVersion Version, DateTime ActivationTimestamp)
        {
            return this.RequestSecurityToken(Username, Password, Version, (List<X1V1GatewayClaim>)null, ActivationTimestamp);
        }

        /// <summary>
        /// Uses the current UTC time as the activation moment; the request's created and expires
        /// timestamps are derived from it.
        /// </summary>
        public X1V1SecurityToken RequestSecurityToken(string Username, string Password, SAMLVersion Version, List<X1V1GatewayClaim> ClaimList)
        {
            DateTime tstamp = DateTime.UtcNow;
            return this.RequestSecurityToken(Username, Password, Version, ClaimList, tstamp);
        }        

        /// <summary>
        /// Username and password path: no input token is passed, so the private overload builds a
        /// UsernameToken and needs both credentials non-empty.
        /// </summary>
        public X1V1SecurityToken RequestSecurityToken(string Username, string Password, SAMLVersion Version, List<X1V1GatewayClaim> ClaimList, DateTime ActivationTimestamp)
        {
            return this.RequestSecurityToken(Username, Password, (X1V1SecurityToken)null, Version, ClaimList, ActivationTimestamp);
        }

        /// <summary>
        /// Token-exchange path: the credentials are null, so the input token's Assertion must be
        /// non-empty or the private overload throws. A missing ActivationTimestamp becomes
        /// DateTime.UtcNow.
        /// </summary>
        public X1V1SecurityToken RequestSecurityToken(X1V1SecurityToken SecurityTokenIn, SAMLVersion Version, List<X1V1GatewayClaim> ClaimList = null, DateTime? ActivationTimestamp = null)
        {
            if (!ActivationTimestamp.HasValue || ActivationTimestamp < DateTime.MinValue)
                ActivationTimestamp = DateTime.UtcNow;
            return this.RequestSecurityToken((string)null, (string)null, SecurityTokenIn, Version, ClaimList, ActivationTimestamp.Value);
        }

        /// <summary>
        /// Picks a template by SAML version, then fills in the credentials or an assertion
        /// placeholder, the timestamps, the endpoint address and the claims. It posts to
        /// SecurityEndpoint and reads the RequestSecurityTokenResponse. It returns null when the
        /// reply has no such element; other failures surface as X1V1GatewayException.
        /// </summary>
        private X1V1SecurityToken RequestSecurityToken(string Username, string Password, X1V1SecurityToken SecurityTokenIn, SAMLVersion Version, List<X1V1GatewayClaim> ClaimList, DateTime ActivationTimestamp)
        {
            X1V1SecurityToken securityToken = null;
            string response = string.Empty;

            try
            {
                string requestTemplate = string.Empty;
                string wstrust_action = string.Empty;

                // SAML20 uses SAML20IssuerEnvelope with the SCT action; SAML11 and any other value
                // fall back to BasicSAMLIssuerEnvelope with the Issue action.
                switch (Version)
                {
                    case SAMLVersion.SAML20:
                    {
                        requestTemplate = "SAML20IssuerEnvelope";
                        wstrust_action = "http://schemas.xmlsoap.org/ws/2005/02/trust/RST/SCT";
                        break;
                    }
                    case SAMLVersion.SAML11:
                    default:
                    {
                        requestTemplate = "BasicSAMLIssuerEnvelope";
                        wstrust_action = "http://schemas.xmlsoap.org/ws/2005/02/trust/RST/Issue";
                        break;
                    }
                }

                // Swaps the template name for the template text held by the resource manager.
                requestTemplate = X1V1SoapResourceManager.Get(requestTemplate);

                // An input assertion wins over credentials even when both are given. The
                // placeholder is turned into PLACEHOLDER_SAMLASSERTION, which SendSoapMessage
                // later fills from the token fields.
                if (SecurityTokenIn != null && !String.IsNullOrEmpty(SecurityTokenIn.Assertion))
                {
                    requestTemplate = RegexReplace(requestTemplate, "PLACEHOLDER_USERNAME_OR_ASSERTION_TOKEN",
                        "PLACEHOLDER_SAMLASSERTION", "InputAssertion");
                }
                else if (!String.IsNullOrEmpty(Username) && !String.IsNullOrEmpty(Password))
                {
                    // The UsernameToken fragment must be spliced in first, because it carries the
                    // username and password placeholders replaced on the next lines.
                    string UsernameToken = X1V1SoapResourceManager.Get("SAML20UsernameToken");
                    requestTemplate = RegexReplace(requestTemplate, "PLACEHOLDER_USERNAME_OR_ASSERTION_TOKEN", UsernameToken, "UserToken");
                    // HtmlEncode escapes characters such as < and & so the name cannot break the
                    // surrounding XML.
                    requestTemplate = RegexReplace(requestTemplate, "PLACEHOLDER_USERNAME", HttpUtility.HtmlEncode(Username), "SecurityUsername");

                    string strToReplace = HttpUtility.HtmlEncode(Password);
                    // The encoded password is used as Regex replacement text, where $ starts a
                    // group reference; doubling it keeps it literal, so pa$1 is passed as pa$$1
                    // and written as pa$1.
                    requestTemplate = RegexReplace(requestTemplate, "PLACEHOLDER_PASSWORD", strToReplace.Replace("$", "$$"), "SecurityPassword");

                    #region claim ws-trust
                    // The caller's list is changed in place: a sessionindex claim is appended on
                    // every username and password request, so a list reused across calls gains one
                    // more entry each time.
                    if (ClaimList == null)
                        ClaimList = new List<X1V1GatewayClaim>();

                      ClaimList.Add(new X1V1GatewayClaim("http://wso2.org/claims/sessionindex", "http://schemas.xmlsoap.org/ws/2005/05/identity"));
                    #endregion
                }
                else
                    throw new X1V1GatewayException("RequestSecurityToken: credenziali insufficienti, impossibile effettuare la richiesta del token SAML!");

                DateTime tstamp = ActivationTimestamp;

                // Created is the activation time and expires is five minutes later, for example
                // 10:00:00.000Z and 10:05:00.000Z.
                requestTemplate = Regex.Replace(requestTemplate, "PLACEHOLDER_TIMESTAMP_CREATED", tstamp.ToString(UTCDATETIMEFORMATTEMPLATE), RegexOptions.IgnoreCase);
                requestTemplate = Regex.Replace(requestTemplate, "PLACEHOLDER_TIMESTAMP_EXPIRES", tstamp.AddMinutes(5).ToString(UTCDATETIMEFORMATTEMPLATE), RegexOptions.IgnoreCase);
                // A null or empty WebServiceEndpoint Url becomes an empty string, since
                // Regex.Replace does not accept a null replacement.
                var actionUrl = string.IsNullOrEmpty(this.WebServiceEndpoint.Url) ? string.Empty : this.WebServiceEndpoint.Url;
                requestTemplate = RegexReplace(requestTemplate, "PLACEHOLDER_ENDPOINT_REFERENCE_ADDRESS", actionUrl, "EndpointReferenceAddress");


                //--- USARE QUESTO PER AGGIUNGERE CLAIM DINAMICA
                if (ClaimList != null)
                {
                    //preparazione input request
                    string tagFine = "</wst:Claims>";
                    // Each claim becomes an empty wsid:ClaimType element, and the joined elements
                    // plus the closing tag replace the closing Claims tag, so the claims become
                    // the last children of wst:Claims. With one claim the new text is
                    // <wsid:ClaimType xmlns:wsid= "W" Uri="U"></wsid:ClaimType></wst:Claims>.
                    string nodo = string.Empty;
                    string claimdinamica = string.Empty;

                    foreach (X1V1GatewayClaim claim in ClaimList)
                    {
                        nodo = "<wsid:ClaimType xmlns:wsid= \"" + claim.WSID + "\" Uri=\"" + claim.URI + "\">";
                        nodo += "</wsid:ClaimType>";

                        claimdinamica = claimdinamica + nodo;
                    }

                    claimdinamica += tagFine;
                    // An empty list replaces the closing tag with itself and leaves the template
                    // unchanged.
                    requestTemplate = RegexReplace(requestTemplate, tagFine, claimdinamica, "ClaimDinamici");
                }
                //-- FINE BLOCCO.


                SecurityToken = SecurityTokenIn;

                // The shared token field was just set to the input token (null on the credentials
                // path), so SendSoapMessage inserts its assertion. The field keeps that value
                // after the call and affects later sends.
                response = SendSoapMessage(requestTemplate, wstrust_action, SecurityEndpoint, null);

                try
                {
                    // parsing della response...
                    XmlDocument respDoc = new XmlDocument();
                    // RequestSecurityTokenResponse is looked up by local name anywhere in the
                    // reply, ignoring namespace prefixes.
                    respDoc.LoadXml(response);

                    XmlNode rstrNode = respDoc.DocumentElement.SelectSingleNode("//*[local-name()='RequestSecurityTokenResponse']");
                    if (rstrNode != null)
                    {
                        // Username stays null on the token-exchange path.
                        securityToken = new X1V1SecurityToken();
                        securityToken.Username = Username;

                        // gestire la lifetime/created con xmlns signature (es. 2013-05-06T15:31:24.857Z)
                        securityToken.ValueType = GetSingleNodeValue(rstrNode, "TokenType");
                        // Created is parsed with AssumeUniversal and without AdjustToUniversal, so
                        // the stored value is the UTC instant converted to local time. Text that
                        // does not match the millisecond format throws and is wrapped below.
                        XmlNode soapelp = rstrNode.SelectSingleNode(".//*[local-name()='Lifetime']");
                        if (soapelp != null)
                        {
                            string createdData = GetSingleNodeValue(soapelp, "Created");
                            if (!string.IsNullOrEmpty(createdData))
                                securityToken.Created = DateTime.ParseExact(createdData, UTCDATETIMEFORMATTEMPLATE,
                                    System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal);
                        }

                        // The assertion kept is the inner XML of RequestedSecurityToken, that is,
                        // its child markup without the wrapper element.
                        soapelp = rstrNode.SelectSingleNode(".//*[local-name()='RequestedSecurityToken']");
                        if (soapelp != null)
                            securityToken.Assertion = soapelp.InnerXml;
                    }
                }
                catch (Exception ex)
                {
                    // Parse failures are logged and wrapped here, then pass unchanged through the
                    // outer X1V1GatewayException catch.
                    LogException(ex);
                    throw new X1V1GatewayException("RequestSecurityToken(parse response)", ex);

                }
            }
            catch (X1V1GatewayException x) { throw x; }
            catch (Exception ex)
            {
                // Only non-gateway exceptions from the template and send steps reach here; gateway
                // exceptions such as the missing-credentials error are rethrown as they are.
                this.LogException(ex);
                throw new X1V1GatewayException("RequestSecurityToken", ex);
            }

            return securityToken;
        }

        #endregion
        #region AttributeAuthority metodi

        /// <summary>
        /// Needs both UserName and UserRole non-empty. It posts the AttributeAuthorityRequest
        /// template to SecurityEndpoint and returns a token built from the Assertion element's
        /// outer XML, or null when no Response element comes back.
        /// </summary>
        public X1V1SecurityToken AttributeAuthorityQuery(string UserName, string UserRole)
        {
            X1V1SecurityToken securityToken = null;
            string response = string.Empty;

            try
            {
                XmlDocument respDoc = new XmlDocument();
                string requestTemplate = X1V1SoapResourceManager.Get("AttributeAuthorityRequest");

                if (!String.IsNullOrEmpty(UserName) && !String.IsNullOrEmpty(UserRole))
                {
                    requestTemplate = RegexReplace(requestTemplate, "PLACEHOLDER_USERNAME", HttpUtility.HtmlEncode(UserName), "SecurityUsername");
                    requestTemplate = RegexReplace(requestTemplate, "PLACEHOLDER_USERROLE", UserRole, "SecurityUserRole");
                }
                else
                    throw new X1V1GatewayException("AttributeAuthorityQuery: credenziali insufficienti, impossibile effettuare la richiesta del token SAML!");

                // The action string also becomes the SOAPAction header or the content-type action,
                // depending on SecurityEndpoint's SOAP version.
                response = SendSoapMessage(requestTemplate, "urn:eu.teltaza:x1v1:AttributeAuthorityRequest", SecurityEndpoint, null);

                try
                {
                    respDoc.LoadXml(response);
                    XmlNode rstrNode = respDoc.DocumentElement.SelectSingleNode("//*[local-name()='Response']");
                    if (rstrNode != null)
                    {
                        string statusCode = string.Empty;
                        try
                        {
                            // The // path searches the whole document, so the first StatusCode
                            // anywhere is used. A missing element or Value attribute leaves
                            // statusCode empty, which counts as failure below.
                            statusCode = rstrNode.SelectSingleNode("//*[local-name()='StatusCode']").Attributes["Value"].Value;
                        }
                        catch { }
                        // The comparison ignores case, and any other value, empty included,
                        // throws. The catch just below takes that exception and hands it to the
                        // caller wrapped as the parse-response error, with the original as inner
                        // exception.
                        if (string.Compare(statusCode, "urn:oasis:names:tc:SAML:2.0:status:Success", ignoreCase: true) != 0)
                        {
                            // gestiamo l'attributo statuscode improprio come eccezione da ritornare
                            throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1, "Attribute Authority ha risposto con errore. Status: " + statusCode);
                        }

                        // A Response without an Assertion leaves soapelp null; the OuterXml access
                        // then fails and is wrapped as a parse error.
                        XmlNode soapelp = rstrNode.SelectSingleNode(".//*[local-name()='Assertion']");
                        securityToken = new X1V1SecurityToken(soapelp.OuterXml);
                    }
                }
                catch (Exception ex)
                {
                    LogException(ex);
                    throw new X1V1GatewayException("AttributeAuthorityQuery(parse response)", ex);
                }
            }
            catch (X1V1GatewayException x) { throw x; }
            catch (Exception ex)
            {
                this.LogException(ex);
                throw new X1V1GatewayException("AttributeAuthorityQuery", ex);
            }

            return securityToken;
        }
        #endregion

        /// <summary>
        /// Funzione che contiene la chiamata a SendSoapMessage per fare SOAP Request sync. Utilizza il SecurityToken
        /// impostato nella classe.
        /// </summary>
        /// <param name="XMLMessage"></param>
        /// <param name="Action"></param>
        /// <returns></returns>
        public string X1V1SoapRequest(string XMLMessage, string Action)
        {
            // The template name ends in the SOAP version's enum name, so SOAP12 selects
            // GenericRequestEnvelope_SOAP12.
            string template_name = "GenericRequestEnvelope_" + this.WebServiceEndpoint.Version.ToString();

            // The security header goes in first, then the body and the action, with plain string
            // Replace, so $ in the body stays literal. Because the body is inserted before the
            // action, any PLACEHOLDER_ACTION text inside the body is replaced too.
            string MessageTemplate = HandleSecurity(X1V1SoapResourceManager.Get(template_name));
            MessageTemplate = MessageTemplate.Replace("PLACEHOLDER_BODY", XMLMessage);
            MessageTemplate = MessageTemplate.Replace("PLACEHOLDER_ACTION", Action);

            // Sent to WebServiceEndpoint without attachments; the result is the reply envelope or,
            // for multipart replies, the SOAP part's text.
            string response = SendSoapMessage(MessageTemplate, Action, WebServiceEndpoint, null);

            return response;
        }

        /// <summary>
        /// Invia il SOAP message al web service del Gateway
        /// </summary>
        /// <param name="message">SOAP message da inviare</param>
        /// <param name="action">Nome del metodo da invocare</param>
        /// <returns>SOAP message di risposta</returns>
        protected string SendSoapMessage(string message, string action, EndpointConfiguration endpoint, List<byte[]> soapAttachmentList = null)
        {
            // Works in four stages. It builds the HttpWebRequest with headers for the endpoint's
            // SOAP version and fills the remaining placeholders. It optionally wraps everything as
            // a multipart message with binary attachments. Then it writes the bytes and reads the
            // reply through GetResponse, and an empty reply is turned into an exception.
            string cleanedMessage;
            string response = string.Empty;
            List<string> soapAttachmentOptHeaders = null;
            RemoteCertificateValidationCallback cbBackup = null;
            // default TLS
            SecurityProtocolType backupSecurityProtocol = SecurityProtocolType.Tls;

            try
            {
                string soapAttachBoundary = string.Empty;
                string soapAttachCid = string.Empty;

                // A boundary and a start content ID are generated only for SOAP 1.2, the only
                // version that frames attachments as multipart.
                if (endpoint.Version == SoapVersion.SOAP12)
                {
                    soapAttachBoundary = "uuid:" + Guid.NewGuid().ToString();
                    soapAttachCid = "urn:uuid:" + Guid.NewGuid().ToString();
                }

                // WebRequest.Create deprecato, passaggio alla CreateDefault
                webrequest = (HttpWebRequest)WebRequest.CreateDefault(new Uri(endpoint.Url));
                // SendTimeout bounds both the wait for the response and each stream read or write,
                // in milliseconds as HttpWebRequest expects.
                webrequest.Timeout = endpoint.SendTimeout;
                webrequest.ReadWriteTimeout = endpoint.SendTimeout;

                if (endpoint.ClientCertificate != null)
                    webrequest.ClientCertificates.Add(endpoint.ClientCertificate);

                // SOAP 1.2 carries the action inside the content type, or uses a multipart/related
                // XOP type when attachments are given; SOAP 1.1 uses text/xml and the separate
                // SOAPAction header set below.
                if (endpoint.Version == SoapVersion.SOAP12)
                {
                    if (soapAttachmentList != null)
                    {
                        webrequest.ContentType = "multipart/related; type=\"application/xop+xml\";" +
                          "start=\"<0." + soapAttachCid + ">\";boundary=\"" + soapAttachBoundary +
                          "\";start-info=\"application/soap+xml\"";
                    }
                    else
                        webrequest.ContentType = string.Format("application/soap+xml; charset=UTF-8; "
                            + " action=\"{0}\" ", action);
                }
                else
                    webrequest.ContentType = "text/xml; charset=utf-8";

                webrequest.Method = "POST";

                // The SOAPAction value is wrapped in quotes; an empty action sends no header.
                if (endpoint.Version == SoapVersion.SOAP11)
                {
                    if (!String.IsNullOrEmpty(action))
                        SetHeader("SOAPAction", "\"" + action + "\"");
                }

                // individuazioen vecchia request e rebuild
                message = Regex.Replace(message, "PLACEHOLDER_ADDITIONAL_XMLNS", string.Empty, RegexOptions.IgnoreCase);
                // Unused optional placeholders are removed so they never reach the wire.
                message = Regex.Replace(message, "PLACEHOLDER_ADDITIONALHEADERS", string.Empty, RegexOptions.IgnoreCase);

                // Fills any PLACEHOLDER_ACTION still left, with the action as regex replacement
                // text; a Regex failure throws X1V1GatewayException.
                message = RegexReplace(message, "PLACEHOLDER_ACTION", action, string.Empty, ThrowExceptionOnError: true);

                // Whitespace is collapsed before the assertions go in, so the assertion text is
                // inserted exactly as the tokens hold it.
                cleanedMessage = CleanEnvelope(message);

                // Gestione dinamica primo token SAMLassertion
                // nella x1v1 tutto viene serializzato successivamente nel caso si gestiscano token X509
                var placeholderValue = string.Format("{0}{1}{2}",
                    (authenticationToken != null ? authenticationToken.samlAssertion : string.Empty),
                    (securityToken != null ? securityToken.samlAssertion : string.Empty),
                    (esbToken != null ? esbToken.samlAssertion : string.Empty));
                
                // The three assertions, in the order authentication, security, XDSb, replace every
                // occurrence. A null token adds nothing, and with no token set the placeholder is
                // simply removed.
                cleanedMessage = Regex.Replace(cleanedMessage, "PLACEHOLDER_SAMLASSERTION", placeholderValue, RegexOptions.IgnoreCase);

                // A fresh message ID is generated for every send.
                string messageUuid = "urn:uuid:" + Guid.NewGuid().ToString();
                // placeholder MESSAGE_UUID
                cleanedMessage = Regex.Replace(cleanedMessage, "PLACEHOLDER_MESSAGEUUID", messageUuid, RegexOptions.IgnoreCase);

                // The To header gets the Url actually being posted to.
                cleanedMessage = RegexReplace(cleanedMessage, "PLACEHOLDER_HEADER_TO", endpoint.Url,
                    "WS URI", ThrowExceptionOnError: true);

                // hack x SOAP attachment
                string actualBoundary = string.Empty;
                // The first MIME part carries headers naming the start content ID used in the
                // content type, then a blank line, then the envelope.
                if (endpoint.Version == SoapVersion.SOAP12 && soapAttachmentList != null)
                {
                    // Aggiunta la prima parte
                    cleanedMessage = "--" + soapAttachBoundary + CRLF
                        + "Content-ID: <0." + soapAttachCid + ">" + CRLF
                        + "Content-Transfer-Encoding: 8bit" + CRLF
                        + "Content-Type: application/xop+xml;"
                        + "charset=utf-8;type=\"application/soap+xml\"" + CRLF + CRLF
                        + cleanedMessage;

                    if (soapAttachmentList != null)
                    {
                        int idx = 1;
                        soapAttachmentOptHeaders = new List<string>();

                        foreach (var attachment in soapAttachmentList)
                        {
                            // Each attachment gets its own content ID, and the envelope's numbered
                            // placeholder is rewritten to point at it; the first attachment
                            // replaces PLACEHOLDER_ATTACHMENT_UUID_01 with cid: plus that ID. Part
                            // headers are queued in attachment order, matching the write loop
                            // below.
                            string cid = Guid.NewGuid().ToString();
                            cleanedMessage = cleanedMessage.Replace($"PLACEHOLDER_ATTACHMENT_UUID_{idx:00}", "cid:" + cid);

                            // NOTE attenzione al doppio \n iniziale
                            string optHeaders = "\r\n\r\n--" + soapAttachBoundary + CRLF;
                            optHeaders += "Content-ID: <" + cid + ">" + CRLF
                                + "Content-Transfer-Encoding: binary" + CRLF
                                + "Content-Type: application/octet-stream\r\n\r\n";

                            soapAttachmentOptHeaders.Add(optHeaders);
                            idx++;
                        }
                    }

                    // Closing delimiter: the boundary followed by a double dash. With a
                    // 36-character GUID, six leading characters plus uuid: (5) plus the GUID (36)
                    // plus the trailing four make 51 bytes.
                    actualBoundary = "\r\n\r\n--" + soapAttachBoundary + "--\r\n";
                }

                try
                {
                    // validazione certificato secondo la policy di sistema se richiesto
                    if (!SSLCertificateValidation)
                    {
                        // The previous process-wide callback is saved here so the finally block
                        // can put it back; the replacement applies to the whole process until
                        // then.
                        cbBackup = ServicePointManager.ServerCertificateValidationCallback;
                        ServicePointManager.ServerCertificateValidationCallback =
                            (sender, certificate, chain, sslPolicyErrors) => true;
                    }

                    if (SSLForceSsl3Protocol)
                    {
                        // The process-wide protocol setting is saved the same way and restored in
                        // finally.
                        backupSecurityProtocol = ServicePointManager.SecurityProtocol;
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3;
                    }

                    // The logged copy includes the attachment headers and the closing boundary but
                    // not the attachment bytes, and it masks password contents: <wsse:Password
                    // Type="x">secret becomes <wsse:Password Type="x">***.
                    string dbgMsg = cleanedMessage;
                    if (soapAttachmentOptHeaders != null)
                        foreach (string optHeaders in soapAttachmentOptHeaders)
                            dbgMsg += optHeaders;
                    dbgMsg += actualBoundary;
                    dbgMsg = Regex.Replace(dbgMsg, "(<(\\w+:)?Password[^>]*>)[^<]*", "$1***", RegexOptions.IgnoreCase);

                    LogMessage("Sending message: " + dbgMsg, LoggingLevel.Trace);

                    //Send request
                    int dataLenght = 0;
                    // ContentLength must equal the bytes written: the envelope, plus each
                    // attachment's header bytes and data, plus the closing boundary. A 100-byte
                    // envelope with one 50-byte attachment, a 120-byte header and the 51-byte
                    // closing gives 321.
                    byte[] byteData = Encoding.UTF8.GetBytes(cleanedMessage);
                    dataLenght += byteData.Length;
                    byte[] byteLastBoundary = null;
                    List<byte[]> soapAttachmentBuffers = null;

                    if (!String.IsNullOrEmpty(actualBoundary))
                    {
                        byteLastBoundary = Encoding.UTF8.GetBytes(actualBoundary);
                        dataLenght += byteLastBoundary.Length;
                        // aggiunta gestione attachment
                    }

                    if (soapAttachmentList != null)
                    {
                        soapAttachmentBuffers = new List<byte[]>();

                        for (int ndx = 0; ndx < soapAttachmentList.Count; ndx++)
                        {
                            byte[] byteOptHeaders = Encoding.UTF8.GetBytes(soapAttachmentOptHeaders[ndx]);
                            soapAttachmentBuffers.Add(byteOptHeaders);

                            dataLenght += soapAttachmentList[ndx].Length;
                            dataLenght += byteOptHeaders.Length;
                        }
                    }

                    webrequest.ContentLength = dataLenght;
                    webrequest.KeepAlive = true;
                    // Writes in the same order the length was summed: envelope, each header
                    // followed by its attachment, then the closing boundary.
                    Stream writeStm = webrequest.GetRequestStream();
                    writeStm.Write(byteData, 0, byteData.Length);

                    if (soapAttachmentList != null)
                    {
                        for (int ndx = 0; ndx < soapAttachmentList.Count; ndx++)
                        {
                            writeStm.Write(soapAttachmentBuffers[ndx], 0, soapAttachmentBuffers[ndx].Length);
                            writeStm.Write(soapAttachmentList[ndx], 0, soapAttachmentList[ndx].Length);
                        }
                    }

                    if (byteLastBoundary != null)
                        writeStm.Write(byteLastBoundary, 0, byteLastBoundary.Length);

                    // Closing the stream completes the request body before GetResponse asks for
                    // the reply.
                    writeStm.Close();
                }
                catch (Exception wex)
                {
                    // Any failure while sending, including certificate or protocol errors, is
                    // wrapped with the endpoint Url.
                    LogException(wex);
                    throw new X1V1GatewayException(string.Format("SendSoapMessage(Send step to: {0}): vedere dettaglio errore interno",
                      endpoint.Url), wex);
                }
                finally
                {
                    // ripristino i parametri di sicurezza eventualmente alterati. IMPORTANTE! Sono globali   
                    if (!SSLCertificateValidation)
                        ServicePointManager.ServerCertificateValidationCallback = cbBackup;

                    // Both restores run whether or not the send failed, and before the response is
                    // read.
                    if (SSLForceSsl3Protocol)
                        ServicePointManager.SecurityProtocol = backupSecurityProtocol;
                }

                // GetResponse either returns the envelope text or throws X1V1GatewayException,
                // fault details included.
                response = GetResponse(endpoint.Version);

                // An empty body is reported as an error rather than returned.
                if (string.IsNullOrEmpty(response))
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1,
                        string.Format("Errore nella Response di {0}: ricevuto da X1V1 un messaggio vuoto", endpoint.Url));
            }
            catch (X1V1GatewayException x) { throw x; }
            catch (Exception ex)
            {
                this.LogException(ex);
                throw new X1V1GatewayException("SendSoapMessage: vedere dettaglio errore interno", ex);
            }

            return response;
        }
        /// <summary>
        /// Funzione di controllo firma SAML
        /// </summary>
        /// <param name="SecTok"></param>
        /// <returns></returns>
        public static bool CheckSignature(X1V1SecurityToken SecTok)
        {
            // Checks the token's samlAssertion text through the string overload.
            return CheckSignature(SecTok.samlAssertion);
        }

        /// <summary>
        /// Loads the assertion with whitespace kept, since changed whitespace changes the signed
        /// bytes. It returns false when there is no Signature element, and otherwise verifies with
        /// the certificate embedded in the first X509Certificate element. Passing
        /// verifySignatureOnly false makes SignedXml validate that certificate as well, and any
        /// error is wrapped.
        /// </summary>
        public static bool CheckSignature(string AssertionString)
        {
            try
            {
                XmlDocument xmlSamlMessage = new XmlDocument();
                xmlSamlMessage.PreserveWhitespace = true;
                xmlSamlMessage.LoadXml(AssertionString);

                SignedXml xmlSig = new SignedXml(xmlSamlMessage);

                // Takes the first Signature element anywhere in the assertion, matched by local
                // name.
                XmlElement SignatureSamlNode = (XmlElement)xmlSamlMessage.SelectSingleNode(".//*[local-name()='Signature']");
                // fix x token XSUA non firmato o validato - restituisco negativo
                if (SignatureSamlNode == null)
                {
                    return false;
                }

                xmlSig.LoadXml(SignatureSamlNode);

                //prelevo il secondo nodo (Signature) dall'assertion                       
                byte[] x509Bytes = Convert.FromBase64String(xmlSamlMessage.SelectSingleNode(".//*[local-name()='X509Certificate']").InnerText);
                X509Certificate2 x509Cert = new X509Certificate2(x509Bytes);

                if (x509Cert == null)
                    return false;

                return xmlSig.CheckSignature(x509Cert, verifySignatureOnly: false);
            }
            catch (Exception x)
            {
                throw new X1V1GatewayException("CheckSignature: Errore durante la verifica della Firma, " + x.ToString());
            }
        }

        /// <summary>
        /// Method and Accept are restricted headers that WebHeaderCollection.Add rejects on
        /// HttpWebRequest, so they go through properties; any other name is added as a raw header
        /// on the current webrequest.
        /// </summary>
        private void SetHeader(string Name, string Value)
        {
            switch (Name)
            {
                case "Method":
                    webrequest.Method = Value;
                    break;
                case "Accept":
                    webrequest.Accept = Value;
                    break;
                default:
                    webrequest.Headers.Add(Name, Value);
                    break;
            }
        }

        /// <summary>
        /// Compacts the markup by removing whitespace between tags, all line breaks and spaces
        /// touching a tag. "&lt;a&gt;\r\n  &lt;b&gt; x &lt;/b&gt;\r\n&lt;/a&gt;" becomes
        /// "&lt;a&gt;&lt;b&gt;x&lt;/b&gt;&lt;/a&gt;"; text content also loses its leading and
        /// trailing spaces.
        /// </summary>
        private string CleanEnvelope(string SourceMessg)
        {
            string message = Regex.Replace(SourceMessg, ">[\\s]+<", "><", RegexOptions.IgnoreCase);
            message = Regex.Replace(message, "[\\r\\n]+", "", RegexOptions.IgnoreCase);
            message = Regex.Replace(message, ">[ ]+", ">", RegexOptions.IgnoreCase);
            message = Regex.Replace(message, "[ ]+<", "<", RegexOptions.IgnoreCase);

            return message;
        }

        /// <summary>
        /// Compila i parametri relativi alla parte di security negli envelope del WS logico, secondo le policy applicabili.
        /// </summary>
        /// <param name="MessageTemplate">Envelope del WS logico</param>
        /// <returns></returns>
        protected string HandleSecurity(string MessageTemplate)
        {
            // With no security token the placeholder is replaced by an empty string and the
            // envelope carries no security header. With one, the header gets a five-minute window
            // from now, such as created 10:00:00.000Z and expires 10:05:00.000Z.
            string responseTemplate = string.Empty;

            if (UseSecurityFlag)
            {
                responseTemplate = X1V1SoapResourceManager.Get("SecurityHeaderTemplate");

                // Creation dei timestamp
                DateTime tstamp = DateTime.UtcNow;

                responseTemplate = Regex.Replace(responseTemplate, "PLACEHOLDER_TIMESTAMP_CREATED", tstamp.ToString(UTCDATETIMEFORMATTEMPLATE), RegexOptions.IgnoreCase);
                responseTemplate = Regex.Replace(responseTemplate, "PLACEHOLDER_TIMESTAMP_EXPIRES", tstamp.AddMinutes(5).ToString(UTCDATETIMEFORMATTEMPLATE), RegexOptions.IgnoreCase);
            }

            return Regex.Replace(MessageTemplate, "PLACEHOLDER_SECURITYHEADERSECTION", responseTemplate, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Reads the reply of the current webrequest as UTF-8. Multipart replies are split at the
        /// boundary named in the content type, and the part holding &lt;?xml is returned from that
        /// point; other replies go through ExtractEnvelopeStringFromResponse. HTTP errors become
        /// X1V1GatewayException carrying the fault fields parsed from the error body.
        /// </summary>
        private string GetResponse(SoapVersion SoapVers)
        {
            StreamReader sr = null;
            string responseEnvelope = string.Empty;
            XmlDocument xmlFaultEnvelope = new XmlDocument();

            try
            {
                webresponse = (HttpWebResponse)webrequest.GetResponse();
                Encoding enc = System.Text.Encoding.GetEncoding("utf-8");
                sr = new StreamReader(webresponse.GetResponseStream(), enc);

                // switch per gestione allegato come da specifica SOAP - start offset Boundary
                Stream respStrm = webresponse.GetResponseStream();
                string respBuffer = sr.ReadToEnd();

                LogMessage("Response received: " + respBuffer, LoggingLevel.Trace);

                // parse confezionato con allegato
                int dataStart = webresponse.ContentType.ToLower().IndexOf("boundary");
                if (dataStart > 0)
                {
                    dataStart += 10;
                    string boundary = "--" + webresponse.ContentType.Substring(dataStart, webresponse.ContentType.IndexOf("\"", dataStart) - dataStart);

                    // 20 aprile 2018 - parsing eventuale respInputRaw (FSE)
                    // Note:
                    // la chiave del campo raw viene inserita attraverso un tag xop
                    // Include, il cui formato e' urn$uuid$...: per accedere verrà
                    // sostituita in href="cid:urn$uuid$..." , con rapporto uno ad uno,
                    // attraverso l'effettivo inserimento del dato raw ivi individuabile.
                    // <Raw xmlns:xop="http://www.w3.org/2004/08/xop/include">
                    // <xop:Include href="cid:urn$uuid$2eb2e1b2-b3b7-4c4a-8042-47e34bcd6c3d"/>
                    // </Raw>

                    List<string> arResponse = new List<string>();

                    int start = -1;
                    int offset = 0;
                    // Each delimiter ends the previous part; the 2 characters skipped after a
                    // delimiter and the 2 dropped before the next are its line breaks. The closing
                    // --uuid:abc-- also matches and ends the last part, and the text before the
                    // first delimiter is discarded.
                    while ((start = respBuffer.IndexOf(boundary, start + 1)) >= 0)
                    {
                        if (offset > 0)
                            arResponse.Add(respBuffer.Substring(offset, start - offset - 2));

                        offset = start + boundary.Length + 2;
                    }

                    // isolate 
                    string soapEnvelope = string.Empty;
                    int soapIndex = -1;
                    // When several parts contain <?xml the last one wins; the returned envelope is
                    // that part from <?xml onward.
                    for (int ndx = 0; ndx < arResponse.Count; ndx++)
                    {
                        string respPart = arResponse[ndx];

                        int xmlStartOffset = respPart.IndexOf("<?xml");
                        if (xmlStartOffset < 0)
                            continue;

                        soapEnvelope = respPart.Substring(xmlStartOffset);
                        soapIndex = ndx;
                    }

                    if (soapIndex < 0)
                        throw new X1V1GatewayException("Nessuna SOAPEnvelope rilevata nella response ricevuta!");

                    // raw individuation
                    // 20 aprile 2018 - gestione array raw Attachment - le chiavi vengono
                    // individuate nel docbody soap tramite href="cid:urn$uuid$ lettura
                    // ASSUNZIONE - metodo attuale primaPart (soap) + dataPart come segue
                    string xopKeyBegin = "<xop:Include";

                    byte[] rawDocData = null;
                    int xopOffset = soapEnvelope.IndexOf(xopKeyBegin);

                    // if raw required...
                    if (xopOffset >= 0)
                    {
                        // 23 is the length of <xop:Include plus a space and href="cid:, so the
                        // offset lands on the content ID, which runs to the next quote.
                        xopOffset += 23;
                        string xopCid = soapEnvelope.Substring(xopOffset,
                          soapEnvelope.IndexOf("\"", xopOffset) - xopOffset);

                        // The ID is URL-decoded and wrapped as a Content-ID header line, the form
                        // used to find the matching part.
                        xopCid = "Content-ID: <" + HttpUtility.UrlDecode(xopCid) + ">";

                        // estraggo la data part da tutti gli arResponse
                        for (int ndx = 0; ndx < arResponse.Count; ndx++)
                        {
                            // solo soap...
                            if (ndx == soapIndex)
                                continue;

                            string rawDataFull = arResponse[ndx];

                            // find the candidate data part
                            foreach (string dataPart in arResponse)
                            {
                                start = dataPart.IndexOf(xopCid);
                                if (start < 0)
                                    continue;

                                start = dataPart.IndexOf("\r\n\r\n");
                                if (start < 0)
                                    break;

                                start += 2;
                                string rawData = dataPart.Substring(start);

                                // substitute soap xop
                                arResponse[ndx] = rawDataFull.Remove(xopOffset, rawDataFull.IndexOf(">", xopOffset) - xopOffset);
                                arResponse[ndx] = rawDataFull.Insert(xopOffset, rawData);
                            }

                            // build raw data stream -> note: da rivedere su uso multiold!
                            start = arResponse[ndx].IndexOf("\r\n\r\n");
                            start += 4;
                            arResponse[ndx] = arResponse[ndx].Substring(start);
                        }
                    }

                    // ricomposto. Note, occorre ricomporre il contenuto del raw!
                    responseEnvelope = soapEnvelope;

                } // end spit with attachment
                else
                    responseEnvelope = ExtractEnvelopeStringFromResponse(respBuffer);
            }
            catch (WebException x)
            {
                // Non-success HTTP statuses and transport errors land here. When there is an error
                // body it is read, its envelope extracted and the fault parsed by SOAP version.
                LogException(x);
                string inputMessg = x.Message;

                string faultcode = string.Empty;
                string faultsubcode = string.Empty;
                string faultstring = string.Empty;
                string faultdetails = string.Empty;

                // gestione eccezione gateway con errori strutturati (faultdetails)
                if (x.Response != null)
                {
                    try
                    {
                        // Get Data
                        using (StreamReader reader = new StreamReader(x.Response.GetResponseStream()))
                        {
                            inputMessg = reader.ReadToEnd();
                        }

                        LogMessage("Response received (exception): " + inputMessg, LoggingLevel.Error);

                        // Cut up SOAP-Envelope
                        string inputSubstring = ExtractEnvelopeStringFromResponse(inputMessg);

                        xmlFaultEnvelope = new XmlDocument();

                        try
                        {
                            // An error body that is not XML yields an exception carrying only the
                            // WebException message.
                            xmlFaultEnvelope.LoadXml(inputSubstring);
                        }
                        catch
                        {
                            throw new X1V1GatewayException("WebException: " + x.Message, x);
                        }


                        // SOAP 1.2 names its fault parts Code/Value, Subcode/Value, Reason/Text
                        // and Detail, while SOAP 1.1 uses faultcode, faultstring and detail;
                        // GetSingleNodeValue matches each step at any depth by local name.
                        XmlNode faultNode = xmlFaultEnvelope.DocumentElement.SelectSingleNode("//*[local-name()='Fault']");

                        if (SoapVers == SoapVersion.SOAP12)
                        {
                            faultcode = GetSingleNodeValue(faultNode, "Code/Value");
                            faultsubcode = GetSingleNodeValue(faultNode, "Code/Subcode/Value");
                            faultstring = GetSingleNodeValue(faultNode, "Reason/Text");

                            // The // path searches the whole document for Detail, not only under
                            // the fault; its inner XML is kept, while the SOAP 1.1 branch keeps
                            // only the text.
                            XmlNode faultDetailsNode = faultNode.SelectSingleNode("//*[local-name()='Detail']");
                            if (faultDetailsNode != null)
                                faultdetails = faultDetailsNode.InnerXml;

                            inputMessg = string.Format("Ritornato fault da X1V1: Code: {0} - SubCode: {1} - Reason: {2} - Detail: {3}",
                                faultcode, faultsubcode, faultstring, faultdetails);
                        }
                        else
                        {
                            faultcode = GetSingleNodeValue(faultNode, "faultcode");
                            faultstring = GetSingleNodeValue(faultNode, "faultstring");

                            XmlNode faultDetailsNode = faultNode.SelectSingleNode("//*[local-name()='detail']");
                            if (faultDetailsNode != null)
                                faultdetails = faultDetailsNode.InnerText;

                            inputMessg = string.Format("Ritornato fault da X1V1: Faultcode: {0} - Faultstring: {1} - Detail: {2}",
                                faultcode, faultstring, faultdetails);
                        }
                    }
                    catch (X1V1GatewayException) { throw; }
                    catch { }
                }

                // Other parsing errors are ignored above, so the message is the formatted fault,
                // the raw error body, or the WebException message when there was no body; the
                // fault fields also travel in the thrown exception.
                responseEnvelope = inputMessg;
                // eccezione static error
                throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.X1V1,
                    inputMessg, x, faultstring: faultstring, faultcode: faultcode, faultsubcode: faultsubcode, faultdetail: faultdetails);
            }
            catch (X1V1GatewayException) { throw; }
            catch (Exception ex)
            {
                LogException(ex);
                throw;
            }
            finally
            {
                // Closes the reader and the response on every path, errors included.
                if (sr != null)
                    sr.Close();

                if (this.webresponse != null)
                    this.webresponse.Close();
            }

            return responseEnvelope;
        }

        /// <summary>
        /// Effettua il parsing del message di input 
        /// fino ad isolare soltanto e soltato la SOAP-Envelope
        /// </summary>
        /// <param name="InputMessage">messaggio di input</param>
        /// <returns>discriminante per soap attachment</returns>
        protected string ExtractEnvelopeStringFromResponse(string InputMessage)
        {
            // kick-in per infaustica x1v1 -> il messaggio da ritornare e' puro XML: 
            // non modificare questo comportamento invasivo. Quasi standard da x1v1

            XmlDocument xmldoc = new XmlDocument();
            // A body that already parses as XML is returned as it is. Otherwise the text from the
            // first <?xml to the last > is cut out and must parse, or the XmlException propagates.
            // With no <?xml, or no > after it, the input comes back unchanged; "junk<?xml
            // version='1.0'?><e/>\r\n--b--" yields "<?xml version='1.0'?><e/>".
            try
            {
                xmldoc.LoadXml(InputMessage);
                return InputMessage;
            }
            catch
            {
                int startPos = InputMessage.IndexOf("<?xml");
                int endPos = InputMessage.LastIndexOf('>');

                if (startPos >= 0 && endPos > startPos)
                {
                    // Cut up SOAP-Envelope
                    string inputSubstring = InputMessage.Substring(startPos, (endPos - startPos) + 1);

                    xmldoc.LoadXml(inputSubstring);

                    return inputSubstring;
                }

                return InputMessage;
            }
        }

        /// <summary>
        /// Case-insensitive Regex.Replace in which Pattern is a regex and Replacement is a
        /// replacement string, so $ in it refers to groups. On failure it throws with ParameterDesc
        /// and the pattern in the message; when ThrowExceptionOnError is false it logs and returns
        /// an empty string instead of the input.
        /// </summary>
        internal string RegexReplace(string Input, string Pattern, string Replacement, string ParameterDesc, bool ThrowExceptionOnError = true)
        {
            string res = string.Empty;

            try
            {
                res = Regex.Replace(Input, Pattern, Replacement, RegexOptions.IgnoreCase);
            }
            catch (Exception ex)
            {
                string msg = String.Format("Errore sul parametro '{0}' ({1})", ParameterDesc, Pattern);
                if (ThrowExceptionOnError)
                    throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client, msg, ex);

                LogException(msg);
            }

            return res;
        }

        internal static string GetSingleNodeValue(XmlNode ParentNode, string Path)
        {
            if (ParentNode == null)
                return null;

            string[] pathParts = Path.Split('/');

            string myXPath = ".";
            foreach (string pathPart in pathParts)
                myXPath += String.Format("//*[local-name()='{0}']", pathPart);

            XmlNode targetNode = ParentNode.SelectSingleNode(myXPath);
            if (targetNode != null)
                return targetNode.InnerText;
            else
                return null;
        }

        private static string GetExecutingAbsolutePath()
        {
            // Path al file di config dove andare a prendere le configurazioni.
            string myAssemblyPath = Assembly.GetExecutingAssembly().CodeBase;

            // Intanto riprendo il path dell'assembly eseguito
            UriBuilder uri = new UriBuilder(myAssemblyPath);
            // La codebase è comunque sempre un URI quindi in path abbiamo come prefisso
            // file:// che non utilizzo.
            // Per ottenere il path corretto dal quale andare ad aprire il file
            // di configurazione ottengo il path assoluto
            string path = Uri.UnescapeDataString(uri.Path);
            // Ritorno il path assoluto della dll eseguita.

            return Path.GetDirectoryName(path) + @"\";
        }

        private static int IndexOf(byte[] data, byte[] pattern)
        {
            if (pattern.Length > data.Length)
                return -1;

            for (int ndxData = 0; ndxData < data.Length; )
            {
                int ndx = 0;
                for (; ndx < pattern.Length; ndx++)
                {
                    if (pattern[ndx] != data[ndxData])
                        break;
                }

                ndxData++;
                if (ndx == pattern.Length)
                    return ndxData - pattern.Length;

                if (ndx == 0)
                    ndxData++;
            }

            return -1;
        }
        #region metodi accessori

        /// <summary>
        /// Single helper di validazione parametri in SendSoapMessage
        /// </summary>
        /// <param name="CallingFnct"></param>
        /// <param name="ParName"></param>
        protected void ThrowMissingParameterException(string CallingFnct, string ParName)
        {
            // Always throws, as a client-side error naming the calling function and the missing
            // parameter.
            throw new X1V1GatewayException(ExceptionLevel.Error, ExceptionOrigin.Client,
                string.Format("{0}: parametro {1} non configurato, impossibile procedere", CallingFnct, ParName));
        }
        #endregion
    }
}
