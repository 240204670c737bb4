/*
 * Obtains Cohesion credentials from a SOAP web service and builds an attribute assertion from them
 * through X1V1. GetFedCohesionToken and GetFedCohesionProfile resolve the service URL through X1V1
 * and call the service. When the result is empty, they log the traced request with password and
 * PIN masked, and return the value MilleUtils.GetValue reads from the traced error response.
 * GetAttributeAssertion wraps a Cohesion value in a Security XML element via getAssertionFormat,
 * posts it to an X1V1 handler through DoTokenSignature, and returns the Security node of the reply
 * as a token. Both service calls change process-wide ServicePointManager settings before
 * connecting.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

using Eu.Teltaza.X1V1Gateway;
using Eu.Teltaza.MilleCommons.Utility;
using log4net;

using Calsavio.FSE.it.calsavio.regione.cohesion2sviluppo;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Reflection;

namespace Calsavio.FSE
{
    public class Security
    {
        /// <summary>
        /// Log4Net
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(Security));

        /// <summary>
        /// Calls getSAMLAssertion when type is CohesionType.TOKEN and getCohesionProfile for any
        /// other value. Exceptions from the lookup or the call are only logged, so an empty result
        /// switches to reading an error value from the traced response.
        /// </summary>
        public static string GetFedCohesionToken(string username, string password,string pin, string projectId, string regionCode, CohesionType type)
        {
            // Replaces the process-wide certificate callback so HTTPS connections are accepted
            // only when SslPolicyErrors is None; this and the TLS 1.2 setting apply to every later
            // request in the AppDomain, not just this call.
            ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            string toReturn = string.Empty;
            string PDFXml = string.Empty;
            try
            {
                // Default endpoint, kept when the X1V1 lookup yields null or an empty string.
                string url = @"https://cohesion-test.example/CohesionCl_WS/Cohesion/Authentication/WS/CoesionAuth_FE_WS.asmx";
                string resource = "wsCohesionServices";
                // A non-string result makes the cast below throw InvalidCastException, which the
                // catch logs, leaving toReturn empty.
                object x1v1RegionConfigurationURL = X1V1Gateway.X1V1GatewayUtils.GetX1V1Resource("RegionConfigurationURL", resource, projectId, regionCode);

                if (!string.IsNullOrEmpty((string)x1v1RegionConfigurationURL))
                {
                    url = (string)x1v1RegionConfigurationURL;
                    logger.Info($"#Calsavio | GetFedCohesionToken() | URL TROVATA SU X1V1 : {url}");
                }
                else
                {
                    logger.Info($"#Calsavio | GetFedCohesionToken() | URL NON TROVATA SU X1V1 : {url}");
                }

                WS s = new Calsavio.FSE.it.calsavio.regione.cohesion2sviluppo.WS();
                s.Url = url;

                logger.Debug("#Calsavio | GetFedCohesionToken() | Effettuo la getSAMLAssertion tramite WS");
                if (type == CohesionType.TOKEN)          
                    toReturn = s.getSAMLAssertion(username, password, pin, "");
                else
                    toReturn = s.getCohesionProfile(username, password, pin, "");


            }
            catch (Exception e)
            {
                logger.Error(e);
            }
            finally
            {
                logger.Debug("#Calsavio | GetFedCohesionToken() | Controllo presenza trace dell'errore...");
                // Runs whether the call succeeded or threw; only an empty result with a captured
                // trace copies the response XML into PDFXml, which the parsing step after the
                // finally needs.
                if (TraceExtension.TraceExtension.XmlResponse != null && string.IsNullOrEmpty(toReturn))
                {
                    PDFXml = TraceExtension.TraceExtension.XmlResponse.InnerXml;
                    // Password and PIN are masked in the request XML before logging; the response
                    // is logged as received.
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MaskSecrets(TraceExtension.TraceExtension.XmlRequest.InnerXml, password, pin), "security_manager", MethodBase.GetCurrentMethod().Name, "Calsavio.FSE 2.0.2 Anna Bianchi", false);
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "security_manager", MethodBase.GetCurrentMethod().Name, "Calsavio.FSE 2.0.2 Anna Bianchi", false);
                }
            }
            // Example: a thrown SOAP fault leaves toReturn empty, so the traced response body is
            // loaded and the value MilleUtils.GetValue finds for Constant.STR_NODE_PARAMETERVALUE
            // is returned. If no trace was captured, PDFXml is still empty and LoadXml throws
            // XmlException to the caller.
            if (string.IsNullOrEmpty(toReturn))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(PDFXml);
                XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
                ns.AddNamespace("MessaggioErrore", @"http://tempuri.org/");
                toReturn = MilleUtils.GetValue(doc, ns, Eu.Teltaza.MilleCommons.Utility.Constant.STR_NODE_PARAMETERVALUE);
            }
            return toReturn;
        }

        /// <summary>
        /// Same URL lookup, TLS setup, fallback and logging as GetFedCohesionToken, but always
        /// calls getCohesionProfile.
        /// </summary>
        public static string GetFedCohesionProfile(string username, string password, string pin, string projectId, string regionCode)
        {
            ServicePointManager.ServerCertificateValidationCallback = delegate (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) { return sslPolicyErrors == SslPolicyErrors.None; };
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            string toReturn = string.Empty;
            string PDFXml = string.Empty;
            try
            {
                string url = @"https://cohesion-test.example/CohesionCl_WS/Cohesion/Authentication/WS/CoesionAuth_FE_WS.asmx";
                string resource = "wsCohesionServices";
                object x1v1RegionConfigurationURL = X1V1Gateway.X1V1GatewayUtils.GetX1V1Resource("RegionConfigurationURL", resource, projectId, regionCode);

                if (!string.IsNullOrEmpty((string)x1v1RegionConfigurationURL))
                {
                    url = (string)x1v1RegionConfigurationURL;
                    logger.Info($"#Calsavio | GetFedCohesionToken() | URL TROVATA SU X1V1 : {url}");
                }
                else
                {
                    logger.Info($"#Calsavio | GetFedCohesionToken() | URL NON TROVATA SU X1V1 : {url}");
                }

                WS s = new Calsavio.FSE.it.calsavio.regione.cohesion2sviluppo.WS();
                s.Url = url;
                logger.Debug("#Calsavio | GetFedCohesionToken() | Effettuo la getSAMLAssertion tramite WS");
                toReturn = s.getCohesionProfile(username, password, pin, "");

            }
            catch (Exception e)
            {
                logger.Error(e);
            }
            finally
            {
                logger.Debug("#Calsavio | GetFedCohesionToken() | Controllo presenza trace dell'errore...");
                if (TraceExtension.TraceExtension.XmlResponse != null && string.IsNullOrEmpty(toReturn))
                {
                    PDFXml = TraceExtension.TraceExtension.XmlResponse.InnerXml;
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(MaskSecrets(TraceExtension.TraceExtension.XmlRequest.InnerXml, password, pin), "security_manager", MethodInfo.GetCurrentMethod().Name, "Calsavio.FSE 2.0.2 Anna Bianchi", false);
                    DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(TraceExtension.TraceExtension.XmlResponse.InnerXml, "security_manager", MethodInfo.GetCurrentMethod().Name, "Calsavio.FSE 2.0.2 Anna Bianchi", false);
                }
            }
            if (string.IsNullOrEmpty(toReturn))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(PDFXml);
                XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
                ns.AddNamespace("MessaggioErrore", @"http://tempuri.org/");
                toReturn = MilleUtils.GetValue(doc, ns, Eu.Teltaza.MilleCommons.Utility.Constant.STR_NODE_PARAMETERVALUE);
            }
            return toReturn;
        }

        /// <summary>
        /// Replaces each non-empty secret in xml with "***", first as plain text and then in its
        /// XML-escaped form, since serialized XML holds special characters escaped. Example: a PIN
        /// of a&lt;b is matched both as a&lt;b and as a&amp;lt;b. Null or empty xml comes back
        /// unchanged, and null or empty secrets are skipped because Replace rejects an empty search
        /// string.
        /// </summary>
        private static string MaskSecrets(string xml, params string[] secrets)
        {
            if (string.IsNullOrEmpty(xml))
                return xml;
            foreach (string secret in secrets)
            {
                if (string.IsNullOrEmpty(secret))
                    continue;
                xml = xml.Replace(secret, "***");
                xml = xml.Replace(System.Security.SecurityElement.Escape(secret), "***");
            }
            return xml;
        }

        /// <summary>
        /// Sends the assertion built from the base64 Cohesion value and username to
        /// DoTokenSignature and wraps the OuterXml of the first sec:Security element of the reply.
        /// Any failure is logged and rethrown as a plain Exception carrying only the original
        /// message. This includes a reply with no such element, where SelectSingleNode returns null
        /// and OuterXml then throws.
        /// </summary>
        public static X1V1SecurityToken GetAttributeAssertion(string cohesion, string username, string projectId, string regionCode)
        {
            //recupero il token
            try
            {
                XmlDocument doc = DoTokenSignature(getAssertionFormat(cohesion,username), projectId, regionCode);
                XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
                // The sec prefix must map to the same namespace URI the reply uses for its
                // Security element, or the XPath matches nothing.
                ns.AddNamespace("sec", UriConstants.WsSecurityWSSecextNs);
                ns.AddNamespace("ds",UriConstants.WsSecurityWSSecurity11Ns);
                ns.AddNamespace("SOAP_ENV", UriConstants.WsSecurityWSSecurityUtilityNs);
                return new X1V1SecurityToken(doc.SelectSingleNode("//sec:Security", ns).OuterXml); //ritorna il security token completo
            }
            catch (Exception e)
            {
                logger.Error("#Calsavio | GetAttributeAssertion() | " + e.Message);
                throw new Exception("#Calsavio | GetAttributeAssertion() | " + e.Message);
            }
        }

        /// <summary>
        /// s is base64 of UTF-8 XML placed inside the Authority element; c becomes the
        /// NameIdentifier text. The result is a Security root holding an Assertion and an
        /// AttributePackage, serialized through InnerXml.
        /// </summary>
        private static string getAssertionFormat(string s, string c)
        {

            XmlDocument cohesionAssertion = new XmlDocument();

            cohesionAssertion.CreateXmlDeclaration("1.0", "UTF-8", null);

            XmlElement security = cohesionAssertion.CreateElement("SOAP-ENV", "Security", UriConstants.WsSecurityWSSecextNs);
            security.SetAttribute("xmlns", "http://schemas.xmlsoap.org/soap/security/2000-12");
            cohesionAssertion.AppendChild(security);
            XmlElement assertion = cohesionAssertion.CreateElement("SOAP-ENV", "Assertion", "urn:oasis:names:tc:SAML:1.0:assertion");
            assertion.SetAttribute("xmlns", "urn:oasis:names:tc:SAML:1.0:assertion");

            //aggiungo l'header
            XmlElement authenticationStatement = cohesionAssertion.CreateElement("saml", "AuthenticationStatement", "urn:oasis:names:tc:SAML:1.0:assertion");
            authenticationStatement.InnerText = "urn:x-gecid:attribute:cohesion";
            assertion.AppendChild(authenticationStatement);
            XmlElement security2 = cohesionAssertion.CreateElement("saml", "Authority", "urn:oasis:names:tc:SAML:1.0:assertion");
            security2.SetAttribute("Scheme", "urn:x-gecid:role:cohesion");
            assertion.AppendChild(security2);

            // Invalid base64 throws FormatException, and decoded text that is not well-formed XML
            // makes the InnerXml assignment throw XmlException; GetAttributeAssertion catches
            // both.
            byte[] b = Convert.FromBase64String(s);
            string r = UTF8Encoding.UTF8.GetString(b);
            security2.InnerXml = r;
            security.AppendChild(assertion);

            //aggiungo le key
            XmlElement respStatement = cohesionAssertion.CreateElement("sec", "AttributePackage", UriConstants.WsSecurityWSSecextNs);

            // RoleEntry holds the user as Subject/NameIdentifier and a Key whose Value is the
            // literal Fruitore.
            XmlElement elementXML = cohesionAssertion.CreateElement("ds", "RoleEntry", UriConstants.WsSecurityWSSecurity11Ns);
            elementXML.SetAttribute("Scheme", "urn:x-gecid:role:cohesion");
            elementXML.SetAttribute("Name", "Professionista");
            elementXML.SetAttribute("AttributeNamespace", "urn:x-gecid:attribute:cohesion:user");
            elementXML.SetAttribute("AttributeName", "roles");

            XmlElement innerelementXML = cohesionAssertion.CreateElement("sec", "Subject", UriConstants.WsSecurityWSSecurityUtilityNs);
            XmlElement userXML = cohesionAssertion.CreateElement("sec", "NameIdentifier", UriConstants.WsSecurityWSSecurityUtilityNs);
            userXML.InnerText = c;
            innerelementXML.AppendChild(userXML);
            elementXML.AppendChild(innerelementXML);

            XmlElement keyXML = cohesionAssertion.CreateElement("sec", "Key", UriConstants.WsSecurityWSSecurityUtilityNs);
            keyXML.SetAttribute("AttributeSchemeURI", "urn:x-gecid:attribute:cohesion");
            keyXML.SetAttribute("AttributeName", "CodiceFiscale");
            keyXML.SetAttribute("AttributeNamespace", "urn:x-gecid:attribute:cohesion");
            XmlElement valueXML = cohesionAssertion.CreateElement("sec", "Value", UriConstants.WsSecurityWSSecurityUtilityNs);
            string keyValue = "Fruitore";
            valueXML.InnerText = keyValue;
            keyXML.AppendChild(valueXML);
            elementXML.AppendChild(keyXML);

            respStatement.AppendChild(elementXML);
            security.AppendChild(respStatement);

            return cohesionAssertion.InnerXml;
        
        }

        /// <summary>
        /// Posts the XML c to the X1V1 Handler1.ashx endpoint and returns the reply parsed as XML.
        /// Errors while connecting or writing the body propagate to the caller. Errors while
        /// reading or parsing the response are swallowed, and an empty XmlDocument is returned.
        /// </summary>
        private static XmlDocument DoTokenSignature(string c, string projectId, string regionCode)
        {
            DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogRequest(c, "security_manager", MethodBase.GetCurrentMethod().Name, "Calsavio.FSE 2.0.2 Anna Bianchi", false);
            string s = string.Empty;

            string TargetURL = X1V1Gateway.X1V1GatewayUtils.GetEndpointBaseForSecurity(projectId, regionCode) + @"/Handler1.ashx"; //url del servizio che identifica l'handler su X1V1
            logger.Info($"#Calsavio | DoTokenSignature() | URL X1V1 : {TargetURL}");

            HttpWebRequest myRequest = WebRequest.Create(new Uri(TargetURL)) as HttpWebRequest;
            myRequest.Method = "POST";
            myRequest.ContentType = "text/xml; encoding='utf-8'";

            // Recupera il Cohesion Token SAML da firmare.
            StringBuilder sb = new StringBuilder();
            sb.Append(c);
            byte[] buff = System.Text.Encoding.UTF8.GetBytes(sb.ToString());

            // ContentLength is the UTF-8 byte count, not the character count: a single "è" adds
            // two bytes, so c.Length would undercount bodies with non-ASCII text.
            myRequest.ContentLength = buff.Length;

            XmlDocument doc;

            logger.Debug("#Calsavio | DoTokenSignature() | Invio Token al metodo Handler 1.ashx del progetto X1V1 tramite HTTP POST");

            // The body must be fully written and the stream closed before GetResponse is called.
            using (Stream str = myRequest.GetRequestStream())
            {
                str.Write(buff, 0, buff.Length);
            }
            doc = new XmlDocument();

            // Response
            try
            {
                using (HttpWebResponse response = myRequest.GetResponse() as HttpWebResponse)
                {
                    // Get the response stream  
                    var reader = new StreamReader(response.GetResponseStream());

                    // Read the content fully up to the end.  
                    s = reader.ReadToEnd();
                    reader.Close();
                }
                // Parsing sits inside the try, so a non-XML reply leaves doc empty instead of
                // throwing.
                doc.LoadXml(s);
            }
            catch (Exception)
            { }
            finally
            {
                logger.Debug("#Calsavio | DoTokenSignature() | Tutto apposto, recupero la stringa di ritorno");
                // s is logged whether or not reading succeeded; it stays empty if GetResponse
                // threw.
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(s, "security_manager", MethodBase.GetCurrentMethod().Name, "Calsavio.FSE 2.0.2 Anna Bianchi", false);

            }

            return doc;

        }





    }

}
