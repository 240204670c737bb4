// Stand-in for the national (SAC) / regional NRE lot-request SOAP service (nreRichiestaLottoPort,
// operation richiestaLotto) called by Elvetia.LottiNre (120). Loopback HTTP on the address it is
// given; any path is accepted. It takes the user by Basic authentication, checks the request and
// hands each call a new lot of the size the lot identifier asks for (0: 7-digit code, 1: 6, 2: 5,
// 3: 4, 4: no code), numbered from its own counter, and keeps the lots it issued.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace NreLottiServer
{
    public class NreLottiStub : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Ricevuta = "http://lottoricevuta.xsd.nre.mirsac.sanita.finanze.it";

        private readonly HttpListener listener = new HttpListener();
        private readonly object sync = new object();
        private int lastLot;

        /// <summary>Lots issued: user, doctor's fiscal code, region, grouping, identifier, code.</summary>
        public List<string[]> Lotti { get; } = new List<string[]>();

        /// <param name="prefix">e.g. http://127.0.0.1:8095/</param>
        public NreLottiStub(string prefix)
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
                catch (Exception ex) { Reply(ctx, 500, Fault(ex.Message)); }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string soap = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            string auth = ctx.Request.Headers["Authorization"] ?? "";
            string user = auth.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))).Split(':')[0] : "";
            if (user == "")
            {
                Reply(ctx, 500, Fault("Credenziali invalide"));
                return;
            }
            XElement req = XDocument.Parse(soap).Descendants().First(e => e.Name.LocalName == "Body").Elements().First();
            string cf = Value(req, "CFMedico"), regione = Value(req, "CodRegione"), id = Value(req, "IdentificativoLotto");
            int[] lengths = { 7, 6, 5, 4, 0 };
            int idx;
            var answer = new List<XElement>();
            if (cf.Length != 16 || regione.Length != 3 || !regione.All(char.IsDigit) || !int.TryParse(id, out idx) || idx < 0 || idx > 4 || id.Length != 1)
            {
                answer.Add(new XElement(Ricevuta + "CodEsito", "01"));
                answer.Add(new XElement(Ricevuta + "Esito", "Dati della richiesta non validi"));
            }
            else
            {
                string[] lot;
                lock (sync)
                {
                    int n = ++lastLot;
                    string codLotto = lengths[idx] == 0 ? "" : (n % (int)Math.Pow(10, lengths[idx])).ToString("D" + lengths[idx]);
                    string ragLotto = (n / 100 % 100).ToString("D2");
                    lot = new[] { user, cf, regione, ragLotto, id, codLotto };
                    Lotti.Add(lot);
                }
                answer.Add(new XElement(Ricevuta + "CodRegione", regione));
                answer.Add(new XElement(Ricevuta + "CodRagLotto", lot[3]));
                answer.Add(new XElement(Ricevuta + "IdentificativoLotto", id));
                answer.Add(new XElement(Ricevuta + "CodLotto", lot[5]));
                answer.Add(new XElement(Ricevuta + "CFMedico", cf));
                answer.Add(new XElement(Ricevuta + "CodEsito", "00"));
                answer.Add(new XElement(Ricevuta + "Esito", "Lotto assegnato"));
            }
            Console.WriteLine("richiestaLotto (" + user + ") " + cf + " " + regione + "/" + id + ": " + string.Join(" ", answer.Select(e => e.Value)));
            Reply(ctx, 200, new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", Soap),
                new XElement(Soap + "Body", new XElement(Ricevuta + "LottoRicevutaNRE", answer))));
        }

        private static string Value(XElement req, string name)
        {
            return req.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value ?? "";
        }

        private static XElement Fault(string message)
        {
            return new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", Soap),
                new XElement(Soap + "Body", new XElement(Soap + "Fault",
                    new XElement("faultcode", "soapenv:Client"), new XElement("faultstring", message))));
        }

        private static void Reply(HttpListenerContext ctx, int status, XElement body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body.ToString(SaveOptions.DisableFormatting));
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

        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8095/";
            using (new NreLottiStub(prefix))
            {
                Console.WriteLine("NRE lot service stand-in listening on " + prefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
