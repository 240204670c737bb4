/*
 * Keeps one in-memory string cache for tokens stored by transfer id, for SSO source tokens and for
 * per-patient JWTs. ResolveSsoToken looks for a source token in the cache, then in a COM object,
 * then in user attributes. If that token is not a valid JWT, it asks SSOAccountManager, silently
 * and, unless the request is silent, interactively. GetJwtToken reuses a cached per-patient JWT or
 * trades the SSO token for a new one at a configured or cloud-derived URL. The framework set
 * through SetNorvatecFramework is needed for the attribute, user and interactive lookups, and most
 * failures are logged and end in an empty result.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using DAO.Millewin;
using DAO_BASE;
using Elvetia.NORVATEC.Framework;
using Elvetia.NORVATEC.Contract;
using log4net;
using Millewin.Contract;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Utility;
using Beans;
using System.Diagnostics;
using HealthBook.Utility;
using System.Linq;
using Newtonsoft.Json.Serialization;

namespace SsoAuthentication
{
    internal class SsoTokenService
    {
        /// <summary>
        /// Static but assigned in the constructor, so all instances log through the logger of the
        /// most recently constructed one.
        /// </summary>
        private static ILog logger;

        /// <summary>
        /// Supplies the parent window for the interactive SSO prompt.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();


        /// <summary>
        /// Transfer ids share this one key space with the fixed keys "cachedCryptedCfSource" and
        /// "cachedOpenId" and the "cachedGetTokenJwt" prefix.
        /// </summary>
        Dictionary<String, String> tokenCache;
        private Norvatec norvatecFramework;
        public Norvatec GetNorvatecFramework()
        {
            return norvatecFramework;
        }
        public void SetNorvatecFramework(Norvatec framework)
        {
            norvatecFramework = framework;
        }

        private WebProxy proxy;

        public WebProxy GetProxy()
        {
            return proxy;
        }
        public void SetProxy(WebProxy value)
        {
            proxy = value;
        }
        public SsoTokenService(ILog log)
        {
            tokenCache = new Dictionary<String, String>();
            logger = log;
        }

        /// <summary>
        /// Returns an empty string when the id is not cached. A null transfer id makes ContainsKey
        /// throw, and the exception is logged rather than rethrown.
        /// </summary>
        public string GetCachedToken(JObject request)
        {
            string transferId = (string)request["transferid"];
            string result = string.Empty;
            try
            {
                if (tokenCache.ContainsKey(transferId))
                {
                    result = tokenCache[transferId];
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Overwrites any value already stored under the same transfer id.
        /// </summary>
        public void StoreToken(JObject request)
        {
            string transferId = (string)request["transferid"];
            string base64Value = (string)request["stringabase64"];
            SetCacheValue(transferId, base64Value);
        }


        /// <summary>
        /// Adds or replaces the value. A null key throws inside the try, so the error is only
        /// logged and the cache stays unchanged.
        /// </summary>
        private void SetCacheValue(string key, string value)
        {
            try
            {
                if (!tokenCache.ContainsKey(key))
                {
                    tokenCache.Add(key, value);
                }
                else
                {
                    tokenCache[key] = value;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
        }

        public string ResolveSsoToken(JObject request)
        {
            var cfToken = string.Empty;
            var openIdToken = string.Empty;
            // Read outside the try, so a missing or non-boolean "silent" value throws to the
            // caller.
            bool silent = (bool)request["silent"];

            try
            {
                // Empty values are cached too (see below), so once this key exists the COM and
                // attribute lookups are not repeated.
                if (tokenCache.ContainsKey("cachedCryptedCfSource"))
                {
                    cfToken = tokenCache["cachedCryptedCfSource"];
                }
                else
                {
                    try
                    {
                        object objectForCf = null;
                        try
                        {
                            // Attaches to a running instance first. The COMException path creates
                            // a new one, and if the ProgID is not registered the failure lands in
                            // the outer catch.
                            objectForCf = Marshal.GetActiveObject("CieSolCom.Instance");
                        }
                        catch (COMException )
                        {
                            Type t = Type.GetTypeFromProgID("CieSolCom.Instance");
                            objectForCf = Activator.CreateInstance(t);
                        }
                        // Late-bound read of the GetMember property; a null object leaves cfToken
                        // null.
                        cfToken = ((dynamic)objectForCf)?.GetMember;
                    }
                    catch (Exception ex1)
                    {
                        logger.Error(ex1.Message);
                    }

                    // The OpenID token is only read here, so when the COM object supplies the
                    // source token, an empty OpenID value is cached.
                    if (string.IsNullOrEmpty(cfToken))
                    {
                        logger.Debug("Ottengo token CF prima " + DateTime.Now.ToString("HH:mm:ss.fff"));
                        cfToken = ((Core)GetNorvatecFramework()).DataManager.Base.GetUserAttribute("CIESOL_SECURCONN_PRO");
                        logger.Debug("Ottengo token CF dopo " + DateTime.Now.ToString("HH:mm:ss.fff"));
                        logger.Debug("Ottengo token Openid prima " + DateTime.Now.ToString("HH:mm:ss.fff"));
                        openIdToken = ((Core)GetNorvatecFramework()).DataManager.Base.GetUserAttribute("CIESOL_TOKENOPENID_PRO");
                        logger.Debug("Ottengo token Openid dopo " + DateTime.Now.ToString("HH:mm:ss.fff"));
                    }
                    logger.Debug("o " + (string.IsNullOrEmpty(cfToken) ? "vuoto" : "presente"));
                    logger.Debug("p " + (string.IsNullOrEmpty(openIdToken) ? "vuoto" : "presente"));

                    SetCacheValue("cachedCryptedCfSource", cfToken);
                    SetCacheValue("cachedOpenId", openIdToken);
                }

                // Applies both to a token just fetched and to one read from the cache.
                if (!GenericUtils.IsValidJwt(cfToken))
                {
                    logger.Debug("Il token CF non è valido vado a recuperarlo per la web api con il nuovo metodo");

                    if (tokenCache.ContainsKey("cachedOpenId"))
                    {
                        openIdToken = tokenCache["cachedOpenId"];
                    }
                    
                    using (var ssoManager = new SSOAccountManager(string.Empty))
                    {
                        // Prova con la cache
                        if (!string.IsNullOrEmpty(openIdToken))
                        {
                            // May refresh openIdToken through the ref argument, and the refreshed
                            // value is cached below.
                            cfToken = ssoManager.GetAccessTokenSilent(DAO_BASE.SSOAccountManager.CachingMode.All, ref openIdToken);
                        }

                        // cfToken is empty here only if the silent call returned nothing or the
                        // source was empty. A non-empty but invalid source with no OpenID token
                        // skips this branch and is cached and returned as it is.
                        if (string.IsNullOrEmpty(cfToken) && silent == false)
                        {
                            var parentWindow = GetForegroundWindow();
                            // With no foreground window, the process's own main window is used as
                            // the parent.
                            if (parentWindow.Equals(IntPtr.Zero))
                            {
                                parentWindow = Process.GetCurrentProcess().MainWindowHandle;
                            }
                            // The account name comes from the database for the current user's id
                            // and is passed by ref, so the login call can change it.
                            var userName = HealthBook.Utility.GenericUtility.GetAzureUsername(GlobalsNorvatec.BackEnd.CloneToDbConnectionParams(), ((Core)GetNorvatecFramework()).DataManager.Base.User.IdMw);

                            cfToken = ssoManager.GetAccessTokenInteractiveByUsername(ref userName, ((INorvatecUser)((Core)GetNorvatecFramework()).DataManager.Base.User).CodiceFiscale, parentWindow, DAO_BASE.SSOAccountManager.CachingMode.All, ref openIdToken);
                        }
                        // Stored even when empty, so a later call enters the SSO path again once
                        // the validity check fails.
                        SetCacheValue("cachedCryptedCfSource", cfToken);
                        SetCacheValue("cachedOpenId", openIdToken);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return cfToken;
        }

        /// <summary>
        /// Caches one JWT per patient. For example, cfpaziente "X" uses the key
        /// "cachedGetTokenJwtX". A missing cfpaziente throws on ToString, which is logged, and an
        /// empty string is returned.
        /// </summary>
        public string GetJwtToken(JObject request)
        {
            string jwtToken = string.Empty;
            try
            {
                string cfPaziente = request["cfpaziente"].ToString();
                string cacheKey = "cachedGetTokenJwt" + cfPaziente;
                if (tokenCache.ContainsKey(cacheKey))
                {
                    jwtToken = tokenCache[cacheKey];
                }
                // When the SSO token comes back empty, no request is made and any cached but
                // invalid JWT is returned unchanged.
                if (string.IsNullOrEmpty(jwtToken) || !Utility.GenericUtils.IsValidJwt(jwtToken))
                {
                    string tkSyntHIS = this.ResolveSsoToken(request);
                    if (!string.IsNullOrEmpty(tkSyntHIS))
                    {
                        // The root id is a per-patient resource named "IDROOT" plus the patient
                        // code, and it defaults to empty.
                        string idRoot = (string)(ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "IDROOT" + cfPaziente) ?? string.Empty);
                        string tokenUrl = (string)(ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "NodeReducedProtocolMillewin2.0Url") ?? string.Empty);
                        // Without a configured URL, the endpoint is built from the cloud server
                        // settings with "/tokenjwt" appended.
                        if (string.IsNullOrEmpty(tokenUrl))
                        {
                            CloudUtility.ReadCloudProperties(out var Cloud_ServUrl, out var Cloud_Port, out var inheritServerUrl);
                            Cloud_ServUrl = CloudUtility.GetCloudUrl(inheritServerUrl, Cloud_ServUrl, Cloud_Port);
                            tokenUrl = Cloud_ServUrl + "/tokenjwt";
                        }
                        string timeoutSetting = (string)(ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "WebApiReducedTimeOut"));
                        // Defaults to 10000. A non-numeric setting makes int.Parse throw, which
                        // ends the call with an empty result.
                        int timeout = ((!string.IsNullOrEmpty(timeoutSetting)) ? int.Parse(timeoutSetting) : 10000);
                        // The patient code is written as "***" so it stays out of the log.
                        logger.Debug(string.Format("Token {0} ID {1} IDROOT {2} proxy {3} tkSynt {4} timeout {5}", new object[]
                        {
                            tokenUrl,
                            "***",
                            idRoot,
                            GetProxy()?.Address,
                            (string.IsNullOrEmpty(tkSyntHIS) ? "vuoto" : "presente"),
                            timeout
                        }));
                        jwtToken = SyncTokenJWT.GetTokenJWTBySSOToken(cfPaziente, idRoot, tkSyntHIS, tokenUrl, timeout, GetProxy());
                        logger.Debug("Risposta Token JWT BY SSO è :" + (string.IsNullOrEmpty(jwtToken) ? "vuoto" : "ricevuto") + "##############");
                        // An empty response is cached as well, but the IsNullOrEmpty check above
                        // makes the next call request a new token.
                        SetCacheValue(cacheKey, jwtToken);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return jwtToken;
        }
    }
}
