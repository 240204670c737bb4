// Stand-in for the national e-prescription (demat) SOAP services the gates call: send
// (demInvioPrescritto: InvioPrescrittoRichiesta -> InvioPrescrittoRicevuta), cancel
// (demAnnullaPrescritto: AnnullaPrescrittoRichiesta -> AnnullaPrescrittoRicevuta) and view
// (demVisualizzaPrescritto: VisualizzaPrescrittoRichiesta -> VisualizzaPrescrittoRicevuta), in the
// element names and namespaces of the gates' service references (138 InvioDematServiceReference).
// Loopback HTTP on the address it is given; any path is accepted and the operation is read from
// the request element. It keeps in memory the prescriptions it is sent, assigns an NRE to a
// prescription that comes without one, and answers view and cancel from what it holds.
// Outcome codes as the gates read them: "0000" done, "0001" refused with ErroreRicetta entries;
// the regional services of the same form (TORLATIX's) answer "0" and "1": started with
// regionalCodes (command line: a second argument "regional"), the stand-in answers so.
// A regional cancel or view in its own namespaces (NORLEBEX's) is answered in them.
// Tuscany's HL7v3 cancel (GestioneAnnullamentoPrescrizione: RCMR_IN000023UV02 -> MCCI_IN000002UV01)
// cancels a held prescription too: NRE from the parent document's id, doctor from the author's id;
// the outcome ("OK"/"KO") is the text of the FATAL_STD001 detail, a refusal adds a "W" detail.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace DematServer
{
    public class DematStub : IDisposable
    {
        private class Prescription
        {
            public string Nre, CfMedico, CodiceAss, CodAutenticazione, DataInserimento, StatoProcesso;
            public XElement Richiesta;
        }

        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace TipoDati = "http://tipodati.xsd.dem.sanita.finanze.it";

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, Prescription> prescriptions = new Dictionary<string, Prescription>();
        private readonly object sync = new object();
        private long lastNre;

        private readonly bool regionalCodes;

        /// <param name="prefix">e.g. http://127.0.0.1:8095/</param>
        public DematStub(string prefix) : this(prefix, false) { }

        /// <param name="regionalCodes">answer outcome "0"/"1" as the regional services do, not "0000"/"0001"</param>
        public DematStub(string prefix, bool regionalCodes)
        {
            this.regionalCodes = regionalCodes;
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
            string text;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                text = reader.ReadToEnd();
            XElement body = XDocument.Parse(text).Descendants().First(e => e.Name.LocalName == "Body");
            XElement request = body.Elements().First();
            XElement answer;
            lock (sync)
            {
                switch (request.Name.LocalName)
                {
                    case "InvioPrescrittoRichiesta": answer = Send(request); break;
                    case "AnnullaPrescrittoRichiesta": answer = Cancel(request); break;
                    case "VisualizzaPrescrittoRichiesta": answer = View(request); break;
                    case "RCMR_IN000023UV02": answer = CancelHl7(request); break;
                    default: Reply(ctx, 500, Fault("Operazione non gestita: " + request.Name.LocalName)); return;
                }
            }
            Reply(ctx, 200, new XElement(Soap + "Envelope", new XElement(Soap + "Body", answer)));
        }

        private static string Value(XElement request, string name) =>
            request.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value ?? string.Empty;

        private XElement Send(XElement request)
        {
            XNamespace ns = "http://invioprescrittoricevuta.xsd.dem.sanita.finanze.it";
            var errors = new List<string>();
            string cfMedico = Value(request, "cfMedico1"), codiceAss = Value(request, "codiceAss");
            if (cfMedico.Length == 0) errors.Add("cfMedico1 mancante");
            if (codiceAss.Length == 0) errors.Add("codiceAss mancante");
            if (!request.Descendants().Any(e => e.Name.LocalName == "DettaglioPrescrizione")) errors.Add("nessuna prescrizione nella ricetta");
            string nre = Value(request, "nre");
            if (nre.Length > 0 && prescriptions.ContainsKey(nre)) errors.Add("NRE " + nre + " già utilizzato");
            if (errors.Count > 0)
                return Ricevuta(ns, "InvioPrescrittoRicevuta", "codEsitoInserimento", "0001", errors, new XElement(ns + "nre", nre));

            if (nre.Length == 0)
            {
                string region = Value(request, "codRegione");
                nre = (region.Length == 3 ? region : "080") + "0A" + (++lastNre).ToString("D10");
            }
            var p = new Prescription
            {
                Nre = nre, CfMedico = cfMedico, CodiceAss = codiceAss, StatoProcesso = "3",
                CodAutenticazione = ((uint)(nre + cfMedico).GetHashCode()).ToString("D10"),
                DataInserimento = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                Richiesta = request,
            };
            prescriptions[nre] = p;
            return Ricevuta(ns, "InvioPrescrittoRicevuta", "codEsitoInserimento", "0000", errors,
                new XElement(ns + "nre", p.Nre), new XElement(ns + "codAutenticazione", p.CodAutenticazione),
                new XElement(ns + "dataInserimento", p.DataInserimento));
        }

        private XElement Cancel(XElement request)
        {
            XNamespace ns = ReceiptNamespace(request, "http://annullaprescrittoricevuta.xsd.dem.sanita.finanze.it");
            string nre = Value(request, "nre");
            var errors = new List<string>();
            Prescription p;
            if (!prescriptions.TryGetValue(nre, out p)) errors.Add("NRE " + nre + " non presente");
            else if (p.CfMedico != Value(request, "cfMedico")) errors.Add("il medico non è il prescrittore della ricetta " + nre);
            else if (p.StatoProcesso == "4") errors.Add("ricetta " + nre + " già annullata");
            if (errors.Count == 0) p.StatoProcesso = "4";
            return Ricevuta(ns, "AnnullaPrescrittoRicevuta", "codEsitoAnnullamento", errors.Count == 0 ? "0000" : "0001", errors, new XElement(ns + "nre", nre));
        }

        private XElement CancelHl7(XElement request)
        {
            XNamespace hl7 = "urn:hl7-org:v3";
            string Id(string parent) => request.Descendants(hl7 + parent).Elements(hl7 + "id").Select(e => (string)e.Attribute("extension")).FirstOrDefault() ?? string.Empty;
            string nre = Id("parentDocument"), cfMedico = Id("assignedAuthor");
            var cancel = new XElement(hl7 + "AnnullaPrescrittoRichiesta", new XElement(hl7 + "nre", nre), new XElement(hl7 + "cfMedico", cfMedico));
            var errors = Cancel(cancel).Descendants(TipoDati + "esito").Select(e => e.Value).ToList();
            XElement Detail(string type, string code, string text, params object[] dataInfo) =>
                new XElement(hl7 + "acknowledgementDetail", new XAttribute("type", type), new XAttribute("typeCode", type),
                    new XElement(hl7 + "code", new XAttribute("code", code)), new XElement(hl7 + "text", text), dataInfo);
            XElement Info(string name, string value) => new XElement(hl7 + "dataInfo", new XAttribute("Name", name), value);
            var ack = new XElement(hl7 + "acknowledgement",
                Detail("I", "FATAL_STD001", errors.Count == 0 ? "OK" : "KO", Info("PARENT_CODE", "OK")),
                errors.Select(e => Detail("W", "ANN001", e, Info("PARENT_CODE", "ANN001"), Info("DETAIL", e))));
            return new XElement(hl7 + "MCCI_IN000002UV01", ack);
        }

        private XElement View(XElement request)
        {
            XNamespace ns = ReceiptNamespace(request, "http://visualizzaprescrittoricevuta.xsd.dem.sanita.finanze.it");
            string nre = Value(request, "nre");
            Prescription p;
            if (!prescriptions.TryGetValue(nre, out p))
                return Ricevuta(ns, "VisualizzaPrescrittoRicevuta", "codEsitoVisualizzazione", "0001", new List<string> { "NRE " + nre + " non presente" }, new XElement(ns + "nre", nre));
            // The stored request's fields come back under the receipt's namespace.
            var fields = p.Richiesta.Elements().Where(e => e.Name.LocalName != "pinCode")
                .Select(e => e.HasElements ? new XElement(e) : new XElement(ns + e.Name.LocalName, e.Value));
            return Ricevuta(ns, "VisualizzaPrescrittoRicevuta", "codEsitoVisualizzazione", "0000", new List<string>(),
                fields, new XElement(ns + "statoProcesso", p.StatoProcesso), new XElement(ns + "codAutenticazione", p.CodAutenticazione),
                new XElement(ns + "dataInserimento", p.DataInserimento));
        }

        // A regional service of the national form (NORLEBEX's, ...) answers in its own namespaces:
        // the receipt's is the request's with "richiesta" read "ricevuta".
        private static XNamespace ReceiptNamespace(XElement request, string national) =>
            request.Name.NamespaceName.Contains("richiesta") ? request.Name.NamespaceName.Replace("richiesta", "ricevuta") : national;

        private XElement Ricevuta(XNamespace ns, string name, string esitoName, string codEsito, List<string> errors, params object[] content)
        {
            if (regionalCodes)
                codEsito = codEsito.TrimStart('0').Length == 0 ? "0" : codEsito.TrimStart('0');
            var ricevuta = new XElement(ns + name, content, new XElement(ns + esitoName, codEsito));
            if (errors.Count > 0)
                ricevuta.Add(new XElement(ns + "ElencoErroriRicette", errors.Select(e =>
                    new XElement(TipoDati + "ErroreRicetta", new XElement(TipoDati + "codEsito", "9999"), new XElement(TipoDati + "esito", e)))));
            return ricevuta;
        }

        private static XElement Fault(string message) =>
            new XElement(Soap + "Envelope", new XElement(Soap + "Body", new XElement(Soap + "Fault",
                new XElement("faultcode", "soap:Server"), new XElement("faultstring", message))));

        private static void Reply(HttpListenerContext ctx, int status, XElement envelope)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(new XDocument(new XDeclaration("1.0", "utf-8", null), envelope).ToString());
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8095/";
            using (new DematStub(prefix, args.Length > 1 && args[1] == "regional"))
            {
                Console.WriteLine("DematServer listening on " + prefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
