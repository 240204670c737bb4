using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using MimeKit;

namespace Eu.Teltaza.MilleCommons.Utility.MIME
{
    /// <summary>
    /// A MIME message built part by part (X1V1GatewayUtils' facade message): version header, multipart content
    /// type, boundary, parts, then the body as text. Written from its callers over MimeKit; it is a MimeKit
    /// message, so MimeManager's use of the name keeps its meaning.
    /// </summary>
    public class MimeMessage : MimeKit.MimeMessage
    {
        private Multipart multipart;

        public MimeMessage() : base()
        {
        }

        public MimeMessage(params object[] args) : base(args)
        {
        }

        /// <summary>MIME-Version: 1.0.</summary>
        public void Setversion()
        {
            Headers[HeaderId.MimeVersion] = "1.0";
        }

        /// <summary>Content type of the message; a multipart type makes the parts' container.</summary>
        public void SetContentType(string contentType)
        {
            ContentType type = ContentType.Parse(contentType);
            multipart = new Multipart(type.MediaSubtype);
            Body = multipart;
        }

        /// <summary>Boundary of the parts; null keeps the one generated.</summary>
        public void SetBoundary(string boundary)
        {
            if (boundary != null)
                multipart.Boundary = boundary;
        }

        /// <summary>A new, empty part appended to the message.</summary>
        public MimeBody CreatePart()
        {
            MimeBody body = new MimeBody();
            multipart.Add(body.Part);
            return body;
        }

        /// <summary>Appends the body (the parts with their boundaries), one character per byte.</summary>
        public void StoreBody(StringBuilder store)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Body.WriteTo(stream);
                store.Append(Encoding.GetEncoding("ISO-8859-1").GetString(stream.ToArray()));
            }
        }

        /// <summary>Reads the body (headers, then the parts with their boundaries) from its text, one byte per character.</summary>
        public void LoadBody(string body)
        {
            Body = MimeEntity.Load(new MemoryStream(Encoding.GetEncoding("ISO-8859-1").GetBytes(body)));
        }

        /// <summary>Appends each leaf part of the body to the list, as a MimeBody.</summary>
        public void GetBodyPartList(ArrayList list)
        {
            foreach (MimePart part in BodyParts.OfType<MimePart>())
                list.Add(new MimeBody { Part = part });
        }
    }

    /// <summary>One part of a MimeMessage.</summary>
    public class MimeBody
    {
        internal MimePart Part { get; set; } = new MimePart();

        public void SetContentType(string contentType)
        {
            ContentType type = ContentType.Parse(contentType);
            Part.ContentType.MediaType = type.MediaType;
            Part.ContentType.MediaSubtype = type.MediaSubtype;
        }

        public void SetTransferEncoding(string encoding)
        {
            switch ((encoding ?? string.Empty).ToLowerInvariant())
            {
                case "8bit": Part.ContentTransferEncoding = ContentEncoding.EightBit; break;
                case "binary": Part.ContentTransferEncoding = ContentEncoding.Binary; break;
                case "base64": Part.ContentTransferEncoding = ContentEncoding.Base64; break;
                case "quoted-printable": Part.ContentTransferEncoding = ContentEncoding.QuotedPrintable; break;
                default: Part.ContentTransferEncoding = ContentEncoding.SevenBit; break;
            }
        }

        public void SetName(string name)
        {
            Part.ContentType.Name = name;
        }

        public void SetText(string text)
        {
            Part.Content = new MimeContent(new MemoryStream(Encoding.UTF8.GetBytes(text ?? string.Empty)));
        }

        public void ReadFromFile(string path)
        {
            Part.Content = new MimeContent(new MemoryStream(File.ReadAllBytes(path)));
        }

        /// <summary>An application/* part (an attached file).</summary>
        public bool IsApplication()
        {
            return Part.ContentType.IsMimeType("application", "*");
        }

        /// <summary>The part's decoded content, as base64 text.</summary>
        public string GetContent()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Part.Content.DecodeTo(stream);
                return Convert.ToBase64String(stream.ToArray());
            }
        }
    }
}
