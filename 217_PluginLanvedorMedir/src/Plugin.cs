/*
 * Runs a queue-consumer plugin that, on a timer, reads the current user's queue rows, signs their
 * CDA XML with a smart card certificate, submits them to the remote services held by Medir, and
 * writes each outcome back to its row. Start checks the user's project list, purges old sent rows
 * and enables the timer. Each tick turns the timer off, runs CheckQueueMEDIR through DoWork and
 * turns the timer back on. CheckQueueMEDIR dispatches each row by ProjectName to one of the Invia,
 * Annulla or Registra methods, which share the one-time card setup guarded by logged and the
 * signing path in firmaCDA. Exceptions raised on that path are mapped to row status E or W, to
 * user notifications and, for network failures, to a longer timer interval; the LockService
 * setting suspends the whole pass.
 */
using Beans;
using Beans.Commons;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using log4net;
using MilleBridge.Queue;
using Elvetia.Millewin.Contract;
using Elvetia.Queue.Consumer;
using Elvetia.Queueconsumer.Plugins;
using Elvetia.Lanvedor.Services;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Utility;

namespace Plugin_Lanvedor_Medir
{
    /// <summary>
    /// Host entry point for the MEDIR queue pass. The timer interval is its scheduling state, and
    /// the constructor, Start and each CheckQueueMEDIR pass all rewrite it.
    /// </summary>
    public class Plugin : PluginBASE
    {
        #region "Plugin specific constants"
        /// <summary>
        /// Returned by GetProjectId. It is not one of the ProjectName values that CheckQueueMEDIR
        /// reads from the queue.
        /// </summary>
        private const string PROJECT_ID = "LANVEDOR_MEDIR";
        #endregion
        #region Plugin specific variables
        private DateTime _LoginTime;
        /// <summary>
        /// Holds the remote service clients and the signer used by every send method. It is created
        /// once, in the constructor.
        /// </summary>
        private Main Medir;
        /// <summary>
        /// Set to true after the first smart card initialisation and never set back to false. The
        /// card is therefore initialised once per plugin instance, with the fiscal code of
        /// whichever row is processed first.
        /// </summary>
        private bool logged = false;
        /// <summary>
        /// Assigned only in Start, and only for non-kiosk users. Kiosk users leave it false but
        /// still get the timer.
        /// </summary>
        private bool _enabled;
        /// <summary>int _interval [ms]</summary>
        private int _short_interval = (int)TimeSpan.FromMinutes(15).TotalMilliseconds;
        /// <summary>
        /// Wait applied after a network failure, in ms. The default of 30 minutes is 1,800,000 ms;
        /// the offline-mode file read in the constructor can replace it.
        /// </summary>
        private int _long_interval = (int)TimeSpan.FromMinutes(30).TotalMilliseconds;
        private static ILog Logger = LogManager.GetLogger(typeof(Plugin));
        #endregion
        #region PluginBASE CTOR
        /// <summary>
        /// Reads title, description, company and version from the assembly attributes and prepares
        /// the timer. Any exception is only logged, so the object is still returned with whatever
        /// fields were set before the failure.
        /// </summary>
        public Plugin()
        {
            try
            {
                Logger.Debug("Plugin Constructor Begin");
                myMainInterface = new ctrlMain(this);
                AssemblyInfoHelper asminfo = new AssemblyInfoHelper(typeof(Plugin));
                _Name = asminfo.Title;
                _Description = asminfo.Description;
                _Author = asminfo.Company;
                _Version = asminfo.AssemblyVersion;
                // The offline-mode file holds a number of minutes, read as a 16-bit integer and
                // scaled to ms. A file containing 45 gives 45 × 60000 = 2,700,000 ms for
                // _long_interval.
                if (File.Exists("LanvedorMedir_offline_mode.txt"))
                {
                    _long_interval = Convert.ToInt16(File.ReadAllText("LanvedorMedir_offline_mode.txt")) * 60000;
                }
                _TIMER_BASE.Interval = 1;
                Medir = new Main();
                _TIMER_BASE.Interval = _short_interval;
                // The tick handler is attached here, but the timer stays off until Start enables
                // it.
                _TIMER_BASE.Tick += OnTimerMedirEvent;
                _LoginTime = DateTime.Now;
                Logger.Debug("Plugin Constructor End");
                return;
            }
            catch (Exception ex)
            {
                Logger.Error(ex.StackTrace);
            }
        }
        #endregion
        #region Overridden Properties

        public override String Description
        {
            get { return this._Description; }
        }
        public override string Author
        {
            get { return this._Author; }
        }
        /// <summary>
        /// Does nothing. Whether passes run depends on Start's project check and on LockService.
        /// </summary>
        public override void EnableService(bool bEnable)
        {
            return;
        }

        public override IPluginHost Host { get; set; }

        public override string Name
        {
            get { return this._Name; }
        }
        public override string Version
        {
            get { return this._Version; }
        }
        /// <summary>
        /// Returns the ctrlMain built in the constructor. Start and CheckQueueMEDIR cast it back to
        /// ctrlMain to set the status colour.
        /// </summary>
        public override UserControl MainInterface
        {
            get
            {
                return myMainInterface;
            }
        }
        #endregion
        #region Plugin_Services
        #region Plugin_Start

        private String _Name = String.Empty;
        private String _Description = String.Empty;
        private String _Author = String.Empty;
        private String _Version = String.Empty;
        public UserControl myMainInterface;

        public override void Start()
        {
            // Kiosk users skip the project check; every other user needs "integrazione_lanvedor"
            // in their project list or the plugin stays idle with a grey status and no timer.
            if (Globals.User.Tipo != TipoUtente.InternoChiosco)
            {
                var lista_progetti = Globals.Millewin.GetListaProgetti(Globals.User.CodiceFiscale);
                _enabled = lista_progetti.Contains("integrazione_lanvedor");
                if (!_enabled)
                {
                    (myMainInterface as ctrlMain).SetStatus(Color.Gray);
                    return;
                }
            }
            // Asks the host to add this plugin to its list for closing. Both kiosk users and users
            // holding the project reach this line.
            OnSendMessage(new SendMessageArgs("ADD_PLUGIN_TO_LIST_FOR_CLOSE|" + this._Name));
            Logger.Debug("Plugin MEDIR Start");
            // Old sent rows are purged once per Start, before the first tick.
            _check_for_delete();
            // The timer is enabled only when the interval is above 1. Otherwise an error is logged
            // and no pass is ever scheduled.
            if (_TIMER_BASE.Interval > 1)
            {
                _TIMER_BASE.Enabled = true;
            }
            else
            {
                Logger.Error("Error");
            }
        }

        /// <summary>
        /// Disables and disposes the timer, so this instance schedules no further pass.
        /// </summary>
        public override void Stop()
        {
            Logger.Debug("Plugin MEDIR Stop");
            _TIMER_BASE.Enabled = false;
            _TIMER_BASE.Dispose();
        }

        /// <summary>
        /// Deletes this user's rows closed with the same record type X and status S that
        /// CheckQueueMEDIR writes on success. The date filter runs from DateTime.MinValue to 168
        /// hours (7 days) before now.
        /// </summary>
        private void _check_for_delete()
        {

            using (QueueConsumerDao myDb = new QueueConsumerDao(Connection))
            {
                List<string> type = new List<string>() { "X" };
                List<IdMwUser> user = new List<IdMwUser>() { Globals.User.IdMw };
                List<string> list_status = new List<string>() { "S" };
                List<DateTime> lDates = new List<DateTime>() { DateTime.MinValue, DateTime.Now.AddHours(-168) };
                List<QueueEntry> rows = myDb.Get(null, list_status, type, user, null, null, lDates, null);
                // Each delete is tried on its own, so a failing row is logged and the remaining
                // rows are still removed.
                foreach (QueueEntry row in rows)
                {
                    try
                    {
                        myDb.Delete(row.Id);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex.StackTrace);
                    }
                }
                type.Clear();
                rows.Clear();
                user.Clear();
                type = null;
                rows = null;
                user = null;
                GC.Collect();
            }
        }

        #endregion
        #region Plugin_Helth_Check

        /// <summary>
        /// No on-demand check is made; all work happens on the timer tick.
        /// </summary>
        public override void CheckDataOnDemand()
        {
            return;
        }
        #endregion
        /// <summary>
        /// TICK TIMER OBJ
        /// </summary>
        private void OnTimerMedirEvent(object sender, EventArgs e)
        {
            // Keeps the timer off while the pass runs, so a slow pass of network and smart card
            // calls is not re-entered by another tick. Enabled is set back once DoWork returns,
            // including after an early return.
            _TIMER_BASE.Enabled = false;
            DoWork();
            _TIMER_BASE.Enabled = true;
        }

        /// <summary>
        /// Runs the MEDIR pass in place of the base class row flow.
        /// </summary>
        protected override void DoWork()
        {
            CheckQueueMEDIR();
        }

        #endregion
        #region Plugin_Specific_Methods

        /// <summary>
        /// Check queue records
        /// </summary>
        private void CheckQueueMEDIR()
        {
            // Local check, run once per pass and only when rows were read. A missing reader or
            // card raises an error notification and returns false, which makes the loop skip every
            // non-PS_2.0 row.
            bool VerifySmartcard()
            {
                if (SmartcardCertificateManager.LettoreSmartCardAssente())
                {
                    OnNotify(new NotifyArgs(NotifyType.Error, "Smart Card Manager", "Lettore di Smart Card assente. Riconnetterlo e riavviare l'applicazione."));
                    return false;
                }
                if (SmartcardCertificateManager.SmartCardAssente())
                {
                    OnNotify(new NotifyArgs(NotifyType.Error, "Smart Card Manager", "CNS assente o non inserita correttamente."));
                    return false;
                }
                return true;
            }

            bool b = false;
            // Copies close_after_dispatching at the start of the pass. The outer finally uses this
            // copy to ask the host to close the application.
            bool IsClosedAfterDispatching = false;
            Logger.Debug("Plugin MEDIR Check Queue");
            Logger.Debug("Lock Service: " + Properties.Settings.Default.LockService.ToString());
            // With the lock set, the pass returns before the status turns yellow and before the
            // queue is read, so rows wait untouched.
            if (Properties.Settings.Default.LockService)
            {
                return;
            }
            if (close_after_dispatching)
            {
                IsClosedAfterDispatching = true;
            }
            ctrlMain _UI_ = (ctrlMain)myMainInterface;
            try
            {

                // Yellow marks a running pass. The outer finally turns it lime whatever happens
                // inside this try.
                _UI_.SetStatus(Color.Yellow);
                Logger.Debug("Connection: " + Connection?.ToString());
                using (QueueConsumerDao myDb = new QueueConsumerDao(Connection))
                {
                    // Only these six project names are read. LANVEDOR_PS_2.0 rows go to ManageRow;
                    // each of the other five goes to a send method below.
                    List<string> project = new List<string> { "LANVEDOR_DOC", "LANVEDOR_DEL", "LANVEDOR_ASS", "LANVEDOR_PS", "LANVEDOR", "LANVEDOR_PS_2.0" };
                    List<string> type = new List<string>() { "N", "E" };
                    List<IdMwUser> user = new List<IdMwUser>() { Globals.User.IdMw };
                    List<string> extras = new List<string>();
                    extras.Add("date_upd");
                    Logger.Debug("myDB.Get");
                    // Arguments are positional. N and E sit in the position that holds the status
                    // list in _check_for_delete's query, and date_upd is requested as an extra
                    // column.
                    List<QueueEntry> rows = myDb.Get(project, type, null, user, null, extras, null, null);
                    Logger.Debug("Plugin MEDIR Check Queue - Entries n° " + rows.Count().ToString());
                    int evt = 0;
                    // Starts as true, so an empty queue never triggers the card check. A check
                    // that throws counts as a failure.
                    bool smartcardEnabled = true;
                    if (rows.Count > 0)
                    {
                        try {
                            smartcardEnabled = VerifySmartcard();
                        }
                        catch (Exception smartcardEx){
                            Logger.Error(smartcardEx.StackTrace);
                            smartcardEnabled = false;
                        }
                    }
                    int forcedInterval;
                    // A valid integer in the mw_gate resource replaces _short_interval in ms and
                    // stays in the field; a missing or unparsable value keeps the current one.
                    // Assigning the interval here also undoes any _long_interval set by a network
                    // failure on the previous pass.
                    _short_interval = int.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("mw_gate", "FSE_PS_LANVEDOR_forced_queue_interval"), out forcedInterval) ? forcedInterval : _short_interval;
                    _TIMER_BASE.Interval = _short_interval;
                    foreach (QueueEntry row in rows)
                    {
                        // b records whether the current row reached the success update. The
                        // finally block reads it to word the progress message.
                        b = false;                        
                        try
                        {                           
                            // LANVEDOR_PS_2.0 rows are handed to ManageRow and skip the status
                            // update below, so ManageRow alone decides what is written back for
                            // them. They are also processed when the smart card check failed.
                            if (row.ProjectName == "LANVEDOR_PS_2.0")
                            {
                                // The continue still runs the finally block below with b false. In
                                // close-after-dispatching mode this row is therefore counted and
                                // reported as a failed send.
                                ManageRow(row);
                                continue;
                            }
                            else if (smartcardEnabled)
                            {
                                // Sends the row's Data as a signed document. The id returned by
                                // the repository is stored as PrescriptionId.
                                if (row.ProjectName == "LANVEDOR_DOC")
                                {
                                     
                                     string dppIdDocument = InviaDocumentoMEDIR(row, myDb);

                                    row.Response = "OK";
                                    row.PrescriptionId = dppIdDocument;
                                    // Empty Data makes InviaDocumentoMEDIR return an empty id
                                    // without calling the service. The row still goes on to the
                                    // X/S update below.
                                    if (string.IsNullOrWhiteSpace(row.Data))
                                    {
                                        OnNotify(new NotifyArgs(NotifyType.Information, "MEDIR", "Documento non valorizzato."));
                                    }
                                    else
                                    {
                                        OnNotify(new NotifyArgs(NotifyType.Information, "MEDIR", "Documento inviato con successo."));
                                    }
                                }
                                if (row.ProjectName == "LANVEDOR")
                                {
                                    
                                    // Builds the CDA from DataSend if Data is empty, signs it and
                                    // stores the returned document id.
                                    string dppIdDocument = InviaPrescrizione(row, myDb);

                                    row.Response = "OK";
                                    row.PrescriptionId = dppIdDocument;
                                    OnNotify(new NotifyArgs(NotifyType.Information, "MEDIR", "Documento inviato con successo."));
                                }
                                else if (row.ProjectName == "LANVEDOR_DEL")
                                {
                                    
                                    // A target document that was never registered ends here as the
                                    // cancellazione_non_necessaria exception. The catch marks it W
                                    // without a notification.
                                    AnnullaPrescrizione(row, myDb);

                                    row.Response = "OK";
                                    OnNotify(new NotifyArgs(NotifyType.Information, "MEDIR", "Annullamento effettuato con successo."));
                                }
                                else if (row.ProjectName == "LANVEDOR_ASS")
                                {                                  
                                    // Success means the service returned true. A false result
                                    // arrives as an exception handled by the generic branch.
                                    RegistraAssunzioneResp(row, myDb);

                                    row.Response = "OK";
                                    OnNotify(new NotifyArgs(NotifyType.Information, "MEDIR", "Documento inviato con successo."));
                                }
                                else if (row.ProjectName == "LANVEDOR_PS")
                                {
                                   
                                    // When the registry already holds a completed Patient Summary,
                                    // the new one is sent as a replacement of it.
                                    RegistraPatientSummary(row, myDb);

                                    row.Response = "OK";
                                    OnNotify(new NotifyArgs(NotifyType.Information, "MEDIR", "Documento inviato con successo."));
                                }
                            }
                            else
                            {
                                // Without a usable card, non-PS_2.0 rows are left as read and get
                                // no update in this pass.
                                continue;
                            }
                            // Every row reaching this point is closed as sent ("X"/"S"); rows whose
                            // Data was empty were not sent and stay queued. Rows closed this way
                            // are purged by _check_for_delete after 168 hours.
                            row.RecordType = "X";
                            row.Status = "S";
                            row.DateSend = DateTime.Now;
                            myDb.Update(row);
                            b = true;
                        }
                        catch (Exception ex)
                        {
                            // Branches are tested in order and the first match wins, so a message
                            // that matches two patterns gets the earlier outcome. Branches that
                            // set RecordType to X close the row the way a success does.
                            Logger.Error(this, ex);
                            Logger.Error(this, ex);
                            if (ex.Message.ToLower().Contains("azione annullata dall'utente"))
                            {
                                row.Status = "E";
                                row.Response = "Azione annullata dall'utente.";
                                row.RecordType = "X";
                                myDb.Update(row);
                                OnNotify(new NotifyArgs(NotifyType.Error, "MEDIR", row.Response));
                            }
                            else if (ex.Message.ToLower().Contains("x509certificate expired"))
                            {
                                row.Status = "E";
                                row.Response = ex.Message;
                                row.RecordType = "X";
                                myDb.Update(row);
                                OnNotify(new NotifyArgs(NotifyType.Error, "MEDIR", "Certificato smartcard (CNS) scaduto!"));
                            }
                            else if (ex is System.Net.WebException || ex.Message.ToLower().Contains("impossibile risolvere il nome remoto") || ex.Message.ToLower().Contains("could not be resolved") || ex.Message.ToLower().Contains("timeout"))
                            {
                                row.Status = "E";
                                row.Response = ex.Message;
                                row.RecordType = "X";
                                myDb.Update(row);
                                // Outside close-after-dispatching mode, the timer is set to wait
                                // _long_interval and the pass returns, leaving the remaining rows
                                // for later. In that mode the loop instead goes on to the next
                                // row.
                                if (!close_after_dispatching)
                                {
                                    _TIMER_BASE.Interval = _long_interval;
                                    OnNotify(new NotifyArgs(NotifyType.Error, "MEDIR", "Connessione al server MEDIR non disponibile."));
                                    return;
                                }
                            }
                            else if (ex.Message.ToLower().Contains("specificare un certificato"))
                            {
                                row.Status = "E";
                                row.Response = "Certificato non selezionato o non valido.";
                                row.RecordType = "X";
                                myDb.Update(row);
                                OnNotify(new NotifyArgs(NotifyType.Error, "MEDIR", row.Response));
                            }
                            else if (ex.Source == "System.Security")
                            {
                                row.Status = "E";
                                row.Response = ex.Message;
                                row.RecordType = "X";
                                myDb.Update(row);
                                OnNotify(new NotifyArgs(NotifyType.Error, "MEDIR", "Smart card assente o non valida."));
                            }
                            else if (ex.Message.ToLower().Contains("impossibile accedere alla scheda. pin errato.") || ex.Message.ToLower().Contains(" pin "))
                            {
                                row.Status = "E";
                                row.Response = "PIN errato.";
                                row.RecordType = "X";
                                myDb.Update(row);
                                OnNotify(new NotifyArgs(NotifyType.Error, "MEDIR", row.Response));
                            }
                            else if (ex.Message.ToLower().Contains("relazione di transform specificata dal documento di provide non è corretta"))
                            {
                                row.Status = "W";
                                row.Response = ex.Message;
                                row.RecordType = "X";
                                myDb.Update(row);
                                OnNotify(new NotifyArgs(NotifyType.Error, "MEDIR", "Il documento di annullamento non corrisponde a nessun documento registrato."));
                            }
                            else if (ex.Message.ToUpper().Contains("[BRE_VAL_0004]"))
                            {
                                row.Status = "W";
                                row.Response = ex.Message;
                                row.RecordType = "X";
                                myDb.Update(row);
                                OnNotify(new NotifyArgs(NotifyType.Error, "MEDIR", "Il documento cancellato risulta già Annullato nel fascicolo del paziente. Operazione di cancellazione effettuata correttamente."));
                            }
                            else if (ex.Message.ToLower().Contains("smartcardreader_not_found"))
                            {
                                // From here up to the final else, no branch sets RecordType, so
                                // those rows keep the record type they were read with.
                                row.Status = "E";
                                row.Response = ex.Message;
                                myDb.Update(row);
                                OnNotify(new NotifyArgs(NotifyType.Error, "MEDIR", "Lettore di Smart Card assente. Riconnetterlo e riavviare l'applicazione."));
                            }
                            else if (ex.Message.ToLower().Contains("smartcard_not_found"))
                            {
                                row.Status = "E";
                                row.Response = ex.Message;
                                myDb.Update(row);
                                OnNotify(new NotifyArgs(NotifyType.Error, "MEDIR", "CNS assente o non inserita correttamente."));
                            }

                            else if (ex.Message.ToLower().Contains("cod[anag_asa_0008]"))
                            {
                                row.Status = "W";
                                row.Response = ex.Message;
                                myDb.Update(row);
                                // The last 16 characters of the message are shown as the patient's
                                // code.
                                OnNotify(new NotifyArgs(NotifyType.Error, "MEDIR", "Assistito con C.F. '" + ex.Message.Substring(ex.Message.Length - 16) + "' non trovato in anagrafe."));
                            }
                            else if (ex.StackTrace.ToLower().Contains("elvetia.lanvedor.services.signature.signstring"))
                            {
                                // This branch matches on the stack trace, not the message, so any
                                // failure raised inside the signing call gets the generic signing
                                // notice.
                                Logger.Error(this, ex);
                                row.Status = "W";
                                row.Response = ex.Message;
                                myDb.Update(row);
                                OnNotify(new NotifyArgs(NotifyType.Error, "MEDIR", "Errore imprevisto durante la firma del documento."));
                            }
                            else if (ex.Message.ToLower().Contains("cod[utl_0015]"))
                            {
                                row.Status = "W";
                                row.Response = ex.Message;
                                myDb.Update(row);
                                OnNotify(new NotifyArgs(NotifyType.Error, "MEDIR", "La firma nel documento ha un formato non valido."));
                            }
                            else if (ex.Message.ToUpper().Contains("[AMM_AA_0008]"))
                            {
                                row.Status = "W";
                                row.Response = ex.Message;
                                myDb.Update(row);
                                OnNotify(new NotifyArgs(NotifyType.Error, "MEDIR", ex.Message + "\nContattare l'assistenza regionale Lanvedor MEDIR."));
                            }                            
                            else if (ex.Message.Equals("prescrizione_stampata_senza_iup") || ex.Message.Equals("prescrizione_annullata") || ex.Message.Equals("cancellazione_non_necessaria"))
                            {
                                // InviaPrescrizione and AnnullaPrescrizione raise these exact
                                // messages. The row is marked W and no notification is shown.
                                row.Status = "W";
                                row.Response = ex.Message;
                                myDb.Update(row);
                            }
                            else if (ex.Message.ToUpper().Contains("[FSE_REP_0005]") || ex.Message.ToLower().Contains("non è stato possibile il salvataggio del documento"))
                            {
                                row.Status = "E";
                                row.Response = ex.Message;
                                myDb.Update(row);
                                OnNotify(new NotifyArgs(NotifyType.Error, "MEDIR", ex.Message));
                            }
                            else if (ex.Message.ToUpper().Contains("[AMM_AA_0025]"))
                            {
                                row.Status = "W";
                                row.Response = ex.Message;
                                myDb.Update(row);
                            }
                            else
                            {
                                // Any other message closes the row as W with record type X and
                                // shows the raw message to the user.
                                row.Status = "W";
                                row.Response = ex.Message;
                                row.RecordType = "X";
                                myDb.Update(row);
                                OnNotify(new NotifyArgs(NotifyType.Error, "MEDIR", ex.Message));
                            }
                        }
                        finally
                        {
                            // Runs for every row, including rows left by continue. evt counts rows
                            // seen: with 3 rows where only the second fails, the user sees 1 di 3
                            // sent, 2 di 3 failed, then 3 di 3 sent.
                            if (close_after_dispatching)
                            {
                                evt += 1;
                                if (b)
                                {
                                    OnNotify(new NotifyArgs(NotifyType.Information, "MEDIR", "Prescrizione " + evt.ToString() + " di " + rows.Count().ToString() + " - Inviata con successo."));
                                }
                                else
                                {
                                    OnNotify(new NotifyArgs(NotifyType.Information, "MEDIR", "Tentativo di invio prescrizione " + evt.ToString() + " di " + rows.Count().ToString() + " - Invio fallito."));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures outside the per-row handling, such as the queue read. Only the
                // stack trace is logged.
                Logger.Error(ex.StackTrace);
            }
            finally
            {
                // Lime is also set after the early return for a network failure. The close request
                // is sent whenever the pass began in close-after-dispatching mode, whatever the
                // row outcomes.
                _UI_.SetStatus(Color.Lime);
                if (IsClosedAfterDispatching)
                    OnSendMessage(new SendMessageArgs("CLOSE_APP|" + this._Name));
            }



        }

        #region Invio messaggi
        /// <summary>
        /// Takes the operator's fiscal code from the encoded codice_fisc_medico parameter when
        /// DataSend contains "parameters" in any case, or else from DataSend's first "|"-separated
        /// field; "ABC|x|y" gives "ABC". Empty Data returns an empty id and sends nothing.
        /// </summary>
        private string InviaDocumentoMEDIR(QueueEntry row, QueueConsumerDao myDb)
        {
            string codFis = string.Empty;

            if (string.IsNullOrWhiteSpace(row.Data))
            {
                return string.Empty;
            }

            if (row.DataSend.ToLower().Contains("parameters"))
            {
                Dictionary<string, QueueParameter> sendParameters = row.DataSend.DecodeParameters();
                QueueParameter param = null;
                sendParameters.TryGetValue("codice_fisc_medico", out param);
                codFis = param.Value;
            }
            else
            {
                codFis = row.DataSend.Split(new char[] { '|' }).ToList()[0];
            }

            string cda = row.Data;

            // Initialises the card on first use with this row's code. firmaCDA repeats the same
            // guard.
            if (!logged)
            {
                SmartcardCertificateManager.InizializzaSmartcard("LANVEDOR", codFis, User.CodiceAsl, true);
                logged = true;
            }
            cda = firmaCDA(codFis, cda);
            // The signed XML is sent as ISO-8859-1 bytes. The string provideDocument returns
            // becomes the row's PrescriptionId.
            var enc = System.Text.Encoding.GetEncoding("iso-8859-1");
            return Medir.documentRepositoryService.provideDocument(enc.GetBytes(cda));
        }

        /// <summary>
        /// Generates the CDA from DataSend when Data is empty and saves it to the row before
        /// signing, so a later signing or send failure does not regenerate it. Signs with the
        /// logged-in user's fiscal code rather than a row parameter.
        /// </summary>
        private string InviaPrescrizione(QueueEntry row, QueueConsumerDao myDb)
        {
                        
            if (string.IsNullOrWhiteSpace(row.Data))
            {
                try
                {
                    row.Data = Elvetia.Lanvedor.Services.Utility.CreaCDA(row.DataSend, Globals.Millewin);                    
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message);
                    // These two messages are rethrown unchanged because CheckQueueMEDIR matches
                    // them exactly and marks the row W without a notification. Every other failure
                    // is wrapped in a new message, which reaches the generic branch unless it
                    // contains one of the earlier keywords.
                    if (ex.Message.Equals("prescrizione_stampata_senza_iup") || ex.Message.Equals("prescrizione_annullata"))
                    {
                        throw ex;
                    }
                    throw new Exception("Errore nella creazione della prescrizione MELSARIX\nContattare Orbitek e segnalare il seguente problema\n[" + ex.Message + "]");
                }
                myDb.Update(row);
            }
            string cda = row.Data;

            if (!logged)
            {
                SmartcardCertificateManager.InizializzaSmartcard("LANVEDOR", Globals.Millewin.User.CodiceFiscale, Globals.Millewin.User.CodiceAsl, true);
                logged = true;
            }
            cda = firmaCDA(Globals.Millewin.User.CodiceFiscale, cda);
            var enc = System.Text.Encoding.GetEncoding("iso-8859-1");
            return Medir.documentRepositoryService.provideDocument(enc.GetBytes(cda));
        }

        /// <summary>
        /// Cancels a registered document by signing and sending a CDA that points to it. Empty Data
        /// returns without sending anything.
        /// </summary>
        private string AnnullaPrescrizione(QueueEntry row, QueueConsumerDao myDb)
        {
            if (string.IsNullOrWhiteSpace(row.Data))
            {
                return string.Empty;
            }
            Dictionary<string, QueueParameter> sendParameters = row.DataSend.DecodeParameters();

            string cda = row.Data;

            if (!logged)
            {
                SmartcardCertificateManager.InizializzaSmartcard("LANVEDOR", Globals.Millewin.User.CodiceFiscale, Globals.Millewin.User.CodiceAsl, true);
                logged = true;
            }
            var xDoc = new System.Xml.XmlDocument();
            xDoc.LoadXml(cda);
            string uri = "urn:hl7-org:v3";
            XmlNamespaceManager nm = new XmlNamespaceManager(xDoc.NameTable);
            nm.AddNamespace("hl7", uri);
            XmlNode n = xDoc.SelectSingleNode("hl7:ClinicalDocument/hl7:relatedDocument/hl7:parentDocument/hl7:id", nm);
            string Id = n.Attributes["root"].Value + "." + n.Attributes["extension"].Value;
            //Verifica se il documento è stato veramente registato
            try {
                // An empty lookup result and a "nessun metadato" error both become
                // cancellazione_non_necessaria. Any other lookup error is rethrown as is.
                if (string.IsNullOrEmpty(Medir.documentRegistryService.LocateDocument(Id)))
                {
                    throw new Exception("cancellazione_non_necessaria");
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.ToLower().Contains("nessun metadato"))
                {
                    throw new Exception("cancellazione_non_necessaria");
                }
                throw ex;
            }
            cda = firmaCDA(Globals.Millewin.User.CodiceFiscale, cda);
            var enc = System.Text.Encoding.GetEncoding("iso-8859-1");
            return Medir.documentRepositoryService.provideDocument(enc.GetBytes(cda));
        }

        /// <summary>
        /// Registers an assumption-of-responsibility document. The fiscal code must come from the
        /// codice_fisc_medico parameter, and the signature is placed using the MedicalRequestor
        /// container tag. A false result from the service becomes an exception.
        /// </summary>
        private void RegistraAssunzioneResp(QueueEntry row, QueueConsumerDao myDb)
        {
            string codFis = string.Empty;

            if (string.IsNullOrWhiteSpace(row.Data))
            {
                return;
            }

            Dictionary<string, QueueParameter> sendParameters = row.DataSend.DecodeParameters();
            QueueParameter param = null;
            sendParameters.TryGetValue("codice_fisc_medico", out param);
            codFis = param.Value;

            string cda = row.Data;

            if (!logged)
            {
                SmartcardCertificateManager.InizializzaSmartcard("LANVEDOR", codFis, User.CodiceAsl, true);
                logged = true;
            }

            cda = firmaCDA(codFis, cda, "MedicalRequestor");

            var enc = System.Text.Encoding.GetEncoding("iso-8859-1");
            if (!Medir.personnelManagementService.SaveOwnResponsabilityOperator(enc.GetBytes(cda)))
            {
                Logger.Error("il service MEDIR ha restituio un generico esito false alla chiamata del servizio 'SaveOwnResponsibilityOperator'");
                throw new Exception("Errore nella registrazione del documento assunzione responsabilità");
            }
        }

        /// <summary>
        /// Signs and sends a Patient Summary without the registry lookup. Before signing, the Data
        /// text is encoded with the system default code page and those bytes are decoded as UTF-8.
        /// </summary>
        private string RegistraPatientSummaryOK(QueueEntry row, QueueConsumerDao myDb)
        {
            if (!logged)
            {
                SmartcardCertificateManager.InizializzaSmartcard("LANVEDOR", Globals.Millewin.User.CodiceFiscale, User.CodiceAsl, true);
                logged = true;
            }
            string cda = row.Data;
            byte[] ansi = System.Text.Encoding.Default.GetBytes(cda);
            string docUTF8 = System.Text.Encoding.UTF8.GetString(ansi);
            cda = firmaCDA(Globals.Millewin.User.CodiceFiscale, docUTF8);

            var enc = System.Text.Encoding.GetEncoding("iso-8859-1");
            return Medir.documentRepositoryService.provideDocument(enc.GetBytes(cda));
        }

        /// <summary>
        /// Submits a Patient Summary as the next version of the latest completed one for the same
        /// patient and document type. Empty Data returns an empty id without sending.
        /// </summary>
        private string RegistraPatientSummary(QueueEntry row, QueueConsumerDao myDb)
        {
            var enc = System.Text.Encoding.GetEncoding("iso-8859-1");
            string codFis = string.Empty;

            if (string.IsNullOrWhiteSpace(row.Data))
            {
                return string.Empty;
            }
            Dictionary<string, QueueParameter> sendParameters = row.DataSend.DecodeParameters();
            QueueParameter param = null;
            sendParameters.TryGetValue("codice_fisc_medico", out param);
            codFis = param.Value;
            string cda = row.Data;

            if (!logged)
            {
                SmartcardCertificateManager.InizializzaSmartcard("LANVEDOR", codFis, User.CodiceAsl, true);
                logged = true;
            }

            var xDoc = new System.Xml.XmlDocument();
            xDoc.LoadXml(cda);

            string FISS = string.Empty;
            string uri = "urn:hl7-org:v3";
            XmlNamespaceManager nm = new XmlNamespaceManager(xDoc.NameTable);
            nm.AddNamespace("hl7", uri);

            // The patient id is the extension of the first id child of patientRole whose root
            // equals the fixed OID. Without it, the method throws before any registry call.
            foreach (XmlNode n in xDoc.SelectSingleNode("hl7:ClinicalDocument/hl7:recordTarget/hl7:patientRole", nm).ChildNodes)
            {
                if (n.Name == "id" && n.Attributes["root"].Value == "2.16.840.1.113883.2.9.4.3.2")
                {
                    FISS = n.Attributes["extension"].Value;
                    break;
                }
            }
            if (string.IsNullOrEmpty(FISS))
            {
                throw new Exception("Impossibile recuperare i dati del paziente dal Patient Summary.");
            }
            Elvetia.Lanvedor.Services.DocumentRegistryReference.QueryRequestType query = new Elvetia.Lanvedor.Services.DocumentRegistryReference.QueryRequestType();
            XmlNode temp = xDoc.SelectSingleNode("hl7:ClinicalDocument/hl7:code", nm);
            // The document type is codeSystem and code joined by a dot. The query asks only for
            // documents in COMPLETATO status.
            string OID = temp.Attributes["codeSystem"].Value + "." + temp.Attributes["code"].Value;
            query.DocumentType = new string[] { OID };
            query.PatientID = "2.16.840.1.113883.2.9.4.3.2." + FISS + "";
            query.StatusCode = new string[] { "COMPLETATO" };
            List<string> ResDoc = new List<string>();
            ResDoc = Medir.documentRegistryService.GetMetaDataClinicalDocuments(query, null);
            int Version = 0;
            string SetID = string.Empty;
            string Id = string.Empty;
            // Only the first registry result is used. Its "|"-separated fields give the full id
            // (0), the repository id (1) and the version (6). The full id minus the fixed prefix
            // becomes the replaced document's extension, and the retrieved document supplies the
            // setId.
            if (ResDoc.Count > 0)
            {
                string[] Doc = ResDoc[0].Split(new Char[] { '|' });
                Version = Convert.ToInt16(Doc[6]);
                Id = Doc[0].Replace("2.16.840.1.113883.2.9.2.200.4.4.", "");
                string IdDoc = Doc[1];
                byte[] data = Medir.documentRepositoryService.retrieveDocument(Doc[0], IdDoc, null);
                var lDoc = new System.Xml.XmlDocument();
                lDoc.LoadXml(enc.GetString(data));
                SetID = lDoc.SelectSingleNode("hl7:ClinicalDocument/hl7:setId", nm).Attributes["extension"].Value;
            }
            // With an existing version such as 2, the new document gets versionNumber 3, the same
            // setId, and an RPLC relatedDocument pointing to the previous id. A version of 0, or
            // no result at all, sends the document unchanged.
            if (Version > 0)
            {
                xDoc.SelectSingleNode("hl7:ClinicalDocument/hl7:versionNumber", nm).Attributes["value"].Value = (Version + 1).ToString();
                xDoc.SelectSingleNode("hl7:ClinicalDocument/hl7:setId", nm).Attributes["extension"].Value = SetID;
                XmlElement related = xDoc.CreateElement("relatedDocument", uri);
                related.SetAttribute("typeCode", "RPLC");
                XmlElement parent = xDoc.CreateElement("parentDocument", uri);
                XmlElement id = xDoc.CreateElement("id", uri);
                id.SetAttribute("root", "2.16.840.1.113883.2.9.2.200.4.4");
                id.SetAttribute("extension", Id);
                id.SetAttribute("assigningAuthorityName", "Regione Lanvedor");
                parent.AppendChild(id);
                related.AppendChild(parent);
                // The new element goes right after documentationOf. If that node is missing,
                // InsertAfter receives null and places the element first among ClinicalDocument's
                // children.
                XmlNode anchor = xDoc.SelectSingleNode("hl7:ClinicalDocument/hl7:documentationOf", nm);
                xDoc.SelectSingleNode("hl7:ClinicalDocument", nm).InsertAfter(related, anchor);
            }
            string cdaXml = xDoc.InnerXml;
            cda = firmaCDA(codFis, cdaXml);
            return Medir.documentRepositoryService.provideDocument(enc.GetBytes(cda));
        }


        #endregion



        /// <summary>
        /// Signs with no container tag.
        /// </summary>
        private string firmaCDA(string codiceFiscaleOperatore, string documentToSign)
        {
            return firmaCDA(codiceFiscaleOperatore, documentToSign, string.Empty);
        }

        /// <summary>
        /// Initialises the card if no send method has done so yet, picks the certificate by serial
        /// number and signs through Medir. The signed XML is written to the debug log file
        /// documento_firmato.xml before it is returned.
        /// </summary>
        private string firmaCDA(string codiceFiscaleOperatore, string documentToSign, string tagContainerForSignature)
        {
            string signedDocument = string.Empty;

            if (!logged)
            {
                SmartcardCertificateManager.InizializzaSmartcard("LANVEDOR", codiceFiscaleOperatore, User.CodiceAsl, true);
                logged = true;
            }

            // The certificate is chosen by the serial number stored in NORVATEC\MEDIR\<fiscal
            // code>_firma.tmp; when the file is absent or unreadable an empty serial is passed.
            X509Certificate2 certificato = Elvetia.Lanvedor.Services.Utility.GetCertificateWithSerialNumber(getCertificatoFirma(codiceFiscaleOperatore));          
            signedDocument = Medir.SignDocument(documentToSign, certificato, tagContainerForSignature);
            
            ManagerProxy.getInstance().DebugLogManager.LogFile(signedDocument, "documento_firmato.xml", true);

            return signedDocument;
        }

        /// <summary>
        /// Returns the UTF-8 bytes of the string. It is static and uses no plugin state.
        /// </summary>
        public static byte[] ToBytesArray(string stringToConvert)
        {
            UTF8Encoding utf8Encoding = new UTF8Encoding();
            return utf8Encoding.GetBytes(stringToConvert);
        }


        #region Private_Methods

        /// <summary>
        /// Reads the certificate serial from a path relative to the working directory. A missing
        /// file and a read error both give an empty string.
        /// </summary>
        private string getCertificatoFirma(string codFis)
        {
            string certSer;
            FileInfo certificatoSelezionato = new FileInfo("NORVATEC\\MEDIR\\" + codFis + "_firma.tmp");
            if (certificatoSelezionato.Exists)
            {
                try
                {
                    certSer = File.ReadAllText("NORVATEC\\MEDIR\\" + codFis + "_firma.tmp");
                }
                catch (Exception)
                {
                    certSer = string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
            return certSer;

        }

        #endregion

        /// <summary>
        /// Supplies CodiceAsl for card initialisation in InviaDocumentoMEDIR,
        /// RegistraAssunzioneResp, both Patient Summary methods and firmaCDA. InviaPrescrizione and
        /// AnnullaPrescrizione read it from Globals.Millewin.User instead.
        /// </summary>
        public override ACNUser User
        {
            get;
            set;
        }

        /// <summary>
        /// Passed to each QueueConsumerDao that _check_for_delete and CheckQueueMEDIR open.
        /// </summary>
        public override DBConnectionParams Connection
        {
            get;
            set;
        }

        protected override string GetProjectId()
        {
            return PROJECT_ID;
        }

        // The MEDIR pass is run by DoWork (CheckQueueMEDIR); the base row flow that calls these two is not used.
        protected override bool PrepareSend(QueueEntry row, Dictionary<string, QueueParameter> parametri)
        {
            return false;
        }

        protected override void SendDocument(QueueEntry row, Dictionary<string, QueueParameter> parametri)
        {
        }

        /// <summary>
        /// Changes the setting in memory only; Save_LockService persists it. CheckQueueMEDIR reads
        /// the value at the start of each pass.
        /// </summary>
        public override void Set_LockService(bool lockService)
        {
            Properties.Settings.Default.LockService = lockService;
        }
        public override bool Get_LockService()
        {
            return Properties.Settings.Default.LockService;
        }

        public override void Save_LockService()
        {
            Properties.Settings.Default.Save();
        }
        #endregion
    }
}
