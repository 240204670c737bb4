// The SISS sign-in of the stand-in (189 SISS.Helper's calls): helper/session opens a session for a client_id and
// gives the page the operator signs in on (helper/login, a plain page: the stand-in takes the operator as signed in
// as soon as the session is made); helper/result answers the session's state to whoever holds its password
// (header APIHELPER-REGIONENORNEZA-IT) with a one-use authorization code; oauth2/token swaps that code, or a refresh
// token, for a token pair of the same client (Basic authentication); oauth2/revoke forgets a token.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace SissServer
{
    public partial class SissStub
    {
        private readonly Dictionary<string, string[]> sessioni = new Dictionary<string, string[]>();
        private readonly Dictionary<string, string> codici = new Dictionary<string, string>();
        private readonly Dictionary<string, string> rinnovi = new Dictionary<string, string>();

        private void Login(HttpListenerContext ctx, string path, NameValueCollection par)
        {
            switch (path)
            {
                case "helper/session":
                    if (string.IsNullOrEmpty(par["client_id"]))
                    {
                        Reply(ctx, 400, new JObject { ["error"] = "client_id mancante" }.ToString());
                        return;
                    }
                    string sessione = Guid.NewGuid().ToString("N"), password = Guid.NewGuid().ToString("N"), codice = Guid.NewGuid().ToString("N");
                    sessioni[sessione] = new[] { password, codice };
                    codici[codice] = par["client_id"];
                    Reply(ctx, 200, new JObject { ["session"] = sessione, ["password"] = password, ["url"] = BaseUrl + "helper/login?session=" + sessione }.ToString());
                    return;
                case "helper/login":
                    Reply(ctx, 200, "<html><body>SISS: accesso eseguito, si pu&#242; chiudere la pagina.</body></html>");
                    return;
                case "helper/result":
                    string[] s;
                    if (!sessioni.TryGetValue(par["session"] ?? string.Empty, out s) || s[0] != ctx.Request.Headers["APIHELPER-REGIONENORNEZA-IT"])
                        Reply(ctx, 200, new JObject { ["status"] = "error", ["error"] = "sessione sconosciuta" }.ToString());
                    else
                        Reply(ctx, 200, new JObject { ["status"] = "completed", ["code"] = s[1], ["redirect_uri"] = BaseUrl + "helper/login" }.ToString());
                    return;
                case "oauth2/token":
                    string auth = ctx.Request.Headers["Authorization"] ?? string.Empty;
                    string client = auth.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))).Split(':')[0] : null;
                    Dictionary<string, string> concessi = par["grant_type"] == "refresh_token" ? rinnovi : codici;
                    string chiave = par["grant_type"] == "refresh_token" ? par["refresh_token"] : par["code"];
                    if (client == null || chiave == null || !concessi.TryGetValue(chiave, out string titolare) || titolare != client)
                    {
                        Reply(ctx, 400, new JObject { ["error"] = "invalid_grant" }.ToString());
                        return;
                    }
                    concessi.Remove(chiave);
                    string rinnovo = Guid.NewGuid().ToString("N");
                    rinnovi[rinnovo] = client;
                    Reply(ctx, 200, new JObject { ["access_token"] = Guid.NewGuid().ToString("N"), ["refresh_token"] = rinnovo, ["expires_in"] = 3600, ["token_type"] = "Bearer", ["scope"] = par["scope"] ?? string.Empty }.ToString());
                    return;
                case "oauth2/revoke":
                    rinnovi.Remove(par["token"] ?? string.Empty);
                    Reply(ctx, 200, "{}");
                    return;
                default:
                    Reply(ctx, 404, path);
                    return;
            }
        }
    }
}
