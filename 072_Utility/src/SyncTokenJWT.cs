using System.Net;
using Newtonsoft.Json.Linq;

namespace Utility
{
    /// <summary>JWTs of the cloud sync service (133 SyncUtils).</summary>
    public static class SyncTokenJWT
    {
        /// <summary>
        /// Trades the user's single-sign-on token for a sync JWT: posts {codiceFiscale, systemName,
        /// ssoToken} to the SSO address and returns the "access_token" of the answer.
        /// </summary>
        public static string GetTokenJWTBySSOToken(string codiceFiscale, string systemName, string ssoToken, string url, int timeout, WebProxy proxy)
        {
            var body = new JObject { ["codiceFiscale"] = codiceFiscale, ["systemName"] = systemName, ["ssoToken"] = ssoToken };
            string answer = new BReq().HttpPost(url.TrimEnd('/') + "/jwt", body.ToString(), string.Empty, string.Empty, null, timeout, proxy);
            return (string)JObject.Parse(answer)["access_token"];
        }
    }
}
