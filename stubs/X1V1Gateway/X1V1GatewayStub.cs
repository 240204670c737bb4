// Stand-in for the regional X1V1 gateway (IHE/SOAP) that the gateway SDK (198 X1V1GatewayClientBase and its
// managers, through 149's connection gateway) talks to. Loopback HTTP on the address it is given, one URL for all
// services; it tells the request by its body:
// - WS-Trust RequestSecurityToken: checks the UsernameToken against the accounts it was started with and issues a
//   SAML 2.0 assertion for that user, valid 30 minutes from the request's wsu:Created (SOAP fault "Unauthorized"
//   otherwise);
// - a SAML 2.0 AttributeQuery (attribute authority): answers Success with an assertion for the queried user that
//   carries the queried role, valid 30 minutes;
// - an ITI-41 ProvideAndRegisterDocumentSet-b: keeps each ExtrinsicObject (document entry) it is sent, with its
//   patient id, unique id and status, and the document bytes of its MTOM attachment, and answers Success;
// - an ITI-43 RetrieveDocumentSetRequest: answers with the kept document (its MTOM attachment, inline base64) whose
//   unique id is asked;
// - an ITI-18 AdhocQueryRequest (registry stored query): answers with the kept document entries whose patient id
//   equals the query's $XDSDocumentEntryPatientId (and, when given, whose unique id is in $XDSDocumentEntryUniqueId),
//   whole (LeafClass) or, when the query's ResponseOption asks ObjectRef, as ObjectRefs with their ids;
// - a demat NRECancellationRequest (the national gate's cancellation, 015 DEMAT_X1V1): answers with the cancellation
//   receipt (AnnullaPrescrittoRicevuta) for the NRE it names: outcome 0 when a kept document carries that NRE (its entry
//   is then deprecated and the document dropped), 48 with an error when it names none or an NRE no document carries;
// - any other request: answers with the request body itself inside a response envelope.
// Every request but the token request must carry, in its wsse:Security header, an assertion this stand-in issued
// (SOAP fault "Unauthorized" otherwise).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace X1V1GatewayServer
{
    public class X1V1GatewayStub : IDisposable
    {
        private static readonly XNamespace Soap12 = "http://www.w3.org/2003/05/soap-envelope";
        private static readonly XNamespace Soap11 = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Wst = "http://schemas.xmlsoap.org/ws/2005/02/trust";
        private static readonly XNamespace Wsu = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        private static readonly XNamespace Saml2 = "urn:oasis:names:tc:SAML:2.0:assertion";
        private static readonly XNamespace Rim = "urn:oasis:names:tc:ebxml-regrep:xsd:rim:3.0";
        private static readonly XNamespace Rs = "urn:oasis:names:tc:ebxml-regrep:xsd:rs:3.0";
        private static readonly XNamespace Query = "urn:oasis:names:tc:ebxml-regrep:xsd:query:3.0";
        private const string PatientIdScheme = "urn:uuid:58a6f841-87b3-4a3e-92fd-a8ffeff98427";
        private const string UniqueIdScheme = "urn:uuid:2e82c1f6-a085-4c72-9da3-8640a32e42ab";

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, string> accounts;
        private readonly List<XElement> entries = new List<XElement>();
        private readonly HashSet<string> issued = new HashSet<string>();
        private readonly Dictionary<string, byte[]> documents = new Dictionary<string, byte[]>();
        private static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");
        private readonly object sync = new object();

        /// <summary>Requests received, newest last (the SOAP envelopes as sent).</summary>
        public List<string> Requests { get; } = new List<string>();

        /// <param name="prefix">e.g. http://127.0.0.1:8090/</param>
        /// <param name="accounts">user name to password</param>
        public X1V1GatewayStub(string prefix, IDictionary<string, string> accounts)
        {
            this.accounts = new Dictionary<string, string>(accounts);
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                try { Handle(ctx); }
                catch (Exception ex) { Reply(ctx, 500, Fault(Soap12, "Receiver", ex.Message)); }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            byte[] raw;
            using (var copy = new MemoryStream())
            {
                ctx.Request.InputStream.CopyTo(copy);
                raw = copy.ToArray();
            }
            string body = Encoding.UTF8.GetString(raw);
            lock (sync) Requests.Add(body);
            Dictionary<string, byte[]> parts = MimeParts(ctx.Request.ContentType, raw);

            // An MTOM/XOP request carries the envelope as its first MIME part.
            var open = System.Text.RegularExpressions.Regex.Match(body, @"<(\w+:)?Envelope[\s>]");
            var close = System.Text.RegularExpressions.Regex.Match(body, @"</(\w+:)?Envelope>");
            string xml = body.Substring(open.Index, close.Index + close.Length - open.Index);
            XDocument request = XDocument.Parse(xml);
            XNamespace soap = request.Root.Name.Namespace;
            XElement content = request.Root.Elements().First(e => e.Name.LocalName == "Body").Elements().FirstOrDefault();
            string name = content == null ? string.Empty : content.Name.LocalName;

            if (name == "RequestSecurityToken")
                IssueToken(ctx, request, soap);
            else if (!Authorized(request))
                Reply(ctx, 500, Fault(soap, "Sender", "Unauthorized: no valid SAML assertion in the security header"));
            else if (name == "ProvideAndRegisterDocumentSetRequest" || name == "SubmitObjectsRequest")
                Register(ctx, content, soap, parts);
            else if (name == "AttributeQuery")
                AttributeQuery(ctx, content, soap);
            else if (name == "RetrieveDocumentSetRequest")
                Retrieve(ctx, content, soap);
            else if (name == "AdhocQueryRequest")
                StoredQuery(ctx, content, soap);
            else if (name == "NRECancellationRequest")
                Cancel(ctx, content, soap);
            else
                Reply(ctx, 200, Envelope(soap, new XElement(content.Name.Namespace + (name + "Response"), content.Nodes())));
        }

        private void IssueToken(HttpListenerContext ctx, XDocument request, XNamespace soap)
        {
            string user = Value(request, "Username");
            string password = Value(request, "Password");
            string pw;
            if (user == null || !accounts.TryGetValue(user, out pw) || pw != password)
            {
                // The reason carries the token acknowledgement as text: the gateway's clients read the outcome from it.
                Reply(ctx, 500, Fault(soap, "Sender", "Unauthorized: wrong user name or password (401) <dm:TokenAckAssertion type=\"xs:string\">Unauthorized</dm:TokenAckAssertion>"));
                return;
            }
            DateTime created = DateTime.Parse(Value(request, "Created"), null, System.Globalization.DateTimeStyles.AdjustToUniversal);
            string createdText = created.ToString("yyyy-MM-ddTHH':'mm':'ss'.'fffZ");
            string expires = created.AddMinutes(30).ToString("yyyy-MM-ddTHH':'mm':'ss'.'fffZ");
            string tokenType = Value(request, "TokenType");
            var assertion = new XElement(Saml2 + "Assertion",
                new XAttribute(XNamespace.Xmlns + "saml2", Saml2.NamespaceName),
                new XAttribute("ID", "_" + Guid.NewGuid().ToString("N")), new XAttribute("IssueInstant", createdText), new XAttribute("Version", "2.0"),
                new XElement(Saml2 + "Issuer", Value(request, "To") ?? ctx.Request.Url.ToString()),
                new XElement(Saml2 + "Subject", new XElement(Saml2 + "NameID", user)),
                new XElement(Saml2 + "Conditions", new XAttribute("NotBefore", createdText), new XAttribute("NotOnOrAfter", expires)),
                new XElement(Saml2 + "AttributeStatement",
                    new XElement(Saml2 + "Attribute", new XAttribute("Name", "http://wso2.org/claims/codiceFiscale"), new XElement(Saml2 + "AttributeValue", user)),
                    new XElement(Saml2 + "Attribute", new XAttribute("Name", "http://wso2.org/claims/sessionindex"), new XElement(Saml2 + "AttributeValue", Value(request, "MessageID") ?? string.Empty))));
            lock (sync) issued.Add((string)assertion.Attribute("ID"));
            Reply(ctx, 200, Envelope(soap, new XElement(Wst + "RequestSecurityTokenResponse",
                new XElement(Wst + "TokenType", tokenType),
                new XElement(Wst + "Lifetime", new XElement(Wsu + "Created", createdText), new XElement(Wsu + "Expires", expires)),
                new XElement(Wst + "RequestedSecurityToken", assertion))));
        }

        private bool Authorized(XDocument request)
        {
            XElement header = request.Root.Elements().FirstOrDefault(e => e.Name.LocalName == "Header");
            var ids = header == null ? Enumerable.Empty<string>() :
                header.Descendants().Where(e => e.Name.LocalName == "Assertion").Select(e => (string)e.Attribute("ID"));
            lock (sync) return ids.Any(id => id != null && issued.Contains(id));
        }

        private void Register(HttpListenerContext ctx, XElement content, XNamespace soap, Dictionary<string, byte[]> parts)
        {
            var objects = content.Descendants().Where(e => e.Name.LocalName == "ExtrinsicObject").ToList();
            lock (sync)
                foreach (XElement entry in objects)
                {
                    XElement kept = new XElement(entry);
                    kept.SetAttributeValue("status", "urn:oasis:names:tc:ebxml-regrep:StatusType:Approved");
                    entries.Add(kept);
                    // The document: <Document id="entry id"><xop:Include href="cid:..."/></Document>
                    XElement document = content.Descendants().FirstOrDefault(e => e.Name.LocalName == "Document" && (string)e.Attribute("id") == (string)entry.Attribute("id"));
                    XElement include = document == null ? null : document.Descendants().FirstOrDefault(e => e.Name.LocalName == "Include");
                    byte[] bytes;
                    if (include != null && parts.TryGetValue(((string)include.Attribute("href")).Replace("cid:", string.Empty), out bytes))
                        documents[Identifier(kept, UniqueIdScheme)] = bytes;
                }
            Reply(ctx, 200, Envelope(soap, new XElement(Rs + "RegistryResponse",
                new XAttribute("status", objects.Count > 0 ? "urn:oasis:names:tc:ebxml-regrep:ResponseStatusType:Success" : "urn:oasis:names:tc:ebxml-regrep:ResponseStatusType:Failure"))));
        }

        private void AttributeQuery(HttpListenerContext ctx, XElement content, XNamespace soap)
        {
            XNamespace samlp = "urn:oasis:names:tc:SAML:2.0:protocol";
            string user = content.Descendants().First(e => e.Name.LocalName == "NameID").Value.Trim();
            XElement attribute = content.Descendants().First(e => e.Name.LocalName == "Attribute");
            string now = DateTime.UtcNow.ToString("yyyy-MM-ddTHH':'mm':'ss'.'fffZ");
            string expires = DateTime.UtcNow.AddMinutes(30).ToString("yyyy-MM-ddTHH':'mm':'ss'.'fffZ");
            var assertion = new XElement(Saml2 + "Assertion",
                new XAttribute(XNamespace.Xmlns + "saml2", Saml2.NamespaceName),
                new XAttribute("ID", "_" + Guid.NewGuid().ToString("N")), new XAttribute("IssueInstant", now), new XAttribute("Version", "2.0"),
                new XElement(Saml2 + "Issuer", ctx.Request.Url.ToString()),
                new XElement(Saml2 + "Subject", new XElement(Saml2 + "NameID", user)),
                new XElement(Saml2 + "Conditions", new XAttribute("NotBefore", now), new XAttribute("NotOnOrAfter", expires)),
                new XElement(Saml2 + "AttributeStatement",
                    new XElement(Saml2 + "Attribute", new XAttribute("Name", (string)attribute.Attribute("Name")),
                        new XElement(Saml2 + "AttributeValue", attribute.Descendants().First(e => e.Name.LocalName == "AttributeValue").Value.Trim()))));
            lock (sync) issued.Add((string)assertion.Attribute("ID"));
            Reply(ctx, 200, Envelope(soap, new XElement(samlp + "Response",
                new XElement(samlp + "Status", new XElement(samlp + "StatusCode", new XAttribute("Value", "urn:oasis:names:tc:SAML:2.0:status:Success"))),
                assertion)));
        }

        private void Retrieve(HttpListenerContext ctx, XElement content, XNamespace soap)
        {
            XNamespace ihe = "urn:ihe:iti:xds-b:2007";
            var response = new XElement(ihe + "RetrieveDocumentSetResponse");
            var found = new List<XElement>();
            foreach (XElement request in content.Descendants().Where(e => e.Name.LocalName == "DocumentRequest"))
            {
                string uniqueId = request.Elements().First(e => e.Name.LocalName == "DocumentUniqueId").Value.Trim();
                XElement repository = request.Elements().FirstOrDefault(e => e.Name.LocalName == "RepositoryUniqueId");
                byte[] bytes;
                XElement entry;
                lock (sync)
                {
                    documents.TryGetValue(uniqueId, out bytes);
                    entry = entries.FirstOrDefault(e => Identifier(e, UniqueIdScheme) == uniqueId);
                }
                if (bytes == null) continue;
                found.Add(new XElement(ihe + "DocumentResponse",
                    new XElement(ihe + "RepositoryUniqueId", repository == null ? string.Empty : repository.Value),
                    new XElement(ihe + "DocumentUniqueId", uniqueId),
                    new XElement(ihe + "mimeType", entry == null ? "application/octet-stream" : (string)entry.Attribute("mimeType")),
                    new XElement(ihe + "Document", Convert.ToBase64String(bytes))));
            }
            response.Add(new XElement(Rs + "RegistryResponse", new XAttribute("status", found.Count > 0
                ? "urn:oasis:names:tc:ebxml-regrep:ResponseStatusType:Success" : "urn:oasis:names:tc:ebxml-regrep:ResponseStatusType:Failure")), found);
            Reply(ctx, 200, Envelope(soap, response));
        }

        /// <summary>The parts of a multipart (MTOM) request by Content-ID, as bytes; empty for a plain request.</summary>
        private static Dictionary<string, byte[]> MimeParts(string contentType, byte[] raw)
        {
            var parts = new Dictionary<string, byte[]>();
            var boundary = System.Text.RegularExpressions.Regex.Match(contentType ?? string.Empty, "boundary=\"?([^\";]+)\"?");
            if (!boundary.Success) return parts;
            string text = Latin1.GetString(raw);
            foreach (string part in text.Split(new[] { "--" + boundary.Groups[1].Value }, StringSplitOptions.None))
            {
                int split = part.IndexOf("\r\n\r\n", StringComparison.Ordinal);
                if (split < 0) continue;
                var id = System.Text.RegularExpressions.Regex.Match(part.Substring(0, split), "Content-ID:\\s*<([^>]+)>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (!id.Success) continue;
                string content = part.Substring(split + 4);
                // The SDK puts a blank line before each boundary (CRLF CRLF "--"): both line ends belong to it.
                if (content.EndsWith("\r\n\r\n")) content = content.Substring(0, content.Length - 4);
                else if (content.EndsWith("\r\n")) content = content.Substring(0, content.Length - 2);
                parts[id.Groups[1].Value] = Latin1.GetBytes(content);
            }
            return parts;
        }

        private void StoredQuery(HttpListenerContext ctx, XElement content, XNamespace soap)
        {
            string patient = Slot(content, "$XDSDocumentEntryPatientId");
            string uniqueIds = Slot(content, "$XDSDocumentEntryUniqueId");
            List<XElement> found;
            lock (sync)
                found = entries.Where(e => (patient == null || Identifier(e, PatientIdScheme) == patient)
                                        && (uniqueIds == null || uniqueIds.Contains("'" + Identifier(e, UniqueIdScheme) + "'")))
                               .Select(e => new XElement(e)).ToList();
            if (content.Descendants(Query + "ResponseOption").Any(o => (string)o.Attribute("returnType") == "ObjectRef"))
                found = found.Select(e => new XElement(Rim + "ObjectRef", e.Attribute("id"))).ToList();
            Reply(ctx, 200, Envelope(soap, new XElement(Query + "AdhocQueryResponse",
                new XAttribute("status", "urn:oasis:names:tc:ebxml-regrep:ResponseStatusType:Success"),
                new XElement(Rim + "RegistryObjectList", found))));
        }

        private void Cancel(HttpListenerContext ctx, XElement content, XNamespace soap)
        {
            XNamespace ws = "http://ws.gatewayinvioprescrizioni.melsarix.sanita.finanze.it/types/WSGatewayInvioPrescrizioni-v1_0.xsd";
            string nre = ((string)content.Elements().FirstOrDefault(e => e.Name.LocalName == "NRE") ?? string.Empty).Trim();
            string uniqueId;
            lock (sync)
            {
                uniqueId = documents.Where(d => CarriesNre(d.Value, nre)).Select(d => d.Key).FirstOrDefault();
                if (uniqueId != null)
                {
                    documents.Remove(uniqueId);
                    foreach (XElement entry in entries.Where(e => Identifier(e, UniqueIdScheme) == uniqueId))
                        entry.SetAttributeValue("status", "urn:oasis:names:tc:ebxml-regrep:StatusType:Deprecated");
                }
            }
            var receipt = new XElement(ws + "AnnullaPrescrittoRicevuta", new XAttribute(XNamespace.Xmlns + "ws", ws.NamespaceName),
                new XElement("codEsitoAnnullamento", uniqueId != null ? "0" : "48"), new XElement("NRE", nre));
            if (uniqueId == null)
                receipt.Add(new XElement("errore", new XElement("codEsito", nre.Length == 0 ? "5002" : "5003"), new XElement("esito", nre.Length == 0 ? "NRE mancante" : "NRE " + nre + " non trovato"), new XElement("progPresc", "0"), new XElement("tipoErrore", "1")));
            Reply(ctx, 200, Envelope(soap, receipt));
        }

        /// <summary>Whether the kept document is XML with an NRE element of that value.</summary>
        private static bool CarriesNre(byte[] document, string nre)
        {
            try { return nre.Length > 0 && XDocument.Parse(Encoding.UTF8.GetString(document).TrimStart('\uFEFF')).Descendants().Any(e => e.Name.LocalName == "NRE" && e.Value.Trim() == nre); }
            catch (System.Xml.XmlException) { return false; }
        }

        private static string Identifier(XElement entry, string scheme)
        {
            XElement id = entry.Elements().FirstOrDefault(e => e.Name.LocalName == "ExternalIdentifier" && (string)e.Attribute("identificationScheme") == scheme);
            return id == null ? null : (string)id.Attribute("value");
        }

        /// <summary>The value of a stored-query slot without its quotes (the list form "('a','b')" is kept).</summary>
        private static string Slot(XElement content, string name)
        {
            XElement slot = content.Descendants().FirstOrDefault(e => e.Name.LocalName == "Slot" && (string)e.Attribute("name") == name);
            if (slot == null) return null;
            string value = slot.Descendants().First(e => e.Name.LocalName == "Value").Value.Trim();
            return value.StartsWith("(") ? value : value.Trim('\'');
        }

        private static string Value(XDocument doc, string localName)
        {
            XElement e = doc.Descendants().FirstOrDefault(x => x.Name.LocalName == localName);
            return e == null ? null : e.Value.Trim();
        }

        private static XDocument Envelope(XNamespace soap, XElement body)
        {
            return new XDocument(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", soap.NamespaceName), new XElement(soap + "Body", body)));
        }

        private static XDocument Fault(XNamespace soap, string code, string reason)
        {
            if (soap == Soap11)
                return Envelope(soap, new XElement(soap + "Fault", new XElement("faultcode", "s:" + (code == "Sender" ? "Client" : "Server")), new XElement("faultstring", reason)));
            return Envelope(Soap12, new XElement(Soap12 + "Fault",
                new XElement(Soap12 + "Code", new XElement(Soap12 + "Value", "s:" + code)),
                new XElement(Soap12 + "Reason", new XElement(Soap12 + "Text", reason))));
        }

        private static void Reply(HttpListenerContext ctx, int status, XDocument doc)
        {
            byte[] data = Encoding.UTF8.GetBytes(doc.Declaration == null ? doc.ToString(SaveOptions.DisableFormatting) : doc.ToString());
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = doc.Root.Name.Namespace == Soap11 ? "text/xml; charset=utf-8" : "application/soap+xml; charset=utf-8";
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.KeepAlive = false;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }

        /// <summary>X1V1GatewayServer http://127.0.0.1:8090/ user:password [user:password ...]</summary>
        public static void Main(string[] args)
        {
            var accounts = args.Skip(1).Select(a => a.Split(new[] { ':' }, 2)).ToDictionary(a => a[0], a => a.Length > 1 ? a[1] : string.Empty);
            using (new X1V1GatewayStub(args.Length > 0 ? args[0] : "http://127.0.0.1:8090/", accounts))
            {
                Console.WriteLine("X1V1 gateway stand-in listening; Enter stops it.");
                Console.ReadLine();
            }
        }
    }
}
