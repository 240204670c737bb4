/*
 * Gets a SAML security token from a security endpoint, then sends SOAP requests to a service
 * endpoint using that token. init reads per-region base URLs and paths from the properties manager
 * and builds defaults when they are empty. It must run first, because the clients are built from
 * those fields. GetToken requests a token, retries once against another endpoint for certain
 * failures, stores the credentials, and caches the token in the shared TokenManager. SendMsg
 * reuses the cached token or fetches a new one, then picks the SOAP version, URL and timeout from
 * the call parameter. Library log callbacks are routed to log4net, and error or fatal messages are
 * kept for login exception texts.
 */
using Eu.Teltaza.X1V1Gateway;
using log4net;
using System;
using System.Diagnostics;
using Utility;

namespace X1V1Gateway
{
    /// <summary>
    /// Per-instance state covers the region, resolved endpoints, SAML version and the last used
    /// credentials, which SendMsg uses to renew an expired token.
    /// </summary>
    public class X1V1DirectGateway : X1V1.IX1V1Direct, X1V1.IX1V1Wrapper, IDisposable
    {
        /// <summary>
        /// One log4net logger is shared by all instances and created once in the static
        /// constructor.
        /// </summary>
        private static readonly ILog Log;
        /// <summary>
        /// Passed to string.Format in OnLogCall with source, function name, level name and message
        /// as arguments 0 to 3.
        /// </summary>
        private readonly string logFormat;
        private readonly string endpointSwitchFormat;
        /// <summary>
        /// Formatted with a label, the username and the elapsed milliseconds of a token request.
        /// </summary>
        private readonly string tokenTimingFormat;
        /// <summary>
        /// Together with the username, this forms the key under which tokens are put into and read
        /// from TokenManager.
        /// </summary>
        private readonly string tokenServiceKey;
        /// <summary>
        /// Always false here; the same value is copied to both the security client and the XDSb
        /// manager.
        /// </summary>
        private readonly bool forceSsl3;
        private string securityBaseUrl;
        private string serviceBaseUrl;
        private string securityPath;
        private string servicePath;
        /// <summary>
        /// init sets this field, and GetToken may switch it to VERSION2_0. The switch stays in
        /// effect for every later token request on this instance.
        /// </summary>
        private SAMLVersion samlVersion;
        /// <summary>
        /// Only OnLogCall writes this field, on error or fatal log calls, so it holds the latest
        /// such message. Login exceptions append it to their text.
        /// </summary>
        private string lastErrorMessage;
        /// <summary>
        /// Set by GetToken after a token request. IsLoginExpired and SendMsg use it as the cache
        /// key, and SendMsg also uses it for renewal.
        /// </summary>
        private string loggedUsername;
        private string loggedPassword;
        private string regionCode;

        static X1V1DirectGateway()
        {
            Log = LogManager.GetLogger(typeof(X1V1DirectGateway));
        }
        /// <summary>
        /// Every string field starts empty rather than null. The endpoint fields stay empty until
        /// init runs.
        /// </summary>
        public X1V1DirectGateway()
        {
            logFormat = StringCatalog.Decoder.Decode(unchecked(-2127667458 - -1387768904) ^ -739882628);
            endpointSwitchFormat = StringCatalog.Decoder.Decode(-520621035 ^ -520636505);
            tokenTimingFormat = StringCatalog.Decoder.Decode(221942609 ^ 221960083);
            tokenServiceKey = StringCatalog.Decoder.Decode(unchecked(-1386601418 - 234696511) ^ -1621315269);
            forceSsl3 = false;
            securityBaseUrl = string.Empty;
            serviceBaseUrl = string.Empty;
            securityPath = string.Empty;
            servicePath = string.Empty;
            lastErrorMessage = string.Empty;
            loggedUsername = string.Empty;
            loggedPassword = string.Empty;
            regionCode = string.Empty;
        }


        /// <summary>
        /// Four settings are resolved the same way: a region-specific property is read and, if it
        /// is null or empty, a built-in default is used. The security and service base URL defaults
        /// are a fixed prefix, the region URL from Tools and a fixed suffix.
        /// </summary>
        public void init(string regionCode)
        {
            this.regionCode = regionCode;
            string regionUrl = Utility.Tools.GetRegionUrlFromRegionCode(regionCode);
            securityBaseUrl = (string)DAO.Sylenor.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(StringCatalog.Decoder.Decode(1211058362 ^ 1211058198), StringCatalog.Decoder.Decode(-417825272 ^ -417825244), regionCode);
            if (string.IsNullOrEmpty(securityBaseUrl))
            {
                securityBaseUrl = StringCatalog.Decoder.Decode(unchecked(-194540194 + -500420065) ^ -694967801) + regionUrl + StringCatalog.Decoder.Decode(1168444930 ^ 1168446372);
            }
            if (Log.IsDebugEnabled)
            {
                Log.Debug(StringCatalog.Decoder.Decode(1211058362 ^ 1211069450) + securityBaseUrl + StringCatalog.Decoder.Decode(1898734432 ^ 833218801 ^ 1082496861));
            }
            // Only the presence of this property matters. Empty or missing selects SAML 1.1, and
            // any non-empty value selects 2.0 without the value being inspected.
            if (string.IsNullOrEmpty((string)DAO.Sylenor.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(StringCatalog.Decoder.Decode(-1142953250 ^ -1142953358), StringCatalog.Decoder.Decode(1080123158 ^ 1080124390), regionCode)))
            {
                samlVersion = SAMLVersion.VERSION1_1;
            } else
            {
                samlVersion = SAMLVersion.VERSION2_0;
            }
            securityPath = (string)DAO.Sylenor.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(StringCatalog.Decoder.Decode(525967160 ^ 525967252), StringCatalog.Decoder.Decode(167550532 ^ 167543244), regionCode);
            if (string.IsNullOrEmpty(securityPath))
            {
                securityPath = StringCatalog.Decoder.Decode(~1421694950 ^ -1421690933);
            }
            // The required prefix is added only when missing, so the property may be stored with
            // or without it.
            securityPath = securityPath.StartsWith(StringCatalog.Decoder.Decode(1090213792 >> 4 ^ 68135558)) ? securityPath : StringCatalog.Decoder.Decode(~437736101 ^ -437734746) + securityPath;
            serviceBaseUrl = (string)DAO.Sylenor.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(StringCatalog.Decoder.Decode(2070091287 - 739725822 ^ 1330365621), StringCatalog.Decoder.Decode(-1119922293 ^ -1119925869), regionCode);
            if (string.IsNullOrEmpty(serviceBaseUrl))
            {
                serviceBaseUrl = StringCatalog.Decoder.Decode(73028890 << 2 ^ 292112658) + regionUrl +
                    StringCatalog.Decoder.Decode(2110517777 ^ 2110517175);
            }

            if (Log.IsDebugEnabled)
            {
                Log.Debug(StringCatalog.Decoder.Decode(-1172465756 ^ -1172460902) + serviceBaseUrl + StringCatalog.Decoder.Decode(-1689826018 ^ -1689824814));
            }
            servicePath = (string)DAO.Sylenor.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(StringCatalog.Decoder.Decode(-633206070 ^ -633206170), StringCatalog.Decoder.Decode(-1104677557 ^ -1104685751), regionCode);
            if (string.IsNullOrEmpty(servicePath))
            {
                servicePath = StringCatalog.Decoder.Decode(~1295893992 ^ -1295902047);
            }
            if (Log.IsDebugEnabled)
            {
                // This logs servicePath before the prefix and suffix are normalised.
                Log.Debug(StringCatalog.Decoder.Decode(~-645040145 ^ 645051796) + servicePath + StringCatalog.Decoder.Decode(1898734432 ^ 833218801 ^ 1082496861));
            }
            // After these two steps servicePath has the same prefix and suffix whatever the
            // property held. SendMsg can then append parametroChiamataAsl directly to
            // serviceBaseUrl + servicePath.
            servicePath = servicePath.StartsWith(StringCatalog.Decoder.Decode(984619409 ^ 984614509)) ? servicePath : StringCatalog.Decoder.Decode(632594362 ^ 1016261507 ^ 421948357) + servicePath;
            servicePath = servicePath.EndsWith(StringCatalog.Decoder.Decode(unchecked(-194540194 + -500420065) ^ -694968191)) ? servicePath : servicePath + StringCatalog.Decoder.Decode(667237575 ^ 940046525 ^ 532863878);
        }

        /// <summary>
        /// The result starts as true. It stays true when no cached token exists for tokenServiceKey
        /// and loggedUsername; otherwise it is the token's IsExpired. Only reading IsExpired is
        /// inside the try, so a failing cache lookup propagates without the debug message.
        /// </summary>
        public bool IsLoginExpired()
        {
            bool outbool = true;
            X1V1SecurityToken token = DAO.Sylenor.ManagerProxy.getInstance().TokenManager.GetToken<X1V1SecurityToken>(tokenServiceKey, loggedUsername);
            try
            {
                outbool = token == null || token.IsExpired;
            } catch (Exception ex)
            {
                DAO.Sylenor.ManagerProxy.getInstance().DebugMessageManager.MsgDbg(StringCatalog.Decoder.Decode(~2091506887 ^ -2091503608) + ex.Message, Eu.Teltaza.MilleCommons.Beans.LogLevel.Error, StringCatalog.Decoder.Decode(1740923759 ^ 1740917951), StringCatalog.Decoder.Decode(613311549 >> 2 ^ 153330881), 104);
                Log.Error(ex.Message);
                throw ex;
            }
            return outbool;
        }
        /// <summary>
        /// The request takes one of three routes, chosen by parametroChiamataAsl. Two specific
        /// values, or any provide-and-register service, use SOAP 1.2 ProvideAndRegisterDocumentSet
        /// with an attachment. Two other values send the document as a SOAP 1.1 request. Any other
        /// value looks up its own URL in the properties. The raw response is reduced to its SOAP
        /// body before returning.
        /// </summary>
        public string SendMsg(string parametroChiamataAsl, string documento, string allegato, string relatedDocumentEntryUniqueId, string relatedExtrinsicObject)
        {
            string outstr = string.Empty;
            try
            {
                X1V1XDSbManager manager = CreateXdsbManager();
                X1V1SecurityToken token = null;
                // A renewed token is requested with the credentials stored by the last GetToken,
                // and GetToken also caches it.
                if (IsLoginExpired())
                {
                    token = GetToken(loggedUsername, loggedPassword, parametroChiamataAsl);
                } else
                {
                    token = DAO.Sylenor.ManagerProxy.getInstance().TokenManager.GetToken<X1V1SecurityToken>(tokenServiceKey, loggedUsername);
                }

                manager.SecurityToken = token;
                if (parametroChiamataAsl.Equals(StringCatalog.Decoder.Decode(2070091287 - 739725822 ^ 1330373619)) || parametroChiamataAsl.Equals(StringCatalog.Decoder.Decode(10501968 << 4 ^ 168023566)) || X1V1GatewayUtils.IsProvideAndRegisterService(parametroChiamataAsl))
                {
                    manager.WebServiceEndpoint.Version = SoapVersion.SOAP12;
                    manager.WebServiceEndpoint.Url = serviceBaseUrl + servicePath + parametroChiamataAsl;
                    // The timeout property key is a fixed prefix plus one of two suffixes,
                    // depending on the call.
                    string timeoutKey = StringCatalog.Decoder.Decode(-389331856 ^ -389321412) +
                        (parametroChiamataAsl.Equals(StringCatalog.Decoder.Decode(-1689719538 ^ -1689728284)) ? StringCatalog.Decoder.Decode(-2127341589 >> 4 ^ -132969498) : StringCatalog.Decoder.Decode(613311549 >> 2 ^ 153331599));
                    // Example: one specific parameter gets a 10000 ms default and all others 20000
                    // ms. A property value of 0 or below falls back to that default, so 0 gives
                    // 20000 for an ordinary call.
                    int defaultTimeout = parametroChiamataAsl.Equals(StringCatalog.Decoder.Decode(217110905 - -339709045 ^ 556810756)) ? 10000 : 20000;
                    int timeout = X1V1GatewayUtils.GetTimeoutFromPropertyManager(timeoutKey, regionCode);
                    manager.WebServiceEndpoint.SendTimeout = timeout > 0 ? timeout : defaultTimeout;
                    byte[] attachmentBytes = X1V1GatewayUtils.GetByteArrayFromAllegato(allegato);
                    // The MIME type passed with the attachment depends only on whether allegato
                    // contains a certain marker text.
                    string mimeType = allegato.Contains(StringCatalog.Decoder.Decode(1150020150 ^ 1150025236)) ? StringCatalog.Decoder.Decode(-948570415 ^ -948575487) : StringCatalog.Decoder.Decode(unchecked(-1398922275 - -108746714) ^ -1290179579);
                    XDSbDocumentSet documentSet = X1V1GatewayUtils.GetXDSbDocumentSet(documento, attachmentBytes, mimeType, false);
                    Stopwatch stopwatch = Stopwatch.StartNew();
                    // The document set is registered with the APND association type.
                    outstr = manager.ProvideAndRegisterDocumentSet_S(documentSet, XDSbAssociationType.APND, null, false, false);
                    stopwatch.Stop();
                    Log.Info(StringCatalog.Decoder.Decode(1168444930 ^ 1168456680) + parametroChiamataAsl + StringCatalog.Decoder.Decode(801358223 ^ 1572843224 ^ 1920751993) + stopwatch.ElapsedMilliseconds.ToString() + StringCatalog.Decoder.Decode(unchecked(-1398922275 - -108746714) ^ -1290187177));
                } else if (parametroChiamataAsl.Equals(StringCatalog.Decoder.Decode(-1254946247 ^ -1254940531)) || parametroChiamataAsl.Equals(StringCatalog.Decoder.Decode(1278350028 ^ 1278359596)))
                {
                    manager.WebServiceEndpoint.Version = SoapVersion.SOAP11;
                    manager.WebServiceEndpoint.Url = serviceBaseUrl + servicePath + parametroChiamataAsl;
                    int timeout = X1V1GatewayUtils.GetTimeoutFromPropertyManager(StringCatalog.Decoder.Decode(1278350028 ^ 1278360448) +
                        (parametroChiamataAsl.Equals(StringCatalog.Decoder.Decode(-27860242 ^ -27867046)) ? StringCatalog.Decoder.Decode(1054435069 ^ 1054431281) :
                        StringCatalog.Decoder.Decode(~2091506887 ^ -2091508342)), regionCode);
                    manager.WebServiceEndpoint.SendTimeout = timeout > 0 ? timeout : 20000;
                    // The XML declaration is removed before the document goes into
                    // X1V1SoapRequest.
                    documento = Tools.RemoveXmlDeclaration(documento);
                    Stopwatch stopwatch = Stopwatch.StartNew();
                    outstr = manager.X1V1SoapRequest(documento, StringCatalog.Decoder.Decode(984619409 ^ 984625823));
                    stopwatch.Stop();
                    Log.Info(StringCatalog.Decoder.Decode(-279678657 ^ 2112043979 ^ -1833470948) + parametroChiamataAsl + StringCatalog.Decoder.Decode(-155689197 ^ -321900555 ^ 443042534) + stopwatch.ElapsedMilliseconds.ToString() + StringCatalog.Decoder.Decode(801358223 ^ 1572843224 ^ 1920752311));
                } else
                {
                    // The property key is a fixed prefix plus the parameter, so each unlisted call
                    // needs its own URL property for the region.
                    string suffix = StringCatalog.Decoder.Decode(1940435972 ^ 1940428246) + parametroChiamataAsl;
                    string url = (string)DAO.Sylenor.ManagerProxy.getInstance().PropertiesManager.getResourceForRegion(StringCatalog.Decoder.Decode(unchecked(-1398922275 - -108746714) ^ -1290175717), suffix, regionCode);
                    // Timeouts for these calls come from a per-parameter property, with a 20000 ms
                    // default.
                    if (!string.IsNullOrEmpty(url))
                    {
                        Log.Info(StringCatalog.Decoder.Decode(1211058362 ^ 1211070456) + url + StringCatalog.Decoder.Decode(2021094989 >> 1 ^ 1010542570));
                        manager.WebServiceEndpoint.Version = SoapVersion.SOAP11;
                        manager.WebServiceEndpoint.Url = url;
                        int timeout = X1V1GatewayUtils.GetTimeoutFromPropertyManager(StringCatalog.Decoder.Decode(~473313473 ^ -473307534) + parametroChiamataAsl, regionCode);
                        manager.WebServiceEndpoint.SendTimeout = timeout > 0 ? timeout : 20000;
                        documento = Tools.RemoveXmlDeclaration(documento);
                        Log.Info(StringCatalog.Decoder.Decode(unchecked(-685666658 + 177247690) ^ -508421128) + parametroChiamataAsl + StringCatalog.Decoder.Decode(2041914780 ^ 2041911872) + manager.WebServiceEndpoint.Url);
                        Stopwatch stopwatch = Stopwatch.StartNew();
                        outstr = manager.X1V1SoapRequest(documento, StringCatalog.Decoder.Decode(2070091287 - 739725822 ^ 1330376685));
                        stopwatch.Stop();
                        Log.Info(StringCatalog.Decoder.Decode(unchecked(-349230481 + 1759798891) ^ 1410574618) + parametroChiamataAsl + StringCatalog.Decoder.Decode(-2127341589 >> 4 ^ -132968578) + stopwatch.ElapsedMilliseconds.ToString() + StringCatalog.Decoder.Decode(138254435 ^ 138259843));
                    } else
                    {
                        Log.Error(StringCatalog.Decoder.Decode(-761093376 ^ -761095488) + parametroChiamataAsl + StringCatalog.Decoder.Decode(526300160 ^ 526316560) + suffix +
                            StringCatalog.Decoder.Decode(73028890 << 2 ^ 292099276));
                        // With no URL configured, nothing is sent and an empty string is returned
                        // instead of an exception.
                        return string.Empty;
                    }
                }
                // The full raw response is logged at debug level before GetSoapBody strips it.
                Log.DebugFormat(StringCatalog.Decoder.Decode(unchecked(-2133462804 + 1057764135) ^ -1075682089), parametroChiamataAsl, outstr);
                outstr = Tools.GetSoapBody(outstr);
            } catch (X1V1GatewayException ex)
            {
                Log.Error(ex.Message, ex);
                if (ex.Origin == ExceptionOrigin.CLIENT && ex.Level == ExceptionLevel.FATAL)
                {
                    throw new X1V1.X1V1GatewayBaseException(ex.Message, ex.Code);
                } else
                {
                    throw new Exception(ex.Message, ex);
                }
            } catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                throw ex;
            }
            return outstr;
        }
        /// <summary>
        /// Always reports SAML authentication.
        /// </summary>
        public int GetLoginMethod()
        {
            return (int)AuthenticationMethod.SAML;
        }
        /// <summary>
        /// The pincode is ignored and no token is requested. A warning is logged and true is
        /// returned.
        /// </summary>
        public bool Login(string pincode)
        {
            Log.Warn(StringCatalog.Decoder.Decode(613311549 >> 2 ^ 153335401));
            return true;
        }
        /// <summary>
        /// A null token from GetToken becomes an X1V1LoginException with lastErrorMessage appended.
        /// The method's own catch logs it and rethrows it like any other failure. GetToken may
        /// already have thrown if the user chose to exit.
        /// </summary>
        public int LoginExtended(string username, string password)
        {
            try
            {
                if (GetToken(username, password, StringCatalog.Decoder.Decode(unchecked(-731267372 - 690321818) ^ -1421581616)) == null)
                    throw new X1V1.X1V1LoginException(X1V1.LoginResponse.LoginError, StringCatalog.Decoder.Decode(~19000724 ^ -18983999) + lastErrorMessage);

                return (int)X1V1.LoginResponse.Success;
            } catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                throw ex;
            }
        }

        public string LoggedUsername
        {
            get { return loggedUsername; }
            // Changing this value changes which cached token IsLoginExpired and SendMsg look up,
            // without changing the stored password.
            set { loggedUsername = value; }
        }

        /// <summary>
        /// No resources are held, so there is nothing to release.
        /// </summary>
        public void Dispose() { }

        /// <summary>
        /// A new client is built on each call, with its URL from securityBaseUrl + securityPath as
        /// set by init. The security endpoint uses SOAP 1.1 and a property timeout, defaulting to
        /// 10000 ms when the value is 0 or below.
        /// </summary>
        private void CreateSecurityClient(string region, out X1V1GatewayClientBase client)
        {
            client = new X1V1GatewayClientBase();
            client.DelegateLogCall = new LogFunction(OnLogCall);

            client.SSLForceSsl3Protocol = forceSsl3;

            client.SecurityEndpoint.Url = securityBaseUrl + securityPath;
            client.SecurityEndpoint.Version = SoapVersion.SOAP11;
            int timeout = X1V1GatewayUtils.GetTimeoutFromPropertyManager(StringCatalog.Decoder.Decode(-1172465756 ^ -1172449684), region);
            client.SecurityEndpoint.SendTimeout = timeout > 0 ? timeout : 10000;
        }

        /// <summary>
        /// A fresh manager is made for each request or token fetch and has no token until the
        /// caller sets one. Everything is logged to the database, debug and above to the file, and
        /// certificate validation is on.
        /// </summary>
        private X1V1XDSbManager CreateXdsbManager()
        {
            X1V1XDSbManager manager = new X1V1XDSbManager();
            manager.DelegateLogCall = new LogFunction(OnLogCall);
            manager.SSLForceSsl3Protocol = forceSsl3;
            manager.LogLevel_Database = LoggingLevel.LOGLEVELALL;
            manager.LogLevel_File = LoggingLevel.LOGLEVELDEBUG;
            manager.SSLCertificateValidation = true;
            return manager;
        }
        /// <summary>
        /// Library log levels map one-to-one onto log4net levels, and other levels are dropped.
        /// Error and fatal messages also overwrite lastErrorMessage.
        /// </summary>
        private void OnLogCall(string message, string source, string logFunc, LoggingLevel level, string[] args)
        {
            switch (level)
            {
                case LoggingLevel.LOGLEVELDEBUG:
                    Log.Debug(string.Format(logFormat, source, logFunc, level.ToString(), message));
                    break;
                case LoggingLevel.LOGLEVELINFO:
                    Log.Info(string.Format(logFormat, source, logFunc, level.ToString(), message));
                    break;
                case LoggingLevel.LOGLEVELWARNING:
                    Log.Warn(string.Format(logFormat, source, logFunc, level.ToString(), message));
                    break;
                case LoggingLevel.LOGLEVELERROR:
                    lastErrorMessage = string.Format(logFormat, source, logFunc, level.ToString(), message);
                    Log.Error(string.Format(logFormat, source, logFunc, level.ToString(), message));
                    break;
                case LoggingLevel.LOGLEVELFATAL:
                    lastErrorMessage = string.Format(logFormat, source, logFunc, level.ToString(), message);
                    Log.Fatal(string.Format(logFormat, source, logFunc, level.ToString(), message));
                    break;
            }
        }
        /// <summary>
        /// GetToken tries one token request on the configured endpoint and SAML version. Depending
        /// on the failure, it may retry once. It then records the credentials and caches any
        /// non-null token with the token's own expiry.
        /// </summary>
        private X1V1SecurityToken GetToken(string username, string password, string parametroChiamataAsl)
        {
            X1V1GatewayClientBase securityClient = null;
            CreateSecurityClient(regionCode, out securityClient);
            X1V1XDSbManager manager = this.CreateXdsbManager();
            try
            {
                try
                {
                    Stopwatch stopwatch = Stopwatch.StartNew();
                    manager.SecurityToken = securityClient.RequestSecurityToken(username, password, samlVersion);
                    stopwatch.Stop();
                    Log.Info(string.Format(tokenTimingFormat, StringCatalog.Decoder.Decode(-118458588 << 5 ^ 504276612), username, stopwatch.ElapsedMilliseconds));
                } catch (Exception ex)
                {
                    // A retry is made only when the failure message contains a certain text. The
                    // retry targets securityBaseUrl plus a fixed path with SAML 2.0.
                    Log.Warn(StringCatalog.Decoder.Decode(-1931576780 ^ -1931589090) + ex.Message);
                    if (ex.Message.Contains(StringCatalog.Decoder.Decode(-1689719538 ^ -1689723488)))
                    {
                        string url = securityBaseUrl + StringCatalog.Decoder.Decode(-389331856 ^ -389323022);
                        SAMLVersion version = SAMLVersion.VERSION2_0;
                        // If the client already uses that URL and version, no retry is made. This
                        // stops the same failing request from being repeated. samlVersion keeps
                        // the new value afterwards, but the URL change applies only to this
                        // client.
                        if (!securityClient.SecurityEndpoint.Url.Equals(url) || !samlVersion.Equals(version))
                        {
                            Log.Info(string.Format(endpointSwitchFormat, securityClient.SecurityEndpoint.Url, samlVersion, url, version));
                            securityClient.SecurityEndpoint.Url = url;
                            samlVersion = version;
                            Stopwatch stopwatch = Stopwatch.StartNew();
                            manager.SecurityToken = securityClient.RequestSecurityToken(username, password, samlVersion);
                            stopwatch.Stop();
                            Log.Info(string.Format(tokenTimingFormat, StringCatalog.Decoder.Decode(1887900169 ^ 1887916039), username, stopwatch.ElapsedMilliseconds));
                        }
                    }
                }
                // Even with no token, the credentials are stored unless the user confirms exiting.
                // In that case a login exception is thrown; otherwise null is returned.
                if (manager.SecurityToken != null)
                {
                    loggedUsername = username;
                    loggedPassword = password;
                } else
                {
                    if (DAO.Sylenor.ManagerProxy.getInstance().DebugMessageManager.ShowWarningAndAskConfirmationToExit(StringCatalog.Decoder.Decode(-1931576780 ^ -1931587984), string.Empty, string.Empty, true))
                        throw new X1V1.X1V1LoginException(X1V1.LoginResponse.LoginError, StringCatalog.Decoder.Decode(unchecked(-373269266 - 1687512591) ^ -2060798777) + lastErrorMessage);

                    loggedUsername = username;
                    loggedPassword = password;
                }
                // Only a non-null token is cached, keyed by tokenServiceKey and loggedUsername and
                // expiring at its Expires time.
                if (manager.SecurityToken != null)
                    DAO.Sylenor.ManagerProxy.getInstance().TokenManager.PutToken<X1V1SecurityToken>(manager.SecurityToken, tokenServiceKey, loggedUsername, manager.SecurityToken.Expires);
            }
            catch (Exception ex)
            {
                // Any failure, including the retry and the login exception, is logged here and
                // rethrown.
                Log.Error(ex.Message);
                throw ex;
            }

            return manager.SecurityToken;
        }
    }
}
