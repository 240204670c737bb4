/*
 * Runs one synchronization pass between a local database and a cloud service for each user of type
 * TipoUtente.Titolare. run picks the first reachable database host from a JSON file, then for each
 * user checks that sync and cloud are enabled and that credentials are present, and builds a Sync
 * worker, which may be rebuilt with a JWT. Guest users have their patients uploaded and deleted.
 * Other users, under a user-level lock, get user data downloaded, patients uploaded, patients
 * downloaded (skipped on H12 workstations) and user data uploaded. Patients that fail are queued
 * in sync_queue per direction, and any flagged error can trigger an e-mail carrying the log file.
 */
using Beans;
using MilleBridge;
using MilleBridge.DBModel;
using MilleBridge.QueueAdapter;
using Elvetia.SqlFilter.Criterion;
using System.Data.Common;
using Newtonsoft.Json;
using System.Net;
using SyncClient;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Utility;
using log4net;
using System;
using DAO.Millewin;
using System.Diagnostics;
using Eu.Teltaza.MilleCommons.Beans;
using MilleBridge.Adapter.Interface;
using MilleBridge.Adapter;
using SyncMLLibCommon;
using System.Net.NetworkInformation;
using Beans.Commons;
using DAO;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using static DAO_BASE.MailManager;

namespace NewSync
{
    /// <summary>
    /// dbLocal is assigned inside run before the per-user loop, and every helper that opens a DAO
    /// or storage reads it, so the helpers only work after run has chosen a host.
    /// </summary>
    internal class NewSync
    {
        private ILog log;
        // PATH FILE DI LOG
        private string logFilePath = string.Empty;
        /// <summary>
        /// Path of the first FileAppender or RollingFileAppender found in the constructor; stays
        /// empty when no such appender is configured. sendNotifyErrorMail derives its .txt and .zip
        /// names from it.
        /// </summary>
        private string fileName = string.Empty;
        /// <summary>
        /// First entry of NewSync_dbConnParams.json whose HostName answers
        /// GenericUtils._ping_front_end.
        /// </summary>
        DBConnectionParams dbLocal;
        /// <summary>
        /// Set once per run; when true, users without a sending token are still synced and the
        /// cloud-to-client patient step is skipped.
        /// </summary>
        private bool _isPostazioneH12;

        public NewSync()
        {
            System.Console.WriteLine("Sincronizzazione in corso, si prega di attendere...");

            // log4net must be configured from LogCfg/syncnewlog4net.xml before GetLogger, so the
            // logger uses the appenders defined there.
            this.logFilePath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogCfg"), "syncnewlog4net.xml");
            log4net.Config.XmlConfigurator.Configure(new System.IO.FileInfo(logFilePath));
            this.log = log4net.LogManager.GetLogger(typeof(NewSync));

            foreach (log4net.Appender.IAppender ap in ((log4net.Core.ILoggerWrapper)this.log).Logger.Repository.GetAppenders())
            {
                Type t = ap.GetType();
                // Exact type comparison, so only these two appender classes match; the loop stops
                // at the first one.
                if (t.Equals(typeof(log4net.Appender.FileAppender)) || t.Equals(typeof(log4net.Appender.RollingFileAppender)))
                {
                    this.fileName = ((log4net.Appender.FileAppender)ap).File;
                    break;
                }
            }
        }

        /// <summary>
        /// Performs the whole pass synchronously; errors are logged per user and the loop moves on,
        /// with a single error mail at the end.
        /// </summary>
        public void run()
        {
            Process[] pname = Process.GetProcessesByName("NewSync");
            // The returned array includes the current process, so a length above 1 means another
            // instance is running and this one exits without syncing.
            if (pname.Length > 1)
            {
                log.Error(" Più processi avviati. N° avviati " + pname.Length.ToString());
                return;
            }

            bool anyError = false;
            // Read before the try so the finally block can use it; a missing or empty value
            // disables the error mail.
            string emailBackup = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "Sync_BackUp_EMail");
            bool existBackupMail = !string.IsNullOrEmpty(emailBackup);

            this.log.Debug("Inizio Sincronizzazione");
            try
            {
                var cloudServiceName = string.Empty;
                var cloudAppGuid = string.Empty;
                var cloudPwd = true;
                CloudUtility.ReadCloudProperties(out cloudServiceName, out cloudAppGuid, out cloudPwd);
                string fileConnParams = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NewSync_dbConnParams.json");
                if (File.Exists(fileConnParams))
                {
                    try
                    {
                        String connParamsJson = File.ReadAllText(fileConnParams).Trim();
                        // Wraps a single object in brackets so the text always deserializes as a
                        // list, e.g. "{...}" becomes "[{...}]".
                        if (!connParamsJson.StartsWith("[")) connParamsJson = "[" + connParamsJson;
                        if (!connParamsJson.EndsWith("]")) connParamsJson = connParamsJson + "]";

                        List<DBConnectionParams> connList = JsonConvert.DeserializeObject<List<DBConnectionParams>>(connParamsJson);
                        // File order is priority order: the first host that answers the ping wins
                        // and the rest are not tried.
                        foreach (DBConnectionParams connParams1 in connList)
                        {
                            if (GenericUtils._ping_front_end(connParams1.HostName))
                            {
                                dbLocal = connParams1;
                                break;
                            }
                        }
                    }
                    catch (Exception eps)
                    {
                        log.Error(eps.Message, eps);
                        anyError = true;
                        // Returning from inside the try still runs the finally, so the error mail
                        // is sent when a backup address exists.
                        return;
                    }
                }
                else
                {
                    log.Error("File per cofigurazione ODBC non trovato: 'NewSync_dbConnParams.json'");
                    anyError = true;
                    // Same path as above: the flag set here reaches the finally block and the
                    // mail.
                    return;
                }

                log.Debug("Server Connection " + dbLocal.HostName);

                _isPostazioneH12 = GenericUtils.IsPostazioneH12();
                if (_isPostazioneH12)
                {
                    log.Debug("POSTAZIONE H12");
                }

                // Only users of type Titolare are loaded; every later step works on this list.
                var userList = new UserAdapter(dbLocal).GetList(TipoUtente.Titolare);

                log.Debug("Utenti titolari trovati " + userList.Count.ToString());

                //Una sola data di verifica per tutti gli utenti
                var currentTime = DateTime.Now;

                foreach (IUser user in userList)
                {
                    string token_jwt = string.Empty;
                    // Proxy is read from the database for each user; null when no connection was
                    // chosen.
                    WebProxy proxy = GetProxy();

                    // A user with this id is skipped before any credential check.
                    if (user.IdMw.IdStr.Equals("DEMO_3Q"))
                    {
                        log.Debug("Utente DEMO_3Q saltato");
                        continue;
                    }

                    Sync _syncWorker = null;
                    // All four conditions must hold; otherwise the user is skipped with a warning
                    // and anyError stays unchanged.
                    if (IsSyncEnabled(user.IdMw) && IsCloudEnabled(user.IdMw) && !string.IsNullOrEmpty(user.RrsnetUsername) && !string.IsNullOrEmpty(user.RrsnetPassword))
                    {
                        // The stored password is encrypted and is passed through
                        // Deda32W0.rrs_pwd_decrypt each time it is needed.
                        _syncWorker = new Sync(dbLocal, user.RrsnetUsername, Deda32W0.rrs_pwd_decrypt(user.RrsnetPassword));
                        _syncWorker.webproxy = proxy;

                        int ecode = 0;
                        var connected = false;

                        try
                        {
                            connected = _syncWorker.VerificaCredenziali(user.RrsnetUsername, Deda32W0.rrs_pwd_decrypt(user.RrsnetPassword), user.RrsnetUsername, out ecode, null);
                        }
                        catch (Exception e)
                        {
                            log.Error("Autenticazione fallita", e);
                            connected = false;

                        }
                        // A failed check or an exception both skip the user without setting
                        // anyError, so authentication failures alone send no mail.
                        if (!connected)
                        {
                            log.Warn("Autenticazione fallita per il Dottore " + user.Cognome + " " + user.Nome);
                            continue;
                        }

                        log.Debug("Inizio sincronizzazione per utente " + user.Cognome + " " + user.Nome + " userid: " + user.IdMw.IdStr);
                    }
                    else
                    {
                        log.Warn("Credenziali rrsnet incomplete il Dottore " + user.Cognome + " " + user.Nome);
                        continue;
                    }


                    try
                    {
                        string valore = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "Sync_Auth_By_Token");
                        // A missing or empty Sync_Auth_By_Token is treated as "no". When enabled
                        // and a token comes back, the worker is replaced by a token-based one
                        // carrying the same proxy; an empty token keeps the credential-based
                        // worker.
                        if (GenericUtils.string2logic(string.IsNullOrEmpty(valore) ? "no" : valore))
                        {
                            token_jwt = _syncWorker.GetTokenJWT(user.RrsnetUsername, user.RrsnetUsername, Deda32W0.rrs_pwd_decrypt(user.RrsnetPassword));

                            if (!string.IsNullOrEmpty(token_jwt))
                            {
                                _syncWorker = new Sync(dbLocal, token_jwt, user.RrsnetUsername, Deda32W0.rrs_pwd_decrypt(user.RrsnetPassword), user.RrsnetUsername, proxy);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Token errors are only logged; the user continues with the worker built
                        // above.
                        log.Error(e);
                    }

                    var localDb = new MilleDbStorage(dbLocal);
                    // Guest users never reach the normal sync path below: both branches end with
                    // continue.
                    if (user.SonoOspite)
                    {
                        try
                        {
                            log.Debug("Utente " + user.Cognome + " " + user.Nome + " e' di tipo ospite");

                            PazienteAdapter adapter = new PazienteAdapter(dbLocal);

                            ICriterion FilterByReferenceCritecia = Elvetia.SqlFilter.Criterion.Restrictions.Eq("pa_medi", System.Data.DbType.String, user.IdMw.IdStr);
                            // Patients whose pa_medi equals the guest user's id are the candidates
                            // for upload and deletion.
                            var pazientiListToDelete = localDb.SearchPatient(FilterByReferenceCritecia, -1);
                            var cont = 0;
                            
                            log.Debug("Pazienti dell'utente ospite da controllare: " + pazientiListToDelete.Count);

                            foreach (pazienti_nos02 item in pazientiListToDelete)
                            {
                                var timeRilascio = localDb.GetMaxTimeRilascioGettone(user.IdMw.IdStr, item.codice);

                                // A patient qualifies when its latest token release is at least 24
                                // hours before currentTime, e.g. released at 09:00 the previous
                                // day and checked at 10:00 gives 25 hours. A null release time
                                // keeps the patient.
                                if (timeRilascio != null && (currentTime - timeRilascio.Value).TotalHours >= 24)
                                {
                                    //sync the patient
                                    localDb.SyncMLInProgressSet(SyncLockType.Patient, item.codice, 1);
                                    // A patient lock is set before the upload (fromServer false),
                                    // and the patient is deleted only if the upload succeeded.
                                    if (_syncWorker.SyncPatient(item.codice.StringToHex(), false, false))
                                    {
                                        //se il sync è andato a buon fine
                                        //cancella il gettone ed il paziente
                                        if (localDb.DeletePatient(item.codice, item.cod_fam, null))
                                        {
                                            cont++;
                                            log.Debug("Eliminato Paziente: " + item.codice);
                                        }
                                        else
                                        {
                                            log.Error("Si è verificato un errore durante l'eliminazione del paziente: " + item.codice);
                                        }
                                    }
                                    else
                                    {
                                        log.Debug("Impossibile sincronizzare con il cloud il paziente: " + item.codice);
                                    }
                                    // Releases the patient lock whether the upload succeeded or
                                    // failed.
                                    localDb.SyncMLInProgressReset(SyncLockType.Patient, item.codice);
                                }
                                else
                                {
                                    log.Debug("Paziente " + item.codice + " non da cancellare. Aggiornato da meno di 24 ore");
                                }

                            }

                            // Queried again after the deletions, so the second figure in the log
                            // below is the number of patients still left, not the number checked.
                            pazientiListToDelete = localDb.SearchPatient(FilterByReferenceCritecia, -1);

                            if (pazientiListToDelete.Count == 0)
                            {
                                // The guest user is removed only once no patient refers to them.
                                if (localDb.DeleteUser(user.IdMw.IdStr))
                                {
                                    log.Debug("Eliminato utente ospite: " + user.Cognome + " " + user.Nome);
                                }
                                else
                                {
                                    log.Error("Si è verificato un errore durante l'eliminazione dell'utente: " + user.Cognome + " " + user.Nome);
                                }
                            }

                            log.Debug(cont + " pazienti di " + pazientiListToDelete.Count + " eliminati per l'utente ospite");
                            continue;
                        }
                        catch (Exception ex)
                        {
                            // Any exception in the guest branch resets the user lock, flags the
                            // error and moves on to the next user.
                            localDb.SyncMLInProgressReset(SyncLockType.User_From_Server, user.IdMw.IdStr);
                            log.Error(ex);
                            anyError = true;
                            continue;
                        }
                    }


                    try
                    {
                        // Another run holding the user lock makes this user be skipped without an
                        // error.
                        if (localDb.SyncMLInProgressCheck(SyncLockType.User_From_Server, user.IdMw.IdStr))
                        {
                            log.Debug("NewSync: batch non eseguito per il medico " + user.IdMw.IdStr + "  : utente lockato");
                            continue;
                        }
                        log.Debug("NewSync: Inserisco lock per il medico " + user.IdMw.IdStr);
                        // Sets the user lock. The normal path releases it after the final upload,
                        // and the catch releases it on any exception.
                        localDb.SyncMLInProgressSet(SyncLockType.User_From_Server, user.IdMw.IdStr, 60);

                        log.Debug("Invio dati medico dal server al client. ");

                        // Order per user: user data from the server (true), patients from the
                        // client, patients from the cloud, then user data to the server (false).
                        _syncWorker.SyncUser(user.IdMw.IdEsa, true);

                        gettoni tokenPatientSending = _syncWorker.FindLastPatientSendingToken(user.IdMw.IdStr);
                        // A null sending token means the first upload has not happened; non-H12
                        // users stop here, while H12 users go on with a null token.
                        if (tokenPatientSending == null && !_isPostazioneH12)
                        {
                            log.Warn("Allineamento pazienti non effettuato perchè il medico non ha ancora effettuato il primo invio.");
                            continue;
                        }

                        SyncPatientFromClient(user, _syncWorker, tokenPatientSending);
                        if (!_isPostazioneH12)
                        {
                            // Only reached when tokenPatientSending is not null, which
                            // SyncPatientFromCloud needs when there is no discharge token.
                            SyncPatientFromCloud(user, _syncWorker, tokenPatientSending);
                        }


                        log.Debug("Invio dati medico dal client al server ");
                        _syncWorker.SyncUser(user.IdMw.IdEsa, false);

                        localDb.SyncMLInProgressReset(SyncLockType.User_From_Server, user.IdMw.IdStr);
                        log.Debug("NewSync: Rimuovo lock per il medico " + user.IdMw.IdStr);

                        // Runs after the lock is released and records the sync time for this user.
                        localDb.updateIdSincroToNow(user.IdMw);
                    }
                    catch (Exception ex)
                    {
                        localDb.SyncMLInProgressReset(SyncLockType.User_From_Server, user.IdMw.IdStr);
                        this.log.Error(ex);
                        anyError = true;
                    }
                }

                log.Debug("Fine sincronizzazione");
            }
            catch (Exception ex)
            {
                this.log.Error(ex);
                anyError = true;
            }
            finally
            {
                // The mail is sent only when a backup address is configured and at least one error
                // was flagged.
                if (existBackupMail && anyError)
                    this.sendNotifyErrorMail(emailBackup, this.fileName, "Sincronizzazione Paziente/Utente");
            }
        }

        /// <summary>
        /// currentTime is captured before the patient list is read and stored in the sending token
        /// after all patients are processed. Failed patients count too, since ManageSyncPatients
        /// queues them in sync_queue.
        /// </summary>
        private void SyncPatientFromClient(IUser user, Sync _syncWorker, gettoni tokenPatientSending)
        {
            var currentTime = DateTime.Now;
            Stopwatch st = new Stopwatch();
            st.Start();
            // Timed with a Stopwatch and logged at Info level.
            var patientsIdToSync = _syncWorker.GetPatientsToSyncByOwnLocalToken(user.IdMw.IdStr, true);
            st.Stop();
            log.Info("GetPatientsToSyncByOwnToken in millisecondi: " + st.ElapsedMilliseconds);

            log.Debug("Pazienti da sincronizzare verso il cloud: " + patientsIdToSync.Count);
            ManageSyncPatients(user, _syncWorker, patientsIdToSync, false);

            _syncWorker.UpdatePatientSendingToken(user.IdMw.IdStr, tokenPatientSending, currentTime);
        }

        /// <summary>
        /// Syncs each id in turn. A success deletes the matching sync_queue row for this direction,
        /// and a failure inserts one, so each failed patient stays queued until a later success.
        /// </summary>
        private void ManageSyncPatients(IUser user, Sync _syncWorker, List<string> patientsIdToSync, bool fromServer)
        {
            log.Debug("Inzio sincronizzazione dal " + (fromServer ? "cloud verso il client" : "client verso il cloud"));
            // "S" marks cloud-to-client and "C" client-to-cloud; _process_patient reads the same
            // codes, treating "S" as a download.
            var direction = fromServer ? "S" : "C";
            int valid = 0;

            foreach (var patientId in patientsIdToSync)
            {
                if (_syncWorker.SyncPatient(patientId.StringToHex(), fromServer, true))
                {
                    valid++;
                    log.Debug("n° " + valid + "  - paziente: " + patientId + " - sincronizzato correttamente");

                    //Verifico se il paziente appartiene alla sync_queue e la rimuovo se è presente
                    using (SyncQueueDao syncDao = new SyncQueueDao(dbLocal))
                    {
                        var queueList = syncDao.GetList(patientId.StringToHex()).Where(x => x.Direction == direction).ToList();
                        // A row is deleted only when exactly one matches;
                        // InsertPatientsToSyncQueue keeps at most one row per patient and
                        // direction.
                        if (queueList.Count == 1)
                        {
                            log.Debug("Il paziente " + patientId + " era presente nel sync_queue con direction " + direction + ", elimino la riga");

                            if (!syncDao.Delete(queueList[0].Id))
                            {
                                log.Debug("+++ " + patientId + " - la riga nella sync_queue NON è stata cancellata - id: " + queueList[0].Id + " +++");
                            }
                            else
                            {
                                log.Debug("+++ " + patientId + " - la riga nella sync_queue è stata cancellata correttamente - id: " + queueList[0].Id + " +++");
                            }
                        }
                    }
                }
                else
                {
                    log.Error("Sincronizzazione dal " + (fromServer ? "cloud al client" : "client al cloud") + " fallita per paziente: " + patientId);
                    log.Error("Inserisco il paziente " + patientId + " nella tabella sync_queue");

                    //inserisco il paziente nella tabella di sincro
                    InsertPatientsToSyncQueue(new List<string> { patientId }, user.IdMw, direction);
                }

                // Fixed one-second pause after every patient, whatever the result, so 100 patients
                // take at least 100 seconds.
                Thread.Sleep(1000);
            }

            log.Debug(valid + " di " + patientsIdToSync.Count + " Pazienti sincronizzati dal " + (fromServer ? "cloud" : "client"));
            log.Debug("Fine sincronizzazione dal " + (fromServer ? "cloud al client" : "client al cloud"));
        }
        /// <summary>
        /// The lower time bound is the last discharge token's release time, or the sending token's
        /// time when no discharge token exists yet.
        /// </summary>
        private void SyncPatientFromCloud(IUser user, Sync _syncWorker, gettoni tokenPatientSending)
        {
            log.Debug("NewSync: Inizio SyncPatientFromCloud");

            var currentTime = DateTime.Now;

            gettoni tokenPatientDischarge = _syncWorker.FindLastPatientDischargeToken(user.IdMw.IdStr);

            var lastTimeSync = tokenPatientDischarge == null ? tokenPatientSending.time_rilascio : tokenPatientDischarge.time_rilascio;

            try
            {
                var patientsIdToSync = _syncWorker.GetPatientsToSync(SyncSide.SERVER, user.IdMw.IdStr, lastTimeSync);

                log.Debug("Pazienti da sincronizzare recuperati dal cloud: " + patientsIdToSync.Count);

                // The discharge token is advanced only when the cloud returned at least one
                // patient, and it is stamped with the time taken before the query.
                if (patientsIdToSync.Count > 0)
                {
                    ManageSyncPatients(user, _syncWorker, patientsIdToSync, true);

                    _syncWorker.UpdatePatientDischargeToken(user.IdMw.IdStr, tokenPatientDischarge, currentTime);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // Rethrown so that run's catch releases the user lock and sets anyError.
                throw ex;
            }

            log.Debug("NewSync: Fine SyncPatientFromCloud");
        }

        /// <summary>
        /// SYNC_Enabled is parsed with Boolean.TryParse: "true" in any case gives true, and a
        /// missing or other value gives false. The result is passed as the default to the per-user
        /// check in storage.
        /// </summary>
        private bool IsSyncEnabled(IdMwUser IdMw)
        {
            using (MilleDbStorage milleDbStorage = new MilleDbStorage(dbLocal))
            {
                var syncEnabled = false;
                if (!Boolean.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "SYNC_Enabled"), out syncEnabled))
                {
                    syncEnabled = false;
                }
                return milleDbStorage.IsSyncEnabled(IdMw.IdStr, syncEnabled);
            }
        }

        /// <summary>
        /// Same pattern as IsSyncEnabled, with the global default coming from
        /// CloudUtility.ReadCloudEnabled.
        /// </summary>
        private bool IsCloudEnabled(IdMwUser IdMw)
        {
            using (MilleDbStorage milleConn = new MilleDbStorage(dbLocal))
            {
                var cloudEnabled = CloudUtility.ReadCloudEnabled();
                return milleConn.IsCloudEnabled(IdMw.IdStr, cloudEnabled);
            }
        }

        /// <summary>
        /// Handles one sync_queue row: "S" downloads the patient, any other direction uploads it.
        /// Rows for patients of another owner, or for locked patients, are set back to "N" without
        /// syncing. A success deletes the row, while a failure or exception sets it back to "N".
        /// The finally releases the patient lock on every exit from the try, early returns
        /// included.
        /// </summary>
        private void _process_patient(Sync syncWorkerForProcessPatients, SyncQueue queue_element, DateTime lastDatePatientDischarge, IUser user)
        {
            IdMwPatient patientId = new IdMwPatient(queue_element.PatientId);
            try
            {
                bool forward = queue_element.Direction == "S";
                log.Debug("Newsync " + patientId.IdStr + " - Inizio " + (forward ? "scarico dal cloud" : "invio al cloud"));
                //nel caso di scarico dal server, il NewSync è di competenza del medico e non di un operatore.
                bool patientBelongsToUser = ((IPatientAdapter<IPaziente>)new PazienteAdapter(dbLocal)).GetPatientFromId(queue_element.PatientId.esa2string()).IDTitolare.IdStr.Equals(user.IdMw.IdStr);

                // The patient's IDTitolare must equal the user's id; otherwise the row is left to
                // another processor.
                if (!patientBelongsToUser)
                {
                    log.Debug("Il paziente non appartiene al medico " + user.IdMw.IdStr + " sarà elaborato dal plugin.");
                    ResetElementStatus(queue_element, "N");
                    return;
                }

                using (var milleConn = new MilleDbStorage(dbLocal))
                {
                    if (milleConn.SyncMLInProgressCheck(SyncLockType.Patient, patientId.IdStr))
                    {
                        ResetElementStatus(queue_element, "N");
                        return;
                    }
                    // A patient lock is set before syncing so concurrent workers see it through
                    // SyncMLInProgressCheck.
                    milleConn.SyncMLInProgressSet(SyncLockType.Patient, patientId.IdStr, 5);
                }

                syncWorkerForProcessPatients.User_Info = user;

                // Uploads pass the discharge date one second earlier, e.g. 12:00:00 becomes
                // 11:59:59.
                bool updated = forward ?
                    syncWorkerForProcessPatients.SyncPatient(patientId.IdEsa, forward, syncDelStory: true) :
                    syncWorkerForProcessPatients.SyncPatientFromClient(patientId.IdEsa, true, lastDatePatientDischarge.AddSeconds(-1));

                if (updated)
                {
                    using (var dao = new SyncQueueDao(dbLocal))
                    {
                        dao.Delete(queue_element.Id);
                    }
                }
                else
                {
                    //se non è stato possibile sincronizzarlo reimposto lo stato
                    ResetElementStatus(queue_element, "N");
                }

                log.Debug("Newsync " + patientId.IdStr + " - Fine " + (forward ? "scarico dal cloud" : "invio al cloud"));
            }
            catch (Exception ex)
            {
                //altrimenti imposto lo stato a N in modo da tentare nuovamente l'invio in seguito.
                ResetElementStatus(queue_element, "N");
                log.Error("Newsync - Error -  Sync Patient Cloud: " + patientId.IdStr + " ." + ex.Message);
            }
            finally
            {
                using (var milleConn = new MilleDbStorage(dbLocal))
                {
                    milleConn.SyncMLInProgressReset(SyncLockType.Patient, patientId.IdStr);
                }
            }
        }

        /// <summary>
        /// Changes the passed object's Status and writes the whole row back through
        /// SyncQueueDao.Update; "N" is also the status new rows get.
        /// </summary>
        private void ResetElementStatus(SyncQueue queue_element, string status)
        {
            //se non è stato possibile sincronizzarlo reimposto lo stato
            queue_element.Status = status;
            using (var dao = new SyncQueueDao(dbLocal))
            {
                dao.Update(queue_element);
            }
        }

        /// <summary>
        /// Inserts a row of Type "P" with status "N" for each patient that has no row in this
        /// direction yet. A duplicate-key error whose message names sync_queue_patientid_direction
        /// is ignored. Other errors are logged and rethrown, which stops the remaining patients.
        /// </summary>
        private void InsertPatientsToSyncQueue(List<string> server_patients, IdMwUser userid, string direction)
        {
            using (var dao = new SyncQueueDao(dbLocal))
            {
                foreach (string patient in server_patients)
                {
                    IdMwPatient patient_id = new IdMwPatient(patient);

                    //una sola riga per paziente e direzione
                    var lstQueue = dao.GetList(patient_id.IdEsa).Where(x => x.Direction.Equals(direction)).ToList();

                    if (lstQueue.Count == 0)
                    {
                        //se non c'è la inserisco con flag N (non elaborato)
                        DateTime curr_datetime = DateTime.Now;

                        SyncQueue queue_obj = new SyncQueue
                        {
                            Id = Guid.NewGuid().ToString(),
                            Status = "N",
                            Direction = direction,
                            Type = "P",
                            SubType = string.Empty,
                            PatientId = patient_id.IdEsa,
                            UserId = userid.IdEsa,
                            TimeLast = curr_datetime,
                            DateUpd = curr_datetime
                        };

                        try
                        {
                            queue_obj = dao.Put(queue_obj);
                        }
                        catch (Exception ex)
                        {
                            if (!ex.Message.ToLower().Contains("sync_queue_patientid_direction"))
                            {
                                log.Error("Errore nell'inserimento del paziente (" + patient_id.IdStr + "): " + ex);
                                throw ex;
                            }
                        }
                    }
                }
            }

            return;
        }

        /// <summary>
        /// Sends the log as an attachment. The log path minus its last four characters plus ".txt"
        /// gets a copy, which is zipped, and the zip named after the part of the path before the
        /// first '-' is attached. E.g. "logs\newsync-a.log" gives "logs\newsync-a.txt" and
        /// "logs\newsync.zip". Failures are only logged, and the finally removes both files.
        /// </summary>
        private void sendNotifyErrorMail(String eMail, String fileName, String message)
        {
            string COUNTRY = string.Empty;
            try
            {
                // Any error reading the region is ignored and the country stays empty.
                COUNTRY = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("OPZIONI", "regione");
            }
            catch (Exception)
            {
            }

            try
            {
                // File.Copy without overwrite throws when the .txt already exists; the catch then
                // logs it and no mail is sent.
                File.Copy(fileName, fileName.Substring(0, fileName.Length - 4) + ".txt");

                string email_text = "Attenzione: si sono verificati errori durante la sincronizzazione di Millewin:" + Environment.NewLine;
                email_text += message + Environment.NewLine;
                email_text += "Consultare il file di log allegato per ulteriori dettagli." + Environment.NewLine + Environment.NewLine;
                email_text += "La invitiamo a non rispondere a questo messaggio: la casella di posta elettronica non è abilitata alla ricezione.";

                Zip.ZipFile(fileName.Substring(0, fileName.Length - 4) + ".txt");

                Utility.SMTPEmail.MailProperties mp = new Utility.SMTPEmail.MailProperties();
                mp.Practitioner = "ADMIN";
                mp.Country = COUNTRY;
                mp.KeyValues = new Dictionary<string, string>();
                mp.KeyValues.Add("mail_type", "newsync_error");
                // Proxy server, user and password for the mail come from three separate
                // properties.
                string serverWebProxy = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(String.Empty, "Sync_BackUp_EMail_proxySrv");
                string usrWebProxy = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(String.Empty, "Sync_BackUp_EMail_proxyUsr");
                string pwdWebProxy = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(String.Empty, "Sync_BackUp_EMail_proxyPwd");

                // The log path must contain '-': otherwise Substring gets a negative length,
                // throws, and the catch logs it instead of sending.
                SendEmailSSL(string.Empty, eMail, "Segnalazione errore Sincronizzazione Pazienti", fileName.Substring(0, fileName.IndexOf('-')) + ".zip", email_text, String.Empty, mp, serverWebProxy, usrWebProxy, pwdWebProxy);
            }
            catch (Exception ex)
            {
                this.log.Error("Errore invio messaggio. " + ex.Message);
            }
            finally
            {
                // The guards skip the deletions when the path has no '-' or is shorter than four
                // characters.
                if (fileName.IndexOf('-') >= 0 && File.Exists(fileName.Substring(0, fileName.IndexOf('-')) + ".zip"))
                    File.Delete(fileName.Substring(0, fileName.IndexOf('-')) + ".zip");

                if (fileName.Length >= 4 && File.Exists(fileName.Substring(0, fileName.Length - 4) + ".txt"))
                    File.Delete(fileName.Substring(0, fileName.Length - 4) + ".txt");
            }
        }

        /// <summary>
        /// Returns null when run has not chosen a connection; otherwise the proxy comes from
        /// DAO.MillepatPorting.GetProxy for that connection.
        /// </summary>
        private WebProxy GetProxy()
        {
            WebProxy proxy = null;
            if (dbLocal == null) { log.Error("Impossibile trovare la connessione al DB "); return null; }
            proxy = DAO.MillepatPorting.GetProxy(dbLocal);
            return proxy;
        }
    }
}
