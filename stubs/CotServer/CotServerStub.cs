// Stand-in for the COT (territorial operations centre) REST services that TorriTro (058) calls.
// Loopback HTTP on the address it is given; it answers from its input:
// - POST <prefix>MILLEWIN with Basic authentication of the account it was started with and a FHIR
//   transaction Bundle holding a Patient (identifier CODICE_FISCALE) and a ServiceRequest: the
//   pathway is kept (Careplans, by care-plan id) and a transaction-response Bundle comes back whose
//   first entry is the CarePlan with identifier "CP-<n>"; a wrong account gets 401, a bundle
//   without the patient's fiscal code or without the ServiceRequest gets 400 with the reason;
// - POST <prefix>external/loginContextUrl/ with a login context (user/password in the body, the
//   doctor's userFiscalCode, service, patient, careplanId): 200 with {"url": "<prefix>context/..."}
//   naming that context; a wrong account gets 401, a missing userFiscalCode 400;
// - GET <prefix>context/...: the page of that context (service, doctor, patient, care plan).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace CotServer
{
    public class CotServerStub : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string prefix, user, password;
        private readonly object sync = new object();

        /// <summary>Pathways activated: care-plan id to the bundle received.</summary>
        public Dictionary<string, JObject> Careplans { get; } = new Dictionary<string, JObject>();

        /// <summary>Login contexts asked for, in order.</summary>
        public List<JObject> Contexts { get; } = new List<JObject>();

        /// <param name="prefix">e.g. http://127.0.0.1:8097/</param>
        public CotServerStub(string prefix, string user, string password)
        {
            this.prefix = prefix;
            this.user = user;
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
                catch (Exception ex) { Reply(ctx, 500, "text/plain", ex.Message); }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath.Trim('/');
            string body;
            using (var reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                body = reader.ReadToEnd();

            if (ctx.Request.HttpMethod == "POST" && path.Equals("MILLEWIN", StringComparison.OrdinalIgnoreCase))
                Activate(ctx, body);
            else if (ctx.Request.HttpMethod == "POST" && path == "external/loginContextUrl")
                LoginContext(ctx, body);
            else if (ctx.Request.HttpMethod == "GET" && path.StartsWith("context/"))
                Reply(ctx, 200, "text/html", "<html><body>" + WebUtility.HtmlEncode(Uri.UnescapeDataString(path.Substring(8))) + "</body></html>");
            else
                Reply(ctx, 404, "text/plain", "not found: " + path);
        }

        private void Activate(HttpListenerContext ctx, string body)
        {
            string expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            if (ctx.Request.Headers["Authorization"] != expected)
            {
                Reply(ctx, 401, "text/plain", "Autenticazione fallita");
                return;
            }
            JObject bundle = JObject.Parse(body);
            var resources = (bundle["entry"] as JArray ?? new JArray()).Select(e => e["resource"]).Where(r => r != null).ToList();
            var patient = resources.FirstOrDefault(r => (string)r["resourceType"] == "Patient");
            string cf = patient?["identifier"]?.FirstOrDefault(i => (string)i["system"] == "CODICE_FISCALE")?["value"]?.ToString();
            if (string.IsNullOrEmpty(cf))
            {
                Reply(ctx, 400, "text/plain", "Patient senza CODICE_FISCALE");
                return;
            }
            if (!resources.Any(r => (string)r["resourceType"] == "ServiceRequest"))
            {
                Reply(ctx, 400, "text/plain", "ServiceRequest mancante");
                return;
            }
            string id;
            lock (sync)
            {
                id = "CP-" + (Careplans.Count + 1);
                Careplans[id] = bundle;
            }
            var response = new JObject
            {
                ["resourceType"] = "Bundle",
                ["type"] = "transaction-response",
                ["entry"] = new JArray(new JObject
                {
                    ["resource"] = new JObject
                    {
                        ["resourceType"] = "CarePlan",
                        ["identifier"] = new JArray(new JObject { ["system"] = "id_careplan", ["value"] = id }),
                        ["subject"] = new JObject { ["identifier"] = new JObject { ["system"] = "CODICE_FISCALE", ["value"] = cf } },
                    },
                    ["response"] = new JObject { ["status"] = "201 Created" },
                }),
            };
            Reply(ctx, 200, "application/fhir+json", response.ToString());
        }

        private void LoginContext(HttpListenerContext ctx, string body)
        {
            JObject request = JObject.Parse(body);
            if ((string)request["user"] != user || (string)request["password"] != password)
            {
                Reply(ctx, 401, "text/plain", "Autenticazione fallita");
                return;
            }
            string cf = (string)request["userFiscalCode"];
            if (string.IsNullOrEmpty(cf))
            {
                Reply(ctx, 400, "text/plain", "userFiscalCode mancante");
                return;
            }
            lock (sync) Contexts.Add(request);
            string context = string.Join("/", new[] { (string)request["service"], cf, (string)request["patient"], (string)request["careplanId"] }
                .Where(s => !string.IsNullOrEmpty(s)).Select(Uri.EscapeDataString));
            Reply(ctx, 200, "application/json", new JObject { ["url"] = prefix + "context/" + context }.ToString());
        }

        private static void Reply(HttpListenerContext ctx, int status, string contentType, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType + "; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }

        /// <summary>CotServer [prefix] [user] [password]: serves until Enter.</summary>
        public static void Main(string[] args)
        {
            string p = args.Length > 0 ? args[0] : "http://127.0.0.1:8097/";
            using (new CotServerStub(p, args.Length > 1 ? args[1] : "cot", args.Length > 2 ? args[2] : "cot"))
            {
                Console.WriteLine("COT stand-in on " + p);
                if (Console.IsInputRedirected) Thread.Sleep(Timeout.Infinite);
                Console.ReadLine();
            }
        }
    }
}
