using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Eu.Teltaza.MilleCommons.Beans;

namespace Utility.SoapClient
{
    /// <summary>The SOAP envelope version; the other names are the spellings callers use for the same two.</summary>
    public enum SoapVersion
    {
        Soap11 = 0,
        Soap12 = 1,
        SOAP11 = Soap11, SOAP_1_1 = Soap11, V11 = Soap11, V1_1 = Soap11, Ver1 = Soap11,
        SOAP12 = Soap12, SOAP_1_2 = Soap12,
    }

    /// <summary>SOAPAction values.</summary>
    public static class SoapAction
    {
        /// <summary>No SOAPAction: the header is sent empty.</summary>
        public const string NONE = "";
    }

    /// <summary>A SOAP fault (Code: faultcode, or the service's error code inside the detail) or a failed exchange.</summary>
    public class SoapClientException : Exception
    {
        public string Code { get; }

        public SoapClientException(string code, string message, Exception inner = null) : base(message, inner) { Code = code; }
    }

    /// <summary>A SAML assertion obtained for a service, with its validity.</summary>
    public class SoapSecurityToken
    {
        public string Assertion { get; set; }
        public DateTime Created { get; set; }
        public DateTime Expires { get; set; }
        /// <summary>The request context (service) the assertion was issued for.</summary>
        public string RequestContext { get; set; }

        /// <summary>Usable for that context at the given (server) time.</summary>
        public bool isValid(string requestContext, DateTime now) =>
            !string.IsNullOrEmpty(Assertion) && now < Expires &&
            (string.IsNullOrEmpty(RequestContext) || string.IsNullOrEmpty(requestContext) || RequestContext == requestContext);
    }

    /// <summary>
    /// Sends SOAP messages over HttpWebRequest: wraps a body in the envelope of the version, adds
    /// the SAML assertion as WS-Security header, uses a client certificate for TLS, and turns a
    /// fault in the answer into a SoapClientException.
    /// </summary>
    public class SoapBaseClient
    {
        private const string WsseNs = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        protected readonly LogExFunction _delegateLog;
        protected readonly LogFileFunction _delegateLogFile;

        public string ProxyServer { get; set; }
        public string ProxyUsername { get; set; }
        public string ProxyPassword { get; set; }
        /// <summary>A proxy to use as it is; else ProxyServer/ProxyUsername/ProxyPassword build one.</summary>
        public IWebProxy webproxy { get; set; }

        /// <summary>The log functions the client was given, as its subclasses read them (LogHelper?.DelegateLogFunction).</summary>
        protected SoapBaseClient LogHelper => this;
        public LogExFunction DelegateLogFunction => _delegateLog;

        public SoapBaseClient() { }

        public SoapBaseClient(LogExFunction delegateLog, LogFileFunction delegateLogFile = null)
        {
            _delegateLog = delegateLog;
            _delegateLogFile = delegateLogFile;
        }

        private static string EnvelopeNs(SoapVersion v) =>
            v == SoapVersion.Soap12 ? "http://www.w3.org/2003/05/soap-envelope" : "http://schemas.xmlsoap.org/soap/envelope/";

        private static bool IsEnvelope(string message) => Regex.IsMatch(message ?? string.Empty, @"^\s*(<\?xml[^>]*\?>\s*)?<(\w+:)?Envelope\b");

        /// <summary>The message as a full envelope: a body fragment is wrapped in one of the given version.</summary>
        public static string Envelope(string message, SoapVersion version)
        {
            if (IsEnvelope(message)) return message;
            // xsi and saml are declared for the bodies that type their SAML block (xsi:type="saml:Assertion").
            return "<soap:Envelope xmlns:soap=\"" + EnvelopeNs(version) + "\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:saml=\"urn:oasis:names:tc:SAML:2.0:assertion\"><soap:Header/><soap:Body>" + message + "</soap:Body></soap:Envelope>";
        }

        /// <summary>Puts the assertion in a wsse:Security block of the envelope's Header (creating them as needed).</summary>
        public string InsertAuthentication(string soapMessage, string assertion)
        {
            if (string.IsNullOrEmpty(assertion)) return soapMessage;
            var doc = new XmlDocument { PreserveWhitespace = true };
            doc.LoadXml(Envelope(soapMessage, SoapVersion.Soap11));
            var env = doc.DocumentElement;
            var header = env.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "Header");
            if (header == null)
                header = (XmlElement)env.InsertBefore(doc.CreateElement(env.Prefix, "Header", env.NamespaceURI), env.FirstChild);
            var security = header.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "Security" && e.NamespaceURI == WsseNs);
            if (security == null) security = (XmlElement)header.AppendChild(doc.CreateElement("wsse", "Security", WsseNs));
            var frag = doc.CreateDocumentFragment();
            frag.InnerXml = Regex.Replace(assertion, @"^\s*<\?xml[^>]*\?>", string.Empty);
            security.AppendChild(frag);
            return doc.OuterXml;
        }

        /// <summary>
        /// Posts the message and returns the answer's text. security_cert (or certificate) is the
        /// client certificate of the TLS channel, ssl_cert a further one; strProtocollo names the
        /// exchange in the logs. A fault in the answer throws unless returnSoapFault.
        /// </summary>
        public string SendSoapMessage(string message, string soapAction, string url, SoapVersion soapVersion, int timeout,
            SoapSecurityToken soapSecToken = null, X509Certificate2 certificate = null, X509Certificate2 security_cert = null,
            X509Certificate2 ssl_cert = null, string strProtocollo = null, bool returnSoapFault = false,
            bool allowMultipleAssertionsInSaml = false, bool securityMode = false, bool compressMessage = false)
        {
            string answer = Exchange(message, soapAction, url, soapVersion, timeout, soapSecToken, security_cert ?? certificate, ssl_cert,
                strProtocollo, allowMultipleAssertionsInSaml, false, null, out _);
            if (!returnSoapFault) ThrowSoapFaultException(answer, _delegateLog);
            return answer;
        }

        /// <summary>As SendSoapMessage; binaryAttach gets the first attachment of a multipart (SwA/MTOM) answer.</summary>
        public string SendSoapMessage(string message, string soapAction, string url, SoapVersion soapVersion, int timeout,
            SoapSecurityToken soapSecToken, X509Certificate2 certificate, X509Certificate2 security_cert, string strProtocollo, out byte[] binaryAttach)
        {
            string answer = Exchange(message, soapAction, url, soapVersion, timeout, soapSecToken, security_cert ?? certificate, null,
                strProtocollo, false, false, null, out var parts);
            binaryAttach = parts.Count > 0 ? parts[0].Value : null;
            return answer;
        }

        /// <summary>
        /// Sends the message (as MTOM with the attachments when mtomMode and attachments are given)
        /// and returns the answer with each xop:Include replaced by the base 64 of the part it names.
        /// </summary>
        public string SendSoapMessageAndEmbedReferencedResponseAttachment(string message, string soapAction, string url, SoapVersion soapVersion,
            int timeout, bool mtomMode, List<byte[]> attachments, string strProtocollo, SoapSecurityToken soapSecToken, X509Certificate2 certificate)
        {
            string answer = Exchange(message, soapAction, url, soapVersion, timeout, soapSecToken, certificate, null,
                strProtocollo, false, mtomMode, attachments, out var parts);
            foreach (var part in parts)
                answer = Regex.Replace(answer, @"<(\w+:)?Include\b[^>]*href=""cid:" + Regex.Escape(part.Key) + @"""[^>]*?(/>|>\s*</(\w+:)?Include>)",
                    Convert.ToBase64String(part.Value));
            return answer;
        }

        private string Exchange(string message, string soapAction, string url, SoapVersion soapVersion, int timeout, SoapSecurityToken soapSecToken,
            X509Certificate2 clientCert, X509Certificate2 sslCert, string strProtocollo, bool allowMultipleAssertions,
            bool mtom, List<byte[]> attachments, out List<KeyValuePair<string, byte[]>> responseParts)
        {
            string envelope = Envelope(message, soapVersion);
            if (soapSecToken != null && !string.IsNullOrEmpty(soapSecToken.Assertion) && (allowMultipleAssertions || !envelope.Contains(":Assertion")))
                envelope = InsertAuthentication(envelope, soapSecToken.Assertion);

            string name = string.IsNullOrEmpty(strProtocollo) ? "soap" : string.Join("_", strProtocollo.Split(Path.GetInvalidFileNameChars()));
            _delegateLogFile?.Invoke(envelope, name + "_request.xml", true);
            _delegateLog?.Invoke("POST " + url + " (" + soapAction + ")", LogLevel.Debug, MethodBase.GetCurrentMethod().Name, null);

            var req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "POST";
            if (timeout > 0) req.Timeout = timeout;
            req.KeepAlive = false;
            string soapType = soapVersion == SoapVersion.Soap12 ? "application/soap+xml" : "text/xml";
            if (soapVersion != SoapVersion.Soap12) req.Headers.Add("SOAPAction", "\"" + (soapAction ?? string.Empty) + "\"");
            string actionParam = soapVersion == SoapVersion.Soap12 && !string.IsNullOrEmpty(soapAction) ? "; action=\"" + soapAction + "\"" : "";
            byte[] body;
            if (mtom && attachments != null && attachments.Count > 0)
            {
                string boundary = "MIMEBoundary_" + Guid.NewGuid().ToString("N");
                req.ContentType = "multipart/related; type=\"application/xop+xml\"; start=\"<root.message>\"; start-info=\"" + soapType + "\"; boundary=\"" + boundary + "\"";
                var sb = new StringBuilder();
                sb.Append("--").Append(boundary).Append("\r\nContent-Type: application/xop+xml; charset=UTF-8; type=\"").Append(soapType).Append("\"").Append(actionParam)
                  .Append("\r\nContent-ID: <root.message>\r\n\r\n").Append(envelope).Append("\r\n");
                var ms = new MemoryStream();
                void Put(string text) { var b = Encoding.UTF8.GetBytes(text); ms.Write(b, 0, b.Length); }
                Put(sb.ToString());
                for (int i = 0; i < attachments.Count; i++)
                {
                    Put("--" + boundary + "\r\nContent-Type: application/octet-stream\r\nContent-Transfer-Encoding: binary\r\nContent-ID: <attachment" + i + ">\r\n\r\n");
                    ms.Write(attachments[i], 0, attachments[i].Length);
                    Put("\r\n");
                }
                Put("--" + boundary + "--\r\n");
                body = ms.ToArray();
            }
            else
            {
                req.ContentType = soapType + "; charset=utf-8" + actionParam;
                body = Encoding.UTF8.GetBytes(envelope);
            }
            foreach (var c in new[] { clientCert, sslCert })
                if (c != null) req.ClientCertificates.Add(c);
            if (webproxy != null) req.Proxy = webproxy;
            else if (!string.IsNullOrEmpty(ProxyServer))
                req.Proxy = new WebProxy(ProxyServer) { Credentials = string.IsNullOrEmpty(ProxyUsername) ? null : new NetworkCredential(ProxyUsername, ProxyPassword) };
            using (var s = req.GetRequestStream()) s.Write(body, 0, body.Length);

            byte[] data;
            string contentType;
            try
            {
                using (var resp = (HttpWebResponse)req.GetResponse())
                { data = ReadAll(resp); contentType = resp.ContentType; }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse er)
            {
                // Faults come with status 500: their body is the answer.
                using (er) { data = ReadAll(er); contentType = er.ContentType; }
                if (data.Length == 0) throw new SoapClientException(((int)er.StatusCode).ToString(), ex.Message, ex);
            }
            catch (WebException ex)
            {
                _delegateLog?.Invoke(ex.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, ex);
                throw new SoapClientException(ex.Status.ToString(), ex.Message, ex);
            }

            responseParts = new List<KeyValuePair<string, byte[]>>();
            string answer;
            var boundaryMatch = Regex.Match(contentType ?? string.Empty, @"boundary=""?([^"";]+)""?", RegexOptions.IgnoreCase);
            if ((contentType ?? string.Empty).StartsWith("multipart/", StringComparison.OrdinalIgnoreCase) && boundaryMatch.Success)
            {
                var parts = SplitMultipart(data, boundaryMatch.Groups[1].Value);
                answer = parts.Count > 0 ? Encoding.UTF8.GetString(parts[0].Value) : string.Empty;
                responseParts.AddRange(parts.Skip(1));
            }
            else answer = Encoding.UTF8.GetString(data);
            _delegateLogFile?.Invoke(answer, name + "_response.xml", true);
            return answer;
        }

        private static byte[] ReadAll(WebResponse resp)
        {
            using (var ms = new MemoryStream())
            {
                resp.GetResponseStream().CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>The parts of a multipart body, each by its Content-ID (without angle brackets).</summary>
        private static List<KeyValuePair<string, byte[]>> SplitMultipart(byte[] data, string boundary)
        {
            var result = new List<KeyValuePair<string, byte[]>>();
            var latin = Encoding.GetEncoding(28591);
            string text = latin.GetString(data);
            string delimiter = "--" + boundary;
            int pos = text.IndexOf(delimiter, StringComparison.Ordinal);
            while (pos >= 0)
            {
                int start = pos + delimiter.Length;
                if (text.Length >= start + 2 && text.Substring(start, 2) == "--") break;
                int next = text.IndexOf("\r\n" + delimiter, start, StringComparison.Ordinal);
                if (next < 0) break;
                string part = text.Substring(start, next - start).TrimStart('\r', '\n');
                int headEnd = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                string headers = headEnd < 0 ? string.Empty : part.Substring(0, headEnd);
                string content = headEnd < 0 ? part : part.Substring(headEnd + 4);
                var id = Regex.Match(headers, @"Content-ID:\s*<?([^>\r\n]+)>?", RegexOptions.IgnoreCase);
                result.Add(new KeyValuePair<string, byte[]>(id.Success ? id.Groups[1].Value.Trim() : string.Empty, latin.GetBytes(content)));
                pos = next + 2;
            }
            return result;
        }

        /// <summary>Throws SoapClientException when the answer is a SOAP fault (1.1 or 1.2).</summary>
        public static void ThrowSoapFaultException(string soapResponse, LogExFunction delegateLog)
        {
            var doc = new XmlDocument();
            try { doc.LoadXml(soapResponse); }
            catch (XmlException) { return; }
            ThrowSoapFaultException(doc, delegateLog);
        }

        public static void ThrowSoapFaultException(XmlDocument soapResponse, LogExFunction delegateLog)
        {
            var fault = soapResponse.GetElementsByTagName("*").OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "Fault");
            if (fault == null) return;
            string Text(params string[] names) =>
                fault.GetElementsByTagName("*").OfType<XmlElement>().FirstOrDefault(e => names.Contains(e.LocalName))?.InnerText.Trim() ?? string.Empty;
            // SOAP 1.1: faultcode/faultstring; 1.2: Code/Value and Reason/Text. A service error code in the detail wins.
            string detailCode = Text("codice", "code", "errorCode", "codEsito");
            string code = string.IsNullOrEmpty(detailCode) ? Text("faultcode", "Value") : detailCode;
            string message = Text("faultstring", "Text");
            delegateLog?.Invoke("SOAP fault " + code + ": " + message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, null);
            throw new SoapClientException(code, message);
        }

        /// <summary>
        /// The time of the server at syncUrl (its HTTP Date header), to date tokens against the
        /// server clock; the local time when no url is given or the server does not answer.
        /// </summary>
        public static DateTime time_sync2(string syncUrl)
        {
            if (string.IsNullOrEmpty(syncUrl)) return DateTime.Now;
            try
            {
                var req = (HttpWebRequest)WebRequest.Create(syncUrl);
                req.Method = "HEAD";
                req.Timeout = 5000;
                try { using (var resp = (HttpWebResponse)req.GetResponse()) return DateTime.Parse(resp.Headers["Date"]).ToLocalTime(); }
                catch (WebException ex) when (ex.Response != null) { using (ex.Response) return DateTime.Parse(ex.Response.Headers["Date"]).ToLocalTime(); }
            }
            catch (Exception) { return DateTime.Now; }
        }

        /// <summary>As time_sync2, read now (never cached).</summary>
        public static DateTime time_sync2_RealTime(string syncUrl) => time_sync2(syncUrl);
    }
}
