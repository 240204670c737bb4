// Stand-in for the regional identity server that WelvaVio.GetToken asks for an access token
// (OAuth 2 client-credentials grant; setting PRESCRIZIONE_GALVEVIA_STREAS_REST_URL_AUTENTICAZIONE).
// Loopback HTTP: POST <base>connect/token, form client_id, client_secret, grant_type
//   -> 200 {access_token, token_type, expires_in} when grant_type is client_credentials and the
//      secret is the one this stand-in was started with; 400/401 {error} otherwise.
// Tokens are unsigned JWTs (alg "none") naming the client as sub and scope, valid for one hour.
// It also serves the region's diabetic-supplies plan send, which takes only its tokens
// (OAuthTokenServerStub.PresidiDiabetici.cs).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json.Linq;

namespace OAuthTokenServer
{
    public partial class OAuthTokenServerStub : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string secret;

        public OAuthTokenServerStub(string baseUrl, string secret)
        {
            BaseUrl = baseUrl.EndsWith("/") ? baseUrl : baseUrl + "/";
            this.secret = secret;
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
                catch (Exception ex) { Reply(ctx, 400, new JObject { ["error"] = ex.Message }); }
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            if (ctx.Request.HttpMethod == "POST" && ctx.Request.Url.AbsolutePath.EndsWith(PianoPath))
            {
                InsertPiano(ctx);
                return;
            }
            if (ctx.Request.HttpMethod != "POST" || ctx.Request.Url.AbsolutePath.Trim('/') != "connect/token")
            {
                Reply(ctx, 404, new JObject { ["error"] = "not found" });
                return;
            }
            var form = HttpUtility.ParseQueryString(new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd());
            if (form["grant_type"] != "client_credentials")
            {
                Reply(ctx, 400, new JObject { ["error"] = "unsupported_grant_type" });
                return;
            }
            string client = form["client_id"];
            if (string.IsNullOrEmpty(client) || form["client_secret"] != secret)
            {
                Reply(ctx, 401, new JObject { ["error"] = "invalid_client" });
                return;
            }
            long exp = (long)(DateTime.UtcNow.AddHours(1) - new DateTime(1970, 1, 1)).TotalSeconds;
            string Part(JObject o) => Convert.ToBase64String(Encoding.UTF8.GetBytes(o.ToString(Newtonsoft.Json.Formatting.None))).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            string token = Part(new JObject { ["alg"] = "none", ["typ"] = "JWT" }) + "." + Part(new JObject { ["sub"] = client, ["scope"] = client, ["exp"] = exp }) + ".";
            lock (tokens) tokens.Add(token);
            Reply(ctx, 200, new JObject { ["access_token"] = token, ["token_type"] = "Bearer", ["expires_in"] = 3600 });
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
            using (var stub = new OAuthTokenServerStub(args.Length > 0 ? args[0] : "http://127.0.0.1:18122/", args.Length > 1 ? args[1] : "<CLIENT_SECRET>"))
            {
                Console.WriteLine("Identity server stand-in on " + stub.BaseUrl + "connect/token");
                Console.ReadLine();
            }
        }
    }
}
