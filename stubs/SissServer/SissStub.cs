// Stand-in for the Lombardy SISS services the project calls under one base address (mw_gate SISS_base_url):
//  - the sign-in (helper/session, helper/result, oauth2/token, oauth2/revoke, sso/login-operatore), as SissStub.Login.cs says;
//  - the middleware (SissHelperBase.ConsumeBase: POST c/operatori.siss/siss/mdw, bearer token, SOAPAction). It keeps
//    the prescriptions the NORNEZA gate sends (getProviderInfoCDATA), giving each an NRE, and cancels
//    (aboErogazioneRicetta) only those it holds; it keeps the illness certificates MilleACN sends (GCM.invio/rettifica/
//    cancellaCertificatoMalattia), answering their ids or an esitoNegativo naming the missing fields. Replies follow
//    the request's SOAP version and prefix, as DEMAT_NORNEZA reads them (SOAP 1.1 soapenv -> <op>Response/result or
//    <op>/outputXml, soap -> <op>/out/result, SOAP 1.2 -> <op>Response/return);
//  - the FSE document index and view (c/operatori.siss/fsenc/v1.0/documenti/{cf}/indice, documenti/{cf}?uri=) of the
//    certificates it holds, in the JSON SissDocumentLink/SissDocument read.
// Loopback HTTP on the address it is given; without a bearer token the c/ services answer 401.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace SissServer
{
    public partial class SissStub : IDisposable
    {
        private static readonly XNamespace Soap11 = "http://schemas.xmlsoap.org/soap/envelope/";
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, bool> ricette = new Dictionary<string, bool>();
        private readonly List<Certificato> certificati = new List<Certificato>();
        private int progressivo;

        private class Certificato
        {
            public string Id, Cf, Rilascio;
            public XElement Dati;
            public bool Annullato;
        }

        /// <param name="prefix">e.g. http://127.0.0.1:8096/</param>
        public SissStub(string prefix)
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
                try { Handle(ctx); }
                catch (Exception ex) { Reply(ctx, 500, ex.Message); }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath.Substring(new Uri(BaseUrl).AbsolutePath.Length).Trim('/');
            string text;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                text = reader.ReadToEnd();
            NameValueCollection query = HttpUtility.ParseQueryString(ctx.Request.Url.Query);
            if (!path.StartsWith("c/"))
            {
                if ((ctx.Request.ContentType ?? string.Empty).StartsWith("application/x-www-form-urlencoded"))
                    query.Add(HttpUtility.ParseQueryString(text));
                Login(ctx, path, query);
                return;
            }
            if (!(ctx.Request.Headers["Authorization"] ?? string.Empty).StartsWith("Bearer "))
            {
                Reply(ctx, 401, "token mancante");
                return;
            }
            string[] parti = path.Split('/');
            if (path == "c/operatori.siss/siss/mdw")
                Middleware(ctx, text);
            else if (path == "c/operatori.siss/sso/login-operatore")
                Reply(ctx, 200, "{}");
            else if (path.StartsWith("c/operatori.siss/fsenc/v1.0/documenti/") && parti.Length == 7 && parti[6] == "indice")
                Indice(ctx, parti[5], query);
            else if (path.StartsWith("c/operatori.siss/fsenc/v1.0/documenti/") && parti.Length == 6)
                Documento(ctx, parti[5], query["uri"]);
            else
                Reply(ctx, 404, path);
        }

        private void Middleware(HttpListenerContext ctx, string text)
        {
            XElement body = XDocument.Parse(text).Descendants().First(e => e.Name.LocalName == "Body");
            XElement request = body.Elements().First();
            XNamespace soap = body.Name.Namespace;
            string prefix = body.GetPrefixOfNamespace(soap) ?? "soapenv";
            XElement answer;
            switch (request.Name.LocalName)
            {
                case "getProviderInfoCDATA":
                    string nre = "030A" + (++progressivo).ToString("D8");
                    ricette[nre] = true;
                    XElement risultato = new XElement("result", new XElement("ricetta", new XElement("esitoServizio", "OK"), new XElement("numeroRicettaElettronica", nre)));
                    answer = prefix == "soap" ? new XElement("getProviderInfoCDATA", new XElement("out", risultato)) : new XElement("getProviderInfoCDATAResponse", risultato);
                    break;
                case "aboErogazioneRicetta":
                    string annullata = request.Descendants().FirstOrDefault(e => e.Name.LocalName == "numeroRicettaElettronica" || e.Name.LocalName == "nre")?.Value ?? string.Empty;
                    bool attiva = ricette.TryGetValue(annullata, out bool a) && a;
                    if (attiva)
                        ricette[annullata] = false;
                    var esito = new XElement[] { new XElement("esitoServizio", attiva ? "OK" : "KO"), new XElement("numeroRicettaElettronica", annullata) };
                    answer = soap == Soap11
                        ? new XElement("aboErogazioneRicetta", new XElement("outputXml", esito))
                        : new XElement("aboErogazioneRicettaResponse", new XElement("return", esito));
                    break;
                case "GCM.invioCertificatoMalattia":
                case "GCM.rettificaCertificatoMalattia":
                case "GCM.cancellaCertificatoMalattia":
                    answer = new XElement(request.Name.Namespace + (request.Name.LocalName + "Response"), new XElement("param", Certificati(request.Name.LocalName, request.Element("param").Elements().First())));
                    break;
                default:
                    Reply(ctx, 500, "Operazione non gestita: " + request.Name.LocalName);
                    return;
            }
            Reply(ctx, 200, new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + prefix, soap), new XElement(soap + "Body", answer)).ToString());
        }

        private XElement Certificati(string operazione, XElement richiesta)
        {
            string dataRicezione = DateTime.Now.ToString("yyyyMMddHHmmss");
            if (operazione == "GCM.invioCertificatoMalattia")
            {
                string[] mancanti = new[] { "medico/codiceFiscale", "lavoratore/codiceFiscale", "certificato/dataRilascio", "certificato/dataInizio", "certificato/dataFine" }
                    .Where(c => string.IsNullOrEmpty(Valore(richiesta, c))).ToArray();
                if (mancanti.Length > 0)
                    return EsitoNegativo("GCM001", "Dati obbligatori del certificato mancanti", mancanti);
                var nuovo = new Certificato { Id = "SISS" + (++progressivo).ToString("D8"), Cf = Valore(richiesta, "lavoratore/codiceFiscale"), Rilascio = Valore(richiesta, "certificato/dataRilascio"), Dati = richiesta };
                certificati.Add(nuovo);
                return new XElement("ricevuta", new XElement("idCertificato", nuovo.Id), new XElement("dataRicezione", dataRicezione));
            }
            string id = Valore(richiesta, operazione == "GCM.cancellaCertificatoMalattia" ? "idCertificato" : "certificato/idCertificato");
            Certificato certificato = certificati.FirstOrDefault(c => c.Id == id && !c.Annullato);
            if (certificato == null)
                return EsitoNegativo("GCM002", "Certificato inesistente o annullato", "idCertificato");
            certificato.Annullato = true;
            if (operazione == "GCM.cancellaCertificatoMalattia")
                return new XElement("ricevuta", new XElement("idAnnullamento", "A" + id), new XElement("dataRicezione", dataRicezione));
            var rettificato = new Certificato { Id = "SISS" + (++progressivo).ToString("D8"), Cf = certificato.Cf, Rilascio = certificato.Rilascio, Dati = new XElement(certificato.Dati) };
            rettificato.Dati.Element("certificato").SetElementValue("dataFine", Valore(richiesta, "certificato/dataFine"));
            certificati.Add(rettificato);
            return new XElement("ricevuta", new XElement("idCertificato", rettificato.Id), new XElement("dataRicezione", dataRicezione));
        }

        private static string Valore(XElement e, string percorso) =>
            percorso.Split('/').Aggregate(e, (x, nome) => x?.Element(nome))?.Value;

        private static XElement EsitoNegativo(string codice, string descrizione, params string[] campi) =>
            new XElement("esitoNegativo", new XElement("codiceErrore", codice), new XElement("descErrore", descrizione),
                campi.Select(c => new XElement("eccezione", new XElement("codice", codice), new XElement("descrizione", descrizione), new XElement("nomeCampo", c))));

        // The index of the citizen's documents: the certificates held (SISS type 16) issued in the period, when type 16 is asked.
        private void Indice(HttpListenerContext ctx, string cf, NameValueCollection query)
        {
            string da = query["datainizio"] ?? string.Empty, a = query["datafine"] ?? string.Empty;
            bool richiesti = (query["tipi"] ?? string.Empty).Split(',').Contains("16");
            var fascicolo = certificati.Where(c => richiesti && !c.Annullato && c.Cf == cf && string.CompareOrdinal(c.Rilascio, da) >= 0 && (a.Length == 0 || string.CompareOrdinal(c.Rilascio, a) <= 0))
                .Select(c => new JObject
                {
                    ["documento"] = new JObject
                    {
                        ["docPrincipale"] = new JObject { ["idDocumento"] = c.Id, ["formato"] = "XML" },
                        ["dataRedazioneDocumento"] = c.Rilascio + "0000",
                        ["codTipoDocumento"] = "16",
                        ["descTipoDocumento"] = "CERTIFICAZIONE DI MALATTIA",
                        ["descPresidio"] = "Medico " + Valore(c.Dati, "medico/codiceFiscale"),
                    },
                });
            Reply(ctx, 200, new JObject { ["fascicolo"] = new JArray(fascicolo) }.ToString());
        }

        private void Documento(HttpListenerContext ctx, string cf, string uri)
        {
            Certificato c = certificati.FirstOrDefault(x => x.Id == uri && x.Cf == cf);
            if (c == null)
            {
                Reply(ctx, 404, new JObject { ["error"] = "Documento non trovato", ["code"] = "EA0010", ["title"] = uri, ["details"] = cf }.ToString());
                return;
            }
            Reply(ctx, 200, new JObject { ["documento"] = new JObject { ["idDocumento"] = c.Id, ["testoDocumento"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(c.Dati.ToString())), ["formato"] = "XML", ["rda"] = string.Empty } }.ToString());
        }

        private static void Reply(HttpListenerContext ctx, int status, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = text.StartsWith("{") ? "application/json; charset=utf-8" : text.StartsWith("<html") ? "text/html; charset=utf-8" : "text/xml; charset=utf-8";
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        public void Dispose() => listener.Close();

        public static void Main(string[] args)
        {
            using (new SissStub(args.Length > 0 ? args[0] : "http://127.0.0.1:8096/"))
            {
                Console.WriteLine("SISS stand-in listening; Enter to stop.");
                Console.ReadLine();
            }
        }
    }
}
