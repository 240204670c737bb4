/*
 * Rebuilds each outgoing client SOAP request by adding extra assertion content to its WS-Security
 * header, and records the request and reply text in the shared myMessageInspectorParams.
 * BeforeSendRequest stores the original request text, BuildRequestXml parses that text, and the
 * result is wrapped into a new Message that replaces the outgoing one. xmlWrite turns the edited
 * document back into a compact string. AfterReceiveReply only stores the reply text.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using PridaLix;
using System.ServiceModel.Channels;
using System.IO;
using System.Xml;
using log4net;
using System.Text;

namespace SoapMessageInspection
{
    internal class SecureMessageInspector : IClientMessageInspector
    {
        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            myMessageInspectorParams.xmlResponse = reply.ToString();
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            // BuildRequestXml parses xmlRequest, so the original text must be stored before it
            // runs.
            myMessageInspectorParams.xmlRequest = request.ToString();

            string xmlSaveMessage = BuildRequestXml();
            MemoryStream memoryStream = new MemoryStream();
            StreamWriter streamWriter = new StreamWriter(memoryStream);
            streamWriter.Write(xmlSaveMessage);
            streamWriter.Flush();
            // Rewinds the stream after writing so the reader starts at the first character rather
            // than at the end.
            memoryStream.Position = 0;
            var reader = XmlReader.Create(memoryStream);
            // Keeps the original message version; int.MaxValue sets the largest header size the
            // new message may buffer.
            request = Message.CreateMessage(reader, int.MaxValue, request.Version);
            request.ToString();
            // Replaces the stored text with the rebuilt request, so xmlRequest ends up holding
            // what is actually sent.
            myMessageInspectorParams.xmlRequest = xmlSaveMessage;
            // WCF passes this return value to AfterReceiveReply as correlationState, which does
            // not use it.
            return request;
        }

        private string BuildRequestXml()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(myMessageInspectorParams.xmlRequest);
            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("wsse", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd");
            string AssertionTag = string.Empty;
            // Matches the first Assertion child of wsse:Security by local name, whatever its
            // prefix. If none exists, AssertionTag stays empty and only the new fragments are
            // combined.
            XmlNode node = doc.SelectSingleNode("//wsse:Security/*[local-name()='Assertion']", nsmgr);
            if (node != null)
            {
                AssertionTag = node.InnerXml;
            }
            string OperatorID = PridaLix.myMessageInspectorParams.operatorID;
            string OrganizationID = PridaLix.myMessageInspectorParams.organizationID;
            string ResourceId = PridaLix.myMessageInspectorParams.resourceId;
            enResourceAction actionID = PridaLix.myMessageInspectorParams.actionID;
            string action = PridaLix.myMessageInspectorParams.action;
            string assertion = PridaLix.SamlAssertion.Assertion.SAMLAssertion(new AssertionAttributes(OperatorID, "", OrganizationID, ResourceId, actionID, PridaLix.myMessageInspectorParams.purposeOfUse, PridaLix.myMessageInspectorParams.typeOfCare, "", null, null));
            // Strips these prefixes wherever they occur in the text, so "saml:Issuer" becomes
            // "Issuer".
            assertion = assertion
                .Replace("saml:", "")
                .Replace("samlp:", "")
                .Replace("ds:", "");

            string identityAssertion = PridaLix.SamlAssertion.Assertion.CreateIdentityAssertion(OperatorID);
            identityAssertion = identityAssertion
                .Replace("saml:", "")
                .Replace("samlp:", "")
                .Replace("ds:", "");

            string authorizationAssertion = PridaLix.SamlAssertion.Assertion.CreateAuthorizationAssertion(OperatorID);
            authorizationAssertion = authorizationAssertion
                .Replace("saml:", "")
                .Replace("samlp:", "")
                .Replace("ds:", "");

            StringBuilder sb = new StringBuilder();

            sb.Append("<saml:Statement");
            sb.Append(" xsi:type=\"v3:ActionStatementType\"");
            sb.Append(">");

            sb.Append("<v3:Action>");
            sb.Append(action);
            sb.Append("</v3:Action>");

            sb.Append("</saml:Statement>");
            // Order of the combined content: the existing assertion contents, then the action
            // statement, then the identity, authorization and attribute assertions.
            string newXML = AssertionTag + sb.ToString() + identityAssertion + authorizationAssertion + assertion;

            Utility.Tools.SetXmlValue(doc, nsmgr, "//wsse:Security/*[local-name()='Assertion']", newXML);
            return xmlWrite(doc);
        }

        /// <summary>
        /// Serializes without an XML declaration, indentation or line breaks, and writes each
        /// repeated namespace declaration only once.
        /// </summary>
        private string xmlWrite(XmlDocument doc)
        {
            XmlWriterSettings writerSettings = new XmlWriterSettings();
            writerSettings.OmitXmlDeclaration = true;
            writerSettings.Indent = false;
            writerSettings.NewLineOnAttributes = false;
            writerSettings.NamespaceHandling = NamespaceHandling.OmitDuplicates;

            // Write the XML into a string using a XmlWriter.
            using (StringWriter sw = new StringWriter())
            {
                using (XmlWriter xw = XmlWriter.Create(sw, writerSettings))
                {
                    doc.WriteTo(xw);
                    // Flushes before reading the buffer so that output the writer has not yet
                    // passed on is included.
                    xw.Flush();
                    return sw.GetStringBuilder().ToString();
                }
            }
        }
    }
}
