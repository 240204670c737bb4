// Stand-in for the regional (Cyvinia) SAC adapter services that CyriVan (192, Sal) and BrabeVio (148,
// Cyvinia) call as SOAP web references: NRE lot request (richiestaLotto), summary send status
// (visualizzaElencoStatoInvii) and per-prescription outcome (visualizzaElencoStatoRicette).
// Loopback HTTP on the address it is given, any path. Calls need Basic authorization. A lot gets a
// code from the stand-in's counter ("0" is success, as these callers expect); the status lists are
// the sends of a text file (one per line: yyyy-MM-dd;protocol;status;prescription[;error code;error
// text]) whose date lies in the requested range, or whose protocol is the one asked; an empty PIN
// is answered with the message SAC_CHIAVE_KO. The consent service (REST, POST .../GetConsent) answers
// from a consents file (CyviniaSacServerStub.Consenso.cs).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace CyviniaSacServer
{
    public partial class CyviniaSacStub : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private readonly HttpListener listener = new HttpListener();
        private readonly string sendsFile;
        private int lastLot;

        public CyviniaSacStub(string prefix, string sendsFile, string consentsFile = null)
        {
            this.sendsFile = sendsFile;
            this.consentsFile = consentsFile;
            BaseUrl = prefix.EndsWith("/") ? prefix : prefix + "/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new System.Threading.Thread(Loop) { IsBackground = true }.Start();
        }

        public string BaseUrl { get; }

        public static void Main(string[] args)
        {
            using (var stub = new CyviniaSacStub(args.Length > 0 ? args[0] : "http://127.0.0.1:8099/", args.Length > 1 ? args[1] : "sends.txt", args.Length > 2 ? args[2] : "consensi.txt"))
            {
                Console.WriteLine("Cyvinia SAC stand-in on " + stub.BaseUrl);
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
        }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                try { Handle(ctx); }
                catch (Exception ex) { Reply(ctx, 500, new XElement(Soap + "Fault", new XElement("faultcode", "soapenv:Server"), new XElement("faultstring", ex.Message))); }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string auth = ctx.Request.Headers["Authorization"] ?? "";
            if (!auth.StartsWith("Basic "))
            {
                Reply(ctx, 401, new XElement(Soap + "Fault", new XElement("faultcode", "soapenv:Client"), new XElement("faultstring", "401 Unauthorized")));
                return;
            }
            if (ctx.Request.Url.AbsolutePath.EndsWith("/GetConsent"))
            {
                GetConsent(ctx);
                return;
            }
            XElement req = XDocument.Load(ctx.Request.InputStream).Descendants().First(e => e.Name.LocalName == "Body").Elements().First();
            XNamespace ns = req.Name.Namespace;
            XElement answer;
            if (req.Name.LocalName == "LottoRichiestaNRE")
            {
                XNamespace ricevuta = "http://lottoricevuta.xsd.nre.mirsac.sanita.finanze.it";
                string cf = Value(req, "CFMedico");
                bool ok = cf.Length == 16;
                answer = new XElement(ricevuta + "LottoRicevutaNRE",
                    new XElement(ricevuta + "CodRegione", Value(req, "CodRegione")), new XElement(ricevuta + "IdentificativoLotto", Value(req, "IdentificativoLotto")),
                    new XElement(ricevuta + "CodLotto", ok ? (++lastLot).ToString("D7") : ""), new XElement(ricevuta + "CFMedico", cf),
                    new XElement(ricevuta + "CodEsito", ok ? "0" : "1"), new XElement(ricevuta + "Esito", ok ? "Lotto assegnato" : "Codice fiscale medico non valido"));
            }
            else
            {
                XElement dto = req.Elements().First();
                bool analitico = req.Name.LocalName == "visualizzaElencoStatoRicette";
                var ret = new XElement(req.Name.LocalName + "Return");
                if (Value(dto, "pinCodeIn") == "")
                    ret.Add(new XElement("listaMessaggi", new XElement("MessageObj", new XElement("codiceMessaggio", "SAC_CHIAVE_KO"), new XElement("descrizioneMessaggio", "PIN non valido"))));
                else
                    ret.Add(new XElement(analitico ? "elencoEsitoRicetteRecords" : "arrayRecordStatoInvii", Sends(dto).Select(s => analitico
                        ? new XElement("ElencoEsitoRicetteRecord", new XElement("dataAccoglienza", s[0]), new XElement("protocolloSac", s[1]), new XElement("codRicetta", s[3]),
                            new XElement("errori", s.Length > 5 ? new XElement("Errori", new XElement("codice", s[4]), new XElement("descrizione", s[5])) : null))
                        : new XElement("ElencoStatoInviiRecord", new XElement("dataInvio", s[0]), new XElement("protocolloSac", s[1]), new XElement("statoInvio", s[2])))));
                answer = new XElement(ns + (req.Name.LocalName + "Response"), ret);
            }
            Console.WriteLine(req.Name.LocalName + ": " + answer.ToString(SaveOptions.DisableFormatting));
            Reply(ctx, 200, answer);
        }

        private string[][] Sends(XElement dto)
        {
            string protocollo = Value(dto, "protocolloSac");
            DateTime.TryParse(Value(dto, "dataIniRange"), out DateTime da);
            if (!DateTime.TryParse(Value(dto, "dataFineRange"), out DateTime a)) a = DateTime.MaxValue;
            return File.ReadAllLines(sendsFile).Where(l => l.Trim() != "").Select(l => l.Split(';'))
                .Where(s => protocollo != "" ? s[1] == protocollo : DateTime.Parse(s[0]) >= da && DateTime.Parse(s[0]) <= a).ToArray();
        }

        private static string Value(XElement e, string name)
        {
            return e.Elements().FirstOrDefault(x => x.Name.LocalName == name)?.Value ?? "";
        }

        private static void Reply(HttpListenerContext ctx, int status, XElement body)
        {
            var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", Soap), new XElement(Soap + "Body", body));
            byte[] bytes = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        public void Dispose() { listener.Close(); }
    }
}
