// Stand-in for the Lanvedor regional MEDIR services (patient identity, document registry and
// repository, personnel management, subscriptions, notifications) that Lanvedor.Services (047) calls
// as SOAP 1.1 services. Loopback HTTP on the address it is given, one path per service. People come
// from a text file (one a line: fiscal code;family name;given name;birth date;gender;regional code);
// documents are the CDAs sent to provideDocument, kept in memory: the registry lists them from their
// own header, and each sent CDA gives its author a document event and a prescription outcome.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace MedirServer
{
    public class MedirStub : IDisposable
    {
        private const string CfRoot = "2.16.840.1.113883.2.9.4.3.2";
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Hl7 = "urn:hl7-org:v3";
        private static readonly XNamespace Arrays = "http://schemas.microsoft.com/2003/10/Serialization/Arrays";
        private static readonly XNamespace Events = "urn:medir:PublishSubscribe:types:1.0";
        private readonly HttpListener listener = new HttpListener();
        private readonly string peopleFile;
        private readonly List<XDocument> documents = new List<XDocument>();

        public MedirStub(string prefix, string peopleFile)
        {
            this.peopleFile = peopleFile;
            BaseUrl = prefix.EndsWith("/") ? prefix : prefix + "/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new System.Threading.Thread(Loop) { IsBackground = true }.Start();
        }

        public string BaseUrl { get; }

        public static void Main(string[] args)
        {
            using (var stub = new MedirStub(args.Length > 0 ? args[0] : "http://127.0.0.1:8141/", args.Length > 1 ? args[1] : "anagrafe.txt"))
            {
                Console.WriteLine("MEDIR stand-in on " + stub.BaseUrl);
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
        }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                try { Reply(ctx, 200, Handle(XDocument.Load(ctx.Request.InputStream).Descendants(Soap + "Body").Elements().First())); }
                catch (Exception ex) { Reply(ctx, 500, new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", ex.Message))); }
            }
        }

        private XElement Handle(XElement req)
        {
            XNamespace ns = req.Name.Namespace;
            string op = req.Name.LocalName;
            Func<string, string> arg = n => req.Elements().FirstOrDefault(e => e.Name.LocalName == n)?.Value;
            object result;
            lock (documents)
            {
                switch (op)
                {
                    case "identifyPatient":
                        string[] p = Person(arg("patientId"));
                        result = new[] { new XElement(ns + "BirthTime", p[3]), new XElement(ns + "FamilyName", p[1]), new XElement(ns + "Gender", p[4]), new XElement(ns + "GivenName", p[2]), new XElement(ns + "Id", arg("patientId")) };
                        break;
                    case "GetCodiceRegionale":
                        result = "2.16.840.1.113883.2.9.2.200.4.2." + Person(arg("operatorId"))[5];
                        break;
                    case "provideDocument":
                        XDocument cda = XDocument.Parse(Encoding.GetEncoding("iso-8859-1").GetString(Convert.FromBase64String(arg("document"))));
                        documents.Add(cda);
                        result = DocId(cda);
                        break;
                    case "SaveOwnResponsabilityOperator":
                        result = XDocument.Parse(Encoding.Unicode.GetString(Convert.FromBase64String(arg("document")))).Descendants().Any(e => e.Name.LocalName == "Signature") ? "true" : "false";
                        break;
                    case "retrieveDocument":
                    case "retrieveDocumentWithPatientCertificate":
                        XDocument found = documents.LastOrDefault(d => DocId(d) == arg("documentUniqueId")) ?? throw new Exception("Nessun metadato per il documento " + arg("documentUniqueId"));
                        result = Convert.ToBase64String(Encoding.GetEncoding("iso-8859-1").GetBytes(found.ToString()));
                        break;
                    case "LocateDocument":
                        result = documents.Any(d => DocId(d) == arg("documentUniqueId")) ? RepositoryId : throw new Exception("Nessun metadato per il documento " + arg("documentUniqueId"));
                        break;
                    case "GetMetaDataClinicalDocuments":
                    case "GetMetaDataClinicalDocumentsWithPatientCertificate":
                        XElement q = req.Elements().First(e => e.Name.LocalName == "query");
                        Func<string, string[]> list = n => q.Elements().Where(e => e.Name.LocalName == n).SelectMany(e => e.Elements()).Select(e => e.Value).ToArray();
                        Func<string, DateTime?> date = n => q.Elements().Any(e => e.Name.LocalName == n + "Specified" && e.Value == "true") ? DateTime.Parse(q.Elements().First(e => e.Name.LocalName == n).Value) : (DateTime?)null;
                        string[] types = list("DocumentType"), states = list("StatusCode");
                        result = documents.Where(d => Patient(d) == q.Elements().FirstOrDefault(e => e.Name.LocalName == "PatientID")?.Value
                                && (types.Length == 0 || types.Contains(Type(d))) && (states.Length == 0 || states.Contains("COMPLETATO"))
                                && (date("RegistrationDataFrom") == null || Created(d) >= date("RegistrationDataFrom")) && (date("RegistrationDataEnd") == null || Created(d) <= date("RegistrationDataEnd")))
                            .Reverse().Select(d => new XElement(Arrays + "string", string.Join("|", DocId(d), RepositoryId, Created(d).ToString("s"), Type(d), "COMPLETATO",
                                d.Root.Element(Hl7 + "confidentialityCode")?.Attribute("code")?.Value, d.Root.Element(Hl7 + "versionNumber")?.Attribute("value")?.Value ?? "1"))).ToArray();
                        break;
                    case "GetSubscriptions":
                        result = new[] { "documenti", "esitoprescrizione" }.Select(s => new XElement(ns + "Subscription",
                            new XElement(ns + "Identifier", new XElement(ns + "UniqueID", arg("subscriberId") + "|" + s)), new XElement(ns + "URN", "urn:medir:notifiche:" + s))).ToArray();
                        break;
                    case "GetNotification":
                        string[] id = req.Descendants().First(e => e.Name.LocalName == "UniqueID").Value.Split('|');
                        result = documents.Where(d => Author(d) == id[0]).Select(d => new XElement(ns + "NotificationMessage", new XElement(ns + "MessageBody", (id[1] == "esitoprescrizione"
                            ? new XElement("esitoAnalitico", new XElement("dataAccoglienza", Created(d).ToString("yyyy-MM-dd HH:mm:ss")), new XElement("codiceRicetta", d.Root.Element(Hl7 + "id")?.Attribute("extension")?.Value), new XElement("messaggi"))
                            : new XElement(Events + "EventoSanitario", new XElement(Events + "patientId", Patient(d)), new XElement(Events + "documentUniqueID", DocId(d)), new XElement(Events + "repositoryUniqueID", RepositoryId),
                                new XElement(Events + "classCode", Type(d)), new XElement(Events + "creationTime", Created(d).ToString("s")), new XElement(Events + "documentStatus", "COMPLETATO"),
                                new XElement(Events + "confidentialityCode", "2.16.840.1.113883.5.25." + d.Root.Element(Hl7 + "confidentialityCode")?.Attribute("code")?.Value))).ToString()))).ToArray();
                        break;
                    default:
                        throw new Exception("Operazione non supportata: " + op);
                }
            }
            return new XElement(ns + (op + "Response"), new XElement(ns + (op + "Result"), result));
        }

        private const string RepositoryId = "2.16.840.1.113883.2.9.2.200.4.5.1";

        private string[] Person(string id)
        {
            string cf = (id ?? string.Empty).Replace(CfRoot + ".", string.Empty);
            return File.ReadAllLines(peopleFile).Select(l => l.Split(';')).FirstOrDefault(f => f.Length >= 6 && f[0] == cf)
                ?? throw new Exception("Impossibile completare la richiesta: " + cf + " non presente in anagrafe");
        }

        private static string DocId(XDocument d) { XElement id = d.Root.Element(Hl7 + "id"); return id?.Attribute("root")?.Value + "." + id?.Attribute("extension")?.Value; }

        private static string Type(XDocument d) { XElement c = d.Root.Element(Hl7 + "code"); return c?.Attribute("codeSystem")?.Value + "." + c?.Attribute("code")?.Value; }

        private static DateTime Created(XDocument d) { string v = d.Root.Element(Hl7 + "effectiveTime")?.Attribute("value")?.Value ?? string.Empty; return DateTime.ParseExact(v.Substring(0, Math.Min(v.Length, 14)).PadRight(14, '0'), "yyyyMMddHHmmss", null); }

        private static string Patient(XDocument d) { return CfRoot + "." + d.Descendants(Hl7 + "patientRole").Elements(Hl7 + "id").FirstOrDefault(i => (string)i.Attribute("root") == CfRoot)?.Attribute("extension")?.Value; }

        private static string Author(XDocument d) { return CfRoot + "." + d.Descendants(Hl7 + "assignedAuthor").Elements(Hl7 + "id").FirstOrDefault(i => (string)i.Attribute("root") == CfRoot)?.Attribute("extension")?.Value; }

        private static void Reply(HttpListenerContext ctx, int status, XElement body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", body)).ToString(SaveOptions.DisableFormatting));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }
    }
}
