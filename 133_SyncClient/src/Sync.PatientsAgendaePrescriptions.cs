/*
 * Drives one-way or two-way synchronization of a user's agenda, prescriptions, user record and
 * patients between the local database and a remote sync service, as part of the Sync class. Public
 * entry points resolve the current user from an id, a fiscal code or a patient's owner, set the
 * header's schema version from a SyncEngine, and then hand off to private routines. Those routines
 * read the release time of the server-side and client-side sync token of one type, fall back to a
 * default window when a token is missing, exchange data through ExecuteSyncCall or SyncEngine, and
 * save a new token stamped with the time the exchange began. A data status of 500 means failure.
 * Most public methods log exceptions and return false (or an empty string), while SyncAgendae,
 * SyncPrescriptions and SyncPatientFromClient log and rethrow.
 */
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using log4net;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.DBModel;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyncMLLibCommon;
using Utility;
using SyncMLContract;
using M = SyncMLContract.MethodClass;
using C = SyncMLContract.MethodCommand;

using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace SyncClient
{
    public partial class Sync : AbstractSync, IDisposable, ISync, IChangePwd
    {
        /// <summary>
        /// Procedura di sincronizzazione dell'agenda
        /// </summary>
        public bool SyncAgendae(string userIdEsa, bool fromCloud)
        {
            // Stays false when no current user can be resolved, so the caller gets false without
            // any exchange being attempted.
            bool bRet = false;
            try
            {
                // The incoming id goes through esa2string before it is used for the user lookup.
                var userid = userIdEsa.esa2string();
                // The engine is opened only to copy its schema version into _header.VerDTD, which
                // later requests carry, and it is disposed straight after.
                using (SyncEngine sync = new SyncEngine(ConnectionParams))
                {
                    _header.VerDTD = sync.GetSchemaVersion();
                }
                CreateCurrentUserFromId(userid);
                // fromCloud true pulls the agenda from the server (SERVER side); false uploads the
                // local agenda (CLIENT side).
                SyncSide reqSide = fromCloud ? SyncSide.SERVER : SyncSide.CLIENT;
                if (_user_info != null)
                {
                    // The id passed on is _user_info.IdMw.IdStr, not the converted input, with
                    // updateTimeLast true and progress false.
                    bRet = SyncAgendaeWithServer(SyncWay.ONE_WAY, reqSide, _user_info.IdMw.IdStr, true, false);
                }
            }
            catch (Exception exc)
            {
                errorLog.Error("SyncAgendae:" + exc.Message + Environment.NewLine + Environment.StackTrace);
                // Logged and then rethrown, so a failure reaches the caller instead of turning
                // into a false result.
                throw exc;
            }
            return bRet;
        }

        public bool SyncUserOspiteByCF(string codiceFiscale, string userId)
        {
            // Shorthand that does not add the caller to the guest's figures.
            return this.SyncUserOspiteByCF(codiceFiscale, userId, false);
        }

        public bool SyncUserOspiteByCF(string codiceFiscale, string userId, bool addUserToFigure)
        {
            // Shorthand with an empty ospiteUserId, so the guest is looked up by fiscal code only.
            return this.SyncUserOspiteByCF(codiceFiscale, userId, addUserToFigure, string.Empty);
        }

        public bool SyncUserOspiteByCF(string codiceFiscale, string userId, bool addUserToFigure, string ospiteUserId)
        {
            var userid = userId;
            bool bResult = false;
            try
            {
                if (userid != null)
                    CreateCurrentUserFromId(userid);
                SyncEngine sync = new SyncEngine(ConnectionParams);
                users medico_ospite = null;
                // An explicit ospiteUserId takes priority; the fiscal code is the fallback when no
                // id is given or the id is not found locally.
                if (!string.IsNullOrEmpty(ospiteUserId))
                    medico_ospite = sync.UserInfoGetFromId(ospiteUserId);
                if (medico_ospite == null)
                    medico_ospite = sync.UserInfoGetFromCF(codiceFiscale);
                // Downloads the guest when no local record exists, or when an id was given but the
                // record found differs from it; e.g. ospiteUserId "B" not found by id while the
                // fiscal code finds userid "A" triggers the download.
                if ((medico_ospite == null) || (!string.IsNullOrEmpty(ospiteUserId) && medico_ospite.userid != ospiteUserId))
                {
                    // Pulls the full guest user from the server with ospite true; if that fails
                    // the method returns false and creates no associations.
                    if (!_getFullUser(codiceFiscale, true))
                        return bResult;
                    // Re-reads the guest after the download, using the same key preference as
                    // before.
                    if (!string.IsNullOrEmpty(ospiteUserId))
                        medico_ospite = sync.UserInfoGetFromId(ospiteUserId);
                    else
                        medico_ospite = sync.UserInfoGetFromCF(codiceFiscale);
                    // Sets userid as the current user again and refreshes the schema version once
                    // the download step is done.
                    CreateCurrentUserFromId(userid);
                    _header.VerDTD = sync.GetSchemaVersion();
                    UserAdapter userAdapter = new UserAdapter(ConnectionParams);
                    userAdapter.SetUserOspite(medico_ospite.userid);
                    // Each figure attached to userid is copied onto the newly downloaded guest.
                    AddAssociationsToFigure(userid, sync, medico_ospite);
                }
                else
                {
                    CreateCurrentUserFromId(userid);
                    if (addUserToFigure)
                    {
                        // For a guest already present locally, a MEDICO figure linking userid to
                        // the guest is added only when none of the guest's figures has a
                        // CodiceUtente equal to userid, so repeated calls add no duplicates.
                        if (sync.GetFigureFromMedico(medico_ospite.userid).Find(delegate(Beans.Figura f) { return f.CodiceUtente.Equals(new Beans.IdMwUser(userid)); }) == null)
                        {
                            AddFigureForUser(userid, sync, medico_ospite);
                        }
                    }
                }
                // True even when no figure had to be added.
                bResult = true;
            }
            catch (Exception exc)
            {
                // Errors are logged and swallowed, leaving the result false.
                errorLog.Error(exc);
            }
            return bResult;
        }

        private static void AddFigureForUser(string userid, SyncEngine sync, users medico_ospite)
        {
            // One timestamp feeds both data_upd and time_last, so the two fields agree.
            DateTime now = DateTime.Now;
            figure fig = new figure();
            fig.ut_code = userid;
            fig.fi_medi = medico_ospite.userid;
            fig.fi_funz = "MEDICO";
            fig.data_upd = new DateTime?(now);
            fig.time_last = now;
            sync.AddFigure(fig);
        }

        /// <summary>
        /// Copies each figure returned for userId onto the guest medico: a figure of type Medico
        /// becomes "ASSISTENTE" for the guest, any other keeps the string from TipoUtenteToString.
        /// With two figures, one Medico and one of another type, two rows are added, the first as
        /// ASSISTENTE. An empty list adds nothing.
        /// </summary>
        public static void AddAssociationsToFigure(string userId, SyncEngine sync, users medico_ospite)
        {
            List<Beans.Figura> figs = sync.GetFigureFromMedico(userId);
            // Shared by every row added in this call, so all copies carry the same update time.
            DateTime now = DateTime.Now;

            foreach (Beans.Figura figura in figs)
            {
                figure fig = new figure();
                fig.ut_code = figura.CodiceUtente.IdStr;
                fig.fi_medi = medico_ospite.userid;
                if (figura.TipoUtente == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Medico)
                    fig.fi_funz = "ASSISTENTE";
                else
                    fig.fi_funz = Beans.Utils.TipoUtenteToString(figura.TipoUtente);
                fig.data_upd = new DateTime?(now);
                fig.time_last = now;
                sync.AddFigure(fig);
            }
        }

        public bool SyncUserByCF(string codiceFiscale)
        {
            bool bResult = false;
            try
            {
                SyncEngine sync = new SyncEngine(ConnectionParams);
                CreateCurrentUserFromCF(codiceFiscale);
                // No local user for this fiscal code: a placeholder holding only the fiscal code
                // (also as RrsnetUsername) is built, the full user is downloaded with ospite
                // false, and the lookup is repeated.
                if (_user_info == null)
                {
                    _user_info = new Beans.User();
                    ((Beans.INorvatecUser)_user_info).CodiceFiscale = codiceFiscale;
                    _user_info.RrsnetUsername = codiceFiscale;
                    if (!_getFullUser(codiceFiscale, false))
                        return bResult;
                    CreateCurrentUserFromCF(codiceFiscale);
                }

                _header.VerDTD = sync.GetSchemaVersion();

                // Initial value only; the out argument of SyncTokensAndGetTime overwrites it.
                var start_time = new DateTime(1900, 1, 1, 0, 0, 0);
                // An empty RrsnetUsername defaults to the fiscal code.
                if (String.IsNullOrEmpty(_user_info.RrsnetUsername))
                {
                    _user_info.RrsnetUsername = codiceFiscale;
                }

                // Pulls the owner's user data first; SyncBothSides runs only if that succeeded,
                // and its own outcome does not change the returned value.
                bResult = SyncTokensAndGetTime(SyncWay.ONE_WAY, SyncSide.SERVER, _user_info.IdMw.IdStr, false, false, out start_time);
                if (bResult)
                    SyncBothSides(SyncWay.ONE_WAY, SyncSide.SERVER, _user_info.IdMw.IdStr, false);
            }
            catch (Exception exc)
            {
                errorLog.Error(exc);
            }
            return bResult;
        }

        /// <summary>
        /// Prendo il full utente
        /// </summary>
        public bool _getFullUser(string codiceFiscale, bool ospite)
        {
            bool ret = false;
            try
            {
                SyncEngine sync = new SyncEngine(ConnectionParams);
                _header.VerDTD = sync.GetSchemaVersion();
                // The fiscal code is passed as the id to SyncForWay for a one-way pull from the
                // server, with the ospite flag forwarded.
                ret = SyncForWay(SyncWay.ONE_WAY, SyncSide.SERVER, codiceFiscale, ospite);
            }
            catch (Exception exc)
            {
                errorLog.Error(exc);
            }
            return ret;
        }

        public bool SyncPatient(string patientIdEsa, bool fromServer, bool syncDelStory)
        {
            // Defaults forceCompleteSync to false.
            return SyncPatient(patientIdEsa, fromServer, syncDelStory, false);
        }

        /// <summary>
        /// Procedura di sincronizzazione del paziente
        /// </summary>
        public bool SyncPatient(string patientIdEsa, bool fromServer, bool syncDelStory, bool forceCompleteSync)
        {
            // Defaults the server connection parameters to null.
            return this.SyncPatient(patientIdEsa, fromServer, syncDelStory, forceCompleteSync, null);
        }

        public bool SyncPatient(string patientIdEsa, bool fromServer, bool syncDelStory, bool forceCompleteSync, DBConnectionParams srvConnParams)
        {
            bool bRet = false;
            try
            {
                SyncEngine sync = new SyncEngine(ConnectionParams);
                var patient_id = patientIdEsa.esa2string();
                // With no current user, the patient's local record supplies the owner through
                // pa_medi. A patient not found locally is handed to GetPatientFromCloud, which in
                // that case repeats the same lookup, logs a warning and returns false.
                if (_user_info == null)
                {
                    pazienti_nos02 paz_info = sync.PatientInfoGetFromId(patient_id);
                    if (paz_info != null)
                    {
                        UserAdapter autorizzato = new UserAdapter(ConnectionParams);
                        _user_info = autorizzato.GetUserFromId(paz_info.pa_medi);

                    }
                    else
                    {
                        return GetPatientFromCloud(patientIdEsa);
                    }
                }
                // fromServer chooses pulling from the server or uploading; forceCompleteSync,
                // syncDelStory and srvConnParams are forwarded unchanged in both cases.
                if (fromServer) //Recupero da server
                    bRet = CheckSyncPermission(SyncWay.ONE_WAY, SyncSide.SERVER, patient_id, false, forceCompleteSync, false, syncDelStory, srvConnParams);
                else //Upload
                    bRet = CheckSyncPermission(SyncWay.ONE_WAY, SyncSide.CLIENT, patient_id, false, forceCompleteSync, false, syncDelStory, srvConnParams);
            }
            catch (Exception exc)
            {
                // Logged and swallowed, so the call reports false.
                errorLog.Error(this, exc);
            }

            return bRet;
        }

        public bool SyncPatientFromClient(string patientIdEsa, bool syncDelStory, DateTime start_sync_time)
        {
            // Defaults forceCompleteSync to false.
            return SyncPatientFromClient(patientIdEsa, syncDelStory, start_sync_time, false);
        }

        public bool SyncPatientFromClient(string patientIdEsa, bool syncDelStory, DateTime start_sync_time, bool forceCompleteSync)
        {
            bool bRet = false;
            try
            {
                SyncEngine sync = new SyncEngine(ConnectionParams);
                var patient_id = patientIdEsa.esa2string();
                // Owner resolution is the same as in SyncPatient.
                if (_user_info == null)
                {
                    pazienti_nos02 paz_info = sync.PatientInfoGetFromId(patient_id);
                    if (paz_info != null)
                    {
                        UserAdapter autorizzato = new UserAdapter(ConnectionParams);
                        _user_info = autorizzato.GetUserFromId(paz_info.pa_medi);
                    }
                    else
                    {
                        return GetPatientFromCloud(patientIdEsa);
                    }
                }

                // Uploads the patient and its token using the caller's start_sync_time, not a time
                // taken here.
                bRet = SendToServerAndTokenPatient(patient_id, false, forceCompleteSync, false, syncDelStory, start_sync_time);
            }
            catch (Exception exc)
            {
                errorLog.Error(this, exc);
                // Unlike SyncPatient, the exception is rethrown after logging.
                throw exc;
            }

            return bRet;
        }

        public bool SyncPatient(string patientIdEsa, bool fromServer)
        {
            // Defaults syncDelStory to true.
            return SyncPatient(patientIdEsa, fromServer, true);
        }

        public bool GetPatientFromCloud(string patientIdEsa)
        {
            bool bRet = false;
            var patient_id = patientIdEsa.esa2string();
            try
            {
                // The patient must already exist locally, because its pa_medi is what identifies
                // the owning user.
                if (_user_info == null)
                {
                    SyncEngine sync = new SyncEngine(ConnectionParams);
                    pazienti_nos02 paz_info = sync.PatientInfoGetFromId(patient_id);
                    if (paz_info != null)
                    {
                        UserAdapter autorizzato = new UserAdapter(ConnectionParams);
                        _user_info = autorizzato.GetUserFromId(paz_info.pa_medi);
                    }
                    else
                    {
                        errorLog.Warn("Non è possibile sincronizzare il paziente, non è mai stato sincronizzato in locale");
                        return false;
                    }
                }
                // Recupero da cloud
                bRet = IsSyncPermitted(SyncWay.ONE_WAY, SyncSide.SERVER, patient_id, false, false /*Progress*/, true);
            }
            catch (Exception exc)
            {
                errorLog.Error(this, exc);
            }

            return bRet;
        }

        public bool GetPatientFromCloud(Utility.DBConnectionParams ConnectionParams, string ut_cf, string patientIdEsa)
        {
            bool bRet = false;
            try
            {
                // Here the current user comes from the given fiscal code rather than from the
                // patient record.
                CreateCurrentUserFromCF(ut_cf);
                string patient_id = patientIdEsa.esa2string();
                bRet = IsSyncPermitted(SyncWay.ONE_WAY, SyncSide.SERVER, patient_id, false, false /*Progress*/, true);
            }
            catch (Exception exc)
            {
                errorLog.Error(this, exc);
            }

            return bRet;
        }

        public string GetRegionName(DBConnectionParams dbcp)
        {
            string regName = string.Empty;
            try
            {
                // Uses the given connection parameters instead of ConnectionParams; returns an
                // empty string on error.
                SyncEngine sync = new SyncEngine(dbcp);
                regName = sync.GetRecuperaNomeRegione();
            }
            catch (Exception exc)
            {
                errorLog.Error("GetRegionName", exc);
            }
            return regName;
        }

        public bool SyncSystemTable(DBConnectionParams dbcp, SyncMethod syncMethod, List<OptionSync> Tables)
        {
            bool bRet = false;
            try
            {
                // Always runs on the CLIENT side with the requested method and table list.
                bRet = SyncSystemTables(dbcp, SyncSide.CLIENT, syncMethod, Tables);
            }
            catch (Exception exc)
            {
                errorLog.Error("SyncSystemTable:" + syncMethod.ToString(), exc);
            }
            return bRet;
        }

        /// <summary>
        /// Synchronizes the owner's user data with Titolare tokens and reports, through
        /// new_start_sync_time, the release time used as the start of the last leg that ran. A
        /// missing token falls back to the fixed 1900 value, so the whole history is exchanged.
        /// </summary>
        private bool SyncTokensAndGetTime(SyncWay way, SyncSide side, string userId, bool ospite, bool progress, out DateTime new_start_sync_time)
        {
            bool bRet = true;

            DateTime dtStart = DateTime.Now;
            DateTime new_spre = new DateTime(1900, 1, 1, 0, 0, 0);

            gettoni gett = FindSyncTokenNoAlert(SyncSide.SERVER, userId, SyncMLContract.TipoGettone.Titolare, progress);
            DateTime spreMw = (gett == null)
                ? new DateTime(1900, 1, 1, 0, 0, 0)
                : gett.time_rilascio;

            gettoni gets = FindSyncTokenNoAlert(SyncSide.CLIENT, userId, SyncMLContract.TipoGettone.Titolare, progress);
            DateTime spreLoc = (gets == null)
                ? new DateTime(1900, 1, 1, 0, 0, 0)
                : gets.time_rilascio;

            // Client leg: local release time as the window start, server release time as the
            // opposite one.
            if (way == SyncWay.ONE_WAY && side == SyncSide.CLIENT || way == SyncWay.TWO_WAY)
            {
                if (bRet)
                {
                    dtStart = DateTime.Now;
                    int status = SyncUserData(SyncSide.CLIENT, userId, ospite, dtStart, spreLoc, spreMw);
                    // Any status other than 500 saves the client token, including statuses that
                    // are not 200.
                    if (status != 500)
                        bRet = SaveSyncToken(SyncSide.CLIENT, userId, gets, SyncMLContract.TipoGettone.Titolare, dtStart, false);
                    else
                        bRet = false;
                    new_spre = spreLoc;
                }
            }

            // In TWO_WAY the server leg runs only if the client leg succeeded, and new_spre then
            // ends up as the server release time.
            if (way == SyncWay.ONE_WAY && side == SyncSide.SERVER || way == SyncWay.TWO_WAY)
            {
                if (bRet)
                {
                    dtStart = DateTime.Now;
                    int status = SyncUserData(SyncSide.SERVER, userId, ospite, dtStart, spreMw, spreLoc);
                    if (status != 500)
                        bRet = SaveSyncToken(SyncSide.SERVER, userId, gett, SyncMLContract.TipoGettone.Titolare, dtStart, false);
                    else
                        bRet = false;
                    new_spre = spreMw;
                }
            }
            // If neither leg ran, the fixed 1900 value is returned.
            new_start_sync_time = new_spre;
            return bRet;
        }

        /// <summary>
        /// Agenda sync with Agenda tokens. A missing server token means the fixed 1900 start, while
        /// a missing client token limits the first upload to the last three months of local
        /// changes.
        /// </summary>
        private bool SyncAgendaeWithServer(SyncWay way, SyncSide side, string userId, bool updateTimeLast, bool progress)
        {
            // These metadata tables are left out of the deleted-record history exchange.
            List<string> exclude_tables = new List<string>() { "agenda_metadata", "agenda_metadata_cloud", "cloud_metadata_right_of_use" };
            bool bRet = true;
            DateTime dtStart = DateTime.Now;

            gettoni gett = FindSyncTokenNoAlert(SyncSide.SERVER, userId, SyncMLContract.TipoGettone.Agenda, progress);
            DateTime spreMw = (gett == null)
                ? new DateTime(1900, 1, 1, 0, 0, 0)
                : gett.time_rilascio;

            gettoni gets = FindSyncTokenNoAlert(SyncSide.CLIENT, userId, SyncMLContract.TipoGettone.Agenda, progress);
            DateTime spreLoc = (gets == null)
                ? DateTime.Now.AddMonths(-3)
                : gets.time_rilascio;

            if (way == SyncWay.ONE_WAY && side == SyncSide.CLIENT || way == SyncWay.TWO_WAY)
            {
                // Deleted-record history runs before the data; if it fails the data step is
                // skipped.
                bRet = SyncDelStoryTables(SyncSide.CLIENT, userId, exclude_tables, spreLoc);
                if (bRet)
                {
                    dtStart = DateTime.Now;
                    int status = SyncAgendaeData(SyncSide.CLIENT, userId, updateTimeLast, dtStart, spreLoc, spreMw);
                    if (status != 500)
                    {
                        // Only status 200 saves the token; 204 (nothing to exchange) leaves it
                        // unchanged and bRet stays true.
                        if (status == 200)
                        {
                            bRet = SaveSyncToken(SyncSide.CLIENT, userId, gets, SyncMLContract.TipoGettone.Agenda, dtStart, false);
                        }
                    }
                    else
                        bRet = false;
                }
            }

            if (way == SyncWay.ONE_WAY && side == SyncSide.SERVER || way == SyncWay.TWO_WAY)
            {
                errorLog.Debug("SyncAgendae utente: " + userId + " spre locale: " + spreLoc.ToString("yyyy-MM-dd HH:mm:ss"));
                // bRet is reassigned here, so in TWO_WAY the server leg runs whatever the client
                // leg returned, and its outcome alone decides the result.
                bRet = SyncDelStoryTables(SyncSide.SERVER, userId, exclude_tables, spreMw);
                if (bRet)
                {
                    errorLog.Debug("SyncDelStoryTables completata");
                    dtStart = DateTime.Now;
                    errorLog.Debug("SyncAgendaeData inizio: " + Environment.StackTrace);
                    int status = SyncAgendaeData(SyncSide.SERVER, userId, updateTimeLast, dtStart, spreMw, spreLoc);
                    errorLog.Debug("SyncAgendaeData fine");
                    if (status != 500)
                    {
                        if (status == 200)
                        {
                            errorLog.Debug("Salvataggio gettone agenda");
                            DebugLog.Debug("Nuovo gettone agenda: " + dtStart.ToString("yyyy-MM-dd HH:mm:ss"));
                            bRet = SaveSyncToken(SyncSide.SERVER, userId, gett, SyncMLContract.TipoGettone.Agenda, dtStart, false);
                            errorLog.Debug("Gettone agenda salvato");
                        }
                    }
                    else
                        bRet = false;
                }
                else
                {
                    errorLog.Debug("SyncDelStoryTables fallita");
                }
            }
            return bRet;
        }

        /// <summary>
        /// Performs one agenda exchange and maps the outcome to a status: 200 data applied or sent,
        /// 204 nothing to do, 500 local failure, or the service's own status passed through.
        /// </summary>
        private int SyncAgendaeData(SyncSide side, string userId, bool updateTimeLast, DateTime startSync, DateTime timeRilascio, DateTime oppositeTimeRilascio)
        {
            // Connection parameters go to the service as the string form of
            // BuildConnectionParameters.
            string connectionParameters = BuildConnectionParameters(true, "", "", "", 0).ToString();
            using (SyncEngine sync = new SyncEngine(ConnectionParams))
            {
                if (side == SyncSide.SERVER)
                {
                    SyncMLUserRequestGet request = new SyncMLUserRequestGet();
                    request.UserId = userId;
                    request.TimeRilascio = timeRilascio;
                    request.OppositeTimeRilascio = oppositeTimeRilascio;
                    request.JsonConnectionParameters = connectionParameters;
                    request.Header = _header;
                    // Server side: the request carries the local release time and the opposite
                    // one, and the answer is applied locally below.
                    SyncMLResponse response = ExecuteSyncCall(M.AGENDAE, C.GET, request, 60000);
                    if (response.Status == 200)
                    {
                        string json = CompressionExtensions.UncompressedString(response.Data);
                        JObject data = JObject.Parse(json);
                        List<agenda> appointments = new List<agenda>();
                        // A reply without an "agenda" key leaves the list empty and skips the
                        // deletion check.
                        if (data["agenda"] != null)
                            appointments = JsonConvert.DeserializeObject<List<agenda>>(data["agenda"]?.ToString());
                        if (appointments.Count > 0)
                        {
                            DebugLog.Debug("Agenda ricevuta alle " + startSync.ToString("yyyy-MM-dd HH:mm:ss") + ", verifica appuntamenti cancellati");
                            // Appointments the engine reports as deleted locally are dropped; only
                            // if something was removed is "agenda" replaced and the payload
                            // recompressed into response.Data, otherwise the original payload is
                            // applied.
                            if (sync.RemoveDeletedAppointmentsFromList(appointments))
                            {
                                DebugLog.Debug("Rimossi appuntamenti cancellati");
                                data.Remove("agenda");
                                data.Add("agenda", JsonConvert.SerializeObject(appointments));
                                response.Data = CompressionExtensions.CompressedBase64String(data.ToString());
                            }
                            // Logs the payload as received, before any removal.
                            DebugLog.Debug("Agenda dal server: " + json);
                        }
                        // Applies the payload locally, stamped with startSync; "ERROR" maps to
                        // 500, "NO_DATA" to 204, and anything else to 200.
                        string result = sync.AgendaeDo(SyncMethod.PUT, userId, startSync, oppositeTimeRilascio, response.Data, updateTimeLast);
                        if (result == "ERROR")
                            return 500;
                        if (result == "NO_DATA")
                            return 204;
                        return 200;
                    }
                    // A non-200 reply status is returned unchanged.
                    return response.Status;
                }
                if (side == SyncSide.CLIENT)
                {
                    // Client side: reads local changes since timeRilascio; an empty result returns
                    // 204 without calling the service.
                    string localData = sync.AgendaeDo(SyncMethod.GET, userId, timeRilascio, oppositeTimeRilascio, string.Empty, updateTimeLast);
                    if (string.IsNullOrEmpty(localData))
                    {
                        return 204;
                    }
                    string json = CompressionExtensions.UncompressedString(localData);
                    DebugLog.Debug("Agenda locale: " + json);
                    SyncMLUserRequestPut request = new SyncMLUserRequestPut();
                    request.UserId = userId;
                    request.Data = localData;
                    request.TimeStartSyncro = startSync;
                    request.UpdateTimeLast = updateTimeLast;
                    request.JsonConnectionParameters = connectionParameters;
                    request.Header = _header;
                    SyncMLResponse response = ExecuteSyncCall(M.AGENDAE, C.PUT, request, 60000);
                    // The service's status decides whether the caller saves the token.
                    return response.Status;
                }
            }
            // Reached only when side is neither SERVER nor CLIENT.
            return 500;
        }

        #region SEND PRESCRIPTIONS
        /// <summary>
        /// Same flow as SyncAgendae using Prescriptions tokens; only the exception message is
        /// logged before rethrowing.
        /// </summary>
        public bool SyncPrescriptions(string userIdEsa, bool fromCloud)
        {
            bool bRet = false;
            try
            {
                var userid = userIdEsa.esa2string();
                using (SyncEngine sync = new SyncEngine(ConnectionParams))
                {
                    _header.VerDTD = sync.GetSchemaVersion();
                }

                CreateCurrentUserFromId(userid);
                SyncSide reqSide = fromCloud ? SyncSide.SERVER : SyncSide.CLIENT;
                if (_user_info != null)
                {
                    bRet = SyncPrescriptionsInternal(SyncWay.ONE_WAY, reqSide, _user_info.IdMw.IdStr, true, false);
                }
            }
            catch (Exception exc)
            {
                errorLog.Error("SyncPrescriptions:" + exc.Message);
                throw exc;
            }
            return bRet;
        }

        /// <summary>
        /// Both release times are clamped to at most one month ago: a missing token, or one
        /// released three months ago, yields now minus one month, while one released a week ago is
        /// used as it stands.
        /// </summary>
        private bool SyncPrescriptionsInternal(SyncWay way, SyncSide side, string userId, bool updateTimeLast, bool progress)
        {
            bool bRet = true;
            DateTime dtStart = DateTime.Now;
            gettoni gett = FindSyncTokenNoAlert(SyncSide.SERVER, userId, SyncMLContract.TipoGettone.Prescriptions, progress);
            DateTime spreMw = (gett == null)
                ? DateTime.Now.AddMonths(-1)
                : gett.time_rilascio < DateTime.Now.AddMonths(-1)
                ? DateTime.Now.AddMonths(-1)
                : gett.time_rilascio;

            gettoni gets = FindSyncTokenNoAlert(SyncSide.CLIENT, userId, SyncMLContract.TipoGettone.Prescriptions, progress);
            DateTime spreLoc = (gets == null)
                ? DateTime.Now.AddMonths(-1)
                : gets.time_rilascio < DateTime.Now.AddMonths(-1)
                ? DateTime.Now.AddMonths(-1)
                : gets.time_rilascio;

            // Unlike the agenda, there is no deletion step and the client leg saves its token on
            // any non-500 status.
            if (way == SyncWay.ONE_WAY && side == SyncSide.CLIENT || way == SyncWay.TWO_WAY)
            {
                dtStart = DateTime.Now;
                int status = SyncPrescriptions2(SyncSide.CLIENT, userId, updateTimeLast, dtStart, spreLoc, spreMw);
                if (status != 500)
                {
                    bRet = SaveSyncToken(SyncSide.CLIENT, userId, gets, SyncMLContract.TipoGettone.Prescriptions, dtStart, false);
                }
                else
                    bRet = false;
            }

            // The server leg saves the token only on 200; on 204 bRet keeps the value from the
            // client leg or its initial true.
            if (way == SyncWay.ONE_WAY && side == SyncSide.SERVER || way == SyncWay.TWO_WAY)
            {
                dtStart = DateTime.Now;
                int status = SyncPrescriptions2(SyncSide.SERVER, userId, updateTimeLast, dtStart, spreMw, spreLoc);
                if (status != 500)
                {
                    if (status == 200)
                    {
                        bRet = SaveSyncToken(SyncSide.SERVER, userId, gett, SyncMLContract.TipoGettone.Prescriptions, dtStart, false);
                    }
                }
                else
                    bRet = false;
            }
            return bRet;
        }
        #endregion
    }
}
