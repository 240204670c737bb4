/*
 * Sends consent, disclosure, document query and document retrieval requests for a patient to a
 * SOAP service. It does not call the service directly. Instead it raises an event through
 * NorvatecNotificationHelper.NotificaEvento and reads back the reply string. GetAgreements,
 * SetAgreements, SetDisclousure, QueryDocument and RetrieveDocument share one path: read the
 * configured endpoint address from sistConfiguration, hand-build the XML body, build
 * AssertionAttributes from Main's operator and ASL values plus the patient data, serialize all of
 * it to JSON as the event payload, and then (except QueryDocument) parse the XML reply.
 * SignMessage adds a WS-Security header with a timestamp, certificate token and signature to a
 * SOAP envelope, and GetPayloadString writes a document back as compact text.
 */
using enResourceAction = PridaLix.ServiceConnector.enResourceAction;
using SignedXmlWithId = PridaLix.ServiceConnector.SignedXmlWithId;
using Beans;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using PridaLix.IDocumentService;
using PridaLix.IGestoreConsensoService;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Text;
using System.Xml;
using Utility;

namespace PridaLix
{
    /// <summary>
    /// Keeps the configuration and Main instance given at construction; the request methods also
    /// read static values from Main (operator tax code, ASL code, province).
    /// </summary>
    public class ServiziFSE
    {
        /// <summary>
        /// Source for each ConfigurationChannelFactory, which is built only to read the endpoint
        /// address configured under IGestoreConsensoPort or IDocumentPort.
        /// </summary>
        System.Configuration.Configuration sistConfiguration;

        private Main main { get; set; }

        public ServiziFSE(System.Configuration.Configuration sistConfiguration, Main main)
        {
            this.sistConfiguration = sistConfiguration;
            this.main = main;
        }

        /// <summary>
        /// Returns the consent values keyed C1, C2, C3 and D read from the reply. The dictionary
        /// stays empty only when the first lookup finds its node with empty text; a key holds null
        /// when its node is absent.
        /// </summary>
        public Dictionary<string, string> GetAgreements(string codiceFiscalePaziente, string codiceFiscaleTutore, string tipoTutor)
        {
            Dictionary<string, string> InfoConsensoAssistito = new Dictionary<string, string>();

            Uri endpoint;
            // The factory is opened only to read the configured address and is disposed at once;
            // that address and Main.ProvinciaAsl go through Utility.GetEndpointUrl, whose result
            // is the URI placed in the payload.
            using (ConfigurationChannelFactory<IGestoreConsenso> cf = new ConfigurationChannelFactory<IGestoreConsenso>("IGestoreConsensoPort", sistConfiguration, null))
            {
                endpoint = new Uri(Utility.GetEndpointUrl(cf.Endpoint.Address.Uri.ToString(), Main.ProvinciaAsl));
            }

            StringBuilder messageBuilder = new StringBuilder();

            // The patient code is concatenated into the element text without escaping, so it must
            // already be valid XML text.
            messageBuilder.AppendLine("<fse:getAgreements xmlns:fse=\"http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/\">");
            messageBuilder.AppendLine("<fse:patientCode>" + codiceFiscalePaziente + "</fse:patientCode>");
            messageBuilder.AppendLine("</fse:getAgreements>");

            // Uses the guardian's code when it is non-empty and differs from the patient's, else
            // the patient's. Example: patient A with guardian B gives B; guardian empty or equal
            // to A gives A.
            var resourceId = !string.IsNullOrEmpty(codiceFiscaleTutore) && !codiceFiscalePaziente.Equals(codiceFiscaleTutore) ? codiceFiscaleTutore : codiceFiscalePaziente;

            // Operator code, a fixed code string and the ASL code prefixed with "160" come first;
            // tipoTutor is passed last, after two nulls, in the long constructor form.
            AssertionAttributes assertionAttributes = new AssertionAttributes(
                Main.CodiceFiscaleOperatore,
                "RIS000043",
                "160" + Main.CodiceASL,
                resourceId,
                enResourceAction.NonUtilizzato,
                string.Empty,
                string.Empty,
                string.Empty, null, null, tipoTutor
            );

            // The anonymous members become the JSON property names, so renaming serviceName,
            // xmlBody, codiceFiscalePaziente, assertionAttributes or endpoint changes the payload
            // the SIST_FSE_SendSoap event carries.
            dynamic soapParameters = new { serviceName = "getAgreements", xmlBody = messageBuilder.ToString(), codiceFiscalePaziente, assertionAttributes, endpoint };
            string responseString = NorvatecNotificationHelper.NotificaEvento("SIST_FSE_SendSoap", Utility.SerializeObjectToJson(soapParameters), "", 30000);
            // A reply that is a serialized exception is rethrown. XML parsing only happens after
            // this check.
            if (Utility.IsExceptionJson(responseString))
            {
                throw Utility.DeserializeExceptionFromJson(responseString);
            }
            XmlDocument doc1 = new XmlDocument();
            doc1.LoadXml(responseString);

            // Binds the prefix fse to the service namespace so the XPath queries below match the
            // qualified elements of the reply.
            XmlNamespaceManager xmlnsManager1 = new XmlNamespaceManager(doc1.NameTable);
            xmlnsManager1.AddNamespace("fse", "http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/");

            if (doc1.SelectSingleNode("/fse:getAgreementsResponse/fse:Agreements/fse:consensoList/fse:consenso[id='C1']/fse:value", xmlnsManager1)?.InnerText != string.Empty)
            {
                // Each consent value is looked up by its id separately; a missing node gives null
                // through the null-conditional access rather than throwing.
                var C1 = doc1.SelectSingleNode("/fse:getAgreementsResponse/fse:Agreements/fse:consensoList/fse:consenso[fse:id='C1']/fse:value", xmlnsManager1)?.InnerText;
                var C2 = doc1.SelectSingleNode("/fse:getAgreementsResponse/fse:Agreements/fse:consensoList/fse:consenso[fse:id='C2']/fse:value", xmlnsManager1)?.InnerText;
                var C3 = doc1.SelectSingleNode("/fse:getAgreementsResponse/fse:Agreements/fse:consensoList/fse:consenso[fse:id='C3']/fse:value", xmlnsManager1)?.InnerText;
                var D = doc1.SelectSingleNode("/fse:getAgreementsResponse/fse:Agreements/fse:isInformativaAccettata", xmlnsManager1)?.InnerText;
                // Add cannot meet a duplicate key here because the dictionary is new and the four
                // keys differ.
                InfoConsensoAssistito.Add("C1", C1);
                InfoConsensoAssistito.Add("C2", C2);
                InfoConsensoAssistito.Add("C3", C3);
                InfoConsensoAssistito.Add("D", D);
            }
            return InfoConsensoAssistito;
        }



        /// <summary>
        /// Writes consent C1 (alimentazione) and C2 (consultazione), each stamped with the current
        /// UTC time, and returns the service's result flag.
        /// </summary>
        public bool SetAgreements(string codiceFiscalePaziente, string codiceFiscaleTutore, string alimentazione, string consultazione, string tipoPersonaRiferimento)
        {
            var InfoConsensoAssistito = new Dictionary<string, string>();

            Uri endpoint;
            using (ConfigurationChannelFactory<IGestoreConsenso> cf = new ConfigurationChannelFactory<IGestoreConsenso>("IGestoreConsensoPort", sistConfiguration, null))
            {
                endpoint = new Uri(Utility.GetEndpointUrl(cf.Endpoint.Address.Uri.ToString(), Main.ProvinciaAsl));
            }

            StringBuilder messageBuilder = new StringBuilder();

            // This body declares the service namespace as default instead of binding a prefix; the
            // elements end up in the same namespace as in the prefixed bodies.
            messageBuilder.AppendLine(@"      <setAgreements xmlns=""http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/"">");
            messageBuilder.AppendLine(@"         <patientCode>" + codiceFiscalePaziente + "</patientCode>");
            messageBuilder.AppendLine(@"         <Agreements>");
            messageBuilder.AppendLine(@"            <consensoList>");
            messageBuilder.AppendLine(@"               <consenso>");
            messageBuilder.AppendLine(@"                  <id>C1</id>");
            messageBuilder.AppendLine(@"                  <name>Alimentazione</name>");
            // alimentazione and consultazione are inserted as element text unchanged, so the
            // caller fixes their exact representation.
            messageBuilder.AppendLine(@"                  <value>" + alimentazione + "</value>");
            messageBuilder.AppendLine(@"                  <date>" + DateTime.Now.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ") + "</date>");//2014-08-22T15:50:05Z
            messageBuilder.AppendLine(@"               </consenso>");

            messageBuilder.AppendLine("\t\t\t   <consenso>");
            messageBuilder.AppendLine(@"                  <id>C2</id>");
            messageBuilder.AppendLine(@"                  <name>Consultazione</name>");
            messageBuilder.AppendLine(@"                  <value>" + consultazione + "</value>");
            messageBuilder.AppendLine(@"                  <date>" + DateTime.Now.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ") + "</date>");
            messageBuilder.AppendLine(@"               </consenso>");

            messageBuilder.AppendLine(@"            </consensoList>");
            messageBuilder.AppendLine(@"         </Agreements>");
            messageBuilder.AppendLine(@"      </setAgreements>");

            // Yields the guardian's code whenever it is non-empty and the patient's otherwise.
            // Example: null or empty guardian gives the patient; guardian B gives B, even if B
            // equals the patient.
            var resourceId = string.IsNullOrEmpty(codiceFiscaleTutore) && !codiceFiscalePaziente.Equals(codiceFiscaleTutore) ? codiceFiscalePaziente : codiceFiscaleTutore;

            AssertionAttributes assertionAttributes = new AssertionAttributes(
                Main.CodiceFiscaleOperatore,
                "RIS000043",
                "160" + Main.CodiceASL,
                resourceId,
                enResourceAction.NonUtilizzato,
               string.Empty,
               string.Empty,
               string.Empty, null, null, tipoPersonaRiferimento
            );

            dynamic soapParameters = new { serviceName = "setAgreements", xmlBody = messageBuilder.ToString(), codiceFiscalePaziente, assertionAttributes, endpoint };
            string responseString = NorvatecNotificationHelper.NotificaEvento("SIST_FSE_SendSoap", Utility.SerializeObjectToJson(soapParameters), "", 30000);
            // A serialized exception is rethrown before LoadXml, which would otherwise fail on the
            // non-XML text.
            if (Utility.IsExceptionJson(responseString))
            {
                throw Utility.DeserializeExceptionFromJson(responseString);
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(responseString);

            XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(doc.NameTable);
            xmlnsManager.AddNamespace("fse", "http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/");
            // A missing result node gives null, which passes this check, and
            // Convert.ToBoolean((string)null) returns false. Text "true" or "false" in any case
            // converts; other text throws FormatException.
            if (doc.SelectSingleNode("/fse:setAgreementsResponse/fse:result", xmlnsManager)?.InnerText != string.Empty)
                return Convert.ToBoolean(doc.SelectSingleNode("/fse:setAgreementsResponse/fse:result", xmlnsManager)?.InnerText);

            return false;
        }

        /// <summary>
        /// Sends setDisclosure for the patient and returns the parsed result flag, false when none
        /// is found.
        /// </summary>
        public bool SetDisclousure(string codiceFiscalePaziente, string codiceFiscaleTutore, string tipoPersonaRiferimento)
        {
            var InfoConsensoAssistito = new Dictionary<string, string>();

            Uri endpoint;
            using (ConfigurationChannelFactory<IGestoreConsenso> cf = new ConfigurationChannelFactory<IGestoreConsenso>("IGestoreConsensoPort", sistConfiguration, null))
            {
                endpoint = new Uri(Utility.GetEndpointUrl(cf.Endpoint.Address.Uri.ToString(), Main.ProvinciaAsl));
            }

            StringBuilder messageBuilder = new StringBuilder();

            messageBuilder.AppendLine(@"<fse:setDisclosure  xmlns:fse=""http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/"">");
            messageBuilder.AppendLine(@"<fse:patientCode>" + codiceFiscalePaziente + "</fse:patientCode>");
            // The agreement value is a constant, so this call can only record acceptance.
            messageBuilder.AppendLine(@"<fse:agreement>true</fse:agreement>");
            messageBuilder.AppendLine(@"</fse:setDisclosure>");

            // Same resource choice as SetAgreements: the guardian's code when non-empty, otherwise
            // the patient's.
            var resourceId = string.IsNullOrEmpty(codiceFiscaleTutore) && !codiceFiscalePaziente.Equals(codiceFiscaleTutore) ? codiceFiscalePaziente : codiceFiscaleTutore;

            AssertionAttributes assertionAttributes = new AssertionAttributes(
                Main.CodiceFiscaleOperatore,
                "RIS000043",
                "160" + Main.CodiceASL,
                resourceId,
                enResourceAction.NonUtilizzato,
               string.Empty,
               string.Empty,
               string.Empty, null, null, tipoPersonaRiferimento
            );

            dynamic soapParameters = new { serviceName = "setDisclosure", xmlBody = messageBuilder.ToString(), codiceFiscalePaziente, assertionAttributes, endpoint };
            string responseString = NorvatecNotificationHelper.NotificaEvento("SIST_FSE_SendSoap", Utility.SerializeObjectToJson(soapParameters), "", 30000);
            // The reply goes straight to LoadXml, so a reply that is not XML surfaces here as an
            // XmlException.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(responseString);

            XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(doc.NameTable);
            xmlnsManager.AddNamespace("fse", "http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/");
            if (doc.SelectSingleNode("/fse:setAgreementsResponse/fse:result", xmlnsManager)?.InnerText != string.Empty)
                return Convert.ToBoolean(doc.SelectSingleNode("/fse:setAgreementsResponse/fse:result", xmlnsManager)?.InnerText);

            return false;

        }

        public string AddDocument(byte[] document, string codiceFiscaleAssistito, string docBlind, string patConsent, string LOINC, bool? oscuramentoFse, bool? consensoAlimentazione)
        {
            return string.Empty;
        }



        /// <summary>
        /// Returns the raw reply string listing the patient's documents, optionally bounded by
        /// dates; no XML parsing happens in this method.
        /// </summary>
        public string QueryDocument(string codiceFiscalePaziente, string dalData, string alData)
        {
            Uri endpoint;
            using (ConfigurationChannelFactory<IDocument> cf = new ConfigurationChannelFactory<IDocument>("IDocumentPort", sistConfiguration, null))
            {
                endpoint = new Uri(Utility.GetEndpointUrl(cf.Endpoint.Address.Uri.ToString(), Main.ProvinciaAsl));
            }

            StringBuilder messageBuilder = new StringBuilder();
            messageBuilder.AppendLine(@"<ns2:queryDocument xmlns:ns2=""http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/"">");
            messageBuilder.AppendLine("\t<ns2:query>");
            // Each bound is parsed with Convert.ToDateTime under the current culture and keeps
            // only the day. The start gets T00:00:00.000+01:00 and the end T23:59:59.000+01:00, so
            // equal bounds cover that whole day. A null or empty bound omits its element;
            // unparsable text throws FormatException.
            if (!string.IsNullOrEmpty(dalData)) { messageBuilder.AppendLine(@"      <ns2:dateFrom>" + Convert.ToDateTime(dalData).ToString("yyyy-MM-dd") + "T00:00:00.000+01:00</ns2:dateFrom>"); }
            if (!string.IsNullOrEmpty(alData)) { messageBuilder.AppendLine(@"      <ns2:dateTo>" + Convert.ToDateTime(alData).ToString("yyyy-MM-dd") + "T23:59:59.000+01:00</ns2:dateTo>"); }
            messageBuilder.AppendLine("\t\t<ns2:patientId>");
            // The patient id is sent as a fixed root identifier plus the tax code as extension.
            messageBuilder.AppendLine("\t\t\t<ns2:root>2.16.840.1.113883.2.9.4.3.2</ns2:root>");
            messageBuilder.AppendLine("\t\t\t<ns2:extension>" + codiceFiscalePaziente + "</ns2:extension>");
            messageBuilder.AppendLine("\t\t</ns2:patientId>");
            messageBuilder.AppendLine("\t</ns2:query>");
            messageBuilder.AppendLine("</ns2:queryDocument>");

            // Read access with the values "C" and "V", using the shorter constructor form that
            // takes no guardian-type argument.
            AssertionAttributes assertionAttributes = new AssertionAttributes(
               Main.CodiceFiscaleOperatore,
               "RIS000043",
               "160" + Main.CodiceASL,
                codiceFiscalePaziente,
               enResourceAction.Lettura,
               "C",
               "V",
               string.Empty
            );

            dynamic soapParameters = new { serviceName = "queryDocument", xmlBody = messageBuilder.ToString(), codiceFiscalePaziente, assertionAttributes, endpoint };
            // Passes 60_000 where the other requests pass 30000.
            string responseString = NorvatecNotificationHelper.NotificaEvento("SIST_FSE_SendSoap", Utility.SerializeObjectToJson(soapParameters), "", 60_000);
            if (Utility.IsExceptionJson(responseString))
            {
                throw Utility.DeserializeExceptionFromJson(responseString);
            }

            return responseString;
        }

        /// <summary>
        /// Returns the text of the nested document element from the reply, or the whole reply
        /// string when that element exists but is empty.
        /// </summary>
        public string RetrieveDocument(string codiceFiscalePaziente, string idDocumento, string regionalNode)
        {
            Uri endpoint;
            using (ConfigurationChannelFactory<IDocument> cf = new ConfigurationChannelFactory<IDocument>("IDocumentPort", sistConfiguration, null))
            {
                endpoint = new Uri(Utility.GetEndpointUrl(cf.Endpoint.Address.Uri.ToString(), Main.ProvinciaAsl));
            }

            // Whatever the caller passes, this fixed value is what goes into the regionalNode
            // element.
            regionalNode = "IT-75";

            // 418 is only the initial capacity; the builder grows when the body is longer.
            StringBuilder messageBuilder = new StringBuilder(418);
            messageBuilder.AppendLine("<ns2:retrieveDocument xmlns:ns2=\"http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/\">");
            messageBuilder.AppendLine("   <ns2:documentURI>");
            messageBuilder.AppendLine("       <ns2:documentID>" + idDocumento + "</ns2:documentID>");
            messageBuilder.AppendLine("       <ns2:regionalNode>" + regionalNode + "</ns2:regionalNode>");
            messageBuilder.AppendLine("   </ns2:documentURI>");
            messageBuilder.AppendLine("</ns2:retrieveDocument>");

            AssertionAttributes assertionAttributes = new AssertionAttributes(
               Main.CodiceFiscaleOperatore,
               "RIS000043",
               "160" + Main.CodiceASL,
                codiceFiscalePaziente,
               enResourceAction.Lettura,
               "C",
               "V",
               string.Empty
            );

            dynamic soapParameters = new { serviceName = "retrieveDocument", xmlBody = messageBuilder.ToString(), codiceFiscalePaziente, assertionAttributes, endpoint };
            string responseString = NorvatecNotificationHelper.NotificaEvento("SIST_FSE_SendSoap", Utility.SerializeObjectToJson(soapParameters), "", 30000);

            // No exception check runs before parsing here, so a serialized-exception reply makes
            // LoadXml throw.
            XmlDocument doc1 = new XmlDocument();
            doc1.LoadXml(responseString);

            XmlNamespaceManager xmlnsManager1 = new XmlNamespaceManager(doc1.NameTable);
            xmlnsManager1.AddNamespace("fse", "http://www.sist.telbelia.it/Schemas/PDD_SIST/SCATEL/FSE/");

            // A missing node gives null, which is not empty, so the method then returns null; an
            // empty element falls through to return the full reply.
            if (doc1.SelectSingleNode("/fse:retrieveDocumentResponse/fse:document/fse:document", xmlnsManager1)?.InnerText != string.Empty)
            {
                return doc1.SelectSingleNode("/fse:retrieveDocumentResponse/fse:document/fse:document", xmlnsManager1)?.InnerText;
            }

            return responseString;
        }

        public string SendSoap_old(string serviceName, string xmlBody, string codiceFiscalePaziente, AssertionAttributes assertionAttributes, Uri endpoint)
        {
            return string.Empty;
        }


        /// <summary>
        /// Adds a WS-Security header to the SOAP envelope in place and returns the same document.
        /// The header holds a Timestamp valid for five minutes, the certificate as a
        /// BinarySecurityToken, and a signature over the Timestamp whose KeyInfo points at that
        /// token. Throws ApplicationException when there is no soapenv:Body.
        /// </summary>
        private XmlDocument SignMessage(XmlDocument xmlDoc, X509Certificate2 certificate)
        {
            XmlNamespaceManager xmlNamespaceManager = new XmlNamespaceManager(xmlDoc.NameTable);
            xmlNamespaceManager.AddNamespace("soapenv", "http://schemas.xmlsoap.org/soap/envelope/");
            XmlElement xmlBody = (xmlDoc.DocumentElement.SelectSingleNode("//soapenv:Body", xmlNamespaceManager) as XmlElement);
            if (xmlBody == null)
            {
                throw new ApplicationException("No body tag found");
            }

            // The Body gets an id attribute; the signature reference built below targets the
            // Timestamp id only.
            xmlBody.SetAttribute("id", "Body");
            // Fresh GUIDs on each call keep the token and timestamp ids unique within the message.
            String binarySecurityTokenID = "uuid" + Guid.NewGuid().ToString();
            String stampID = "uuid" + Guid.NewGuid().ToString();
            XmlElement xmlSecurity = xmlDoc.CreateElement("wsse", "Security", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");
            {
                // Add Timestamp
                String created = DateTime.Now.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
                // Both times are UTC with milliseconds. Expires comes from a second DateTime.Now
                // read plus five minutes, so it is five minutes after Created plus the time
                // between the two reads.
                String expires = DateTime.Now.ToUniversalTime().AddMinutes(5).ToString("yyyy-MM-ddTHH:mm:ss.fffZ");
                XmlElement xmlStamp = xmlDoc.CreateElement("u", "Timestamp", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd");
                xmlStamp.SetAttribute("Id", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd", stampID);
                XmlElement xmlCreated = xmlDoc.CreateElement("u", "Created", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd");
                xmlCreated.InnerText = created;
                XmlElement xmlExpires = xmlDoc.CreateElement("u", "Expires", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd");
                xmlExpires.InnerText = expires;
                xmlStamp.AppendChild(xmlCreated);
                xmlStamp.AppendChild(xmlExpires);
                xmlSecurity.AppendChild(xmlStamp);

                // Add BinarySecurityToken
                XmlElement xmlBinarySecurityToken = xmlDoc.CreateElement("wsse", "BinarySecurityToken", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");
                xmlBinarySecurityToken.SetAttribute("Id", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd", binarySecurityTokenID);
                xmlBinarySecurityToken.SetAttribute("ValueType", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0#X509v3");
                xmlBinarySecurityToken.SetAttribute("EncodingType", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary");
                // Only the public certificate is exported (X509ContentType.Cert) and
                // Base64-encoded as the token text.
                xmlBinarySecurityToken.InnerText = Convert.ToBase64String(certificate.Export(X509ContentType.Cert));
                xmlSecurity.AppendChild(xmlBinarySecurityToken);

                // An existing header is reused; otherwise one is created and inserted before the
                // envelope's first child.
                XmlElement xmlHeader = xmlDoc.DocumentElement.SelectSingleNode("//soapenv:Header", xmlNamespaceManager) as XmlElement;
                if (xmlHeader == null)
                {
                    xmlHeader = xmlDoc.CreateElement("soapenv:Header", "");
                    xmlDoc.DocumentElement.InsertBefore(xmlHeader, xmlDoc.DocumentElement.ChildNodes[0]);
                }

                // Security becomes the header's first child, ahead of any existing header content.
                xmlHeader.InsertBefore(xmlSecurity, xmlHeader.FirstChild);

                /* Set up the Signature */

                Reference reference = new Reference
                {
                    Uri = "#" + stampID
                };

                // Exclusive canonicalization on the reference, matching the SignedInfo method set
                // below, keeps the digest independent of namespace declarations inherited from
                // enclosing elements.
                reference.AddTransform(new XmlDsigExcC14NTransform());

                SignedXmlWithId signedXml = new SignedXmlWithId(xmlDoc);
                KeyInfo keyInfo = new KeyInfo();
                // The PIN comes back through a notification event and is applied to the
                // certificate before its private key is assigned, so the key is usable when the
                // signature is computed.
                string pin = NorvatecNotificationHelper.NotificaEvento("PIN_GET", "empty", "", 10000);
                NorvatecNotificationHelper.NotificaEvento("PIN_FIRMA_HANDLE_GET", "empty", "", 10000);
                PridaLix.ServiceConnector.X509Certificate2Extension.SetPinForPrivateKey_2024(certificate, pin, IntPtr.Zero);
                signedXml.SigningKey = (certificate.PrivateKey);

                // The SecurityTokenReference with a URI to the BinarySecurityToken id tells the
                // receiver which certificate verifies the signature.
                XmlElement securityTokenReference = xmlDoc.CreateElement("wsse", "SecurityTokenReference", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");
                XmlElement xmlReference = xmlDoc.CreateElement("wsse", "Reference", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");
                xmlReference.SetAttribute("URI", "#" + binarySecurityTokenID);
                xmlReference.SetAttribute("ValueType", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0#X509v3");
                securityTokenReference.AppendChild(xmlReference);

                KeyInfoNode keyInfoNode = new KeyInfoNode(securityTokenReference);
                keyInfo.AddClause(keyInfoNode);

                signedXml.KeyInfo = keyInfo;
                signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl; // http://www.w3.org/2001/10/xml-exc-c14n#
                // An RSA-SHA1 signature method, so the certificate's private key must be an RSA
                // key.
                signedXml.SignedInfo.SignatureMethod = "http://www.w3.org/2000/09/xmldsig#rsa-sha1";


                // The reference, KeyInfo and methods must all be set before ComputeSignature. The
                // resulting Signature element is appended to Security after the timestamp and
                // token.
                signedXml.AddReference(reference);

                // Compute Signature
                signedXml.ComputeSignature();

                // Get XML representation of the signature
                XmlElement xmlSignature = signedXml.GetXml();
                // Insert at right location
                xmlSecurity.AppendChild(xmlSignature);
            }

            return xmlDoc;
        }




        private string AddSamlToMessageAndSign(string soapMessage, AssertionAttributes assertionAttributes, string action)
        {
            return string.Empty;
        }


        /// <summary>
        /// Serializes the document with no XML declaration, no indentation and no repeated
        /// namespace declarations, giving a compact single string.
        /// </summary>
        private string GetPayloadString(XmlDocument document)
        {
            var finalXmlContentSettings = new XmlWriterSettings();
            finalXmlContentSettings.OmitXmlDeclaration = true;
            finalXmlContentSettings.Indent = false;
            finalXmlContentSettings.NewLineOnAttributes = false;
            finalXmlContentSettings.NamespaceHandling = NamespaceHandling.OmitDuplicates;

            using (var sw = new StringWriter())
            {
                using (var xw = XmlWriter.Create(sw, finalXmlContentSettings))
                {
                    // Flush pushes any buffered writer output into the StringWriter before its
                    // text is read, which happens inside both using blocks.
                    document.WriteTo(xw);
                    xw.Flush();
                    return sw.GetStringBuilder().ToString();
                }
            }
        }
    }
}
