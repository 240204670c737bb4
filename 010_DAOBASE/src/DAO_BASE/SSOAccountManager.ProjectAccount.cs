using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace DAO_BASE
{
    public partial class SSOAccountManager
    {
        // Tokens kept with CachingMode.InMemory, per user and project, for the life of the process.
        private static readonly Dictionary<string, string> inMemoryTokens = new Dictionary<string, string>();
        private readonly string projectId;

        /// <summary>Account of a user for one project (the project's own second-factor token).</summary>
        public SSOAccountManager(string userId, string projectId) : this(userId)
        {
            this.projectId = projectId;
        }

        private string MemoryKey => userId + "|" + projectId;

        /// <summary>
        /// A kept access token (InMemory), else a new one from the refresh token
        /// (POST token {refresh_token}); refreshToken is replaced by the one the service returns.
        /// </summary>
        public string GetAccessTokenSilent(CachingMode cachingMode, ref string refreshToken)
        {
            lock (inMemoryTokens)
            {
                if (cachingMode == CachingMode.InMemory && inMemoryTokens.TryGetValue(MemoryKey, out string kept) && Utility.GenericUtils.IsValidJwt(kept))
                {
                    return kept;
                }
            }
            JObject reply = Call("POST", "token", new JObject { ["refresh_token"] = refreshToken }, null);
            return Keep(reply, cachingMode, ref refreshToken);
        }

        /// <summary>
        /// Asks the user for the account's user name and password (in front of owner) and gets the
        /// token with them; an empty entry gives null.
        /// </summary>
        public string GetAccessTokenInteractiveByAccount(IntPtr owner, CachingMode cachingMode, ref string refreshToken)
        {
            string username = Elvetia.Security.TopMostMessageBox.ShowInputBox("Utente dell'account " + projectId, projectId, MessageBoxButtons.OKCancel, userId, string.Empty, 0, true, null, false);
            if (string.IsNullOrWhiteSpace(username)) return null;
            string password = Elvetia.Security.TopMostMessageBox.ShowInputBox("Password dell'account " + projectId, projectId, MessageBoxButtons.OKCancel, string.Empty, string.Empty, 0, true, null, true);
            if (string.IsNullOrEmpty(password)) return null;
            JObject reply = Call("POST", "token", new JObject { ["username"] = username, ["password"] = password }, null);
            return Keep(reply, cachingMode, ref refreshToken);
        }

        private string Keep(JObject reply, CachingMode cachingMode, ref string refreshToken)
        {
            string accessToken = (string)reply?["access_token"];
            refreshToken = (string)reply?["refresh_token"] ?? refreshToken;
            if (cachingMode == CachingMode.InMemory && !string.IsNullOrEmpty(accessToken))
            {
                lock (inMemoryTokens) inMemoryTokens[MemoryKey] = accessToken;
            }
            return accessToken;
        }
    }
}
