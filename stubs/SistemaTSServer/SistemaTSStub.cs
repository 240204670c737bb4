// Stand-in for the national Sistema TS (tessera sanitaria) SOAP services called by
// SistemaTS_Esenzione (013: inserimento / elenco / revoca / cancellazione of exemption
// certificates) and SistemaTS_Guarigione (069: inserimento / elenco / cancellazione of recovery
// certificates). Loopback HTTP on the address it is given; any path is accepted and the operation
// is read from the request element. It decrypts the RSA-encrypted fields (PIN, patient fiscal
// code) with its own key (SistemaTSServer.pfx; the clients encrypt with its public certificate),
// keeps in memory the certificates it is sent and answers from them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace SistemaTSServer
{
    public class SistemaTSStub : IDisposable
    {
        public const string Ok = "020010000";
        public const string NotFound = "020010004";
        public const string Invalid = "020010002";

        public class Certificato
        {
            public string Tipo, Protocollo, CfMedicoTitolare, CfAssistito, Dal, Al, Causale, DataTest, Stato, Motivo;
        }

        private readonly HttpListener listener = new HttpListener();
        private readonly RSA key;
        private readonly object sync = new object();
        private int lastProtocol;

        public List<Certificato> Certificati { get; } = new List<Certificato>();

        /// <summary>Basic-authentication user of the last request ("" when none).</summary>
        public string LastUser { get; private set; }

        /// <summary>Decrypted PIN of the last request.</summary>
        public string LastPin { get; private set; }

        /// <param name="prefix">e.g. http://127.0.0.1:8094/</param>
        public SistemaTSStub(string prefix)
        {
            string pfx = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SistemaTSServer.pfx");
            key = (RSA)new X509Certificate2(pfx, "", X509KeyStorageFlags.Exportable).PrivateKey;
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
                try { Handle(ctx); }
                catch (Exception ex) { Reply(ctx, 500, Fault(ex.Message)); }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string soap = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            string auth = ctx.Request.Headers["Authorization"] ?? "";
            LastUser = auth.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))).Split(':')[0] : "";
            // The services take the application user by Basic authentication.
            if (LastUser == "")
            {
                ctx.Response.AddHeader("WWW-Authenticate", "Basic realm=\"SistemaTS\"");
                Reply(ctx, 401, Fault("Unauthorized"));
                return;
            }
            XElement req = XDocument.Parse(soap).Descendants().First(e => e.Name.LocalName == "Body").Elements().First();
            string op = req.Name.LocalName;
            XNamespace ns = req.Elements().Select(e => e.Name.Namespace).FirstOrDefault() ?? req.Name.Namespace;
            var answer = new List<object>();
            lock (sync)
            {
                LastPin = Decrypt(Value(req, "pinCodeUtente"));
                if (op.StartsWith("Inserimento")) Inserisci(op.Contains("Guarigione") ? "G" : "E", req, ns, answer);
                else if (op.StartsWith("Elenco")) Elenco(op.Contains("Guarigione") ? "G" : "E", req, ns, answer);
                else if (op.StartsWith("Revoca") || op.StartsWith("Cancellazione")) Chiudi(op, req, ns, answer);
                else { Reply(ctx, 500, Fault("Operazione non gestita: " + op)); return; }
            }
            XNamespace soapNs = "http://schemas.xmlsoap.org/soap/envelope/";
            var reply = new XElement(req.Name.Namespace + op.Replace("Richiesta", "Ricevuta"), answer);
            Console.WriteLine(op + " (" + LastUser + "): " + string.Join(" ", answer.OfType<XElement>().Where(e => !e.HasElements && e.Name.LocalName != "pdfCertificato").Select(e => e.Value)));
            Reply(ctx, 200, new XElement(soapNs + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soapNs), new XElement(soapNs + "Body", reply)));
        }

        private void Inserisci(string tipo, XElement req, XNamespace ns, List<object> answer)
        {
            var c = new Certificato
            {
                Tipo = tipo,
                CfMedicoTitolare = Value(req, "cfMedicoTitolare"),
                CfAssistito = Decrypt(Value(req, "cfAssistito")),
                Dal = Value(req, "dataInizioValidita"),
                Al = Value(req, "dataFineValidita"),
                Causale = Value(req, "causale") ?? Value(req, "malattia"),
                DataTest = Value(req, "dataOraPrimoTestPositivo"),
                Stato = "VALIDO"
            };
            if (string.IsNullOrEmpty(c.CfAssistito) || Date(c.Dal) == null || Date(c.Al) == null || Date(c.Al) < Date(c.Dal))
            {
                Esito(answer, ns, Invalid, "Dati della richiesta non validi (assistito o periodo di validita')");
                return;
            }
            c.Protocollo = DateTime.Now.ToString("yyMMdd", CultureInfo.InvariantCulture) + (++lastProtocol).ToString("D8");
            Certificati.Add(c);
            Esito(answer, ns, Ok, "Operazione eseguita");
            answer.Add(new XElement(ns + "protocolloTransazione", c.Protocollo));
            if (tipo == "G")
            {
                string pdf = "%PDF-1.4\n% Certificato di guarigione " + c.Protocollo + " assistito " + c.CfAssistito + " valido dal " + c.Dal + " al " + c.Al + "\n%%EOF\n";
                answer.Add(new XElement(ns + "pdfCertificato", Convert.ToBase64String(Encoding.ASCII.GetBytes(pdf))));
            }
        }

        private void Elenco(string tipo, XElement req, XNamespace ns, List<object> answer)
        {
            DateTime? da = Date(Value(req, "dataDa")), a = Date(Value(req, "dataA"));
            string titolare = Value(req, "cfMedicoTitolare");
            // Certificates of the titular doctor whose validity overlaps the period asked for.
            var found = Certificati.Where(c => c.Tipo == tipo && c.CfMedicoTitolare == titolare
                && (a == null || Date(c.Dal) <= a) && (da == null || Date(c.Al) >= da)).ToList();
            string lista = tipo == "G" ? "Guarigione" : "Esenzione";
            if (tipo == "E")
                Esito(answer, ns, Ok, found.Count + " certificati trovati");
            answer.Add(new XElement(ns + ("listaCertificati" + lista), found.Select(c => new XElement(ns + ("certificato" + lista),
                new XElement(ns + "cfAssistito", c.CfAssistito),
                tipo == "G" ? new XElement(ns + "dataOraPrimoTestPositivo", c.DataTest) : null,
                new XElement(ns + "dataInizioValidita", c.Dal),
                new XElement(ns + "dataFineValidita", c.Al),
                new XElement(ns + "protocolloTransazione", c.Protocollo),
                tipo == "E" ? new XElement(ns + "causale", c.Causale) : null,
                tipo == "E" ? new XElement(ns + "stato", c.Stato) : null))));
        }

        /// <summary>Revoca (ends the validity) or Cancellazione (removes it).</summary>
        private void Chiudi(string op, XElement req, XNamespace ns, List<object> answer)
        {
            string tipo = op.Contains("Guarigione") ? "G" : "E";
            string protocollo = Value(req, "protocolloTransazione");
            string cf = Decrypt(Value(req, "cfAssistito"));
            var c = Certificati.FirstOrDefault(x => x.Tipo == tipo && x.Protocollo == protocollo && x.CfAssistito == cf && x.Stato == "VALIDO");
            if (c == null)
            {
                Esito(answer, ns, NotFound, "Certificato " + protocollo + " non trovato per l'assistito");
                return;
            }
            if (op.StartsWith("Revoca"))
            {
                c.Stato = "REVOCATO";
                c.Motivo = Value(req, "motivazione");
                c.Al = Value(req, "dataFineValidita") ?? c.Al;
            }
            else
                Certificati.Remove(c);
            Esito(answer, ns, Ok, "Operazione eseguita");
            answer.Add(new XElement(ns + "protocolloTransazione", "A" + protocollo));
        }

        private static void Esito(List<object> answer, XNamespace ns, string esito, string descrizione)
        {
            answer.Add(new XElement(ns + "esito", esito));
            answer.Add(new XElement(ns + "descrizioneEsito", descrizione));
        }

        private string Decrypt(string base64)
        {
            if (string.IsNullOrEmpty(base64))
                return null;
            return Encoding.ASCII.GetString(key.Decrypt(Convert.FromBase64String(base64), RSAEncryptionPadding.Pkcs1));
        }

        private static DateTime? Date(string value)
        {
            return DateTime.TryParseExact(value, new[] { "dd-MM-yyyy", "yyyy-MM-dd", "dd/MM/yyyy" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime d) ? d : (DateTime?)null;
        }

        private static string Value(XElement req, string name)
        {
            return req.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value;
        }

        private static XElement Fault(string message)
        {
            XNamespace soapNs = "http://schemas.xmlsoap.org/soap/envelope/";
            return new XElement(soapNs + "Envelope", new XElement(soapNs + "Body",
                new XElement(soapNs + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", message))));
        }

        private static void Reply(HttpListenerContext ctx, int status, XElement body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + body);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        public void Dispose()
        {
            listener.Stop();
            listener.Close();
        }

        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8094/";
            using (new SistemaTSStub(prefix))
            {
                Console.WriteLine("Sistema TS stand-in listening on " + prefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
