/*
 * Fetches JWTs from a token server over HTTPS with a 5-second timeout. Each endpoint URL comes
 * from regional configuration, with a fixed default when the setting is empty. Get caches a token
 * that CallJwtService fetches with the constructor's credentials. GetTokenByCredentials and
 * CallJwtEnrichTokenWithProfile return the token field of a JSON reply without caching it. Each
 * network method sets process-wide TLS options, traces request and response through
 * HttpTraceLogger, and logs then rethrows any failure.
 */
using System;
using System.CodeDom;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Utility;

namespace PCS.Security
{
    public class TokenJwt
    {
        /// <summary>
        /// Cache used by Get; a null or empty value means a fetch is due.
        /// </summary>
        private string token;
        private readonly string username;
        private readonly string password;

        private string Token
        {
            get => token;
            set => token = value;
        }

        public string Username => username;

        public string Password => password;

        public TokenJwt(string username, string password)
        {
            this.username = username;
            this.password = password;
        }

        /// <summary>
        /// Returns the cached token, fetching one when it is empty. A cached value that fails
        /// IsValidJwt is cleared and Get recurses once, which lands in the empty branch and fetches
        /// again. A freshly fetched value is returned without validation, so an invalid reply is
        /// only replaced on the next call.
        /// </summary>
        public string Get()
        {
            if (string.IsNullOrEmpty(Token))
                Token = CallJwtService(Username, Password);
            else if (!GenericUtils.IsValidJwt(Token))
            {
                Token = string.Empty;
                return Get();
            }
            return Token;
        }

        /// <summary>
        /// Requests a token carrying custom claims built from taskId and value, authenticating with
        /// the given bearer token. The reply's token overwrites the parameter and is returned, or
        /// null when the reply has no token field.
        /// </summary>
        public string CallJwtEnrichTokenWithProfile(
          string token,
          string taskId,
          string value)
        {
            // These settings apply to the whole process and affect every other HttpWebRequest; the
            // callback accepts a server certificate only when there are no policy errors.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            try
            {
                // The configured URL must end with a query separator, since payload= is appended
                // directly to it below.
                string serverUrl = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("com.dedalus.PCS", "generateJwt.url", "");
                if (string.IsNullOrEmpty(serverUrl))
                    serverUrl = "https://203.0.113.10:8223/pcstokenjwtserverinterface/api/tokenjwt/admin?";
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendLine("{");
                stringBuilder.AppendLine("\"custom_claims\": {");
                stringBuilder.AppendLine("\"task_identifier\": \"" + taskId + "\",");
                stringBuilder.AppendLine("\"practitionerRole\": \"Specialist doctor in cardiology\",");
                stringBuilder.AppendLine("\"cf\": \"XXXXXX00X00X000X\",");
                stringBuilder.AppendLine("\"default_profile_id\": \"" + value + "\",");
                stringBuilder.AppendLine("\"cf_type\": \"FC\"");
                stringBuilder.AppendLine("}");
                stringBuilder.AppendLine("}");
                // The claims JSON is Base64-encoded and then percent-escaped, because Base64
                // output can contain +, / and =, which carry meaning in a query string.
                string base64String = Convert.ToBase64String(Encoding.UTF8.GetBytes(stringBuilder.ToString()));
                serverUrl = serverUrl + "payload=" + Uri.EscapeDataString(base64String);
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(serverUrl);
                request.Timeout = 5000;
                string authorizationHeader = "Bearer " + token;
                request.Headers.Add("Authorization", authorizationHeader);
                request.Method = "GET";
                HttpTraceLogger.LogOutgoingRequest("", request, "");
                using (HttpWebResponse wrsp = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream responseStream = wrsp.GetResponseStream())
                    {
                        // Only the token field of the JSON reply is kept; it overwrites the token
                        // parameter, which is then traced and returned.
                        using (StreamReader streamReader = new StreamReader(responseStream))
                            token = (string)Newtonsoft.Json.Linq.JObject.Parse(streamReader.ReadToEnd())["token"];
                    }
                    HttpTraceLogger.LogIncomingResponse(token, wrsp, "");
                }
                // After a successful call, opens the new token in an external viewer page through
                // the shell.
                Process.Start("https://jwtviewer.example?jwt=" + token);
            }
            catch (Exception ex)
            {
                // The message is logged and the original exception is rethrown with its stack
                // intact.
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, "", "", "ERROR", false);
                throw;
            }
            return token;
        }

        /// <summary>
        /// Uses the credentials given as arguments, not the instance's own. It returns the whole
        /// response body as read, without parsing, and Get stores this raw body as its cached
        /// token.
        /// </summary>
        public string CallJwtService(string username, string password)
        {
            string source = string.Empty;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            try
            {
                string serverUrl = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("PCS", ".json matching", "");
                if (string.IsNullOrEmpty(serverUrl))
                    serverUrl = "https://203.0.113.11:8223/pcstokenjwtserverinterface/api/tokenjwt";
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(serverUrl);
                request.Timeout = 5000;
                // Credentials are joined as username:password, UTF-8 encoded, then Base64-encoded;
                // for example a:b becomes YTpi, giving the header Basic YTpi.
                string authorizationHeader = "Basic " + Convert.ToBase64String(new UTF8Encoding().GetBytes(username + ":" + password), Base64FormattingOptions.None);
                request.Headers.Add("Authorization", authorizationHeader);
                request.Method = "GET";
                HttpTraceLogger.LogOutgoingRequest("", request, "");
                using (HttpWebResponse wrsp = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream responseStream = wrsp.GetResponseStream())
                    {
                        using (StreamReader streamReader = new StreamReader(responseStream))
                            source = streamReader.ReadToEnd();
                    }
                    HttpTraceLogger.LogIncomingResponse(source, wrsp, "");
                }
            }
            catch (Exception ex)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, "", "", "ERROR", false);
                throw;
            }
            return source;
        }

        /// <summary>
        /// Sends the instance's Username and Password to the custom-with-profile path and returns
        /// only the token field of the JSON reply, or null if that field is absent; the result is
        /// not stored in Token.
        /// </summary>
        public string GetTokenByCredentials()
        {
            string source = string.Empty;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
            try
            {
                string serverUrl = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("PCS", "TokenJwt.url", "");
                if (string.IsNullOrEmpty(serverUrl))
                    serverUrl = "https://tokens.example/pcstokenjwtserverinterface/api/tokenjwt";
                // The suffix begins with a slash, so the configured base URL is expected without a
                // trailing one.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(serverUrl + "/custom-with-profile");
                request.Timeout = 5000;
                string authorizationHeader = "Basic " + Convert.ToBase64String(new UTF8Encoding().GetBytes(Username + ":" + Password), Base64FormattingOptions.None);
                request.Headers.Add("Authorization", authorizationHeader);
                request.Method = "GET";
                HttpTraceLogger.LogOutgoingRequest("", request, "");
                using (HttpWebResponse wrsp = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream responseStream = wrsp.GetResponseStream())
                    {
                        using (StreamReader streamReader = new StreamReader(responseStream))
                            source = (string)Newtonsoft.Json.Linq.JObject.Parse(streamReader.ReadToEnd())["token"];
                    }
                    HttpTraceLogger.LogIncomingResponse(source, wrsp, "");
                }
            }
            catch (Exception ex)
            {
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogResponse(ex.Message, "", "", "ERROR", false);
                throw;
            }
            return source;
        }
    }
}
