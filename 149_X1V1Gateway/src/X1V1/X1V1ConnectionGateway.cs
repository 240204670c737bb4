/*
 * Connects the application to a remote gateway. It resolves the security and web-service endpoints
 * from the registry, a local XML file or built-in defaults. It then obtains a SAML security token
 * and sends documents or SOAP requests through an XDS.b manager. The constructor runs Init, which
 * builds the gateway client and the XDS.b manager; those must exist before GetToken or SendMsg can
 * work. GetToken keeps the token and the credentials that produced it. SendMsg checks
 * IsLoginExpired, renews the token with those stored credentials if needed, and then picks the
 * endpoint, SOAP version and timeout from its call parameter. Library log messages pass through
 * LogPersonalizzato, which keeps the latest error or fatal text for GetLastLoginError.
 */
using System;
using System.Linq;
using Eu.Teltaza.X1V1Gateway;
using System.Windows.Forms;
using Utility;
using System.Xml;
using System.Diagnostics;

namespace X1V1
{
    /// <summary>
    /// Dispose has an empty body, so the only state is the endpoint strings, the credentials, the
    /// token and the two gateway objects created in Init.
    /// </summary>
    public class X1V1ConnectionGateway : IX1V1Wrapper, IX1V1ConnectorWrapper, IDisposable
    {

        /// <summary>
        /// A single static logger is shared by every instance, so messages from several gateways
        /// end up in the same log.
        /// </summary>
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(X1V1ConnectionGateway));

        /// <summary>
        /// The same manager serves every call type, so each branch of SendMsg overwrites its
        /// web-service url, SOAP version and timeout before calling. GetToken writes its
        /// SecurityToken.
        /// </summary>
        private X1V1XDSbManager x1v1XdsbManager;

        /// <summary>
        /// The client is used only to request tokens. Its SecurityEndpoint.Url is set in Init, but
        /// GetToken's 404 fallback can replace it, and the replacement stays for the object's
        /// lifetime.
        /// </summary>
        private X1V1GatewayClientBase x1v1GatewayClient;

        /// <summary>
        /// Written only by LogPersonalizzato on Error and Fatal messages and never cleared, so it
        /// can still hold text from an earlier, unrelated call.
        /// </summary>
        string lastLoginError = string.Empty;

        /// <summary>
        /// Set once in Init from the registry, but GetToken switches it to version 1.0 for good
        /// when the first endpoint answers with a 404.
        /// </summary>
        private SAMLVersion securitySAMLVersion;

        string endpointBaseSecurity = string.Empty;
        string endpointBaseWebServices = string.Empty;
        string endpointDetailSecurity = string.Empty;
        string endpointDetailWebServices = string.Empty;

        /// <summary>
        /// Stored after each successful or user-accepted login, so that SendMsg can renew an
        /// expired token without asking the caller again.
        /// </summary>
        string loggedUsername = string.Empty;
        string loggedPassword = string.Empty;

        /// <summary>
        /// Null until GetToken succeeds or the user accepts a failed login; IsLoginExpired treats
        /// null as expired.
        /// </summary>
        X1V1SecurityToken tokenSAML = null;

        /// <summary>
        /// Any exception from Init is rethrown, so the caller never receives an instance whose
        /// client or manager was not built.
        /// </summary>
        public X1V1ConnectionGateway()
        {
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// The return value stays false even on success; success is signalled only by the absence
        /// of an exception.
        /// </summary>
        public bool Init()
        {
            bool ret = false;

            try
            {
                // The region code under the OPZIONI key becomes a region name that is used only to
                // build the default base urls below.
                string codRegione = Tools.RegistryGet(Tools.HKLM(), Tools.RegistryElvetiaKey() + "\\OPZIONI", "regione");
                string nomeRegione = Tools.GetRegionUrlFromRegionCode(codRegione);

                // Gestione registro di sistema (chiave di registro/di sistema "X1V1Gateway_url_base_per_security" generica)

                endpointBaseSecurity = Tools.RegistryGet(Tools.HKLM(), Tools.RegistryMwGateKey(), "X1V1Gateway_url_base_per_security");
                // The lookup order is registry, then the x1v1 configuration file, then a default
                // built from the region name. An empty string at each step means the value was not
                // found.
                if (!string.IsNullOrEmpty(endpointBaseSecurity))
                {
                    logger.Info("X1V1: endpointBaseSecurity da registro = '" + endpointBaseSecurity + "'");
                }
                else
                {
                    // Se non ci sono entries di registro, si controlla nel file di configurazione di x1v1
                    endpointBaseSecurity = getEndpointBaseFromFileForSecurity();
                    if (!string.IsNullOrEmpty(endpointBaseSecurity))
                    {
                        logger.Info("X1V1: endpointBaseSecurity da file = '" + endpointBaseSecurity + "'");
                    }
                    else
                    {
                        // Se manca anche nel file di configurazione, si usa il default da codice
                        endpointBaseSecurity = "https://fse.regione." + nomeRegione + ".it";
                        logger.Info("X1V1: endpointBaseSecurity da codice (default) = '" + endpointBaseSecurity + "'");
                    }
                }

                string tmpvar;

                // Gestione registro di sistema (chiave di registro/di sistema "X1V1Gateway_saml_version_per_security")

                // Protocollo di comunicazione del SAML
                tmpvar = Tools.RegistryGet(Tools.HKLM(), Tools.RegistryMwGateKey(), "X1V1Gateway_saml_version_per_security");
                // Only emptiness is checked: any non-empty value, whatever it says, selects SAML
                // 1.0, and a missing or empty value selects 1.1.
                if (!string.IsNullOrEmpty(tmpvar))
                {
                    securitySAMLVersion = SAMLVersion.Version1p0;
                }
                else
                {
                    securitySAMLVersion = SAMLVersion.Version1p1;
                }

                // Gestione registro di sistema (chiave di registro/di sistema "X1V1Gateway_url_detail_per_security")

                endpointDetailSecurity = Tools.RegistryGet(Tools.HKLM(), Tools.RegistryMwGateKey(), "X1V1Gateway_url_detail_per_security");
                if (string.IsNullOrEmpty(endpointDetailSecurity))
                {
                    // Se non ci sono entries di registro, si usa il default da codice
                    endpointDetailSecurity = "/sts/wso2carbon-sts";
                };
                // Forces a leading slash so the value can be appended straight to the base, e.g.
                // "sts/x" becomes "/sts/x".
                endpointDetailSecurity = endpointDetailSecurity.StartsWith("/") ? endpointDetailSecurity : "/" + endpointDetailSecurity;

                // Gestione registro di sistema (chiave di registro/di sistema "X1V1Gateway_url_base_per_web_services" generica)

                endpointBaseWebServices = Tools.RegistryGet(Tools.HKLM(), Tools.RegistryMwGateKey(), "X1V1Gateway_url_base_per_web_services");
                if (!string.IsNullOrEmpty(endpointBaseWebServices))
                {
                    logger.Info("X1V1: endpointBaseWebServices da registro = '" + endpointBaseWebServices + "'");
                }
                else
                {
                    // Se non ci sono entries di registro, si controlla nel file di configurazione di x1v1
                    endpointBaseWebServices = getEndpointBaseFromFileForWebService();
                    if (!string.IsNullOrEmpty(endpointBaseWebServices))
                    {
                        logger.Info("X1V1: endpointBaseWebServices da file = '" + endpointBaseWebServices + "'");
                    }
                    else
                    {
                        // Se manca anche nel file di configurazione, si usa il default da codice
                        endpointBaseWebServices = "https://fse.regione." + nomeRegione + ".it";
                        logger.Info("X1V1: endpointBaseWebServices da codice (default) = '" + endpointBaseWebServices + "'");
                    }
                }

                // Unlike the bases, the detail path has no file fallback: it comes from the
                // registry or from the "/soap/" default.
                endpointDetailWebServices = Tools.RegistryGet(Tools.HKLM(), Tools.RegistryMwGateKey(), "X1V1Gateway_url_detail_per_web_services");
                if (!string.IsNullOrEmpty(endpointDetailWebServices))
                {
                    logger.Info("X1V1: endpointDetailWebServices da registro = '" + endpointDetailWebServices + "'");
                }
                else
                {
                    // Se non ci sono entries di registro, si usa il default da codice
                    endpointDetailWebServices = "/soap/";
                    logger.Info("X1V1: endpointDetailWebServices da codice (default) = '" + endpointDetailWebServices + "'");
                }
                // Both ends are normalised because SendMsg appends the call name directly: "soap"
                // becomes "/soap", then "/soap/".
                endpointDetailWebServices = endpointDetailWebServices.StartsWith("/") ? endpointDetailWebServices : "/" + endpointDetailWebServices;
                endpointDetailWebServices = endpointDetailWebServices.EndsWith("/") ? endpointDetailWebServices : endpointDetailWebServices + "/";

                // Gestione del gateway

                x1v1GatewayClient = new X1V1GatewayClientBase();

                // Sends every log message from the gateway library through LogPersonalizzato,
                // which also fills lastLoginError.
                x1v1GatewayClient.DelegateLogCall = LogPersonalizzato;

                // The manager copies this value below, so both objects use the same SSL setting.
                x1v1GatewayClient.SSLForceSsl3Protocol = false;

                // Setting Endpoint Information for SECURITY NON intra-ASL
                x1v1GatewayClient.SecurityEndpoint.Url = endpointBaseSecurity + endpointDetailSecurity;

                // Token requests always use SOAP 1.1; the web-service SOAP version is chosen per
                // call in SendMsg.
                x1v1GatewayClient.SecurityEndpoint.Version = SoapVersion.Soap1_1;

                string regKey = "X1V1Gateway_timeout_SECURITY";
                // A missing, non-numeric or non-positive registry value yields the 10000 ms
                // default.
                int currTimeout = GatewayUtils.GetTimeoutFromRegistry(regKey);
                x1v1GatewayClient.SecurityEndpoint.SendTimeout = currTimeout > 0 ? currTimeout : 10000;

                // The manager is created after the client because it copies the client's log
                // delegate and SSL flag.
                x1v1XdsbManager = new X1V1XDSbManager();

                x1v1XdsbManager.DelegateLogCall = x1v1GatewayClient.DelegateLogCall;
                x1v1XdsbManager.SSLForceSsl3Protocol = x1v1GatewayClient.SSLForceSsl3Protocol;
                // Database logging is limited to fatal messages, while the file log records
                // everything from trace up.
                x1v1XdsbManager.LogLevel_Database = LoggingLevel.Fatal;
                x1v1XdsbManager.LogLevel_File = LoggingLevel.Trace;
                x1v1XdsbManager.SSLCertificateValidation = true;

            }
            catch (Exception ex)
            {
                // Failures are shown, logged and rethrown, so the constructor propagates them too.
                Tools.MsgDbg("eccezione: " + ex.Message);
                logger.Error(ex.Message);
                throw ex;
            }

            return ret;
        }

        /// <summary>
        /// Legge l'endpoint base per la Security dal file di configurazione di x1v1.
        /// </summary>
        /// <returns></returns>
        private string getEndpointBaseFromFileForSecurity()
        {
            // Returns an empty string when the file is missing, the value is absent or any read or
            // parse step throws, which makes Init fall back to the built-in default.
            string endpoint = string.Empty;
            try
            {
                // La dipendenza dal file di configurazione dell'X1V1Gateway è transitoria: l'obiettivo è infatti 
                // quello di poter fare in modo che le informazioni sui domini regionali possano stare nel registro di sistema
                // in maniera indipendente e dunque condivisibile con più wrapper diversi.
                string filename = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\x1v1\conf\endpoint.xml";
                
                if (System.IO.File.Exists(filename))
                {
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // DTDs are allowed, but with a null resolver no external resource referenced
                    // by the file is loaded.
                    settings.ProhibitDtd = false;
                    settings.XmlResolver = null;
                    XmlReader reader = XmlReader.Create(filename, settings);
                    XmlDocument XmlDoc = new XmlDocument();
                    XmlDoc.Load(reader);
                    // The path selects the value attribute of the constructor-arg of the bean
                    // whose id is serverEndpoint, directly under the root element.
                    endpoint = Tools.GetValue(
                        XmlDoc,
                        XmlDoc.DocumentElement.Name + "/bean[@id='serverEndpoint']/constructor-arg/@value"
                        );
                }
            }
            catch (Exception)
            {
            }
            return endpoint;
        }

        /// <summary>
        /// Legge l'endpoint base per i web services dal file di configurazione di x1v1.
        /// </summary>
        /// <returns></returns>
        private string getEndpointBaseFromFileForWebService()
        {
            // Reads the same file and the same XPath as the security variant, so when both bases
            // come from the file they get the same value.
            string endpoint = string.Empty;
            try
            {
                // La dipendenza dal file di configurazione dell'X1V1Gateway è transitoria: l'obiettivo è infatti 
                // quello di poter fare in modo che le informazioni sui domini regionali possano stare nel registro di sistema
                // in maniera indipendente e dunque condivisibile con più wrapper diversi.
                string filename = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\x1v1\conf\endpoint.xml";

                if (System.IO.File.Exists(filename))
                {
                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.ProhibitDtd = false;
                    settings.XmlResolver = null;
                    XmlReader reader = XmlReader.Create(filename, settings);
                    XmlDocument XmlDoc = new XmlDocument();
                    XmlDoc.Load(reader);
                    endpoint = Tools.GetValue(
                        XmlDoc,
                        XmlDoc.DocumentElement.Name + "/bean[@id='serverEndpoint']/constructor-arg/@value"
                        );
                }
            }
            catch (Exception)
            {
            }
            return endpoint;
        }

        /// <summary>
        /// Wraps each library message in a framed text block with category, function and level. It
        /// then forwards the block both to the debug output and to log4net.
        /// </summary>
        private void LogPersonalizzato(string Message, string Category, string FunctionContext, LoggingLevel Level, string[] MoreParams)
        {
            string errorMessage =
                "\r\n\r\n---------- INIZIO MESSAGGIO DI LOG DI X1V1GATEWAY ----------\r\n" +
                string.Format(
                    "Category: {0} \r\nFunzione: {1}\r\nLivello: {2}\r\n\r\n{3}",
                    Category,
                    FunctionContext,
                    Level.ToString(),
                    Message
                    ) +
                "\r\n----------  FINE MESSAGGIO DI LOG DI X1V1GATEWAY  ----------\r\n\r\n\r\n";
            
            // The switch works on the enum's name, so Trace maps to a log4net Debug entry. Off and
            // any unlisted level produce no output.
            switch (Level.ToString())
            {
                case "Trace":
                    Tools.MsgDbg(Category + "." + FunctionContext + "()", errorMessage, Tools.ErrorLevelTypes.Debug);
                    logger.Debug(errorMessage);
                    break;
                
                case "Info":
                    Tools.MsgDbg(Category + "." + FunctionContext + "()", errorMessage, Tools.ErrorLevelTypes.Info);
                    logger.Info(errorMessage);
                    break;

                case "Warn":
                    Tools.MsgDbg(Category + "." + FunctionContext + "()", errorMessage, Tools.ErrorLevelTypes.Warning);
                    logger.Warn(errorMessage);
                    break;

                case "Error":
                    // Error and Fatal are the only levels that update the last error, which login
                    // failures later attach to their exceptions.
                    lastLoginError = errorMessage;  // MEMENTO PER RECUPERO ULTIMA ECCEZIONE, DOPO EVENTUALE RIFIUTO X1V1 DI LOGIN (VEDASI: GetLastLoginError())
                    Tools.MsgDbg(Category + "." + FunctionContext + "()", errorMessage, Tools.ErrorLevelTypes.Error);
                    logger.Error(errorMessage);
                    break;

                case "Fatal":
                    lastLoginError = errorMessage;  // MEMENTO PER RECUPERO ULTIMA ECCEZIONE, DOPO EVENTUALE RIFIUTO X1V1 DI LOGIN (VEDASI: GetLastLoginError())
                    Tools.MsgDbg(Category + "." + FunctionContext + "()", errorMessage, Tools.ErrorLevelTypes.Fatal);
                    logger.Fatal(errorMessage);
                    break;

                case "Off":
                    Tools.Nop();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Nothing is released here; the client and manager are simply left for the garbage
        /// collector.
        /// </summary>
        public void Dispose()
        {
        }

        public int GetLoginMethod()
        {
            // The try body holds only an assignment, so this method returns 1 on every call.
            int ret = 666;

            try
            {
                
                ret = 1;

            }
            catch (Exception ex)
            {
                Tools.MsgDbg("eccezione: " + ex.Message);
                logger.Error(ex.Message);
                throw ex;
            }

            return ret;
        }

        /// <summary>
        /// Pincode login is no longer handled: the method only writes a debug message and returns
        /// false without contacting the gateway.
        /// </summary>
        public bool Login(string pincode)
        {
            bool ret = false;

            try
            {
                // X1V1ConnectionGateway - Gestione non più disponibile
                Tools.MsgDbg("LoginMode.Pincode non gestito");
            }
            catch (Exception ex)
            {
                Tools.MsgDbg("eccezione: " + ex.Message);
                logger.Error(ex.Message);
                throw ex;
            }
            return ret;
        }

        /// <summary>
        /// The call parameter is fixed to "sar-iti41". Any result other than OK raises
        /// X1V1LoginException with the text "LOGIN_&lt;result&gt;:" followed by the last logged
        /// error. That includes the 0 that GetToken returns when the user chooses to continue after
        /// a failure.
        /// </summary>
        public int LoginExtended(string username, string password)
        {
            int ret = -1;
            try
            {
                ret = GetToken(username, password, "sar-iti41");  // Qui il parametroChiamataAsl passa da GateSRV e al momento non viene recuperato in alcun modo: lo forziamo qui

                // If ret is not a defined member of the enum, ToString in the message below prints
                // the bare number.
                LoginResponse loginResult = (LoginResponse)ret;
                if (loginResult != LoginResponse.OK)
                {
                    string errore = GetLastLoginError();
                    throw new X1V1LoginException(loginResult, "LOGIN_" + loginResult.ToString() + ":" + errore);
                }
                return ret;
            }
            catch (Exception ex)
            {
                Tools.MsgDbg("eccezione: " + ex.Message);
                logger.Error(ex.Message);
                throw ex;
            }

        }

        public bool IsLoginExpired()
        {
            bool ret = true;
            
            try
            {
                // A placeholder token created after an accepted failed login is not null, so in
                // that case the answer depends only on its own IsExpired.
                ret = tokenSAML == null || tokenSAML.IsExpired;
            }
            catch (Exception ex)
            {
                Tools.MsgDbg("eccezione: " + ex.Message);
                logger.Error(ex.Message);
                throw ex;
            }
            return ret;
        }

        public string GetToken(string username, string password)
        {
            // Returns the assertion text only on OK. In every other case it returns an empty
            // string, including the 0 result of an accepted failed login.
            int ret = GetToken(username, password, "");
            if (ret == (int)LoginResponse.OK)
            {
                return tokenSAML.Assertion;
            }
            else
            {
                return "";
            }
        }

        public int GetToken(string username, string password, string parametroChiamataAsl)
        {
            int ret = -1;

            try
            {
                Stopwatch taimer;
                // The old token is cleared first, so a request that fails without a retry leaves
                // it null, and the result below becomes -1.
                x1v1XdsbManager.SecurityToken = null;
                try
                {
                    taimer = Stopwatch.StartNew();
                    x1v1XdsbManager.SecurityToken = x1v1GatewayClient.RequestSecurityToken(username, password, securitySAMLVersion);
                    taimer.Stop();
                    logger.Info("X1V1 GATEWAY - GET TOKEN (NEW TYPE: carbon): durata della chiamata x1v1GatewayClient.RequestSecurityToken(username='" + username + "'): " + taimer.ElapsedMilliseconds.ToString() + " ms");
                }
                catch (Exception e)
                {
                    logger.Info("X1V1 GATEWAY - GET TOKEN (NEW TYPE: carbon): ExceptionMessage = " + e.Message);
                    
                    if (e.Message.Contains("404"))
                    {
                        string endpoint = endpointBaseSecurity + "/idp-ws/services/BasicSAMLIssuer";
                        SAMLVersion newSamlVer = SAMLVersion.Version1p0;
                        // The retry happens only when the settings actually change. If the older
                        // endpoint itself answers 404, no second retry follows and the token stays
                        // null.
                        if (!x1v1GatewayClient.SecurityEndpoint.Url.Equals(endpoint) || !securitySAMLVersion.Equals(newSamlVer))
                        {
                            string message = "RequestSecurityToken(url=" + x1v1GatewayClient.SecurityEndpoint.Url + "; SAMLVersion=" + securitySAMLVersion.ToString() + ") fallita con eccezione 404.\nImposto come nuovo default: url=" + endpoint + "; SAMLVersion=" + newSamlVer.ToString();
                            logger.Info(message);
                            Tools.MsgDbg(message, Tools.ErrorLevelTypes.Info);

                            // Imposta come permanente il default (OLD TYPE: no carbon)
                            x1v1GatewayClient.SecurityEndpoint.Url = endpoint;
                            securitySAMLVersion = newSamlVer;
                            
                            // Ripete la chiamata di autenticazione verso il nuovo default
                            taimer = Stopwatch.StartNew();
                            // An exception from this retry is not handled by the inner catch; it
                            // reaches the outer catch and is rethrown to the caller.
                            x1v1XdsbManager.SecurityToken = x1v1GatewayClient.RequestSecurityToken(username, password, securitySAMLVersion);
                            taimer.Stop();
                            logger.Info("X1V1 GATEWAY - GET TOKEN (OLD TYPE: no carbon): durata della chiamata x1v1GatewayClient.RequestSecurityToken(username='" + username + "'): " + taimer.ElapsedMilliseconds.ToString() + " ms");
                        }
                    }
                }

                // The result is OK when a token was obtained, otherwise -1.
                ret = (x1v1XdsbManager.SecurityToken != null ? (int)LoginResponse.OK : -1);

                LoginResponse loginResult = (LoginResponse)ret;

                if (loginResult == LoginResponse.OK)
                {
                    loggedUsername = username;
                    loggedPassword = password;
                    tokenSAML = x1v1XdsbManager.SecurityToken;
                }
                else
                {
                    string errore = GetLastLoginError();
                    
                    // On failure the user is asked whether to go on. Yes stores the credentials
                    // with a placeholder assertion and returns 0. No throws X1V1LoginException
                    // carrying the last logged error.
                    if (Tools.ExitWithWarning("ATTENZIONE: login fallito.", String.Empty, string.Empty, true))
                    {
                        ret = 0;
                        loggedUsername = username;
                        loggedPassword = password;
                        tokenSAML = new X1V1SecurityToken();
                        tokenSAML.Assertion = "ASSERTION_FITTIZIA_DI_DEBUG";
                    }
                    else
                    {
                        throw new X1V1LoginException(loginResult, "LOGIN FALLITO: " + errore);
                    }
                }
                
            }
            catch (Exception ex)
            {
                Tools.MsgDbg("eccezione: " + ex.Message);
                logger.Error(ex.Message);
                throw ex;
            }
            return ret;
        }

        public string SendMsg(string parametroChiamataAsl, string documento, string allegato, string relatedDocumentEntryUniqueId)
        {
            string ret = string.Empty;
            try
            {
                // Renewal reuses the stored credentials; before any login these are empty strings.
                // The outcome of the renewal is not checked here, and a failure surfaces as an
                // exception from GetToken.
                if (IsLoginExpired())
                {
                    GetToken(loggedUsername, loggedPassword, parametroChiamataAsl);
                }
                // Three routes: these four names are XDS.b provide-and-register calls, the two
                // cancellation names are plain SOAP requests, and anything else needs its own url
                // in the registry.
                if (parametroChiamataAsl.Equals("sar-iti41") || parametroChiamataAsl.Equals("DocumentRepository_ProvideAndRegisterDocumentSetB") || parametroChiamataAsl.Equals("sar-iti41-rplc") || parametroChiamataAsl.Equals("iti41mw"))
                {
                    // Comunicazione con l'host remoto per il SaveDocumentSet,
                    // utilizzando la versione del protocollo SOAP definita in enum.

                    // In asstenza di use case nativi, il DefaultMode è per TOCCATA al momento, così si evita di hardcodare qua alcun mode e si demanda la questione all'endpoint server.
                    XDSbAssociationType currXDSbAssociationType = XDSbAssociationType.None;

                    // Document submissions use SOAP 1.2, while the other two routes use SOAP 1.1.
                    x1v1XdsbManager.WebServiceEndpoint.Version = SoapVersion.Soap1_2;
                    // The replacement call shares the iti41mw endpoint; every other name is
                    // appended as is, e.g. "sar-iti41" gives base + "/soap/sar-iti41".
                    string currEndpointDetailWebServices = (parametroChiamataAsl.Equals("sar-iti41-rplc") ? endpointDetailWebServices + "iti41mw" : endpointDetailWebServices + parametroChiamataAsl);
                    x1v1XdsbManager.WebServiceEndpoint.Url = endpointBaseWebServices + currEndpointDetailWebServices;

                    // Construisce il set dei documenti da inviare
                    XDSbDocumentSet documentSet = GatewayUtils.GetXDSbDocumentSet(documento, allegato);

                    string currRelatedExtrinsicObject = string.Empty;
                    // For a replacement, the registry is first queried for the object id of the
                    // document being replaced, and the submission is marked with the RPLC
                    // association.
                    if (parametroChiamataAsl.Equals("sar-iti41-rplc"))
                    {
                        Uri currEndpointUrl = new Uri(x1v1XdsbManager.WebServiceEndpoint.Url);
                        // GetRelatedExtrinsicObjectId points the manager at the stored-query url,
                        // so the submission url is saved here and restored after the lookup.
                        string savedEndpointUrl = x1v1XdsbManager.WebServiceEndpoint.Url;
                        currXDSbAssociationType = XDSbAssociationType.RPLC;
                        currRelatedExtrinsicObject = GetRelatedExtrinsicObjectId(relatedDocumentEntryUniqueId, currRelatedExtrinsicObject, currEndpointUrl);
                        // Aggiorna la DocumentUniqueId del DocumentEntry per distinguerla da quella del documento sostituito
                        documentSet.DocumentEntries[0].DocumentUniqueId = documentSet.DocumentEntries[0].DocumentUniqueId + "-1";
                        x1v1XdsbManager.WebServiceEndpoint.Url = savedEndpointUrl;
                    }

                    // "sar-iti41" reads the DEMAT_SATPE key with a 10000 ms default. The other
                    // three names read DPCM_SATPE with a 20000 ms default.
                    string regKey = "X1V1Gateway_timeout_" + (parametroChiamataAsl.Equals("sar-iti41") ? "DEMAT_SATPE" : "DPCM_SATPE");
                    int regTimeout = (parametroChiamataAsl.Equals("sar-iti41") ? 10000 : 20000);
                    int currTimeout = GatewayUtils.GetTimeoutFromRegistry(regKey);
                    x1v1XdsbManager.WebServiceEndpoint.SendTimeout = currTimeout > 0 ? currTimeout : regTimeout;
                    
                    Stopwatch taimer = Stopwatch.StartNew();
                    ret = x1v1XdsbManager.ProvideAndRegisterDocumentSet_S(documentSet, currXDSbAssociationType, currRelatedExtrinsicObject);
                    taimer.Stop();
                    logger.Info("X1V1 GATEWAY - INVIO DOCUMENTO (" + parametroChiamataAsl + "): durata della chiamata x1v1XdsbManager.ProvideAndRegisterDocumentSet_S(): " + taimer.ElapsedMilliseconds.ToString() + " ms");
                }
                else if (parametroChiamataAsl.Equals("demAnnullaPrescritto") || parametroChiamataAsl.Equals("dpcmAnnullaPrescritto"))
                {
                    x1v1XdsbManager.WebServiceEndpoint.Version = SoapVersion.Soap1_1;
                    x1v1XdsbManager.WebServiceEndpoint.Url = endpointBaseWebServices + endpointDetailWebServices + parametroChiamataAsl;

                    // Timeouts: DEMAT_SAASPE for "demAnnullaPrescritto", DPCM_SAASPE for the other
                    // name, and 20000 ms when the registry gives no positive value.
                    string regKey = "X1V1Gateway_timeout_" + (parametroChiamataAsl.Equals("demAnnullaPrescritto") ? "DEMAT_SAASPE" : "DPCM_SAASPE");
                    int currTimeout = GatewayUtils.GetTimeoutFromRegistry(regKey);
                    x1v1XdsbManager.WebServiceEndpoint.SendTimeout = currTimeout > 0 ? currTimeout : 20000;

                    // Qui va rimossa l'intestazione standard XML
                    documento = Tools.RemoveXmlDeclaration(documento);
                    
                    Stopwatch taimer = Stopwatch.StartNew();
                    // CALLING NEW PLATFORM X1V1 API
                    ret = x1v1XdsbManager.X1V1SoapRequest(documento, "http://annullaprescritto.wsdl.dem.sanita.finanze.it/AnnullaPrescritto");
                    taimer.Stop();
                    logger.Info("X1V1 GATEWAY - CANCELLAZIONE PRESCRIZIONE (" + parametroChiamataAsl + ") - durata della chiamata x1v1XdsbManager.X1V1SoapRequest(): " + taimer.ElapsedMilliseconds.ToString() + " ms");
                }
                else
                {
                    // BEGIN: Gestione generica

                    string regKey = "X1V1Gateway_url_" + parametroChiamataAsl;
                    // The registry value is the complete url and is used unchanged, without the
                    // base or detail paths resolved in Init.
                    string endpointBaseServiceAction = Tools.RegistryGet(Tools.HKLM(), Tools.RegistryMwGateKey(), regKey);
                    
                    if (!string.IsNullOrEmpty(endpointBaseServiceAction))
                    {
                        logger.Info("X1V1: url SoapRequest da registro = '" + endpointBaseServiceAction + "'");

                        x1v1XdsbManager.WebServiceEndpoint.Version = SoapVersion.Soap1_1;
                        x1v1XdsbManager.WebServiceEndpoint.Url = endpointBaseServiceAction;

                        string customRegKey = "X1V1Gateway_timeout_" + parametroChiamataAsl;
                        int currTimeout = GatewayUtils.GetTimeoutFromRegistry(customRegKey);
                        x1v1XdsbManager.WebServiceEndpoint.SendTimeout = currTimeout > 0 ? currTimeout : 20000;

                        // Qui va rimossa l'intestazione standard XML
                        documento = Tools.RemoveXmlDeclaration(documento);

                        logger.Info("X1V1 GATEWAY - PRE INVIO DOCUMENTO (" + parametroChiamataAsl + ") - WebServiceEndpoint: " + x1v1XdsbManager.WebServiceEndpoint.Url);
                        
                        Stopwatch taimer = Stopwatch.StartNew();
                        // CALLING NEW PLATFORM X1V1 API
                        ret = x1v1XdsbManager.X1V1SoapRequest(documento, "urn:mediate");
                        taimer.Stop();
                        logger.Info("X1V1 GATEWAY - CHIAMATA SOAP (" + parametroChiamataAsl + ") - durata della chiamata x1v1XdsbManager.X1V1SoapRequest(): " + taimer.ElapsedMilliseconds.ToString() + " ms");
                    }
                    else
                    {
                        logger.Error("X1V1 GATEWAY - CHIAMATA SOAP (" + parametroChiamataAsl + ") fallita: chiave di registro 'HHLM/Software/Elvetia-Teltaza/mw_gate/" + regKey + "' non trovata.");

                        Tools.MsgDbg("SendMsg(" + parametroChiamataAsl + ") fallita: chiave di registro 'HHLM/Software/Elvetia-Teltaza/mw_gate/" + regKey + "' non trovata.");
                        
                        // Returns an empty string without any network call, so the caller cannot
                        // tell this case from an empty reply body.
                        return String.Empty;
                    }

                    // END: Gestione generica
                }

                // La seguente elaborazione viene eseguita anche con "SAASPE_REPL_DISP", "SOLE_FLUSSO_PERFORMANCE" e "SOLE_FLUSSO_PERFORMANCE_BASE":  
                Tools.MsgDbg("SendMsg(" + parametroChiamataAsl + ") avvenuta con successo (o con warning non bloccanti) (v. GStudio.log).\n\nMessaggio ricevuto:\n" + ret, Tools.ErrorLevelTypes.Info);
                // Every route that reaches this point returns only the body of the SOAP reply, not
                // the whole envelope.
                ret = Tools.GetSoapBody(ret);
            }
            catch (X1V1GatewayException ex)
            {
                Tools.MsgDbg("eccezione: " + ex.Message);
                logger.Error(ex.Message);
                
                // Agent-side warnings become X1V1GatewayBaseException, which keeps the gateway
                // code. Every other gateway exception is wrapped in a plain Exception with the
                // original kept as inner exception.
                if (ex.Origin == ExceptionOrigin.Agent &&
                    ex.Level == ExceptionLevel.Warning)
                {
                    throw new X1V1GatewayBaseException(ex.Message, ex.Code);
                }
                else
                {
                    throw new Exception(ex.Message, ex);
                }
            }
            catch (Exception ex)
            {
                Tools.MsgDbg("eccezione: " + ex.Message);
                logger.Error(ex.Message);
                throw ex;
            }

            return ret;
        }

        private String GetRelatedExtrinsicObjectId(string relatedDocumentEntryUniqueId, string relatedExtrinsicObject, Uri myUri)
        {
            try
            {
                XDSbStoredQueryFilter filterOptions = new XDSbStoredQueryFilter();
                filterOptions.XDSDocumentEntryUniqueId = relatedDocumentEntryUniqueId;
                XDSbDocumentMetadata metadata = null;
                x1v1XdsbManager.WebServiceEndpoint.Url = myUri.Scheme + Uri.SchemeDelimiter + myUri.Host + "/soap/RegistryStoredQuery";
                metadata = x1v1XdsbManager.GetDocuments(filterOptions);
                // With no metadata found, the incoming value is returned unchanged; SendMsg passes
                // an empty string here.
                if (metadata != null) relatedExtrinsicObject = metadata.ExtrinsicObjectId;
                return relatedExtrinsicObject;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                // Lookup errors are only logged, so the replacement still goes ahead with an empty
                // related object id.
                return string.Empty;
            }
        }

        /// <summary>
        /// Legge dal registro di sistema il timeout (in ms) associato alla chiave indicata.
        /// </summary>
        /// <param name="regKey">Chiave di registro, es. X1V1Gateway_timeout_DEMAT_SATPE, X1V1Gateway_timeout_DEMAT_SAASPE,
        /// X1V1Gateway_timeout_DPCM_SATPE, X1V1Gateway_timeout_DPCM_SAASPE oppure una custom.
        /// </param>
        /// <returns></returns>
        private static int GetTimeoutFromRegistry(string regKey)
        {
            int currTimeout;
            // TryParse sets the value to 0 when the key is missing or not numeric, e.g. "abc"
            // gives 0. Callers read any value at or below 0 as "use the default".
            int.TryParse(Tools.RegistryGet(Tools.HKLM(), Tools.RegistryMwGateKey(), regKey), out currTimeout);
            if (currTimeout > 0)
            {
                Tools.MsgDbg(regKey + " = " + currTimeout + " (da registro)", Tools.ErrorLevelTypes.Info);
            }
            return currTimeout;
        }
       
        public string GetLastLoginError()
        {
            string ret;
            try
            {
                // Holds the framed text of the last Error or Fatal library message, or an empty
                // string if none arrived since construction.
                ret = lastLoginError;
            }
            catch (Exception ex)
            {
                Tools.MsgDbg("eccezione: " + ex.Message);
                logger.Error(ex.Message);
                throw ex;
            }
            return ret;
        }
    
    }
}
