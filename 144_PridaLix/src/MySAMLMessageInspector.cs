/*
 * Rewrites each outgoing SOAP request of a WCF client before it is sent. It serializes the request
 * to text, then appends WS-Addressing elements and three SAML assertions to the envelope header,
 * and rebuilds the message from the resulting XML. Request and reply text are kept on the shared
 * myMessageInspectorParams object, which must already hold the operator, organization, resource,
 * action and care fields when BeforeSendRequest runs. AddSamlToMessage parses the request text
 * that BeforeSendRequest has just stored there, so that assignment must happen first.
 */
using log4net;
using enResourceAction = PridaLix.ServiceConnector.enResourceAction;
using static PridaLix.SamlAssertion;
using System;
using System.IO;
using System.Resources;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using MilleBridge;
using Utility;
using Message = System.ServiceModel.Channels.Message;

namespace PridaLix
{
    class MySAMLMessageInspector : IClientMessageInspector
    {
        /// <summary>
        /// Keeps the raw reply text on the shared params so it can be read after the call returns.
        /// </summary>
        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            myMessageInspectorParams.xmlResponse = reply.ToString();
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            // Must come before AddSamlToMessage, which loads xmlRequest as its input document.
            myMessageInspectorParams.xmlRequest = request.ToString();

            String msg = AddSamlToMessage();
            MemoryStream ms = new MemoryStream();
            StreamWriter swriter = new StreamWriter(ms);
            swriter.Write(msg);
            swriter.Flush();
            // Rewinds the stream after writing, otherwise XmlReader would start at the end and
            // find no content.
            ms.Position = 0;
            XmlReader reader = XmlReader.Create(ms);
            // A header size limit of int.MaxValue lets the enlarged header through, and reusing
            // request.Version keeps the original envelope and addressing version.
            request = Message.CreateMessage(reader, int.MaxValue, request.Version);
            var t = request.ToString();

            // Replaces the stored text with the rewritten envelope so it matches what is actually
            // sent.
            myMessageInspectorParams.xmlRequest = msg;

            return request;
        }

        private String AddSamlToMessage()
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.LoadXml(myMessageInspectorParams.xmlRequest);
            XmlNamespaceManager nsmgr = new System.Xml.XmlNamespaceManager(xDoc.NameTable);
            nsmgr.AddNamespace("s", "http://schemas.xmlsoap.org/soap/envelope/");

            string header = String.Empty;
            // When the envelope has no header, header stays empty and the new header holds only
            // the added elements.
            XmlNode hnode = xDoc.SelectSingleNode("/s:Envelope/s:Header", nsmgr);
            if (hnode != null)
            {
                header = hnode.InnerXml;
            }

            string op = myMessageInspectorParams.operatorID;
            string org = myMessageInspectorParams.organizationID;
            string resId = myMessageInspectorParams.resourceId;
            enResourceAction resAct = myMessageInspectorParams.actionID;
            string act = myMessageInspectorParams.action;

            AssertionAttributes attrsApp = new AssertionAttributes(operatorId: op, role: "RIS000043", organizationId: org,
                patientId: resId, resourceAction: resAct, purposeOfUse: myMessageInspectorParams.purposeOfUse, typeOfCare: myMessageInspectorParams.typeOfCare,
                resourceType: "");
            string appAssert = SamlAssertion.Assertion.CreateApplicativeAssertion(attrsApp);

            // A plain text replacement over the whole assertion string, so every occurrence of
            // each of the three substrings gets the saml: prefix.
            appAssert = appAssert.Replace("ID=", "saml:ID=").Replace("IssueInstant=", "saml:IssueInstant=").Replace("Version=", "saml:Version=");

            string idAssert = SamlAssertion.Assertion.CreateIdentityAssertion(op);
            idAssert = idAssert.Replace("ID=", "saml:ID=").Replace("IssueInstant=", "saml:IssueInstant=").Replace("Version=", "saml:Version=");

            string autAssert = SamlAssertion.Assertion.CreateAuthorizationAssertion(op);
            autAssert = autAssert.Replace("ID=", "saml:ID=").Replace("IssueInstant=", "saml:IssueInstant=").Replace("Version=", "saml:Version=");


            StringBuilder saction1 = new StringBuilder();
            // The action name from params is appended to the fixed URI, so an act of "X" yields
            // ".../FSE/X"; the u:Id values _1 to _4 label the four addressing elements.
            saction1.Append(@"<a:Action s:mustUnderstand=""1"" u:Id=""_1"" xmlns:u=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd"" xmlns:a=""http://www.w3.org/2005/08/addressing"">http://www.health-region.example/Schemas/PDD/SCATEL/FSE/" + act + "</a:Action>");
            // A new GUID on each call gives every request its own MessageID.
            saction1.Append(@"<a:MessageID u:Id=""_2"" xmlns:u=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd"" xmlns:a=""http://www.w3.org/2005/08/addressing"">urn:uuid:" + Guid.NewGuid().ToString() + "</a:MessageID>");
            saction1.Append(@"<a:ReplyTo u:Id=""_3""  xmlns:a=""http://www.w3.org/2005/08/addressing"" xmlns:u=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd"">");
            saction1.Append(@"<a:Address>http://www.w3.org/2005/08/addressing/anonymous</a:Address>");
            saction1.Append(@"</a:ReplyTo>");
            saction1.Append(@"<a:To s:mustUnderstand=""1"" u:Id=""_4""  xmlns:a=""http://www.w3.org/2005/08/addressing"" xmlns:u=""http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd"">https://pdd-gateway.example:8181/health/IDocumentService</a:To>");

            // Any existing header content comes first, followed by the addressing elements and
            // then the identity, authorization and applicative assertions, in that order.
            string new_value = header + saction1.ToString() + idAssert + autAssert + appAssert;

            global::Utility.Tools.SetXmlValue(xDoc, nsmgr, "/s:Envelope/s:Header", new_value);

            return this.GetPayloadString(xDoc);
        }


        private string GetPayloadString(XmlDocument document)
        {
            // No declaration, no indentation and no duplicate namespace declarations give compact
            // text that BeforeSendRequest can parse back into a message.
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            settings.Indent = false;
            settings.NewLineOnAttributes = false;
            settings.NamespaceHandling = NamespaceHandling.OmitDuplicates;

            using (StringWriter writer = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(writer, settings))
                {
                    document.WriteTo(xmlWriter);
                    xmlWriter.Flush();

                    // The flush above pushes all written XML into the StringWriter before its text
                    // is read.
                    return writer.GetStringBuilder().ToString();
                }
            }
        }

    }
}
