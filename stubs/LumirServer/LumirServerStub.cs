// Stand-in for the Basilicata LUMIR PublishEventService (SOAP 1.2, operation SetEvent) that Lumir.Servizi (220) calls
// through its proxy. Loopback HTTP on the address it is given. It answers from its input:
// - the WS-Security UsernameToken must match one of the accounts it was started with, else a SOAP 1.2 fault
//   (Sender, "Autenticazione fallita");
// - a Messaggio without the patient (Intestazione/Assistito) or without an HL7 attachment carrying a document gets a
//   validation fault whose detail holds CodiceEsito 4 and the reason;
// - any other Messaggio is kept (Published, by its event's IdContatto) and sent back with CodiceEsito 0 and
//   MessaggioEsito "Evento <IdContatto> pubblicato".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace LumirServer
{
    public class LumirServerStub : IDisposable
    {
        private static readonly XNamespace Soap = "http://www.w3.org/2003/05/soap-envelope";
        private static readonly XNamespace Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        private static readonly XNamespace Lumir = "http://www.intemaweb.com/lumir/datatypes";

        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, string> accounts;
        private readonly object sync = new object();

        /// <summary>Messages published, by the IdContatto of their event.</summary>
        public Dictionary<string, string> Published { get; } = new Dictionary<string, string>();

        /// <param name="prefix">e.g. http://127.0.0.1:8095/</param>
        /// <param name="accounts">user name to password</param>
        public LumirServerStub(string prefix, IDictionary<string, string> accounts)
        {
            this.accounts = new Dictionary<string, string>(accounts);
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                try { Handle(ctx); }
                catch (Exception ex) { Reply(ctx, 500, Fault("Receiver", ex.Message, null)); }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string body;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();
            XDocument request = XDocument.Parse(body);
            XElement token = request.Descendants(Wsse + "UsernameToken").FirstOrDefault();
            string user = (string)token?.Element(Wsse + "Username");
            string password = (string)token?.Element(Wsse + "Password");
            string expected;
            if (user == null || !accounts.TryGetValue(user, out expected) || expected != password)
            {
                Reply(ctx, 500, Fault("Sender", "Autenticazione fallita", null));
                return;
            }

            XElement messaggio = request.Root.Element(Soap + "Body").Elements().First();
            string assistito = (string)messaggio.Element(Lumir + "Intestazione")?.Element(Lumir + "Assistito");
            XElement allegato = messaggio.Descendants(Lumir + "AllegatoHL7").FirstOrDefault(a => !string.IsNullOrEmpty((string)a.Element(Lumir + "HL7CDADoc")));
            string idContatto = (string)messaggio.Descendants(Lumir + "IdContatto").FirstOrDefault();
            string error = string.IsNullOrEmpty(assistito) ? "Assistito mancante" : allegato == null ? "Allegato HL7 mancante" : null;
            if (error != null)
            {
                Reply(ctx, 500, Fault("Sender", error, new XElement(Lumir + "Esito", new XElement(Lumir + "CodiceEsito", "4"), new XElement(Lumir + "MessaggioEsito", error))));
                return;
            }

            lock (sync) Published[idContatto ?? string.Empty] = messaggio.ToString();
            var answer = new XElement(messaggio);
            answer.Add(new XElement(Lumir + "CodiceEsito", "0"), new XElement(Lumir + "MessaggioEsito", "Evento " + idContatto + " pubblicato"));
            Reply(ctx, 200, new XDocument(new XElement(Soap + "Envelope", new XElement(Soap + "Body", answer))));
        }

        private static XDocument Fault(string code, string reason, XElement detail)
        {
            var fault = new XElement(Soap + "Fault",
                new XElement(Soap + "Code", new XElement(Soap + "Value", "s:" + code)),
                new XElement(Soap + "Reason", new XElement(Soap + "Text", new XAttribute(XNamespace.Xml + "lang", "it"), reason)));
            if (detail != null)
                fault.Add(new XElement(Soap + "Detail", detail));
            return new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", Soap), new XElement(Soap + "Body", fault)));
        }

        private static void Reply(HttpListenerContext ctx, int status, XDocument envelope)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(envelope.Declaration == null ? "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + envelope : envelope.ToString());
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/soap+xml; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    internal static class Program
    {
        /// <summary>LumirServer.exe &lt;prefix&gt; user:password [user:password ...]</summary>
        private static void Main(string[] args)
        {
            var accounts = args.Skip(1).Select(a => a.Split(new[] { ':' }, 2)).ToDictionary(a => a[0], a => a[1]);
            using (new LumirServerStub(args[0], accounts))
            {
                Console.WriteLine("LUMIR PublishEventService stand-in on " + args[0] + " (Enter ends)");
                Console.ReadLine();
            }
        }
    }
}
