using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net;
using System.Text;
using System.Threading;
using Eu.Teltaza.X1V1Gateway;
using X1V1GatewayServer;
using Xunit;

namespace X1V1.Tests
{
    public class NotificationTests
    {
        private static string Notification(string messageId, string registry, string entryUuid)
        {
            return "Message-ID: <" + messageId + ">\r\nDate: Fri, 11 Dec 2026 10:00:00 +0000\r\nSubject: Nuovo documento\r\nMIME-Version: 1.0\r\n" +
                   "Content-Type: multipart/mixed; boundary=\"b1\"\r\n\r\n--b1\r\nContent-Type: text/plain\r\n\r\nNotifica\r\n--b1\r\nContent-Type: application/xml\r\n\r\n" +
                   "<Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><Object><SignatureProperties><SignatureProperty Id=\"recommendedRegistry\">" + registry +
                   "</SignatureProperty></SignatureProperties><Manifest><Reference URI=\"" + entryUuid + "\"/></Manifest></Object></Signature>\r\n--b1--\r\n";
        }

        [Fact]
        public void NotificationsAreReadAndAcknowledged()
        {
            using (var mailbox = new Pop3MailboxStub("RSSMRA80A01H501U", "secret", new[] { Notification("n1@x1v1", "2.16.840.1.113883.2.9.2.80.4.5", "urn:uuid:a1df65e9-562d-44ce-b6a8-45f7aeb72543") }))
            {
                var nav = new X1V1NAVManager { Pop3Address = "127.0.0.1", Pop3PortNumber = mailbox.Port, Pop3AccountName = "RSSMRA80A01H501U", Pop3Password = "secret" };

                Collection<X1V1Notification> notifications = nav.GetNotifications(10, false);
                nav.AcknowledgeNotifications(new Collection<string> { notifications[0].MessageId });

                Assert.Equal("n1@x1v1", notifications[0].MessageId);
                Assert.Equal("2.16.840.1.113883.2.9.2.80.4.5", notifications[0].RecommendedRegistry);
                Assert.Equal("urn:uuid:a1df65e9-562d-44ce-b6a8-45f7aeb72543", notifications[0].DocumentList[0].XDSDocumentEntryEntryUUID);
                Assert.Empty(mailbox.Messages);
            }
        }

        private static string PulledEntry(string documentId, string repositoryId)
        {
            return "<wsnt:Message><rim:ExtrinsicObject xmlns:rim=\"urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0\">" +
                   "<rim:Slot name=\"repositoryUniqueId\"><rim:ValueList><rim:Value>" + repositoryId + "</rim:Value></rim:ValueList></rim:Slot>" +
                   "<rim:Slot name=\"creationTime\"><rim:ValueList><rim:Value>20261211100000</rim:Value></rim:ValueList></rim:Slot>" +
                   "<rim:ExternalIdentifier value=\"" + documentId + "\"><rim:Name><rim:LocalizedString value=\"XDSDocumentEntry.uniqueId\"/></rim:Name></rim:ExternalIdentifier>" +
                   "</rim:ExtrinsicObject></wsnt:Message>";
        }

        [Fact]
        public void PulledMessagesOfTwoSubscriptionsKeepTheirOwnEntriesAndAddresses()
        {
            string url = Loopback.NewUrl();
            var paths = new List<string>();
            string reply = "<?xml version=\"1.0\"?><soap:Envelope xmlns:soap=\"http://www.w3.org/2003/05/soap-envelope\"><soap:Body>" +
                           "<wsnt:GetMessagesResponse xmlns:wsnt=\"http://docs.oasis-open.org/wsn/b-2\"><wsnt:NotificationMessage>" +
                           PulledEntry("2.16.840.1.113883.2.9.2.80.4.4^DOC0001", "2.16.840.1.113883.2.9.2.80.4.2") +
                           PulledEntry("2.16.840.1.113883.2.9.2.80.4.4^DOC0002", "2.16.840.1.113883.2.9.2.80.4.3") +
                           "</wsnt:NotificationMessage></wsnt:GetMessagesResponse></soap:Body></soap:Envelope>";
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                new Thread(() =>
                {
                    for (int i = 0; i < 2; i++)
                    {
                        HttpListenerContext ctx = listener.GetContext();
                        paths.Add(ctx.Request.Url.AbsolutePath);
                        byte[] body = Encoding.UTF8.GetBytes(reply);
                        ctx.Response.ContentType = "application/soap+xml; charset=utf-8";
                        ctx.Response.OutputStream.Write(body, 0, body.Length);
                        ctx.Response.Close();
                    }
                }) { IsBackground = true }.Start();
                var dsub = new X1V1DSUBManager();
                dsub.WebServiceEndpoint = new EndpointConfiguration(url, SoapVersion.SOAP12, 10000);

                List<XDSbDocument> pulled = dsub.GetMessages("SUB1", DSUBTopicExpression.FullDocumentEntry, 10);
                dsub.GetMessages("SUB2", DSUBTopicExpression.FullDocumentEntry, 10);

                Assert.Equal("2.16.840.1.113883.2.9.2.80.4.4^DOC0001", pulled[0].DocumentUniqueId);
                Assert.Equal("2.16.840.1.113883.2.9.2.80.4.4^DOC0002", pulled[1].DocumentUniqueId);
                Assert.Equal("2.16.840.1.113883.2.9.2.80.4.3", pulled[1].RepositoryUniqueId);
                Assert.Equal(new[] { "/SUB1", "/SUB2" }, paths);
            }
        }
    }
}
