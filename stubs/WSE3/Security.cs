// Stand-in for Microsoft.Web.Services3.Security (WSE 3.0), which no registry serves.
// SendSecurityFilter writes a WS-Security header into the outgoing envelope: a wsu:Timestamp,
// the tokens in the order added (X509 as wsse:BinarySecurityToken, UsernameToken with
// Username, Password, Nonce, Created), then the elements: an XML signature over the parts the
// options name, and the body content encrypted to the X509 token's certificate.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using Microsoft.Web.Services3.Security.Tokens;

namespace Microsoft.Web.Services3.Security
{
    internal static class WsNs
    {
        public const string Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        public const string Wsu = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";

        public static string EnsureId(XmlElement element, string prefix)
        {
            var id = element.GetAttribute("Id", Wsu);
            if (string.IsNullOrEmpty(id))
            {
                id = prefix + "-" + Guid.NewGuid().ToString("N");
                var attr = element.OwnerDocument.CreateAttribute("wsu", "Id", Wsu);
                attr.Value = id;
                element.Attributes.Append(attr);
            }
            return id;
        }
    }

    [Flags]
    public enum SignatureOptions
    {
        IncludeNone = 0,
        IncludeSoapBody = 1,
        IncludeTimestamp = 2,
        IncludeBody = IncludeSoapBody
    }

    public abstract class SecurityElement
    {
        internal abstract XmlElement Apply(SoapEnvelope envelope, XmlElement securityHeader, XmlElement timestamp);
    }

    public class MessageSignature : SecurityElement
    {
        private readonly X509SecurityToken token;
        public MessageSignature(X509SecurityToken token) { this.token = token; }
        public SignatureOptions SignatureOptions { get; set; } = SignatureOptions.IncludeSoapBody | SignatureOptions.IncludeTimestamp;

        private class WsuSignedXml : SignedXml
        {
            public WsuSignedXml(XmlDocument doc) : base(doc) { }
            public override XmlElement GetIdElement(XmlDocument document, string idValue)
            {
                var found = base.GetIdElement(document, idValue);
                if (found != null) return found;
                foreach (XmlElement e in document.GetElementsByTagName("*"))
                    if (e.GetAttribute("Id", WsNs.Wsu) == idValue) return e;
                return null;
            }
        }

        internal override XmlElement Apply(SoapEnvelope envelope, XmlElement securityHeader, XmlElement timestamp)
        {
            if (token.Certificate == null || !token.Certificate.HasPrivateKey)
                throw new InvalidOperationException("The X509 token has no private key to sign with.");
            var signed = new WsuSignedXml(envelope) { SigningKey = token.Certificate.GetRSAPrivateKey() };
            signed.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigExcC14NTransformUrl;
            void Sign(XmlElement part, string prefix)
            {
                var reference = new Reference("#" + WsNs.EnsureId(part, prefix));
                reference.AddTransform(new XmlDsigExcC14NTransform());
                signed.AddReference(reference);
            }
            if ((SignatureOptions & SignatureOptions.IncludeTimestamp) != 0) Sign(timestamp, "Timestamp");
            if ((SignatureOptions & SignatureOptions.IncludeSoapBody) != 0) Sign(envelope.Body, "Id");
            var keyInfo = new KeyInfo();
            var str = envelope.CreateElement("wsse", "SecurityTokenReference", WsNs.Wsse);
            var r = envelope.CreateElement("wsse", "Reference", WsNs.Wsse);
            r.SetAttribute("URI", "#" + token.Id);
            str.AppendChild(r);
            keyInfo.AddClause(new KeyInfoNode(str));
            signed.KeyInfo = keyInfo;
            signed.ComputeSignature();
            return (XmlElement)securityHeader.AppendChild(envelope.ImportNode(signed.GetXml(), true));
        }
    }

    public class EncryptedData : SecurityElement
    {
        private readonly X509SecurityToken token;
        public EncryptedData(X509SecurityToken token) { this.token = token; }

        /// <summary>Encrypts the body's content element to the token's certificate (AES key wrapped with RSA).</summary>
        internal override XmlElement Apply(SoapEnvelope envelope, XmlElement securityHeader, XmlElement timestamp)
        {
            var content = envelope.Body?.FirstChild as XmlElement;
            if (content == null) return null;
            var encrypted = new EncryptedXml(envelope).Encrypt(content, token.Certificate);
            encrypted.Id = "EncryptedContent-" + Guid.NewGuid().ToString("N");
            EncryptedXml.ReplaceElement(content, encrypted, false);
            var list = envelope.CreateElement("xenc", "ReferenceList", EncryptedXml.XmlEncNamespaceUrl);
            var dr = envelope.CreateElement("xenc", "DataReference", EncryptedXml.XmlEncNamespaceUrl);
            dr.SetAttribute("URI", "#" + encrypted.Id);
            list.AppendChild(dr);
            return (XmlElement)securityHeader.AppendChild(list);
        }
    }

    public class Security
    {
        public List<SecurityToken> Tokens { get; } = new List<SecurityToken>();
        public List<SecurityElement> Elements { get; } = new List<SecurityElement>();
    }

    /// <summary>Client output filter: SecureMessage fills a Security; ProcessMessage writes it as the first header.</summary>
    public abstract class SendSecurityFilter : SoapFilter
    {
        protected SendSecurityFilter(string serviceActor, bool clientSide) : this(serviceActor, clientSide, string.Empty) { }
        protected SendSecurityFilter(string serviceActor, bool clientSide, string clientActor)
        {
            ServiceActor = serviceActor;
            ClientSide = clientSide;
        }

        public string ServiceActor { get; }
        public bool ClientSide { get; }

        public abstract void SecureMessage(SoapEnvelope envelope, Security security);

        public override SoapFilterResult ProcessMessage(SoapEnvelope envelope)
        {
            var security = new Security();
            SecureMessage(envelope, security);
            var header = envelope.CreateElement("wsse", "Security", WsNs.Wsse);
            header.SetAttribute("mustUnderstand", envelope.DocumentElement.NamespaceURI, "1");
            envelope.Header.PrependChild(header);
            var now = DateTime.UtcNow;
            var ts = envelope.CreateElement("wsu", "Timestamp", WsNs.Wsu);
            ts.AppendChild(envelope.CreateElement("wsu", "Created", WsNs.Wsu)).InnerText = now.ToString("yyyy-MM-ddTHH:mm:ssZ");
            ts.AppendChild(envelope.CreateElement("wsu", "Expires", WsNs.Wsu)).InnerText = now.AddMinutes(5).ToString("yyyy-MM-ddTHH:mm:ssZ");
            header.AppendChild(ts);
            WsNs.EnsureId(ts, "Timestamp");
            foreach (var token in security.Tokens) header.AppendChild(token.GetXml(envelope));
            foreach (var element in security.Elements) element.Apply(envelope, header, ts);
            return SoapFilterResult.Continue;
        }
    }
}

namespace Microsoft.Web.Services3.Security.Tokens
{
    public enum PasswordOption { SendNone, SendPlainText }

    public abstract class SecurityToken
    {
        public string Id { get; } = "SecurityToken-" + Guid.NewGuid().ToString("N");
        internal abstract XmlElement GetXml(XmlDocument document);
    }

    public class X509SecurityToken : SecurityToken
    {
        public X509SecurityToken(X509Certificate2 certificate) { Certificate = certificate; }
        public X509Certificate2 Certificate { get; }

        internal override XmlElement GetXml(XmlDocument document)
        {
            var e = document.CreateElement("wsse", "BinarySecurityToken", Microsoft.Web.Services3.Security.WsNs.Wsse);
            e.SetAttribute("ValueType", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-x509-token-profile-1.0#X509v3");
            e.SetAttribute("EncodingType", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-soap-message-security-1.0#Base64Binary");
            e.SetAttribute("Id", Microsoft.Web.Services3.Security.WsNs.Wsu, Id);
            e.InnerText = Convert.ToBase64String(Certificate.RawData);
            return e;
        }
    }

    public class UsernameToken : SecurityToken
    {
        public UsernameToken(string username, string password, PasswordOption passwordOption)
        {
            Username = username;
            Password = password;
            PasswordOption = passwordOption;
        }
        public string Username { get; }
        public string Password { get; }
        public PasswordOption PasswordOption { get; }

        /// <summary>Username, Password (plain text, with SendPlainText), Nonce, Created, in that order.</summary>
        internal override XmlElement GetXml(XmlDocument document)
        {
            string wsse = Microsoft.Web.Services3.Security.WsNs.Wsse, wsu = Microsoft.Web.Services3.Security.WsNs.Wsu;
            var e = document.CreateElement("wsse", "UsernameToken", wsse);
            e.SetAttribute("Id", wsu, Id);
            e.AppendChild(document.CreateElement("wsse", "Username", wsse)).InnerText = Username ?? "";
            var nonce = new byte[16];
            using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(nonce);
            var created = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
            if (PasswordOption == PasswordOption.SendPlainText)
            {
                var pwd = (XmlElement)e.AppendChild(document.CreateElement("wsse", "Password", wsse));
                pwd.SetAttribute("Type", "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordText");
                pwd.InnerText = Password ?? "";
            }
            e.AppendChild(document.CreateElement("wsse", "Nonce", wsse)).InnerText = Convert.ToBase64String(nonce);
            e.AppendChild(document.CreateElement("wsu", "Created", wsu)).InnerText = created;
            return e;
        }
    }
}
