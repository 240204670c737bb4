/*
 * Synchronises the logged-in user's patients, agendas and prescriptions between the local database
 * and a cloud backend, as a plugin run by a queue-consumer host. Start reads cycle intervals from
 * the properties store and splits and decrypts the user's stored credentials. It then obtains a
 * JWT token, prepares the patient sending and discharge tokens, and fills usersInfoForSyncro with
 * the users whose patients this workstation handles. DoWork runs once per host cycle and counts
 * cycles to decide when to queue cloud changes, run long-interval jobs and drain the sync_queue.
 * Jobs go as SyncTask objects to a pool of BackgroundWorkers, whose handler routes them to
 * _get_patient_from_cloud, _process_patient or _syncPatientDeleted. Per-user and per-patient
 * markers set through MilleDbStorage (SyncMLInProgressSet/Check/Reset) stop two workers from
 * syncing the same entity at once.
 */
using Beans.Commons;
using log4net;
using MilleBridge;
using MilleBridge.Adapter;
using MilleBridge.DBModel;
using MilleBridge.Queue;
using MilleBridge.QueueAdapter;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Beans;
using DAO.Millewin;
using Elvetia.Queue.Consumer;
using Microsoft.Win32;
using SyncClient;
using SyncMLContract;
using SyncMLLibCommon;
using Utility;
using Utility.SoapClient;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using TipoUtente = Eu.Teltaza.MilleCommons.Beans.TipoUtente;
using NotifyType = Eu.Teltaza.MilleCommons.Beans.NotifyType;
using TopMostMessageBox = Elvetia.Security.TopMostMessageBox;

namespace Plugin_SyncML
{
    public class Plugin : MainQueuePlugin
    {
        /// <summary>
        /// General logger; errors are usually written both here and to LoggerAssistenza.
        /// </summary>
        private static log4net.ILog Logger = log4net.LogManager.GetLogger(typeof(Plugin));
        /// <summary>
        /// Named logger that carries the detailed step-by-step trace of every sync operation.
        /// </summary>
        private static log4net.ILog LoggerAssistenza = log4net.LogManager.GetLogger("SyncAssistenza");
        /// <summary>
        /// Stays null until ImpostaLog assigns it during Init, so _sync_user and _syncPrescription,
        /// which write to it, rely on Init having run first.
        /// </summary>
        private static log4net.ILog LoggerAppQueue = null;

        /// <summary>
        /// Time of the last "waiting for first sending" notification. It starts at
        /// DateTime.MinValue, so the first check in PrimoInvioInCorso always notifies; later ones
        /// are limited to one every ten minutes.
        /// </summary>
        private DateTime _NotificationTime;
        /// <summary>
        /// Main gate for DoWork. Start sets it from the token check, _sync_user overwrites it with
        /// the result of SyncUser, and DoWork clears it when credentials go missing, which makes
        /// DoWork retry Start at the next long interval.
        /// </summary>
        private bool _sync_enabled;
        /// <summary>
        /// Filled as the out value of SyncUser in _sync_user. CheckAndSyncLocalPatientsToCloud uses
        /// it as the start date when the user has no patient-sending token.
        /// </summary>
        private DateTime _time_rilascio = new DateTime(1900, 1, 1, 0, 0, 0);
        /// <summary>
        /// Patient-sending token found at Start for a doctor. SetLastOperationTimeMessage compares
        /// it against the database to show the last send time.
        /// </summary>
        private MilleBridge.DBModel.gettoni tokenPatientSending_UtenteLoggato;
        /// <summary>
        /// True while a first sending is still running on the server. DoWork does nothing else and
        /// only rechecks at long-interval ticks.
        /// </summary>
        private bool verificaPrimoInvio;
        private bool _enabled;
        private Elvetia.Queue.Consumer.IPluginHost myHost;
        private SyncClient.Sync _syncWorker;
        /// <summary>
        /// Reset at each DoWork and advanced by the timer callback ChangeIconEvent to pick one of
        /// four animation icons.
        /// </summary>
        private int iconCounter;
        /// <summary>
        /// Compared against countCycle, so it counts DoWork calls and not minutes. For example,
        /// localrrs_period 5 gives 10 calls between cloud pulls.
        /// </summary>
        private int forceSync = 10; //in seguito nello start verrà impostato al valore letto in DB
        /// <summary>
        /// Compared against countCycleForLongIntervalOperation. Both the deleted-patient, agenda
        /// and prescription jobs and the retries of Start while disabled use this threshold.
        /// </summary>
        private int longInterval_forceSync = 20; //in seguito nello start verrà impostato al valore letto in DB
        /// <summary>
        /// Counts DoWork calls since the last queueing of cloud pulls. It grows on every call,
        /// including calls skipped by plugin_execution_count.
        /// </summary>
        private int countCycle;
        /// <summary>
        /// Counts DoWork calls since the last long-interval job. It is reset only when that job
        /// runs or when a disabled or first-sending retry happens.
        /// </summary>
        private int countCycleForLongIntervalOperation;
        /// <summary>
        /// Counts calls since DoWork last ran its body, and is checked against
        /// plugin_execution_count.
        /// </summary>
        private int countCyclePlugin;
        /// <summary>
        /// DoWork reads this value again from the properties store on every call. It sets both how
        /// often the body runs and whether _process_patients drains the queue fully (value 1) or
        /// pops just one row per user.
        /// </summary>
        private int plugin_execution_count = 1; //default vale 1
        /// <summary>
        /// Raw stored credential string, split on '|' into user and encrypted password. The
        /// credential-rejection handlers clear it, and DoWork then disables sync.
        /// </summary>
        private string credenziali_rrs_utente_collegato = string.Empty;
        private string rrs_user_utente_collegato = string.Empty;
        private string rrs_pwd_utente_collegato = string.Empty;
        /// <summary>
        /// Key is the user id whose token is used and Value is its backend username. For a doctor
        /// it is the doctor's own id and username; for other users it is the first associated
        /// titolare with sync enabled.
        /// </summary>
        private KeyValuePair<string, string> backend_owner;
        /// <summary>
        /// Proxy read once in Start and given to every Sync instance the plugin builds.
        /// </summary>
        private System.Net.WebProxy proxy = null;
        private bool _stopPlugin = false;
        /// <summary>
        /// Size of the worker pool. _process_task_with_bw blocks while all of the workers are busy.
        /// </summary>
        private static int maxThreads = 20;
        private BackgroundWorker[] threadArray = new BackgroundWorker[maxThreads];
        /// <summary>
        /// Rebuilt on each Start: first the doctor's own entry, then associated titolari and their
        /// substitutes and collaborators. Worker threads read it to find a patient's owner and that
        /// owner's token.
        /// </summary>
        private List<UserInfoForSyncro> usersInfoForSyncro = new List<UserInfoForSyncro>();
        /// <summary>
        /// Fallback token and username cache filled by VerifyAndRenewTokenJWT. GetParam reads it
        /// only when the session parameters have no value for the key.
        /// </summary>
        private Dictionary<string, string> localParams = new Dictionary<string, string>();

        /// <summary>
        /// Read once in Init. When true, Start and DoWork skip cloud pulls, the sending and
        /// discharge token setup and the long-interval jobs.
        /// </summary>
        private bool _isPostazioneH12 = false;

        /// <summary>
        /// Read once in Init. It turns on the prescription sync in _sync_user and
        /// _syncPrescription.
        /// </summary>
        private bool _isSyncPrescriptionsEnabled = false;

        /// <summary>
        /// Returns the control created in Init, so it is null before Init or if creating the
        /// control failed.
        /// </summary>
        public override UserControl MainInterface
        {
            get
            {
                return _mainInterface;
            }
        }
        /// <summary>
        /// Handles the control's buttons. Enable and disable only switch _stopPlugin and the status
        /// colour. Force calls DoWork directly from this handler, outside the host's normal timing.
        /// </summary>
        void c_ActionFired(object sender, ctrlMainArgs e)
        {
            if (e.OperationType == ControlAction.enable)
            {
                _SetVisualStatus(Color.Lime);
                // With _stopPlugin false, DoWork drains the sync_queue again at its next run.
                _stopPlugin = false;
            }
            else if (e.OperationType == ControlAction.disable)
            {
                _SetVisualStatus(Color.Gray);
                // DoWork still runs its cloud pulls and long-interval jobs while stopped; only
                // queue draining and the startnewsync check are skipped.
                _stopPlugin = true;
            }
            else if (e.OperationType == ControlAction.force)
            {
                DoWork();
            }
        }
        /// <summary>
        /// Connection parameters supplied by the host. Nearly every DAO and Sync instance in this
        /// class is built from them.
        /// </summary>
        public override DBConnectionParams Connection
        {
            get;
            set;
        }
        /// <summary>
        /// Logged-in user supplied by the host. Its Tipo chooses between the doctor paths and the
        /// collaborator paths throughout.
        /// </summary>
        public override Beans.ACNUser User
        {
            get;
            set;
        }
        public override IPluginHost Host
        {
            get
            {
                return myHost;
            }
            set
            {
                myHost = value;
            }
        }

        /// <summary>
        /// Sets the status colour on the control. Exceptions are swallowed, so a missing or wrong
        /// control type never interrupts synchronisation.
        /// </summary>
        private void _SetVisualStatus(Color c)
        {
            try
            {
                ((ctrlMain)_mainInterface).SetStatus(c);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes a status message; backColor is a colour name such as SystemColors.Control.Name.
        /// Like _SetVisualStatus, it ignores any UI failure.
        /// </summary>
        private void _SetVisualMessage(string message, string backColor = null)
        {
            try
            {
                ((ctrlMain)_mainInterface).write_message(message, backColor);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Resets two machine-wide registry values, reads the workstation flags, builds the worker
        /// pool and configures logging before reading assembly metadata and creating the UI
        /// control. The pool must exist before Start, which queues work right away.
        /// </summary>
        protected override void Init()
        {
            // Opened writable, and each value is overwritten only when it already exists; a
            // missing key or value is left alone.
            RegistryKey rrk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Elvetia-Dedalus", true);
            if (rrk != null && rrk.GetValue("localrrs") != null)
            {
                rrk.SetValue("localrrs", "");
            }

            rrk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Elvetia-Dedalus\Gestore_Invio_Ricezione", true);
            if (rrk != null && rrk.GetValue("Millewin_Extended_Enable") != null)
            {
                rrk.SetValue("Millewin_Extended_Enable", "-1");
            }

            _isPostazioneH12 = GenericUtils.IsPostazioneH12();
            _isSyncPrescriptionsEnabled = GenericUtils.IsSyncPrescriptionsEnabled();

            // Creates the workers first, so _process_task_with_bw and WaitBw never see empty slots
            // unless FinalizeBackgoundWorkers has run.
            InitializeBackgoundWorkers();
            ImpostaLog();
            try
            {
                // Name, description, author and version come from the assembly attributes. A
                // failure here is only logged, which can leave _mainInterface null; the visual
                // helpers tolerate that.
                Utility.AssemblyInfoHelper ai = new Utility.AssemblyInfoHelper(typeof(Plugin));
                _name = ai.Title;
                _description = ai.Description;
                _author = ai.Company;
                _version = ai.AssemblyVersion;
                _mainInterface = new ctrlMain();
                ((ctrlMain)_mainInterface).ActionFired += new ctrlMain.controActionEventHandler(c_ActionFired);
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex);
                LoggerAssistenza.Error(ex);
            }
        }

        private void ImpostaLog()
        {
            // Configures log4net for the whole AppDomain from LogCfg\SyncClient_log.xml under the
            // application base directory. Loggers created after this pick up that configuration.
            log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LogCfg"), "SyncClient_log.xml")));
            LoggerAppQueue = LogManager.GetLogger("sync_app_queue");
        }

        /// <summary>
        /// Loads the logged-in user's stored credential string, which Start then splits and
        /// decrypts.
        /// </summary>
        private void InitSyncEnvironment()
        {
            using (MilleDbStorage db = new MilleDbStorage(Connection))
            {
                credenziali_rrs_utente_collegato = db.GetCredenzialiRRSNet(this.User.IdMw.IdStr);
            }
        }

        /// <summary>
        /// Chooses the backend owner and gets that owner's JWT token. Only the user's type and the
        /// logged-in credentials held in fields affect the result.
        /// </summary>
        private string VerifyCredentialsByGetTokenMethod(SyncClient.Sync client, string rrs_user, string rrs_pwd, System.Net.WebProxy proxy, IdMwUser idMwUser)
        {
            try
            {
                // A user who is not a doctor has no backend account of their own, so the token of
                // the first associated titolare with sync enabled is used.
                if (this.User.Tipo != Eu.Teltaza.MilleCommons.Beans.TipoUtente.Medico)
                {
                    //Verifico il titolare associato che effettua la sincronizzazione tra quelli associati che abbiano la sync abilitata
                    backend_owner = SyncUtils.FirstAssociatedWithSyncEnabled(this.User.IdMw.IdStr, this.User.TitolariAssociati, Connection);
                }
                else
                {
                    // A doctor is their own backend owner, with the decrypted username as the
                    // backend name.
                    backend_owner = new KeyValuePair<string, string>(this.User.IdMw.IdStr, rrs_user);
                }

                return VerifyAndRenewTokenJWT(backend_owner.Key, backend_owner.Value);
            }
            catch (Exception ex)
            {
                // Rethrown so that the catch in Start marks sync as disabled.
                throw ex;
            }
        }

        /// <summary>
        /// Gets a valid token for the given owner through SyncUtils, authenticating with the
        /// logged-in user's credentials. It caches the token and username in localParams under keys
        /// built from the owner id; for example, owner "123" gives "SyncML_JWTToken_123". Callers
        /// then build their Sync instance from GetToken and GetOwnerForBackend.
        /// </summary>
        private string VerifyAndRenewTokenJWT(string backend_owner_userid, string backend_owner_username)
        {
            string JWT_Token;
            try
            {
                JWT_Token = SyncUtils.VerifyAndRenewTokenJWT(backend_owner_userid, backend_owner_username, rrs_user_utente_collegato, rrs_pwd_utente_collegato, this.User.IdMw.IdStr, Connection, proxy);
                PutLocalParams("SyncML_JWTToken_" + backend_owner_userid, JWT_Token);
                PutLocalParams("SyncML_UserName_" + backend_owner_userid, backend_owner_username);
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                LoggerAssistenza.Error("Ricevuto errore su _verifica_credenziali: " + ex);
                // Rethrown after logging, so a worker's _process_patient or the calling Start
                // decides how to recover.
                throw ex;
            }
            return JWT_Token;
        }

        /// <summary>
        /// Resets queue rows of type "P" for all users through SyncQueueDao.Reset, with a minute
        /// interval read from the properties store. Errors are only logged because this runs at
        /// startup and on every long-interval tick.
        /// </summary>
        private void ResetPatientsStatusToN()
        {
            try
            {
                using (SyncQueueDao sqd = new SyncQueueDao(Connection))
                {
                    int lastChangeInterval;
                    // An unparsable or missing value leaves 0, which falls to the default of 10
                    // minutes below.
                    int.TryParse((string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "SyncML_MinuteCheckPatientsStatusP"), out lastChangeInterval);
                    if (lastChangeInterval == 0)
                    {
                        lastChangeInterval = 10;
                    }
                    sqd.Reset(String.Empty, "P", lastChangeInterval);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Prepares everything DoWork needs. It resets queue state, reads the cycle intervals, gets
        /// credentials and a token, sets up the doctor's sending and discharge tokens, pulls user
        /// data and builds the users list. It then queues cloud pulls, handles guest patients and
        /// finally calls base.Start. DoWork calls it again when sync is disabled, so every step
        /// must be safe to repeat.
        /// </summary>
        public override void Start()
        {
            try
            {
                // The global reset uses the configured interval; the second call resets the
                // current user's rows with interval 0.
                ResetPatientsStatusToN();
                using (SyncQueueDao sqd = new SyncQueueDao(Connection))
                {
                    sqd.Reset(this.User.IdMw.IdEsa, "P", 0);
                }

                LoggerAssistenza.Debug("Pre_start:" + DateTime.Now.ToString());
                _SetVisualStatus(Color.Gray);
                plugin_execution_count = 1;
                // Writes 1 back to the properties store, so every Start resets the execution count
                // DoWork reads on each call.
                ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "syncml_execution_count", plugin_execution_count.ToString());
                // Cleared so that a restart from DoWork does not add the same users twice.
                usersInfoForSyncro.Clear();

                string temp = null;
                temp = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "localrrs_period");
                int lrrs_period = 5; //valore iniziale di 5 minuti
                if (!string.IsNullOrEmpty(temp))
                {
                    // The stored value is rounded to whole minutes and doubled into cycles. For
                    // example, "2.6" becomes 3 and then forceSync 6. Text that is not a number
                    // throws into the outer catch, and an empty value keeps the previous
                    // forceSync.
                    lrrs_period = Convert.ToInt16(Math.Round(Convert.ToDouble(temp)));
                    if (lrrs_period == 0)
                    {
                        forceSync = 10; //valore di 10 minuti nel caso le db non sia stato aggioranto prima del setup
                    }
                    else
                    {
                        forceSync = lrrs_period * 2; //valore minuti x 2 perchè il cilco del plugin dura 30 sec
                    }
                }

                LoggerAssistenza.Info("minuti tra una sincronizzazione from server e l'altra: " + lrrs_period.ToString());

                temp = null;
                temp = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "localrrs_longinterval_period");
                int lrrs_longinterval_period = 10; //valore iniziale di 10 minuti
                if (!string.IsNullOrEmpty(temp))
                {
                    // Same conversion as above; for example, 10 minutes becomes 20 cycles for
                    // longInterval_forceSync.
                    lrrs_longinterval_period = Convert.ToInt16(Math.Round(Convert.ToDouble(temp)));
                    if (lrrs_longinterval_period == 0)
                    {
                        longInterval_forceSync = 20; //valore di 20 minuti nel caso le db non sia stato aggioranto prima del setup
                    }
                    else
                    {
                        longInterval_forceSync = lrrs_longinterval_period * 2; //valore minuti x 2 perchè il cilco del plugin dura 30 sec
                    }
                }

                LoggerAssistenza.Info("minuti tra una sincronizzazione PatientDeleted from client e l'altra: " + lrrs_longinterval_period.ToString());

                proxy = DAO.MillepatPorting.GetProxy(Connection);
                LoggerAssistenza.Debug("connection string " + Connection.ConnectionString());

                InitSyncEnvironment();

                // Empty parts are dropped, so at least two non-empty parts (username, encrypted
                // password) are needed. With fewer, no worker is built and _sync_enabled keeps its
                // previous value.
                string[] credenziali_rrs = credenziali_rrs_utente_collegato.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                rrs_user_utente_collegato = string.Empty;
                rrs_pwd_utente_collegato = string.Empty;
                LoggerAssistenza.Debug("credenziali_rrs splitate " + credenziali_rrs.Length.ToString());

                gettoni last_token = null;
                tokenPatientSending_UtenteLoggato = null;

                if (credenziali_rrs.Length >= 2)
                {
                    rrs_user_utente_collegato = credenziali_rrs[0];
                    rrs_pwd_utente_collegato = Utility.Deda32W0.rrs_pwd_decrypt(credenziali_rrs[1]);
                    // This first instance uses only the plain credentials and is replaced by a
                    // token-based one once the owner's token is known.
                    _syncWorker = new SyncClient.Sync(Connection, rrs_user_utente_collegato, rrs_pwd_utente_collegato);
                    _syncWorker.webproxy = proxy;

                    try
                    {
                        string JWT_Token = VerifyCredentialsByGetTokenMethod(_syncWorker, rrs_user_utente_collegato, rrs_pwd_utente_collegato, proxy, this.User.IdMw);
                        // An empty token counts as failure, and the else branch discards the
                        // worker.
                        _sync_enabled = !string.IsNullOrEmpty(JWT_Token);
                        if (_sync_enabled)
                        {
                            // Rebuilt with the token and the backend owner, so every later call
                            // through _syncWorker acts for that owner.
                            _syncWorker = new SyncClient.Sync(Connection, JWT_Token, rrs_user_utente_collegato, rrs_pwd_utente_collegato,
                                        backend_owner.Value, proxy, backend_owner.Key);

                            LoggerAssistenza.Debug("credenziali_rrs verificate correttamente " + credenziali_rrs.Length.ToString());

                            // Only a doctor owns patients here, so only a doctor gets the sending
                            // and discharge tokens, an entry in usersInfoForSyncro and the initial
                            // user pull.
                            if (this.User.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Medico)
                            {
                                if (!_isPostazioneH12)
                                {
                                    bool disableForFirstSending = false;

                                    tokenPatientSending_UtenteLoggato = _syncWorker.FindLastPatientSendingToken(this.User.IdMw.IdStr);
                                    if (tokenPatientSending_UtenteLoggato == null)
                                    {
                                        //non è presente alcun token di tipo 7E (ovvero il punto di inzio per l'invio dei propri pazienti)
                                        LoggerAssistenza.Debug("Non è presente un token di tipo 7E (invio pazienti) per lo user: " + this.User.RrsnetUsername + " - " + this.User.IdMw.IdStr);
                                        LoggerAssistenza.Debug("Verifico se è presente un token di tipo 1E (ovvero il medico stava sincronizzando con RRSNET e prendo l'ultima data in cui ha inviato i dati utente) per usarlo come punto di inzio per l'invio dei pazienti");

                                        // The doctor's CLIENT-side titolare token from an earlier
                                        // user-level sync is used as the starting point for
                                        // patient sending.
                                        var last_sync_token = _syncWorker.FindLastSyncTokenForUser(SyncMLLibCommon.SyncSide.CLIENT, this.User.IdMw.IdStr, TipoGettone.Titolare, false);

                                        if (last_sync_token != null)
                                        {
                                            //utilizzo il gettone della sincronizzazione del medico come punto di inizio per l'invio pazienti
                                            LoggerAssistenza.Debug("Trovato Token di tipo 1E (E in locale), imposto patientSendingToken (7E) a: " + last_sync_token.time_rilascio.ToString());
                                            // No existing token object is passed, and the time
                                            // comes from the titolare token found above.
                                            _syncWorker.UpdatePatientSendingToken(this.User.IdMw.IdStr, null, last_sync_token.time_rilascio);

                                            //elimino i pazienti inseriti come inizio dallo scarico pazienti
                                            using (SyncQueueDao sqdao = new SyncQueueDao(Connection))
                                            {
                                                // This user's queued patients are removed first, so
                                                // that CheckAndSyncLocalPatientsToCloud can queue
                                                // again those changed since the new sending token.
                                                sqdao.DeletePatientsByPa_Medi(this.User.IdMw);
                                            }
                                            //cerco e aggiungo pazienti locali da sincronizzare con debug avanzato
                                            CheckAndSyncLocalPatientsToCloud();
                                        }
                                        else
                                        {
                                            //non è presente neanch un gettone di tipo 1E
                                            //attivazione primo invio e presentazione della schermata di avviso
                                            LoggerAssistenza.Debug("Token di tipo 1E non presente");
                                            disableForFirstSending = true;
                                        }
                                    }
                                    // Set only when neither a sending token nor a titolare token
                                    // exists. The plugin then stays disabled unless the database
                                    // has no own patients and the user agrees to download them.
                                    if (disableForFirstSending)
                                    {
                                        string firstSendingErrorMessage = "Plugin sincronizzazione disabilitato in attesa del primo invio." + Environment.NewLine +
                                                            "Procedere al primo invio tramite la 'Centrale di Controllo'";
                                        int nPatients = 0;
                                        using (MilleDbStorage db = new MilleDbStorage(Connection))
                                        {
                                            nPatients = db.GetPatientCodeListFromUser(this.User.IdMw.IdStr).Count;
                                        }
                                        // The download offer appears only with zero local
                                        // patients. Answering Yes sets the sending token to server
                                        // time, and startup goes on to the discharge-token setup.
                                        if (nPatients == 0)
                                        {
                                            if (TopMostMessageBox.Show("Non sono presenti pazienti propri sul DB a cui sei collegato." + Environment.NewLine +
                                                    "Vuoi scaricarli dal Cloud?" + Environment.NewLine + Environment.NewLine +
                                                    "(Rispondendo di no lo scarico verrà riproposto al prossimo avvio di millewin)", "QueueConsumer",
                                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                            {
                                                _syncWorker.UpdatePatientSendingToken(this.User.IdMw.IdStr, null, RealTime());
                                                disableForFirstSending = false;
                                            }
                                        }

                                        // Returning here skips base.Start and leaves _sync_enabled
                                        // false. DoWork then calls Start again every
                                        // longInterval_forceSync cycles, so the first-send check
                                        // is repeated on each retry.
                                        if (disableForFirstSending)
                                        {
                                            ((ctrlMain)_mainInterface).enableButton(false);
                                            OnNotify(new NotifyArgs(NotifyType.Info, "Queue Consumer", firstSendingErrorMessage));
                                            LoggerAssistenza.Debug("Plugin sincronizzazione disabilitato in attesa del primo invio da questa postazione");
                                            _SetVisualMessage("Plugin sincronizzazione disabilitato in attesa del primo invio da questa postazione");
                                            _sync_enabled = false;
                                            return;
                                        }
                                    }

                                    /* VERIFICA PER LO SCARICO PAZIENTI */
                                    last_token = _syncWorker.FindLastPatientDischargeToken(this.User.IdMw.IdStr);
                                    if (last_token == null)
                                    {
                                        //Se last_token è null non è presente alcun token di tipo 7R (ovvero il punto di inzio per lo scarico pazienti)
                                        LoggerAssistenza.Debug("Non è presente un token di tipo 7R (scarico pazienti) per lo user: " + this.User.RrsnetUsername + " - " + this.User.IdMw.IdStr);

                                        // Built in memory and then saved through
                                        // UpdatePatientDischargeToken. Its time is taken from the
                                        // SERVER-side titolare token, or 1900-01-01 when there is
                                        // none, so the first cloud pull collects every patient
                                        // changed after that date.
                                        last_token = MilleDbStorage.GetNewToken(this.User.IdMw.IdStr, "E", TipoGettone.SendDischargePatients);
                                        var last_sync_token = _syncWorker.FindLastSyncTokenForUser(SyncMLLibCommon.SyncSide.SERVER, this.User.IdMw.IdStr, TipoGettone.Titolare, false);

                                        LoggerAssistenza.Debug("Verifico se è presente un token di tipo 1R (R in locale) per usarlo come punto di inzio per lo scarico dei pazienti");

                                        if (last_sync_token != null)
                                        {
                                            LoggerAssistenza.Debug("Trovato Token di tipo 1R, imposto patientDischargeToken (7R) a: " + last_sync_token.time_rilascio.ToString());
                                            last_token.time_rilascio = last_sync_token.time_rilascio;
                                        }
                                        else
                                        {
                                            LoggerAssistenza.Debug("Token di tipo 1R non presente, tutti i pazienti saranno scaricati dl server per importare eventuali modifiche");
                                            last_token.time_rilascio = new DateTime(1900, 1, 1);
                                        }

                                        _syncWorker.UpdatePatientDischargeToken(this.User.IdMw.IdStr, last_token, last_token.time_rilascio);
                                    }
                                }
                                else
                                {
                                    // On an H12 workstation a new token is created but not saved,
                                    // and only fills the user entry.
                                    last_token = MilleBridge.MilleDbStorage.GetNewToken(this.User.IdMw.IdStr, "E", TipoGettone.SendDischargePatients);
                                }

                                UserInfoForSyncro uifs = new UserInfoForSyncro();
                                uifs.IdUser = this.User.IdMw;
                                uifs.TipoUtente = this.User.Tipo;
                                // The discharge token becomes the entry's Token;
                                // _get_patient_from_cloud moves its time_rilascio forward after
                                // each successful pull.
                                uifs.Token = last_token;
                                uifs.SyncEnabled = true;
                                usersInfoForSyncro.Add(uifs);
                                // Pulls user-level data from the cloud. Its result overwrites
                                // _sync_enabled, which the block below checks.
                                this._sync_user(true);
                            }
                            _SetVisualMessage(string.Empty);
                        }
                        else
                        {
                            // Discarded so that _sync_user, _syncPatientDeleted and _syncAgenda
                            // cannot act with an unauthenticated instance.
                            _syncWorker = null;
                            Logger.Error("Inizializzazione plugin fallita.");
                            LoggerAssistenza.Error("Inizializzazione plugin fallita.");
                            _SetVisualMessage("Inizializzazione plugin fallita.");
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the token check or the token setup disables sync, but
                        // Start still continues to base.Start below.
                        _syncWorker = null;
                        _sync_enabled = false;
                        Logger.Error("Inizializzazione plugin fallita. " + ex.Message);
                        LoggerAssistenza.Error("Inizializzazione plugin fallita. " + ex.Message);
                        Logger.Error(ex);
                        LoggerAssistenza.Error(ex);
                        _SetVisualMessage("Inizializzazione plugin fallita. " + ex.Message);
                    }
                }

                if (_sync_enabled)
                {
                    if (this.User.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Medico)
                    {
                        // last_token is always set for a doctor here, because both the H12 and the
                        // normal branches assign it unless Start returned early.
                        SetLastOperationTimeMessage(tokenPatientSending_UtenteLoggato, last_token.time_rilascio);
                    }

                    using (SyncQueueDao sqdao = new SyncQueueDao(Connection))
                    {
                        sqdao.Reset(this.User.IdMw.IdEsa);
                    }
                    try
                    {
                        // A failure while building the associated users is logged only; the
                        // doctor's own entry is already in the list.
                        GetInfoToSyncAssociatedPatients();
                    }
                    catch (System.Exception ex)
                    {
                        Logger.Error("Errore nella preparazione dati per sincronizzare utenti associati: " + ex);
                        LoggerAssistenza.Error("Errore nella preparazione dati per sincronizzare utenti associati: " + ex);
                    }

                    if (!_isPostazioneH12)
                    {
                        // One PushQueueElement task per enabled user, each running
                        // _get_patient_from_cloud on a worker.
                        foreach (UserInfoForSyncro uifs in usersInfoForSyncro)
                        {
                            if (uifs.SyncEnabled)
                            {
                                SyncTask tpush = new SyncTask(SyncTaskType.PushQueueElement);
                                tpush.Data = uifs;
                                _process_task_with_bw(tpush);
                            }
                        }
                    }
                    _sync_patient_ospiti();
 
                    // Asks the host to track this plugin by name in its list for closing.
                    OnSendMessage(new SendMessageArgs("ADD_PLUGIN_TO_LIST_FOR_CLOSE|" + _name));
                }

                // Reached even when sync is disabled, so the host keeps calling DoWork, which
                // retries Start.
                base.Start();

                if(this.User.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Medico)
                {
                    // Only a doctor's credentials are checked for a running first sending; while
                    // it is true, DoWork does nothing else.
                    verificaPrimoInvio = PrimoInvioInCorso();
                }
                else
                {
                    verificaPrimoInvio = false;
                }

                if (_sync_enabled)
                {
                    if (!verificaPrimoInvio)
                    {
                        _SetVisualStatus(Color.Lime);
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                LoggerAssistenza.Error(ex);
                // The failure message is shown only when sync never got enabled, and the exception
                // is then rethrown to the caller.
                if (!_sync_enabled)
                {
                    _SetVisualMessage("Inizializzazione plugin fallita. " + ex.Message);
                }
                throw ex;
            }
        }

        /// <summary>
        /// Shows the last send and last download times. The send time is the later of the database
        /// maximum for this doctor and the token; for example, database 10:00 and token 09:30 show
        /// 10:00. A null database value fails the comparison and so shows the token time.
        /// </summary>
        private void SetLastOperationTimeMessage(gettoni tokenPatientSending, DateTime? tokenPatientDischargeTime)
        {
            string message = string.Empty;
            try
            {
                if (tokenPatientSending != null)
                {
                    using (MilleDbStorage storage = new MilleDbStorage(Connection))
                    {
                        DateTime? maxTokenSenging = storage.GetMaxGettonePazientiPerMedico(User.IdMw.IdStr, "E");
                        maxTokenSenging = ((maxTokenSenging > tokenPatientSending.time_rilascio) ? maxTokenSenging : tokenPatientSending.time_rilascio);
                        message = "Ultimo invio: " + Environment.NewLine + maxTokenSenging.Value.ToString("dd/MM/yyyy HH:mm:ss") + Environment.NewLine + Environment.NewLine; ;
                    }
                }

                if (tokenPatientDischargeTime != null)
                {
                    // Appended after the send block, so the message can hold either part, both or
                    // neither.
                    message = message + "Ultimo scarico: " + Environment.NewLine + tokenPatientDischargeTime?.ToString("dd/MM/yyyy HH:mm:ss");
                }

                if (!string.IsNullOrEmpty(message))
                {
                    // Cleared first and then written with the system control colour name as
                    // background.
                    _SetVisualMessage(string.Empty);
                    _SetVisualMessage(message, SystemColors.Control.Name);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Timestamps for tokens and queue rows come from the SOAP time service rather than the
        /// local clock.
        /// </summary>
        private DateTime RealTime()
        {
            return SoapBaseClient.time_sync2_RealTime(string.Empty);
        }

        /// <summary>
        /// Builds one usersInfoForSyncro entry per associated titolare and per substitute or
        /// collaborator found through the doctor's figures. Only doctors can become SyncEnabled,
        /// and only when sync is enabled in the database, the stored credentials have a username, a
        /// token can be obtained and a discharge token exists. A token exception returns from the
        /// whole method, so users later in the list get no entry.
        /// </summary>
        private void GetInfoToSyncAssociatedPatients()
        {
            LoggerAssistenza.Debug("GetInfoToSyncAssociatedPatients - Caricamento info utenti associati...");
            string msgPrimoInvioFoAssociati = String.Empty;

            List<IUser> mwUsers = new List<IUser>();

            // Titolari are looked up by fiscal code, with a new UserAdapter for each lookup.
            foreach (string stitolare in this.User.TitolariAssociati)
            {
                using (UserAdapter ud = new UserAdapter(Connection))
                {
                    mwUsers.Add(ud.GetUserFromCF(stitolare));
                }
            }

            //Aggiungo in memoria sostituti e collaboratori del medico
            CaricaSostitutiCollaboratoriDaFigure(this.User.IdMw, mwUsers);

            foreach (IUser mwUser in mwUsers)
            {
                // Placeholder built with the logged-in credentials, used only to request the
                // token; it is rebuilt with the token further down.
                Sync newSync = new Sync(Connection, rrs_user_utente_collegato, rrs_pwd_utente_collegato);
                newSync.webproxy = proxy;

                bool userSync = false;
                gettoni userToken = null;

                if (mwUser.Tipo == TipoUtente.Medico)
                {
                    string credenziali_rrs = string.Empty;

                    using (MilleDbStorage db = new MilleDbStorage(Connection))
                    {
                        if (db.IsSyncEnabled(mwUser.IdMw.IdStr, userSync))
                        {
                            credenziali_rrs = db.GetCredenzialiRRSNet(mwUser.IdMw.IdStr);
                            // Even a credential string without a password counts, because only the
                            // username is needed to request a token for this doctor.
                            if (!string.IsNullOrEmpty(credenziali_rrs) && credenziali_rrs.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Length >= 1)
                            {
                                userSync = true;
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(credenziali_rrs) && mwUser.Tipo == TipoUtente.Medico)
                                {
                                    msgPrimoInvioFoAssociati = msgPrimoInvioFoAssociati + "- " + mwUser.Nome + " " + mwUser.Cognome + Environment.NewLine;
                                }
                                userSync = false;
                            }
                        }
                    }

                    if (userSync)
                    {
                        int ign = 0;
                        // The username is the first non-empty part of that doctor's stored
                        // credentials.
                        string userName = credenziali_rrs.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries)[0];

                        try
                        {
                            LoggerAssistenza.Debug("GetInfoToSyncAssociatedPatients: recupero token per utente '" + userName + "' ");
                            // A token already held in the session parameters is reused, and a new
                            // one is requested only when that entry is empty. An empty reply marks
                            // the user as not syncing.
                            if (string.IsNullOrWhiteSpace(MW_SessionParams.Get("SyncML_JWTToken_" + mwUser.IdMw.IdStr)))
                            {
                                var token = newSync.GetTokenJWT(userName, rrs_user_utente_collegato, rrs_pwd_utente_collegato, out ign);
                                if (!string.IsNullOrEmpty(token)) 
                                {
                                    MW_SessionParams.Put("SyncML_JWTToken_" + mwUser.IdMw.IdStr, token);
                                    MW_SessionParams.Put("SyncML_UserName_" + mwUser.IdMw.IdStr, userName);
                                }
                                else
                                {
                                    userSync = false;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Detects rejected credentials from the message text. Because the
                            // token was requested with the logged-in user's credentials, the
                            // logged-in user's stored password is cleared, and DoWork disables
                            // sync at its next run.
                            if (ex.Message.ToLower().Contains("password scaduta") ||
                                ex.Message.ToLower().Contains("password invalida") ||
                                ex.Message.ToLower().Contains("credenziali bloccate"))
                            {
                                using (MilleDbStorage db = new MilleDbStorage(Connection))
                                {
                                    db.SetCredenzialiRRSNet(this.User.IdMw.IdStr, rrs_user_utente_collegato, string.Empty);
                                }
                                credenziali_rrs_utente_collegato = string.Empty;
                            }
                            userSync = false;
                            LoggerAssistenza.Error("GetInfoToSyncAssociatedPatients: recupero token per utente '" + userName + "' : " + ex.Message);
                            return;
                        }

                        if (userSync)
                        {
                            try
                            {
                                VerifyAndRenewTokenJWT(mwUser.IdMw.IdStr, GetOwnerForBackend(mwUser.IdMw.IdStr));
                                newSync = new Sync(Connection, GetToken(mwUser.IdMw.IdStr), rrs_user_utente_collegato, rrs_pwd_utente_collegato, GetOwnerForBackend(mwUser.IdMw.IdStr), proxy, mwUser.IdMw.IdStr);
                                // A doctor without a discharge token stays disabled, because
                                // _get_patient_from_cloud reads Token.time_rilascio as its start
                                // date.
                                userToken = newSync.FindLastPatientDischargeToken(mwUser.IdMw.IdStr);
                            }
                            catch (Exception ex)
                            {
                                userToken = null;
                                LoggerAssistenza.Error(this, ex);
                            }
                            if (userToken == null)
                            {
                                userSync = false;
                            }
                        }
                    }
                }

                // Every user gets an entry, enabled or not, so _process_patient can find a
                // patient's owner and decide to drop rows of owners who do not sync.
                UserInfoForSyncro uifs = new UserInfoForSyncro();
                uifs.IdUser = mwUser.IdMw;
                uifs.TipoUtente = mwUser.Tipo;
                uifs.Token = userToken;
                uifs.SyncEnabled = userSync;
                usersInfoForSyncro.Add(uifs);
                LoggerAssistenza.Debug("Aggiunto utente '" + mwUser.IdMw.IdStr + "'");
            }

            LoggerAssistenza.Debug("Aggiunti : " + (usersInfoForSyncro.Count - 1).ToString() + " utenti");
        }

        /// <summary>
        /// Adds every figure of the doctor who is not a doctor and is not already in the list,
        /// matched with IdMw.Equals against the figure's CodiceUtente. Doctor figures are skipped
        /// because titolari come from TitolariAssociati.
        /// </summary>
        public void CaricaSostitutiCollaboratoriDaFigure(IdMwUser idMedico, List<IUser> mwUsers)
        {
            //Aggiungo in memoria sostituti e collaboratori del medico
            using (MilleBridge.MilleDbStorage afd = new MilleBridge.MilleDbStorage(Connection))
            {
                List<Figura> figure = afd.GetFigureFromMedico(idMedico);
                foreach (Figura fig in figure)
                {
                    if (fig.TipoUtente != TipoUtente.Medico)
                    {
                        if (mwUsers.Find((u) => u.IdMw.Equals(fig.CodiceUtente)) == null)
                        {
                            using (UserAdapter ud = new UserAdapter(Connection))
                            {
                                mwUsers.Add(ud.GetUserFromId(fig.CodiceUtente.IdStr));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Metodo di sincronizzazione pazienti ospiti
        /// il sistema prima cerca le info dei medici ospiti e i pazienti associati
        /// copia nella sync_queue i pazienti presenti in locale attribuendo il codice del medico ospite nel campo userid
        /// in modo da essere riconosciuti nello scarico dallo SyncWorker
        /// </summary>
        private void _sync_patient_ospiti()
        {
            // Runs once per Start. It sends guest users' patients to the cloud and deletes them
            // locally, then deletes guest users who have no patients left. Any error is logged at
            // debug level and ends the pass.
            try
            {
                LoggerAssistenza.Info("*** Inizio Sincronizzazione Utenti Ospite. " + DateTime.Now.ToString() + " ***");

                using (MilleDbStorage db = new MilleDbStorage(Connection))
                {
                    List<string> medociOspiti = new List<string>();

                    List<users> listMedOspiti = db.LoadUsersOspiti();

                    foreach (var guestUser in listMedOspiti)
                    {
                        medociOspiti.Add(guestUser.userid);
                    }

                    LoggerAssistenza.Info("*** Utenti Ospiti Presenti: " + medociOspiti.Count.ToString() + " " + string.Join(", ", medociOspiti.ToArray()) + " ***");

                    if (medociOspiti?.Count > 0)
                    {
                        // Loads every local patient whose pa_medi is one of the guest user ids.
                        List<pazienti_nos02> pazienti = db.LoadPatientsFromPaMedi(medociOspiti);

                        LoggerAssistenza.Info("*** " + pazienti.Count.ToString() + " Pazienti trovati per gli utenti ospiti " + string.Join(", ", medociOspiti.ToArray()));
                        foreach (pazienti_nos02 pnos02 in pazienti)
                        {
                            // A user who is not a doctor has no own backend owner, so the shared
                            // _syncWorker is given the account of an enabled associated doctor
                            // linked to the guest through figures. This changes
                            // _syncWorker.User_Info for later calls as well.
                            if (this.User.Tipo != TipoUtente.Medico)
                            {
                                //recupero utente per l'invio dei pazienti ospite
                                IUser user = GetUserToSyncGuestPatient(new IdMwUser(pnos02.pa_medi), db, pnos02.codice);
                                if (user is null)
                                {
                                    //se nessuno dei medici associati è scarico, il paziente verrà sincronizzato al prossimo avvio da un medico associato
                                    continue;
                                }
                                _syncWorker.User_Info = user;
                            }

                            //aggiorno il gettone solo al primo invio, perchè dopo vengono aggiornati in automatico dallo SyncWorker
                            _sync_patient_ospite(pnos02, true, _syncWorker);
                        }
                        LoggerAssistenza.Info("*** Tutti i pazienti di utenti ospiti sono stati gestiti.");

                        // Each guest is checked in its own try, so one failed deletion does not
                        // stop the rest. A guest is deleted only when no patient still points to
                        // it.
                        foreach (var ospite in listMedOspiti)
                        {
                            try
                            {
                                List<string> medici = new List<string>();
                                medici.Add(ospite.userid);
                                pazienti = db.LoadPatientsFromPaMedi(medici);
                                if (pazienti.Count == 0)
                                {
                                    LoggerAssistenza.Info("*** Cancellazione medico ospite " + ospite.userid);
                                    db.DeleteUser(ospite.userid);
                                    LoggerAssistenza.Info("*** Cancellazione medico ospite avvenuta con successo");
                                }
                                else
                                {
                                    LoggerAssistenza.Warn("*** Il medico con codice " + ospite.userid + " ha ancora pazienti, impossibile cancellarlo");
                                }
                            }
                            catch (Exception ex)
                            {
                                LoggerAssistenza.Error("*** Errore imprevisto durante l'invio del medico ospite: " + ex);
                                Logger.Error(this, ex);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                LoggerAssistenza.Debug(exc.Message);
            }
            LoggerAssistenza.Info("*** Fine Sincronizzazione Utenti Ospite. " + DateTime.Now.ToString());
        }

		/// <summary>
		/// Sends one guest patient to the cloud and, when deletePatient is set, deletes it locally.
		/// It returns false only when SyncPatient reports failure; skips, lock conflicts and caught
		/// exceptions all return true. The finally clears the patient marker in every case except
		/// when another worker held it.
		/// </summary>
		private bool _sync_patient_ospite(pazienti_nos02 paziente, bool deletePatient, Sync syncWorker)
        {
            bool result = true;
            bool lockedByOther = false;
            LoggerAssistenza.Debug("*** Inizio per il paziente" + paziente.codice + " ***");
            using (MilleDbStorage dbs = new MilleDbStorage(Connection))
            {
                try
                {
                    // The latest token time for this doctor and patient pair; null means there is
                    // nothing to send.
                    DateTime? syncTime = dbs.GetMaxTimeRilascioGettone(paziente.pa_medi, paziente.codice);
                    LoggerAssistenza.Info("*** Data gettone paziente " + paziente.codice + ": " + syncTime.ToString() + " ***");

                    if (syncTime != null)
                    {
                        //verifico che la sync di rinvio sia a zero da almeno un giorno nel caso non vi siano modifiche
                        List<MilleBridge.DBModel.gettoni> tokenList = syncWorker.FindSyncTokensFromCloud(SyncMLLibCommon.SyncSide.CLIENT, paziente.codice, TipoGettone.Paziente);
                        if (tokenList == null || tokenList.Count == 0)
                        {
                            LoggerAssistenza.Debug("+++ " + paziente.codice + " - non trovo gettoni di sincronizzazione per questo paziente sul server, dati del paziente non inviati +++");
                            return result;
                        }


                        LoggerAssistenza.Debug("*** Inizio Sincronizzazione Paziente Ospite: " + paziente.codice + " ***");


                            // A marker held elsewhere makes the method skip the patient and leave
                            // that marker in place.
                            if (dbs.SyncMLInProgressCheck(SyncLockType.Paziente, paziente.codice))
                            {
                                lockedByOther = true;
                                return result;
                            }

                        if (deletePatient)
                        {
                            //cancellazione del paziente e registro in quanrantena
                            if ((DateTime.Now - syncTime.Value).Days >= 1)
                            {
                                dbs.SyncMLInProgressSet(SyncLockType.Paziente, paziente.codice);

                                // The patient code is converted with StringToHex before being
                                // passed to SyncPatient.
                                if (syncWorker.SyncPatient(paziente.codice.StringToHex(), false, true))
                                {
                                    LoggerAssistenza.Info("*** " + paziente.codice + " - paziente rinviato con successo. ***");

                                    if (!dbs.DeletePatient(paziente.codice, paziente.cod_fam, null))
                                    {
                                        LoggerAssistenza.Info($"*** " + paziente.codice + ((result == false) ? " - errore nella cancellazione ***" : " - paziente cancellato con successo ***"));
                                    }
                                }
                                else
                                {
                                    LoggerAssistenza.Info("*** " + paziente.codice + " - paziente rinviato con errori ***");
                                    result = false;
                                }
                            }
                        }
                        else
                        {
                            //Rinvia il paziente ad ogni ciclo fino a quando non riesce a determinare che i dati sono congruenti tra client e server
                            dbs.SyncMLInProgressSet(SyncLockType.Paziente, paziente.codice);
                            if (!syncWorker.SyncPatient(paziente.codice.StringToHex(), false, true))
                            {
                                LoggerAssistenza.Info("*** " + paziente.codice + " - errori nella sincronizzazione del paziente ospite ***");
                                result = false;
                            }
                        }
                    }
                    else
                    {
                        LoggerAssistenza.Info("*** Nessun gettone per il paziente" + paziente.codice + ". Gia' sincronizzato ***");
                    }
                }
                catch (Exception ex)
                {
                    LoggerAssistenza.Error("*** " + paziente.codice + " - paziente in errore. " + ex.Message + " ***");
                }
                finally
                {
                    if (!lockedByOther)
                        dbs.SyncMLInProgressReset(SyncLockType.Paziente, paziente.codice);
                    LoggerAssistenza.Debug("*** Fine per il paziente" + paziente.codice + " ***");
                }
            }
            return result;
        }
        /// <summary>
        /// Waits briefly for running workers. For a doctor with sync enabled, it queues a
        /// deleted-patient pass toward the cloud and pushes the user to the cloud synchronously.
        /// FinalizeBackgoundWorkers then waits for all workers, disposes them and empties the pool,
        /// so Init must run again before the plugin can restart.
        /// </summary>
        public override void Stop()
        {
            this.WaitBw();
            if (this.User.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Medico)
            {
                if (_sync_enabled)
                {
                    SyncTask tsend = new SyncTask(SyncTaskType.DoSyncPatientDeleted, true);
                    _process_task_with_bw(tsend);
                    _sync_user(false);
                }
            }
            this.FinalizeBackgoundWorkers();
            base.Stop();
        }

        public override void CheckDataOnDemand()
        {
        }

        /// <summary>
        /// Pushes or pulls user-level data (fromCloud chooses the direction) and, when enabled,
        /// prescriptions, under the user marker shared with _syncPatientDeleted and _syncAgenda.
        /// When another holder has the marker, the call is skipped rather than queued. An exception
        /// from SyncUser still releases the marker and then reaches the caller.
        /// </summary>
        private void _sync_user(bool fromCloud)
        {
            if (this.User.Tipo != Eu.Teltaza.MilleCommons.Beans.TipoUtente.Medico)
                return;

            if (_syncWorker == null)
            {
                Logger.Error("_syncWorker is null ");
                LoggerAssistenza.Error("_syncWorker is null");
                _SetVisualMessage("Sincronizzazione non abilitata (CLOUD disattivato)");
                return;
            }

            using (MilleDbStorage dbs = new MilleDbStorage(Connection))
            {

                    if (dbs.SyncMLInProgressCheck(SyncLockType.Utente, this.User.IdMw.IdStr))
                    {
                        LoggerAssistenza.Debug("_sync_user - User " + this.User.IdMw.IdStr + "  : utente lockato");
                        return;
                    }

                    LoggerAssistenza.Debug("_sync_user - User " + this.User.IdMw.IdStr + "  : inserisco lock sull'utente");

                dbs.SyncMLInProgressSet(SyncLockType.Utente, this.User.IdMw.IdStr);

                try
                {
                // The result replaces _sync_enabled, so a failed user sync disables the whole
                // plugin until Start succeeds again. The last argument is false only on an H12
                // workstation.
                _sync_enabled = _syncWorker.SyncUser(this.User.IdMw.IdEsa, fromCloud, out _time_rilascio, _isPostazioneH12 ? false : true);

                try
                {
                    // Prescription errors are caught separately, so they never change
                    // _sync_enabled.
                    if (_isSyncPrescriptionsEnabled && !_isPostazioneH12)
                    {
                        LoggerAssistenza.Debug("SyncPrescriptions - inizio - " + (fromCloud == true ? " from cloud" : "from local") + " per User " + this.User.IdMw.IdStr);
                        LoggerAppQueue.Debug(this.User.IdMw.IdStr + (fromCloud == true ? " - RECUPERO DA CLOUD" : " - INVIO AL CLOUD"));


                        _syncWorker.SyncPrescriptions(this.User.IdMw.IdEsa, fromCloud);

                        LoggerAssistenza.Debug("SyncPrescriptions terminata correttamente per User " + this.User.IdMw.IdStr);
                        LoggerAppQueue.Debug(" - FATTO - ");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("SyncPrescriptions " + (fromCloud ? " from cloud" : "from local") + ":" + ex.Message);
                    LoggerAssistenza.Error("SyncPrescriptions " + (fromCloud ? " from cloud" : "from local") + ":" + ex.Message);
                    LoggerAppQueue.Error("ERRORE: " + ex.Message);
                }

                }
                finally
                {
                LoggerAssistenza.Debug("_sync_user - User " + this.User.IdMw.IdStr + "  : rimuovo lock sull'utente");

                dbs.SyncMLInProgressReset(SyncLockType.Utente, this.User.IdMw.IdStr);
                }

            }


            if (!_sync_enabled)
            {
                string s = "Sync user from " + (fromCloud ? "cloud to local" : "local to cloud") + " failed.";
                LoggerAssistenza.Error("_sync_user - User " + this.User.IdMw.IdStr + "  : " + s);
                _SetVisualMessage(s);
            }
        }

        /// <summary>
        /// Runs on a worker for a DoSyncPatientDeleted task. It calls the background
        /// deletion-history sync in the given direction under the user marker, and returns at once
        /// if that marker is held. Errors are logged and the marker is always released afterwards.
        /// </summary>
        private void _syncPatientDeleted(bool fromCloud)
        {
            if (_syncWorker == null)
            {
                Logger.Error("_syncPatientDeleted_FromClient: _syncWorker is null ");
                LoggerAssistenza.Error("_syncPatientDeleted_FromClient:_syncWorker is null");
                return;
            }

            using (MilleDbStorage dbs = new MilleDbStorage(Connection))
            {

                    if (dbs.SyncMLInProgressCheck(SyncLockType.Utente, this.User.IdMw.IdStr))
                    {
                        LoggerAssistenza.Debug("syncPatientDeleted - User " + this.User.IdMw.IdStr + "  : utente lockato");
                        return;
                    }

                    LoggerAssistenza.Debug("syncPatientDeleted - User " + this.User.IdMw.IdStr + "  : inserisco lock sull'utente");

                dbs.SyncMLInProgressSet(SyncLockType.Utente, this.User.IdMw.IdStr);

                try
                {
                    //cancellatura storici scarico eventuali pazienti
                    _syncWorker.SyncPatientDeletedDelStory_BackGroundMode(this.User.IdMw.IdStr, false, fromCloud);

                }
                catch (Exception e)
                {
                    Logger.Error(this, e);
                    LoggerAssistenza.Error(this, e);
                }

                LoggerAssistenza.Debug("syncPatientDeleted - User " + this.User.IdMw.IdStr + "  : rimuovo lock sull'utente");

                dbs.SyncMLInProgressReset(SyncLockType.Utente, this.User.IdMw.IdStr);
            }

        }

        /// <summary>
        /// Queues with direction "C" every local patient of this doctor changed since the sending
        /// token, or since _time_rilascio when there is none. It then moves the sending token to
        /// the local time taken before the scan, so changes made during the scan are picked up next
        /// time.
        /// </summary>
        private void CheckAndSyncLocalPatientsToCloud()
        {
            using (MilleDbStorage dbs = new MilleDbStorage(Connection))
            {
                if (this.User.Tipo != Eu.Teltaza.MilleCommons.Beans.TipoUtente.Medico)
                {
                    return;
                }
                try
                {
                    LoggerAssistenza.Info("+++ Inizio ricerca pazienti locali da inviare al cloud " + DateTime.Now.ToString() + " +++");
                    // Taken before the query, so the new token time never goes past changes the
                    // query may have missed.
                    DateTime now = DateTime.Now;

                    var last_token = _syncWorker.FindLastPatientSendingToken(this.User.IdMw.IdStr);
                    var patientsSendingToken = last_token == null ? _time_rilascio : last_token.time_rilascio;
                    LoggerAssistenza.Info("+++ Ricerco pazienti a partire dal " + patientsSendingToken.ToString() + " +++");

                    var patient_keys = _syncWorker.GetPatientsToSync(SyncMLLibCommon.SyncSide.CLIENT, this.User.IdMw.IdStr, patientsSendingToken);
                    LoggerAssistenza.Info("+++ Pazienti da sincronizzare verso il cloud: " + patient_keys.Count.ToString() + " +++");

                    InsertPatientsToSyncQueue(patient_keys, this.User.IdMw, false);
                    _syncWorker.UpdatePatientSendingToken(this.User.IdMw.IdStr, last_token, now);
                }
                catch (Exception e)
                {
                    Logger.Error(e);
                }
                finally
                {
                    LoggerAssistenza.Info("+++ Fine ricerca pazienti locali da inviare al cloud " + DateTime.Now.ToString() + " +++");
                }
            }
        }

        /// <summary>
        /// Ignores bEnable and only refreshes the control's buttons.
        /// </summary>
        public override void EnableService(bool bEnable)
        {
            ((ctrlMain)_mainInterface).RefreshControls();
        }

        /// <summary>
        /// Processes one queue row on a worker thread. It chooses a token-based Sync for the
        /// patient's owner, handles guest-owned and unknown patients, takes the patient marker and
        /// runs the sync in the row's direction. On success the row is deleted; on failure or
        /// exception it goes back to status "N"; "W" marks a titolare missing from the users list.
        /// The finally also runs on early returns, including those before the marker is set, and
        /// releases it unless another worker held it.
        /// </summary>
        private void _process_patient(Beans.Commons.SyncQueue queue_element, UserInfoForSyncro userInfo)
        {
            IdMwPatient id = new IdMwPatient(queue_element.PatientId);
            bool lockedByOther = false;

            // On an H12 workstation a patient already sent back to the server is no longer local,
            // so the row is dropped without syncing. Lookup errors are logged and processing
            // continues.
            if (_isPostazioneH12) {
                //verifico che il paziente sia ancora presente in locale prima di aggiornare, nel caso sia stato riportato al server non fa nulla
                try
                {
                    using (MilleDbStorage dbs = new MilleDbStorage(Connection))
                    {
                        var paziente = dbs.LoadPatientsInfoFromIdentifiers(new List<string>() { id.IdStr });
                        if (paziente.Count == 0)
                        {
                            LoggerAssistenza.Debug("+++ " + id.IdStr + " - POSTAZIONE H12 - SyncPatient non necessaria perchè il paziente è già stato reinviato al server +++");
                            DeleteQueueElement(queue_element, id.IdStr);
                            return;
                        }
                    }
                }catch(Exception ex)
                {
                    LoggerAssistenza.Debug("+++ " + id.IdStr + " - POSTAZIONE H12 - errore su verifica paziente presente in locale: " + ex.Message);
                }
            }

            try
            {
                // Default instance; every branch below replaces it before SyncPatient runs.
                Sync workerSync = new Sync();

                // "S" rows come from InsertPatientsToSyncQueue with fromServer true, so they are
                // downloads; every other direction is treated as an upload.
                var fromCloud = queue_element.Direction == "S" ? true : false;

                bool sync_setted = false;
                DateTime realTime;
                using (MilleDbStorage dbs = new MilleDbStorage(Connection))
                {
                    var pazienti_nos02 = dbs.LoadPatientsInfoFromIdentifiers(new List<string>() { id.IdStr });

                    if (pazienti_nos02.Count > 0)
                    {
                        //si tratta di uno dei miei pazienti
                        UserInfoForSyncro uifs = usersInfoForSyncro.Find((user) => user.IdUser.IdStr.Equals(pazienti_nos02[0].pa_medi));
                        // A local patient is synced with the token of its pa_medi owner when that
                        // owner is an enabled entry.
                        if (uifs != null && uifs.SyncEnabled)
                        {
                            VerifyAndRenewTokenJWT(uifs.IdUser.IdStr, GetOwnerForBackend(uifs.IdUser.IdStr));
                            workerSync = new Sync(Connection, GetToken(uifs.IdUser.IdStr), rrs_user_utente_collegato, rrs_pwd_utente_collegato, GetOwnerForBackend(uifs.IdUser.IdStr), proxy, uifs.IdUser.IdStr);
                            sync_setted = true;
                        }
                    }
                    else
                    {
                        //Se arrivo qui è un paziente non in locale, quindi un paziente nuovo che viene inviato dal owner di outbox_queue, verifico se viene accettato/rifiutato o viene dichiarato come ospite
                        //tranne nel caso della postazione H12 in questo caso il medico deve essere lo stesso

                        if (fromCloud)
                        {
                            // A patient not yet local arriving from the cloud is matched to the
                            // row's UserId instead.
                            UserInfoForSyncro uifs = usersInfoForSyncro.Find((user) => user.IdUser.IdStr.Equals(new IdMwUser(queue_element.UserId).IdStr));
                            if (uifs != null && uifs.SyncEnabled)
                            {
                                VerifyAndRenewTokenJWT(uifs.IdUser.IdStr, GetOwnerForBackend(uifs.IdUser.IdStr));
                                workerSync = new Sync(Connection, GetToken(uifs.IdUser.IdStr), rrs_user_utente_collegato, rrs_pwd_utente_collegato, GetOwnerForBackend(uifs.IdUser.IdStr), proxy, uifs.IdUser.IdStr);
                                sync_setted = true;
                            }
                        }
                    }

                    if (!sync_setted)
                    {
                        // A null userInfo comes from rows that _process_patients reads under a
                        // collaborator's own id, and these fall back to the backend owner chosen
                        // in Start.
                        if (userInfo == null)
                        {
                            //Se sono qui è un paziente che non ha gettoni precedenti
                            //il medico è l'owner della riga nella coda
                            VerifyAndRenewTokenJWT(this.backend_owner.Key, this.backend_owner.Value);
                            workerSync = new Sync(Connection, GetToken(this.backend_owner.Key), this.rrs_user_utente_collegato, this.rrs_pwd_utente_collegato,
                                this.backend_owner.Value, this.proxy, this.backend_owner.Key);
                        }
                        else if (!string.IsNullOrEmpty(GetToken(userInfo.IdUser.IdStr)))
                        {
                            //questo è il caso in cui è stato trovato un gettone precedente
                            //attiene all'owner del gettone di sync_m
                            VerifyAndRenewTokenJWT(userInfo.IdUser.IdStr, GetOwnerForBackend(userInfo.IdUser.IdStr));
                            workerSync = new Sync(Connection, GetToken(userInfo.IdUser.IdStr), this.rrs_user_utente_collegato, this.rrs_pwd_utente_collegato,
                                GetOwnerForBackend(userInfo.IdUser.IdStr), this.proxy, userInfo.IdUser.IdStr);
                        }
                        else
                        {
                            VerifyAndRenewTokenJWT(this.backend_owner.Key, this.backend_owner.Value);
                            workerSync = new Sync(Connection, GetToken(this.backend_owner.Key), this.rrs_user_utente_collegato, this.rrs_pwd_utente_collegato,
                                this.backend_owner.Value, this.proxy, this.backend_owner.Key);
                        }

                        if (!_isPostazioneH12)
                        { //solo se non sono in H12 attestiamo di avere un utente collegato e aggiorniamo la informazione per la sincronizzazione al volo 
                            // A patient missing locally can only be handled as a download; an
                            // upload row for it is deleted.
                            if (pazienti_nos02.Count == 0)
                            { //paziente non presente in anagrafica, se la direzione è di Scaricamento vuol dire che sta sincronizzando un nuovo paziente appena inserito oppure il titolare del paziente dichiarandolo come ospite
                                if (fromCloud)
                                {
                                    UserAdapter ud = new UserAdapter(Connection);
                                    // For a new downloaded patient, User_Info is set to the user
                                    // named in the row.
                                    workerSync.User_Info = ud.GetUserFromId(new IdMwUser(queue_element.UserId).IdStr);
                                }
                                else
                                {
                                    //non dovrebbe mai arrivare qui, nel caso il paziente venisse cancellato verrà gestito da pacall ottimizza db
                                    LoggerAssistenza.Debug("+++ " + id.IdStr + " - paziente non trovato in anagrafica verificare presenza in NOS_002 +++");
                                    DeleteQueueElement(queue_element, id.IdStr);
                                    return;
                                }
                            }
                            else
                            { //verifico se il titolare che owna il paziente effettua sincronizzazione (nel caso di direzione server si trova pig_medi, in caso di client sarebbe pg_medi)
                                if (!fromCloud)
                                {
                                    // For an upload, the owner is the patient's pa_medi. A missing
                                    // or disabled owner is checked for guest status, and only the
                                    // cases below reach the token-based upload.
                                    UserInfoForSyncro uifs = usersInfoForSyncro.Find((user) => user.IdUser.IdStr.Equals(pazienti_nos02[0].pa_medi));
                                    if (uifs == null || !uifs.SyncEnabled)
                                    {
                                        //controllo se il medico titolare e' ospite
                                        if (((INorvatecUser)new UserAdapter(Connection).GetUserFromId(new IdMwUser(pazienti_nos02[0].pa_medi).IdStr)).SonoOspite)
                                        {
                                            LoggerAssistenza.Debug("+++ " + id.IdStr + " - Il Titolare del paziente: " + pazienti_nos02[0].pa_medi + " E' un utente ospite +++");
                                            if (this.User.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Medico)
                                            {
                                                workerSync.User_Info = (IUser)this.User;
                                            }
                                            else
                                            {
                                                LoggerAssistenza.Debug("+++ " + id.IdStr + " - L'utente che sta lanciando la sincronizzazion non è un titolare, recupero titolare che ha scaricato il paziente +++");
                                                var user = GetUserToSyncGuestPatient(new IdMwUser(pazienti_nos02[0].pa_medi), dbs, id.IdStr);
                                                if(user is null)
                                                {
                                                    DeleteQueueElement(queue_element, id.IdStr);
                                                    return;
                                                }
                                                workerSync.User_Info = user;
                                            }
                                            // A guest-owned patient is resent without deletion
                                            // through _sync_patient_ospite, and the row is deleted
                                            // on success or set back to "N" for a later retry.
                                            if (this._sync_patient_ospite(pazienti_nos02[0], false, workerSync))
                                            {
                                                DeleteQueueElement(queue_element, id.IdStr);
                                            }
                                            else
                                            {
                                                ResetElementStatus(queue_element, "N");
                                            }
                                            return;
                                        }
                                        else
                                        {
                                            if(uifs == null)
                                            {//il primo invio il medico titolare può non essere presente nella lista, in questo caso lasciamo lo stato lo aggiorniamo a W, cosi verra ripreso al prossimo ciclo
                                                LoggerAssistenza.Debug("+++ " + id.IdStr + " - Non ho trovato il titolare nell'elenco dei medici caricato all'inizio del plugin. Titolare ricercato: " + pazienti_nos02[0].pa_medi + " +++");
                                                ResetElementStatus(queue_element, "W");
                                                return;                                                    
                                            }
                                            if (!uifs.SyncEnabled)
                                            {//la riga non me la cancello nel caso un giorno dovessi abilitare la sync per quel medico riesco a sincronizzare il paziente lo stesso
                                                LoggerAssistenza.Debug("+++ " + id.IdStr + " - Il Titolare del paziente: " + pazienti_nos02[0].pa_medi + " Non sincronizza, elimino la riga +++");                                                   
                                                DeleteQueueElement(queue_element, id.IdStr);
                                                return;
                                            }
                                        }
                                    }
                                    VerifyAndRenewTokenJWT(uifs.IdUser.IdStr, GetOwnerForBackend(uifs.IdUser.IdStr));
                                    workerSync = new Sync(Connection, GetToken(uifs.IdUser.IdStr), rrs_user_utente_collegato, rrs_pwd_utente_collegato, GetOwnerForBackend(uifs.IdUser.IdStr), proxy, uifs.IdUser.IdStr);
                                }
                                else
                                {
                                    // A download whose row user is not enabled is dropped.
                                    if (!userInfo.SyncEnabled)
                                    {
                                        LoggerAssistenza.Debug("+++ " + id.IdStr + " - Sincro From Server - Il Titolare del paziente: " + userInfo.IdUser.IdStr + " Non sincronizza, elimino la riga +++");
                                        DeleteQueueElement(queue_element, id.IdStr);
                                        return;
                                    }
                                }
                            }
                        }
                    }

                    LoggerAssistenza.Debug("+++ " + id.IdStr + " - Inizio " + (fromCloud == true ? "scarico dal cloud" : "invio al cloud") + " +++");

                        // When another worker holds the patient, the row goes back to "N" and
                        // lockedByOther stops the finally from releasing that worker's marker.
                        if (dbs.SyncMLInProgressCheck(SyncLockType.Paziente, id.IdStr))
                        {
                            LoggerAssistenza.Debug("+++ " + id.IdStr + " - il paziente risulta già lockato rimetto la riga in stato N +++");
                            lockedByOther = true;
                            ResetElementStatus(queue_element, "N");
                            return;
                        }

                    LoggerAssistenza.Debug("+++ " + id.IdStr + " - inserisco lock sul paziente +++");

                    dbs.SyncMLInProgressSet(SyncLockType.Paziente, id.IdStr);

                }

                LoggerAssistenza.Debug("+++ " + id.IdStr + " - eseguo SyncPatient +++");
                // Server time taken just before syncing and passed to SyncPatientFromClient for
                // uploads.
                realTime = RealTime();

                workerSync.webproxy = proxy;

                bool sync_patient_status;
                if (fromCloud)
                {
                    sync_patient_status = workerSync.SyncPatient(id.IdEsa, fromCloud, true);
                }
                else
                {
                    sync_patient_status = workerSync.SyncPatientFromClient(id.IdEsa, true, realTime, false);
                }

                if (sync_patient_status)
                {
                    LoggerAssistenza.Debug("+++ " + id.IdStr + " - SyncPatient eseguita correttamente +++");
                    DeleteQueueElement(queue_element, id.IdStr);
                }
                else
                {
                    LoggerAssistenza.Debug("+++ " + id.IdStr + " - SyncPatient non è andata a buon fine +++");
                    ResetElementStatus(queue_element, "N");
                }

                LoggerAssistenza.Debug("+++ " + id.IdStr + " - Fine " + (fromCloud == true ? "scarico dal cloud" : "invio al cloud") + " +++");
            }
            catch (Exception e)
            {
                // Rejected credentials clear the logged-in user's stored password, both in memory
                // and in the database, and DoWork then disables sync at its next run.
                if (e.Message.ToLower().Contains("password scaduta") ||
                    e.Message.ToLower().Contains("password invalida") ||
                    e.Message.ToLower().Contains("credenziali bloccate"))
                {
                    credenziali_rrs_utente_collegato = string.Empty;
                    using (MilleDbStorage db = new MilleDbStorage(Connection))
                    {
                        db.SetCredenzialiRRSNet(this.User.IdMw.IdStr, rrs_user_utente_collegato, string.Empty);
                    }
                }

                ResetElementStatus(queue_element, "N");

                LoggerAssistenza.Error("+++ " + id.IdStr + " - Sync Patient Cloud Error: " + e.Message + " +++");
                return;
            }
            finally
            {
                using (MilleDbStorage dbs = new MilleDbStorage(Connection))
                {
                    LoggerAssistenza.Debug("+++ " + id.IdStr + " - rimuovo lock sul paziente +++");
                    if (!lockedByOther)
                        dbs.SyncMLInProgressReset(SyncLockType.Paziente, id.IdStr);

                }
            }
        }

        /// <summary>
        /// Finds an enabled doctor entry linked by figures to the guest doctor and loads that user
        /// by id. It returns the first match, or null when none exists or the lookup finds nothing;
        /// callers then skip or delete the patient's work.
        /// </summary>
        private IUser GetUserToSyncGuestPatient(IdMwUser userId, MilleDbStorage db, string patientId)
        {
            IUser user = null;
            var figure = db.GetFigureFromMedico(userId);
            var users = usersInfoForSyncro.Where(p => figure.Any(p2 => p2.CodiceUtente.IdStr == p.IdUser.IdStr &&
                                        p.SyncEnabled &&
                                        p.TipoUtente == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Medico)).ToList();
            if (users != null && users.Count > 0)
            {
                // si trova un utente disponibile in MEMORIA
                var userAdapter = new UserAdapter(Connection);
                user = userAdapter.GetUserFromId(users[0].IdUser.IdStr);
                if (user != null)
                {
                    LoggerAssistenza.Debug("+++ paziente ospite " + patientId + " - Imposto come utente per la sincronizzazione del paziente ospite: " + users[0].IdUser.IdStr + " +++");
                }
                else
                {
                    LoggerAssistenza.Debug("+++ paziente ospite " + patientId + " - Non trovo user con code " + users[0].IdUser.IdStr + " , il paziente sarà sincronizzato al prossimo avvio del plugin di un medico titolare +++");
                }
            }
            else
            {
                //se nessuno dei medici associati è scarico, il paziente verrà sincronizzato al prossimo avvio da un medico associato
                LoggerAssistenza.Debug("+++ paziente ospite " + patientId + " - Non ho trovato il titolare che ha scaricato il paziente, il pziente sarà sincronizzato al prossimo avvio del plugin di un medico titolare +++");
            }

            return user;
        }

        /// <summary>
        /// Saves the new status with a local timestamp in TimeLast through SyncQueueDao.Update.
        /// </summary>
        private void ResetElementStatus(Beans.Commons.SyncQueue queue_element, string status, bool signForForceCompleteSync = false)
        {
            queue_element.Status = status;
            queue_element.TimeLast = DateTime.Now;

            using (SyncQueueDao sqdao = new SyncQueueDao(Connection))
            {
                sqdao.Update(queue_element);
            }
        }

        /// <summary>
        /// A failed delete is only logged, so the row stays in the queue for a later pass.
        /// </summary>
        private void DeleteQueueElement(Beans.Commons.SyncQueue queue_element, string codice)
        {
            using (SyncQueueDao sqdao = new SyncQueueDao(Connection))
            {
                if (!sqdao.Delete(queue_element.Id))
                {
                    LoggerAssistenza.Debug("+++ " + codice + " - la riga nella sync_queue NON è stata cancellata - id: " + queue_element.Id + " +++");
                }
                else
                {
                    LoggerAssistenza.Debug("+++ " + codice + " - riga nella sync_queue cancellata correttamente - id: " + queue_element.Id + " +++");
                }
            }
        }

        /// <summary>
        /// Pops this user's rows one at a time and hands each to a worker as a ProcessQueueElement
        /// task, blocking while the pool is full. The loop continues only while
        /// plugin_execution_count is 1; with any other value just one row is popped per call.
        /// </summary>
        private void _process_patients(UserInfoForSyncro userInfo, IdMwUser userId)
        {
            using (SyncQueueDao sqdao = new SyncQueueDao(Connection))
            {
                do
                {
                    LoggerAssistenza.Debug("+++++ cerco nella coda per userid: " + userId.IdStr + " +++++");

                    var queue_element = sqdao.Pop(userId);
                    if (queue_element == null)
                    {
                        LoggerAssistenza.Debug("+++++ nessun paziente trovato +++++");
                        break;
                    }

                    LoggerAssistenza.Debug("+++++ trovato paziente + " + queue_element.PatientId + " +++++");

                    SyncTask tpost = new SyncTask(SyncTaskType.ProcessQueueElement, queue_element, userInfo);
                    _process_task_with_bw(tpost);

                } while (plugin_execution_count == 1);
            }
        }

        /// <summary>
        /// Returns true while the server reports a first sending running for the logged-in
        /// username. When nothing is running, the stale notice stored for the user is deleted.
        /// Credentials with fewer than two parts return false; an error returns true, so DoWork
        /// keeps waiting and checks again at the next long interval.
        /// </summary>
        private bool PrimoInvioInCorso()
        {
            bool primoInvioInCorso = false;
            string[] credenziali_rrs = credenziali_rrs_utente_collegato.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            if (credenziali_rrs.Length >= 2)
            {
                try
                {
                    LoggerAssistenza.Debug("++ verifico se primo invio in corso.... ++");
                    if (_syncWorker.IsRunningFirstSendingOnAzure(credenziali_rrs[0]))
                    {
                        // For example, a notice shown 12 minutes ago is repeated, while one shown
                        // 5 minutes ago is not.
                        if ((DateTime.Now - _NotificationTime).TotalMinutes > 10)
                        {
                            _NotificationTime = DateTime.Now;
                            OnNotify(new NotifyArgs(NotifyType.Info, "Queue Consumer", "Plugin SyncMl bloccato in attesa della fine del primo invio."));
                        }
                        LoggerAssistenza.Debug("++ Plugin SyncMl bloccato in attesa della fine del primo invio ++");
                        _SetVisualStatus(Color.Gray);
                        primoInvioInCorso = true;
                    }
                    else
                    {
                        using (MilleDbStorage dbs = new MilleDbStorage(Connection))
                        {
                            dbs.DeleteMessageForPatient("primo Invio per sincronizzazione ancora in corso", null, this.User.IdMw);
                        }
                        primoInvioInCorso = false;
                        LoggerAssistenza.Debug("++ nessun primo invio in corso procedo con il DoWork ++");
                    }
                }
                catch (Exception ex)
                {
                    primoInvioInCorso = true;
                    Logger.Error("Ricevuto errore su verifica primo invio: " + ex);
                    LoggerAssistenza.Error("++ Ricevuto errore su verifica primo invio: " + ex);
                }
            }
            return primoInvioInCorso;
        }

        /// <summary>
        /// Metodo di sincronizzazione
        /// viene eseguito ogni 30 secondi per cui il counter_cycle serve per eseguire la sync dal server ogni 5 minuti
        /// </summary>
        protected override void DoWork()
        {
            // All three counters advance on every call, so the forceSync and long-interval
            // thresholds count host calls, including skipped ones.
            countCycleForLongIntervalOperation++;
            countCycle++;
            countCyclePlugin++; //incrementa contatore ciclo plugin per gestione PlugExecutionCount su ctrlconfigsyncml
            // An unparsable value makes the out parameter 0, so the check below never skips. A
            // value of 3 runs the body on every third call (counter 1, 2, 3, then reset).
            int.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "syncml_execution_count"), out plugin_execution_count);
            if (countCyclePlugin < plugin_execution_count) //esegue il plugin se si verifica la condizione
                return;

            LoggerAssistenza.Debug("++ DoWork ++");
            // azzero contatore e riparto con nuovo giro esecuzione
            countCyclePlugin = 0;

            if (!_sync_enabled)
            {
                // While disabled, a full Start is tried every longInterval_forceSync calls. Its
                // exceptions go back to the host.
                if(countCycleForLongIntervalOperation >= longInterval_forceSync)
                {
                    countCycleForLongIntervalOperation = 0;
                    LoggerAssistenza.Debug("++ sync disattivata, verifico se attivarla.... ++");
                    this.Start();
                }                
                return;
            }
            else
            {
                if (verificaPrimoInvio)
                {
                    if (countCycleForLongIntervalOperation >= longInterval_forceSync)
                    {
                        countCycleForLongIntervalOperation = 0;
                        verificaPrimoInvio = PrimoInvioInCorso();
                    }
                    return;
                }

                // Missing credentials on the worker, or stored credentials cleared by a rejection
                // handler, disable the plugin until a later Start succeeds.
                if (string.IsNullOrEmpty(_syncWorker.Header.Credential.Data) || string.IsNullOrEmpty(credenziali_rrs_utente_collegato))
                {
                    _sync_enabled = false;
                    _SetVisualStatus(Color.Gray);
                    _SetVisualMessage("Plugin disattivato per credenziali invalide.");
                    return;
                }
            }

            _SetVisualStatus(Color.Yellow);

            // For example, with forceSync 10 the enabled users are queued for a cloud pull on
            // every tenth call.
            if (countCycle >= forceSync)
            {
                if (!_isPostazioneH12)
                {
                    foreach (UserInfoForSyncro uifs in usersInfoForSyncro)
                    { 
                      if (uifs.SyncEnabled)
                        {
                            SyncTask tpush = new SyncTask(SyncTaskType.PushQueueElement);
                            tpush.Data = uifs;
                            _process_task_with_bw(tpush);
                        }
                    }
                }
                countCycle = 0;
            }

            // Long-interval jobs. A doctor gets deleted-patient passes in both directions and an
            // agenda pull; a collaborator gets prescription and agenda pulls for each entry. The
            // agenda pull and the deleted-patient tasks share the user marker, so whichever takes
            // it first runs and the other is skipped this time.
            if (countCycleForLongIntervalOperation >= longInterval_forceSync)
            {
                if (!_isPostazioneH12)
                {
                    if (this.User.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Medico)
                    {
                        /* cancellazione di pazienti ricevuti dalla rete dell'utente */
                        {
                            SyncTask tsend = new SyncTask(SyncTaskType.DoSyncPatientDeleted, false);
                            _process_task_with_bw(tsend);
                        }

                        using (MilleDbStorage dbs = new MilleDbStorage(Connection))
                        {
                            _syncAgenda(dbs, this.User.IdMw.IdEsa, true);
                        }

						/* cancellazione di pazienti inviati dalla rete dell'utente */
                        {
                            SyncTask tsend = new SyncTask(SyncTaskType.DoSyncPatientDeleted, true);
                            _process_task_with_bw(tsend);
                        }
                    }
                    else if (this.User.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Collaboratore)
                    {
                        foreach (UserInfoForSyncro uifs in usersInfoForSyncro)
                        {
                            using (MilleDbStorage dbs = new MilleDbStorage(Connection))
                            {
                                _syncPrescription(dbs, uifs.IdUser.IdEsa, true);

                                /*aggiornamento da server e da client delle agende*/
                                _syncAgenda(dbs, uifs.IdUser.IdEsa, true);
                            }
                        }
                    }
                }

                // This runs even on H12: a doctor pushes prescriptions to the cloud and refreshes
                // the last-operation message from the own entry's discharge token.
                if (this.User.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Medico)
                {
                    using (MilleDbStorage dbs = new MilleDbStorage(Connection))
                    {
                        _syncPrescription(dbs, this.User.IdMw.IdEsa, false);
                    }

                    try
                    {
                        SetLastOperationTimeMessage(tokenPatientSending_UtenteLoggato, usersInfoForSyncro.Find((u)=> u.IdUser.IdStr.Equals(this.User.IdMw.IdStr))?.Token.time_rilascio);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }
                }

                ResetPatientsStatusToN();

                countCycleForLongIntervalOperation = 0;
            }

            iconCounter = 0;

            System.Threading.Timer tim = null;
            try
            {
                // Animates the tray icon every 500 ms while the queue is processed; the finally
                // disposes the timer and restores the normal icon.
                tim = new System.Threading.Timer(this.ChangeIconEvent, null, 1, 500);

                using (MilleDbStorage dbs = new MilleDbStorage(Connection))
                {
                    // This DAO is built from the DSN connection parameters rather than Connection.
                    // Only the first row of type "A" is handled per cycle, and it is deleted only
                    // when every agenda sync it triggered succeeded.
                    using (SyncQueueDao sqdao = new SyncQueueDao(Utility.GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
                    {
                        List<Beans.Commons.SyncQueue> slist = sqdao.GetList(this.User.IdMw).Where(x => x.Type.Equals("A")).ToList();

                        if (slist != null && slist.Count > 0)
                        {
                            bool allOk = true;
                            if (this.User.Tipo == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Medico)
                            {
                                // A doctor syncs the agenda of the user named in the row, while
                                // other users sync it for every enabled doctor entry.
                                allOk = _syncAgenda(dbs, slist[0].UserId, false);
                            }
                            else
                            {
                                foreach (UserInfoForSyncro uifs in usersInfoForSyncro)
                                {
                                    if (uifs.SyncEnabled && uifs.TipoUtente == Eu.Teltaza.MilleCommons.Beans.TipoUtente.Medico)
                                    {
                                        if (!_syncAgenda(dbs, uifs.IdUser.IdEsa, false))
                                        {
                                            allOk = false;
                                        }
                                    }
                                }
                            }

                            if (allOk)
                            {
                                sqdao.Delete(slist[0].Id);
                            }
                        }
                    }

                    if (!_stopPlugin)
                    {
                        foreach (UserInfoForSyncro uifs in usersInfoForSyncro)
                        {
                            _process_patients(uifs, uifs.IdUser);
                        }
                        if (this.User.Tipo != Eu.Teltaza.MilleCommons.Beans.TipoUtente.Medico)
                        {
                            // Collaborators also have rows queued under their own id, and these
                            // are processed with a null userInfo.
                            _process_patients(null, this.User.IdMw);
                        }

                        using (SyncQueueDao sqdao = new SyncQueueDao(Connection))
                        {
                            // A "startnewsync" row is consumed and the external NewSync tool is
                            // started once.
                            Beans.Commons.SyncQueue slist = sqdao.GetList("startnewsync").FirstOrDefault();
                            if (slist != null)
                            {
                                sqdao.Delete(slist.Id);
                                RunNewSync();
                            }
                        }
                    }

                    dbs.updateIdSincroToNow(this.User.IdMw);
                }
            }
            finally
            {
                if (tim != null) { tim.Dispose(); }
                OnSendMessage(new SendMessageArgs("CHANGE_ICON|queueConsumerIcon"));
            }

            _SetVisualStatus(Color.Lime);

            // close_after_dispatching comes from the base class; when set, the host is asked to
            // close after this pass.
            if (close_after_dispatching)
            {
                OnSendMessage(new SendMessageArgs("CLOSE_APP|" + this._name));
            }
        }

        /// <summary>
        /// Syncs agendas in the given direction for userId under the user marker and returns true
        /// only when SyncAgendae succeeds. A doctor uses _syncWorker, while other users get a Sync
        /// built from the matching enabled entry's token, or false when there is none. The finally
        /// releases the marker even on the early returns.
        /// </summary>
        private bool _syncAgenda(MilleDbStorage db, string userId, bool fromCloud)
        {
            bool allOk = false;

            if (!db.SyncMLInProgressCheck(SyncLockType.Utente, userId))
            {
                Sync workerSync = _syncWorker;

                try
                {
                    if (this.User.Tipo != Eu.Teltaza.MilleCommons.Beans.TipoUtente.Medico)
                    {
                        UserInfoForSyncro uifs = usersInfoForSyncro.Find((user) => user.IdUser.IdStr.Equals(new IdMwUser(userId).IdStr));
                        if (uifs != null && uifs.SyncEnabled)
                        {
                            if (!string.IsNullOrEmpty(GetToken(uifs.IdUser.IdStr)))
                            {
                                VerifyAndRenewTokenJWT(uifs.IdUser.IdStr, GetOwnerForBackend(uifs.IdUser.IdStr));
                                workerSync = new Sync(Connection, GetToken(uifs.IdUser.IdStr), rrs_user_utente_collegato, rrs_pwd_utente_collegato, GetOwnerForBackend(uifs.IdUser.IdStr), proxy, uifs.IdUser.IdStr);
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    db.SyncMLInProgressSet(SyncLockType.Utente, userId);
                    if (workerSync.SyncAgendae(new IdMwUser(userId).IdEsa, fromCloud))
                        allOk = true;
                }
                catch (Exception e)
                {
                    // Rejected credentials clear the logged-in user's stored password, so DoWork
                    // disables sync at its next run.
                    if (e.Message.ToLower().Contains("password scaduta") ||
                        e.Message.ToLower().Contains("password invalida") ||
                        e.Message.ToLower().Contains("credenziali bloccate"))
                    {
                        credenziali_rrs_utente_collegato = string.Empty;
                        db.SetCredenzialiRRSNet(this.User.IdMw.IdStr, rrs_user_utente_collegato, string.Empty);
                    }

                    Logger.Error("SyncAgendae" + e.Message);
                    LoggerAssistenza.Error("SyncAgendae" + e.Message);
                }
                finally
                {
                    db.SyncMLInProgressReset(SyncLockType.Utente, userId);
                }
            }
            return allOk;
        }

        /// <summary>
        /// Syncs prescriptions for userId in the given direction and returns true when the feature
        /// is off. It only checks the user marker and does not set it, and it returns false when
        /// the marker is held, no token exists or an exception is logged.
        /// </summary>
        private bool _syncPrescription(MilleDbStorage db, string userId, bool fromCloud)
        {
            if (!_isSyncPrescriptionsEnabled)
                return true;

            bool allOk = false;
            IdMwUser mwUserId = new IdMwUser(userId);

            if (!db.SyncMLInProgressCheck(SyncLockType.Utente, userId))
            {
                try
                {
                    LoggerAssistenza.Debug("SyncPrescriptions - inizio - " + (fromCloud == true ? " from cloud" : "from local") + " per User " + mwUserId.IdStr);
                    LoggerAppQueue.Debug(mwUserId.IdStr + (fromCloud == true ? " - RECUPERO DA CLOUD" : " - INVIO AL CLOUD"));

                    //recuper il token per il medico giusto quando qui entro diventano incongruenti
                    Sync workerSync = _syncWorker;
                    if (this.User.Tipo != Eu.Teltaza.MilleCommons.Beans.TipoUtente.Medico)
                    {
                        UserInfoForSyncro uifs = usersInfoForSyncro.Find((user) => user.IdUser.IdStr.Equals(mwUserId.IdStr));
                        if (uifs != null && uifs.SyncEnabled)
                        {
                            if (!string.IsNullOrEmpty(GetToken(uifs.IdUser.IdStr)))
                            {
                                VerifyAndRenewTokenJWT(uifs.IdUser.IdStr, GetOwnerForBackend(uifs.IdUser.IdStr));
                                workerSync = new Sync(Connection, GetToken(uifs.IdUser.IdStr), rrs_user_utente_collegato, rrs_pwd_utente_collegato, GetOwnerForBackend(uifs.IdUser.IdStr), proxy, uifs.IdUser.IdStr);
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }


                    if (workerSync.SyncPrescriptions(mwUserId.IdEsa, fromCloud))
                    {
                        allOk = true;
                    }
                    LoggerAssistenza.Debug("SyncPrescriptions terminata correttamente per User " + mwUserId.IdStr);
                    LoggerAppQueue.Debug(" - FATTO - ");
                }
                catch (Exception e)
                {
                    Logger.Error("SyncPrescriptions" + e.Message);
                    LoggerAssistenza.Error("SyncPrescriptions" + e.Message);

                    LoggerAppQueue.Error("ERRORE: " + e.Message);
                }
            }
            return allOk;
        }

        private void ChangeIconEvent(object obj)
        {
            // For example, counter values 0 to 5 give icons 1, 2, 3, 4, 1, 2. It runs on the timer
            // thread.
            int iconNumber = (iconCounter++ % 4) + 1;
            OnSendMessage(new SendMessageArgs("CHANGE_ICON|syn" + iconNumber.ToString()));
        }

        /// <summary>
        /// Always reports the plugin as licensed.
        /// </summary>
        protected override bool CheckLicense()
        {
            this._enabled = true;
            return this._enabled;
        }
        protected override bool InitializeEnviroment()
        {
            return true;
        }

        protected override void UnInitializeEnviroment()
        {
            return;
        }

        /// <summary>
        /// Calls _check_for_delete, whose body is empty.
        /// </summary>
        protected override void CleanupData()
        {
            _check_for_delete();
        }

        private void _check_for_delete()
        {
        }

        /// <summary>
        /// Queues with direction "S" the patients changed on the server since the entry's discharge
        /// token. It then moves that token, both saved and in memory, to the server time taken
        /// before the query. It does nothing without a cached token, and the token stays where it
        /// is when no patient is found.
        /// </summary>
        private void _get_patient_from_cloud(UserInfoForSyncro userInfo)
        {
            Sync mySync = null;
            try
            {
                DateTime realTime = RealTime();

                if (!string.IsNullOrEmpty(GetToken(userInfo.IdUser.IdStr)))
                {
                    VerifyAndRenewTokenJWT(userInfo.IdUser.IdStr, GetOwnerForBackend(userInfo.IdUser.IdStr));
                    mySync = new Sync(Connection, GetToken(userInfo.IdUser.IdStr), rrs_user_utente_collegato, rrs_pwd_utente_collegato,
                                GetOwnerForBackend(userInfo.IdUser.IdStr), proxy, userInfo.IdUser.IdStr);
                }
                else
                {
                    return;
                }

                LoggerAssistenza.Debug("+++++++ Recupero pazienti dal cloud per medico : " + userInfo.IdUser.IdStr + " - ricerco modifiche successive al: " + userInfo.Token.time_rilascio.ToString() + " +++++++");

                List<string> server_patients = mySync.GetPatientsToSync(SyncMLLibCommon.SyncSide.SERVER, userInfo.IdUser.IdStr, userInfo.Token.time_rilascio);
                LoggerAssistenza.Debug("+++++++ trovati : " + server_patients.Count.ToString() + " pazienti +++++++");

                if (server_patients.Count > 0)
                {
                    InsertPatientsToSyncQueue(server_patients, userInfo.IdUser, true);

                    LoggerAssistenza.Debug("+++++++ Aggiorno gettone del medico alle: " + realTime.ToString() + " +++++++");
                    mySync.UpdatePatientDischargeToken(userInfo.IdUser.IdStr, userInfo.Token, realTime);

                    // Updated in memory too, so the next pull in this session starts from the new
                    // time without reloading the token.
                    userInfo.Token.time_rilascio = realTime;
                }
            }
            catch (Exception ex)
            {
                // Rejected credentials clear the logged-in user's stored password; all other
                // errors are only logged.
                if (ex.Message.ToLower().Contains("password scaduta") ||
                    ex.Message.ToLower().Contains("password invalida") ||
                    ex.Message.ToLower().Contains("credenziali bloccate"))
                {
                    credenziali_rrs_utente_collegato = string.Empty;
                    using (MilleDbStorage db = new MilleDbStorage(Connection))
                    {
                        db.SetCredenzialiRRSNet(this.User.IdMw.IdStr, rrs_user_utente_collegato, string.Empty);
                    }
                }
                Logger.Error(this, ex);
                LoggerAssistenza.Error(this, ex);
            }
        }

        /// <summary>
        /// Puts one "P" row with status "N" per patient into the sync_queue. Buffer holds a JSON
        /// array of the plugin tag and the patient's code, fiscal code and names, or an empty
        /// string when the patient is not local. A database error naming the patient-and-direction
        /// constraint is ignored because that pair is already queued; any other error is rethrown
        /// and stops the remaining patients.
        /// </summary>
        private void InsertPatientsToSyncQueue(List<string> server_patients, IdMwUser userid, bool fromServer)
        {
            string direction = fromServer == true ? "S" : "C";
            using (SyncQueueDao sqdao = new SyncQueueDao(Connection))
            {
                LoggerAssistenza.Debug("+++++++ elenco pazienti inseriti nel SyncQueue con direzione " + direction + ": +++++++");

                foreach (string sp in server_patients)
                {
                    LoggerAssistenza.Debug("+++++++ " + sp + " +++++++");

                    IdMwPatient p = new IdMwPatient(sp);

                    List<string> buffer = new List<string>();
                    buffer.Add("Plugin_SyncMl");
                    string userData = string.Empty;
                    try
                    {
                        using (MilleDbStorage dbs = new MilleDbStorage(Connection))
                        {
                            var paziente = dbs.LoadPatientsInfoFromIdentifiers(new List<string>() { sp });
                            if (paziente.Count > 0)
                            {
                                // A failed patient lookup is logged and leaves userData empty, and
                                // the row is still queued.
                                userData = JsonConvert.SerializeObject(new pazienti { codice = sp, codice_fiscale = paziente[0].codice_fiscale, cognome = paziente[0].cognome, nome = paziente[0].nome});
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        Logger.Error("Errore durante il recupero delle informazioni del paziente (" + p.IdStr + "): " + ex);
                        LoggerAssistenza.Error("Errore durante il recupero delle informazioni del paziente (" + p.IdStr + "): " + ex);
                    }

                    buffer.Add(userData);
                    // Each row gets its own server-time read, used for both TimeLast and DateUpd.
                    DateTime realTime = RealTime();

                    Beans.Commons.SyncQueue doFirst = new Beans.Commons.SyncQueue()
                    {
                        Id = Guid.NewGuid().ToString(),
                        Status = "N",
                        Direction = direction,
                        Type = "P",
                        SubType = string.Empty,
                        PatientId = p.IdEsa,
                        UserId = userid.IdEsa,
                        TimeLast = realTime,
                        DateUpd = realTime,
                        Buffer = JsonConvert.SerializeObject(buffer)
                    };

                    try
                    {
                        doFirst = sqdao.Put(doFirst);
                    }
                    catch (Exception ex)
                    {
                        if (!ex.Message.ToLower().Contains("sync_queue_patientid_direction"))
                        {
                            Logger.Error("Errore nell'inserimento del paziente (" + p.IdStr + "): " + ex);
                            LoggerAssistenza.Error("Errore nell'inserimento del paziente (" + p.IdStr + "): " + ex);
                            throw ex;
                        }
                    }
                }

                LoggerAssistenza.Debug("+++++++ ------------------------ +++++++");
            }
        }

        /// <summary>
        /// Adds the key or overwrites its value, so each owner keeps only its latest token and
        /// username.
        /// </summary>
        private void PutLocalParams(string key, string value)
        {
            if (!localParams.ContainsKey(key))
            {
                localParams.Add(key, value);
            }
            else
            {
                localParams[key] = value;
            }
        }

        /// <summary>
        /// A non-empty session parameter wins, and localParams is read only when it is empty. A
        /// missing key returns an empty string, never null.
        /// </summary>
        private string GetParam(string key)
        {
            string retValue = Utility.MW_SessionParams.Get(key);
            if(string.IsNullOrEmpty(retValue))
            {
                retValue = string.Empty;
                try
                {
                    if (localParams.ContainsKey(key))
                    {
                        retValue = localParams[key];
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message);
                }
            }
            return retValue;
        }

        /// <summary>
        /// Returns the cached token for the user id, or an empty string.
        /// </summary>
        private string GetToken(string userIdStr)
        {
            return GetParam("SyncML_JWTToken_" + userIdStr);
        }

        /// <summary>
        /// Returns the cached backend username for the user id, or an empty string.
        /// </summary>
        private string GetOwnerForBackend(string userIdStr)
        {
            return GetParam("SyncML_UserName_" + userIdStr);
        }

        /// <summary>
        /// Creates the fixed pool and wires each worker to the shared DoWork handler. The
        /// completion and progress handlers do nothing.
        /// </summary>
        private void InitializeBackgoundWorkers()
        {
            for (int i = 0; i < maxThreads; i++)
            {
                threadArray[i] = new BackgroundWorker();
                threadArray[i].DoWork += new DoWorkEventHandler(backgroundWorkerFiles_DoWork);
                threadArray[i].RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorkerFiles_RunWorkerCompleted);
                threadArray[i].ProgressChanged += new ProgressChangedEventHandler(backgroundWorkerFiles_ProgressChanged);
                threadArray[i].WorkerReportsProgress = true;
                threadArray[i].WorkerSupportsCancellation = true;
            }
        }

        /// <summary>
        /// Loops until every slot is null. A busy worker is asked to cancel, messages are pumped
        /// and the scan restarts after 50 ms; idle workers are disposed and removed. Work already
        /// running is not interrupted by this method, so it waits for those jobs to end.
        /// </summary>
        private void FinalizeBackgoundWorkers()
        {
            bool busy = true;
            while (busy)
            {
                busy = !busy;
                for (int i = 0; i < maxThreads; i++)
                {
                    if (threadArray[i] != null)
                    {
                        busy = true;
                        if (threadArray[i].IsBusy)
                        {
                            if (!threadArray[i].CancellationPending)
                            {
                                threadArray[i].CancelAsync();
                            }
                            Application.DoEvents();
                            break;
                        }
                        else
                        {
                            threadArray[i].Dispose();
                            threadArray[i] = null;
                        }
                    }
                }
                if (busy)
                {
                    Thread.Sleep(50);
                }
            }
        }

        /// <summary>
        /// Polls the pool every 50 ms and stops once no worker is busy or a short time limit is
        /// reached. Stop then carries on even if jobs are still running.
        /// </summary>
        private void WaitBw()
        {
            bool busy = true;
            DateTime started = DateTime.Now;
            while (busy)
            {
                busy = !busy;
                for (int i = 0; i < maxThreads; i++)
                {
                    if (threadArray[i].IsBusy)
                    {
                        busy = true;
                        break;
                    }
                }
                if (busy)
                {
                    busy = ((DateTime.Now - started).Milliseconds > 60) ? false : busy;
                    Thread.Sleep(50);
                }
            }
        }

        /// <summary>
        /// Starts the task on the first idle worker and spins with Application.DoEvents until one
        /// frees up. The caller stays blocked, but its message loop keeps running.
        /// </summary>
        private void _process_task_with_bw(SyncTask task)
        {
            bool ok = false;
            while (!ok)
            {
                for (int i = 0; i < maxThreads; i++)
                {
                    if (!threadArray[i].IsBusy)
                    {
                        threadArray[i].RunWorkerAsync(task);
                        ok = true;
                        break;
                    }
                }
                if (!ok)
                {
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Runs on a pool thread and routes by TaskType: PushQueueElement pulls from the cloud,
        /// ProcessQueueElement handles one queue row, and DoSyncPatientDeleted runs the deletion
        /// pass in the direction held in Data. Exceptions are logged so that the worker always
        /// completes normally.
        /// </summary>
        private void backgroundWorkerFiles_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                SyncTask task = (SyncTask)e.Argument;

                if (task.TaskType == SyncTaskType.PushQueueElement)
                {
                    var userInfo = (UserInfoForSyncro)task.Data;
                    _get_patient_from_cloud(userInfo);
                }
                else if (task.TaskType == SyncTaskType.ProcessQueueElement)
                {
                    Beans.Commons.SyncQueue process_element = (Beans.Commons.SyncQueue)task.Data;
                    UserInfoForSyncro userInfo = task.UsersInfo;
                    _process_patient(process_element, userInfo);
                }
                else if (task.TaskType == SyncTaskType.DoSyncPatientDeleted)
                {
                    _syncPatientDeleted((bool)task.Data);
                    
                }
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
                LoggerAssistenza.Error(this, ex);
            }
        }

        private void backgroundWorkerFiles_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }

        private void backgroundWorkerFiles_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
        }

        /// <summary>
        /// Starts NewSync.exe from the application directory, hidden and with "/U=1", without
        /// waiting for it. Nothing happens when the file is absent.
        /// </summary>
        private static void RunNewSync()
        {
            string FilePath = Path.Combine(Application.StartupPath, "NewSync.exe");
            if (File.Exists(FilePath))
            {
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                p.StartInfo.WorkingDirectory = Application.StartupPath;
                p.StartInfo.FileName = FilePath;
                p.StartInfo.Arguments = "/U=1";
                p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
                p.Start();
            }
        }
    }
}
