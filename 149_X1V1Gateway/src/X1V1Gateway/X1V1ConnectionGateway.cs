/*
 * Wraps a gateway client for login and message exchange with a regional service. Init builds one
 * client and one XDS.b manager that share a log callback and an SSL setting. GetToken gets a SAML
 * token from a security token service, maps any failure to a LoginResponse and caches the token
 * per project and user. SendMsg routes each request by its API code to the matching wrapper call.
 * Credentials, tokenSAML, tokenPIX and the last error code, description and warning are kept in
 * instance fields and read by later calls, so a login is expected before SendMsg.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.X1V1Gateway;
using log4net;
using Elvetia.Log;
using X1V1;
using X1V1Gateway.Utilities;
using LogLevel = Eu.Teltaza.MilleCommons.Beans.LogLevel;
using LoggingLevel = Eu.Teltaza.X1V1Gateway.LoggingLevel;

namespace X1V1Gateway
{
    /// <summary>
    /// Each instance holds one login session: the credentials that got the current token, the
    /// tokens themselves and the most recent error text. SendMsg and the NAV and DSUB manager
    /// builders read these fields.
    /// </summary>
    public class X1V1ConnectionGateway : IX1V1Wrapper, IDisposable, IX1V1ConnectorWrapper
    {
        /// <summary>
        /// Carries the SecurityToken that GetToken tests for success and later copies into
        /// tokenSAML. It also holds the XDSbToken that SendMsg clears for every API code except the
        /// plain patient document query.
        /// </summary>
        protected X1V1XDSbManager x1v1XdsbManager;
        /// <summary>
        /// Performs the security token request, and its SecurityEndpoint is reconfigured before
        /// each request. Its log callback is handed to every manager this class builds.
        /// </summary>
        protected X1V1GatewayClientBase x1v1GatewayClient;
        /// <summary>
        /// Both codes are passed to every X1V1GatewayUtils lookup for endpoints, timeouts, SOAP and
        /// SAML versions, and resources. The parameterless constructor leaves both null.
        /// </summary>
        protected string _projectId;
        protected string _regionCode;

        /// <summary>
        /// Set from ERROR and FATAL log callbacks and cleared before each token request.
        /// GetLastLoginError returns it in preference to lastErrorDescription.
        /// </summary>
        string lastErrorWarning;
        /// <summary>
        /// Tested in GetToken for the E2EX01N code when there is no token. It is set from the
        /// gateway exception, or to a fixed code for any other exception.
        /// </summary>
        string lastErrorCode;
        string lastErrorDescription;
        /// <summary>
        /// These hold the credentials of the last successful or offline-accepted login. GetToken
        /// compares them to allow a cache hit, SendMsg reuses them to renew an expired token, and
        /// the NAV manager uses them as POP3 account data.
        /// </summary>
        public string loggedUsername;
        public string loggedPassword;
        /// <summary>
        /// Holds the current SAML token, or a placeholder whose Assertion is "suspended" after an
        /// offline-mode acceptance. A null value counts as expired.
        /// </summary>
        public X1V1SecurityToken tokenSAML;
        /// <summary>
        /// Filled through out parameters by the fractional list query and by the registry stored
        /// query. It is then passed to doPatientDocumentQuery, so its value can carry over between
        /// SendMsg calls.
        /// </summary>
        X1V1SecurityToken tokenPIX;
        private static readonly ILog _logger = LogManager.GetLogger(typeof(X1V1ConnectionGateway));
        /// <summary>
        /// This logger is static, so it is shared by all instances and reassigned by every Init
        /// call. It writes to the DLML_HL7 file logger registered there.
        /// </summary>
        private static ILog _connectionLogger;
        public MsgDbgFunction DelegateMsgDbg { get; set; }


        /// <summary>
        /// Forwards only the message and level to DelegateMsgDbg when one is set.
        /// </summary>
        private void MsgDbg(string Message, LogLevel Level, string ClassName = "", string Function = "", int Line = 0)
        {
            if (DelegateMsgDbg != null)
                DelegateMsgDbg(Message, Level, "", "", 0);
        }

        /// <summary>
        /// Stores the two codes before calling Init, because Init reads them to pick the SSL
        /// protocol setting. Any exception from Init is rethrown to the caller.
        /// </summary>
        public X1V1ConnectionGateway(string projectId, string regionCode) : base()
        {
            lastErrorWarning = "";
            lastErrorCode = "";
            lastErrorDescription = "";
            loggedUsername = string.Empty;
            loggedPassword = string.Empty;
            try
            {
                _projectId = projectId;
                _regionCode = regionCode;
                Init();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        [Obsolete("Usare X1V1ConnectionGateway(string regionCode)")]
        public X1V1ConnectionGateway() : base()
        {
            lastErrorWarning = "";
            lastErrorCode = "";
            lastErrorDescription = "";
            loggedUsername = string.Empty;
            loggedPassword = string.Empty;
            try
            {
                Init();
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Sets up logging before building the gateway objects, so the log callback can write to
        /// _connectionLogger from the first call. The XDS.b manager gets the client's own log
        /// delegate and SSL setting, so both objects log and connect in the same way. Failures are
        /// reported to the debug manager and the class logger, then rethrown.
        /// </summary>
        public bool Init()
        {
            bool ret = false;

            // Builds the path BaseDirectory/Log/DedaLog.log and registers it under the logger name
            // DLML_HL7.
            string logFile = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log"), "DedaLog.log");
            LoggerManager.AddToLogger("DLML_HL7", new FileInfo(logFile));

            _connectionLogger = LogManager.GetLogger("DLML_HL7", "X1V1ConnectionGateway");
            try
            {
                x1v1GatewayClient = new X1V1GatewayClientBase();
                x1v1GatewayClient.DelegateLogCall = LogSinkToLog4Net;

                x1v1XdsbManager = new X1V1XDSbManager();
                x1v1XdsbManager.DelegateLogCall = x1v1GatewayClient.DelegateLogCall;
                x1v1XdsbManager.LogLevel_Database = LoggingLevel.CONTROLSONLY;
                x1v1XdsbManager.LogLevel_File = LoggingLevel.Off;
                x1v1XdsbManager.SSLCertificateValidation = true;
                // The SSL setting is read per project and region. CallSecurityTokenEndpoint reads
                // it again before each token request.
                x1v1GatewayClient.SSLForceSsl3Protocol = X1V1GatewayUtils.GetSSLForceSsl3Protocol(_projectId, _regionCode);
                x1v1XdsbManager.SSLForceSsl3Protocol = x1v1GatewayClient.SSLForceSsl3Protocol;
            }
            catch (Exception e)
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Exception: " + e.Message, LogLevel.ERROR, "X1V1ConnectionGateway", "Init");
                _logger.Error(e.Message);
                throw e;
            }

            return ret;
        }

        /// <summary>
        /// Receives log events from the client and the managers and builds one line in the form
        /// "[X1V1ConnectionGateway] type: (session) [LEVEL] message". Each event goes to the debug
        /// message manager, the class logger and the connection logger.
        /// </summary>
        private void LogSinkToLog4Net(string logMessage, string logType, string sessionId, Eu.Teltaza.X1V1Gateway.LoggingLevel level, string[] data)
        {
            string log = "[X1V1ConnectionGateway] " + string.Format("{0}: ({1}) [{2}] {3}", logType, sessionId, level.ToString(), logMessage) + " ";
            var strLogLevel = level.ToString();
            // Dispatches on the level's name string, so a level whose name is not one of the five
            // listed is dropped.
            switch (strLogLevel)
            {
                case "DEBUG":
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg(logType + " (" + sessionId + ") ", log, LogLevel.DEBUG);
                    _logger.Debug(log);
                    _connectionLogger.Debug(log);
                break;
                case "INFO":
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg(logType + " (" + sessionId + ") ", log, LogLevel.INFO);
                    _logger.Info(log);
                    _connectionLogger.Info(log);
                break;
                case "WARN":
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg(logType + " (" + sessionId + ") ", log, LogLevel.WARNING);
                    _logger.Warn(log);
                    _connectionLogger.Warn(log);
                break;
                case "ERROR":
                    // Storing the text makes GetLastLoginError report this error in preference to
                    // lastErrorDescription.
                    lastErrorWarning = log;
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg(logType + " (" + sessionId + ") ", log, LogLevel.ERROR);
                    _logger.Error(log);
                    _connectionLogger.Error(log);
                break;
                case "FATAL":
                    lastErrorWarning = log;
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg(logType + " (" + sessionId + ") ", log, LogLevel.FATAL);
                    _logger.Fatal(log);
                    _connectionLogger.Fatal(log);
                break;
                default:
                    // Any other level name, such as Off or CONTROLSONLY, is ignored.
                    Utility.Tools.Nop();
                break;
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Returns 1.
        /// </summary>
        public int GetLoginMethod()
        {
            int ret = 666;

            try
            {
                ret = 1;
            }
            catch (Exception ex)
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Exception: " + ex.Message, LogLevel.ERROR, "X1V1ConnectionGateway", "GetLoginMethod");
                _logger.Error(ex.Message);
                throw ex;
            }

            return ret;
        }

        public bool Login(string pincode)
        {
            bool ret = false;

            try
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Warning: stub method Login", LogLevel.ERROR, "X1V1ConnectionGateway", "Login");
            }
            catch (Exception ex)
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Exception: " + ex.Message, LogLevel.ERROR, "X1V1ConnectionGateway", "Login");
                _logger.Error(ex.Message);
                throw ex;
            }

            return ret;
        }

        /// <summary>
        /// Runs GetToken with no call parameter and returns the LoginResponse as an int. On a
        /// non-success result it logs GetLastLoginError, but it does not throw. The result can be
        /// Succeeded even after a failed request, when GetToken accepted offline mode.
        /// </summary>
        public int LoginExtended(string username, string password)
        {
            LoginResponse ret = LoginResponse.Succeeded;
            try
            {
                ret = GetToken(username, password, "");
                if (ret != LoginResponse.Succeeded)
                { 
                    var lastLoginError = GetLastLoginError();
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Exception: " + lastLoginError, LogLevel.ERROR, "X1V1ConnectionGateway", "LoginExtended");
                    _logger.Error(lastLoginError);
                }
            }
            catch (Exception ex)
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Exception: " + ex.Message, LogLevel.ERROR, "X1V1ConnectionGateway", "LoginExtended");
                _logger.Error(ex.Message);
                throw ex;
            }

            return (int)ret;
        }

        /// <summary>
        /// Reports expired when no token is held or when the held token reports IsExpired. SendMsg
        /// uses this to decide whether to log in again.
        /// </summary>
        public bool IsLoginExpired()
        {
            bool ret = true;

            try
            {
                ret = tokenSAML == null || tokenSAML.IsExpired;
            }
            catch (Exception ex)
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Exception: " + ex.Message, LogLevel.ERROR, "X1V1ConnectionGateway", "IsLoginExpired");
                _logger.Error(ex.Message);
                throw ex;
            }

            return ret;
        }

        /// <summary>
        /// Returns the SAML assertion text on success, or an empty string otherwise. After an
        /// offline-mode acceptance the assertion is the placeholder "suspended".
        /// </summary>
        public string GetTokenAssertion(string username, string password)
        {
            if (GetToken(username, password, "") == LoginResponse.Succeeded)
                return tokenSAML.Assertion;
            else
                return "";
        }
        /// <summary>
        /// Tries the token cache first. Otherwise it calls the security token service and
        /// classifies the outcome from the manager's token and the recorded error text. On success
        /// it stores the credentials and the token and caches the token with its expiry. The
        /// parametroChiamataAsl argument is not read; endpoint settings always come from the
        /// DOREQUESTSECURITYTOKEN and DOLOGIN codes.
        /// </summary>
        public LoginResponse GetToken(string username, string password, string parametroChiamataAsl)
        {
            LoginResponse ret = LoginResponse.NoAccess;
            // The cache entry is keyed by the project and by the Base64 of the UTF-8 username. For
            // example, the username "ab" gives the subkey "YWI=".
            string key = "X1V1GatewayToken" + _projectId;

            X1V1SecurityToken tkp = ManagerProxy.getInstance().TokenManager.GetToken<X1V1SecurityToken>(key, Convert.ToBase64String(Encoding.UTF8.GetBytes(username)));
            // A cached token is reused only if it is unexpired and the same username and password
            // already logged in on this instance. A different instance with empty stored
            // credentials always goes to the service.
            if (tkp != null && !tkp.IsExpired && username == loggedUsername && password == loggedPassword)
            {
                ret = LoginResponse.Succeeded;
                loggedUsername = username;
                loggedPassword = password;
                x1v1XdsbManager.SecurityToken = tkp;
                tokenSAML = tkp;
            }
            else
            {
                // Impostazione timeout chiamata
                x1v1GatewayClient.SecurityEndpoint.SendTimeout = X1V1GatewayUtils.GetTimeoutByParametroChiamataAsl(_projectId, _regionCode, Constants.APICODE_DOREQUESTSECURITYTOKEN);

                // Impostazione SOAP 1.1 o SOAP 1.2
                x1v1GatewayClient.SecurityEndpoint.Version = X1V1GatewayUtils.GetSoapVersionByParametroChiamataAsl(_projectId, _regionCode, Constants.APICODE_DOREQUESTSECURITYTOKEN);

                // Impostazione versione SAML
                SAMLVersion securitySAMLVersion = X1V1GatewayUtils.GetSamlVersionByParametroChiamataAsl(_projectId, _regionCode, Constants.APICODE_DOREQUESTSECURITYTOKEN);
                // The DOLOGIN settings serve only as the alternative endpoint and SAML version if
                // the first request gets a 404.
                SAMLVersion pixpdqSAMLVersion = X1V1GatewayUtils.GetSamlVersionByParametroChiamataAsl(_projectId, _regionCode, Constants.APICODE_DOLOGIN);

                // Impostazione URL per il WSTrust STS
                string securityEndpointAddress = X1V1GatewayUtils.GetEndpointByParametroChiamataAsl(_projectId, _regionCode, Constants.APICODE_DOREQUESTSECURITYTOKEN);
                string pixpdqEndpointAddress = X1V1GatewayUtils.GetEndpointByParametroChiamataAsl(_projectId, _regionCode, Constants.APICODE_DOLOGIN);

                // The outer try catches exceptions from the first request when they are not 404s,
                // and any exception from the retry. Both kinds of failure reach the classification
                // in finally.
                try
                {
                    try
                    {
                        CallSecurityTokenEndpoint(username, password, securityEndpointAddress, securitySAMLVersion, "RequestSecurityToken");
                    }
                    catch (Exception es)
                    {
                        _logger.Info("Exception CallSecurityTokenEndpoint " + es.Message);
                        // Only a 404 whose message matches this exact text triggers the retry. Any
                        // other failure is rethrown to the outer handlers below.
                        if (es.Message.Contains("The remote server returned an error: (404) Not Found."))
                        {
                            // The retry happens only when the DOLOGIN settings differ in URL or
                            // SAML version. If they are the same, the 404 is swallowed and the
                            // result depends on the token state left by the failed request.
                            if (!securityEndpointAddress.Equals(pixpdqEndpointAddress) || !securitySAMLVersion.Equals(pixpdqSAMLVersion))
                            {
                                //Se GetEndpointByParametroChiamataAsl restituisce un'URL che subito dà 404 si tenta l'altro URL, perché potrebbe essere un problema inclinico
                                string dbgMsg = "Send STS 404, change URL from: " + x1v1GatewayClient.SecurityEndpoint.Url + " SAML version:" + securitySAMLVersion.ToString() + " to: " + pixpdqEndpointAddress + " SAML version:" + pixpdqSAMLVersion.ToString();
                                _logger.Info(dbgMsg);
                                ManagerProxy.getInstance().DebugMessageManager.MsgDbg(dbgMsg, LogLevel.INFO, "X1V1ConnectionGateway", "GetToken");
                                CallSecurityTokenEndpoint(username, password, pixpdqEndpointAddress, pixpdqSAMLVersion, "RequestSecurityTokenPixPdq");
                            }
                        }
                        else
                        {
                            throw es;
                        }
                    }
                }
                catch (X1V1GatewayException e)
                {
                    // The gateway's own code and message become the text that the finally block
                    // classifies.
                    lastErrorCode = e.Code;
                    lastErrorDescription = e.Message;
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Exception: " + e.Message, LogLevel.ERROR, "X1V1ConnectionGateway", "GetToken");
                    _logger.Error(e.Message);
                }
                catch (Exception e)
                {
                    // Any other exception gets fixed code and description values, which none of
                    // the patterns in finally match, so the result falls through to NoAccess.
                    lastErrorCode = "EWCONNECTIONGATEWAYX1V1EXT";
                    lastErrorDescription = "CONNECTIONGATEWAYX1V1EXT";
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Exception: " + e.Message, LogLevel.ERROR, "X1V1ConnectionGateway", "GetToken");
                    _logger.Error(e.Message);
                }
                finally
                {
                    // Checks run in order, and the first match wins. A token on the manager means
                    // success whatever error text was recorded. The remaining results come from
                    // the TokenAckAssertion text inside lastErrorDescription, then from the
                    // E2EX01N code.
                    bool warningLunedi = Regex.IsMatch(lastErrorDescription, @"(?i)\bnon sono operativ[ei]\sal\s.*\b", RegexOptions.IgnoreCase);
                    if (x1v1XdsbManager.SecurityToken != null)
                    {
                        ret = LoginResponse.Succeeded;
                    }
                    else if (IsTokenCached(lastErrorDescription, "ExceptionEX") ||
                             IsTokenCached(lastErrorDescription, "Exception") ||
                             IsTokenCached(lastErrorDescription, "ln errore") ||
                             IsTokenCached(lastErrorDescription, "no access"))
                    {
                        ret = LoginResponse.RequestTimedOut;
                    }
                    else if (IsTokenCached(lastErrorDescription, "Unauthorized") ||
                             IsTokenCached(lastErrorDescription, "401"))
                    {
                        ret = LoginResponse.InvalidCredentials;
                    }
                    else if (IsTokenCached(lastErrorDescription, "2022-1652337600000") ||
                             IsTokenCached(lastErrorDescription, "Suspended"))
                    {
                        ret = LoginResponse.Suspended;
                    }
                    else if (lastErrorDescription.Contains("Operazione temporaneamente non operativa.") || (lastErrorCode != null && lastErrorCode.Contains("E2EX01N")))
                    {
                        ret = LoginResponse.SuspendedWarning;
                    }
                    else
                    {
                        ret = LoginResponse.NoAccess;
                    }
                }
                // Only a real success updates tokenSAML from the manager and refreshes the cache
                // entry with the token's expiry.
                if (ret == LoginResponse.Succeeded)
                {
                    loggedUsername = username;
                    loggedPassword = password;
                    tokenSAML = x1v1XdsbManager.SecurityToken;
                    ManagerProxy.getInstance().TokenManager.PutToken<X1V1SecurityToken>(tokenSAML, key, Convert.ToBase64String(Encoding.UTF8.GetBytes(username)), tokenSAML.Expires);
                }
                else if (ret != LoginResponse.InvalidCredentials &&
                         ret != LoginResponse.Suspended &&
                         !ManagerProxy.getInstance().DebugMessageManager.ShowWarningAndAskConfirmationToExit("Service interruption at this time. Do you want to continue using offline mode?", string.Empty, string.Empty, true))
                {
                    ret = LoginResponse.Succeeded;
                    loggedUsername = username;
                    loggedPassword = password;
                    tokenSAML = new X1V1SecurityToken();
                    tokenSAML.Assertion = "suspended";
                    ManagerProxy.getInstance().TokenManager.PutToken<X1V1SecurityToken>(tokenSAML, key, Convert.ToBase64String(Encoding.UTF8.GetBytes(username)), tokenSAML.Expires);
                }
            }

            return ret;
        }

        /// <summary>
        /// Builds a regex for a TokenAckAssertion element whose xs:string text is exactly txt, and
        /// reports whether data contains one. For example, "no access" matches
        /// &lt;dm:TokenAckAssertion type="xs:string"&gt;no access&lt;/dm:TokenAckAssertion&gt;.
        /// Because txt is not escaped, it is read as a regex, and the .* cannot cross a line break.
        /// </summary>
        private bool IsTokenCached(string data, string txt)
        {
            string pattern = @"<dm:TokenAckAssertion type=.*xs:string"">" + txt + "</dm:TokenAckAssertion>";
            string input = data;
            RegexOptions options = RegexOptions.Multiline;
            return Regex.Matches(input, pattern, options)?.Count > 0;
        }

        /// <summary>
        /// Points the client at the chosen STS URL and refreshes the SSL setting on both objects
        /// before the timed request. The label only names the attempt in the timing log line.
        /// </summary>
        private void CallSecurityTokenEndpoint(string username, string password, string endpointAddress, SAMLVersion samlVersion, string SoapActionRequestSecToken)
        {
            x1v1GatewayClient.SecurityEndpoint.Url = endpointAddress;
            x1v1GatewayClient.SSLForceSsl3Protocol = X1V1GatewayUtils.GetSSLForceSsl3Protocol(_projectId, _regionCode);
            x1v1XdsbManager.SSLForceSsl3Protocol = x1v1GatewayClient.SSLForceSsl3Protocol;

            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            CallSecurityTokenClient(username, password, samlVersion);
            sw.Stop();
            _logger.Info("CallSecurityTokenClient " + SoapActionRequestSecToken + " [" + username + "]: " + sw.ElapsedMilliseconds + " msec");
        }


        /// <summary>
        /// Clears all three error fields so that only this request's errors are classified. The
        /// token is set to null before the request, so an exception leaves no earlier token behind,
        /// and GetToken's finally sees null. The method is virtual, so a subclass can replace the
        /// actual request.
        /// </summary>
        public virtual void CallSecurityTokenClient(string username, string password, SAMLVersion securitySAMLVersion)
        {
            lastErrorCode = string.Empty;
            lastErrorDescription = string.Empty;
            lastErrorWarning = string.Empty;

            x1v1XdsbManager.SecurityToken = null;
            x1v1XdsbManager.SecurityToken = x1v1GatewayClient.RequestSecurityToken(username, password, securitySAMLVersion);
        }


        /// <summary>
        /// Renews the login if it has expired, then sends documento through the call chosen by the
        /// API code and returns the response text. A non-empty attachment takes priority over the
        /// API code. Security warnings from the gateway come back as an OperationResult XML string,
        /// and other failures are rethrown.
        /// </summary>
        public virtual string SendMsg(string parametroChiamataAsl, string documento, string allegato, string relatedDocumentEntryUniqueId, string relatedExtrinsicObject)
        {
            string ret = string.Empty;
            try
            {
                if (IsLoginExpired())
                {
                    // The result is not checked. If renewal fails, the call proceeds with whatever
                    // tokenSAML and manager token are left.
                    GetToken(loggedUsername, loggedPassword, parametroChiamataAsl);
                }

                // The XDS.b token is kept only for the plain patient document query, so a token
                // from an earlier list query can be reused there. Every other call starts without
                // one.
                if (!parametroChiamataAsl.Equals(Constants.APICODE_DOPATIENTDOCUMENTQUERY))
                {
                    x1v1XdsbManager.XDSbToken = null;
                }

                // Any call with an attachment is sent as a provide-and-register document set, and
                // its SOAP body is returned.
                if (!string.IsNullOrEmpty(allegato))
                {
                    System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
                    ret = X1V1GatewayUtils.WRAP_ProvideAndRegisterDocumentSet_S(x1v1XdsbManager, _projectId, _regionCode, parametroChiamataAsl, documento, allegato, relatedDocumentEntryUniqueId, relatedExtrinsicObject);
                    sw.Stop();
                    _logger.Info("CallWebServiceClient " + parametroChiamataAsl + ": " + sw.ElapsedMilliseconds + " msec");
                    ret = Utility.Tools.GetSoapBody(ret);
                }
                else if (parametroChiamataAsl.Equals(Constants.APICODE_DOPATIENTDOCUMENTQUERYFRAZIONATA) || parametroChiamataAsl.Equals(Constants.APICODE_DODOCUMENTEXISTSQUERY))
                {
                    //// Registrazione criterio per la ricerca all'Index Repository Registry
                    string prepareForDocumentQuery = parametroChiamataAsl.Equals(Constants.APICODE_DODOCUMENTEXISTSQUERY) ? "PrepareForDocumentQuery" : string.Empty;
                    // Both codes use the list query. The document-exists code also passes
                    // "PrepareForDocumentQuery", and the resulting token is stored in tokenPIX for
                    // later document queries.
                    ret = XDSb2HL7Manager.doPatientDocumentListQuery(x1v1XdsbManager, _projectId, _regionCode, parametroChiamataAsl, documento, prepareForDocumentQuery, out tokenPIX);
                }
                else if (parametroChiamataAsl.Equals(Constants.APICODE_DOPATIENTDOCUMENTQUERY) || parametroChiamataAsl.Equals(Constants.APICODE_DOGETREFERRALOFFERDOCUMENT))
                {
                    //// Registrazione criterio per la ricerca all'Index Repository Registry
                    XmlDocument xml = new XmlDocument();
                    xml.LoadXml(documento);
                    XmlNamespaceManager ns = new XmlNamespaceManager(xml.NameTable);
                    ns.AddNamespace("xds", "urn:uuid:94065326-3619-4059-afe7-7727bdb28ca7");
                    string patientIdentifier = string.Empty;
                    // The identifier node is optional, and when it is missing the identifier stays
                    // empty. The "XX6472" case expects the V3200 node to exist and to hold entry
                    // IDs separated by '|'.
                    XmlNode patientIdentifierNode = xml.SelectSingleNode("/XX3809/XX3015/XX3019", ns);
                    if (patientIdentifierNode != null)
                        patientIdentifier = patientIdentifierNode.InnerText.Trim();
                    // In this case any earlier query tokens are dropped. A registry stored query
                    // filtered on the first entry ID is run to get a fresh tokenPIX. For example,
                    // "id1|id2" queries only "id1".
                    if (patientIdentifier == "XX6472")
                    {
                        tokenPIX = null;
                        x1v1XdsbManager.XDSbToken = null;
                        string patientDocumentEntries = xml.SelectSingleNode("/XX3809/XX3785/V3200", ns).InnerText.Trim();
                        if (string.IsNullOrEmpty(patientDocumentEntries))
                        {
                            throw new Exception("RETRIEVE ERROR: invalid patient information [BadPatientInformation]");
                        }
                        string[] documentEntryIds = patientDocumentEntries.Split('|');
                        XDSbStoredQueryFilter patientIDFilter = new XDSbStoredQueryFilter();
                        patientIDFilter.XDSDocumentEntryUniqueId = documentEntryIds[0];
                        string cmdObjectTypeUUID = "'urn:uuid:34268e47-fdf5-41a6-ba33-82133c465248'";
                        X1V1GatewayUtils.WRAP_RegistryStoredQuery(x1v1XdsbManager, out tokenPIX, _projectId, _regionCode, Constants.APICODE_REGISTRYSTOREDQUERY, cmdObjectTypeUUID, patientIDFilter);
                    }
                    // tokenPIX here is either the token just fetched or the one left by an earlier
                    // list query.
                    ret = XDSb2HL7Manager.doPatientDocumentQuery(x1v1XdsbManager, _projectId, _regionCode, parametroChiamataAsl, documento, tokenPIX);
                }
                else if (parametroChiamataAsl.Equals(Constants.APICODE_DONOTIFICATIONLISTQUERYNAV))
                {
                    // The L2 mail mode is on only when the resource string equals the configured
                    // model value. A missing resource gives false through the null-conditional
                    // call and ??.
                    bool setMailL2 = ((string)X1V1GatewayUtils.GetX1V1Resource(Constants.APICODE_GENERICAPIKEY, Constants.PARAMCODE_MAILSETMODEL, _projectId, _regionCode))?.Equals(Constants.PARAMVALUE_EDM2FROMHAVERSION) ?? false;
                    ret = XDSb2HL7Manager.doNotificationListQueryNAV(GetX1V1NAVManager(parametroChiamataAsl, _regionCode, tokenSAML), _regionCode, parametroChiamataAsl, documento, setMailL2, tokenSAML, _projectId);
                }
                else if (parametroChiamataAsl.Equals(Constants.APICODE_DONOTIFICATIONLISTQUERY))
                {
                    bool setDSUBL2 = ((string)X1V1GatewayUtils.GetX1V1Resource(Constants.APICODE_GENERICAPIKEY, Constants.PARAMCODE_DSUBSETMODEL, _projectId, _regionCode))?.Equals(Constants.PARAMVALUE_ADDTOPULLPOINT) ?? false;
                    // The DSUB manager is built first, because arguments are evaluated left to
                    // right and building it may rewrite documento through ref to add a new
                    // subscription ID. The rewritten request is then the one passed on.
                    ret = XDSb2HL7Manager.doNotificationListQueryDSUB(GetX1V1DSUBManager(ref documento), _projectId, _regionCode, parametroChiamataAsl, documento, setDSUBL2);
                }
                else if (parametroChiamataAsl.Equals(Constants.APICODE_DOMAILMESSAGEREMOVE))
                {
                    ret = XDSb2HL7Manager.doMailMessageRemove(GetX1V1NAVManager(parametroChiamataAsl, _regionCode, tokenSAML), _regionCode, parametroChiamataAsl, documento);
                }
                else 
                {
                    // For PIX/PDQ search and security token calls, a gateway exception's Reason is
                    // returned as the response instead of being raised.
                    if (parametroChiamataAsl.Equals(Constants.APICODE_DOPIXPDQSEARCH) ||
                        parametroChiamataAsl.Equals(Constants.APICODE_DOREQUESTSECURITYTOKEN))
                    {
                        try
                        {
                            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
                            ret = X1V1GatewayUtils.WRAP_X1V1SoapRequest(x1v1XdsbManager, _projectId, _regionCode, parametroChiamataAsl, documento);
                            sw.Stop();
                            _logger.Info("CallLogin " + parametroChiamataAsl + ": " + sw.ElapsedMilliseconds + " msec");
                            ret = Utility.Tools.GetSoapBody(ret);
                        }
                        catch (X1V1GatewayException ex)
                        {
                            ret = ex.Reason;
                        }
                    }
                    else
                    {
                        System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
                        ret = X1V1GatewayUtils.WRAP_X1V1SoapRequest(x1v1XdsbManager, _projectId, _regionCode, parametroChiamataAsl, documento);
                        sw.Stop();
                        _logger.Info("CallWebServiceClient " + parametroChiamataAsl + ": " + sw.ElapsedMilliseconds + " msec");
                        ret = Utility.Tools.GetSoapBody(ret);
                    }
                }
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("SendMsg API: " + parametroChiamataAsl + " \n < " + ret, LogLevel.INFO, "X1V1ConnectionGateway", "SendMsg");
            }
            catch (X1V1GatewayException ex)
            {
                _logger.Error(ex.Message);
                // Only security-origin warnings are turned into a result. All other gateway
                // exceptions are logged and rethrown wrapped in a plain Exception.
                if (ex.Origin == ExceptionOrigin.Security && ex.Level == ExceptionLevel.Warning)
                {
                    // The warning text is "Reason(Code)" when a code exists, and the message is
                    // Reason, with the exception message used as fallback in both cases.
                    string lastErrorWarning = ex.Code != null ? ex.Reason + "(" + ex.Code + ")" : ex.Message;
                    string lastErrorDescription = ex.Reason != null ? ex.Reason : ex.Message;
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg(lastErrorWarning, LogLevel.ERROR, "X1V1ConnectionGateway", "SendMsg");
                    // Builds <e2e:OperationResult> in the E2EX01E namespace, with Message and Code
                    // children, and returns it as the response string.
                    XmlDocument doc = new XmlDocument();
                    doc.AppendChild(doc.CreateElement("e2e", "OperationResult", Constants.E2EX01E));
                    XmlElement messageElement = doc.CreateElement("Message");
                    messageElement.AppendChild(doc.CreateTextNode(lastErrorDescription));
                    doc.DocumentElement.AppendChild(messageElement);
                    XmlElement codeElement = doc.CreateElement("Code");
                    codeElement.AppendChild(doc.CreateTextNode(ex.Code));
                    doc.DocumentElement.AppendChild(codeElement);
                    ret = doc.OuterXml;
                }
                else
                {
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Exception: " + ex.Message, LogLevel.ERROR, "X1V1ConnectionGateway", "SendMsg");
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Exception: " + ex.Message, LogLevel.ERROR, "X1V1ConnectionGateway", "SendMsg");
                _logger.Error(ex.Message);
                throw ex;
            }

            return ret;
        }

        /// <summary>
        /// Configures a notification manager for mail access. The registry and repository URLs come
        /// from the notification-list and document-query API codes, and the POP3 host comes from
        /// the INIT endpoint. It reuses the logged-in credentials as the POP3 account and the given
        /// token for security.
        /// </summary>
        private X1V1NAVManager GetX1V1NAVManager(string parametroChiamataAsl, string regionCode, X1V1SecurityToken securityToken)
        {
            X1V1NAVManager ret = new X1V1NAVManager();
            ret.DelegateLogCall = x1v1GatewayClient.DelegateLogCall;
            ret.RegistryEndpoint.Url = X1V1GatewayUtils.GetEndpointByParametroChiamataAsl(_projectId, regionCode, "DORETRIEVENOTIFICATIONLIST");
            ret.RepositoryEndpoint.Url = X1V1GatewayUtils.GetEndpointByParametroChiamataAsl(_projectId, regionCode, "DOPATIENTDOCUMENTQUERY");
            ret.SecurityToken = securityToken;
            ret.Pop3Address = X1V1GatewayUtils.GetEndpointByParametroChiamataAsl(_projectId, _regionCode, Constants.APICODE_INIT);
            string val = (string)X1V1GatewayUtils.GetX1V1Resource(Constants.APICODE_GENERICAPIKEY, "PINCODE", _projectId, _regionCode);
            // The port comes from the PINCODE resource when it parses as an int, otherwise 110.
            // For example, "995" gives 995, while a null or "abc" value gives 110.
            ret.Pop3PortNumber = int.TryParse(val, out int valNum) ? valNum : 110;
            string valBool = (string)X1V1GatewayUtils.GetX1V1Resource(Constants.APICODE_GENERICAPIKEY, Constants.APIKEY_USEEMAILCONNECTION, _projectId, _regionCode);
            // SSL is enabled only when the resource parses as a boolean true. A missing or
            // unparsable value gives false.
            ret.Pop3UseSSL = bool.TryParse(valBool, out bool valBoolVal) ? valBoolVal : false;
            ret.Pop3AccountName = loggedUsername;
            ret.Pop3Password = loggedPassword;
            ret.LogLevel_File = LoggingLevel.Off;
            ret.LogLevel_Database = LoggingLevel.CONTROLSONLY;
            return ret;
        }

        /// <summary>
        /// Copies the security, authentication and attribute authority tokens from the XDS.b
        /// manager, so the DSUB calls run under the same login. The request must contain a
        /// /XX3809/V3479 node.
        /// </summary>
        private X1V1DSUBManager GetX1V1DSUBManager(ref string request)
        {
            X1V1DSUBManager ret = new X1V1DSUBManager();
            ret.DelegateLogCall = x1v1GatewayClient.DelegateLogCall;

            // Recupero parametri di Securty e Authentication da classe X1V1XDSbManager
            ret.SecurityToken = x1v1XdsbManager.SecurityToken;
            ret.AuthenticationToken = x1v1XdsbManager.AuthenticationToken;
            ret.AttributeAuthorityToken = x1v1XdsbManager.AttributeAuthorityToken;

            XmlDocument xml = new XmlDocument();
            xml.LoadXml(request);

            XmlNode lisID = xml.SelectSingleNode("/XX3809/V3479");

            string subscriptionUniqueId = lisID.InnerText.Trim();
            // With no subscription ID yet, the method subscribes and creates a pull point. It
            // writes the returned ID into the node and reserializes the XML, so the caller's
            // request carries the ID.
            if (string.IsNullOrEmpty(subscriptionUniqueId))
            {
                subscriptionUniqueId = X1V1GatewayUtils.WRAP_SubscribeAndCreatePullpoint(ret, _projectId, _regionCode, request);
                lisID.InnerText = subscriptionUniqueId;
                request = xml.OuterXml;
            }

            return ret;

        }


        /// <summary>
        /// Returns the last ERROR or FATAL log line if one was recorded since the last token
        /// request, otherwise the last error description.
        /// </summary>
        public string GetLastLoginError()
        {
            try
            {
                if (!lastErrorWarning.Equals(string.Empty))
                {
                    return lastErrorWarning;
                }
                else
                {
                    return lastErrorDescription;
                }
            }
            catch (Exception ex)
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Exception: " + ex.Message, LogLevel.ERROR, "X1V1ConnectionGateway", "GetLastLoginError");
                _logger.Error(ex.Message);
                throw ex;
            }
        }

    }
}
