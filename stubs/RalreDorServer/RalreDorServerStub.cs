// Stand-in for the remote signing service SyncSignService (SOAP 1.1, document/literal, namespace
// http://www.pelrelio-solutions.it/RalreDorServer/) that RalreDor (159) calls. Loopback HTTP on the
// address it is given. It answers from its input, with message code "OK" on success:
// - DespatchOtp: the user's ssn and password must be those of the account it was started with
//   (else code "1"); a fresh six-digit OTP is issued for that user (Otps, as if sent by SMS);
// - OpenSignSession: password and the last OTP issued must match (else code "2"); opens a session;
// - SignDoc: the session must be open (else code "3"); the document comes back "signed": its bytes
//   followed by a PDF comment naming the session, sign mode, process and the SHA-256 of the input;
// - CloseSignSession: closes the session (unknown session: code "3");
// - GetUserInfo: the account's user.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace RalreDorServer
{
    public class RalreDorServerStub : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Ns = "http://www.pelrelio-solutions.it/RalreDorServer/";

        private readonly HttpListener listener = new HttpListener();
        private readonly string ssn, password;
        private readonly Random random = new Random();
        private readonly object sync = new object();

        /// <summary>OTPs issued, by user (the SMS the user would receive).</summary>
        public Dictionary<string, string> Otps { get; } = new Dictionary<string, string>();

        /// <summary>Open sessions: session id to user.</summary>
        public Dictionary<string, string> Sessions { get; } = new Dictionary<string, string>();

        /// <param name="prefix">e.g. http://127.0.0.1:8098/</param>
        public RalreDorServerStub(string prefix, string ssn, string password)
        {
            this.ssn = ssn;
            this.password = password;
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
                catch (Exception ex) { Reply(ctx, 500, new XElement(Soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", ex.Message))); }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            XDocument request;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                request = XDocument.Parse(reader.ReadToEnd());
            XElement outer = request.Root.Element(Soap + "Body").Elements().First();
            XElement req = outer.Elements().First();
            string op = outer.Name.LocalName.Substring(0, outer.Name.LocalName.Length - 3); // ...Req
            string v(string path) => path.Split('/').Aggregate(req, (e, n) => e?.Element(n))?.Value;

            XElement[] body;
            lock (sync)
            {
                switch (op)
                {
                    case "DespatchOtp":
                        if (v("user/ssn") != ssn || v("credentials/password") != password)
                            body = Message("1", "Credenziali non valide");
                        else
                        {
                            Otps[ssn] = random.Next(0, 1000000).ToString("D6");
                            Console.WriteLine("OTP " + ssn + ": " + Otps[ssn]);
                            body = Message("OK", "OTP inviato");
                        }
                        break;
                    case "OpenSignSession":
                        if (v("user/ssn") != ssn || v("credentials/password") != password || !Otps.TryGetValue(ssn, out string otp) || v("credentials/otp") != otp)
                            body = Message("2", "OTP o credenziali non validi");
                        else
                        {
                            Otps.Remove(ssn);
                            string id = Guid.NewGuid().ToString("N");
                            Sessions[id] = ssn;
                            body = new[] { new XElement("sessionId", id) }.Concat(Message("OK", "Sessione aperta")).ToArray();
                        }
                        break;
                    case "SignDoc":
                        string session = v("sessionId");
                        if (session == null || !Sessions.ContainsKey(session))
                            body = new[] { new XElement("sessionId", session) }.Concat(Message("3", "Sessione non valida")).ToArray();
                        else
                        {
                            byte[] doc = Convert.FromBase64String(v("document/docBin") ?? string.Empty);
                            string hash;
                            using (var sha = SHA256.Create()) hash = BitConverter.ToString(sha.ComputeHash(doc)).Replace("-", "");
                            byte[] mark = Encoding.ASCII.GetBytes("\n%RalreDorServer " + v("signProperties/signMode") + " session=" + session + " process=" + v("signProperties/processId") + " sha256=" + hash + "\n");
                            body = new[] { new XElement("sessionId", session), new XElement("signedDocBin", Convert.ToBase64String(doc.Concat(mark).ToArray())) }
                                .Concat(Message("OK", "Documento firmato")).ToArray();
                        }
                        break;
                    case "CloseSignSession":
                        string closing = v("sessionId");
                        body = new[] { new XElement("sessionId", closing) }
                            .Concat(closing != null && Sessions.Remove(closing) ? Message("OK", "Sessione chiusa") : Message("3", "Sessione non valida")).ToArray();
                        break;
                    case "GetUserInfo":
                        body = new[] { new XElement("user", new XElement("username", v("username")), new XElement("ssn", ssn)) }.Concat(Message("OK", string.Empty)).ToArray();
                        break;
                    default:
                        throw new InvalidOperationException("operazione non gestita: " + op);
                }
            }
            Reply(ctx, 200, new XElement(Ns + (op + "Resp"), new XElement(op + "Resp", body)));
        }

        private static XElement[] Message(string code, string text)
        {
            return new[] { new XElement("message", new XElement("code", code), new XElement("message", text)) };
        }

        private static void Reply(HttpListenerContext ctx, int status, XElement content)
        {
            var envelope = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap.NamespaceName), new XElement(Soap + "Body", content)));
            byte[] bytes = Encoding.UTF8.GetBytes(envelope.ToString(SaveOptions.DisableFormatting));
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

        /// <summary>RalreDorServer [prefix] [ssn] [password]: serves until Enter, printing each OTP issued (the SMS).</summary>
        public static void Main(string[] args)
        {
            string p = args.Length > 0 ? args[0] : "http://127.0.0.1:8098/";
            using (var stub = new RalreDorServerStub(p, args.Length > 1 ? args[1] : "RSSMRA80A01H501U", args.Length > 2 ? args[2] : "firma"))
            {
                Console.WriteLine("SyncSignService stand-in on " + p);
                if (Console.IsInputRedirected) Thread.Sleep(Timeout.Infinite);
                Console.ReadLine();
            }
        }
    }
}
