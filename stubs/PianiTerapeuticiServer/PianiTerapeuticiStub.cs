// Stand-in for the outside AIFA therapy-plan SOAP services (national SOGEI endpoints and the
// regional gateways that take the same messages) called by PianiTerapeutici_MELSARIX (219) and the
// plug-ins built on it: trasmissione (send), elencoProtocolli (list), visualizzazione (view) and
// annullamento (cancel / interrupt). Loopback HTTP on the address it is given; any path is
// accepted and the operation is read from the request element. It accepts plain SOAP and the
// MTOM form (multipart/related with the plan zip as attachment; an MTOM client gets an MTOM reply,
// the plan document as attachment), keeps in memory the plans it is
// sent and answers from them. The NORLEBEX gateway (057) is answered too, in its own namespaces. The same services in the JSON form of the regional plug-in
// PianiTerapeutici_Galvevia (177) are answered too: a JSON body is dispatched on the address's
// last path segment (trasmissione / elenco / visualizzazione / annullamento).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace PianiTerapeuticiServer
{
    public class PianiTerapeuticiStub : IDisposable
    {
        private class Plan
        {
            public string Protocollo, CfMedico, CfAssistito, Argomento, Stato, DataInserimento;
            public byte[] Documento;
            public JObject Scheda;
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly List<Plan> plans = new List<Plan>();
        private readonly object sync = new object();
        private int lastProtocol;

        /// <param name="prefix">e.g. http://127.0.0.1:8093/</param>
        public PianiTerapeuticiStub(string prefix)
        {
            BaseUrl = prefix.EndsWith("/") ? prefix : prefix + "/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public string BaseUrl { get; }

        /// <summary>Basic-authentication user of the last request ("" when none).</summary>
        public string LastUser { get; private set; }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                try { Handle(ctx); }
                catch (Exception ex) { Reply(ctx, 500, Fault(ex.Message)); }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            var raw = new MemoryStream();
            ctx.Request.InputStream.CopyTo(raw);
            byte[] body = raw.ToArray();
            string auth = ctx.Request.Headers["Authorization"] ?? "";
            LastUser = auth.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))).Split(':')[0] : "";

            byte[] attachment = null;
            string soap = Encoding.UTF8.GetString(body);
            if (soap.TrimStart().StartsWith("{"))
            {
                JObject answer;
                int status = 200;
                lock (sync)
                    answer = HandleJson(ctx.Request.Url.AbsolutePath.ToLowerInvariant(), JObject.Parse(soap), ref status);
                ReplyJson(ctx, status, answer);
                return;
            }
            if (soap.TrimStart().StartsWith("--"))
                soap = SplitMtom(body, out attachment);
            // The services take the user's credentials by Basic authentication; the regional
            // gateways (Veneto) take the user of the SAML assertion in the SOAP header instead.
            if (LastUser == "")
                LastUser = XDocument.Parse(soap).Descendants().FirstOrDefault(e => e.Name.LocalName == "NameID")?.Value ?? "";
            XElement request = XDocument.Parse(soap).Descendants().First(e => e.Name.LocalName == "Body").Elements().First();
            // The NORLEBEX gateway (057) knows the doctor by the client certificate of the TLS session,
            // which loopback HTTP lacks: the request's cfMedico stands for it, and it answers in its own namespaces.
            bool norlebex = request.Name.NamespaceName.Contains(".sanita.norlebex.it");
            if (LastUser == "" && norlebex)
                LastUser = Value(request, "cfMedico") ?? "";
            if (LastUser == "")
            {
                Reply(ctx, 401, Fault("Unauthorized: credenziali non presenti"));
                return;
            }
            string op = request.Name.LocalName;
            XElement reply;
            lock (sync)
            {
                if (op == "TrasmissionePianiTerapeuticiAifaRichiesta") reply = Invia(request, attachment);
                else if (op == "ElencoProtocolliPianiTerapeuticiRichiesta") reply = Elenco(request);
                else if (op == "VisualizzazionePianoTerapeuticoAifaRichiesta") reply = Visualizza(request);
                else if (op == "AnnullamentoPianoTerapeuticoAifaRichiesta") reply = Annulla(request);
                else { Reply(ctx, 500, Fault("Operazione non gestita: " + op)); return; }
            }
            if (norlebex)
                foreach (XElement e in reply.DescendantsAndSelf())
                {
                    e.Name = XName.Get(e.Name.LocalName, e.Name.NamespaceName.Replace(".xsd.sanita.finanze.it", ".xsd.pianiterapeutici.sanita.norlebex.it-v1.0"));
                    e.Attributes("xmlns").Remove();
                }
            XNamespace soapNs = "http://schemas.xmlsoap.org/soap/envelope/";
            var envelope = new XElement(soapNs + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soapNs), new XElement(soapNs + "Body", reply));
            // An MTOM client (multipart/related send, or the plain-text view request of the
            // gateway) gets its reply as MTOM too, with the plan document as an attachment.
            string contentType = ctx.Request.ContentType ?? "";
            if (contentType.StartsWith("multipart/related") || contentType.StartsWith("text/plain"))
                ReplyMtom(ctx, envelope);
            else
                Reply(ctx, 200, envelope);
        }

        private XElement Invia(XElement req, byte[] attachment)
        {
            XNamespace ns = "http://trasmissionepianiterapeuticiaifaricevuta.xsd.sanita.finanze.it";
            byte[] documento = attachment ?? Base64(Value(req, "documento"));
            if (documento == null || documento.Length == 0)
                return Ricevuta(ns, "TrasmissionePianiTerapeuticiAifaRicevuta", "0001", Errore(ns, "0001", "Allegato del piano assente"));

            Plan plan;
            if (Value(req, "tipoOperazione") == "2")
            {
                plan = Find(Value(req, "numProtocollo"));
                if (plan == null)
                    return Ricevuta(ns, "TrasmissionePianiTerapeuticiAifaRicevuta", "0002", Errore(ns, "0002", "Protocollo non trovato: " + Value(req, "numProtocollo")));
            }
            else
            {
                plan = new Plan { Protocollo = "PT" + DateTime.Now.ToString("yyyy") + (++lastProtocol).ToString("D8") };
                plans.Add(plan);
            }
            plan.CfMedico = Value(req, "cfMedico");
            plan.CfAssistito = Value(req, "cfAssistito") ?? CfFromPlan(documento);
            plan.Argomento = Value(req, "argomento");
            plan.Stato = "ATTIVO";
            plan.DataInserimento = DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
            plan.Documento = documento;
            return Ricevuta(ns, "TrasmissionePianiTerapeuticiAifaRicevuta", "0000",
                new XElement(ns + "dataInserimento", plan.DataInserimento),
                new XElement(ns + "numProtocollo", plan.Protocollo));
        }

        private XElement Elenco(XElement req)
        {
            XNamespace ns = "http://elencoprotocollipianiterapeuticiricevuta.xsd.sanita.finanze.it";
            string cf = Value(req, "cfAssistito");
            string argomento = Value(req, "argomento");
            IEnumerable<Plan> found = plans.Where(p => p.CfAssistito == cf && (string.IsNullOrEmpty(argomento) || p.Argomento == argomento));
            if ((Value(req, "listaPiani") ?? "").ToUpper() == "P")
            {
                string da = Value(req, "dataInizioPeriodo"), a = Value(req, "dataFinePeriodo");
                found = found.Where(p => string.CompareOrdinal(p.DataInserimento, da) >= 0 && string.CompareOrdinal(p.DataInserimento, a) <= 0);
            }
            var list = found.Select(p => new XElement(ns + "listaProtocolliPT",
                new XElement(ns + "numProtocollo", p.Protocollo),
                new XElement(ns + "dataInizioValidita", p.DataInserimento),
                new XElement(ns + "dataFineValidita", ""),
                new XElement(ns + "argomento", p.Argomento),
                new XElement(ns + "stato", p.Stato))).ToList();
            if (list.Count == 0)
                return Ricevuta(ns, "ElencoProtocolliPianiTerapeuticiRicevuta", "0000", new XElement(ns + "elencoComunicazioni",
                    new XElement(ns + "codice", "0100"), new XElement(ns + "messaggio", "Nessun piano terapeutico trovato")));
            return Ricevuta(ns, "ElencoProtocolliPianiTerapeuticiRicevuta", "0000", list.ToArray());
        }

        private XElement Visualizza(XElement req)
        {
            XNamespace ns = "http://visualizzazionepianoterapeuticoaifaricevuta.xsd.sanita.finanze.it";
            Plan plan = Find(Value(req, "numProtocollo"));
            if (plan == null)
                return Ricevuta(ns, "VisualizzazionePianoTerapeuticoAifaRicevuta", "0002", Errore(ns, "0002", "Protocollo non trovato: " + Value(req, "numProtocollo")));
            return Ricevuta(ns, "VisualizzazionePianoTerapeuticoAifaRicevuta", "0000", new XElement(ns + "documento", Convert.ToBase64String(plan.Documento)));
        }

        private XElement Annulla(XElement req)
        {
            XNamespace ns = "http://annullamentopianoterapeuticoaifaricevuta.xsd.sanita.finanze.it";
            Plan plan = Find(Value(req, "numProtocollo"));
            if (plan == null)
                return Ricevuta(ns, "AnnullamentoPianoTerapeuticoAifaRicevuta", "0002", Errore(ns, "0002", "Protocollo non trovato: " + Value(req, "numProtocollo")));
            bool interruzione = req.Elements().Any(o => o.Name.LocalName == "OpzioniRequest" && Value(o, "chiave") == "INTERRUZIONE" && Value(o, "valore") == "1");
            if (plan.Stato != "ATTIVO")
                return Ricevuta(ns, "AnnullamentoPianoTerapeuticoAifaRicevuta", "0003", Errore(ns, "0003", "Piano " + plan.Protocollo + " non attivo: " + plan.Stato));
            plan.Stato = interruzione ? "INTERROTTO" : "ANNULLATO";
            return Ricevuta(ns, "AnnullamentoPianoTerapeuticoAifaRicevuta", "0000", new XElement(ns + "elencoComunicazioni",
                new XElement(ns + "codice", "0000"), new XElement(ns + "messaggio", "Piano " + plan.Protocollo + " " + plan.Stato.ToLower())));
        }

        private JObject HandleJson(string path, JObject req, ref int status)
        {
            if (LastUser == "")
            {
                status = 401;
                return ApiError("401", "Credenziali non presenti");
            }
            string stamp = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            if (path.Contains("trasmissione") || path.Contains("invia"))
            {
                JObject baseRequest = (JObject)req["baseRequest"];
                JProperty form = req.Properties().FirstOrDefault(p => p.Name != "baseRequest" && p.Name != "numProtocollo" && p.Value.Type == JTokenType.Object);
                if (baseRequest == null || form == null)
                {
                    status = 400;
                    return ApiError("400", "Richiesta senza baseRequest o scheda");
                }
                var plan = new Plan
                {
                    Protocollo = "PT" + DateTime.Now.ToString("yyyy") + (++lastProtocol).ToString("D8"),
                    CfMedico = (string)baseRequest["cfMedico"],
                    CfAssistito = (string)baseRequest["cfAssistito"],
                    Argomento = (string)baseRequest["argomento"],
                    Stato = "ATTIVO",
                    DataInserimento = DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture),
                    Scheda = (JObject)form.Value,
                };
                plans.Add(plan);
                return new JObject
                {
                    ["numProtocollo"] = plan.Protocollo, ["dataInserimento"] = plan.DataInserimento,
                    ["protocolloTransazione"] = Guid.NewGuid().ToString("N"), ["timestamp"] = stamp,
                    ["comunicazione"] = new JObject { ["codice"] = "0000", ["messaggio"] = form.Name + " registrata" },
                };
            }
            if (path.Contains("elenco"))
            {
                string cf = (string)req["cfAssistito"], argomento = (string)req["argomento"];
                IEnumerable<Plan> found = plans.Where(p => p.CfAssistito == cf && (string.IsNullOrEmpty(argomento) || p.Argomento == argomento));
                if (((string)req["listaPiani"] ?? "").ToUpper() == "P")
                {
                    string da = (string)req["dataInizioPeriodo"], a = (string)req["dataFinePeriodo"];
                    found = found.Where(p => string.CompareOrdinal(p.DataInserimento, da) >= 0 && string.CompareOrdinal(p.DataInserimento, a) <= 0);
                }
                return new JObject
                {
                    ["listaProtocolli"] = new JArray(found.Select(p => new JObject
                    {
                        ["argomento"] = p.Argomento, ["dataFineValidita"] = "", ["dataInizioValidita"] = p.DataInserimento,
                        ["numProtocollo"] = p.Protocollo, ["stato"] = p.Stato,
                    })),
                    ["protocolloTransazione"] = Guid.NewGuid().ToString("N"), ["timestamp"] = stamp,
                };
            }
            Plan target = Find((string)req["numProtocollo"]);
            if (target == null || target.CfAssistito != (string)req["cfAssistito"])
            {
                status = 404;
                return ApiError("404", "Protocollo non trovato: " + (string)req["numProtocollo"]);
            }
            if (path.Contains("visualizza"))
            {
                var view = (JObject)target.Scheda.DeepClone();
                view["protocolloTransazione"] = Guid.NewGuid().ToString("N");
                view["timestamp"] = stamp;
                return view;
            }
            if (path.Contains("annulla"))
            {
                if (target.Stato != "ATTIVO")
                {
                    status = 409;
                    return ApiError("409", "Piano " + target.Protocollo + " non attivo: " + target.Stato);
                }
                target.Stato = "ANNULLATO";
                return new JObject { ["protocolloTransazione"] = Guid.NewGuid().ToString("N"), ["timestamp"] = stamp };
            }
            status = 404;
            return ApiError("404", "Servizio non gestito: " + path);
        }

        private static JObject ApiError(string code, string message) =>
            new JObject { ["apierror"] = new JObject { ["statusCode"] = code, ["message"] = message, ["timestamp"] = DateTime.Now.ToString("s") } };

        private static void ReplyJson(HttpListenerContext ctx, int status, JObject answer)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString(Newtonsoft.Json.Formatting.None));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        private Plan Find(string protocollo) => plans.FirstOrDefault(p => p.Protocollo == protocollo);

        private static XElement Ricevuta(XNamespace ns, string name, string codEsito, params object[] content)
        {
            return new XElement(ns + name, new XAttribute("xmlns", ns.NamespaceName),
                new XElement(ns + "protocolloTransazione", Guid.NewGuid().ToString("N")),
                new XElement(ns + "timestamp", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)),
                new XElement(ns + "codEsito", codEsito),
                content);
        }

        private static XElement Errore(XNamespace ns, string codice, string esito)
        {
            return new XElement(ns + "elencoErrori", new XElement(ns + "codEsito", codice), new XElement(ns + "esito", esito), new XElement(ns + "tipoErrore", "E"));
        }

        private static string Value(XElement parent, string localName) =>
            parent.Elements().FirstOrDefault(e => e.Name.LocalName == localName)?.Value;

        private static byte[] Base64(string text) => string.IsNullOrEmpty(text) ? null : Convert.FromBase64String(text);

        /// <summary>The patient's code inside the zipped plan, when the request does not carry it.</summary>
        private static string CfFromPlan(byte[] zip)
        {
            using (var archive = new System.IO.Compression.ZipArchive(new MemoryStream(zip)))
            {
                var entry = archive.Entries.FirstOrDefault(e => e.Name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase));
                if (entry == null) return null;
                using (var stream = entry.Open())
                    return XDocument.Load(stream).Descendants().FirstOrDefault(e => e.Name.LocalName == "cfAssistito")?.Value;
            }
        }

        /// <summary>Splits an MTOM request: the SOAP text, and the part the documento element refers to.</summary>
        private static string SplitMtom(byte[] body, out byte[] attachment)
        {
            string text = Encoding.GetEncoding(28591).GetString(body);
            string boundary = text.TrimStart().Split('\n')[0].TrimEnd('\r');
            var parts = new List<KeyValuePair<string, byte[]>>();
            int pos = text.IndexOf(boundary, StringComparison.Ordinal) + boundary.Length;
            while (true)
            {
                int next = text.IndexOf(boundary, pos, StringComparison.Ordinal);
                if (next < 0) break;
                int headEnd = text.IndexOf("\n\n", pos, StringComparison.Ordinal);
                string head = text.Substring(pos, headEnd - pos);
                int start = headEnd + 2, end = next;
                while (end > start && (text[end - 1] == '\n' || text[end - 1] == '\r')) end--;
                byte[] data = new byte[end - start];
                Array.Copy(body, start, data, 0, data.Length);
                string id = head.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.StartsWith("Content-ID:", StringComparison.OrdinalIgnoreCase));
                parts.Add(new KeyValuePair<string, byte[]>(id == null ? "" : id.Substring(11).Trim().Trim('<', '>'), data));
                pos = next + boundary.Length;
                if (text.Substring(pos).StartsWith("--")) break;
            }
            string soap = Encoding.UTF8.GetString(parts[0].Value);
            attachment = parts.Skip(1).Select(p => p.Value).FirstOrDefault();
            // The documento element holds an xop:Include in place of the bytes.
            XDocument doc = XDocument.Parse(soap);
            foreach (var include in doc.Descendants().Where(e => e.Name.LocalName == "Include").ToList())
                include.Remove();
            return doc.ToString();
        }

        private static XElement Fault(string message)
        {
            XNamespace soapNs = "http://schemas.xmlsoap.org/soap/envelope/";
            return new XElement(soapNs + "Envelope", new XElement(soapNs + "Body", new XElement(soapNs + "Fault",
                new XElement("faultcode", "soap:Server"), new XElement("faultstring", message))));
        }

        private static void ReplyMtom(HttpListenerContext ctx, XElement envelope)
        {
            const string boundary = "uuid:piani-terapeutici-stand-in";
            XElement documento = envelope.Descendants().FirstOrDefault(e => e.Name.LocalName == "documento");
            byte[] attachment = null;
            if (documento != null)
            {
                attachment = Convert.FromBase64String(documento.Value);
                XNamespace xop = "http://www.w3.org/2004/08/xop/include";
                documento.ReplaceNodes(new XElement(xop + "Include", new XAttribute("href", "cid:documento")));
            }
            var body = new MemoryStream();
            void Write(string text) { byte[] b = Encoding.UTF8.GetBytes(text); body.Write(b, 0, b.Length); }
            Write("--" + boundary + "\r\nContent-Type: application/xop+xml; charset=UTF-8; type=\"text/xml\"\r\nContent-ID: <root>\r\n\r\n");
            Write(envelope.ToString(SaveOptions.DisableFormatting));
            if (attachment != null)
            {
                Write("\r\n--" + boundary + "\r\nContent-Type: application/octet-stream\r\nContent-ID: <documento>\r\n\r\n");
                body.Write(attachment, 0, attachment.Length);
            }
            Write("\r\n--" + boundary + "--\r\n");
            byte[] bytes = body.ToArray();
            ctx.Response.StatusCode = 200;
            ctx.Response.ContentType = "multipart/related; type=\"application/xop+xml\"; boundary=\"" + boundary + "\"";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        private static void Reply(HttpListenerContext ctx, int status, XElement envelope)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        public void Dispose() => listener.Close();
    }

    internal static class Program
    {
        private static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8093/";
            using (new PianiTerapeuticiStub(prefix))
            {
                Console.WriteLine("PianiTerapeuticiServer listening on " + prefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
