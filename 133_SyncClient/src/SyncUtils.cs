/*
 * Decides, for the current user, which synchronisation features are on and which JWT to use. It
 * combines database flags, a locally stored option row and the "license" claim of a JWT obtained
 * by SSO token or by RRS username and password, then writes the three results back as user
 * options. A titolare is resolved from their own token; any other user is resolved from the
 * titolari they are associated with, through RetrieveCredenzialiRRSFromCollaboratore, which also
 * stores options and clears queued patients for each titolare it licenses for NewRRS. Further
 * helpers list associated titolari that have sync or cloud enabled, paired with the username part
 * of their stored credentials, and VerifyAndRenewTokenJWT caches one JWT per backend owner in
 * session parameters. logCall writes request bodies into dated folders when web-service logging is
 * switched on.
 */
using Beans;
using Beans.Interface;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using log4net;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.DBModel;
using MilleBridge.QueueAdapter;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Net;
using DAO.Millewin;
using System.Security.Claims;
using System.Windows.Forms;
using Utility;

namespace SyncClient
{
    public static partial class SyncUtils
    {
        /// <summary>
        /// Option key for the overall sync flag; CheckSyncModeEnabled reads it as a local override
        /// at the start and writes the computed value back at the end.
        /// </summary>
        public const string SYNCRO_USER_OPZIONE = "sincronizzazione";
        /// <summary>
        /// Option key written with the syncMLEnabled result, both for the current user and for each
        /// titolare that RetrieveCredenzialiRRSFromCollaboratore finds with NewRRS.
        /// </summary>
        public const string SYNCML_USER_OPZIONE = "syncenabled";
        /// <summary>
        /// Option key written with the newRRSEnabled result, on the same paths as the key above.
        /// </summary>
        public const string NEWRRS_USER_OPZIONE = "NewRRS_cloud_enabled";

        /// <summary>
        /// The literal keys 2 and 9 that the code reads from the JWT license dictionary equal the
        /// SyncML and NewRRS values here.
        /// </summary>
        public enum AllowedService
        {
            Millelight = 1,
            SyncML = 2,
            BS_Demat = 3, //Fascicolo documentale
            Millecloud = 4, //Virtual storage
            SharpDocumental = 5, //Fascicolo documentale nuovo
            Password = 6, //Doppia password
            Nurse = 7, //Dematerializzazione Nurse
            Millenet = 8, //MilleNet
            NewRRS = 9 //New RRS

        }

        /// <summary>
        /// Reports through the out flags whether overall sync, SyncML and NewRRS are on, and
        /// returns the JWT in use: the one passed in, a newly fetched one, or one assigned by
        /// RetrieveCredenzialiRRSFromCollaboratore. The flags pass through four stages: database
        /// flags, the local option override, the token license claims, and a final rule that sets
        /// overall sync to syncMLEnabled or newRRSEnabled. All three results are stored as user
        /// options before returning, even after a swallowed exception.
        /// </summary>
        public static string CheckSyncModeEnabled(IUser utenteCorrente, Utility.DBConnectionParams dbParams, string rrsUser, string rrsPwd, string SSOToken, string jwtToken, out bool sincronizzazioneEnabled, out bool syncMLEnabled, out bool newRRSEnabled, WebProxy proxy)
        {
            // Out parameters start false, so each later path only needs to switch a flag on or
            // off.
            sincronizzazioneEnabled = false;
            syncMLEnabled = false;
            newRRSEnabled = false;

            string msgKO = string.Empty;

            // One storage instance serves every query and the final option writes. It is disposed
            // when the block ends.
            using (MilleDbStorage s = new MilleDbStorage(dbParams))
            {

                //Verifico se il titolare ha mplAbilitatoSync
                syncMLEnabled = DaoTools.IsSyncEnabled(utenteCorrente.IdMw.IdStr, dbParams);

                //Verifico se il titolare ha NewRRS abilitato
                newRRSEnabled = s.IsNewRRSEnabled(utenteCorrente.IdMw.IdStr);

                // The filter is passed as raw condition text. An empty result means the user has
                // no local setting for the overall sync option.
                List<user_opzioni> optrows = s.GetGenericUserOpzioni(utenteCorrente.IdMw.IdStr, " opzione = '" + SYNCRO_USER_OPZIONE + "'");

                //Verifico se ha configurazioni locali
                if (optrows.Count <= 0)
                {
                    // Without a stored option, overall sync is on when either database flag is on.
                    // For example, syncMLEnabled false and newRRSEnabled true gives true.
                    sincronizzazioneEnabled = syncMLEnabled || newRRSEnabled;
                }
                else
                {
                    // A stored row overrides both flags, and only the first row is read.
                    // Convert.ToBoolean throws FormatException for text other than True or False,
                    // and that call sits outside the try, so the exception leaves the method.
                    sincronizzazioneEnabled = System.Convert.ToBoolean(optrows[0].valore);
                }


                //Devo verificare se bisogna richiamare il WS SyncOne per recuperare I JWT
                if (sincronizzazioneEnabled)
                {
                    // A titolare obtains and reads their own token. Every other user type gets its
                    // flags from associated titolari in the else branch.
                    if (utenteCorrente.Tipo == TipoUtente.Titolare)
                    {
                        try
                        {
                            // A new token is fetched only when the supplied one fails IsValidJwt.
                            // A token that passes is reused, and its license claim is still read
                            // below.
                            if (!GenericUtils.IsValidJwt(jwtToken))
                            {
                                // When both are supplied, the SSO token takes precedence over the
                                // RRS username and password.
                                if (!string.IsNullOrEmpty(SSOToken))
                                {
                                    // The system name resource is looked up by a prefix plus the
                                    // user's fiscal code. A missing resource gives an empty
                                    // string.
                                    var SSOSystemName = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, DAO.Millewin.ManagerProxy.GLO_CLOUD_PREFIX + utenteCorrente.CodiceFiscale) ?? string.Empty;
                                    var str_num_retry_str_JWT_validity_interval_val = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", DAO.Millewin.ManagerProxy.num_retry_str_JWT_validity_interval_val);
                                    // The interval defaults to 10000 when the resource is empty. A
                                    // non-numeric value makes int.Parse throw, and the catch below
                                    // absorbs it silently unless its message contains 401.
                                    int num_retry_JWT_validity_interval = string.IsNullOrEmpty(str_num_retry_str_JWT_validity_interval_val) ? 10000 : int.Parse(str_num_retry_str_JWT_validity_interval_val);

                                    var SSOSystemUrl = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, DAO.Millewin.ManagerProxy.SSO_URL_REWRITE_RESOURCE) ?? string.Empty;
                                    // When no rewrite URL is configured, the SSO endpoint is built
                                    // from the cloud properties: the URL from GetCloudUrl plus the
                                    // fixed SSO resource path.
                                    if (string.IsNullOrEmpty(SSOSystemUrl))
                                    {
                                        string sBaseURL = string.Empty;
                                        string sSSOURL = string.Empty;
                                        bool isHTTPS = false;
                                        CloudUtility.ReadCloudProperties(out sBaseURL, out sSSOURL, out isHTTPS);
                                        sBaseURL = CloudUtility.GetCloudUrl(isHTTPS, sBaseURL, sSSOURL);
                                        SSOSystemUrl = sBaseURL + DAO.Millewin.ManagerProxy.SSO_URL_RESOURCE;
                                    }
                                    jwtToken = SyncTokenJWT.GetTokenJWTBySSOToken(utenteCorrente.CodiceFiscale, SSOSystemName, SSOToken, SSOSystemUrl, num_retry_JWT_validity_interval, proxy);
                                }
                                else if (!string.IsNullOrEmpty(rrsUser) && !string.IsNullOrEmpty(rrsPwd))
                                {
                                    // On the credentials path, the RRS username is passed both as
                                    // the target user and as the login user.
                                    Sync syncJwtFactory = new Sync(dbParams, rrsUser, rrsPwd);
                                    syncJwtFactory.webproxy = proxy;
                                    jwtToken = syncJwtFactory.GetTokenJWT(rrsUser, rrsUser, rrsPwd);
                                }
                                else
                                {
                                    // With no token source at all, both feature flags are cleared.
                                    // Overall sync is recomputed after the branch and then becomes
                                    // false.
                                    syncMLEnabled = false;
                                    newRRSEnabled = false;
                                }
                            }


                            // Parsing the compact token exposes its claims. A malformed string
                            // makes the constructor throw into the catch below.
                            if (!string.IsNullOrEmpty(jwtToken))
                            {
                                var token = new JwtSecurityToken(jwtToken);

                                // The license claim is JSON that maps integer service ids to
                                // boolean text. For example, {"2":"true","9":"false"} sets
                                // syncMLEnabled true and newRRSEnabled false. An id missing from
                                // the map leaves the database-derived flag unchanged.
                                var license = token.Claims?.FirstOrDefault(c => c.Type.Equals("license"))?.Value;
                                if (!string.IsNullOrEmpty(license))
                                {
                                    Dictionary<int, string> licenzaAda = JsonConvert.DeserializeObject<Dictionary<int, string>>(license.ToString());
                                    if (licenzaAda.ContainsKey(2)) syncMLEnabled = Convert.ToBoolean(licenzaAda[2]);
                                    if (licenzaAda.ContainsKey(9)) newRRSEnabled = Convert.ToBoolean(licenzaAda[9]);
                                }


                            }

                            // When NewRRS ends up on for the titolare, queued patients for this
                            // user are deleted through SyncQueueDao.
                            if (newRRSEnabled)
                            {
                                using (SyncQueueDao SQDao = new SyncQueueDao(dbParams))
                                {
                                    SQDao.DeletePatientsByPa_Medi(utenteCorrente.IdMw);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Only failures whose message contains 401 are shown to the user. Any
                            // other exception is dropped, and the flags keep the values they had
                            // reached when it occurred.
                            if (ex.Message.ToLower().Contains("401"))
                            {
                                MessageBox.Show("I parametri di connessione utilizzati non sono piu' validi." + System.Environment.NewLine + "Si prega di uscire dal software e accedere inserendo le credenziali sincronizzazione", "Avviso", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                    else
                    {
                        // Non-titolare users start with both feature flags off and inherit them
                        // from associated titolari.
                        syncMLEnabled = false;
                        newRRSEnabled = false;

                        using (UserAdapter userDao = new UserAdapter(dbParams))
                        {

                            List<IUser> titolari = userDao.GetTitolariACuiSonoAssociato(utenteCorrente.IdMw);

                            //Verifico che almeno il titolare associato abbia NewRRS abilitato
                            foreach (var t in titolari)
                            {
                                // Stops at the first associated titolare whose database flag shows
                                // NewRRS enabled.
                                bool r = s.IsNewRRSEnabled(t.IdMw.IdStr);
                                if (r) { newRRSEnabled = true; break; }
                            }

                            // The helper resets syncMLEnabled and may raise either flag from each
                            // titolare's token license. It can also replace jwtToken with the last
                            // token it fetched.
                            RetrieveCredenzialiRRSFromCollaboratore(dbParams, rrsUser, rrsPwd, ref jwtToken, sincronizzazioneEnabled, ref syncMLEnabled, ref newRRSEnabled, s, titolari);
                        }
                    }

                    // Overall sync now follows the two feature flags, so a stored option of True
                    // with neither feature licensed ends as false.
                    sincronizzazioneEnabled = syncMLEnabled || newRRSEnabled;
                }
                else
                {
                    // With overall sync off, a titolare keeps both features off, while other users
                    // still check associated titolari for NewRRS.
                    if (utenteCorrente.Tipo != TipoUtente.Titolare)
                    {
                        newRRSEnabled = false;
                        using (UserAdapter userDao = new UserAdapter(dbParams))
                        {
                            List<IUser> titolari = userDao.GetTitolariACuiSonoAssociato(utenteCorrente.IdMw);

                            //Verifico che almeno il titolare associato abbia NewRRS abilitato
                            foreach (var t in titolari)
                            {
                                // Every titolare is visited, but the database is no longer queried
                                // once one has matched.
                                if (!newRRSEnabled) newRRSEnabled = s.IsNewRRSEnabled(t.IdMw.IdStr);
                            }

                            // The helper runs only when no titolare has NewRRS in the database.
                            // Its syncMLEnabled result is overwritten right after, so only
                            // newRRSEnabled and jwtToken can change here, and overall sync stays
                            // false on this path.
                            if (!newRRSEnabled)
                            {
                                RetrieveCredenzialiRRSFromCollaboratore(dbParams, rrsUser, rrsPwd, ref jwtToken, sincronizzazioneEnabled, ref syncMLEnabled, ref newRRSEnabled, s, titolari);
                                syncMLEnabled = false;
                            }
                        }
                    }
                    else
                    {
                        syncMLEnabled = false;
                        newRRSEnabled = false;
                    }
                }
                // These writes run on every path that reaches this point. The overall sync value
                // written here is what the next call reads at the override step, so a stored False
                // sends the next call straight to the disabled branch.
                s.SetUserOpzioni(utenteCorrente.IdMw.IdStr, Convert.ToString(syncMLEnabled), SYNCML_USER_OPZIONE);
                s.SetUserOpzioni(utenteCorrente.IdMw.IdStr, Convert.ToString(newRRSEnabled), NEWRRS_USER_OPZIONE);
                s.SetUserOpzioni(utenteCorrente.IdMw.IdStr, Convert.ToString(sincronizzazioneEnabled), SYNCRO_USER_OPZIONE);
            }

            // jwtToken is a by-value parameter, so callers see a replaced token only through this
            // return value.
            return jwtToken;
        }


        /// <summary>
        /// For each associated titolare with the database sync flag, logs in with the caller's RRS
        /// credentials on behalf of that titolare's stored RRS username, reads the license claim,
        /// and OR-accumulates SyncML and NewRRS into the ref flags. A titolare whose token grants
        /// NewRRS also gets its three options stored and its queued patients deleted. syncMLEnabled
        /// is reset on entry while newRRSEnabled keeps the caller's value, so a NewRRS match the
        /// caller already found survives.
        /// </summary>
        private static void RetrieveCredenzialiRRSFromCollaboratore(DBConnectionParams dbParams, string rrsUser, string rrsPwd, ref string jwtToken, bool sincMLEnabled, ref bool syncMLEnabled, ref bool newRRSEnabled, MilleDbStorage s, List<IUser> titolari)
        {
            syncMLEnabled = false;
            foreach (IUser t in titolari)
            {
                // Titolari without the database sync flag are skipped entirely, so none of their
                // options are touched.
                if (DAO.Millewin.DaoTools.IsSyncEnabled(t.IdMw.IdStr, dbParams))
                {
                    try
                    {
                        bool syncSingle = false;
                        bool syncMLEnabledSingle = false;
                        bool newRRSEnabledSingle = false;

                        if (!string.IsNullOrEmpty(rrsUser) && !string.IsNullOrEmpty(rrsPwd))
                        {
                            string UsernameRRSWS = string.Empty;
                            // Stored credentials are pipe-separated, and the first non-empty piece
                            // is used as the username. For example, "abc|xyz" gives "abc", and an
                            // empty string gives no piece, which skips the login.
                            string credenziali = s.GetCredenzialiRRSNet(t.IdMw.IdStr);
                            string[] chunksCredenziali = credenziali.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                            if (chunksCredenziali.Length > 0)
                            {
                                UsernameRRSWS = chunksCredenziali[0];
                            }

                            if (!string.IsNullOrEmpty(UsernameRRSWS))
                            {
                                //Questo mi recupera il token licenziandolo, quindi possiamo sapere con certezza se ho la sincronizzazione.
                                Sync syncJwtFactory = new Sync(dbParams, rrsUser, rrsPwd);
                                //Verifico che il Token sia valido e non sia scaduto altrimenti me lo rinnova
                                jwtToken = syncJwtFactory.GetTokenJWT(UsernameRRSWS, rrsUser, rrsPwd);

                                // License parsing matches CheckSyncModeEnabled, but it fills
                                // per-titolare locals, so one titolare's claims are kept apart
                                // until they are merged below.
                                if (!string.IsNullOrEmpty(jwtToken))
                                {
                                    var token = new JwtSecurityToken(jwtToken);

                                    var license = token.Claims?.FirstOrDefault(c => c.Type.Equals("license"))?.Value;
                                    if (!string.IsNullOrEmpty(license))
                                    {
                                        Dictionary<int, string> licenzaAda = JsonConvert.DeserializeObject<Dictionary<int, string>>(license.ToString());
                                        if (licenzaAda.ContainsKey(2)) syncMLEnabledSingle = Convert.ToBoolean(licenzaAda[2]);
                                        if (licenzaAda.ContainsKey(9)) newRRSEnabledSingle = Convert.ToBoolean(licenzaAda[9]);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Missing caller credentials clear both accumulated flags. The
                            // per-titolare values stay false, so the merge below leaves both flags
                            // false.
                            syncMLEnabled = false;
                            newRRSEnabled = false;
                        }


                        syncSingle = syncMLEnabledSingle || newRRSEnabledSingle;
                        // Options and the patient queue are updated only for titolari licensed for
                        // NewRRS. A SyncML-only titolare contributes to the flags but has nothing
                        // stored.
                        if (newRRSEnabledSingle)
                        {
                            s.SetUserOpzioni(t.IdMw.IdStr, Convert.ToString(syncMLEnabledSingle), SYNCML_USER_OPZIONE);
                            s.SetUserOpzioni(t.IdMw.IdStr, Convert.ToString(newRRSEnabledSingle), NEWRRS_USER_OPZIONE);
                            s.SetUserOpzioni(t.IdMw.IdStr, Convert.ToString(syncSingle), SYNCRO_USER_OPZIONE);

                            using (SyncQueueDao SQDao = new SyncQueueDao(dbParams))
                            {
                                SQDao.DeletePatientsByPa_Medi(t.IdMw);
                            }
                        }

                        // Once either flag is true from some titolare, later titolari cannot turn
                        // it off; only the 401 handler clears syncMLEnabled.
                        if (!newRRSEnabled) newRRSEnabled = newRRSEnabledSingle;
                        if (!syncMLEnabled) syncMLEnabled = syncMLEnabledSingle;
                    }
                    catch (Exception ex)
                    {
                        // A 401 clears syncMLEnabled after the warning is shown. Other failures
                        // for this titolare are ignored, and the loop moves on to the next one.
                        if (ex.Message.ToLower().Contains("401"))
                        {
                            MessageBox.Show("I parametri di connessione utilizzati non sono piu' validi." + System.Environment.NewLine + "Si prega di uscire dal software e accedere inserendo le credenziali sincronizzazione", "Avviso", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            syncMLEnabled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes a request body to a file under the application folder when the web-service
        /// logging resource equals "1". Every error, including I/O failures, is swallowed, so
        /// logging problems do not reach the caller.
        /// </summary>
        public static void logCall(string url, string value, string timestamp, bool append, bool isFull)
        {
            try
            {
                var debug = DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, DAO.Millewin.ManagerProxy.LOG_WEBSERVICE) ?? string.Empty;
                if (debug.Equals("1"))
                {
                    string basePath = "_" + url.Replace("http://", "");
                    basePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, basePath);
                    basePath = basePath.Replace("<DT>", DateTime.Now.ToString("dd-MM-yyyy"));

                    // The caller is identified by searching the current stack trace text.
                    // ".syncmlvendorc" is tested first because ".syncmlvendor" is a prefix of it
                    // and would otherwise match both.
                    if (System.Environment.StackTrace.ToLower().Contains(".syncmlvendorc"))
                        basePath = Path.Combine(basePath, "AdapterSoap/FullSync");
                    else if (System.Environment.StackTrace.ToLower().Contains(".syncmlvendor"))
                        basePath = Path.Combine(basePath, "AdapterSoap/IncrementalSync");
                    else
                        basePath = Path.Combine(basePath, "SyncML/SyncUtils");

                    // Only the two AdapterSoap paths get a further level chosen by isFull. For
                    // example, a full call from the incremental vendor ends in
                    // AdapterSoap/IncrementalSync/FullSync.
                    if (basePath.ToLower().Contains("adaptersoap"))
                    {
                        if (isFull)
                        {
                            basePath = Path.Combine(basePath, "FullSync");
                        }
                        else
                        {
                            basePath = Path.Combine(basePath, "IncrementalSync");
                        }
                    }

                    (new DirectoryInfo(basePath)).Create();

                    // The timestamp names the file, so calls that share a timestamp write to the
                    // same file.
                    var fileName = Path.Combine(basePath, "request_" + timestamp + ".xml");

                    // Without append, the file is overwritten. With append, a newline, a fixed
                    // marker line and another newline separate the new value from the existing
                    // content.
                    if (!append)
                        File.WriteAllText(fileName, value);
                    else
                    {
                        File.AppendAllText(fileName, Environment.NewLine);
                        File.AppendAllText(fileName, "13650876734386530706288199");
                        File.AppendAllText(fileName, Environment.NewLine);
                        File.AppendAllText(fileName, value);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Scans the associated titolari by fiscal code and returns a pair of userid and stored
        /// credentials username for a titolare that has sync enabled and whose credentials split
        /// into at least two non-empty pieces. With no match, it returns the default pair, whose
        /// key and value are null.
        /// </summary>
        public static KeyValuePair<string, string> FirstAssociatedWithSyncEnabled(string useridCollaboratore, IList<string> TitolariAssociati, Utility.DBConnectionParams dbParams)
        {
            KeyValuePair<string, string> entry = new KeyValuePair<string, string>();
            using (MilleDbStorage MDb = new MilleDbStorage(dbParams))
            {
                foreach (string cf in TitolariAssociati)
                {
                    using (UserAdapter userDao = new UserAdapter(dbParams))
                    {
                        // GetUserFromCF is dereferenced directly, so each fiscal code in the list
                        // is expected to resolve to a user.
                        string userid = userDao.GetUserFromCF(cf).IdMw.IdStr;
                        if (MDb.IsSyncEnabled(userid, false))
                        {
                            string credenziali = MDb.GetCredenzialiRRSNet(userid);
                            // Requiring two pieces means a username alone, such as "abc|", does
                            // not qualify, while "abc|xyz" yields "abc".
                            if (!string.IsNullOrEmpty(credenziali) && credenziali.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Length > 1)
                            {
                                string[] chunksCredenziali = credenziali.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                                if (chunksCredenziali.Length > 1)
                                    entry = new KeyValuePair<string, string>(userid, chunksCredenziali[0]);
                            }
                        }
                    }
                }
            }
            return entry;
        }

        public static string FirstAssociatedUseridWithSyncEnabled(string useridCollaboratore, IList<string> TitolariAssociati, Utility.DBConnectionParams dbParams)
        {
            // Value is the credentials username, not the userid; with no match, it is null.
            return FirstAssociatedWithSyncEnabled(useridCollaboratore, TitolariAssociati, dbParams).Value;
        }

        /// <summary>
        /// Runs the same scan as above, but tests the cloud flag and collects every match. With
        /// SSOActive, each pair holds userid and fiscal code, and stored credentials are not
        /// consulted. Otherwise, each pair holds userid and credentials username under the same
        /// two-piece rule.
        /// </summary>
        public static List<KeyValuePair<string, string>> AssociatedWithCloudEnabled(string useridCollaboratore, IList<string> TitolariAssociati, Utility.DBConnectionParams dbParams, bool SSOActive = false)
        {
            List<KeyValuePair<string, string>> entryList = new List<KeyValuePair<string, string>>();
            using (MilleDbStorage MDb = new MilleDbStorage(dbParams))
            {
                foreach (string cf in TitolariAssociati)
                {
                    using (UserAdapter userDao = new UserAdapter(dbParams))
                    {
                        string userid = userDao.GetUserFromCF(cf).IdMw.IdStr;
                        if (MDb.IsCloudEnabled(userid, false))
                        {
                            if (SSOActive)
                            {
                                entryList.Add(new KeyValuePair<string, string>(userid, cf));
                            }
                            else
                            {
                                string credenziali = MDb.GetCredenzialiRRSNet(userid);
                                if (!string.IsNullOrEmpty(credenziali) && credenziali.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Length > 1)
                                {
                                    string[] chunksCredenziali = credenziali.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                                    if (chunksCredenziali.Length > 1)
                                        entryList.Add(new KeyValuePair<string, string>(userid, chunksCredenziali[0]));
                                }
                            }
                        }
                    }
                }
            }
            return entryList;
        }

        /// <summary>
        /// Returns a JWT for the backend owner, cached in session parameters under "tokcache-" plus
        /// the owner userid, with the owner username kept under "owncache-". A cached token that
        /// passes IsValidJwt is returned without a login. A missing or invalid one is replaced by
        /// logging in with rrsUser and rrsPwd on behalf of backend_owner_username.
        /// </summary>
        public static string VerifyAndRenewTokenJWT(string backend_owner_userid, string backend_owner_username, string rrsUser, string rrsPwd, string useridCredentialsOwner, DBConnectionParams dbParams, WebProxy proxy)
        {
            string newjwtToken = MW_SessionParams.Get("tokcache-" + backend_owner_userid);

            try
            {

                Sync syncJwtFactory = new Sync(dbParams, rrsUser, rrsPwd);
                syncJwtFactory.webproxy = proxy;

                if (string.IsNullOrWhiteSpace(newjwtToken))
                {
                    int errCode;
                    // Whatever the call returns is cached. An empty or whitespace entry is fetched
                    // again on the next call because of the check above.
                    newjwtToken = syncJwtFactory.GetTokenJWT(backend_owner_username, rrsUser, rrsPwd, out errCode);
                    MW_SessionParams.Put("tokcache-" + backend_owner_userid, newjwtToken);
                    MW_SessionParams.Put("owncache-" + backend_owner_userid, backend_owner_username);
                }
                else
                {
                    if (!GenericUtils.IsValidJwt(newjwtToken))
                    {
                        //Effettuo il login per verificare che il token sia valido
                        int errCode;
                        newjwtToken = syncJwtFactory.GetTokenJWT(backend_owner_username, rrsUser, rrsPwd, out errCode);
                        MW_SessionParams.Put("tokcache-" + backend_owner_userid, newjwtToken);
                        MW_SessionParams.Put("owncache-" + backend_owner_userid, backend_owner_username);
                    }
                }
            }
            catch (Exception ex)
            {
                //Elmino le credenziali se il servizio di Sincronizzazione mi restituisce che le credenziali sono sbagliate.
                if ((ex.Message.ToLower().Contains("server") || ex.Message.ToLower().Contains("ssl")) || ex.Message.ToLower().Contains("sso"))
                {
                    // Message text containing "server", "ssl" or "sso", in any case, clears the
                    // stored password for useridCredentialsOwner and keeps rrsUser as the
                    // username. The exception is rethrown whether or not the credentials were
                    // cleared.
                    using (MilleDbStorage MDb = new MilleDbStorage(dbParams))
                    {
                        MDb.SetCredenzialiRRSNet(useridCredentialsOwner, rrsUser, string.Empty);
                    }
                }

                throw ex;
            }
            return newjwtToken;
        }
    }
}
