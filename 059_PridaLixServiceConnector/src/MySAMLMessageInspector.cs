/*
 * Intercepts each outgoing WCF client request to add WS-Addressing headers and three SAML
 * assertions to the SOAP header, and records the request and reply XML in the shared
 * myMessageInspectorParams. BeforeSendRequest first stores the original request text there, and
 * AddSamlToMessage then parses that stored text, so that order is required. AddSamlToMessage
 * builds the new header, GetPayloadString turns the document back into a string, and
 * BeforeSendRequest rebuilds the Message from it. The same shared object also supplies the
 * operator, unit, resource, action and care values.
 */
using static PridaLix.ServiceConnector.SamlAssertion;
using System.IO;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.Xml;

namespace PridaLix.ServiceConnector
{
    class MySAMLMessageInspector : IClientMessageInspector
    {
        /// <summary>
        /// Runs when a reply arrives and stores its XML text for later reading through the shared
        /// parameters.
        /// </summary>
        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            myMessageInspectorParams.xmlResponse = reply.ToString();
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            // This must come before AddSamlToMessage, which reads xmlRequest as its input.
            myMessageInspectorParams.xmlRequest = request.ToString();
            string modifiedXmlMessage = AddSamlToMessage();
            var ms = new MemoryStream();
            var sw = new StreamWriter(ms);
            sw.Write(modifiedXmlMessage);
            sw.Flush();
            // Rewinds the stream after writing so the reader starts at the first character instead
            // of the end.
            ms.Position = 0;
            var reader = XmlReader.Create(ms);
            // Replaces the outgoing message with one read from the modified XML, keeping the
            // original message version and allowing up to int.MaxValue bytes of headers.
            request = Message.CreateMessage(reader, int.MaxValue, request.Version);
            var test = request.ToString();
            // Overwrites the stored request so it matches the XML actually sent.
            myMessageInspectorParams.xmlRequest = modifiedXmlMessage;
            return request;
        }

        private string AddSamlToMessage()
        {
            XmlDocument modifiedXML = new XmlDocument();
            // Throws if the stored request text is not well-formed XML.
            modifiedXML.LoadXml(myMessageInspectorParams.xmlRequest);
            XmlNamespaceManager xnm = new XmlNamespaceManager(modifiedXML.NameTable);
            xnm.AddNamespace("s", "http://schemas.xmlsoap.org/soap/envelope/");
            string customSecurityXML = string.Empty;
            XmlNode securityNode = modifiedXML.SelectSingleNode("/s:Envelope/s:Header", xnm);
            // If there is no SOAP header, the existing header content stays empty and only the new
            // elements are added.
            if (securityNode != null)
            {
                customSecurityXML = securityNode.InnerXml;
            }
            //add saml assertion in message
            string operatorId = myMessageInspectorParams.operatorID;
            string unit = myMessageInspectorParams.organizationID;
            string resource = myMessageInspectorParams.resourceId;
            enResourceAction action = myMessageInspectorParams.actionID;
            string actionName = myMessageInspectorParams.action;

            // Builds the applicative assertion from the shared parameters plus a fixed code, with
            // an empty string and two nulls for the last three attributes.
            string applicativeAssertion = Assertion.CreateApplicativeAssertion(new AssertionAttributes(operatorId, "RIS000043", unit, resource, action, myMessageInspectorParams.purposeOfUse, myMessageInspectorParams.typeOfCare, "", null, null));
            // Replace affects every occurrence of each substring, so ID="x" becomes saml:ID="x"
            // wherever it appears in the assertion text.
            applicativeAssertion = applicativeAssertion.Replace("ID=", "saml:ID=").Replace("IssueInstant=", "saml:IssueInstant=").Replace("Version=", "saml:Version=");

            string identityAssertion = Assertion.CreateIdentityAssertion(operatorId);
            identityAssertion = identityAssertion.Replace("ID=", "saml:ID=").Replace("IssueInstant=", "saml:IssueInstant=").Replace("Version=", "saml:Version=");

            string AuthorizationAssertion = Assertion.CreateAuthorizationAssertion(operatorId);
            AuthorizationAssertion = AuthorizationAssertion.Replace("ID=", "saml:ID=").Replace("IssueInstant=", "saml:IssueInstant=").Replace("Version=", "saml:Version=");


            System.Text.StringBuilder testone = new System.Text.StringBuilder();
            // Each element has a fixed u:Id from _1 to _4. The action URI ends with the configured
            // action name, and the message ID uses a new GUID on every call.
            testone.Append("<a:Action s:mustUnderstand=\"1\" u:Id=\"_1\" xmlns:u=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd\" xmlns:a=\"http://www.w3.org/2005/08/addressing\">http://www.health-region.example/Schemas/PDD/SCATEL/FSE/" + actionName + "</a:Action>");
            testone.Append("<a:MessageID u:Id=\"_2\" xmlns:u=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd\" xmlns:a=\"http://www.w3.org/2005/08/addressing\">urn:uuid:" + System.Guid.NewGuid().ToString() + "</a:MessageID>");
            testone.Append("<a:ReplyTo u:Id=\"_3\"  xmlns:a=\"http://www.w3.org/2005/08/addressing\" xmlns:u=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd\">");
            testone.Append("<a:Address>http://www.w3.org/2005/08/addressing/anonymous</a:Address>");
            testone.Append("</a:ReplyTo>");
            testone.Append("<a:To s:mustUnderstand=\"1\" u:Id=\"_4\"  xmlns:a=\"http://www.w3.org/2005/08/addressing\" xmlns:u=\"http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd\">https://gateway-coll.health-region.example:8181/agency/IDocumentService</a:To>");

            // Header order is the existing header content, then the addressing elements, then the
            // identity, authorization and applicative assertions.
            string messageId = customSecurityXML + testone.ToString() + identityAssertion + AuthorizationAssertion + applicativeAssertion;
            Utility.SetXmlValue(modifiedXML, xnm, "/s:Envelope/s:Header", messageId);
            return GetPayloadString(modifiedXML);
        }
        private string GetPayloadString(XmlDocument document)
        {
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            // The declaration is left out and no indentation is added, so the string can be read
            // straight back into a Message. Duplicate namespace declarations are dropped.
            xmlSettings.OmitXmlDeclaration = true;
            xmlSettings.Indent = false;
            xmlSettings.NewLineOnAttributes = false;
            xmlSettings.NamespaceHandling = NamespaceHandling.OmitDuplicates;
            using (StringWriter stringWriter = new StringWriter())
            using (XmlWriter xmlTextWriter = System.Xml.XmlWriter.Create(stringWriter, xmlSettings))
            {
                document.WriteTo(xmlTextWriter);
                // Flushes the writer before reading the builder so no buffered output is missing
                // from the returned string.
                xmlTextWriter.Flush();

                return stringWriter.GetStringBuilder().ToString();

            }
        }

    }
}
