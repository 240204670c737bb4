/*
 * Builds, sends and interprets SOAP messages that carry a SAML 2 assertion in a WS-Security
 * header. GetAssertion creates the assertion object. GetSoapMessage turns it into XML through
 * GetSignedAssertionString, optionally signs it with AddSignature or a caller delegate, and wraps
 * the request body with WS-Addressing To, Action and MessageID headers. SendSoapMessage posts the
 * resulting string with a client certificate through HttpPost, and ParseSoapResponse turns the
 * reply text into a SoapResponseResult with a list of SoapIssue entries. HttpPost, like
 * JwtTokenEvralia, rewrites process-wide ServicePointManager settings on each call.
 */
using Eu.Teltaza.MilleCommons.Utility;
using MilleFSE;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Linq;
using Utility;
using CommonUtils.Utils.FSEINI;
using X509CertificatesValidation;
using CommonUtils.Utils;
using Eu.Teltaza.MilleCommons.Business.CDA;

namespace SoapManager
{
    /// <summary>
    /// One problem found in a reply. Code is either whatever the server sent or one of the fixed
    /// codes ParseSoapResponse creates itself, such as NO_RESPONSE, UNKNOWN_RESPONSE or
    /// PARSE_ERROR.
    /// </summary>
    public sealed class SoapIssue
    {
        public string Code { get; set; }        // es. 7002, XDSDocumentUniqueIdError, BZ_R002, ecc.
        public Severity Severity { get; set; }  // Error | Warning | Info
        public string Description { get; set; }
    }

    /// <summary>
    /// Outcome of ParseSoapResponse. IsSuccess is set by the parser and is not computed from
    /// Issues, so a successful result can still carry warnings.
    /// </summary>
    public sealed class SoapResponseResult
    {
        public bool IsSuccess { get; set; }
        public string TraceId { get; set; }
        public string Status { get; set; } // es. Success, Failure, Fault, Unknown
        public List<SoapIssue> Issues { get; set; } = new List<SoapIssue>();

        /// <summary>
        /// Issues starts as an empty list, so these return false when the parser adds nothing, as
        /// long as no caller assigns null.
        /// </summary>
        public bool HasErrors => Issues.Any(i => i.Severity == Severity.Error);
        public bool HasWarnings => Issues.Any(i => i.Severity == Severity.Warning);

        /// <summary>
        /// Returns the first error if there is one, otherwise the first issue of any severity, or
        /// null when Issues is empty. For example, [Warning W1, Error E1] gives E1, and [Warning
        /// W1] gives W1.
        /// </summary>
        public SoapIssue PrimaryError =>
            Issues.FirstOrDefault(i => i.Severity == Severity.Error) ??
            Issues.FirstOrDefault();
    }

    internal static class SoapManager
    {
        #region ========== PROPRIETA' PROGETTO ==========

        /// <summary>
        /// Id progetto del quale viene utilizzato l'applicativo: può influenzare l'utilizzo delle funzioni
        /// </summary>
        public static string ProjectId { get; set; }
        #endregion

        /// <summary>
        /// Caso evralia: non bisogna inserire nell'assertion la signature
        /// </summary>
        /// <param name="assertionXml"></param>
        /// <param name="certificateToSignAssertion"></param>
        /// <param name="inclusiveNamespacesPrefixList"></param>
        /// <returns></returns>
        public static XmlDocument GetSignedAssertionXml(XmlDocument assertionXml, X509Certificate2 certificateToSignAssertion,
        bool addKeyInfo, DelegateLogHelper logHelper = null, string signatureMethod = null, string digestMethod = null,
        string canonicalizationMethod = null, string inclusiveNamespacesPrefixList = null, bool usePrivateKeySignatureAlgorithm = false, DelegateFunction_SignAssertion SignAssertionFunction = null)
        {

            // A supplied delegate takes precedence and its return value replaces the document.
            // Without a delegate, the built-in signer runs only when a certificate is given,
            // editing the document in place. With neither, the document is returned unsigned.
            if (SignAssertionFunction != null)
            {
                assertionXml = SignAssertionFunction.Invoke(assertionXml, certificateToSignAssertion);
            }
            else if (certificateToSignAssertion != null)
            {
                AddSignature
                (assertionXml, certificateToSignAssertion, addKeyInfo, logHelper, signatureMethod, digestMethod,
                canonicalizationMethod, inclusiveNamespacesPrefixList, usePrivateKeySignatureAlgorithm);
            }

            return assertionXml;
        }

        /// <summary>
        /// Crezione assertion di base da firmare per fse jalvebex(con modulo spid/cie) o regione emilia/toscana
        /// </summary>
        /// <param name="issuer"></param>
        /// <param name="subject"></param>
        /// <param name="validityMinutes"></param>
        /// <param name="authnStatement"></param>
        /// <param name="attributeStatements"></param>
        /// <returns></returns>
        public static System.IdentityModel.Tokens.Saml2Assertion GetAssertion(string issuer,
            string subject, int validityMinutes, string authnStatement,
            List<(string name, string value, string nameFormat, string attributeValueXsiType)> attributeStatements)
        {
            // NotBefore and NotOnOrAfter both come from local DateTime.Now at creation. For
            // example, with validityMinutes 5 and a build at 10:00, the window runs from 10:00 to
            // 10:05. A blank subject leaves Subject null.
            var assertion = new System.IdentityModel.Tokens.Saml2Assertion(
            new System.IdentityModel.Tokens.Saml2NameIdentifier(issuer))
            {
                Conditions = new System.IdentityModel.Tokens.Saml2Conditions()
                {
                    NotBefore = DateTime.Now,
                    NotOnOrAfter = DateTime.Now.AddMinutes(validityMinutes),
                },
                Subject = !string.IsNullOrWhiteSpace(subject) ? new System.IdentityModel.Tokens.Saml2Subject(
                    new System.IdentityModel.Tokens.Saml2NameIdentifier(subject)) : null,
            };

            // When authnStatement is given it must be an absolute URI, because new Uri throws
            // otherwise. A blank value skips the authentication statement.
            if (!string.IsNullOrWhiteSpace(authnStatement))
            {
                assertion.Statements.Add(new System.IdentityModel.Tokens.Saml2AuthenticationStatement(
               new System.IdentityModel.Tokens.Saml2AuthenticationContext(
                   new Uri(authnStatement))));
            }

            // Each tuple becomes one attribute with a single value. nameFormat goes through new
            // Uri, so it must be an absolute URI, and a null attributeStatements list throws in
            // Select.
            assertion.Statements.Add(new System.IdentityModel.Tokens.Saml2AttributeStatement(

                 attributeStatements.Select((att) =>
                   new System.IdentityModel.Tokens.Saml2Attribute(att.name, att.value)
                   {
                       NameFormat = new Uri(att.nameFormat),
                       AttributeValueXsiType = att.attributeValueXsiType
                   })
               ));

            return assertion;
        }

        /// <summary>
        /// Crezione SOAP Message XML per fse jalvebex
        /// </summary>
        /// <param name="bodyContent"></param>
        /// <param name="assertion"></param>
        /// <param name="soapVersion"></param>
        /// <param name="certificateToSignAssertion"></param>
        /// <param name="addKeyInfoToAssertion"></param>
        /// <param name="action"></param>
        /// <param name="to"></param>
        /// <param name="logHelper"></param>
        /// <param name="signatureMethod"></param>
        /// <param name="digestMethod"></param>
        /// <param name="canonicalizationMethod"></param>
        /// <param name="inclusiveNamespacesPrefixList"></param>
        /// <param name="usePrivateKeySignatureAlgorithm"></param>
        /// <param name="delegateFunction_ModifyAssertionBeforeSignature"></param>
        /// <param name="delegateFunction_SignAssertion"></param>
        /// <param name="messageId"></param>
        /// <returns></returns>
        public static string GetSoapMessage(string bodyContent
            , System.IdentityModel.Tokens.Saml2Assertion assertion, MessageVersion soapVersion,
            X509Certificate2 certificateToSignAssertion, bool addKeyInfoToAssertion, string action, string to,
            DelegateLogHelper logHelper = null, string signatureMethod = null, string digestMethod = null,
             string canonicalizationMethod = null, string inclusiveNamespacesPrefixList = null, bool usePrivateKeySignatureAlgorithm = false, DelegateFunction_ModifyAssertionBeforeSignature delegateFunction_ModifyAssertionBeforeSignature = null,
             DelegateFunction_SignAssertion delegateFunction_SignAssertion = null, string messageId = null)
        {

            // bodyContent must be well-formed XML with a single root element, or LoadXml throws.
            // That element becomes the body in the requested soapVersion.
            var soapReq = CreateSoapRequest(bodyContent, soapVersion);

            // The assertion is serialized and signed on its own before being placed in the header,
            // so any signature covers the assertion and not the envelope.
            XmlElement assertionXml = GetSignedAssertionString(assertion, certificateToSignAssertion, addKeyInfoToAssertion,
                logHelper, signatureMethod, digestMethod,
             canonicalizationMethod, inclusiveNamespacesPrefixList, usePrivateKeySignatureAlgorithm, delegateFunction_ModifyAssertionBeforeSignature, delegateFunction_SignAssertion);

            // To is created with mustUnderstand set to true, while Action and MessageID use the
            // default.
            var to1Header = MessageHeader.CreateHeader("To", "http://www.w3.org/2005/08/addressing", to, true);
            soapReq.Headers.Add(to1Header);

            var actionHeader = MessageHeader.CreateHeader("Action", "http://www.w3.org/2005/08/addressing", action);
            soapReq.Headers.Add(actionHeader);

            // When messageId is null, a new urn:uuid value is generated, so separate calls without
            // an ID get different MessageID values.
            var messageIdHeader = MessageHeader.CreateHeader("MessageID", "http://www.w3.org/2005/08/addressing", messageId ?? $"urn:uuid:{Guid.NewGuid()}");
            soapReq.Headers.Add(messageIdHeader);

            // The Security header contains the assertion element directly; no timestamp or
            // message-level signature is added here.
            var securityHeader = MessageHeader.CreateHeader("Security", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd", assertionXml);
            soapReq.Headers.Add(securityHeader);

            var resultRequest = new StringBuilder();
            // Because the writer targets a StringBuilder, the returned text is a .NET string and
            // the UTF8 setting does not change it. OmitXmlDeclaration makes the output begin at
            // the Envelope element.
            using (var xmlWriter = System.Xml.XmlWriter.Create(resultRequest, new System.Xml.XmlWriterSettings() { Encoding = Encoding.UTF8, OmitXmlDeclaration = true }))
                soapReq.WriteMessage(xmlWriter);

            return resultRequest.ToString();
        }

        /// <summary>
        /// <para> 
        /// Metodo per invocare un qualsiasi servizio che utilizzi il protocollo soap
        /// </para>
        /// <para>
        /// Attenzione: Il primo tentativo di comunicazione contiene sempre un errore relativo all'ssl. Nella comunicazione con Evralia Cda Xdv viene comunque restituito il risultato corretto, invece nella comunicazione con Evralia Subject Role Management bisogna eseguire due volte l'invio della richiesta.
        /// </para>
        /// <para>
        /// Il timeout viene impostato nelle chiamate VitaSicura perchè il timeout di default medio della richiesta è circa 3 secondi
        /// </para>
        /// </summary>
        /// <param name="requestUri"></param>
        /// <param name="soapMessageXml"></param>
        /// <param name="certificateToAuthenticate"></param>
        /// <param name="action"></param>
        /// <param name="async"></param>
        /// <param name="soapVersion"></param>
        /// <param name="timeout"></param>
        /// <param name="logHelper"></param>
        /// <returns></returns>
        public static async Task<string> SendSoapMessage(string requestUri, string soapMessageXml,
            X509Certificate2 certificateToAuthenticate, string action, bool async = false, Utility.SoapClient.SoapVersion soapVersion = Utility.SoapClient.SoapVersion.Soap12, int timeout = 60, string serviceNameForLog = null,
             DelegateLogHelper logHelper = null)
        {
            // HttpPost returns the response without checking its status code, so error replies
            // also reach this point.
            var response = await HttpPost(requestUri, soapMessageXml, certificateToAuthenticate, action, async, soapVersion, timeout, serviceNameForLog, logHelper);
            var responseString = await response.Content.ReadAsStringAsync();
            // An empty body is replaced by the JSON form of the HttpResponseMessage, so callers
            // receive the status and headers instead of an empty string. Passed to
            // ParseSoapResponse, that JSON fails XML parsing and produces PARSE_ERROR.
            if (string.IsNullOrWhiteSpace(responseString))
            {
                responseString = JsonConvert.SerializeObject(response);
            }
            return responseString;
        }

        /// <summary>
        /// Classifies a reply in a fixed order: empty text, then a SOAP 1.2 Fault, then a
        /// RegistryResponse anywhere in the tree, then an unknown fallback. Any exception,
        /// malformed XML included, becomes a ParseError result instead of propagating.
        /// </summary>
        public static SoapResponseResult ParseSoapResponse(string response)
        {
            // Only the SOAP 1.2 namespace is checked for faults. A SOAP 1.1 Fault is therefore not
            // treated as a fault and falls through to the later branches.
            XNamespace SOAP12 = "http://www.w3.org/2003/05/soap-envelope"; // SOAP 1.2

            if (string.IsNullOrWhiteSpace(response))
                return new SoapResponseResult
                {
                    IsSuccess = false,
                    Status = "NoResponse",
                    Issues = new List<SoapIssue>
                    {
                        new SoapIssue { Code = "NO_RESPONSE", Severity = Severity.Error, Description = "No response received from server." }
                    }
                };

            try
            {
                var doc = XDocument.Parse(response);
                // traceId is matched by local name at any depth, ignoring namespace. The first
                // match wins, and the value stays null when none exists.
                var root = doc.Descendants().FirstOrDefault(e => e.Name.LocalName == "traceId");
                string traceId = root?.Value;

                // ============ SOAP Fault (SOAP1.2) ============
                var fault = doc.Descendants(SOAP12 + "Fault").FirstOrDefault();
                if (fault != null)
                {
                    // Only the first Text under Reason is read, so when several language variants
                    // exist the first one is used.
                    var reason = fault.Element(SOAP12 + "Reason")?.Element(SOAP12 + "Text")?.Value;

                    // Preferisci il codice applicativo (<u:ErrorCode>) se presente
                    var code =
                        fault.Element(SOAP12 + "Detail")?.Descendants().FirstOrDefault(e => e.Name.LocalName == "ErrorCode")?.Value
                        ?? fault.Element(SOAP12 + "Code")?.Value
                        ?? "FAULT";

                    // Without an ErrorCode, the code falls back to the Value of Code, which joins
                    // the text of its Value and any Subcode into one string. The message follows
                    // the same order: a Description anywhere under Detail, then the Reason text,
                    // then a fixed default.
                    var message =
                        fault.Element(SOAP12 + "Detail")?.Descendants().FirstOrDefault(e => e.Name.LocalName == "Description")?.Value
                        ?? reason
                        ?? "Unknown SOAP fault.";

                    // A fault always gives exactly one Error issue and IsSuccess false.
                    return new SoapResponseResult
                    {
                        IsSuccess = false,
                        TraceId = traceId,
                        Status = "Fault",
                        Issues = new List<SoapIssue>
                        {
                            new SoapIssue { Code = code, Severity = Severity.Error, Description = message }
                        }
                    };
                }

                // ============ RegistryResponse (ebRS wrapper) ============
                var registry = doc.Descendants().FirstOrDefault(e => e.Name.LocalName == "RegistryResponse");
                // Matched by local name only, so the first RegistryResponse at any depth and in
                // any namespace is used.
                if (registry != null)
                {
                    // status is compared only by its ending, such as ":Success". A missing
                    // attribute becomes "Unknown", which matches no suffix and so leads to
                    // failure.
                    var status = registry.Attribute("status")?.Value ?? "Unknown";

                    var issues = registry.Descendants()
                        .Where(e => e.Name.LocalName == "RegistryError")
                        .Select(e =>
                        {
                            // An explicit severity ending in ":Warning" maps to Warning, and any
                            // other explicit value maps to Error. Without the attribute, severity
                            // follows the overall status: Warning when it ends in ":Success",
                            // Error otherwise. Info is never produced here.
                            var sev = e.Attribute("severity")?.Value;
                            Severity mapped =
                                sev != null ? (sev.EndsWith(":Warning", StringComparison.OrdinalIgnoreCase) ? Severity.Warning : Severity.Error) :
                                (status.EndsWith(":Success", StringComparison.OrdinalIgnoreCase) ? Severity.Warning /* ok con warning */ : Severity.Error);

                            // codeContext is preferred as the description, then the element's own
                            // text. A blank result becomes "Registry error".
                            var codeContext = e.Attribute("codeContext")?.Value;
                            var desc = !string.IsNullOrWhiteSpace(codeContext) ? codeContext.Trim() : e.Value?.Trim();

                            return new SoapIssue
                            {
                                Code = e.Attribute("errorCode")?.Value,
                                Severity = mapped,
                                Description = string.IsNullOrWhiteSpace(desc) ? "Registry error" : desc
                            };
                        })
                        .ToList();

                    // Success means status ends in ":Success" whatever the issues are, or ends in
                    // ":PartialSuccess" with no Error issue. For example, PartialSuccess with only
                    // warnings succeeds, PartialSuccess with one Error does not, and a status
                    // ending in ":Failure" never succeeds.
                    bool hasErrors = issues.Any(i => i.Severity == Severity.Error);
                    bool success = status.EndsWith(":Success", StringComparison.OrdinalIgnoreCase)
                                || (status.EndsWith(":PartialSuccess", StringComparison.OrdinalIgnoreCase) && !hasErrors);

                    return new SoapResponseResult
                    {
                        IsSuccess = success,
                        TraceId = traceId,
                        Status = status,
                        Issues = issues
                    };
                }

                // ============ Fallback ============
                return new SoapResponseResult
                {
                    IsSuccess = false,
                    TraceId = traceId,
                    Status = "Unknown",
                    Issues = new List<SoapIssue>
                    {
                        new SoapIssue { Code = "UNKNOWN_RESPONSE", Severity = Severity.Error, Description = "Unrecognized SOAP body." }
                    }
                };
            }
            catch (Exception ex)
            {
                // TraceId stays null here even if it was already found, because traceId is
                // declared inside the try block. Only the exception message is kept.
                return new SoapResponseResult
                {
                    IsSuccess = false,
                    Status = "ParseError",
                    Issues = new List<SoapIssue>
                    {
                        new SoapIssue { Code = "PARSE_ERROR", Severity = Severity.Error, Description = ex.Message }
                    }
                };
            }
        }


        /// <summary>
        /// Loads the body text into a DOM and passes its root element to Message.CreateMessage with
        /// a null action. GetSoapMessage adds the addressing headers afterwards.
        /// </summary>
        private static Message CreateSoapRequest(string bodyContent, MessageVersion soapVersion)
        {
            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(bodyContent);

            var xmlNodeReader = new XmlNodeReader(xmlDoc.DocumentElement);
            return Message.CreateMessage(soapVersion, null, xmlNodeReader);
        }

        /// <summary>
        /// Returns the root element of a new XmlDocument holding the serialized assertion. A
        /// delegate may change that document first, and it may then be signed.
        /// </summary>
        private static XmlElement GetSignedAssertionString(System.IdentityModel.Tokens.Saml2Assertion assertion,
            X509Certificate2 certificateToSignAssertion, bool addKeyInfo, DelegateLogHelper logHelper = null, string signatureMethod = null,
            string digestMethod = null, string canonicalizationMethod = null, string inclusiveNamespacesPrefixList = null,
            bool usePrivateKeySignatureAlgorithm = false, DelegateFunction_ModifyAssertionBeforeSignature ModifyAssertionBeforeSignature = null, DelegateFunction_SignAssertion SignAssertion = null)
        {
            var assertionXmlDoc = new XmlDocument();
            using (var writer = assertionXmlDoc.CreateNavigator().AppendChild())
            {
                // The token handler writes the assertion XML into the empty document through the
                // navigator's writer. Closing the writer commits the nodes before the document is
                // read.
                new System.IdentityModel.Tokens.Saml2SecurityTokenHandler().WriteToken(writer, new System.IdentityModel.Tokens.Saml2SecurityToken(assertion));
                writer.Close();
            }

            // The modify delegate runs before signing, so its changes are covered by any
            // signature. Its return value replaces the document.
            if (ModifyAssertionBeforeSignature != null)
            {
                assertionXmlDoc = ModifyAssertionBeforeSignature.Invoke(assertionXmlDoc);
            }

            // A sign delegate replaces the built-in signer even when the certificate is null; the
            // certificate is passed to it unchanged.
            if (SignAssertion != null)
            {
                assertionXmlDoc = SignAssertion.Invoke(assertionXmlDoc, certificateToSignAssertion);
            }
            //In caso di regionale e non soap firmato dentro a assertion (non viene utilizzata da evralia così da semplificare)
            else if (certificateToSignAssertion != null)
            {
                AddSignature(assertionXmlDoc, certificateToSignAssertion, addKeyInfo, logHelper, signatureMethod, digestMethod,
                canonicalizationMethod, inclusiveNamespacesPrefixList, usePrivateKeySignatureAlgorithm);
            }

            return assertionXmlDoc.DocumentElement;
        }

        /// <summary>
        /// Builds an enveloped XML-DSig signature that references the root's ID and inserts it into
        /// the Assertion right after Issuer, editing the document in place. A null document or
        /// certificate returns without signing.
        /// </summary>
        private static void AddSignature(XmlDocument assertionXmlDoc, X509Certificate2 signCertificate, bool addKeyInfo, DelegateLogHelper logHelper = null, string signatureMethod = null,
            string digestMethod = null, string canonicalizationMethod = null, string inclusiveNamespacesPrefixList = null, bool usePrivateKeySignatureAlgorithm = false)
        {
            if (assertionXmlDoc == null || signCertificate == null)
            {
                return;
            }

            var signedXml = new SignedXml(assertionXmlDoc);
            // The certificate must carry its private key. Without it SigningKey is null, and
            // ComputeSignature fails.
            signedXml.SigningKey = signCertificate.PrivateKey;

            if (!string.IsNullOrWhiteSpace(signatureMethod))
            {
                // A caller-given algorithm URI is used as is. Otherwise GetSignatureAlgorithm
                // derives one.
                signedXml.SignedInfo.SignatureMethod = signatureMethod;
            }
            else
            {
                signedXml.SignedInfo.SignatureMethod = GetSignatureAlgorithm(signCertificate, usePrivateKeySignatureAlgorithm);
            }

            // A blank canonicalizationMethod leaves the SignedInfo default in place.
            if (!string.IsNullOrWhiteSpace(canonicalizationMethod))
            {
                signedXml.SignedInfo.CanonicalizationMethod = canonicalizationMethod;
            }

            // The reference URI is "#" plus the root's ID attribute. For example, ID "_abc" gives
            // "#_abc", which SignedXml resolves by searching for an element carrying that ID.
            var id = assertionXmlDoc.DocumentElement.GetAttribute("ID");
            var referenceAssertion = new Reference("#" + id);

            if (!string.IsNullOrWhiteSpace(digestMethod))
            {
                referenceAssertion.DigestMethod = digestMethod;
            }

            // The enveloped transform leaves the Signature element out of the digest. This is
            // needed because the signature is inserted inside the assertion it signs.
            var xmlDsigEnvelopedSignatureTransform = new XmlDsigEnvelopedSignatureTransform();
            referenceAssertion.AddTransform(xmlDsigEnvelopedSignatureTransform);

            // Exclusive canonicalization with the given prefix list is added only when a list is
            // supplied. Without it the reference has only the enveloped transform.
            if (!string.IsNullOrWhiteSpace(inclusiveNamespacesPrefixList))
            {
                var xmlDsigExcC14NTransform = new XmlDsigExcC14NTransform()
                {
                    InclusiveNamespacesPrefixList = inclusiveNamespacesPrefixList
                };
                referenceAssertion.AddTransform(xmlDsigExcC14NTransform);
            }

            signedXml.AddReference(referenceAssertion);

            // When requested, the signing certificate is embedded in KeyInfo so a verifier can
            // take the public key from the message.
            if (addKeyInfo)
            {
                var keyInfo = new KeyInfo();
                keyInfo.AddClause(new KeyInfoX509Data(signCertificate));
                signedXml.KeyInfo = keyInfo;
            }

            //se c'è stato un errore allora non intercetta, lo intercetto io
            try
            {
                signedXml.ComputeSignature();
            }
            catch (Exception ex)
            {
                // The failure is logged before the exception leaves the method.
                logHelper?.LogError("Firma fallita (" + ex.Message + ")", ex);
                throw ex;
            }


            // Both XPath lookups use local-name(), so prefixes and namespaces do not matter. The
            // first Assertion and first Issuer in the document are used, and the Signature lands
            // directly after Issuer, where the SAML schema places it.
            var signedXmlElement = signedXml.GetXml();
            assertionXmlDoc.SelectSingleNode("//*[local-name()='Assertion']").InsertAfter(signedXmlElement, assertionXmlDoc.SelectSingleNode("//*[local-name()='Issuer']"));
        }

        /// <summary>
        /// Picks an RSA XML-DSig signature URI. When requested, it uses the private key's own
        /// algorithm if that is one of the four listed URIs. Otherwise it maps the certificate's
        /// signature OID, which describes how the issuer signed the certificate. For example, OID
        /// 1.2.840.113549.1.1.11 gives rsa-sha256.
        /// </summary>
        private static string GetSignatureAlgorithm(X509Certificate2 signCertificate, bool usePrivateKeySignatureAlgorithm = false)
        {
            // 2) Usa l’algoritmo della PrivateKey se richiesto ed è valido
            if (usePrivateKeySignatureAlgorithm && new[]
            {
                "http://www.w3.org/2000/09/xmldsig#rsa-sha1",
                "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256",
                "http://www.w3.org/2001/04/xmldsig-more#rsa-sha384",
                "http://www.w3.org/2001/04/xmldsig-more#rsa-sha512"
            }.Contains(signCertificate.PrivateKey?.SignatureAlgorithm))
            {
                return signCertificate.PrivateKey?.SignatureAlgorithm;
            }

            // 3) Mappa l’OID del certificato a URI XMLDSig
            switch (signCertificate.SignatureAlgorithm.Value)
            {
                case "1.2.840.113549.1.1.5":   // SHA1withRSA
                    return "http://www.w3.org/2000/09/xmldsig#rsa-sha1";
                case "1.2.840.113549.1.1.11":  // SHA256withRSA
                    return "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";
                case "1.2.840.113549.1.1.12":  // SHA384withRSA
                    return "http://www.w3.org/2001/04/xmldsig-more#rsa-sha384";
                case "1.2.840.113549.1.1.13":  // SHA512withRSA
                    return "http://www.w3.org/2001/04/xmldsig-more#rsa-sha512";
                // Any OID not listed, including non-RSA ones, falls back to the RSA-SHA1 URI.
                default:
                    return "http://www.w3.org/2000/09/xmldsig#rsa-sha1";
            }
        }

        /// <summary>
        /// Posts the SOAP text with a client certificate and logs the message, the request object,
        /// the reply body and the response object. It returns the response whatever its status
        /// code.
        /// </summary>
        private static async Task<HttpResponseMessage> HttpPost(string requestUri, string soapMessageXml,
            X509Certificate2 certificate, string action, bool async, Utility.SoapClient.SoapVersion soapVersion = Utility.SoapClient.SoapVersion.Soap12, int timeout = 60, string serviceName = null, DelegateLogHelper logHelper = null)
        {
            // Both settings are process-wide and overwrite what other code set, including
            // JwtTokenEvralia.CallJwtService. The callback accepts a server certificate only when
            // there are no policy errors.
            ServicePointManager.ServerCertificateValidationCallback = (c, d, e, g) =>
            {
                return g == SslPolicyErrors.None;
            };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls13;

            // The handler is disposed together with the HttpClient when the using block ends.
            var requestHandler = new WebRequestHandler();
            requestHandler.ClientCertificates.Add(certificate);

            using (var httpClient = new HttpClient(requestHandler))
            {
                // HttpClient.Timeout is in seconds here, unlike the milliseconds used by
                // JwtTokenEvralia.
                httpClient.Timeout = TimeSpan.FromSeconds(timeout); ;
                // The request below is built with the full requestUri, so BaseAddress does not
                // change where it goes.
                httpClient.BaseAddress = new Uri(requestUri);

                HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, requestUri);

                // Content type follows the SOAP version: application/soap+xml for SOAP 1.2 and
                // text/xml for any other value.
                request.Content = new StringContent(soapMessageXml, Encoding.UTF8, Utility.SoapClient.SoapVersion.Soap12.Equals(soapVersion) ? "application/soap+xml" : "text/xml");

                // The SOAPAction header is sent only for SOAP 1.1. For 1.2, the action travels in
                // the Action header that GetSoapMessage puts in the envelope.
                if (Utility.SoapClient.SoapVersion.Soap11.Equals(soapVersion))
                {
                    request.Headers.Add("SOAPAction", action);
                }

                logHelper?.LogRequest(soapMessageXml, serviceName ?? action, ".xml");
                logHelper?.LogRequest(JsonConvert.SerializeObject(request), $"HttpRequestMessage_for_{serviceName ?? action}", ".xml");

                HttpResponseMessage response;
                // Non-success status codes do not throw in either branch. A transport failure,
                // however, surfaces as an AggregateException when blocking on Wait, and as the
                // inner exception when awaited.
                if (async)
                {
                    response = await httpClient.SendAsync(request);
                }
                else
                {
                    var result = httpClient.SendAsync(request);
                    result.Wait();
                    response = result.Result;
                }

                // SendAsync with the default completion option buffers the body, so
                // SendSoapMessage can read the content again after this method returns.
                logHelper?.LogResponse(await response.Content.ReadAsStringAsync(), serviceName ?? action, ".xml");
                logHelper?.LogResponse(JsonConvert.SerializeObject(response), $"HttpResponseMessage_for_{serviceName ?? action}", ".xml");

                return response;
            }
        }
    }

}
