using System;
using System.IO;
using System.Net;
using System.Text;
using DAO.Millewin;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DAO_BASE
{
    /// <summary>
    /// Client of the single-sign-on account service (DradeVia's sign-in, sign-up and password
    /// reset), written from its callers. The service lives under the cloud address
    /// (CLOUD_Endpoint / CLOUD_Port / CLOUD_UseHttps + ManagerProxy.SSO_URL_RESOURCE), or at the
    /// nation setting SSO_URL_REWRITE when that is set. JSON over HTTP:
    /// POST token {username,password} -> {access_token,refresh_token}; POST verify-mail {email};
    /// POST check-code {email,code}; POST password {email,password,code};
    /// GET accounts?cf= -> account (404 when none); POST accounts {account}.
    /// A refused call throws an Exception carrying the service's "error" text.
    /// </summary>
    public partial class SSOAccountManager : IDisposable
    {
        /// <summary>How the access token of the user is kept in ManagerProxy's token manager.</summary>
        public enum CachingMode
        {
            /// <summary>Always asks the service; nothing is kept.</summary>
            None = 0,
            /// <summary>Uses a kept token, but does not keep a new one.</summary>
            ReadOnly = 1,
            /// <summary>Uses a kept token and keeps each new one.</summary>
            ReadWrite = 2,
            /// <summary>Keeps the token in this process only, per user and project.</summary>
            InMemory = 3,
            /// <summary>The tray client's (086) name for InMemory.</summary>
            CurrentDataOnly = InMemory,
            /// <summary>The tray client's (086) name for ReadWrite.</summary>
            All = ReadWrite
        }

        private const string TokenName = "SSO_ACCESS_TOKEN";
        private readonly string userId;

        public SSOAccountManager(string userId)
        {
            this.userId = userId;
        }

        public static string ServiceUrl
        {
            get
            {
                string rewrite = ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, ManagerProxy.SSO_URL_REWRITE_RESOURCE) as string;
                if (!string.IsNullOrEmpty(rewrite))
                {
                    return rewrite.TrimEnd('/');
                }
                CloudUtility.ReadCloudProperties(out string endpoint, out string port, out bool useHttps);
                return CloudUtility.GetCloudUrl(useHttps, endpoint, port) + ManagerProxy.SSO_URL_RESOURCE;
            }
        }

        public string GetAccessTokenByUserAndPwd(string username, string password, CachingMode cachingMode, out string refreshToken)
        {
            refreshToken = null;
            if (cachingMode != CachingMode.None)
            {
                string kept = ManagerProxy.getInstance().TokenManager.GetToken<string>(TokenName, userId);
                if (!string.IsNullOrEmpty(kept))
                {
                    return kept;
                }
            }
            JObject reply = Call("POST", "token", new JObject { ["username"] = username, ["password"] = password }, null);
            string accessToken = (string)reply["access_token"];
            refreshToken = (string)reply["refresh_token"];
            if (cachingMode == CachingMode.ReadWrite)
            {
                ManagerProxy.getInstance().TokenManager.PutToken(accessToken, TokenName, userId, DateTime.Now.AddHours(1));
            }
            return accessToken;
        }

        public void SendVerifyMail(string email, WebProxy proxy)
        {
            Call("POST", "verify-mail", new JObject { ["email"] = email }, proxy);
        }

        public void CheckControlCode(string email, string code, WebProxy proxy)
        {
            Call("POST", "check-code", new JObject { ["email"] = email, ["code"] = code }, proxy);
        }

        public void ChangePwd(string email, string newPassword, string code, WebProxy proxy)
        {
            Call("POST", "password", new JObject { ["email"] = email, ["password"] = newPassword, ["code"] = code }, proxy);
        }

        /// <summary>The account registered for the fiscal code, or null when there is none.</summary>
        public UserAccount GetUserAccount(string fiscalCode, WebProxy proxy)
        {
            JObject reply = Call("GET", "accounts?cf=" + Uri.EscapeDataString(fiscalCode ?? string.Empty), null, proxy);
            return reply == null ? null : new UserAccount((string)reply["FirstName"], (string)reply["FiscalCode"], (string)reply["LastName"], null, (string)reply["Username"]);
        }

        public bool ExistAccountForCF(string fiscalCode, WebProxy proxy)
        {
            return GetUserAccount(fiscalCode, proxy) != null;
        }

        public void CreateUserAccount(string firstName, string fiscalCode, string lastName, string password, string email, WebProxy proxy)
        {
            Call("POST", "accounts", JObject.FromObject(new UserAccount(firstName, fiscalCode, lastName, password, email)), proxy);
        }

        /// <summary>Sends the call; a 404 gives null, any other refusal throws with the service's error text.</summary>
        private static JObject Call(string method, string path, JObject body, WebProxy proxy)
        {
            var request = (HttpWebRequest)WebRequest.Create(ServiceUrl + "/" + path);
            request.Method = method;
            request.Proxy = proxy;
            request.KeepAlive = false;
            if (body != null)
            {
                byte[] data = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
                request.ContentType = "application/json";
                request.ContentLength = data.Length;
                using (Stream s = request.GetRequestStream())
                {
                    s.Write(data, 0, data.Length);
                }
            }
            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    string responseText = reader.ReadToEnd();
                    return string.IsNullOrWhiteSpace(responseText) ? new JObject() : JObject.Parse(responseText);
                }
            }
            catch (WebException ex) when (ex.Response is HttpWebResponse refused)
            {
                if (refused.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }
                string responseText = new StreamReader(refused.GetResponseStream(), Encoding.UTF8).ReadToEnd();
                string error = responseText;
                try { error = (string)JObject.Parse(responseText)["error"] ?? responseText; } catch (JsonException) { }
                throw new Exception(error, ex);
            }
        }

        public void Dispose()
        {
        }
    }
}
