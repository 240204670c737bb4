/*
 * Exposes the sync client to COM callers under the ProgId MwSyncCom by holding one Sync instance
 * and forwarding most calls to it, some wrapped so exceptions are logged instead of thrown.
 * InitWithUserid is the main setup path: it loads the database parameters into _dbcp, builds the
 * proxy from them and initialises Sync. When the cloud resource is on, it may then replace that
 * Sync with one built around a JWT, so later forwarded calls go to whichever instance it left.
 * GetSyncInfo reports a user's three sync modes, and the _OBSOLETE methods send or query bulk mail
 * through MessageDispatcherLogic_sync with the stored proxy.
 */
namespace SyncCom
{
    using DAO;
    using Eu.Teltaza.MilleCommons.Utility;
    using log4net;
    using SyncClient;
    using SyncCom.VelneVel;
    using System;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Linq;
    using Newtonsoft.Json.Linq;
    using Utility;


    /// <summary>
    /// AutoDual generates a dual class interface, so COM clients can reach these public methods
    /// late-bound through the ProgId or early-bound through the generated interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true), ProgId("MwSyncCom")]
    public class ComSync : IComSync
    {
        /// <summary>
        /// Target of the forwarded calls; InitWithUserid can swap it for a new instance built from
        /// a JWT, and every later call then uses the new one.
        /// </summary>
        private Sync _sync;
        /// <summary>
        /// Static, so one logger is shared by all instances; only InitLog configures it from file,
        /// while the other constructors just fetch it by name if none is set yet.
        /// </summary>
        private static ILog _logger;
        /// <summary>
        /// Null until InitWithUserid or GetSyncInfo builds it from the database parameters; the
        /// mail methods pass whatever value it holds at that moment.
        /// </summary>
        private WebProxy _proxy;
        private string _ConfigFilePath = "";
        /// <summary>
        /// Filled lazily from the Millewin DSN connection string by InitWithUserid and the mail
        /// methods, and kept once set.
        /// </summary>
        private Utility.DBConnectionParams _dbcp = null;

        /// <summary>
        /// Looks for &lt;base&gt;\MWExtSync\log4net.xml under the application base directory and
        /// configures log4net only if that file exists; every exception is swallowed, so a failure
        /// before GetLogger leaves _logger as it was, possibly null.
        /// </summary>
        public void InitLog()
        {
            try
            {
                string configFilePath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MWExtSync"), "log4net.xml");
                if (File.Exists(configFilePath))
                    log4net.Config.XmlConfigurator.Configure(new FileInfo(configFilePath));
                _logger = LogManager.GetLogger("MWExtSync");
            }
            catch { }
        }

        /// <summary>
        /// COM activation needs this parameterless constructor; it builds a Sync with no arguments
        /// and sets up logging, while credentials and proxy arrive later through one of the Init
        /// methods.
        /// </summary>
        public ComSync()
        {
            _sync = new Sync();
            InitLog();
        }

        /// <summary>
        /// Unlike the default constructor, this one does not read the log4net file; it only fetches
        /// the named logger when no instance has set one yet.
        /// </summary>
        public ComSync(string url, string database_dns, string sync_user_name, string sync_user_password)
        {
            _sync = new Sync(url, database_dns, sync_user_name, sync_user_password);
            if (_logger == null)
                _logger = LogManager.GetLogger("MWExtSync");
        }

        /// <summary>
        /// The connection parameters go straight to Sync, so _dbcp stays null here and
        /// InitWithUserid or the mail methods will still load it from the DSN.
        /// </summary>
        public ComSync(Utility.DBConnectionParams dbcp, string sync_user_name, string sync_user_password)
        {
            _sync = new Sync(dbcp, sync_user_name, sync_user_password);
            if (_logger == null)
                _logger = LogManager.GetLogger("MWExtSync");
        }

        /// <summary>
        /// No try block here, so exceptions from Sync reach the COM caller.
        /// </summary>
        public bool SyncUser(string userIdEsa, bool fromCloud)
        {
            return _sync.SyncUser(userIdEsa, fromCloud);
        }

        /// <summary>
        /// Reconfigures logging on every call, then returns false both when Sync reports false and
        /// when it throws, the exception being logged.
        /// </summary>
        public bool SyncAgendae(string userIdEsa, bool fromCloud)
        {
            InitLog();
            bool returnValue = false;
            try
            {
                returnValue = _sync.SyncAgendae(userIdEsa, fromCloud);
            }
            catch (Exception ex)
            {
                _logger.Error(this, ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Forwards directly; exceptions are not caught.
        /// </summary>
        public bool SyncUserByCF(string codiceFiscale)
        {
            return _sync.SyncUserByCF(codiceFiscale);
        }

        public string FindPatient(string userid_esa)
        {
            string returnValue = string.Empty;
            try
            {
                // The ESA id is converted to its string form first, because both the Sync lookup
                // and the VelneVel lookup take that form.
                string useridStr = Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.esa2string(userid_esa);
                _sync.FindPatient(useridStr);
                returnValue = SyncVelneVel.GetInstance(_sync).FindPatient(useridStr);
            }
            catch (Exception ex)
            {
                // Whatever the exception, the same unsupported-method warning is shown before the
                // error is logged and an empty string is returned, so callers cannot tell a
                // failure from an empty result.
                Elvetia.Security.TopMostMessageBox.Show("RESTful Method non supporto. Contattare l'amministratore di sistema.", "Cerca paziente",
                                                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                returnValue = string.Empty;
                _logger.Error(this, ex);
            }
            return returnValue;
        }

        public bool SyncPatient(string patientIdEsa, bool fromServer, bool syncDelStory)
        {
            return _sync.SyncPatient(patientIdEsa, fromServer, syncDelStory);
        }

        /// <summary>
        /// Same as the two-argument SyncUser but also hands back the release time through the out
        /// parameter; exceptions propagate.
        /// </summary>
        public bool SyncUser(string userIdEsa, bool fromCloud, out DateTime user_time_rilascio)
        {
            return _sync.SyncUser(userIdEsa, fromCloud, out user_time_rilascio);
        }

        /// <summary>
        /// Returns this assembly's four-part version, for example 1.0.0.0.
        /// </summary>
        public string Version()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Runs InitWithUserid with no userid, so the per-user sync check is skipped and only the
        /// two account fields must be non-empty.
        /// </summary>
        public bool Init(string sync_user_name, string sync_user_password)
        {
            return InitWithUserid(sync_user_name, sync_user_password, string.Empty);
        }

        /// <summary>
        /// Returns the result of the first _sync.Init; the cloud step afterwards can replace _sync
        /// but never changes that result, and any failure in it is only logged.
        /// </summary>
        public bool InitWithUserid(string sync_user_name, string sync_user_password, string userid)
        {
            // Null or empty account fields fail here, before any database access.
            if (string.IsNullOrEmpty(sync_user_name) || string.IsNullOrEmpty(sync_user_password))
            {
                return false;
            }
            bool returnValue = false;
            if (this._dbcp == null) //se da modulo GP era gia stato valorizzato non fare nulla
            {
                this._dbcp = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            }
            // Init passes no userid: with none there is no user to check, so the account alone decides.
            if (string.IsNullOrEmpty(userid) || IsValidUserForDbName4SyncWithUserid(userid, this._dbcp))
            {
                // The same proxy is passed to Init, assigned to the webproxy property and kept in
                // _proxy for the mail methods.
                this._proxy = MillepatPorting.GetProxy(_dbcp);
                returnValue = _sync.Init(sync_user_name, sync_user_password, this._proxy);
                _sync.webproxy = this._proxy;

                // The cloud step below runs only when this resource converts to true; otherwise
                // setup ends with the plain Init.
                string isUtilityInCloud = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "UTILITY_IN_CLOUD");

                // A null or empty resource value is replaced by "false" before string2logic
                // converts it.
                if (GenericUtils.string2logic(string.IsNullOrEmpty(isUtilityInCloud) ? "false" : isUtilityInCloud))
                {
                    // By default the token is requested for the account name itself.
                    string user_curr = sync_user_name;
                    string jwt = string.Empty;
                    try
                    {
                        using (var usrAdbOfUse = new MilleBridge.Adapter.UserAdapter(_dbcp))
                        {
                            var usr_curr = usrAdbOfUse.GetUserFromId(userid);
                            // A user who is not a Medico has the token requested on behalf of the
                            // associated titolare picked by FirstAssociatedUseridWithSyncEnabled.
                            if (usr_curr.Tipo != Eu.Teltaza.MilleCommons.Beans.TipoUtente.Medico)
                            {
                                var lst_titolari = usrAdbOfUse.GetTitolariACuiSonoAssociato(new Beans.IdMwUser(userid));
                                user_curr = _sync.FirstAssociatedUseridWithSyncEnabled(usr_curr.IdMw.IdStr, lst_titolari);
                            }
                        }

                        // The stored password goes through rrs_pwd_decrypt both for the token
                        // request and for the new Sync.
                        jwt = _sync.GetTokenJWT(user_curr, sync_user_name, Utility.Deda32W0.rrs_pwd_decrypt(sync_user_password));
                        if (!string.IsNullOrEmpty(jwt))
                            this._sync = new Sync(_dbcp, jwt, sync_user_name, Utility.Deda32W0.rrs_pwd_decrypt(sync_user_password), user_curr, this._proxy);

                    }
                    catch (Exception ex)
                    {
                        _logger.Error(this, ex);
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Returns true when sync is enabled for the user itself or, when it is not and the user is
        /// of type MCA, when any associated titolare has it enabled; an empty userid gives false.
        /// Example: an MCA user without sync, linked to two titolari of which the second is
        /// enabled, returns true at the second check.
        /// </summary>
        private bool IsValidUserForDbName4SyncWithUserid(string userid, Utility.DBConnectionParams dbcp)
            {
            // Host and database are logged only when dbcp is non-null with a host name, which
            // guards each dbcp dereference in the log lines.
            bool bb_debug = (dbcp != null && string.IsNullOrEmpty(dbcp.HostName) == false);

            if (bb_debug)
                _logger.Debug("IsValidUserForDbName4SyncWithUserid - HostName: " + dbcp.HostName + " - DataBaseName: " + dbcp.DataBaseName);
            _logger.Debug("IsValidUserForDbName4SyncWithUserid - Userid: " + userid);

            bool bb_mapping_disabled = false;
            try
            {
                if (string.IsNullOrEmpty(userid) == false)
                {
                    using (MilleBridge.MilleDbStorage storage_userid = new MilleBridge.MilleDbStorage(dbcp))
                    {
                        // bb_mapping_disabled takes the IsSyncEnabled result; when true the type
                        // check below is skipped and true is returned at the end.
                        bb_mapping_disabled = DAO.Millewin.DaoTools.IsSyncEnabled(userid, dbcp);
                        
                        if (bb_mapping_disabled == false)
                        {
                            using (var usrAdptOfUse = new MilleBridge.Adapter.UserAdapter(dbcp))
                            {
                                // Only MCA users fall back to their titolari; other types keep the
                                // false result.
                                if (usrAdptOfUse.GetUserFromId(userid).Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.MCA)
                                {
                                    var lstTitolari = usrAdptOfUse.GetTitolariACuiSonoAssociato(new Beans.IdMwUser(userid));
                                    foreach (Beans.IUser usr_titolare in lstTitolari)
                                    {
                                        bb_mapping_disabled = DAO.Millewin.DaoTools.IsSyncEnabled(usr_titolare.IdMw.IdStr, dbcp);
                                        if (bb_mapping_disabled)
                                        {
                                            return true;
                                        }
                                    }
                                    // An empty list, or no enabled titolare, gives false.
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On an exception the flag's current value is returned, which is false unless
                // IsSyncEnabled had already returned true.
                _logger.Error("Errore in IsValidUserForDbName4SyncWithUserid");
                if (bb_debug)
                    _logger.Error("IsValidUserForDbName4SyncWithUserid - HostName: " + dbcp.HostName + " - DataBaseName: " + dbcp.DataBaseName);
                _logger.Error(this, ex);
            }
            return bb_mapping_disabled;
        }

        /// <summary>
        /// Forwards straight to Sync: unlike InitWithUserid it does not load _dbcp, check the user,
        /// store the proxy in _proxy or run the cloud step.
        /// </summary>
        public bool Init(string sync_user_name, string sync_user_password, WebProxy proxy)
        {
            return _sync.Init(sync_user_name, sync_user_password, proxy);
        }

        /// <summary>
        /// Sync receives the raw proxy settings here; _proxy is left unchanged.
        /// </summary>
        public bool Init(string sync_user_name, string sync_user_password, bool proxyenabled, string proxyserver, string proxyusername, string proxypassword)
        {
            return _sync.Init(sync_user_name, sync_user_password, proxyenabled, proxyserver, proxyusername, proxypassword);
        }

        public string ChangeRRSNetPassword(string userId, string newPassword, bool IsTemporary, int pwdSpan)
        {
            return _sync.ChangeRRSNetPassword(userId, newPassword, IsTemporary, pwdSpan);
        }

        /// <summary>
        /// Same as the four-argument overload but lets the caller pass a proxy, defaulting to null.
        /// </summary>
        public string ChangeRRSNetPassword(string userId, string newPassword, bool IsTemporary, int pwdSpan, WebProxy proxy = null)
        {
            return _sync.ChangeRRSNetPassword(userId, newPassword, IsTemporary, pwdSpan, proxy);
        }


        /// <summary>
        /// Works from freshly read DSN parameters rather than _dbcp and overwrites _proxy; returns
        /// one line per mode, each as option name, colon, value, or an empty string if anything
        /// throws.
        /// </summary>
        public string GetSyncInfo(string useridStr, string ssoToken, string ssoRefreshToken)
        {
            string returnValue = string.Empty;
            try
            {
                var dbcp = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
                this._proxy = MillepatPorting.GetProxy(dbcp);
                using (MilleBridge.MilleDbStorage storage_userid = new MilleBridge.MilleDbStorage(dbcp))
                {
                    string rrs_usr = string.Empty, rrs_pwd = string.Empty;
                    // Outside sync-net mode the RRS user and password are read from storage;
                    // inside it an SSO access token is used instead and the stored credentials
                    // stay empty.
                    bool bb_ssoMng = SyncClient.SyncUtils.IsSyncNetMode(dbcp);

                    //ricavo le credenziali

                    if (bb_ssoMng == false) //per anon/sso no bisognano del username e pwd
                        storage_userid.GetCredenzialiRRSNet(useridStr, ref rrs_usr, ref rrs_pwd);
                    else if (GenericUtils.IsValidJwt(ssoToken) == false)
                    {
                        // An invalid token is cleared first, so without a refresh token the method
                        // continues with an empty token; with one, a new access token is fetched
                        // silently using in-memory caching.
                        ssoToken = string.Empty;
                        using (var ssoMng = new DAO_BASE.SSOAccountManager())
                        {
                            if (!string.IsNullOrEmpty(ssoRefreshToken))
                                ssoToken = ssoMng.GetAccessTokenSilent(DAO_BASE.SSOAccountManager.CachingMode.InMemory, ref ssoRefreshToken);
                        }
                    }

                    using (var usrAdptOfUse = new MilleBridge.Adapter.UserAdapter(dbcp))
                    {
                        var usrIdMw = usrAdptOfUse.GetUserFromId(useridStr);
                        bool bb_rrs_net_cloud_mode, bb_rrs_cloud, bb_rrs_mode = false;

                        // A Medico with no token and no credentials gets all three modes false
                        // without calling CheckSyncModeEnabled; in every other case that call
                        // fills all three out values.
                        if (usrIdMw.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Medico && (string.IsNullOrEmpty(ssoToken) && string.IsNullOrEmpty(rrs_usr) && string.IsNullOrEmpty(rrs_pwd)))
                        {
                            bb_rrs_net_cloud_mode = false; bb_rrs_cloud = false; bb_rrs_mode = false;
                        }
                        else
                            SyncClient.SyncUtils.CheckSyncModeEnabled(usrIdMw, dbcp, rrs_usr, rrs_pwd, ssoToken, _ConfigFilePath, out bb_rrs_net_cloud_mode, out bb_rrs_cloud, out bb_rrs_mode, this._proxy);

                        // With SSO on, a Medico found in cloud mode is moved to RRS.Net only: both
                        // cloud flags become false, are saved as the string "False" in the user
                        // options, and a modal message box tells the user.
                        if (bb_ssoMng && bb_rrs_cloud && usrIdMw.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Medico)
                        {
                            bb_rrs_net_cloud_mode = false; bb_rrs_cloud = false;
                            storage_userid.SetUserOpzioni(useridStr, Convert.ToString(bb_rrs_cloud), DAO.SyncCommons.USR_OTHER_OPT_CLOUD_MODE_ON);
                            storage_userid.SetUserOpzioni(useridStr, Convert.ToString(bb_rrs_net_cloud_mode), DAO.SyncCommons.USR_OTHER_OPT_NETRRS_MODE_ON);
                            System.Windows.Forms.MessageBox.Show("Chiamata cloud gestita dal medico titolare RRS Cloud. A lei la sincronizzazione in parte RRS.Net." + System.Environment.NewLine + "Attenzione le comunicazioni andrebbero effettuate tramite il pulsante o l'export da RRS cloud.", "Info RRS Net Sync Cloud", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        }

                        // Example: net-cloud off, cloud on and mode off give the NETCLOUD option
                        // name with ": False", a newline, the CLOUD option name with ": True", a
                        // newline, then the MODE option name with ": False".
                        returnValue = string.Format("{0}: {1}{2}{3}: {4}{5}{6}: {7}", DAO.SyncCommons.USR_OTHER_OPT_NETCLOUD_MODE_ON, Convert.ToString(bb_rrs_net_cloud_mode), Environment.NewLine,
                                                                                     DAO.SyncCommons.USR_OTHER_OPT_CLOUD_MODE_ON, Convert.ToString(bb_rrs_cloud), Environment.NewLine,
                                                                                     DAO.SyncCommons.USR_OTHER_OPT_MODE_ON, Convert.ToString(bb_rrs_mode));
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(this, ex);
            }
            return returnValue;
        }

        /// <summary>
        /// Looks up the user's name, qualification, fiscal code and region, builds the sender
        /// label, extracts the patient ids and hands them to
        /// MessageDispatcherLogic_sync.SendMailBulk with _proxy; on any exception the exception
        /// message is returned in place of the result.
        /// </summary>
        public string SendMailBulk_OBSOLETE(string userId, string jsonPazienti, string strSubject, string strBody, string filtro, string attachBase64, string attachName)
        {
            string resVal = string.Empty;
            try
            {
                if (this._dbcp == null)
                {
                    this._dbcp = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
                }

                string _Qualifica, _Nome, _Cognome, codFis, _Regione;

                //estrae i dati
                using (MilleBridge.Adapter.Interface.IUserAdapter<Beans.IUser> _ADO = new MilleBridge.Adapter.UserAdapter(_dbcp))
                {
                    var usr = _ADO.GetUserFromId(new Beans.IdMwUser(userId).IdStr);
                    _Qualifica = usr.Qualifica;
                    _Nome = usr.Nome;
                    _Cognome = usr.Cognome;
                    codFis = usr.CodiceFiscale;
                    _Regione = usr.CodiceRegione;
                }

                // The qualification and its space appear only when present: an empty Qualifica
                // with Nome A and Cognome B gives "A B", which the next line turns into "Dr. A B "
                // with a trailing space.
                string sender = (string.IsNullOrEmpty(_Qualifica) ? "" : (_Qualifica + " ")) + _Nome + " " + _Cognome;

                string mittente = "Dr. " + sender + " ";
                // Expects an object whose "pazienti" array holds objects with a "userId" key, so
                // {"pazienti":[{"userId":"1"},{"userId":"2"}]} gives ["1","2"]; array elements
                // that are not objects are skipped, and a missing array or key throws into the
                // catch.
                var pazienti = ((JArray)JObject.Parse(jsonPazienti).SelectToken("pazienti")).Children<JObject>().Select(obj => obj["userId"].ToString()).ToList();


                resVal = MessageDispatcherLogic_sync.SendMailBulk(mittente, pazienti, strSubject, strBody, filtro, attachBase64, attachName, codFis, _Regione, _proxy);
            }
            catch (Exception ex)
            {
                _logger.Error(this, ex);
                resVal = ex.Message;
            }

            return resVal;
        }

        /// <summary>
        /// Queries mail status by the doctor's fiscal code through _proxy; as in the other mail
        /// methods, an exception's message is returned as the result.
        /// </summary>
        public string MailStatus_OBSOLETE(string cfMedico)
        {
            string resVal = string.Empty;

            try
            {
                if (this._dbcp == null)
                {
                    this._dbcp = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
                }

                resVal = MessageDispatcherLogic_sync.EmailStatus(cfMedico, _proxy);
            }
            catch (Exception ex)
            {
                _logger.Error(this, ex);
                resVal = ex.Message;
            }

            return resVal;
        }

        /// <summary>
        /// The id, status and both date strings are passed on unchanged, with no parsing or
        /// checking here.
        /// </summary>
        public string MailReport_OBSOLETE(string cfMedico, string id, string status, string dataInizio, string dataFine)
        {
            string resVal = string.Empty;

            try
            {
                if (this._dbcp == null)
                {
                    this._dbcp = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
                }

                resVal = MessageDispatcherLogic_sync.EmailReport(cfMedico, id, status, dataInizio, dataFine, _proxy);

            }
            catch (Exception ex)
            {
                _logger.Error(this, ex);
                resVal = ex.Message;
            }

            return resVal;
        }


    }
}
