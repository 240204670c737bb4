using System.Collections.ObjectModel;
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
    }
}
