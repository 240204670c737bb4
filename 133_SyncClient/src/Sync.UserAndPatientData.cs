/*
 * Exchanges user and patient records between the local database and the remote sync server, and
 * reports each outcome as an HTTP-like status code. Each exchange builds a SyncEngine and branches
 * on SyncSide. On SERVER it sends a GET request and has the engine apply the response data locally
 * with PUT. On CLIENT the engine reads local data with GET and the result is sent in a PUT
 * request. CheckSyncPermission and SendToServerAndTokenPatient wrap the patient exchange in a
 * token cycle: find or create a gettoni row, optionally sync deletion history since its release
 * time, exchange the data, then save the token with the run's start time. Requests carry the
 * shared _header field, whose credential RenewCredentialToken may replace in place.
 */
using DAO;
using DAO.Millewin;
using log4net;
using MilleBridge;
using Newtonsoft.Json;
using SyncMLContract;
using SyncMLLibCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Utility;
using TimeStamps = Utility.TimeStamps;

namespace SyncClient
{
    public partial class Sync : AbstractSync, ISync , IChangePwd, IDisposable
    {
        #region utenti
        /// <summary>
        /// On download it returns 500 when the engine reports Unspecified, 204 when it reports
        /// UserPresent and 200 for any other message; a non-200 server status is returned as it is.
        /// On upload it returns 204 when the engine yields no SQL, otherwise the server's status.
        /// Any other syncSide falls through to 500.
        /// </summary>
        private int SyncUserData(SyncSide syncSide, string user_cf, bool updateTimeLast,  DateTime timeStartSyncro, DateTime time_rilascio, DateTime oppositeTimeRilascio)
        {

            // Built once and sent with either request; the true flag and empty host, database,
            // password and zero port differ from the auxdBCP branch of SyncPatientData, which
            // passes false and explicit values.
            var jsonConnectionParametersSession = BuildConnectionParameters(true, "", "", "", 0).ToString();

            // The engine works on ConnectionParams, not on the JSON parameters sent to the server.
            SyncEngine syncEngine = new SyncEngine(ConnectionParams);

            //download------------------------------------------------------------------------------------------------------------
            if (syncSide == SyncSide.SERVER)
            {
                //Get table data from Remote
                SyncMLContract.SyncMLUserRequestGet syncMLRequest = new SyncMLContract.SyncMLUserRequestGet();
                syncMLRequest.UserId = user_cf;
                syncMLRequest.TimeRilascio = time_rilascio;
                syncMLRequest.OppositeTimeRilascio = oppositeTimeRilascio;
                syncMLRequest.JsonConnectionParameters = jsonConnectionParametersSession;
                syncMLRequest.Header = _header;
                // The request carries the user id, both release times and the shared header; the
                // engine below receives timeStartSyncro instead of time_rilascio.
                SyncMLResponse syncMLResponse = ExecuteSyncCall(MethodClass.USER, MethodCommand.GET, syncMLRequest, 60000);
                if (syncMLResponse.Status == 200)
                {
                    //Construct SQL from data and execute SQL on local
                    string errorMsg = syncEngine.UserDo(SyncMethod.PUT, user_cf, timeStartSyncro, oppositeTimeRilascio, syncMLResponse.Data, updateTimeLast);
                    // The engine reports problems as a returned message rather than an exception;
                    // only these two values are treated specially, and any other text counts as
                    // success.
                    if (errorMsg == SyncMLLibCommon.Resources.Unspecified)
                    {
                        errorLog.Error("error SQL Utente " + user_cf + ": " + errorMsg);
                        return Common.Constants.SERVERERROR_500;
                    }
                    else if (errorMsg == SyncMLLibCommon.Resources.UserPresent)
                    {
                        // A UserPresent message maps to 204, which callers cannot tell apart from
                        // the server's own 204 below.
                        return Common.Constants.NOCONTENT_204;
                    }

                    // No errors
                    return Common.Constants.OK_200;
                }
                else
                {
                    // A server 204 is only logged at debug level; every other non-200 status is
                    // logged as an error.
                    if (syncMLResponse.Status.Equals(Common.Constants.NOCONTENT_204))
                        errorLog.Debug("server: utente " + user_cf + " not modified (status: " + syncMLResponse.Status.ToString() + ")");
                    else
                        errorLog.Error("error utente " + user_cf + ": " + syncMLResponse.Status.ToString());
                }

                // Reached for every non-200 status, 204 included, which is returned unchanged.
                return syncMLResponse.Status;
            }

            //upload------------------------------------------------------------------------------------------------------------
            if (syncSide == SyncSide.CLIENT)
            {
                //construct SQL Sentence
                string SQLexec = syncEngine.UserDo(SyncMethod.GET, user_cf, time_rilascio, oppositeTimeRilascio, string.Empty, updateTimeLast);
                // On upload the engine's GET result is itself the payload; an empty result means
                // nothing to send, so no request is made.
                if (String.IsNullOrEmpty(SQLexec))
                    return Common.Constants.NOCONTENT_204;

                SyncMLContract.SyncMLUserRequestPut syncMLRequest = new SyncMLContract.SyncMLUserRequestPut();
                syncMLRequest.UserId = user_cf;
                syncMLRequest.Data = SQLexec;
                syncMLRequest.TimeStartSyncro = timeStartSyncro;
                // UpdateTimeLast and TimeStartSyncro travel with the data so the receiving side
                // gets the same values the download branch hands to the engine.
                syncMLRequest.UpdateTimeLast = updateTimeLast;
                syncMLRequest.JsonConnectionParameters = jsonConnectionParametersSession;
                syncMLRequest.Header = _header;

                SyncMLResponse syncMLResponse = ExecuteSyncCall(MethodClass.USER, MethodCommand.PUT, syncMLRequest, 60000);

                return syncMLResponse.Status;
            }
            // Reached only for a syncSide that is neither SERVER nor CLIENT.
            return Common.Constants.SERVERERROR_500;
        }

        #endregion

        #region user login 
        /// <summary>
        /// Fetches a user's record for login. Both release times are set to one fixed early date,
        /// earlier than the default release time used elsewhere in this file. Only status 500
        /// raises; any other status returns whatever the response Data holds.
        /// </summary>
        public string GetUserFromServer(string userId)
        {
            var jsonConnectionParametersSession = BuildConnectionParameters(true, "", "", "", 0).ToString();

            // This engine is built but not used by this method.
            SyncEngine syncEngine = new SyncEngine(ConnectionParams);

            //Get table data from Remote-------------------
            SyncMLContract.SyncMLUserRequestGet syncMLRequest = new SyncMLContract.SyncMLUserRequestGet();
            syncMLRequest.UserId = userId;
            syncMLRequest.TimeRilascio = new DateTime(1899, 1, 1, 0, 0, 0);
            syncMLRequest.OppositeTimeRilascio = new DateTime(1899, 1, 1, 0, 0, 0);
            syncMLRequest.JsonConnectionParameters = jsonConnectionParametersSession;
            syncMLRequest.Header = _header;

            SyncMLResponse syncMLResponse = ExecuteSyncCall(MethodClass.USER, MethodCommand.GET, syncMLRequest, 60000);
            // A 204 or any other non-500 status is not treated as failure, so callers must cope
            // with empty Data.
            if (syncMLResponse.Status == Common.Constants.SERVERERROR_500)
            {
                errorLog.Error("server: utente " + userId + " error (" + syncMLResponse.Status.ToString() + ")");
                // A plain Exception with a generic message; the status is only in the error log.
                throw new Exception("errore nell'accesso al server");
            }

            return syncMLResponse.Data;
        }
        #endregion

        #region method utility

        /// <summary>
        /// Replaces the shared header's credential in place when it is a JWT, so every later
        /// request using _header carries the renewed token; other credential types are left as they
        /// are.
        /// </summary>
        private void RenewCredentialToken()
        {
            if (_header.Credential.Type == SyncMLHCredType.JWT)
            {
                _header.Credential.Data = VerifyAndRenewToken(_header.Credential.Data);
            }
        }

        /// <summary>
        /// Returns the token unchanged when GenericUtils.IsValidJwt accepts it, otherwise asks
        /// GetTokenJWT for a new one with the stored owner, user name and password. It does not
        /// write to _header; RenewCredentialToken does that.
        /// </summary>
        public string VerifyAndRenewToken(string token)
        {
            if (!Utility.GenericUtils.IsValidJwt(token))
            {
                DebugLog.Debug("token JWT non valido, rinnovo per l'utente: " + jwtUserName);
                // The stack trace shows which caller presented the invalid token.
                DebugLog.Debug("stack trace: " + System.Environment.StackTrace);
                token = GetTokenJWT(_backend_owner_user, jwtUserName, jwtPassword);
            }
            return token;
        }

        /// <summary>
        /// Runs the patient-token sync with checkRilascio on, so deletion history is synced before
        /// data; callers that must skip that step use IsSyncPermittedForced.
        /// </summary>
        private bool IsSyncPermitted(SyncMLLibCommon.SyncWay syncWay, SyncMLLibCommon.SyncSide syncSide, string user_cf
            , bool updateTimeLast, bool checkPatients, bool ForceToken)
        {
            return IsSyncPermittedForced(syncWay, syncSide, user_cf, updateTimeLast, checkPatients, ForceToken, true);
        }

        private bool IsSyncPermittedForced(SyncMLLibCommon.SyncWay syncWay, SyncMLLibCommon.SyncSide syncSide, string user_cf
            , bool updateTimeLast, bool checkPatients, bool ForceToken, bool checkRilascio)
        {
            // A null auxdBCP makes SyncPatientData use the session connection parameters.
            return CheckSyncPermission(syncWay, syncSide, user_cf, updateTimeLast, checkPatients, ForceToken, checkRilascio, null);
        }

        /// <summary>
        /// Runs the client half when syncWay is ONE_WAY with CLIENT or TWO_WAY, then the server
        /// half when it is ONE_WAY with SERVER or TWO_WAY, so a TWO_WAY run uploads before it
        /// downloads. A 500 from either exchange returns false at once and leaves that half's token
        /// unsaved. If neither half runs, it returns false.
        /// </summary>
        private bool CheckSyncPermission(SyncMLLibCommon.SyncWay syncWay, SyncMLLibCommon.SyncSide syncSide, string user_cf
            , bool updateTimeLast, bool checkPatients, bool ForceToken, bool checkRilascio, DBConnectionParams auxdBCP)
        {
            bool res = false;
            bool accepted = false;
            MilleBridge.DBModel.gettoni gettone_DB = null;
            // timeStartSyncro is taken again at the start of each half, so each saved token
            // records when its own half began.
            DateTime timeStartSyncro = DateTime.Now;
            DateTime time_rilascio = new DateTime(1900, 1, 1);

            if ((syncWay == SyncMLLibCommon.SyncWay.ONE_WAY && syncSide == SyncMLLibCommon.SyncSide.CLIENT) || syncWay == SyncMLLibCommon.SyncWay.TWO_WAY)
            {
                timeStartSyncro = DateTime.Now;
                // DetermineSyncToken fills ForceToken through its out parameter, replacing the
                // caller's value for the rest of the method, the server half included.
                gettone_DB = DetermineSyncToken(SyncSide.CLIENT, user_cf, TipoGettone.Paziente, checkPatients, out ForceToken);
                // With no token the fixed default release time is kept; SyncPatientData compares
                // against it to decide whether to run SyncPatient2 on outgoing data.
                time_rilascio = gettone_DB == null ? new DateTime(1900, 1, 1) : gettone_DB.time_rilascio;
                if (gettone_DB == null)
                {
                    // The new token is created after time_rilascio was taken, so a fresh token
                    // still leaves the default release time in place.
                    gettone_DB = MilleDbStorage.GetNewToken(user_cf, Resources.IdSConnessione, TipoGettone.Paziente);
                    errorLog.Debug("newfertoken user_cf: " + user_cf + ", gettone_id: " + gettone_DB.gettone_id.ToString());
                }

                // With checkRilascio off, deletion history is skipped and the data exchange always
                // runs.
                if (checkRilascio)
                    res = SyncDelStoryForSide(SyncSide.CLIENT, user_cf, time_rilascio);
                else
                    res = true;

                if (res)
                {
                    // The token id becomes the request's TokenIdentifier; auxdBCP is forwarded
                    // only in this half, the server half uses the defaults.
                    int syncroPatientErr = SyncPatientData(SyncMLLibCommon.SyncSide.CLIENT
                        , user_cf
                        , gettone_DB.gettone_id
                        , updateTimeLast
                        , timeStartSyncro
                        , time_rilascio
                        , ForceToken
                        , auxdBCP);
                    // A 500 here also stops the server half of a TWO_WAY run.
                    if (syncroPatientErr == Common.Constants.SERVERERROR_500)
                    {
                        errorLog.Warn("problemi di rete?");
                        errorLog.Error("server non raggiungibile utente verificare se ci sono variate in " + user_cf + " (invio)");
                        return false;
                    }

                    // Only status 202 sets accepted for SaveSyncToken; 200, 204 and other non-500
                    // statuses still save the token, unaccepted.
                    if (syncroPatientErr == 202)
                        accepted = true;

                    res = SaveSyncToken(SyncSide.CLIENT, user_cf, gettone_DB, TipoGettone.Paziente, timeStartSyncro, accepted);
                }
            }

            if ((syncWay == SyncMLLibCommon.SyncWay.ONE_WAY && syncSide == SyncMLLibCommon.SyncSide.SERVER) || syncWay == SyncMLLibCommon.SyncWay.TWO_WAY)
            {
                timeStartSyncro = DateTime.Now;
                // The server half only looks its token up and never creates one, passing
                // checkPatients or ForceToken as a single flag; a missing token keeps the default
                // release time and reaches SaveSyncToken as null.
                gettone_DB = FindSyncTokenNoAlert(SyncSide.SERVER, user_cf, TipoGettone.Paziente, checkPatients || ForceToken);
                time_rilascio = gettone_DB == null ? new DateTime(1900, 1, 1) : gettone_DB.time_rilascio;
                // A set ForceToken skips server-side deletion history even when checkRilascio is
                // true.
                if (checkRilascio)
                    res = !ForceToken ? SyncDelStoryForSide(SyncSide.SERVER, user_cf, time_rilascio) : true;
                else
                    res = true;

                if (res)
                {
                    // The empty token identifier does not matter: the SERVER branch of
                    // SyncPatientData never reads it.
                    int responseCodePatient = SyncPatientWithDefaults(SyncMLLibCommon.SyncSide.SERVER
                        , user_cf
                        , string.Empty
                        , updateTimeLast
                        , timeStartSyncro
                        , time_rilascio
                        , ForceToken);
                    // Same handling as the client half: log and return false without saving the
                    // server token.
                    if (responseCodePatient == Common.Constants.SERVERERROR_500)
                    {
                        errorLog.Warn("problemi di rete?");
                        errorLog.Error("server non raggiungibile utente verificare se ci sono variate in " + user_cf + " (ricezione)");
                        return false;
                    }
                    // accepted is always false for the server half.
                    res = SaveSyncToken(SyncSide.SERVER, user_cf, gettone_DB, TipoGettone.Paziente, timeStartSyncro, false);
                }
            }
            // In TWO_WAY runs only the server half's result is returned; a client half that ends
            // false without a 500 does not stop the server half.
            return res;
        }

        /// <summary>
        /// Invia il paziente al server e se tutto va bene rilascia il gettone in locale.
        /// </summary>
        private bool SendToServerAndTokenPatient(string patientId, bool updateTimeLast, bool checkPatients
            , bool forcedInsert, bool checkRilascio, DateTime timeStartSyncro)
        {
            // Follows the client half of CheckSyncPermission, except that the caller supplies
            // timeStartSyncro and a 500 returns false after only a warning.
            bool res = false;
            bool accepted = false;
            MilleBridge.DBModel.gettoni gettone_DB = null;
            DateTime time_rilascio = new DateTime(1900, 1, 1);

            // forcedInsert is overwritten by DetermineSyncToken's out value, so the caller's
            // argument never reaches SyncPatientWithDefaults.
            gettone_DB = DetermineSyncToken(SyncSide.CLIENT, patientId, TipoGettone.Paziente, checkPatients, out forcedInsert);
            time_rilascio = gettone_DB == null ? new DateTime(1900, 1, 1) : gettone_DB.time_rilascio;
            if (gettone_DB == null)
            {
                gettone_DB = MilleDbStorage.GetNewToken(patientId, Resources.IdSConnessione, TipoGettone.Paziente);
                errorLog.Debug("newfertoken user_cf: " + patientId + ", gettone_id: " + gettone_DB.gettone_id.ToString());
            }

            if (checkRilascio)
                res = SyncDelStoryForSide(SyncSide.CLIENT, patientId, time_rilascio);
            else
                res = true;

            if (res)
            {
                // Goes through SyncPatientWithDefaults, so the session connection parameters are
                // used.
                int syncroPatientErr = SyncPatientWithDefaults(SyncSide.CLIENT, patientId, gettone_DB.gettone_id, updateTimeLast, timeStartSyncro, time_rilascio, forcedInsert);
                if (syncroPatientErr == Common.Constants.SERVERERROR_500)
                {
                    errorLog.Warn("problemi di rete?");
                    return false;
                }

                // 202 marks the token as accepted; any other non-500 status saves it unaccepted.
                if (syncroPatientErr == 202)
                    accepted = true;

                res = SaveSyncToken(SyncSide.CLIENT, patientId, gettone_DB, TipoGettone.Paziente, timeStartSyncro, accepted);
            }
            return res;
        }

        /// <summary>
        /// Always returns false whatever the engine does, so callers cannot use the result. With
        /// Insert_Update, only SyncSide.CLIENT writes anything.
        /// </summary>
        private bool SyncSystemTables(DBConnectionParams dbConnectionParams, SyncMLLibCommon.SyncSide syncSide, SyncMLLibCommon.SyncMethod method, System.Collections.Generic.List<SyncMLContract.OptionSync> listOptState)
        {
            bool res = false;

            // The engine uses the given parameters, not ConnectionParams. GET runs on either side
            // and PUT only for CLIENT; any other method does nothing.
            SyncEngine syncroSQLEngine = new SyncEngine(dbConnectionParams);
            if (method == SyncMLLibCommon.SyncMethod.GET)
            {
                syncroSQLEngine.SystemTableDo(SyncMLLibCommon.SyncMethod.GET, listOptState);
            }
            else if (method == SyncMLLibCommon.SyncMethod.PUT)
            {
                if (syncSide == SyncMLLibCommon.SyncSide.CLIENT)
                {
                    syncroSQLEngine.SystemTableDo(SyncMLLibCommon.SyncMethod.PUT, listOptState);
                }
            }

            return res;
        }

        #endregion

        #region PATIENT
        /// <summary>
        /// Returns patient data as a string. On SERVER it uses login connection parameters built
        /// from user_cf and takes Data and Alerts only on status 200. On CLIENT it reads through
        /// the engine with both times equal and both flags false. On failure it returns an empty
        /// string, and alerts keeps its empty list unless the server answered 200.
        /// </summary>
        public string GetPatientAndAlerts(SyncMLLibCommon.SyncSide syncSide, string user_cf, string patientId, DateTime time_rilascio, out List<string> alerts)
        {
            string ewmHdrPatient = string.Empty;
            SyncEngine syncEngine = new SyncEngine(ConnectionParams);
            alerts = new List<string>();

            if (syncSide == SyncMLLibCommon.SyncSide.SERVER)
            {
                //Get table data from Remote
                SyncMLContract.SyncMLPatientRequestGet syncMLRequest = new SyncMLContract.SyncMLPatientRequestGet();
                syncMLRequest.PatientId = patientId;
                syncMLRequest.TimeRilascio = time_rilascio;
                syncMLRequest.JsonConnectionParameters = BuildLoginConnectionParameters(user_cf, user_cf, true, "", "", "", 0).ToString();
                // The timeout comes from the SyncMLTimeOut resource, and an empty or non-numeric
                // value falls back to 60000. SyncPatientData reads the same resource as a logging
                // switch, and its debug value falls back here.
                string timeout = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "SyncMLTimeOut");
                int timeoutInt;
                if (string.IsNullOrEmpty(timeout) || !int.TryParse(timeout, out timeoutInt))
                    timeoutInt = 60000;

                syncMLRequest.Header = _header;

                SyncMLResponse syncMLResponse = ExecuteSyncCall(MethodClass.PATIENT, MethodCommand.GET, syncMLRequest, timeoutInt);
                if (syncMLResponse.Status == 200)
                {
                    ewmHdrPatient = syncMLResponse.Data;
                    alerts = syncMLResponse.Alerts;
                }
            }

            if (syncSide == SyncMLLibCommon.SyncSide.CLIENT)
            {
                try
                {
                    // Exceptions are logged and the empty string is returned.
                    ewmHdrPatient = syncEngine.PatientDo(SyncMethod.GET, patientId, time_rilascio, time_rilascio, string.Empty, false, false);
                }
                catch (Exception ex)
                {
                    errorLog.Error("GetPatientAndUpdateTimeLast:", ex);
                }
            }

            return ewmHdrPatient;
        }

        /// <summary>
        /// Works as GetPatientAndAlerts does but ignores alerts, uses the session connection
        /// parameters and uses the fixed timeout rather than the configured one.
        /// </summary>
        public string GetPatient(SyncMLLibCommon.SyncSide syncSide, string patientId, DateTime time_rilascio)
        {
            string ewmHdrPatient = string.Empty;
            SyncEngine syncEngine = new SyncEngine(ConnectionParams);

            if (syncSide == SyncMLLibCommon.SyncSide.SERVER)
            {
                //Get table data from Remote
                SyncMLContract.SyncMLPatientRequestGet syncMLRequest = new SyncMLContract.SyncMLPatientRequestGet();
                syncMLRequest.PatientId = patientId;
                syncMLRequest.TimeRilascio = time_rilascio;
                syncMLRequest.JsonConnectionParameters = BuildConnectionParameters(true, "", "", "", 0).ToString();
                syncMLRequest.Header = _header;

                SyncMLResponse syncMLResponse = ExecuteSyncCall(MethodClass.PATIENT, MethodCommand.GET, syncMLRequest, 60000);
                if (syncMLResponse.Status == 200)
                {
                    ewmHdrPatient = syncMLResponse.Data;
                }
            }

            if (syncSide == SyncMLLibCommon.SyncSide.CLIENT)
            {
                try
                {
                    ewmHdrPatient = syncEngine.PatientDo(SyncMethod.GET, patientId, time_rilascio, time_rilascio, string.Empty, false, false);
                }
                catch (Exception ex)
                {
                    errorLog.Error("GetPatient:", ex);
                }
            }
            return ewmHdrPatient;
        }
        /// <summary>
        /// Passes auxdBCP as null, so the session connection parameters are used.
        /// </summary>
        private int SyncPatientWithDefaults(SyncMLLibCommon.SyncSide syncSide, string patientId, string tokenIdentifier, bool updateTimeLast, DateTime timeStartSyncro, DateTime time_rilascio
            , bool forcedInsert)
        {
            return SyncPatientData(syncSide, patientId, tokenIdentifier, updateTimeLast, timeStartSyncro, time_rilascio, forcedInsert, null);
        }
        /// <summary>
        /// Download (SERVER) returns 200 once the engine applies the data, 500 when it reports
        /// Unspecified or CompletePatientAlreadyExists, or the server's non-200 status. Upload
        /// (CLIENT) returns 204 when there is nothing local, 500 when the local read throws,
        /// otherwise the server's status. A given auxdBCP replaces the session parameters with its
        /// host, database, password and port in both directions.
        /// </summary>
        private int SyncPatientData(SyncMLLibCommon.SyncSide syncSide, string patientId, string tokenIdentifier, bool updateTimeLast, DateTime timeStartSyncro, DateTime time_rilascio
            , bool forcedInsert, DBConnectionParams auxdBCP)
        {

            SyncEngine syncroPatientEngine = new SyncEngine(ConnectionParams);
            if (syncSide == SyncMLLibCommon.SyncSide.SERVER)
            {
                //Get table data from Remote
                SyncMLContract.SyncMLPatientRequestGet syncMLRequest = new SyncMLContract.SyncMLPatientRequestGet();
                syncMLRequest.PatientId = patientId;
                syncMLRequest.TimeRilascio = time_rilascio;
                if (auxdBCP == null)
                {
                    syncMLRequest.JsonConnectionParameters = BuildConnectionParameters(true, "", "", "", 0).ToString();
                }
                else
                {
                    syncMLRequest.JsonConnectionParameters = BuildConnectionParameters(false, auxdBCP.HostName, auxdBCP.DataBaseName, auxdBCP.UserPassword, auxdBCP.PortNumber).ToString();
                }
                syncMLRequest.Header = _header;

                SyncMLResponse syncMLResponse = ExecuteSyncCall(MethodClass.PATIENT, MethodCommand.GET, syncMLRequest, 60000);
                if (syncMLResponse.Status == Common.Constants.OK_200)
                {
                    // A SyncMLTimeOut value of debug, in any letter case, switches on a dump of
                    // the received tables; here it sets no timeout.
                    string timeout = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "SyncMLTimeOut");
                    if (!string.IsNullOrEmpty(timeout) && timeout.ToLower().Equals("debug"))
                    {

                        // The dump is skipped for the default release time.
                        if (syncMLRequest.TimeRilascio != new DateTime(1900, 1, 1))
                        {
                            errorLog.Debug("patientId: " + syncMLRequest.PatientId);
                            errorLog.Debug("syncMLRequest.TimeRilascio: " + syncMLRequest.TimeRilascio.ToString("yyyyMMdd'T'HHmmss"));
                            errorLog.Debug(ExportAllTables(syncMLResponse.Data));
                        }
                    }

                    // On download the engine gets time_rilascio and timeStartSyncro as its two
                    // times, plus the received data and both flags.
                    string errorMsg = syncroPatientEngine.PatientDo(SyncMethod.PUT, patientId, time_rilascio, timeStartSyncro, syncMLResponse.Data, updateTimeLast, forcedInsert);

                    //gestione errori sql
                    if (errorMsg == Resources.Unspecified)
                    {
                        // Unspecified is an SQL failure: 500, as in SyncUserData, so the caller
                        // saves no token and the changes are downloaded again.
                        return Common.Constants.SERVERERROR_500;
                    }
                    else if (errorMsg == Resources.CompletePatientAlreadyExists)
                    {
                        // Logged only as a warning but returned as 500, so callers save no token
                        // for this patient.
                        errorLog.Warn("completePatientAlreadyExists: " + patientId);
                        return Common.Constants.SERVERERROR_500;
                    }
                    else
                    {
                        return Common.Constants.OK_200;
                    }

                }
                else
                {
                    return syncMLResponse.Status;
                }
            }
            if (syncSide == SyncMLLibCommon.SyncSide.CLIENT)
            {
                string ewmHdrPatient = string.Empty;
                try
                {
                    // An empty result returns 204 and nothing is sent.
                    ewmHdrPatient = syncroPatientEngine.PatientDo(SyncMethod.GET, patientId, time_rilascio, time_rilascio, string.Empty, updateTimeLast, forcedInsert);
                    if (string.IsNullOrEmpty(ewmHdrPatient)) { return Common.Constants.NOCONTENT_204; }
                    try
                    {
                        // SyncPatient2 rewrites the payload only for a non-default release time;
                        // if it throws, the error is logged and the unmodified payload is still
                        // sent.
                        if (time_rilascio != new System.DateTime(1900, 1, 1)) ewmHdrPatient = SyncPatient2(ewmHdrPatient, patientId);
                    }
                    catch (Exception ejjj)
                    {
                        errorLog.Error("RecuperaFileTrackAllegatiTabellaEVIDENZE", ejjj);
                    }
                }
                catch (Exception e)
                {
                    // Only a failure of the engine read lands here; it returns 500 without
                    // contacting the server.
                    errorLog.Error("SyncPatientData:", e);
                    return Common.Constants.SERVERERROR_500;
                }

                var syncMLRequest = new SyncMLContract.SyncMLPatientRequestPut();
                syncMLRequest.PatientId = patientId;
                syncMLRequest.Data = ewmHdrPatient;
                syncMLRequest.TimeStartSyncro = timeStartSyncro;
                syncMLRequest.TimeRilascio = time_rilascio;
                syncMLRequest.UpdateTimeLast = updateTimeLast;
                if (auxdBCP == null)
                {
                    syncMLRequest.JsonConnectionParameters = BuildConnectionParameters(true, "", "", "", 0).ToString();
                }
                else
                {
                    syncMLRequest.JsonConnectionParameters = BuildConnectionParameters(false, auxdBCP.HostName, auxdBCP.DataBaseName, auxdBCP.UserPassword, auxdBCP.PortNumber).ToString();
                }
                syncMLRequest.Header = _header;

                // TokenIdentifier and ForcedInsert are set only on upload; the download request
                // sets no such fields.
                syncMLRequest.TokenIdentifier = tokenIdentifier;
                syncMLRequest.ForcedInsert = forcedInsert;
                // The call path is detected by looking at the stack trace, so renaming the method
                // named there silently stops this tag from being set. The tag goes on a copy of
                // the shared _header, so later requests keep its SessionID.
                if (time_rilascio == new DateTime(1900, 1, 1) && System.Environment.StackTrace.ToLower().Contains("trackfilecreateandgetcontent"))
                { // SE SONO FILES DEL PAZIENTE e il time_rilascio è 1900
                    syncMLRequest.Header = new SyncMLHdr { VerDTD = _header.VerDTD, VerProt = _header.VerProt, Target = _header.Target, Source = _header.Source, Credential = _header.Credential };
                    syncMLRequest.Header.SessionID = "NOT PATIENTS BUT FILES OF THE PATIENT";
                }

                SyncMLResponse syncMLResponse = ExecuteSyncCall(MethodClass.PATIENT, MethodCommand.PUT, syncMLRequest, 60000);
                // On 500 the payload is written to the log only when debug logging is enabled; the
                // status is returned either way.
                if (syncMLResponse.Status == Common.Constants.SERVERERROR_500)
                {
                    if (errorLog.IsDebugEnabled)
                        errorLog.Error(ewmHdrPatient);
                }
                return syncMLResponse.Status;

            }
            // Reached only for a syncSide that is neither SERVER nor CLIENT.
            return Common.Constants.SERVERERROR_500;
        }
        #endregion
    }
}
