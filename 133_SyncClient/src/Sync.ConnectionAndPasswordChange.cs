/*
 * Part of the Sync class. The static constructor fills shared static values: the base URL, a fixed
 * placeholder sync time, the HTTP requester, the user agent and the loggers. Helpers build the
 * JSON connection-parameter object, sync endpoint URLs and an optional WebProxy. Each
 * password-change member creates a new ChangePwd and forwards its arguments to it. The proxy
 * overload of ChangeRRSNetPassword stores a non-null proxy in mproxy so later calls reuse it,
 * while the four-argument overload passes null.
 */
using System;
using System.Net;
using System.Windows.Forms;

using MilleBridge;
using Beans;
using Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using log4net;
using System.Net.Mime;
using Newtonsoft.Json.Serialization;
using System.Security.Cryptography;
using Eu.Teltaza.MilleCommons.Utility;
using System.Security.Cryptography.X509Certificates;


namespace SyncClient
{
    /// <summary>
    /// Libreria per la sincronizzazione RRSNet
    /// </summary>
    public partial class Sync : AbstractSync, ISync, IChangePwd, IDisposable
    {
        static Sync()
        {
            BaseUrl = StringLookup.StringLookup.nIItNtxX7q(-1139549908 ^ -1139542740);
            TimeLastSyncInvalid = new DateTime(1900, 1, 1, 0, 0, 0);
            HttpRequester = new BReq();
            UserAgent = StringLookup.StringLookup.nIItNtxX7q(unchecked(177827605 - -862236628) ^ 1040062671);
            SyncLog = log4net.LogManager.GetLogger(StringLookup.StringLookup.nIItNtxX7q(unchecked(1984860969 + 369049635) ^ -1941045378));
            ChangePwdLog = log4net.LogManager.GetLogger(StringLookup.StringLookup.nIItNtxX7q(1538081040 ^ 1538092380));
            DebugLog = log4net.LogManager.GetLogger(StringLookup.StringLookup.nIItNtxX7q(-328155072 ^ -328143828));
            // log4net returns the logger with this exact name, so it must match a logger defined
            // in the log4net configuration.
            ErrorLog = log4net.LogManager.GetLogger("fileappenderError");
        }

        /// <summary>
        /// Every key is always written, even when unset: for example
        /// GetJsonConnectionParameters(true, "u", "cf") also carries hostName "", dbName "",
        /// userPassword "" and portNumber 0.
        /// </summary>
        protected JObject GetJsonConnectionParameters(bool findOnMillenet, string userName, string CodiceFiscale,
            string hostName = "", string dbName = "", string UserPassword = "", int PortNumber = 0)
        {
            JObject JsParams = new JObject();
            JsParams.Add("findOnMillenetSetting", findOnMillenet);
            JsParams.Add("userName", userName);
            JsParams.Add("codiceFiscale", CodiceFiscale);
            JsParams.Add("hostName", hostName);
            JsParams.Add("dbName", dbName);
            JsParams.Add("userPassword", UserPassword);
            JsParams.Add("portNumber", PortNumber);
            return JsParams;
        }

        private string BuildUrl(string requestUriPath)
        {
            // BASE_URL is joined as is, so it needs a trailing slash; a path "x" yields BASE_URL +
            // "api/sync/x?", and the trailing "?" lets callers append query parameters directly.
            return this.BASE_URL + "api/sync/" + requestUriPath + "?";
        }

        /// <summary>
        /// Returns null when UseProxy is false. The true flag makes the proxy bypass local
        /// addresses. Explicit credentials are set only when both user name and password are
        /// non-empty; otherwise default credentials are used.
        /// </summary>
        private WebProxy CreateProxy(bool UseProxy, string proxyAddress, string proxyUserName, string proxyPassword)
        {
            WebProxy proxyObject = null;

            if (UseProxy)
            {
                string address = proxyAddress;
                string pwd = proxyPassword;
                string usr = proxyUserName;

                proxyObject = new WebProxy(address, true);

                if (!String.IsNullOrEmpty(usr) && !String.IsNullOrEmpty(pwd))
                {
                    proxyObject.Credentials = (ICredentials)new NetworkCredential(usr, pwd);
                }
                else
                {
                    proxyObject.UseDefaultCredentials = true;
                }
            }
            return proxyObject;
        }

        #region Cambio Password

        public string AlignsUser(string feHost, string fePort, string feServerName, int feType, string username, string password)
        {
            ChangePwd ch = new ChangePwd();
            return ch.AlignsUser(feHost, fePort, feServerName, feType, username, password);
        }

        public string ChangeRRSNetPasswordFromHelpDesk(string rrsUserName, string ssrPassword, bool IsTemporary)
        {
            ChangePwd ch = new ChangePwd();
            return ch.ChangeRRSNetPasswordFromHelpDesk(rrsUserName, ssrPassword, IsTemporary);
        }

        public string ChangeRRSNetPassword(string userId, string newPassword, bool IsTemporary, int pwdSpan)
        {
            ChangePwd ch = new ChangePwd();
            return ch.ChangeRRSNetPassword(userId, newPassword, IsTemporary, pwdSpan, null);
        }

        /// <summary>
        /// A null proxy leaves mproxy unchanged, so the proxy stored by an earlier call, or none,
        /// is passed to ChangePwd.
        /// </summary>
        public string ChangeRRSNetPassword(string userId, string newPassword, bool IsTemporary, int pwdSpan, WebProxy proxy = null)
        {
            if (proxy != null)
            {
                mproxy = proxy;
            }
            ChangePwd ch = new ChangePwd();
            return ch.ChangeRRSNetPassword(userId, newPassword, IsTemporary, pwdSpan, mproxy);
        }
        #endregion
    }
}
