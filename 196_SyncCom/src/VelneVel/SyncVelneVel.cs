/*
 * Drives two patient transfers from one search dialog: downloading chosen patients from the remote
 * service into the local PostgreSQL store, and resending locally held patients before removing
 * them. FindPatient is the entry point. It checks the user's role and shows the dialog, then
 * either syncs one patient to visit at once and queues the rest for a BackgroundWorker, or starts
 * a resend worker after a confirmation. Each run first claims a shared RRS sync status in the
 * database through SyncOnServerInCorso, which writes 3, and the finishing steps write -1. Download
 * queue and failures live in a SharedScarico, resend errors in a SharedRinvio, and both are read
 * back by the completion handlers.
 */
using MilleBridge.Adapter;
using MilleBridge.Adapter.Interface;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace SyncCom.VelneVel
{
    /// <summary>
    /// One shared instance per process, reached through GetInstance. The download and resend states
    /// it holds are therefore common to every caller.
    /// </summary>
    public class SyncVelneVel
    {
        /// <summary>
        /// Instance logger named "SyncComLogger", used mostly for errors and warnings. The static
        /// logger below carries the info and debug trace.
        /// </summary>
        private log4net.ILog _oLog;
        private static log4net.ILog logger = log4net.LogManager.GetLogger("SyncCom.VelneVel");
        private SyncClient.Sync _motoreSincronizzazione;
        private NetSearch _ricerca;
        /// <summary>
        /// Holds the download queue, the failed-patient list and the running flag, shared between
        /// the UI thread and the download worker.
        /// </summary>
        private SharedScarico _statoScarico;
        /// <summary>
        /// Holds the resend running flag and the resend error text. AvviaRinvioPazienti checks it
        /// to refuse a second concurrent resend.
        /// </summary>
        private SharedRinvio _statoRinvio;
        private static SyncVelneVel _instance = null;
        /// <summary>
        /// Static, but assigned in the constructor, so it is only valid once the first instance
        /// exists. It chooses which users are resent and is passed to SyncUserOspiteByCF.
        /// </summary>
        private static bool _isPostazioneH12 = false;

        /// <summary>
        /// The search helper and every MilleDbStorage opened later use the sync engine's
        /// DBCP_POSTGRESQL connection.
        /// </summary>
        private SyncVelneVel(SyncClient.Sync motoreSincronizzazione)
        {
            _oLog = log4net.LogManager.GetLogger("SyncComLogger");
            _statoScarico = new SharedScarico();
            _statoRinvio = new SharedRinvio();
            _motoreSincronizzazione = motoreSincronizzazione;
            _ricerca = new NetSearch(_motoreSincronizzazione.DBCP_POSTGRESQL);
            _isPostazioneH12 = Utility.GenericUtils.IsPostazioneH12();

        }

        /// <summary>
        /// Only the first call's argument is used. Later calls return the same instance and ignore
        /// the engine they pass.
        /// </summary>
        public static SyncVelneVel GetInstance(SyncClient.Sync motoreSincronizzazione)
        {
            if (_instance == null)
            {
                _instance = new SyncVelneVel(motoreSincronizzazione);
            }
            return _instance;
        }

        /// <summary>
        /// Returns the hex-encoded code of the patient to visit, but only when that patient synced.
        /// Every other outcome, including a refused user, a cancelled dialog, a resend or a failed
        /// sync, returns an empty string.
        /// </summary>
        public string FindPatient(string userId)
        {
            string hexCodPaziente = string.Empty;

            // Titolari always pass. Collaboratori and Medici pass only when linked to at least one
            // titolare (see IsUserAbilitatoScarico).
            if (!IsUserAbilitatoScarico(userId))
            {
                Elvetia.Security.TopMostMessageBox.Show(
                        "Lo scarico é consentito soltanto ai Titolari di MilleNet e denominati in MilleAnagrafe quali Responsabili della struttura, nonché ai Collaboratori dei suddetti Titolari.",
                        "Scarico di TuNet", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return hexCodPaziente;
            }

            using (frmNetPatientSearch frmNetPatientSearch = new frmNetPatientSearch(userId, _ricerca, _motoreSincronizzazione))
            {
                // The dialog polls RunningCallback to learn whether a download is already under
                // way, locally or on the server.
                frmNetPatientSearch.RunningEvent += new frmNetPatientSearch.RunningScaricoEventHandler(RunningCallback);
                DialogResult esito = frmNetPatientSearch.ShowDialog();

                // OK means a download was chosen. Yes, handled below, means a resend of local
                // patients.
                if (esito == DialogResult.OK)
                {
                    // The running flag is raised before any sync, so RunningCallback reports busy
                    // during the synchronous visit below.
                    _statoScarico.IniziaScaricamento();
                    List<Beans.PazienteNet> pazienti = frmNetPatientSearch.pazientiDaSincronizzare;
                    Beans.PazienteNet pazienteDaVisitare = frmNetPatientSearch.PazienteDaVisitare;
                    if (pazienteDaVisitare != null)
                    {
                        // SyncOnServerInCorso returns true when no server sync is running, and it
                        // writes 3 as a side effect. The status is therefore claimed before
                        // SyncPazienteDaVisitare runs.
                        if (SyncOnServerInCorso())
                        {
                            if (logger.IsInfoEnabled)
                            {
                                logger.Info("syncServerInCorso");
                            }

                            // The visit patient is synced on the UI thread, because its code must
                            // be returned to the caller. The rest of the list goes to the
                            // background worker.
                            if (SyncPazienteDaVisitare(pazienteDaVisitare))
                            {
                                if (logger.IsInfoEnabled)
                                {
                                    logger.Info("syncPazienteDaVisitare success");
                                }

                                // The hex form is the same key SyncPazienteDaVisitare passes to
                                // SyncPatient.
                                hexCodPaziente = pazienteDaVisitare.codice.StringToHex();
                                if (_oLog.IsDebugEnabled)
                                {
                                    _oLog.Debug("CF paziente da visitare: " + pazienteDaVisitare.codice);
                                }
                            }
                            else
                            {
                                _statoScarico.AddPazienteFallito(pazienteDaVisitare);
                            }

                            // Releases the status claimed above. AvviaScaricoPazienti claims it
                            // again if a batch follows.
                            using (MilleBridge.MilleDbStorage db = new MilleBridge.MilleDbStorage(_motoreSincronizzazione.DBCP_POSTGRESQL))
                            {
                                db.UpdateRrsSyncStatus(-1);
                            };
                        }
                        else
                        {
                            if (_oLog.IsWarnEnabled)
                            {
                                _oLog.Warn("scaricamento;Sync server non disponibile");
                            }
                            
                            logger.Warn("Servizi non raggiungibili");
                            Elvetia.Security.TopMostMessageBox.Show("Lo scarico non è stato effettuato perchè i servizi non raggiungibili", "Scarico di TuNet", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            // Clearing the list keeps the batch below from starting when the
                            // server could not be claimed.
                            pazienti = null;
                        }
                        
                    }

                    // When there is no visit patient, the batch still starts. In that case
                    // AvviaScaricoPazienti makes the first status claim.
                    if (pazienti != null && pazienti.Count > 0)
                    {
                        _statoScarico.SetPatientsToSync(pazienti, pazienteDaVisitare);
                        AvviaScaricoPazienti();
                    }
                }
                else if (esito == DialogResult.Yes)
                {
                    // Only a second Yes on this confirmation starts the resend. No leaves nothing
                    // started.
                    if (Elvetia.Security.TopMostMessageBox.Show(
                        "L'operazione potrebbe richiedere diversi minuti. Vuoi proseguire?",
                        "Scarico di TuNet",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        AvviaRinvioPazienti();
                    }
                }
            }
            return hexCodPaziente;
        }

        

        /// <summary>
        /// Reports busy if this process has a download marked running, and otherwise asks the
        /// database whether an RRS sync is in progress. The database is queried only when the local
        /// flag is false.
        /// </summary>
        private bool RunningCallback(object sender, EventArgs e)
        {
            bool isRunning = _statoScarico.GetStatoScaricamento();

            if (!isRunning)
            {
                using (MilleBridge.MilleDbStorage db = new MilleBridge.MilleDbStorage(_motoreSincronizzazione.DBCP_POSTGRESQL))
                {
                    isRunning = db.IsRrsSyncInProgress();
                }
            }

            return isRunning;
        }

       
        /// <summary>
        /// Claims the server status, then runs the queue on a BackgroundWorker so the UI stays
        /// responsive. If the claim fails, the user gets a message and the queue is left as set.
        /// </summary>
        private void AvviaScaricoPazienti()
        {
            try
            {
                if (SyncOnServerInCorso())
                {
                    // RunWorkerCompleted is raised on the thread whose synchronization context
                    // started the worker, so the message boxes in the completed handler show on
                    // the UI thread.
                    BackgroundWorker bgw = new BackgroundWorker { WorkerReportsProgress = true };
                    bgw.DoWork += new DoWorkEventHandler(bgw_DoWork_ScaricaPazienti);
                    bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgw_RunWorkerCompleted_ScaricaPazienti);
                    bgw.RunWorkerAsync();
                }
                else
                {
                    logger.Warn("Servizi non raggiungibili");
                    Elvetia.Security.TopMostMessageBox.Show("Lo scarico non è stato effettuato perchè i servizi non raggiungibili", "Scarico di Tunet", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                _oLog.Error(ex);
            }
        }

        /// <summary>
        /// Drains the SharedScarico queue until GetPatientToSync returns null. Each patient that
        /// fails is added to the failed list, and the loop goes on.
        /// </summary>
        private void bgw_DoWork_ScaricaPazienti(object sender, DoWorkEventArgs e)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info(" -> mainWindow.bgw_DoWork_ScaricaPazienti");
            }

            Beans.PazienteNet myPatient = _statoScarico.GetPatientToSync();

            while (myPatient != null)
            {
                try
                {
                    using (MilleBridge.MilleDbStorage db = new MilleBridge.MilleDbStorage(_motoreSincronizzazione.DBCP_POSTGRESQL))
                    {
                        // The status is written as 3 again before each patient. A failure to write
                        // it is logged and does not stop that patient's sync.
                        db.UpdateRrsSyncStatus(3);
                    }
                }
                catch (Exception ex)
                {
                    _oLog.Error(this, ex);
                }
                if (!SyncPazienteDaVisitare(myPatient))
                {
                    _statoScarico.AddPazienteFallito(myPatient);
                }

                myPatient = _statoScarico.GetPatientToSync();
            }
            // The result is set only for completeness. The completed handler reads the outcome
            // from _statoScarico, not from e.Result.
            e.Result = _ricerca;
        }

        /// <summary>
        /// Summarises the run from the failed list: an empty string means zero errors. It then
        /// releases the server status and clears the running flag.
        /// </summary>
        private void bgw_RunWorkerCompleted_ScaricaPazienti(object sender, RunWorkerCompletedEventArgs e)
        {
            string pazientiFalliti = _statoScarico.GetPazientiFalliti();
            if (string.IsNullOrEmpty(pazientiFalliti))
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("Nessun paziente fallito");
                }
                Elvetia.Security.TopMostMessageBox.Show("Operazione conclusa con n° errori individuati: 0", "Scarico di Tunet", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("Pazienti falliti rilevati");
                }
                if (logger.IsDebugEnabled)
                {
                    logger.Debug(pazientiFalliti);
                }
                Elvetia.Security.TopMostMessageBox.Show("Sono stati individuati errori nel download dei dati paziente. Questo problema potrebbe essere temporaneo. E' possibile riprovare. Si prega di verificare che il problema persista. In tal caso inoltrare un ticket al supporto Vendorix indicando anche i dati paziente riportati nel tooltip.", "Scarico di Tunet", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                if (_oLog.IsWarnEnabled)
                {
                    _oLog.Warn("Pazienti non scaricati:\n" + pazientiFalliti);
                }
            }

            //update syncstatus = no syncimport
            try
            {
                using (MilleBridge.MilleDbStorage db = new MilleBridge.MilleDbStorage(_motoreSincronizzazione.DBCP_POSTGRESQL))
                {
                    db.UpdateRrsSyncStatus(-1);
                }
            }
            catch (Exception ex)
            {
                _oLog.Error(this, ex);
            }
            // Cleared last, so RunningCallback keeps reporting busy until the status reset above
            // has been attempted.
            _statoScarico.TerminaScaricamento();
        }

        /// <summary>
        /// Returns true only when the doctor's host user and then the patient both synced. A
        /// patient lacking cfMedico or IdMedicoRichiedente is never attempted and returns false.
        /// </summary>
        private bool SyncPazienteDaVisitare(Beans.PazienteNet myPatient)
        {
            bool esito = false;

            try
            {
                if ((!string.IsNullOrEmpty(myPatient.cfMedico) && !string.IsNullOrEmpty(myPatient.IdMedicoRichiedente)))
                {
                    if (logger.IsInfoEnabled)
                    {
                        logger.Info("hasPatientDoctor = true");
                    }

                    // The requesting doctor is synced as a host user first. If that fails, the
                    // patient is not synced and the method returns false.
                    if (_motoreSincronizzazione.SyncUserOspiteByCF(myPatient.cfMedico, myPatient.IdMedicoRichiedente, _isPostazioneH12, myPatient.userid))
                    {
                        if (logger.IsInfoEnabled)
                        {
                            logger.Info("CF paziente da visitare: " + myPatient.codice);
                        }

                        string hexCodPaziente = myPatient.codice.StringToHex();
                        esito = _motoreSincronizzazione.SyncPatient(hexCodPaziente, true);

                        // esito is already set here, so an exception from the table write below is
                        // logged and the method still returns true.
                        if (esito && !string.IsNullOrEmpty(myPatient.TitolareRiferimento))
                        {
                            using (MilleBridge.MilleDbStorage db = new MilleBridge.MilleDbStorage(_motoreSincronizzazione.DBCP_POSTGRESQL))
                            {
                                // Upserts the local pazienti row keyed by codicefiscale. A null
                                // idmw result means no row, so one is inserted, and otherwise the
                                // existing row gets the new siss and reqdoc.
                                var eIsUPD = db.ScalarExecute("select idmw from pazienti where codicefiscale = '" + EscapeSql(myPatient.codice) + "'");
                                if (eIsUPD == null)
                                {
                                    // siss_name is always the literal 'MNFirebird'. siss holds
                                    // TitolareRiferimento and reqdoc holds IdMedicoRichiedente.
                                    db.SqlExecute("insert into pazienti(codicefiscale,siss,siss_name, reqdoc) values ('" + EscapeSql(myPatient.codice) + "','" + EscapeSql(myPatient.TitolareRiferimento) + "','MNFirebird', '" + EscapeSql(myPatient.IdMedicoRichiedente) + "')");
                                }
                                else
                                {
                                    db.SqlExecute("update pazienti set siss='" + EscapeSql(myPatient.TitolareRiferimento) + "',siss_name='MNFirebird', reqdoc = '" + EscapeSql(myPatient.IdMedicoRichiedente) + "' where codicefiscale = '" + EscapeSql(myPatient.codice) + "'");
                                }
                            };
                        }
                        if (logger.IsInfoEnabled)
                        {
                            logger.Info("syncPatient:");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, from either sync call or the table write, is logged and
                // swallowed. The caller sees only the boolean.
                _oLog.Error(this, ex);
                logger.Error("Errori nella sincronizzazione del paziente");
            }
            return esito;
        }

        /// <summary>
        /// Doubles each single quote so the value fits inside a quoted SQL literal. O'Neil becomes
        /// O''Neil. Null stays null, which the concatenation turns into an empty literal ''.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }


        /// <summary>
        /// Refuses to start while a resend is already running, then claims the server status before
        /// starting the worker.
        /// </summary>
        private void AvviaRinvioPazienti()
        {
            try
            {
                if (!_statoRinvio.GetStatoInvio())
                {
                    if (SyncOnServerInCorso())
                    {
                        if (logger.IsInfoEnabled)
                        {
                            logger.Info("avviaRinvioPazienti + OnLine");
                        }

                        // The flag is raised on the UI thread before the worker starts, so a
                        // second request arriving during the run is refused above.
                        _statoRinvio.StartInvio();
                        BackgroundWorker bgw = new BackgroundWorker { WorkerReportsProgress = true };
                        bgw.DoWork += new DoWorkEventHandler(bgw_DoWork_RinviaPazienti);
                        bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgw_RunWorkerCompleted_RinviaPazienti);
                        bgw.RunWorkerAsync();
                    }
                    else
                    {
                        logger.Warn("Servizi non raggiungibili");
                        Elvetia.Security.TopMostMessageBox.Show("Il rinvio non è stato effettuato perchè i servizi non raggiungibili", "Scarico di Tunet", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    Elvetia.Security.TopMostMessageBox.Show("Un rinvio è già in corso", "Scarico di Tunet", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                }
            }
            catch (Exception ex)
            {
                _oLog.Error(ex);
            }
        }

        /// <summary>
        /// Exceptions are logged here, so the completed handler always runs with only the errors
        /// recorded so far.
        /// </summary>
        private void bgw_DoWork_RinviaPazienti(object sender, DoWorkEventArgs e)
        {
            try
            {
                ControllaPazientiDaReinviare();
                e.Result = _ricerca;
            }
            catch (Exception ex)
            {
                _oLog.Error(ex);
            }
        }

        /// <summary>
        /// Sends every local patient belonging to the chosen users back to the remote service and
        /// deletes those sent. It then deletes host users left with no patients.
        /// </summary>
        private void ControllaPazientiDaReinviare()
        {
            MilleBridge.Adapter.UserAdapter mdb = new MilleBridge.Adapter.UserAdapter(_motoreSincronizzazione.DBCP_POSTGRESQL);
            List<Beans.IUser> utenti = new List<Beans.IUser>();
            // An H12 station resends the patients of titolari; any other station resends those of
            // guest users.
            if (_isPostazioneH12)
            {               
                utenti = mdb.GetTitolari();
            }
            else
            {
                utenti = mdb.GetOspiti();
            }

            List<string> lstUtenti = new List<string>();
            foreach (var u in utenti)
            {
                lstUtenti.Add(u.IdMw.IdStr);
            }
            // The list is never null, so only an empty user set skips the work.
            if (lstUtenti != null && lstUtenti.Count > 0)
            {
                IPatientAdapter<Beans.IPaziente> db = new PazienteAdapter(_motoreSincronizzazione.DBCP_POSTGRESQL);
                List<Beans.IPaziente> pazienti = db.GetPatientFromIdUser(lstUtenti);
                foreach (Beans.IPaziente p in pazienti)
                {
                    try
                    {
                        if (logger.IsInfoEnabled && p.IdMw != null)
                        {
                            logger.Info("paziente da inviare: " + p.IdMw.IdStr);
                        }

                        // false marks this as a resend, unlike the download path, which passes
                        // true. Only a successful send allows the local delete.
                        if (_motoreSincronizzazione.SyncPatient(p.IdMw.IdEsa, false))
                        {
                            if (logger.IsInfoEnabled)
                            {
                                logger.Info(p.IdMw.IdStr + " sincronizzato su TuNet");
                            }

                            // Both a refused delete and a failed send append "Cognome Nome
                            // (CodiceFiscale" to the resend errors shown at the end.
                            if (db.DeletePatient(p.IdMw.IdStr))
                            {
                                if (logger.IsInfoEnabled)
                                {
                                    logger.Info(p.IdMw.IdStr + " paziente cancellato");

                                }
                            }
                            else
                            {
                                if (logger.IsInfoEnabled)
                                {
                                    logger.Info(p.IdMw.IdStr + " paziente non cancellato");
                                }

                                _statoRinvio.AddErroreInvio(p.Cognome + " " + p.Nome + " (" + p.CodiceFiscale);
                            }

                        }
                        else
                        {
                            if (logger.IsInfoEnabled)
                            {
                                logger.Info(p.IdMw.IdStr + " paziente non sincronizzato su TuNet");
                            }

                            _statoRinvio.AddErroreInvio(p.Cognome + " " + p.Nome + " (" + p.CodiceFiscale);
                        }

                        // Rewritten to 3 after each patient, whatever the outcome. A failure here
                        // is caught with that patient's errors.
                        using (MilleBridge.MilleDbStorage dbm = new MilleBridge.MilleDbStorage(_motoreSincronizzazione.DBCP_POSTGRESQL))
                        {
                            dbm.UpdateRrsSyncStatus(3);
                        }
                    }
                    catch (Exception ex)
                    {
                        _oLog.Error(this, ex);
                    }

                }


                if (logger.IsInfoEnabled)
                {
                    logger.Info("Sincronizzati tutti i pazienti");
                }


                // Only users flagged SonoOspite are removed, so on an H12 station only titolari
                // with that flag qualify.
                foreach (Beans.IUser u in utenti)
                {
                    if (u.SonoOspite == true)
                    {
                        try
                        {
                            List<string> paziente = new List<string>();
                            paziente.Add(u.IdMw.IdStr);

                            // The patient list is re-queried for this one user. The user is
                            // deleted only if none remain after the resend, for example after a
                            // failed send.
                            if (db.GetPatientFromIdUser(paziente).Count == 0)
                            {
                                if (logger.IsInfoEnabled)
                                {
                                    logger.Info("Inizio Cancellazione di  " + u.IdMw.IdStr);
                                }

                                mdb.DeleteUser(u.IdMw.IdStr);
                                if (logger.IsInfoEnabled)
                                {
                                    logger.Info("Cancellato: ");
                                }

                            }
                            else
                            {
                                if (logger.IsWarnEnabled)
                                {
                                    logger.Warn("Non cancellato: " + u.IdMw.IdStr + ". Ci sono ancora pazienti");
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Error("Errori nella sincronizzazione ospiti");
                            _oLog.Error(this, ex);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Shows the collected errors, or a zero-error message when none were recorded. It then
        /// releases the server status and clears the resend flag.
        /// </summary>
        private void bgw_RunWorkerCompleted_RinviaPazienti(object sender, RunWorkerCompletedEventArgs e)
        {
            string erroriInvio = _statoRinvio.GetErroriInvio();

            if (string.IsNullOrEmpty(erroriInvio))
            {
                Elvetia.Security.TopMostMessageBox.Show("Operazione conclusa con n° errori individuati: 0", "Scarico di Tunet", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                Elvetia.Security.TopMostMessageBox.Show("Riscontrati problemi nell'invio dei seguenti dati pazienti:\n" + erroriInvio, "Scarico di Tunet", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            //update syncstatus = no syncimport
            try
            {
                using (MilleBridge.MilleDbStorage db = new MilleBridge.MilleDbStorage(_motoreSincronizzazione.DBCP_POSTGRESQL))
                {
                    db.UpdateRrsSyncStatus(-1);
                }
            }
            catch (Exception ex)
            {
                _oLog.Error(this, ex);
            }
            // Cleared last, after the status reset, so a new resend cannot start while this one is
            // still closing.
            _statoRinvio.StopInvio();
        }

        /// <summary>
        /// Despite the name, it returns true when no RRS sync is in progress. It then writes 3, so
        /// the caller holds the status. When a sync is in progress it returns false and writes
        /// nothing.
        /// </summary>
        private bool SyncOnServerInCorso()
        {
            bool syncServerInCorso = false;

            using (MilleBridge.MilleDbStorage db = new MilleBridge.MilleDbStorage(_motoreSincronizzazione.DBCP_POSTGRESQL))
            {
                if (!db.IsRrsSyncInProgress())
                {
                    syncServerInCorso = true;
                    db.UpdateRrsSyncStatus(3);
                }
            }
            return syncServerInCorso;
        }

        /// <summary>
        /// Returns false for any other user type and when GetTipo or the titolare lookup throws, so
        /// errors deny the download.
        /// </summary>
        private bool IsUserAbilitatoScarico(string userId)
        {
            bool esito = false;

            try
            {
                Eu.Teltaza.MilleCommons.Beans.TipoUtente tipoUtente = _ricerca.GetTipo(userId);
                if (tipoUtente == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Titolare)
                {
                    esito = true;
                }
                else if (tipoUtente == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Collaboratore || tipoUtente == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Medico)
                {
                    // A collaboratore or medico with no linked titolari, a count of 0, is refused.
                    esito = _ricerca.GetUtentiTitolariFromCollaboratore(userId).Count > 0;
                }
            }
            catch (Exception ex)
            {
                _oLog.Error(ex);
            }

            return esito;
        }
    }
}
