// Stand-in for the FSE-INI services of the health record clients: the regional REST services that
// FSEINIDaoImpl (061_FSEINI) calls when FSE_SERVER_REF_attiva is "yes" (JSON POST
// <prefix><ServiceName>: MetadataReport, DocumentsSearch, DocumentRetrieval, GetFseStatus), and the
// SOAP services (http://fseservices.ini.it/) of the FSEINICom COM class (005_FSEINI:
// ComunicazioneConsensi, StatoConsensi, RecuperoInformativa, RicercaDocumenti, RecuperoDocumento,
// ComunicazioneMetadati), Basic authentication. Loopback HTTP on the address it is given; it keeps in
// memory the documents (REST MetadataReport, SOAP ComunicazioneMetadati) and consents it is sent (per
// patient) and answers the searches, retrievals, FSE status and consent states from them. The privacy
// notices are the subfolders of the folder it is given (one per notice id, holding informativa.pdf and
// modulistica.pdf; the newest is the current one).
// Run: FseIniServer.exe [http://127.0.0.1:9080/FseInsServicesWeb/services/] [notices folder]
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
        private class Document { public string Patient, Id, Type, Content, Author, Mime = "application/pdf"; public DateTime Date; }

        private readonly HttpListener listener = new HttpListener();
        private readonly List<Document> documents = new List<Document>();
        private readonly object sync = new object();
        private readonly string notices;

        /// <param name="prefix">e.g. http://127.0.0.1:9080/fseini/ (a service is prefix + its name).</param>
        public FseIniStub(string prefix, string notices = null)
        {
            this.notices = notices;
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
            // The FSE status call carries no credentials: the practitioner is named by his tax code.
            string who = service == "GetFseStatus" ? (string)request["Practitioner"]?["FiscalCode"] : (string)request["Practitioner"]?["Credentials"]?["Username"];
            if (string.IsNullOrEmpty(who)) throw new InvalidOperationException("credenziali mancanti");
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
                            .Select(d => new JObject { ["DocumentIdentifier"] = d.Id, ["UniqueDocumentIdentifier"] = d.Id, ["RepositoryIdentifier"] = "REPO", ["MiddleDocumentType"] = d.Type, ["MimeType"] = d.Mime, ["ServiceStartingDate"] = d.Date, ["ValidationDate"] = d.Date, ["Author"] = new JObject { ["FiscalCode"] = d.Author } }));
                        break;
                    case "DocumentRetrieval":
                        Document found = own.FirstOrDefault(d => d.Id == (string)request["DocumentId"]) ?? throw new InvalidOperationException("documento non trovato");
                        response["DocumentId"] = found.Id;
                        response["RepositoryId"] = "REPO";
                        response["MimeType"] = found.Mime;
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
            // The metadata send writes its header as ", Basic <credentials>".
            int basic = authorization == null ? -1 : authorization.IndexOf("Basic ", StringComparison.Ordinal);
            string user = basic < 0 ? null : Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(basic + 6).Trim())).Split(':')[0];
            string operation = request.Name.LocalName.Replace("Richiesta", string.Empty);
            string patient = Field(request, operation.EndsWith("Consensi") ? "IdentificativoAssistitoConsenso" : "IdentificativoAssistito");
            var errors = new List<string>();
            if (string.IsNullOrEmpty(user) || user != Field(request, "IdentificativoUtente")) errors.Add("utente non autenticato");
            if (string.IsNullOrEmpty(patient) && operation != "RecuperoInformativa") errors.Add("assistito non indicato");
            // The metadata send reads its outcome from unqualified elements (Esito, Documento, elencoErrori/erroreType).
            XNamespace ns = operation == "ComunicazioneMetadati" ? XNamespace.None : Fse;
            var response = new XElement(Fse + (operation + "Ricevuta"), new XElement(ns + "Esito", "OK"));
            if (errors.Count == 0) lock (sync)
            {
                List<Document> own = documents.Where(d => d.Patient == patient).ToList();
                if (operation == "ComunicazioneConsensi")
                    consents[patient] = request.Elements(Fse + "ListaConsensi").Select(c => new XElement(c)).ToList();
                else if (operation == "StatoConsensi")
                {
                    if (consents.TryGetValue(patient, out List<XElement> given)) response.Add(given.Select(c => new XElement(c)));
                    else errors.Add("nessun consenso registrato");
                }
                else if (operation == "RecuperoInformativa")
                {
                    string asked = Field(request, "IdentificativoInformativa");
                    DirectoryInfo notice = notices == null || !Directory.Exists(notices) ? null : new DirectoryInfo(notices).GetDirectories().Where(d => string.IsNullOrEmpty(asked) || d.Name == asked).OrderBy(d => d.LastWriteTime).LastOrDefault();
                    if (notice == null) errors.Add("informativa " + asked + " non disponibile");
                    else response.Add(new XElement(Fse + "IdentificativoInformativa", notice.Name),
                        new XElement(Fse + "Informativa", Convert.ToBase64String(File.ReadAllBytes(Path.Combine(notice.FullName, "informativa.pdf")))),
                        new XElement(Fse + "Modulistica", Convert.ToBase64String(File.ReadAllBytes(Path.Combine(notice.FullName, "modulistica.pdf")))));
                }
                else if (operation == "RicercaDocumenti")
                {
                    DateTime from = DateTime.TryParse(Field(request, "DataRicercaDA"), out DateTime f) ? f : DateTime.MinValue, to = DateTime.TryParse(Field(request, "DataRicercaA"), out DateTime t) ? t : DateTime.MaxValue;
                    response.Add(own.Where(d => d.Date >= from && d.Date <= to).Select(d => new XElement(Fse + "Metadato",
                        new XElement(Fse + "TipologiaDocumentoAlto", d.Type), new XElement(Fse + "TipoMime", d.Mime), new XElement(Fse + "IdentificativoUnivocoDocumento", d.Id),
                        new XElement(Fse + "IdentificativoDocumento", d.Id), new XElement(Fse + "IdentificativoRepository", "REPO"),
                        new XElement(Fse + "DataInizioPrestazione", d.Date.ToString("yyyyMMddHHmmss")), new XElement(Fse + "CodiceFiscaleAutore", d.Author))));
                }
                else if (operation == "RecuperoDocumento")
                {
                    Document found = own.FirstOrDefault(d => d.Id == Field(request, "IdentificativoDocumento"));
                    if (found == null) errors.Add("documento " + Field(request, "IdentificativoDocumento") + " non trovato");
                    else response.Add(new XElement(Fse + "Documento", found.Content));
                }
                else if (operation == "ComunicazioneMetadati")
                {
                    var doc = new Document { Patient = patient, Id = Guid.NewGuid().ToString(), Content = Convert.ToBase64String(Encoding.UTF8.GetBytes(Field(request, "metadato") ?? string.Empty)), Author = user, Mime = "text/xml", Date = DateTime.Now };
                    documents.Add(doc);
                    response.Add(new XElement("Documento", doc.Id));
                }
                else errors.Add("servizio " + request.Name.LocalName + " non disponibile");
            }
            if (errors.Count > 0) response.Element(ns + "Esito").Value = "KO";
            // A refusal carries the notice's or the document's elements empty: the client reads them on KO too.
            if (errors.Count > 0 && operation == "RecuperoInformativa") response.Add(new XElement(Fse + "IdentificativoInformativa"), new XElement(Fse + "Informativa"), new XElement(Fse + "Modulistica"));
            if (errors.Count > 0 && operation == "RecuperoDocumento") response.Add(new XElement(Fse + "Documento"));
            if (ns == Fse) response.Add(errors.Select(e => new XElement(Fse + "ElencoErrori", new XElement(Fse + "codEsito", "E01"), new XElement(Fse + "esito", e))));
            else if (errors.Count > 0) response.Add(new XElement("elencoErrori", errors.Select(e => new XElement("erroreType", new XElement("codEsito", "E01"), new XElement("esito", e)))));
            return response;
        }

        private static string Field(XElement request, string name) => (string)request.Elements().FirstOrDefault(e => e.Name.LocalName == name);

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
            using (var stub = new FseIniStub(args.Length > 0 ? args[0] : "http://127.0.0.1:9080/fseini/", args.Length > 1 ? args[1] : null))
            {
                Console.WriteLine("FSE-INI stand-in on " + stub.BaseUrl + " (Enter to stop)");
                Console.ReadLine();
            }
        }
    }
}
