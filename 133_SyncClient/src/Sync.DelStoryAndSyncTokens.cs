/*
 * Exchanges two kinds of sync data between the local database and the cloud service. The first is
 * delstory records, either for one merged patient or for a set of tables, handled one side at a
 * time. The second is sync tokens (gettoni), which are read from the cloud, used to find the last
 * completed sync, and saved locally before being mirrored to the cloud. Every remote call goes
 * through ExecuteSyncCall with the shared _header and parameters from BuildConnectionParameters.
 * Each method builds its own SyncEngine over ConnectionParams for local work, and the public token
 * finders first call CreateCurrentUserFromId.
 */
using System;
using DAO.Millewin;
using MilleBridge.Adapter;
using MilleBridge.DBModel;
using MilleBridge;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SyncMLContract;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using SyncMLLibCommon;
using Utility;
using Beans;
using System.Security.Claims;
using System.IdentityModel.Tokens.Jwt;
using DAO_BASE;
using System.Diagnostics;
using log4net;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;

namespace SyncClient
{
    public partial class Sync : AbstractSync, ISync, IChangePwd, IDisposable
    {
        /// <summary>
        /// Get resume data for traceback and debug
        /// </summary>
        /// <param name="l">List<object></param>
        /// <param name="d">JObject</param>
        private string DescribeTypedItems<T>(List<object> l, JObject d)
        {
            string ret = string.Empty;
            JValue totaliValue = null;
            JToken t = (JToken)d[typeof(T).Name];
            if (t != null)
            {
                totaliValue = (JValue)t;
                // The property value is itself a JSON array held as text, so it is deserialized
                // only to count its elements. For example, text holding two objects gives a first
                // line of tab, type name, ":2".
                ret = "\t" + typeof(T).Name + ":" + JsonConvert.DeserializeObject<List<T>>(totaliValue.ToString()).Count.ToString() + Environment.NewLine;
                ret += totaliValue.ToString()+Environment.NewLine;
            }
            return ret;
        }
        private bool SyncDelStoryForWay(SyncWay syncWay, SyncSide syncSide, string patientid, DateTime timeRilascio)
        {
            // Starts true so that the client-side result alone decides whether the server side
            // runs in TWO_WAY mode.
            bool ret = true;
            // With SyncWay.TWO_WAY both sides run, client first. The cloud side is skipped if the
            // client side fails. With Download only the side passed in runs. Any other combination
            // does nothing and returns true.
            if ((syncWay == SyncWay.ONE_WAY && syncSide == SyncSide.CLIENT) || syncWay == SyncWay.TWO_WAY)
            {
                if (ret) ret = SyncDelStoryForSide(SyncSide.CLIENT, patientid, timeRilascio);
            }
            if ((syncWay == SyncWay.ONE_WAY && syncSide == SyncSide.SERVER) || syncWay == SyncWay.TWO_WAY)
            {
                if (ret) ret = SyncDelStoryForSide(SyncSide.SERVER, patientid, timeRilascio);
            }

            return ret;
        }
        /// <summary>
        /// Runs one side of the delstory exchange for the patient that others were merged into. It
        /// returns true on success or when there is nothing to exchange. A status other than 200 or
        /// 204 leaves the result false.
        /// </summary>
        private bool SyncDelStoryForSide(SyncSide syncSide, string patientid, DateTime timeRilascio)
        {
            MergedIntoFilter p = new MergedIntoFilter();
            p.MergedInto = patientid;

            bool ret = false;
            string jsonConnectionParameters = BuildConnectionParameters(true, "", "", "", 0).ToString();

            SyncEngine syncEngine = new SyncEngine(ConnectionParams);
            if (syncSide == SyncSide.SERVER)
            {
                var request = new SyncMLDelStoryRequestGet()
                {
                    PatientId = p.MergedInto,
                    TimeRilascio = timeRilascio,
                    JsonConnectionParameters = jsonConnectionParameters,
                    Header = _header
                };
                var syncMLResponse = DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.GetForcedExchangeFile(nameof(SyncDelStoryForSide), "", true);
                // A non-empty forced exchange file from the debug manager replaces the cloud call,
                // and its text is deserialized as if it were the response.
                var syncMlResponse = string.IsNullOrEmpty(syncMLResponse) ? ExecuteSyncCall(MethodClass.DELSTORY, MethodCommand.GET, request, 60000) : JsonConvert.DeserializeObject<SyncMLResponse>(syncMLResponse);
                if (syncMlResponse.Status == 200)
                {
                    var totaliObject = JObject.Parse(syncMlResponse.Data.UncompressedString());
                    // The "delstory" property holds a JSON string rather than an array. Only
                    // records whose MergedInto matches this patient are kept for the checks.
                    var toDeleteDelStories = JsonConvert.DeserializeObject<List<delstory>>((string)totaliObject[typeof(delstory).Name]).FindAll(p.MatchesMergedInto).ToList();
                    // Starting true means an empty filtered list skips both checks and goes
                    // straight to DelStoryDo.
                    bool isSenseTest = true;
                    if (toDeleteDelStories.Count > 0)
                    {
                        // The slave check runs only if the master check passed, so either failure
                        // stops the apply step and leaves ret false.
                        isSenseTest = syncEngine.ChenkOnMaster(toDeleteDelStories, p.MergedInto, true);
                        if (isSenseTest)
                        {
                            isSenseTest = syncEngine.ChenkOnSlave(toDeleteDelStories);
                        }
                    }
                    if (isSenseTest)
                    {
                        // The response data is passed still compressed; only the copy parsed above
                        // was uncompressed.
                        var risposata = syncEngine.DelStoryDo(SyncMethod.GET, p.MergedInto, timeRilascio, syncMlResponse.Data);
                        // Any result other than the literal "<done/>" counts as success, and only
                        // then is the merged patient downloaded.
                        ret = risposata != "<done/>";
                        if (ret)
                        {
                            ret = ScaricaPazienteMergiato(syncEngine, timeRilascio, syncMlResponse.Data, p.MergedInto);
                        }
                    }
                }
                else if (syncMlResponse.Status == 204)
                {
                    // 204 means the cloud has nothing to send, which counts as success.
                    ret = true;
                }
            }

            // In TWO_WAY mode this branch runs first, so pending local deletions are pushed before
            // cloud ones are pulled.
            if (syncSide == SyncSide.CLIENT)
            {
                // vediamo se hui roba in Locale
                string TotalstringTobeSend = syncEngine.DelStoryDo(SyncMethod.GET, p.MergedInto, timeRilascio, string.Empty);
                if (string.IsNullOrEmpty(TotalstringTobeSend))
                {
                    // niente da dire, ok, grigliato
                    ret = true;
                }
                else
                {
                    var request = new SyncMLDelStoryRequestPut()
                    {
                        PatientId = p.MergedInto,
                        TimeRilascio = timeRilascio,
                        Data = TotalstringTobeSend,
                        JsonConnectionParameters = jsonConnectionParameters,
                        Header = _header
                    };
                    var syncMlResponse = ExecuteSyncCall(MethodClass.DELSTORY, MethodCommand.PUT, request, 60000);
                    ret = syncMlResponse.Status == 200;
                }
            }

            return ret;
        }
        /// <summary>
        /// Does the same per-side exchange as SyncDelStoryForSide, but for delstory rows of the
        /// given tables belonging to _userId. It has no merged-patient filtering and no master or
        /// slave checks.
        /// </summary>
        private bool SyncDelStoryTables(SyncSide syncSide, string _userId, List<string> Tables, DateTime timeRilascio)
        {
            bool ret = false;
            string jsonConnectionParameters = BuildConnectionParameters(true, "", "", "", 0).ToString();

            SyncEngine syncEngine = new SyncEngine(ConnectionParams);
            if (syncSide == SyncSide.SERVER)
            {
                var request = new SyncMLDelStoryTableRequest()
                {
                    UserId = _userId,
                    Tables = Tables,
                    TimeRilascio = timeRilascio,
                    JsonConnectionParameters = jsonConnectionParameters,
                    Header=_header
                };
                var syncMlResponse = ExecuteSyncCall(MethodClass.DELSTORYTABLE, MethodCommand.GET, request, 60000);
                if (syncMlResponse.Status == 200)
                {
                    string dataUncompressed = syncMlResponse.Data.UncompressedString();
                    SyncLog.Debug("risposta del cloud di kdelstoriatable: "+dataUncompressed);
                    // As for the patient variant, the compressed data goes to DelStoryDo, and any
                    // answer other than "<done/>" is success.
                    var risposata= syncEngine.DelStoryDo(SyncMethod.GET, _userId, timeRilascio, syncMlResponse.Data);
                    ret = risposata != "<done/>";
                }
                else if (syncMlResponse.Status == 204) ret = true;
            }

            if (syncSide == SyncSide.CLIENT)
            {
                // DelStoryTable returns a compressed payload. It is uncompressed only to check
                // whether it holds any delstory rows, and it is sent as is.
                var TotalstringTobeSend = syncEngine.DelStoryTable(SyncMethod.GET, _userId,Tables, timeRilascio);
                string dataUncompressed = TotalstringTobeSend.UncompressedString();
                var totaliObject = JObject.Parse(dataUncompressed);
                var toDeleteDelStories = new List<delstory>();
                // A missing "delstory" property leaves the list empty, which means nothing is sent
                // and the result is true.
                if (totaliObject[typeof(delstory).Name] != null) toDeleteDelStories=JsonConvert.DeserializeObject<List<delstory>>(totaliObject[typeof(delstory).Name]?.ToString());
                if (toDeleteDelStories.Count <= 0)
                {
                    errorLog.Debug("ret = true por total string to be send: "+"codice=");
                    ret = true;
                }
                else
                {
                    SyncLog.Debug("total string to be send: "+ dataUncompressed);
                    errorLog.Debug("verifico delstory per codice =");

                    // The upload goes to the DELSTORY class with the user id in PatientId, not to
                    // DELSTORYTABLE.
                    var request = new SyncMLDelStoryRequestPut()

                    {
                        PatientId = _userId,
                        TimeRilascio = timeRilascio,
                        Data = TotalstringTobeSend,
                        JsonConnectionParameters = jsonConnectionParameters,
                        Header = _header
                    };
                    var syncMlResponse = ExecuteSyncCall(MethodClass.DELSTORY, MethodCommand.PUT, request, 60000);
                    ret= syncMlResponse.Status == 200;
                }
            }

            return ret;
        }
        /// <summary>
        /// Find sync tokens from cloud server.
        /// </summary>
        public List<gettoni> FindSyncTokensFromCloud(
            string codiceFiscaleMMG,
            string codice,
            TipoGettone tipoGettone)
        {
            List<gettoni> toks = new List<gettoni>();
            List<string> alerts = new List<string>();
            // The alerts returned by the cloud are discarded. The result is never null: it is an
            // empty list when the call fails or returns no tokens.
            toks = RequestSyncTokensWithAlerts(codiceFiscaleMMG, codice, tipoGettone, out alerts);
            return toks;
        }
        /// <summary>
        /// Find sync tokens from cloud server together with its alerts.
        /// </summary>
        public List<gettoni> FindSyncTokensAndGetAlertsFromCloud(
            string codiceFiscaleMMG,
            string codice,
            TipoGettone tipoGettone,
            out List<string> alerts)
        {
            List<gettoni> toks = new List<gettoni>();
            // Same request as the overload above. The alerts are only filled when the cloud
            // answers 200 and are otherwise an empty list.
            toks = RequestSyncTokensWithAlerts(codiceFiscaleMMG, codice, tipoGettone, out alerts);
            return toks;
        }
        public List<gettoni> FindSyncTokensFromCloud(
            SyncSide syncSide,
            string codice,
            TipoGettone tipoGettone)
        {
            List<gettoni> toks = new List<gettoni>();
            string jsonConnectionParameters = BuildConnectionParameters(true, "", "", "", 0).ToString();
            // Unlike the alert variants, this can return null when the cloud has no tokens or does
            // not answer 200, and it throws on 500.
            toks = RequestSyncTokens(syncSide, codice, tipoGettone);
            return toks;
        }
        /// <summary>
        /// Finds the token that marks the last completed sync for c_UserId on the given side and
        /// reports through EmptyList whether a complete sync is needed. When it finds a token, it
        /// deletes the local tokens of the same origin and type that follow it, so the next save
        /// starts from that point. forceCompleteSync returns null at once, without any call.
        /// </summary>
        private gettoni DetermineSyncToken(
            SyncSide syncSide,
            string c_UserId,
            TipoGettone tipoGettone,
            bool forceCompleteSync,
            out bool EmptyList)
        {
            EmptyList = false;
            if (forceCompleteSync)
            {
                ErrorLog.Debug("FORCED COMPLETE SYNC FOR USER " + c_UserId);
                EmptyList = true;
                return null;
            }
            gettoni ret = null;
            SyncEngine syncEngine = new SyncEngine(ConnectionParams);

            //scarico la lista dei tokens
            List<gettoni> toks = RequestSyncTokens(syncSide, c_UserId, tipoGettone);

            // An empty or missing cloud list is logged and flagged, but DetectLastSync still runs
            // and receives the null or empty list.
            if (toks == null || toks.Count == 0)
            {
                ErrorLog.Debug("toks e vuota cominciamo synchronizazione completa per il utente " + c_UserId);
                EmptyList = true;
                ErrorLog.Debug($"listtoken:{syncSide}:{c_UserId},:{tipoGettone}");
            }
            // The local origin matches the side: CLIENT uses the client origin and SERVER uses the
            // cloud origin. This is the same mapping SaveSyncToken uses when it stores locally.
            if(syncSide == SyncSide.CLIENT)
            ret = syncEngine.DetectLastSync(toks, c_UserId, MilleDbStorage.gettoni_origin_client, tipoGettone);
            else
                ret = syncEngine.DetectLastSync(toks, c_UserId, MilleDbStorage.gettoni_origin_cloud, tipoGettone);
            using (MilleDbStorage milDb = new MilleDbStorage(ConnectionParams))
            {
                if (ret == null)
                {
                    ErrorLog.Debug($"ret null:{syncSide}:{c_UserId}:{tipoGettone}");
                }
                else
                {
                    // The stored token rows that DeleteGettoni removes are those the log below
                    // describes as successors of ret.
                    int deleted = milDb.DeleteGettoni(ret, c_UserId, syncSide == SyncSide.CLIENT ? MilleDbStorage.gettoni_origin_client : MilleDbStorage.gettoni_origin_cloud, tipoGettone);
                    if (deleted > 0)
                    {
                        ErrorLog.Debug($"eliminati {deleted} gettoni del tipo {tipoGettone} ({syncSide}) locali per l'utente {c_UserId} successori di quello corrente ({ret?.gettone_id} {ret?.time_rilascio}) da sincronizzare");
                    }
                }
            }
            // A null result always ends with EmptyList true, whatever the token list held.
            if (ret == null)
            {
                ErrorLog.Debug("reded null e cominciamo synchronizazione completa per il utente " + c_UserId);
                EmptyList = true;
            }
            return ret;
        }
        /// <summary>
        /// Fetches the cloud's token list for codice. It returns null for an empty list and for any
        /// status other than 200 or 500.
        /// </summary>
        private List<gettoni> RequestSyncTokens(SyncSide syncSide, string codice, TipoGettone tipoGettone)
        {
            List<gettoni> toks = null;
            string jsonConnectionParameters = BuildConnectionParameters(true, "", "", "", 0).ToString();
            SyncEngine syncEngine = new SyncEngine(ConnectionParams);
            // The requested origin is the opposite of the side. SaveSyncToken flips the origin the
            // same way before it uploads, so the cloud copy of a CLIENT token carries the cloud
            // origin.
            var request = new SyncMLTokensRequestGet()
            {
                Codice = codice,
                Header = _header,
                JsonConnectionParameters = jsonConnectionParameters,
                Origine = syncSide == SyncSide.CLIENT ? MilleDbStorage.gettoni_origin_cloud : MilleDbStorage.gettoni_origin_client,
                Tipo = tipoGettone
            };
            var syncMlResponse = ExecuteSyncCall(MethodClass.TOKENS, MethodCommand.GET, request, 60000);
            if (syncMlResponse.Status == 200)
            {
                // Token data is plain JSON here, and it is deserialized without uncompressing.
                var token_list = JsonConvert.DeserializeObject<List<gettoni>>(syncMlResponse.Data);
                if (token_list != null && token_list.Count > 0)
                {
                    toks = token_list;
                }
            }
            else if (syncMlResponse.Status == 500)
            {
                errorLog.Error("gettone non trovato");
                // Status 500 is the only case that throws. Callers such as DetermineSyncToken do
                // not catch it.
                throw new Exception("Errore di sistema.");
            }
            return toks;
        }
        /// <summary>
        /// Login-style token fetch identified by codiceFiscaleMMG. It always asks for client-origin
        /// tokens and never throws on an error status; it returns an empty list instead.
        /// </summary>
        private List<gettoni> RequestSyncTokensWithAlerts(
            string codiceFiscaleMMG,
            string codice,
            TipoGettone tipoGettone,
            out List<string> alerts)
        {
            List<gettoni> toks = new List<gettoni>();
            alerts = new List<string>();
            string jsonConnectionParameters = BuildLoginConnectionParameters(codiceFiscaleMMG, codiceFiscaleMMG, true, "", "", "", 0).ToString();
            // The credential token is renewed before the call, unlike in RequestSyncTokens.
            RenewCredentialToken();
            SyncEngine syncEngine = new SyncEngine(ConnectionParams);
            var request = new SyncMLTokensRequestGet()
            {
                Codice = codice,
                Header = _header,
                JsonConnectionParameters = jsonConnectionParameters,
                Origine = MilleDbStorage.gettoni_origin_client,
                Tipo = tipoGettone
            };
            string timeout = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "Sync.timeout");
            // For example, a property value of "120000" gives a two-minute timeout, and an empty
            // value gives 60000 ms. Text that is not a number makes int.Parse throw.
            int stimeout = string.IsNullOrEmpty(timeout) ? 60000 : int.Parse(timeout);
            var syncMlResponse = ExecuteSyncCall(MethodClass.TOKENS, MethodCommand.GET, request, stimeout);
            if (syncMlResponse.Status == 200)
            {
                List<gettoni> token_list = JsonConvert.DeserializeObject<List<gettoni>>(syncMlResponse.Data);
                if (token_list != null && token_list.Count > 0)
                {
                    toks = token_list;
                }
                alerts = syncMlResponse.Alerts;
            }
            return toks;
        }
        public gettoni FindLastPatientDischargeToken(string user_id)
        {
            // SERVER side, so the lookup works on tokens for data received from the cloud.
            return FindLastSyncTokenForUser(SyncSide.SERVER, user_id, TipoGettone.Paziente, false);
        }
        public gettoni FindLastPatientSendingToken(string user_id)
        {
            // CLIENT side, so the lookup works on tokens for data sent from this client.
            return FindLastSyncTokenForUser(SyncSide.CLIENT, user_id, TipoGettone.Paziente, false);
        }
        public gettoni FindLastCloudSendingToken(string user_id)
        {
            return FindLatestCloudToken(user_id, TipoGettone.Paziente);
        }
        /// <summary>
        /// Returns the newest token the cloud holds for the user, without DetectLastSync and
        /// without deleting local tokens. It returns null when the cloud has none.
        /// </summary>
        private gettoni FindLatestCloudToken(string user_id, TipoGettone tipoGettone)
        {
            gettoni res = null;
            IdMwUser c_UserIdMw = new IdMwUser(user_id);
            CreateCurrentUserFromId(c_UserIdMw.IdStr);
            List<gettoni> toks = RequestSyncTokens(SyncSide.CLIENT, c_UserIdMw.IdStr, tipoGettone);
            if (toks != null && toks.Count > 0)
            {
                // Sorts in descending order of time_rilascio. For example, tokens at 10:00 and
                // 12:00 end up with 12:00 first, and that token is returned.
                toks.Sort((a, b) => b.time_rilascio.CompareTo(a.time_rilascio));
                res = toks[0];
            }
            return res;
        }
        /// <summary>
        /// Move the time to the future ( means set a bigger time)
        /// </summary>
        /// <param name="user_id"></param>
        /// <param name="token"></param>
        /// <param name="time_rilascio"></param>
        public bool UpdatePatientDischargeToken(
            string user_id,
            gettoni token,
            DateTime time_rilascio
            )
        {
            // Stores the token on the SERVER side and mirrors it to the cloud. A null token
            // creates a new one. The caller's token object is changed in place.
            return SaveSyncToken(SyncSide.SERVER, user_id, token, TipoGettone.Paziente, time_rilascio, false);
        }
        public bool UpdatePatientSendingToken(
            string user_id,
            gettoni token,
            DateTime time_rilascio
            )
        {
            // Same as UpdatePatientDischargeToken, but stores the token on the CLIENT side.
            return SaveSyncToken(SyncSide.CLIENT, user_id, token, TipoGettone.Paziente, time_rilascio, false);
        }
        public gettoni FindSyncToken(
            SyncSide syncSide,
            string userId,
            string codice,
            TipoGettone tipoGettone,
            bool forceCompleteSync)
        {
            bool empty = false;
            CreateCurrentUserFromId(userId);
            // The current user comes from userId, but the token search uses codice. The two can
            // differ.
            return DetermineSyncToken(syncSide, codice, tipoGettone, forceCompleteSync, out empty);
        }
        public gettoni FindLastSyncTokenForUser(
            SyncSide syncSide,
            string userId,
            TipoGettone tipoGettone,
            bool forceCompleteSync)
        {
            bool empty = false;
            CreateCurrentUserFromId(userId);
            // Here userId serves both as the current user and as the token search key.
            return DetermineSyncToken(syncSide, userId, tipoGettone, forceCompleteSync, out empty);
        }
        private gettoni FindSyncTokenNoAlert(
            SyncSide syncSide,
            string userId,
            TipoGettone tipoGettone,
            bool forceCompleteSync)
        {
            bool EmptyList = false;
            // Unlike the two public finders, this does not call CreateCurrentUserFromId.
            return DetermineSyncToken(syncSide, userId, tipoGettone, forceCompleteSync, out EmptyList);
        }
        /// <summary>
        /// Saves the token locally and then, unless AlreadyGreyListed, uploads it to the cloud. The
        /// result is true only if every step that ran succeeded. The token object is changed in
        /// place, so after an upload its origine holds the opposite value.
        /// </summary>
        private bool SaveSyncToken(SyncSide syncSide, string user_id, gettoni token, TipoGettone tipoGettone, DateTime time_rilascio, bool AlreadyGreyListed)
        {
            string jsonConnectionParameters = BuildConnectionParameters(true, "", "", "", 0).ToString();
            bool ret = false;

            // A null token is replaced by a new one for the user. The log line is written only for
            // Paziente tokens.
            if (token == null)
            {
                token = MilleDbStorage.GetNewToken(user_id, "", tipoGettone);
                if (tipoGettone == TipoGettone.Paziente)
                {
                    if (syncSide == SyncSide.CLIENT) errorLog.Debug("Nuovo token client (Set) per " + user_id + " token " + token.gettone_id);
                    else errorLog.Debug("Nuovo token cloud (Set) per " + user_id + " token " + token.gettone_id);
                }
            }
            // The time and the local origin are set before tokens_set, so the local row always
            // uses the side's origin.
            token.time_rilascio = time_rilascio;
            token.origine = syncSide == SyncSide.CLIENT ? MilleDbStorage.gettoni_origin_client : MilleDbStorage.gettoni_origin_cloud;

            using (SyncEngine syncEngine = new SyncEngine(ConnectionParams))
            {
                ret = syncEngine.tokens_set(token);
                if (ret && !AlreadyGreyListed)
                {
                    // The origin is flipped only for the cloud copy, which matches the opposite
                    // origin that RequestSyncTokens asks for.
                    token.origine = syncSide == SyncSide.CLIENT ? MilleDbStorage.gettoni_origin_cloud : MilleDbStorage.gettoni_origin_client;
                    var request = new SyncMLTokensRequestPut()
                    {
                        Header = _header,
                        JsonConnectionParameters = jsonConnectionParameters,
                        Data = JsonConvert.SerializeObject(token)
                    };
                    var syncMlResponse = ExecuteSyncCall(MethodClass.TOKENS, MethodCommand.PUT, request, 60000);
                    ret = syncMlResponse.Status == 200;
                }
            }
            return ret;
        }
        /// <summary>
        /// Same flow as SaveSyncToken, but it reports only a failed upload. It returns a clone of
        /// the token when the local save succeeded and the cloud did not answer 200. It returns
        /// null in every other case, including a failed local save or AlreadyGreyListed.
        /// </summary>
        private gettoni SaveSyncTokenAndClone(SyncSide syncSide, string user_id, gettoni token, TipoGettone tipoGettone, DateTime time_rilascio, bool AlreadyGreyListed)
        {
            string jsonConnectionParameters = BuildConnectionParameters(true, "", "", "", 0).ToString();
            gettoni oldtoken = null;

            if (token == null)
            {
                token = MilleDbStorage.GetNewToken(user_id, "", tipoGettone);
                errorLog.Debug("Nuovo token client (Request) per " + user_id + " token " + token.gettone_id);

            }
            token.time_rilascio = time_rilascio;
            token.origine = syncSide == SyncSide.CLIENT ? MilleDbStorage.gettoni_origin_client : MilleDbStorage.gettoni_origin_cloud;

            using (SyncEngine syncEngine = new SyncEngine(ConnectionParams))
            {
                if (syncEngine.tokens_set(token) && !AlreadyGreyListed)
                {
                    // The clone is taken before the origin flip, so a returned token still carries
                    // the local origin.
                    oldtoken = token.DeepClone();
                    token.origine = syncSide == SyncSide.CLIENT ? MilleDbStorage.gettoni_origin_cloud : MilleDbStorage.gettoni_origin_client;
                    var request = new SyncMLTokensRequestPut()
                    {
                        Header = _header,
                        JsonConnectionParameters = jsonConnectionParameters,
                        Data = JsonConvert.SerializeObject(token)
                    };
                    var syncMlResponse = ExecuteSyncCall(MethodClass.TOKENS, MethodCommand.PUT, request, 60000);
                    if (syncMlResponse.Status == 200)
                        oldtoken = null;
                }
            }

            return oldtoken;
        }
        /// <summary>
        /// Find first associated userid on user list size for Sync.
        /// </summary>
        /// <param name="useridCollaboratore"></param>
        /// <param name="associati"></param>
        public string FirstAssociatedUseridWithSyncEnabled(string useridCollaboratore, List<IUser> associati)
        {
            using (MilleDbStorage mildb = new MilleDbStorage(ConnectionParams))
            {
                foreach (IUser associato in associati)
                {
                    using (UserAdapter userAdapter = new UserAdapter(ConnectionParams))
                    {
                        if(mildb.IsSyncEnabled(associato.IdMw.IdStr, false)) {
                            string _crerrrsnet = mildb.GetCredenzialiRRSNet(associato.IdMw.IdStr);
                            // Empty entries are removed, so a string holding only separators
                            // yields no part, and the search moves on to the next user.
                            string[] _users = _crerrrsnet.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                            if (_users.Length >0)
                                return _users[0];
                        }
                    }
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// The body is empty, so disposing releases nothing held by this part of the class. Both
        /// the finalizer and Dispose() pass true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        ~Sync()
        {
            Dispose(true);
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }


}
