// Stand-in for the Lombardy SISS middleware the NORNEZA gate posts its SOAP envelopes to
// (SissHelperBase.ConsumeBase: POST <base>/c/operatori.siss/siss/mdw, bearer token, SOAPAction).
// Loopback HTTP on the address it is given. It answers the cancellation (aboErogazioneRicetta) in
// the request's SOAP version, as DEMAT_NORNEZA reads it: SOAP 1.1 -> aboErogazioneRicetta/outputXml,
// SOAP 1.2 -> aboErogazioneRicettaResponse/return; the outcome (esitoServizio) is OK when the request
// names the prescription (numeroRicettaElettronica / nre), KO otherwise. No token: 401.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace SissServer
{
    public class SissStub : IDisposable
    {
        private static readonly XNamespace Soap11 = "http://schemas.xmlsoap.org/soap/envelope/";
        private readonly HttpListener listener = new HttpListener();

        /// <param name="prefix">e.g. http://127.0.0.1:8096/</param>
        public SissStub(string prefix)
        {
            BaseUrl = prefix.EndsWith("/") ? prefix : prefix + "/";
            listener.Prefixes.Add(BaseUrl + "c/operatori.siss/siss/mdw/");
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

        private static void Handle(HttpListenerContext ctx)
        {
            if (!(ctx.Request.Headers["Authorization"] ?? string.Empty).StartsWith("Bearer "))
            {
                Reply(ctx, 401, "token mancante");
                return;
            }
            string text;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                text = reader.ReadToEnd();
            XElement body = XDocument.Parse(text).Descendants().First(e => e.Name.LocalName == "Body");
            XElement request = body.Elements().First();
            if (request.Name.LocalName != "aboErogazioneRicetta")
            {
                Reply(ctx, 500, "Operazione non gestita: " + request.Name.LocalName);
                return;
            }
            string nre = request.Descendants().FirstOrDefault(e => e.Name.LocalName == "numeroRicettaElettronica" || e.Name.LocalName == "nre")?.Value ?? string.Empty;
            var esito = new XElement[] { new XElement("esitoServizio", nre.Length > 0 ? "OK" : "KO"), new XElement("numeroRicettaElettronica", nre) };
            XNamespace soap = body.Name.Namespace;
            XElement answer = soap == Soap11
                ? new XElement("aboErogazioneRicetta", new XElement("outputXml", esito))
                : new XElement("aboErogazioneRicettaResponse", new XElement("return", esito));
            Reply(ctx, 200, new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soapenv", soap), new XElement(soap + "Body", answer)).ToString());
        }

        private static void Reply(HttpListenerContext ctx, int status, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "text/xml; charset=utf-8";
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
