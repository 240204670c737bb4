// Stand-in for the FSE-INI services of the health record clients: the regional REST services that
// FSEINIDaoImpl (061_FSEINI) calls when FSE_SERVER_REF_attiva is "yes" (JSON POST
// <prefix><ServiceName>: MetadataReport, DocumentsSearch, DocumentRetrieval, GetFseStatus), and the
// SOAP services (http://fseservices.ini.it/) of the FSEINICom COM class (005_FSEINI:
// ComunicazioneConsensi, StatoConsensi), Basic authentication. Loopback HTTP on the address it is
// given; it keeps in memory the documents and consents it is sent (per patient) and answers the
// searches, retrievals and consent states from them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace FseIniServer
{
    public class FseIniStub : IDisposable
    {
        private class Document { public string Patient, Id, Type, Content, Author; public DateTime Date; }

        private readonly HttpListener listener = new HttpListener();
        private readonly List<Document> documents = new List<Document>();
        private readonly object sync = new object();

        /// <param name="prefix">e.g. http://127.0.0.1:9080/fseini/ (a service is prefix + its name).</param>
        public FseIniStub(string prefix)
        {
            BaseUrl = prefix.EndsWith("/") ? prefix : prefix + "/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public string BaseUrl { get; }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                try
                {
                    string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    if (body.TrimStart().StartsWith("<") && ctx.Request.Headers["Authorization"] == null)
                    {
                        ctx.Response.StatusCode = 401;
                        ctx.Response.AddHeader("WWW-Authenticate", "Basic realm=\"FSE-INI\"");
                        ctx.Response.Close();
                    }
                    else if (body.TrimStart().StartsWith("<")) ReplySoap(ctx, HandleSoap(ctx.Request.Headers["Authorization"], XDocument.Parse(body)));
                    else Reply(ctx, 200, Handle(ctx.Request.Url.Segments.Last(), JObject.Parse(body)));
                }
                catch (Exception ex) { Reply(ctx, 400, new JObject { ["Message"] = ex.Message }); }
            }
        }

        private JObject Handle(string service, JObject request)
        {
            string patient = (string)request["Patient"]?["FiscalCode"] ?? (string)request["Patient"]?["Mpi"];
            if (string.IsNullOrEmpty((string)request["Practitioner"]?["Credentials"]?["Username"])) throw new InvalidOperationException("credenziali mancanti");
            if (string.IsNullOrEmpty(patient)) throw new InvalidOperationException("paziente mancante");
            var response = new JObject { ["Code"] = "OK", ["CountyCode"] = request["Practitioner"]["CountyCode"] };
            lock (sync)
            {
                List<Document> own = documents.Where(d => d.Patient == patient).ToList();
                switch (service)
                {
                    case "MetadataReport":
                        string existing = (string)request["ExistingDocumentUniqueId"];
                        if (!string.IsNullOrEmpty(existing) && documents.RemoveAll(d => d.Id == existing) == 0) throw new InvalidOperationException("documento " + existing + " non trovato");
                        var doc = new Document { Patient = patient, Id = Guid.NewGuid().ToString(), Type = (string)request["DocumentType"], Content = (string)request["Base64PatientSummary"], Author = (string)request["Practitioner"]["FiscalCode"], Date = DateTime.Now };
                        documents.Add(doc);
                        response["Message"] = doc.Id;
                        break;
                    case "DocumentsSearch":
                        string type = (string)request["DocumentType"];
                        DateTime? from = (DateTime?)request["StartTime"], to = (DateTime?)request["FinishTime"];
                        response["DocumentsInfo"] = new JArray(own.Where(d => (string.IsNullOrEmpty(type) || d.Type == type) && (from == null || d.Date >= from) && (to == null || d.Date <= to))
                            .Select(d => new JObject { ["DocumentIdentifier"] = d.Id, ["UniqueDocumentIdentifier"] = d.Id, ["RepositoryIdentifier"] = "REPO", ["MiddleDocumentType"] = d.Type, ["MimeType"] = "application/pdf", ["ServiceStartingDate"] = d.Date, ["ValidationDate"] = d.Date, ["Author"] = new JObject { ["FiscalCode"] = d.Author } }));
                        break;
                    case "DocumentRetrieval":
                        Document found = own.FirstOrDefault(d => d.Id == (string)request["DocumentId"]) ?? throw new InvalidOperationException("documento non trovato");
                        response["DocumentId"] = found.Id;
                        response["RepositoryId"] = "REPO";
                        response["MimeType"] = "application/pdf";
                        response["Content"] = found.Content;
                        break;
                    case "GetFseStatus":
                        Document pss = own.LastOrDefault(d => d.Type == "PSS");
                        response["ReadConsent"] = own.Count > 0;
                        response["DocumentIDPSS"] = pss?.Id;
                        response["RepositoryIDPSS"] = pss == null ? null : "REPO";
                        break;
                    default:
                        throw new InvalidOperationException("servizio " + service + " non disponibile");
                }
            }
            return response;
        }

        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/", Fse = "http://fseservices.ini.it/";
        private readonly Dictionary<string, List<XElement>> consents = new Dictionary<string, List<XElement>>();

        private XElement HandleSoap(string authorization, XDocument envelope)
        {
            XElement request = envelope.Root.Element(Soap + "Body").Elements().First();
            string user = authorization != null && authorization.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6))).Split(':')[0] : null;
            string patient = (string)request.Element(Fse + "IdentificativoAssistitoConsenso");
            var errors = new List<string>();
            if (string.IsNullOrEmpty(user) || user != (string)request.Element(Fse + "IdentificativoUtente")) errors.Add("utente non autenticato");
            if (string.IsNullOrEmpty(patient)) errors.Add("assistito non indicato");
            string name = request.Name.LocalName.Replace("Richiesta", "Ricevuta");
            var response = new XElement(Fse + name, new XElement(Fse + "Esito", errors.Count == 0 ? "OK" : "KO"));
            lock (sync)
            {
                if (errors.Count == 0 && name == "ComunicazioneConsensiRicevuta")
                    consents[patient] = request.Elements(Fse + "ListaConsensi").Select(c => new XElement(c)).ToList();
                else if (errors.Count == 0 && name == "StatoConsensiRicevuta")
                {
                    if (consents.TryGetValue(patient, out List<XElement> given)) response.Add(given.Select(c => new XElement(c)));
                    else errors.Add("nessun consenso registrato");
                }
                else if (errors.Count == 0) errors.Add("servizio " + request.Name.LocalName + " non disponibile");
            }
            if (errors.Count > 0) response.Element(Fse + "Esito").Value = "KO";
            response.Add(errors.Select(e => new XElement(Fse + "ElencoErrori", new XElement(Fse + "codEsito", "E01"), new XElement(Fse + "esito", e))));
            return response;
        }

        private static void ReplySoap(HttpListenerContext ctx, XElement body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(new XElement(Soap + "Envelope", new XElement(Soap + "Body", body)).ToString(SaveOptions.DisableFormatting));
            ctx.Response.StatusCode = 200;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        private static void Reply(HttpListenerContext ctx, int status, JObject body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body.ToString());
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        public void Dispose() => listener.Close();

        public static void Main(string[] args)
        {
            using (var stub = new FseIniStub(args.Length > 0 ? args[0] : "http://127.0.0.1:9080/fseini/"))
            {
                Console.WriteLine("FSE-INI stand-in on " + stub.BaseUrl + " (Enter to stop)");
                Console.ReadLine();
            }
        }
    }
}
