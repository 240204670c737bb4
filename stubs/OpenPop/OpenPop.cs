// Stand-in for OpenPop.NET (POP3 client and MIME parser), which no registry serves. Only the members the
// X1V1 gateway SDK (198/140 NAV managers) calls; the POP3 session and MIME parsing are handed on to
// MailKit's Pop3Client and MimeKit. Message numbers are 1-based as in OpenPop.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Security;
using MailKit.Net.Pop3;
using MailKit.Security;
using MimeKit;

namespace OpenPop.Pop3.Exceptions
{
    public class PopClientException : Exception
    {
        public PopClientException(string message, Exception inner = null) : base(message, inner) { }
    }
    public class InvalidLoginException : PopClientException
    {
        public InvalidLoginException(Exception inner) : base("The server did not accept the user credentials", inner) { }
    }
    public class PopServerNotFoundException : PopClientException
    {
        public PopServerNotFoundException(string message, Exception inner) : base(message, inner) { }
    }
    public class PopServerLockedException : PopClientException
    {
        public PopServerLockedException(Exception inner) : base("The mailbox is locked", inner) { }
    }
    public class LoginDelayException : PopClientException
    {
        public LoginDelayException(Exception inner) : base("Login not allowed yet", inner) { }
    }
}

namespace OpenPop.Pop3
{
    using OpenPop.Mime;
    using OpenPop.Mime.Header;
    using OpenPop.Pop3.Exceptions;

    public class Pop3Client : IDisposable
    {
        private readonly MailKit.Net.Pop3.Pop3Client client = new MailKit.Net.Pop3.Pop3Client();

        public bool Connected { get { return client.IsConnected; } }

        public void Connect(string hostname, int port, bool useSsl)
        {
            Connect(hostname, port, useSsl, 60000, 60000, null);
        }

        public void Connect(string hostname, int port, bool useSsl, int receiveTimeout, int sendTimeout, RemoteCertificateValidationCallback certificateValidator)
        {
            client.Timeout = Math.Max(receiveTimeout, sendTimeout);
            if (certificateValidator != null)
                client.ServerCertificateValidationCallback = certificateValidator;
            try
            {
                client.Connect(hostname, port, useSsl ? SecureSocketOptions.SslOnConnect : SecureSocketOptions.None);
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                throw new PopServerNotFoundException("Server not found", ex);
            }
        }

        public void Authenticate(string username, string password)
        {
            try
            {
                client.Authenticate(username, password);
            }
            catch (AuthenticationException ex)
            {
                string text = ex.Message ?? string.Empty;
                if (text.IndexOf("[IN-USE]", StringComparison.OrdinalIgnoreCase) >= 0 || text.IndexOf("lock", StringComparison.OrdinalIgnoreCase) >= 0)
                    throw new PopServerLockedException(ex);
                if (text.IndexOf("[LOGIN-DELAY]", StringComparison.OrdinalIgnoreCase) >= 0)
                    throw new LoginDelayException(ex);
                throw new InvalidLoginException(ex);
            }
        }

        public int GetMessageCount()
        {
            return client.GetMessageCount();
        }

        public Message GetMessage(int messageNumber)
        {
            using (var stream = client.GetStream(messageNumber - 1))
            using (var copy = new MemoryStream())
            {
                stream.CopyTo(copy);
                return new Message(copy.ToArray());
            }
        }

        public MessageHeader GetMessageHeaders(int messageNumber)
        {
            return new MessageHeader(MimeKit.MimeMessage.Load(new MemoryStream(GetMessage(messageNumber).RawMessage)));
        }

        public void DeleteMessage(int messageNumber)
        {
            client.DeleteMessage(messageNumber - 1);
        }

        public void Disconnect()
        {
            if (client.IsConnected)
                client.Disconnect(true);
        }

        public void Dispose()
        {
            Disconnect();
            client.Dispose();
        }
    }
}

namespace OpenPop.Mime.Header
{
    public class MessageHeader
    {
        public string MessageId { get; private set; }
        public DateTime DateSent { get; private set; }
        public string Subject { get; private set; }

        internal MessageHeader(MimeMessage message)
        {
            MessageId = message.MessageId;
            DateSent = message.Date.UtcDateTime;
            Subject = message.Subject;
        }
    }
}

namespace OpenPop.Mime
{
    using OpenPop.Mime.Header;

    public class Message
    {
        public byte[] RawMessage { get; private set; }
        public MessageHeader Headers { get; private set; }
        public MessagePart MessagePart { get; private set; }

        public Message(byte[] rawMessageContent)
        {
            RawMessage = rawMessageContent;
            MimeMessage message = MimeMessage.Load(new MemoryStream(rawMessageContent));
            Headers = new MessageHeader(message);
            MessagePart = new MessagePart(message.Body);
        }
    }

    public class MessagePart
    {
        public System.Net.Mime.ContentType ContentType { get; private set; }
        public List<MessagePart> MessageParts { get; private set; }
        public byte[] Body { get; private set; }

        public bool IsMultiPart { get { return MessageParts != null; } }
        public bool IsText { get { return ContentType.MediaType.StartsWith("text/", StringComparison.OrdinalIgnoreCase); } }

        internal MessagePart(MimeEntity entity)
        {
            ContentType = new System.Net.Mime.ContentType(entity.ContentType.MimeType);
            if (entity is Multipart multipart)
            {
                MessageParts = new List<MessagePart>();
                foreach (MimeEntity child in multipart)
                    MessageParts.Add(new MessagePart(child));
            }
            else if (entity is MimePart part && part.Content != null)
            {
                using (var body = new MemoryStream())
                {
                    part.Content.DecodeTo(body);
                    Body = body.ToArray();
                }
            }
        }
    }
}
