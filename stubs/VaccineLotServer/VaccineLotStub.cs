// Stand-in for the regional vaccine-lot service the ACN flows (045, Flussi.GetLotto) ask: loopback
// HTTP on the address it is given, GET with Basic authentication and the query parameters aic,
// princVacc (first antigen, when there is no AIC code) and organization. It answers the lots it
// holds that match them, as XML; wrong credentials get 401. Lots come from a file given at start
// (one lot a line: aic;princVacc;organization;lot;expiry) or are added by the caller.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace VaccineLotServer
{
    public class VaccineLotStub : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string credentials;

        /// <summary>Lots held: aic, princVacc, organization, lot, expiry.</summary>
        public List<string[]> Lots { get; } = new List<string[]>();

        /// <param name="prefix">e.g. http://127.0.0.1:8131/</param>
        public VaccineLotStub(string prefix, string user, string password)
        {
            credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            listener.Prefixes.Add(prefix.EndsWith("/") ? prefix : prefix + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); }
                catch (Exception) { return; }
                var q = ctx.Request.QueryString;
                if (ctx.Request.Headers["Authorization"] != "Basic " + credentials)
                {
                    ctx.Response.StatusCode = 401;
                    ctx.Response.Close();
                    continue;
                }
                bool Match(string value, string wanted) => string.IsNullOrEmpty(wanted) || value == wanted;
                List<string[]> found;
                lock (Lots)
                    found = Lots.Where(l => Match(l[0], q["aic"]) && Match(l[1], q["princVacc"]) && Match(l[2], q["organization"])).ToList();
                var xml = new XElement("lotti", found.Select(l => new XElement("lotto", new XAttribute("aic", l[0]), new XAttribute("principioVaccinale", l[1]),
                    new XAttribute("organization", l[2]), new XAttribute("codice", l[3]), new XAttribute("scadenza", l[4]))));
                byte[] body = Encoding.UTF8.GetBytes(xml.ToString());
                ctx.Response.ContentType = "application/xml";
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        }

        public void Dispose() => listener.Close();

        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8131/";
            using (var stub = new VaccineLotStub(prefix, args.Length > 1 ? args[1] : "<username>", args.Length > 2 ? args[2] : "<password>"))
            {
                if (args.Length > 3)
                    stub.Lots.AddRange(File.ReadAllLines(args[3]).Where(l => l.Trim().Length > 0).Select(l => l.Split(';')));
                Console.WriteLine("Vaccine-lot service stand-in listening on " + prefix);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
