// Stand-in for the tele-visit ("health meeting") API that QUAVETIA.HealthMeeting calls
// (setting QUAVETIA_API_URL\URL). Loopback HTTP:
//  POST <base>api/auth/connection-token, Bearer HS256 JWT signed with the shared secret,
//       body {cf_medico, cf_paziente} -> 200 {url} of a meeting room for that doctor and patient;
//       401 {error} for a missing/badly signed/expired token, 400 {error} without both tax codes.
// Nothing leaves the machine.
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace ClinicalTracingApi
{
    public class ClinicalTracingApiStub : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string secret;

        public ClinicalTracingApiStub(string baseUrl, string secret)
        {
            BaseUrl = baseUrl.EndsWith("/") ? baseUrl : baseUrl + "/";
            this.secret = secret;
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public string BaseUrl { get; }

        /// <summary>The body of the last request, as received.</summary>
        public string LastRequest { get; private set; }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                try { Handle(ctx); }
                catch (Exception ex) { Reply(ctx, 400, new JObject { ["error"] = ex.Message }); }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            LastRequest = body;
            if (ctx.Request.HttpMethod != "POST" || ctx.Request.Url.AbsolutePath.Trim('/') != "api/auth/connection-token")
            {
                Reply(ctx, 404, new JObject { ["error"] = "not found" });
                return;
            }
            string auth = ctx.Request.Headers["Authorization"] ?? "";
            if (!auth.StartsWith("Bearer ") || !ValidToken(auth.Substring(7)))
            {
                Reply(ctx, 401, new JObject { ["error"] = "invalid token" });
                return;
            }
            JObject rq = JObject.Parse(body);
            string medico = (string)rq["cf_medico"], paziente = (string)rq["cf_paziente"];
            if (string.IsNullOrEmpty(medico) || string.IsNullOrEmpty(paziente))
            {
                Reply(ctx, 400, new JObject { ["error"] = "cf_medico and cf_paziente are required" });
                return;
            }
            Reply(ctx, 200, new JObject { ["url"] = BaseUrl + "meeting/" + Uri.EscapeDataString(medico) + "/" + Uri.EscapeDataString(paziente) });
        }

        private bool ValidToken(string jwt)
        {
            string[] parts = jwt.Split('.');
            if (parts.Length != 3) return false;
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(secret)))
            {
                string sig = Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(parts[0] + "." + parts[1]))).TrimEnd('=').Replace('+', '-').Replace('/', '_');
                if (sig != parts[2]) return false;
            }
            string payload = parts[1].Replace('-', '+').Replace('_', '/');
            payload += new string('=', (4 - payload.Length % 4) % 4);
            JObject claims = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(payload)));
            long exp = (long?)claims["exp"] ?? 0;
            return exp > (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
        }

        private static void Reply(HttpListenerContext ctx, int code, JObject json)
        {
            byte[] data = Encoding.UTF8.GetBytes(json.ToString());
            ctx.Response.StatusCode = code;
            ctx.Response.ContentType = "application/json";
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.Close();
        }

        public void Dispose()
        {
            listener.Close();
        }

        public static void Main(string[] args)
        {
            using (var stub = new ClinicalTracingApiStub(args.Length > 0 ? args[0] : "http://127.0.0.1:18121/", args.Length > 1 ? args[1] : "YOUR_JWT_SECRET"))
            {
                Console.WriteLine("Health meeting API stand-in on " + stub.BaseUrl + "api/auth/connection-token");
                Console.ReadLine();
            }
        }
    }
}
