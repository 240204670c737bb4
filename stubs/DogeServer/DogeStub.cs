// Stand-in for the Veneto services the DOGE library (182 GarroRex) calls: the identity provider
// that issues the SAML assertion (GetSamlAssertion, urn:utility:saml) and changes the password
// (UpdatePassword, for 202 DogeCom), the private-prescription
// ("ricetta bianca") send, view and cancel services (InvioPrescrittoRicettaBianca,
// VisualizzaPrescrittoRicettaBianca, AnnullaPrescrittoRicettaBianca) and the DOGE send, view and
// cancel of SSN prescriptions (invioPrescritto, visualizzaPrescritto, annullaPrescritto), in the
// element names and namespaces the library's types read. Loopback HTTP on the address it is given;
// any path, the operation is read from the request element (in the envelope, or in an MTOM body's
// root part). It keeps the prescriptions it is sent in memory, gives each an NRBE (private) or
// NRE (SSN) and answers view and cancel from what it holds. An identity request without user name or password gets a fault with code
// USERNAME_PASSWORD_ERROR. It also stands in for the Veneto MFA request (038 MilleAuth): a JSON
// POST whose "IHE-SAML" Authorization carries an assertion (base64, raw DEFLATE or not) naming the
// CodiceFiscale asked "mails" the OTP (stato OK, scadenza in 8 hours); otherwise stato KO.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace DogeServer
{
    public class DogeStub : IDisposable
    {
        private static readonly XNamespace Soap11 = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Soap12 = "http://www.w3.org/2003/05/soap-envelope";
        private static readonly XNamespace TipoDati = "http://tipodati.xsd.dem.sanita.finanze.it";
        private static readonly XNamespace Saml = "urn:oasis:names:tc:SAML:2.0:assertion";
        private static readonly XNamespace Doge = "http://dogeweb.services.untRgNonRgMMG.teltaza.eu";

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, string[]> prescriptions = new Dictionary<string, string[]>(); // nrbe or nre -> cfMedico, state
        private readonly object sync = new object();
        private long lastNrbe, lastNre;

        /// <param name="prefix">e.g. http://127.0.0.1:8097/</param>
        public DogeStub(string prefix)
        {
            BaseUrl = prefix.EndsWith("/") ? prefix : prefix + "/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public string BaseUrl { get; }

        public static void Main(string[] args)
        {
            using (var stub = new DogeStub(args.Length > 0 ? args[0] : "http://127.0.0.1:8097/"))
            {
                Console.WriteLine("DOGE stand-in on " + stub.BaseUrl + " (Enter to stop)");
                Console.ReadLine();
            }
        }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                try { Handle(ctx); }
                catch (Exception ex) { Reply(ctx, Soap11, 500, Fault(Soap11, "Server", ex.Message)); }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string text;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                text = reader.ReadToEnd();
            if (text.TrimStart().StartsWith("{"))
            {
                MfaRequest(ctx, text);
                return;
            }
            // MTOM / SwA (multipart/related): the envelope is the root part, named by "start" or else the first.
            var multipart = System.Text.RegularExpressions.Regex.Match(ctx.Request.ContentType ?? "", @"^multipart/related;.*?boundary=""?([^"";]+)""?", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            if (multipart.Success)
            {
                string start = System.Text.RegularExpressions.Regex.Match(ctx.Request.ContentType, @"start=""?([^"";]+)""?").Groups[1].Value;
                var parts = text.Split(new[] { "--" + multipart.Groups[1].Value }, StringSplitOptions.None).Skip(1).Where(p => !p.StartsWith("--"))
                    .Select(p => p.Split(new[] { "\r\n\r\n" }, 2, StringSplitOptions.None)).ToList();
                var root = parts.FirstOrDefault(p => start.Length > 0 && p[0].Contains(start)) ?? parts.First();
                text = root[1];
            }
            XElement envelope = XDocument.Parse(text).Root;
            XNamespace soap = envelope.Name.Namespace;
            var body = envelope.Elements().First(e => e.Name.LocalName == "Body");
            // The request is the innermost element of its name (the clients wrap it in one of the same name).
            Func<string, XElement> find = name => body.Descendants().LastOrDefault(e => e.Name.LocalName == name);
            XElement answer;
            lock (sync)
            {
                if (find("GetSamlAssertion") is XElement saml) answer = Assertion(saml);
                else if (find("UpdatePassword") is XElement pwd) answer = UpdatePassword(pwd);
                else if (find("InvioPrescrittoRicettaBiancaRichiesta") is XElement send) answer = Send(send);
                else if (find("VisualizzaPrescrittoRicettaBiancaRichiesta") is XElement view) answer = View(view);
                else if (find("AnnullaPrescrittoRicettaBiancaRichiesta") is XElement cancel) answer = Cancel(cancel);
                else if (find("InvioPrescrittoRichiesta") is XElement sendSsn) answer = SendSsn(sendSsn);
                else if (find("VisualizzaPrescrittoRichiesta") is XElement viewSsn) answer = ViewSsn(viewSsn);
                else if (find("AnnullaPrescrittoRichiesta") is XElement cancelSsn) answer = CancelSsn(cancelSsn);
                else answer = Fault(soap, "Client", "Operazione non gestita: " + body.Elements().FirstOrDefault()?.Name.LocalName);
            }
            Reply(ctx, soap, answer.Name.LocalName == "Fault" ? 500 : 200, answer);
        }

        private static string Value(XElement request, string name) =>
            request.Descendants().FirstOrDefault(e => e.Name.LocalName == name)?.Value ?? string.Empty;

        private static XElement Fault(XNamespace soap, string code, string message) =>
            new XElement(soap + "Fault", new XElement("faultcode", code), new XElement("faultstring", message));

        /// <summary>The assertion for the subject and context asked, valid for the minutes asked.</summary>
        private XElement Assertion(XElement request)
        {
            if (Value(request.Document.Root, "Username").Length == 0 || Value(request.Document.Root, "Password").Length == 0)
                return new XElement(Soap11 + "Fault", new XElement("faultcode", "Client"), new XElement("faultstring", "Username and/or password incorrect"),
                    new XElement("detail", new XElement("code", "USERNAME_PASSWORD_ERROR")));
            int minutes = int.TryParse(Value(request, "ValidMinutes"), out int m) && m > 0 ? m : 240;
            return new XElement("GetSamlAssertionResponse",
                new XElement(Saml + "Assertion", new XAttribute("ID", "_" + Guid.NewGuid().ToString("N")),
                    new XElement(Saml + "Subject", new XElement(Saml + "NameID", Value(request, "Subject"))),
                    new XElement(Saml + "Conditions", new XAttribute("NotOnOrAfter", DateTime.UtcNow.AddMinutes(minutes).ToString("yyyy-MM-ddTHH:mm:ssZ"))),
                    new XElement(Saml + "AttributeStatement", new XElement(Saml + "Attribute", new XAttribute("Name", "RequestContext"), Value(request, "RequestContext")),
                        Value(request, "codOTP").Length == 0 ? null : new XElement(Saml + "Attribute", new XAttribute("Name", "codOTP"), Value(request, "codOTP")))));
        }

        /// <summary>The MFA request: OK when the assertion in the Authorization header names the fiscal code asked.</summary>
        private static void MfaRequest(HttpListenerContext ctx, string json)
        {
            string cf = System.Text.RegularExpressions.Regex.Match(json, "\"CodiceFiscale\"\\s*:\\s*\"([^\"]*)\"").Groups[1].Value;
            string auth = ctx.Request.Headers["Authorization"] ?? string.Empty, assertion = string.Empty;
            if (auth.StartsWith("IHE-SAML "))
            {
                byte[] data = Convert.FromBase64String(auth.Substring(9));
                try
                {
                    using (var inflate = new StreamReader(new System.IO.Compression.DeflateStream(new MemoryStream(data), System.IO.Compression.CompressionMode.Decompress)))
                        assertion = inflate.ReadToEnd();
                }
                catch (InvalidDataException) { assertion = Encoding.UTF8.GetString(data); }
            }
            bool ok = cf.Length > 0 && assertion.Contains(cf);
            string answer = ok
                ? "{\"stato\":\"OK\",\"modalita\":\"EMAIL\",\"recapito\":\"" + cf.ToLower() + "@posta.example\",\"scadenza\":\"" + DateTime.Now.AddHours(8).ToString("s") + "\",\"esito\":\"OTP inviato\",\"errore\":\"\"}"
                : "{\"stato\":\"KO\",\"esito\":\"asserzione SAML non valida per " + cf + "\",\"errore\":\"MFA001\"}";
            byte[] body = Encoding.UTF8.GetBytes(answer);
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }

        /// <summary>A password change needs the user, the current and the new password (both sent encrypted).</summary>
        private XElement UpdatePassword(XElement request) =>
            Value(request.Document.Root, "Username").Length == 0 || Value(request.Document.Root, "Password").Length == 0 || Value(request, "NewPassword").Length == 0
                ? new XElement(Soap11 + "Fault", new XElement("faultcode", "Client"), new XElement("faultstring", "Username and/or password incorrect"),
                    new XElement("detail", new XElement("code", "USERNAME_PASSWORD_ERROR")))
                : new XElement("UpdatePasswordResponse", new XElement("Username", Value(request.Document.Root, "Username")));

        private static IEnumerable<XElement> Errors(XNamespace ns, string name, IEnumerable<string[]> errors, XNamespace fields = null) =>
            errors.Select(e => new XElement(ns + name, new XElement((fields ?? TipoDati) + "codEsito", e[0]), new XElement((fields ?? TipoDati) + "esito", e[1])));

        /// <summary>A private prescription gets an NRBE and its PIN; one without lines is refused (65).</summary>
        private XElement Send(XElement request)
        {
            XNamespace ns = "http://invioprescrittoricettabiancaricevuta.xsd.dem.sanita.finanze.it";
            var root = new XElement((XNamespace)"http://fse.regione.veneto.it/InvioDematerializzatoNonSso/Model" + "InvioPrescrittoRicettaBiancaRicevuta");
            if (!request.Descendants().Any(e => e.Name.LocalName == "dettaglioPrescrizioneRicettaBianca"))
            {
                root.Add(new XElement(ns + "codEsitoInserimento", "65"), Errors(ns, "erroreRicetta", new[] { new[] { "65", "nessun prodotto prescritto" } }));
                return root;
            }
            string nrbe = "050" + (++lastNrbe).ToString("D12");
            prescriptions[nrbe] = new[] { Value(request, "cfMedico"), "CA" };
            root.Add(new XElement(ns + "nrbe", nrbe), new XElement(ns + "pinNrbe", nrbe.Substring(nrbe.Length - 4)),
                new XElement(ns + "dataInserimento", DateTime.Now.ToString("s")), new XElement(ns + "codEsitoInserimento", "0000"));
            return root;
        }

        /// <summary>A known NRBE answers 0 and its state (CA sent, AN cancelled); an unknown one 3 with the error.</summary>
        private XElement View(XElement request)
        {
            XNamespace ns = "http://visualizzaprescrittoricettabiancaricevuta.xsd.dem.sanita.finanze.it";
            string nrbe = Value(request, "nrbe");
            var root = new XElement((XNamespace)"http://services.millewin.example/DataContract" + "VisualizzaPrescrittoRicettaBiancaRicevuta", new XElement(ns + "nrbe", nrbe));
            if (prescriptions.TryGetValue(nrbe, out var p))
                root.Add(new XElement(ns + "statoProcesso", p[1]), new XElement(ns + "codEsitoVisualizzazione", "0"));
            else
                root.Add(new XElement(ns + "codEsitoVisualizzazione", "3"), Errors(ns, "erroreRicetta", new[] { new[] { "5001", "NRBE " + nrbe + " non presente" } }));
            return root;
        }

        /// <summary>Only the prescribing doctor cancels a known NRBE (0000); otherwise 0001 with the reason.</summary>
        private XElement Cancel(XElement request)
        {
            XNamespace ns = "http://annullaprescrittoricettabiancaricevuta.xsd.dem.sanita.finanze.it";
            string nrbe = Value(request, "nrbe");
            string error = !prescriptions.TryGetValue(nrbe, out var p) ? "NRBE " + nrbe + " non presente"
                : p[0] != Value(request, "cfMedico") ? "il medico non è il prescrittore della ricetta " + nrbe
                : p[1] == "AN" ? "ricetta " + nrbe + " già annullata" : null;
            var root = new XElement((XNamespace)"http://bean.annullaricettebianche.acs.v1_0.dedalus.eu" + "AnnullaPrescrittoRicettaBiancaRicevuta", new XElement(ns + "nrbe", nrbe));
            if (error == null)
            {
                p[1] = "AN";
                root.Add(new XElement(ns + "codEsitoAnnullamento", "0000"));
            }
            else
                root.Add(new XElement(ns + "codEsitoAnnullamento", "0001"), Errors(ns, "erroreRicetta", new[] { new[] { "5002", error } }));
            return root;
        }

        /// <summary>DOGE send of an SSN prescription: with the doctor and at least one line it gets an NRE (0), else 2 with the errors.</summary>
        private XElement SendSsn(XElement request)
        {
            var errors = new List<string[]>();
            if (Value(request, "cfMedico1").Length == 0) errors.Add(new[] { "2001", "cfMedico1 mancante" });
            if (!request.Descendants().Any(e => e.Name.LocalName == "DettaglioPrescrizione")) errors.Add(new[] { "2002", "nessuna prescrizione nella ricetta" });
            var ricevuta = new XElement(Doge + "InvioPrescrittoRicevuta");
            if (errors.Count > 0)
                ricevuta.Add(new XElement(Doge + "codEsitoInserimento", "2"), new XElement(Doge + "ElencoErroriRicette", Errors(Doge, "ErroreRicetta", errors, Doge)));
            else
            {
                string nre = "050A" + (++lastNre).ToString("D11");
                prescriptions[nre] = new[] { Value(request, "cfMedico1"), "CA" };
                ricevuta.Add(new XElement(Doge + "nre", nre), new XElement(Doge + "codAutenticazione", ((uint)nre.GetHashCode()).ToString("D10")),
                    new XElement(Doge + "dataInserimento", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss.fffffffzzz")), new XElement(Doge + "codEsitoInserimento", "0"),
                    new XElement(Doge + "ElencoComunicazioni", new XElement(Doge + "Comunicazione", new XElement(Doge + "codice", "C1301"), new XElement(Doge + "messaggio", "PD" + nre + "|\"code\":\"C1301\""))));
            }
            return new XElement(Doge + "invioPrescrittoResponse", ricevuta);
        }

        /// <summary>DOGE view of an SSN prescription: a known NRE answers 0 and its state, an unknown one 3 "not found".</summary>
        private XElement ViewSsn(XElement request)
        {
            XNamespace ns = "http://visualizzaprescrittoricevuta.xsd.dem.sanita.finanze.it";
            string nre = Value(request, "nre");
            var ricevuta = new XElement(ns + "VisualizzaPrescrittoRicevuta", new XElement(ns + "nre", nre));
            if (prescriptions.TryGetValue(nre, out var p))
                ricevuta.Add(new XElement(ns + "statoProcesso", p[1]), new XElement(ns + "codEsitoVisualizzazione", "0"));
            else
                ricevuta.Add(new XElement(ns + "codEsitoVisualizzazione", "3"),
                    new XElement(ns + "ElencoErroriRicette", Errors(TipoDati, "ErroreRicetta", new[] { new[] { "5001", "NRE " + nre + " non presente" } })));
            return new XElement(Doge + "visualizzaPrescrittoResponse", ricevuta);
        }

        /// <summary>DOGE cancel of an SSN prescription: the prescribing doctor cancels a known NRE (0), otherwise 1 with the reason.</summary>
        private XElement CancelSsn(XElement request)
        {
            string nre = Value(request, "nre");
            string error = !prescriptions.TryGetValue(nre, out var p) ? "NRE " + nre + " non presente"
                : p[0] != Value(request, "cfMedico") ? "il medico non è il prescrittore della ricetta " + nre
                : p[1] == "AN" ? "ricetta " + nre + " già annullata" : null;
            var answer = new XElement(Doge + "annullaPrescrittoResponse", new XElement(Doge + "nre", nre));
            if (error == null)
            {
                p[1] = "AN";
                answer.Add(new XElement(Doge + "codEsitoAnnullamento", "0"));
            }
            else
                answer.Add(new XElement(Doge + "codEsitoAnnullamento", "1"), new XElement(Doge + "ElencoErroriRicette", Errors(Doge, "erroreRicetta", new[] { new[] { "5001", error } }, Doge)));
            return answer;
        }

        private static void Reply(HttpListenerContext ctx, XNamespace soap, int status, XElement body)
        {
            byte[] data = Encoding.UTF8.GetBytes(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", soap), new XElement(soap + "Body", body)).ToString(SaveOptions.DisableFormatting));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = (soap == Soap12 ? "application/soap+xml" : "text/xml") + "; charset=utf-8";
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }

        public void Dispose() => listener.Close();
    }
}
