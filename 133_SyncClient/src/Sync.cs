/*
 * Client side of a SyncML-style synchronization with a remote service, holding the message header,
 * credentials, proxy and current user for one session. Each constructor resolves the service base
 * URL, either passed in or read through CloudUtility, and builds a header with a Basic
 * ("user:password") or JWT credential. Init and the credential checks POST a serialized request to
 * the VerificaCredenziali endpoint and turn error codes in the reply into exceptions. The patient
 * sync methods first pick the current user from the local database and then run token-based sync
 * steps from the base class. BaseUrl and the loggers are static, so every instance shares them and
 * the last constructor to run decides the URL for all.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Text;
using System.Net;

using Utility;
using SyncMLContract;
using SyncMLLibCommon;
using MilleBridge;
using MilleBridge.DBModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IdentityModel.Tokens.Jwt;
using DAO.Millewin;

using Beans;
using Eu.Teltaza.MilleCommons.Utility;
using System.Reflection;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;

namespace SyncClient
{
    public partial class Sync : AbstractSync, ISync, IChangePwd, IDisposable
    {
        /// <summary>
        /// Shared by all instances and reassigned by every constructor and by InitLog; the sixth
        /// and earlier constructors that skip InitLog only get a logger, without loading the
        /// log4net file configuration.
        /// </summary>
        private static log4net.ILog errorLog;
        /// <summary>
        /// Static backing for BASE_URL and header Target. Every constructor overwrites it, so
        /// building a new Sync changes the endpoint used by existing instances too.
        /// </summary>
        private static string BaseUrl;

        /// <summary>
        /// Holds new DateTime(1, 1, 1), the earliest DateTime value.
        /// </summary>
        public static DateTime TimeLastSyncInvalid = new DateTime(1, 1, 1);
        /// <summary>
        /// One static requester shared through the Client property; AuthenticateCredentials creates
        /// its own BReq instead of using this one.
        /// </summary>
        private static BReq HttpRequester = new BReq();

        /// <summary>
        /// Proxy handed to the HTTP calls; it can be set by the webproxy setter, by Init, or by
        /// AuthenticateCredentials when that method is given a non-null proxy.
        /// </summary>
        private System.Net.WebProxy mproxy = null;
        private static string UserAgent;

        private SyncMLHdr _header;

        private string databaseDns;
        private string jwtUserName;
        private string jwtPassword;
        private string _backend_owner_user;
        /// <summary>
        /// Backs JwtToken_PatientOwner only. The JWT constructors take a parameter with the same
        /// name that shadows this field, so their token goes into the header credential and this
        /// field stays null until the setter is used.
        /// </summary>
        private string jwtToken;

        private static log4net.ILog SyncLog;
        private static log4net.ILog ChangePwdLog;
        private static log4net.ILog DebugLog;
        private static log4net.ILog ErrorLog;

        public SyncMLHdr Header
        {
            get { return this._header; }
        }
        public string BASE_URL
        {
            get { return BaseUrl; }
            // Writes the static BaseUrl, so it changes the URL for every instance, but it does not
            // update the Target already stored in this instance's header.
            set { BaseUrl = value; }
        }
        public string DatabaseDns
        {
            get { return databaseDns; }
        }
        public string syncUserName
        {
            get { return jwtUserName; }
        }
        /// <summary>
        /// Returns the password as stored: in plain form after Init decrypts it, or exactly as
        /// passed to a constructor.
        /// </summary>
        public string SyncUserPassword
        {
            get { return jwtPassword; }
        }
        public BReq Client
        {
            get { return HttpRequester; }
        }

        /// <summary>
        /// Exposes the ConnectionParams member under another name; it is the connection every
        /// SyncEngine, UserAdapter and MilleDbStorage in this class is built with.
        /// </summary>
        public Utility.DBConnectionParams DBCP_POSTGRESQL
        {
            get { return ConnectionParams; }
            set { ConnectionParams = value; }
        }

        public System.Net.WebProxy webproxy
        {
            get
            {
                return this.mproxy;
            }
            set
            {
                this.mproxy = value;
            }
        }

        public Beans.IUser User_Info
        {
            get
            {
                return this._user_info;
            }
            set
            {
                this._user_info = value;
            }
        }

        public string JwtToken_PatientOwner
        {
            get => jwtToken;
            set => jwtToken = value;
        }

        /// <summary>
        /// Takes the database connection string from GenericUtils and the URL from the cloud
        /// properties. The Basic credential is left empty, so Init must run before any
        /// authenticated call. This is the only constructor that calls InitLog.
        /// </summary>
        public Sync()
        {
            this.mproxy = null;
            // Replaced again a few lines down; the header that callers see is the second one.
            _header = new SyncMLHdr();

            var isCloud = true;
            var esb = "";
            ConnectionParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            CloudUtility.ReadCloudProperties(out BaseUrl, out esb, out isCloud);
            BaseUrl = CloudUtility.GetCloudUrl(isCloud, BaseUrl, esb);

            _header = new SyncMLHdr();
            _header.Source = "LeoWeb";
            _header.Target = BaseUrl;
            _header.VerProt = "2.0";
            _header.VerDTD = "5.0";

            SyncMLHCred cred = new SyncMLHCred();
            cred.Type = SyncMLHCredType.Basic;
            cred.Data = string.Empty;

            _header.Credential = cred;

            InitLog();
        }

        /// <summary>
        /// Uses the given URL as is, without reading cloud properties, and parses the connection
        /// from the DSN string. It does not fill jwtUserName or jwtPassword, so syncUserName and
        /// SyncUserPassword return null.
        /// </summary>
        public Sync(string url, string database_dns, string sync_user_name, string sync_user_password)
        {
            this.mproxy = null;
            _header = new SyncMLHdr();

            ConnectionParams = GenericUtils.GetParamsFromMillePs_dsn(database_dns);

            BaseUrl = url;

            _header = new SyncMLHdr();
            _header.Source = "LeoWeb";
            _header.Target = BaseUrl;
            _header.VerProt = "2.0";
            _header.VerDTD = "5.0";

            SyncMLHCred cred = new SyncMLHCred();
            cred.Type = SyncMLHCredType.Basic;
            // The credential is the pair joined as "name:password"; AuthenticateCredentials later
            // Base64-encodes the UTF-8 bytes of this text into the Basic header.
            cred.Data = string.Concat(sync_user_name, ":", sync_user_password);

            _header.Credential = cred;

            errorLog = log4net.LogManager.GetLogger("SyncClientLogger");
        }

        public Sync(Utility.DBConnectionParams dbcp, string sync_user_name, string sync_user_password)
        {
            this.mproxy = null;
            _header = new SyncMLHdr();

            var isCloud = true;
            var esb = "";
            ConnectionParams = dbcp;
            CloudUtility.ReadCloudProperties(out BaseUrl, out esb, out isCloud);
            BaseUrl = CloudUtility.GetCloudUrl(isCloud, BaseUrl, esb);

            _header = new SyncMLHdr();
            _header.Source = "LeoWeb";
            _header.Target = BaseUrl;
            _header.VerProt = "2.0";
            _header.VerDTD = "5.0";

            SyncMLHCred cred = new SyncMLHCred();
            cred.Type = SyncMLHCredType.Basic;
            cred.Data = string.Concat(sync_user_name, ":", sync_user_password);

            _header.Credential = cred;

            errorLog = log4net.LogManager.GetLogger("SyncClientLogger");
            jwtUserName = sync_user_name;
            jwtPassword = sync_user_password;
        }

        /// <summary>
        /// Authenticates with a JWT instead of Basic: the token becomes the credential data, while
        /// the user name, password and backend owner are kept for use elsewhere in the class.
        /// </summary>
        public Sync(Utility.DBConnectionParams dbcp, string jwtToken , string sync_user_name, string sync_user_password, string backend_owner_user, System.Net.WebProxy _webproxy)
        {
            this.mproxy = null;
            _header = new SyncMLHdr();

            var isCloud = true;
            var esb = "";
            ConnectionParams = dbcp;
            CloudUtility.ReadCloudProperties(out BaseUrl, out esb, out isCloud);
            BaseUrl = CloudUtility.GetCloudUrl(isCloud, BaseUrl, esb);

            _header = new SyncMLHdr();
            _header.Source = "LeoWeb";
            _header.Target = BaseUrl;
            _header.VerProt = "2.0";
            _header.VerDTD = "5.0";

            SyncMLHCred cred = new SyncMLHCred();
            cred.Type = SyncMLHCredType.JWT;
            cred.Data = jwtToken;

            _header.Credential = cred;
            // Uses the property setter, which overwrites the null stored at the start of the
            // constructor.
            webproxy = _webproxy;

            jwtUserName = sync_user_name;
            jwtPassword = sync_user_password;
            _backend_owner_user = backend_owner_user;

            errorLog = log4net.LogManager.GetLogger("SyncClientLogger");
        }

        /// <summary>
        /// Same as the previous constructor, plus it looks up the current user when an id is given;
        /// an empty or null id leaves _user_info unset.
        /// </summary>
        public Sync(Utility.DBConnectionParams dbcp, string jwtToken , string sync_user_name, string sync_user_password, string backend_owner_user, System.Net.WebProxy _webproxy, string userid)
        {
            this.mproxy = null;
            _header = new SyncMLHdr();

            var isCloud = true;
            var esb = "";
            ConnectionParams = dbcp;
            CloudUtility.ReadCloudProperties(out BaseUrl, out esb, out isCloud);
            BaseUrl = CloudUtility.GetCloudUrl(isCloud, BaseUrl, esb);

            _header = new SyncMLHdr();
            _header.Source = "LeoWeb";
            _header.Target = BaseUrl;
            _header.VerProt = "2.0";
            _header.VerDTD = "5.0";

            SyncMLHCred cred = new SyncMLHCred();
            cred.Type = SyncMLHCredType.JWT;
            cred.Data = jwtToken;

            _header.Credential = cred;
            webproxy = _webproxy;

            jwtUserName = sync_user_name;
            jwtPassword = sync_user_password;
            _backend_owner_user = backend_owner_user;

            errorLog = log4net.LogManager.GetLogger("SyncClientLogger");

            if (!string.IsNullOrEmpty(userid))
                CreateCurrentUserFromId(userid);
        }

        /// <summary>
        /// Basic-credential constructor that always calls CreateCurrentUserFromId, so the user
        /// lookup runs even when userid is empty.
        /// </summary>
        public Sync(Utility.DBConnectionParams dbcp, string sync_user_name, string sync_user_password, string userid)
        {
            this.mproxy = null;
            this._header = new SyncMLHdr();

            bool isCloud = true; string esb = "";
            this.ConnectionParams = dbcp;
            CloudUtility.ReadCloudProperties(out BaseUrl, out esb, out isCloud);
            BaseUrl = CloudUtility.GetCloudUrl(isCloud, BaseUrl, esb);

            this._header = new SyncMLHdr();
            this._header.Source = "LeoWeb";
            this._header.Target = BaseUrl;
            this._header.VerProt = "2.0";
            this._header.VerDTD = "5.0";

            SyncMLHCred cred = new SyncMLHCred();
            cred.Type = SyncMLHCredType.Basic;
            cred.Data = sync_user_name + ":" + sync_user_password;

            this._header.Credential = cred;

            errorLog = log4net.LogManager.GetLogger("SyncClientLogger");

            jwtUserName = sync_user_name;
            jwtPassword = sync_user_password;
            CreateCurrentUserFromId(userid);
        }

        /// <summary>
        /// Loads log4net settings from config/SyncClient.log4net under the application base
        /// directory when that file exists. Any exception is swallowed, so a broken configuration
        /// file does not stop construction.
        /// </summary>
        public void InitLog()
        {
            try
            {
                string fileLog4Net = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config"), "SyncClient.log4net");
                if (File.Exists(fileLog4Net))
                {
                    FileInfo newFile = new FileInfo(fileLog4Net);
                    log4net.Config.XmlConfigurator.Configure(newFile);
                }

                errorLog = log4net.LogManager.GetLogger("SyncClientLogger");
            }
            catch { }
        }

        public string Version()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
        #region INIT

        public bool Init(string sync_user_name, string sync_user_password)
        {
            return Init(sync_user_name, sync_user_password, null);
        }

        public bool Init(string sync_user_name, string sync_user_password, bool proxyenabled, string proxyserver, string proxyusername, string proxypassword)
        {
            mproxy = CreateProxy(proxyenabled, proxyserver, proxyusername, proxypassword);

            return Init(sync_user_name, sync_user_password, mproxy);
        }

        /// <summary>
        /// The password arrives in encoded form: the text prefix is stripped and the rest goes
        /// through Deda32W0.rrs_pwd_decrypt before building the Basic credential.
        /// AuthenticateCredentials either returns true or throws, so the user name, password and
        /// backend owner are only stored after a successful check. Any failure is logged and turned
        /// into false.
        /// </summary>
        public bool Init(string sync_user_name, string sync_user_password, System.Net.WebProxy proxy)
        {
            bool retval = false;
            sync_user_password = sync_user_password.Replace("rrsencoder=", String.Empty);
            sync_user_password = Utility.Deda32W0.rrs_pwd_decrypt(sync_user_password);

            SyncMLHCred cred = new SyncMLHCred();
            cred.Type = SyncMLHCredType.Basic;
            cred.Data = sync_user_name + ":" + sync_user_password;

            _header.Credential = cred;

            try
            {
                int validityDays = 0;
                retval = AuthenticateCredentials(cred.Data, sync_user_name, proxy, out validityDays);
                jwtUserName = sync_user_name;
                jwtPassword = sync_user_password;
                // The user is its own backend owner (as ComSync's token request), so
                // VerifyAndRenewToken can renew the token of this Sync.
                _backend_owner_user = sync_user_name;
            }
            catch (System.Exception e)
            {
                errorLog.Error("INIT ERROR", e);
                retval = false;
            }

            return retval;
        }

        public bool VerificaCredenziali(string sync_user_name, string sync_user_password, string usernameMMG, out int validityDays, System.Net.WebProxy _proxy = null)
        {
            validityDays = 0;
            return EffettuaVerificaCredenziali(sync_user_name, sync_user_password, usernameMMG, out validityDays, _proxy);
        }

        /// <summary>
        /// Unlike Init, the password is used as given, with no decryption, and the check runs
        /// against usernameMMG instead of the login name. The new Basic credential stays in the
        /// header after the call, but the jwt fields are not updated.
        /// </summary>
        public bool EffettuaVerificaCredenziali(string sync_user_name, string sync_user_password, string usernameMMG, out int validityDays, System.Net.WebProxy _proxy = null)
        {
            SyncMLHCred cred = new SyncMLHCred();
            cred.Type = SyncMLHCredType.Basic;
            cred.Data = sync_user_name + ":" + sync_user_password;
            _header.Credential = cred;

            bool retval = AuthenticateCredentials(cred.Data, usernameMMG, _proxy, out validityDays);

            return retval;
        }

        /// <summary>
        /// Returns true only on success; every failure, including an error code in the reply,
        /// surfaces as an exception.
        /// </summary>
        private bool AuthenticateCredentials(String cred, string usernameMMG, System.Net.WebProxy proxy, out int validityDays)
        {
            string url = this.BASE_URL + "Sync.svc/VerificaCredenziali";
            string cdt_start = System.DateTime.Now.ToString(LogOptions.LOG_TIMESTAMP);
            bool retval = false;

            try
            {
                SyncMLPassword _request = new SyncMLPassword();
                _request.Header = _header;

                SyncMLLibCommon.SyncEngine ce = new SyncMLLibCommon.SyncEngine(this.ConnectionParams);
                // The header declares the local database schema version, overwriting the fixed
                // "5.0" set by the constructor.
                _header.VerDTD = ce.GetSchemaVersion();

                _request.JsonConnectionParameters = GetJsonConnectionParameters(true, usernameMMG, "", "", "", "", 0).ToString();

                using (var sr = new MilleBridge.MilleDbStorage(this.ConnectionParams))
                {
                    _request.CurrentTime = sr.GetCurrentTimeDataBase();
                }
                // Example: the credential "u:p" becomes "Basic dTpw", the Base64 of its UTF-8
                // bytes.
                string bodyauth = "Basic " + Convert.ToBase64String(new System.Text.UTF8Encoding().GetBytes(cred));

                // TypeNameHandling.All writes .NET type names into the JSON, so the receiving side
                // must read that same format.
                var serializerSettings = new JsonSerializerSettings
                {
                    TypeNameHandling = Newtonsoft.Json.TypeNameHandling.All
                };
                var postData = JsonConvert.SerializeObject(_request, serializerSettings);

                // Despite the variable name, this is the HTTP timeout read from the properties. An
                // empty value falls back to 10000; a non-numeric value makes int.Parse throw,
                // which reaches the catch below and is rethrown.
                string userAgent = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "MilleDARIUS.HttpClient.TimeOut");
                int timeOut = string.IsNullOrEmpty(userAgent) ? 10000 : int.Parse(userAgent);

                BReq client = new BReq();
                // A proxy passed here is stored in mproxy and stays in use for later calls on this
                // instance.
                if (proxy != null)
                {
                    mproxy = proxy;
                }
                // The body to send was already serialized above with the credential. It is taken
                // out only for the logged copy, then put back, so the log does not contain the
                // credential while the header keeps it.
                SyncMLHCred logCred = _header.Credential;
                _header.Credential = null;
                string logData = JsonConvert.SerializeObject(_request, serializerSettings);
                _header.Credential = logCred;
                SyncUtils.logCall(url.Replace(_header.Target, ""), logData, cdt_start, false, false);
                string ret = client.HttpPost(url, postData, UserAgent, bodyauth, null, timeOut, mproxy);
                SyncUtils.logCall(url.Replace(_header.Target, ""), ret, cdt_start, true, false);

                JObject results = JObject.Parse(ret);
                string error_code = (string)results["ERROR_CODE"];
                string error_description = (string)results["ERROR_DESCRIPTION"];

                // VALIDITY_DAYS is optional in the reply; -1 marks that the server did not send
                // it.
                if (results["VALIDITY_DAYS"] != null)
                    validityDays = Convert.ToInt32(results["VALIDITY_DAYS"]);
                else
                    validityDays = -1;

                // Either field being non-empty counts as a failure. The exception thrown here is
                // caught by the catch below, logged a second time and rethrown to the caller.
                if (!string.IsNullOrEmpty(error_code) || !string.IsNullOrEmpty(error_description))
                {
                    errorLog.Error("URL " + url + " ERROR_CODE: " + error_code + " ERROR_DESCRIPTION: " + error_description);
                    retval = false;

                    string myMessageError = ErrorMessageFromCode(error_code, error_description);

                    throw new System.Exception(myMessageError);
                }
                else
                {
                    retval = true;
                }
            }
            catch (Exception e)
            {
                SyncUtils.logCall(url.Replace(_header.Target, ""), e.Message, cdt_start, true, false);

                // Detection relies on the exception text containing "(401) Unauthorized"; such
                // errors are replaced with an Italian message asking the user to log in again, and
                // every other error is rethrown.
                if ((e.Message.Contains("(401) Unauthorized")))
                {
                    errorLog.Warn("EffettuaVerificaCredenziali() Unauthorized: (401)");
                    throw new System.Exception("Utente non autorizzato. Riprovare ad effettuare il login.");
                }
                else
                {
                    errorLog.Error("METHOD URL " + url + " AUTHENTICATION ERROR: " + e);
                    throw e;
                }
            }
            return retval;
        }

        /// <summary>
        /// Maps server error codes to Italian messages. For the two expiry codes the description is
        /// appended, e.g. ACCOUNT_EXPIRED with description D gives "Scadenza Email inviata a: D".
        /// Codes not listed give an empty string, so the exception thrown by the caller then has an
        /// empty message.
        /// </summary>
        private string ErrorMessageFromCode(string error_code, string error_description)
        {
            string myMessageError;
            switch (error_code)
            {
                case "ACCOUNT_NOT_FOUND":
                    myMessageError = "Account non trovato.";
                    break;
                case "ACCOUNT_LOCKED":
                    myMessageError = "Account bloccato.";
                    break;
                case "ACCOUNT_DISABLED":
                    myMessageError = "Account disabilitato.";
                    break;
                case "ACCOUNT_EXPIRED":
                    myMessageError = "Scadenza Email inviata a: " + error_description ;
                    break;
                case "PASSWORD_EXPIRED":
                    myMessageError = "Scadenza Email inviata a: " + error_description;
                    break;
                default:
                    myMessageError = "";
                    break;
            }

            return myMessageError;
        }
        #endregion

        #region utility
        public void FindPatient(string userid)
        {
            CreateCurrentUserFromId(userid);
        }

        /// <summary>
        /// The lookup is skipped when the current user already has this id, so calling it again for
        /// the same user does not touch the database.
        /// </summary>
        public void CreateCurrentUserFromId(string userId)
        {
            if (_user_info == null || !_user_info.IdMw.IdStr.Equals(userId))
            {
                MilleBridge.Adapter.UserAdapter ua = new MilleBridge.Adapter.UserAdapter(ConnectionParams);
                Beans.IUser user = ua.GetUserFromId(userId);

                // Only a doctor or staff user is kept. Patients, relatives and unknown users leave
                // _user_info null and only log a warning, so the instance stays usable but nothing
                // is synced for that user.
                if (user != null && user.Tipo != Eu.Teltaza.MilleCommons.Beans.TipoUtente.PAZIENTE && user.Tipo != Eu.Teltaza.MilleCommons.Beans.TipoUtente.CONGIUNTO)
                    _user_info = user;
                else if (user?.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.PAZIENTE)
                {
                    _user_info = null;
                    errorLog.Warn("Utente PAZIENTE, impossibile sincronizzare, ma app instanziata correttamente. user_id: " + userId);
                }
                else if (user?.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.CONGIUNTO)
                {
                    _user_info = null;
                    errorLog.Warn("Utente CONGIUNTO, impossibile sincronizzare, ma app instanziata correttamente. user_id: " + userId);
                }
                else
                {
                    _user_info = null;
                    errorLog.Warn("Utente non trovato, impossibile sincronizzare, ma app instanziata correttamente. user_id: " + userId);
                }
            }
        }

        /// <summary>
        /// Makes the patient's doctor (pa_medi) the current user when it differs from the one
        /// loaded. If the patient is not found, the current user stays unchanged. Unlike
        /// CreateCurrentUserFromId, no user-type filter is applied, and a failed lookup leaves
        /// _user_info null.
        /// </summary>
        private void SetUserFromPatient(string patientId)
        {
            SyncMLLibCommon.SyncEngine ce = new SyncMLLibCommon.SyncEngine(this.ConnectionParams);
            MilleBridge.DBModel.pazienti_nos02 patientTrovato = ce.PatientInfoGetFromId(patientId);

            if (patientTrovato != null && (_user_info == null || !patientTrovato.pa_medi.Equals(_user_info.IdMw.IdStr)))
            {
                MilleBridge.Adapter.UserAdapter ua = new MilleBridge.Adapter.UserAdapter(ConnectionParams);
                _user_info = ua.GetUserFromId(patientTrovato.pa_medi);
            }
        }

        #endregion
        public bool SyncUser(string userIdEsa, bool fromCloud)
        {
            // 1900-01-01 is the "no time" value used across these sync methods; the overload that
            // is called overwrites it through the out parameter.
            DateTime user_time_rilascio = new DateTime(1900, 1, 1, 0, 0, 0);
            return SyncUser(userIdEsa, fromCloud, out user_time_rilascio);
        }

        public bool SyncUser(string userIdEsa, bool fromCloud, out DateTime user_time_rilascio)
        {
            return SyncUser(userIdEsa, fromCloud, out user_time_rilascio, true);
        }

        /// <summary>
        /// Sincronzza i dati per il paziente
        /// </summary>
        /// <Parametro_Input=userIdEsa></Parametro_Input>
        /// <Parametro_Input=fromCloud></Parametro_Input>
        /// <Parametro_Input=user_time_rilascio></Parametro_Input>
        /// <Parametro_Output=boolean></Parametro_Output>
        public bool SyncUser(string userIdEsa, bool fromCloud, out DateTime user_time_rilascio, bool doDelStory = true)
        {
            bool retval = false;
            DateTime user_time_save = new DateTime(1900, 1, 1, 0, 0, 0);
            try
            {
                SyncMLLibCommon.SyncEngine ce = new SyncMLLibCommon.SyncEngine(ConnectionParams);
                // The incoming id is in the form read by esa2string; the converted id is the one
                // used for the user lookup and the token calls, while SyncAgendae gets the
                // original.
                string userid = userIdEsa.esa2string();
                CreateCurrentUserFromId(userid);

                _header.VerDTD = ce.GetSchemaVersion();

                SyncSide sideToSync = fromCloud ? SyncMLLibCommon.SyncSide.SERVER : SyncMLLibCommon.SyncSide.CLIENT;
                retval = SyncTokensAndGetTime((SyncMLLibCommon.SyncWay.ONE_WAY), sideToSync, userid, true, false, out user_time_save);

                if (retval && doDelStory)
                    SyncBothSides(SyncMLLibCommon.SyncWay.ONE_WAY, sideToSync, userid, false);

                SyncAgendae(userIdEsa, fromCloud);

            }
            catch (Exception e)
            {
                errorLog.Error("syncUser() exception con paziente [" + userIdEsa + "] : " + e.Message);
            }

            // Still 1900-01-01 if an exception happened before SyncTokensAndGetTime set it.
            user_time_rilascio = user_time_save;

            return retval;
        }

        /// <summary>
        /// Fixes the side to CLIENT by passing fromCloud as false.
        /// </summary>
        public bool SyncPatientDeletedDelStoryFromClient_BackGroundMode(string userid, bool forceCompleteSync)
        {
            return SyncPatientDeletedDelStory_BackGroundMode(userid, forceCompleteSync, false);
        }

        /// <summary>
        /// Sincronzza i dati per il paziente
        /// </summary>
        /// <Parametro_Input=userIdEsa></Parametro_Input>
        /// <Parametro_Input=fromCloud></Parametro_Input>
        /// <Parametro_Input=user_time_rilascio></Parametro_Input>
        /// <Parametro_Output=boolean></Parametro_Output>
        public bool SyncPatientDeletedDelStory_BackGroundMode(string userid, bool forceCompleteSync, bool fromCloud)
        {
            var retval = true;
            MilleBridge.DBModel.gettoni lastTokenServer = null;
            var timeLastDelSlog = DateTime.Now;
            var timeLastDelStory = new DateTime(1900, 1, 1, 0, 0, 0);

            var sideToSync = fromCloud ? SyncSide.SERVER : SyncSide.CLIENT;

            /*------ recupera time ultimo delete dal server -------------------------------------------------*/
            timeLastDelSlog = DateTime.Now;
            lastTokenServer = FindSyncTokenNoAlert(sideToSync, userid, SyncMLContract.TipoGettone.PazienteCancellato, forceCompleteSync);
            timeLastDelStory = lastTokenServer == null ? new DateTime(1900, 1, 1, 0, 0, 0) : lastTokenServer.time_rilascio;

            /*------ prima cancelliamo gli slog -------------------------------------------------------------*/
            if (retval) retval = SyncPatientDeletion(sideToSync, userid, timeLastDelStory, 120000);

            /*------ poi lo story ---------------------------------------------------------------------------*/
            if (retval) retval = SaveSyncToken(sideToSync, userid, lastTokenServer, SyncMLContract.TipoGettone.PazienteCancellato, timeLastDelSlog, false);

            return retval;
        }

    }
}
