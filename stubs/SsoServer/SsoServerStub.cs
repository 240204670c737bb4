// Stand-in for the single-sign-on account service that DAO_BASE.SSOAccountManager calls (DradeVia
// sign-in, sign-up and password reset). Loopback HTTP under <base>/sso, accounts kept in memory:
//  POST token {username,password}      -> {access_token, refresh_token} for a matching account, else 401
//  POST token {refresh_token}          -> new tokens for the account a kept refresh token was given to, else 401
//  POST verify-mail {email}            -> keeps a new 6-digit control code for the address (LastCode)
//  POST check-code {email,code}        -> 200 when it is the kept code, else 400
//  POST password {email,password,code} -> sets the password when the code is the kept one, else 400
//  GET  accounts?cf=                   -> the account of that fiscal code, else 404
//  POST accounts {account}             -> registers it, 409 when the fiscal code is taken
// Tokens are unsigned JWTs (alg "none") naming the user, valid for one hour. Nothing leaves the machine.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace SsoServer
{
    public class SsoServerStub : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly ConcurrentDictionary<string, JObject> accounts = new ConcurrentDictionary<string, JObject>();
        private readonly ConcurrentDictionary<string, string> codes = new ConcurrentDictionary<string, string>();
        private readonly ConcurrentDictionary<string, string> refreshTokens = new ConcurrentDictionary<string, string>(); // refresh token -> user name
        private readonly Random random = new Random();

        /// <param name="baseUrl">e.g. http://127.0.0.1:18103/ (the service is under &lt;baseUrl&gt;sso/).</param>
        public SsoServerStub(string baseUrl)
        {
            BaseUrl = baseUrl.EndsWith("/") ? baseUrl : baseUrl + "/";
            listener.Prefixes.Add(BaseUrl);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public string BaseUrl { get; }

        /// <summary>The last control code "mailed", as the user would read it.</summary>
        public string LastCode { get; private set; }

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
            string path = ctx.Request.Url.AbsolutePath.Trim('/');
            string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            JObject rq = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
            string method = ctx.Request.HttpMethod;

            if (method == "GET" && path == "sso/accounts")
            {
                string cf = ctx.Request.QueryString["cf"] ?? string.Empty;
                if (accounts.TryGetValue(cf.ToUpperInvariant(), out JObject found))
                {
                    JObject copy = (JObject)found.DeepClone();
                    copy.Remove("Password");
                    Reply(ctx, 200, copy);
                }
                else
                {
                    Reply(ctx, 404, new JObject { ["error"] = "account non trovato" });
                }
                return;
            }
            if (method != "POST")
            {
                Reply(ctx, 404, new JObject { ["error"] = path });
                return;
            }
            switch (path)
            {
                case "sso/accounts":
                    string fiscalCode = ((string)rq["FiscalCode"] ?? string.Empty).ToUpperInvariant();
                    if (fiscalCode.Length == 0 || !accounts.TryAdd(fiscalCode, rq))
                    {
                        Reply(ctx, 409, new JObject { ["error"] = "account già registrato per " + fiscalCode });
                        return;
                    }
                    Reply(ctx, 201, new JObject());
                    return;
                case "sso/token":
                    bool byRefresh = !string.IsNullOrEmpty((string)rq["refresh_token"]);
                    JObject account = byRefresh ? (refreshTokens.TryRemove((string)rq["refresh_token"], out string holder) ? ByEmail(holder) : null) : ByEmail((string)rq["username"]);
                    if (account == null || (!byRefresh && (string)account["Password"] != (string)rq["password"]))
                    {
                        Reply(ctx, 401, new JObject { ["error"] = "credenziali non valide" });
                        return;
                    }
                    string refresh = Guid.NewGuid().ToString("N");
                    refreshTokens[refresh] = (string)account["Username"];
                    Reply(ctx, 200, new JObject { ["access_token"] = Token((string)account["Username"]), ["refresh_token"] = refresh });
                    return;
                case "sso/verify-mail":
                    string email = (string)rq["email"];
                    if (ByEmail(email) == null)
                    {
                        Reply(ctx, 404, new JObject { ["error"] = "indirizzo non registrato" });
                        return;
                    }
                    lock (random) { LastCode = random.Next(0, 1000000).ToString("D6"); }
                    codes[email.ToLowerInvariant()] = LastCode;
                    Reply(ctx, 200, new JObject());
                    return;
                case "sso/check-code":
                case "sso/password":
                    string address = ((string)rq["email"] ?? string.Empty).ToLowerInvariant();
                    if (!codes.TryGetValue(address, out string code) || code != (string)rq["code"])
                    {
                        Reply(ctx, 400, new JObject { ["error"] = "codice di controllo non valido" });
                        return;
                    }
                    if (path == "sso/password")
                    {
                        ByEmail(address)["Password"] = (string)rq["password"];
                        codes.TryRemove(address, out _);
                    }
                    Reply(ctx, 200, new JObject());
                    return;
                default:
                    Reply(ctx, 404, new JObject { ["error"] = path });
                    return;
            }
        }

        private JObject ByEmail(string email)
        {
            return accounts.Values.FirstOrDefault(a => string.Equals((string)a["Username"], email, StringComparison.OrdinalIgnoreCase));
        }

        private static string Token(string user)
        {
            string Part(JObject o) => Convert.ToBase64String(Encoding.UTF8.GetBytes(o.ToString(Newtonsoft.Json.Formatting.None))).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            long exp = (long)(DateTime.UtcNow.AddHours(1) - new DateTime(1970, 1, 1)).TotalSeconds;
            return Part(new JObject { ["alg"] = "none", ["typ"] = "JWT" }) + "." + Part(new JObject { ["sub"] = user, ["exp"] = exp }) + ".";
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
            using (var stub = new SsoServerStub(args.Length > 0 ? args[0] : "http://127.0.0.1:18103/"))
            {
                Console.WriteLine("SSO service stand-in on " + stub.BaseUrl + "sso/");
                Console.ReadLine();
            }
        }
    }
}
