/*
 * Reads pending queue entries for one project and the current user on a timer, sends each entry to
 * an external service and writes the result back to the queue. The constructor loads saved
 * settings and starts a WinForms timer whose tick runs DoWork. DoWork loads rows with status N or
 * E through GetEntries and hands them one by one to ManageRow. ManageRow resolves credentials,
 * sends rows for two special project cases to the FSE senders in this class, and sends all other
 * rows through the subclass hooks PrepareSend, Login and SendDocument. Outcomes go back through
 * UpdateRow, which persists status and response and raises a user notification. Fields such as
 * counter, leftToSend, _LoginTime and _lastUserLogged carry state between the rows of one pass,
 * and GetRequest_SATPE and GetRequest_SATCER give subclasses a staged XML build that reports its
 * own failures.
 */
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Beans;
using Beans.Commons;
using DAO;
using DAO.Millewin;
using CredenzialiManager = DAO.CredenzialiManager;
using Elvetia.Log;
using Elvetia.Millewin.Contract;
using Elvetia.Queue.Consumer;
using Elvetia.Queueconsumer.Plugins.Properties;
using MilleBridge.Adapter;
using MilleBridge.Queue;
using MilleFSEWrapper;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using Utility;
using log4net;

namespace Elvetia.Queueconsumer.Plugins
{
    /// <summary>
    /// Subclasses supply the project id, the per-row PrepareSend and SendDocument steps and the
    /// persisted lock flag accessors. They can override Login, DoWork, ManageRow and the XML
    /// customisation hooks.
    /// </summary>
    public abstract class PluginBASE : Elvetia.Queue.Consumer.BaseQueuePlugin
    {
		/// <summary>
		/// _delegateLogFile emits its JSON log entry only when both this fiscal code and the region
		/// code below are non-empty. Both start empty, so JSON logging stays off until a subclass
		/// fills them.
		/// </summary>
		protected string codiceFiscaleMedicoForLog = "";
        protected string codiceRegioneMedicoForLog = "";
        /// <summary>
        /// These loggers are static, so every PluginBASE-derived instance in the process shares
        /// them, and each constructor call replaces them through InitLog. They are null until the
        /// first InitLog call completes.
        /// </summary>
        protected static ILog loggerSend = null;
        protected static ILog loggerCancel = null;
        protected static ILog loggerSAML = null;
        /// <summary>
        /// This starts as a logger named after the type and is replaced in InitLog by the
        /// per-project logger. A failure in the constructor before InitLog leaves this default in
        /// place.
        /// </summary>
        protected static ILog Logger = log4net.LogManager.GetLogger(typeof(PluginBASE));


        //project info
        protected string projectId;
        /// <summary>
        /// serverName is the title of the "credentials not set" notification in DoWork. regionCode
        /// is written into Intestazione/Codice_Regione by ModifyMwPrescription. Neither is assigned
        /// here, so a subclass must set them.
        /// </summary>
        protected string serverName;
        protected string regionCode;

        /// <summary>
        /// Gates every credential step: the lock check in Start and DoWork, and credential lookup
        /// and Login in ManageRow. It is false by default, and with it false ManageRow never builds
        /// queryCredentials.
        /// </summary>
        protected bool isLoginRequested = false;

        /// <summary>
        /// XSLT keys used by GetRequest_SATPE and GetRequest_SATCER: the F variant is chosen for
        /// TipoImpegnativa "TER", the plain one for every other type, and the CER one for
        /// certificates.
        /// </summary>
        protected string xsltMwToSATPE;
        protected string xsltMwToSATPEF;
        protected string xsltMwToSATCER;

        /// <summary>
        /// When true, UpdateRow inserts an "n di m" progress text into notifications and DoWork
        /// asks the host to close the application after each pass. property_set can set it but
        /// cannot clear it.
        /// </summary>
        protected bool close_after_dispatching = false;
        
        /// <summary>
        /// Created in the constructor as a ctrlMain. Start, DoWork and EnableService cast it back
        /// to ctrlMain, so replacing it with another control type breaks those casts.
        /// </summary>
        public System.Windows.Forms.UserControl myMainInterface = null;
		protected string MSG_SERV_CRED_NOT_VALID = "L'utenza scelta non è valida.";
		protected string MSG_SERV_PASSWORD_EXPIRED = "Le credenziali di accesso ai Servizi di invio sono scadute. Per gli altri Servizi (Richiama, Visualizza, ecc.), Millewin continuerà a lavorare in modalità di Servizio offline.";
		protected string MSG_SERV_ACCOUNT_LOCKED = "I Servizi di invio sono bloccati perché l'utenza scelta è bloccata. Per gli altri Servizi di Millewin (es. \"Richiama\", \"Visualizza\"), Millewin continuerà a lavorare in modalità di Servizio offline.";

        /// <summary>
        /// Called from the base constructor, before the subclass constructor body has run, so an
        /// override must not depend on fields the subclass sets in its own constructor.
        /// </summary>
        protected abstract string GetProjectId();

		#region LOGGING

		/// <summary>
		/// Fans one message out to three sinks: the debug log manager under projectId and
		/// loggerName, the debug message window, and the log4net Logger at the matching level.
		/// Levels outside the five handled fall to a no-op for log4net only, while the first two
		/// sinks still receive the message.
		/// </summary>
		protected void _delegateLog(string logString, LogLevel logLevel, string loggerName, Exception ex = null)
        {
            ManagerProxy.getInstance().DebugLogManager.Log(logString, logLevel, projectId, loggerName);
            ManagerProxy.getInstance().DebugMessageManager.MsgDbg(loggerName, logString, logLevel);

            switch (logLevel)
            {
                case LogLevel.DEBUG:
                    Logger.Debug(logString);
                    break;
                case LogLevel.INFO:
                    Logger.Info(logString);
                    break;
                case LogLevel.WARN:
                    Logger.Warn(logString);
                    break;
                case LogLevel.ERROR:
                    Logger.Error(logString);
                    break;
                case LogLevel.FATAL:
                    Logger.Fatal(logString);
                    break;
                default:
                    {
                        Tools.Nop();
                        break;
                    }
            }
        }

        /// <summary>
        /// Writes the raw text to a per-project file through the debug log manager, then, when both
        /// doctor codes are set, wraps it in a LoggerObject and sends it to the JSON log and to one
        /// of the log4net loggers picked by the file name.
        /// </summary>
        protected void _delegateLogFile(string logString, string relFileName, bool bOverwriteMode)
        {
            ManagerProxy.getInstance().DebugLogManager.LogFile(logString, LogCommon.GetProjectFilename("VENETO", relFileName), bOverwriteMode);

            if ((!string.IsNullOrEmpty(logString)) && (!string.IsNullOrEmpty(codiceFiscaleMedicoForLog)) && (!string.IsNullOrEmpty(codiceRegioneMedicoForLog)))
            {
                LoggerObject loggerjson = new LoggerObject(logString, codiceFiscaleMedicoForLog, codiceRegioneMedicoForLog);
                // GetNomeServerForLog gives both names, so for a name "ABC" and a file mapping to
                // service S the project becomes "DEMAT_ABC" and the logger "ABC.S".
                String projectname = "DEMAT_" + GetNomeServerForLog();
                String loggername = GetNomeServerForLog() + "." + LogCommon.GetServiceFromFilename(relFileName);

                ManagerProxy.getInstance().DebugLogManager.Log(loggerjson, LogLevel.DEBUG, projectname, loggername);

                // Substring tests are checked in this order and the first match wins: DEMAT_INVIA
                // and DEMAT_VISALIZZA_PRESCRITTO go to the send logger, DEMAT_CANCELLA to the
                // cancel logger and SAML_ASSERTION to the SAML logger. Any other file name gets
                // only the JSON log entry.
                if (relFileName.Contains("DEMAT_INVIA"))
                {
                    loggerSend.Info(loggerjson);
                }
                else if (relFileName.Contains("DEMAT_CANCELLA"))
                {
                    loggerCancel.Info(loggerjson);
                }
                else if (relFileName.Contains("DEMAT_VISALIZZA_PRESCRITTO"))
                {
                    loggerSend.Info(loggerjson);
                }
                else if (relFileName.Contains("SAML_ASSERTION"))
                {
                    loggerSAML.Info(loggerjson);
                }
                else
                {
                    Tools.Nop();
                }
            }
        }

		#endregion

        #region PRIVATE FIELDS
        /// <summary>
        /// _NotificationTime throttles the "credentials not set" notification in DoWork to one
        /// every ten minutes. Because it starts at construction time, the first such notice appears
        /// no sooner than ten minutes after the plugin is created.
        /// </summary>
        private DateTime _NotificationTime = System.DateTime.Now;
        private DateTime _SendPrescriptionTime = System.DateTime.Now;

        /// <summary>
        /// Per-pass progress, reset in DoWork: leftToSend is the number of rows fetched and counter
        /// is the 1-based index of the row being handled. ManageRow skips the pause after the last
        /// row when counter equals leftToSend, and UpdateRow shows them as "3 di 10".
        /// </summary>
        private int leftToSend = 0;
        private int counter = 0;

        /// <summary>
        /// These defaults are overwritten from settings in the constructor. They set the pause
        /// between rows: with a delay of 1000 and 5 iterations, ManageRow sleeps 5 × 1000 ms and
        /// then a random 1 to 999 ms, so 5001 to 5999 ms in all.
        /// </summary>
        private int _prescription_interval_delay = 1000;
        private int _prescription_interval_iteration = 5;
        /// <summary>
        /// Minutes a login stays reusable. ManageRow skips Login when the credentials match the
        /// last ones logged in and less than this many minutes have passed since _LoginTime.
        /// </summary>
        private int _login_after_m = 25;
        private string _Name = String.Empty;
        private string _Description = String.Empty;
        private string _Author = String.Empty;
        private string _Version = String.Empty;
        #endregion

        /// <summary>
        /// Setup runs in a fixed order: settings, assembly metadata, timer, timestamps, projectId
        /// and then InitLog. Any exception is caught and logged, so a failure leaves the later
        /// steps undone and the plugin only partly initialised.
        /// </summary>
        public PluginBASE()
        {
            try
            {
                DAO.Millewin.DaoTools.LaunchDebugger();
				myMainInterface = new ctrlMain(this);
                _short_interval_check_queue = Properties.Settings.Default.short_interval_check_queue;
                _long_interval_check_queue = Properties.Settings.Default.long_interval_check_queue;
                _prescription_interval_delay = Properties.Settings.Default.p_interval_delay;
                _prescription_interval_iteration = Properties.Settings.Default.p_interval_iteration;
                _login_after_m = Properties.Settings.Default.login_after_m;
                _max_falilure_valid = Properties.Settings.Default.max_falilure_valid;

                // Name, Description, Author and Version come from the attributes of the concrete
                // subclass assembly, because this.GetType() is the derived type.
                AssemblyInfoHelper loader = new AssemblyInfoHelper(this.GetType());

                _Name = loader.Title;
                _Description = loader.Description;
                _Author = loader.Company;
                _Version = loader.AssemblyVersion;

                // The final Interval is the short queue interval in milliseconds. Start enables
                // the timer only when Interval is above 1, so a setting of 1, or a value that
                // makes the second assignment throw and leaves Interval at 1, keeps the plugin
                // from starting.
                _TIMER_BASE.Interval = 1;
                _TIMER_BASE.Interval = _short_interval_check_queue;
                // A System.Windows.Forms.Timer raises Tick on the UI thread, so every pass and
                // every Application.DoEvents call inside it runs there.
                _TIMER_BASE.Tick += new EventHandler(OnTimerBASEEvent);

                _LoginTime = System.DateTime.Now;
                _SendPrescriptionTime = System.DateTime.Now;

                // projectId must be set before InitLog, because the default GetNomeServerForLog
                // returns it to build the log file and logger names.
                projectId = GetProjectId();

                InitLog();
            }
            catch (Exception ex)
            {
                _delegateLog(ex.StackTrace, LogLevel.ERROR, MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Registers a log4net repository from a configuration file under the application base
        /// directory and binds the four loggers to it. For a name "ABC" it loads
        /// logCfg/DEMAT_ABC.log.xml and gets the loggers "DEMAT_ABC", "ABC.SendLogger",
        /// "ABC.CancelLogger" and "ABC.SAMLLogger".
        /// </summary>
        private void InitLog()
        {
            String nomeServer = GetNomeServerForLog();

            String nameLogger = "DEMAT_" + nomeServer;

            var logger1 = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"), $"{nameLogger}.log.xml");

            LoggerManager.AddToLogger(nameLogger, new FileInfo(logger1));

            Logger = log4net.LogManager.GetLogger(nameLogger, "DEMAT_" + nomeServer);
            loggerSend = log4net.LogManager.GetLogger(nameLogger, nomeServer + "." + "SendLogger");
            loggerCancel = log4net.LogManager.GetLogger(nameLogger, nomeServer + "." + "CancelLogger");
            loggerSAML = log4net.LogManager.GetLogger(nameLogger, nomeServer + "." + "SAMLLogger");
        }

        /// <summary>
        /// Override this to change the base name used for the log configuration file, the logger
        /// names and the JSON project name in _delegateLogFile. The default is projectId.
        /// </summary>
        protected virtual string GetNomeServerForLog()
        {
            return projectId;
        }
        public override string Description
        {
            get { return _Description; }
        }

        public override string Author
        {
            get { return _Author; }
        }

        public override Elvetia.Queue.Consumer.IPluginHost Host
        {
            get { return myHost; }
            set { myHost = value; }
        }

        public override string Name
        {
            get { return _Name; }
        }

        public override string Version
        {
            get { return _Version; }
        }

        public override System.Windows.Forms.UserControl MainInterface
        {
            get { return myMainInterface; }
        }

        /// <summary>
        /// Exact, case-sensitive match through List.Contains, so "abc" does not match "ABC".
        /// </summary>
        private bool _bProjectIsPresent(List<string> progetti, string project_name)
        {
            return progetti.Contains(project_name);
        }

        /// <summary>
        /// Start plugin
        /// </summary>
        public override void Start()
        {
            // Runs the queue cleanup first and then shows the status colours. A cleanup failure is
            // only logged inside _check_for_delete and does not stop the start.
            _check_for_delete();
            ctrlMain ctrlBASE = (ctrlMain)myMainInterface;
            ctrlBASE.SetStatus(System.Drawing.Color.Gray);
            ctrlBASE.SetStatus(System.Drawing.Color.Lime);

            if (_TIMER_BASE.Interval > 1)
            {
                // For a prescriber with login required, this turns the stored lock flag to match
                // the stored credentials. Locked with a password becomes unlocked, no password
                // becomes locked, and unlocked with a password is left alone.
                if (this.isLoginRequested && ((User)Elvetia.Millewin.Contract.Globals.User).Tipo == TipoUtente.PRESCRIBENTE)
                {
                    var cr = new CredenzialiManager(Elvetia.Millewin.Contract.Globals.Millewin).GetCredenziali2(projectId, "");
                    if (Get_LockService() || string.IsNullOrEmpty(cr.Password))
                    {
                        EnableService(!string.IsNullOrEmpty(cr.Password));

                        cr = null;
                    }
                }

				// The first tick comes one full short interval after this, so the queue is not
				// read at start unless schedule_now is used.
				_TIMER_BASE.Enabled = true;
            }
            else
            {
                _delegateLog("Can not start plugin", LogLevel.ERROR, MethodBase.GetCurrentMethod().Name);
            }

            // The host is told to add this plugin to its close list even when the timer could not
            // be enabled.
            OnSendMessage(new SendMessageArgs("ADD_PLUGIN_TO_LIST_FOR_CLOSE|" + _Name));
			ctrlBASE.SetStatus(System.Drawing.Color.Green);
        }

        /// <summary>
        /// Stop plugin
        /// </summary>
        public override void Stop()
        {
            // Disabling first stops further ticks, and the timer is then disposed together with
            // its Tick subscription.
            _TIMER_BASE.Enabled = false;
            _TIMER_BASE.Dispose();
        }


        /// <summary>
        /// Asks the queue DAO to delete entries with the given arguments. An exception is logged
        /// and swallowed, and the DAO is disposed by the using block either way.
        /// </summary>
        private void _check_for_delete()
        {
            using (var dao = new QueueConsumerDao(this.Connection))
            {
                try
                {
                    dao.Delete("X", true, true, false, 7);
                }
                catch (Exception ex)
                {
                    _delegateLog(ex.StackTrace, LogLevel.ERROR, MethodBase.GetCurrentMethod().Name, ex);
                }
            }
        }

        /// <summary>
        /// Check on demand
        /// </summary>
        public override void CheckDataOnDemand()
        {
        }

        /// <summary>
        /// Keys are compared in lower case, so "P_Interval_Delay" matches. Numeric keys are
        /// persisted to settings and copied to the working field only when the value parses. An
        /// unparsable value is ignored without any message, and an unknown key does nothing.
        /// </summary>
        public override void property_set(string name, string value)
        {
            switch (name.ToLower())
            {
                case "trace_response_history":
                    if (bool.TryParse(value, out bool traceResponseVal))
                    {
                        Properties.Settings.Default.trace_response_history = traceResponseVal;
                        Properties.Settings.Default.Save();
                    }
                    break;
                case "short_interval_check_queue":
                    if (int.TryParse(value, out int shortIntVal))
                    {
                        Properties.Settings.Default.short_interval_check_queue = shortIntVal;
                        Properties.Settings.Default.Save();
                        _short_interval_check_queue = shortIntVal;
                    }
                    break;
                case "long_interval_check_queue":
                    if (int.TryParse(value, out int longIntVal))
                    {
                        Properties.Settings.Default.long_interval_check_queue = longIntVal;
                        Properties.Settings.Default.Save();
                        _long_interval_check_queue = longIntVal;
                    }
                    break;
                case "p_interval_delay":
                    if (int.TryParse(value, out int pIntDelayVal))
                    {
                        Properties.Settings.Default.p_interval_delay = pIntDelayVal;
                        Properties.Settings.Default.Save();
                        _prescription_interval_delay = pIntDelayVal;
                    }
                    break;
                case "p_interval_iteration":
                    if (int.TryParse(value, out int pIntIterVal))
                    {
                        Properties.Settings.Default.p_interval_iteration = pIntIterVal;
                        Properties.Settings.Default.Save();
                        _prescription_interval_iteration = pIntIterVal;
                    }
                    break;
                // The key "max_failure_valid" writes the setting and field spelled
                // max_falilure_valid.
                case "max_failure_valid":
                    if (int.TryParse(value, out int maxFailureVal))
                    {
                        Properties.Settings.Default.max_falilure_valid = maxFailureVal;
                        Properties.Settings.Default.Save();
                        _max_falilure_valid = maxFailureVal;
                    }
                    break;
                case "login_after_m":
                    if (int.TryParse(value, out int loginAftVal))
                    {
                        Properties.Settings.Default.login_after_m = loginAftVal;
                        Properties.Settings.Default.Save();
                        _login_after_m = loginAftVal;
                    }
                    break;
                // Runs a pass immediately. Any exception from it is swallowed so the caller sees
                // no error.
                case "schedule_now":
                    try
                    {
                        this.ScheduleNow(value);
                    }
                    catch { }
                    break;
                // Any value, including "false", turns dispatch-and-close mode on.
                case "close_after_dispatching":
                    close_after_dispatching = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The timer is disabled during the pass so that a Tick processed by the
        /// Application.DoEvents calls inside ManageRow cannot start a nested pass. Enabled is set
        /// again only when DoWork returns, which also restarts the countdown, so the next tick
        /// comes a full interval after the pass ends.
        /// </summary>
        protected virtual void ScheduleNow(string value)
        {
            _TIMER_BASE.Enabled = false;
            
            this.DoWork();

            _TIMER_BASE.Enabled = true;
        }

        /// <summary>
        /// Same guard as ScheduleNow: stop the timer, run one pass, then start it again.
        /// </summary>
        private void OnTimerBASEEvent(object sender, EventArgs e)
        {
            _TIMER_BASE.Enabled = false;
            
            this.DoWork();

            _TIMER_BASE.Enabled = true;
        }

        /// <summary>
        /// Fetches this project's rows in status N or E that belong to the current user, ordered by
        /// date_upd, passing null for the two filters it does not use. A row that ManageRow leaves
        /// in N or E is therefore fetched again on the next pass.
        /// </summary>
        private List<QueueEntry> GetEntries()
        {
            var projectList = new List<string>();
            projectList.Add(projectId);
            var statuses = new List<string>();
            statuses.Add("N");
            statuses.Add("E");
            var idUsers = new List<IdMwUser>();
            idUsers.Add(((User)Elvetia.Millewin.Contract.Globals.User).IdMw);

            var orderBy = new List<string>() { "date_upd" };

            List<QueueEntry> DS = null;
            using (var dao = new QueueConsumerDao(this.Connection))
            {
                DS = dao.Get(projectList, statuses, null, idUsers, null, orderBy);
                
            }
            projectList.Clear();
            statuses.Clear();
            orderBy.Clear();
            projectList = null;
            statuses = null;
            orderBy = null;
            GC.Collect();

            return DS;
        }

        /// <summary>
        /// Set by the plugin host. Connection is handed to every QueueConsumerDao and
        /// PazienteAdapter created here.
        /// </summary>
        public override ACNUser User { get; set; }
        public override DBConnectionParams Connection { get; set; }

        /// <summary>
        /// Stores the inverse of bEnable as the lock flag, saves settings and refreshes the control
        /// so the UI shows the new state.
        /// </summary>
        public override void EnableService(bool bEnable)
        {
            this.Set_LockService(!bEnable);
            Properties.Settings.Default.Save();
            ((ctrlMain)myMainInterface).RefreshControls();
        }

        protected void LockService(string cf_titolare, bool is_login_skipped)
        {
        }

        /// <summary>
        /// Builds the blocked-service text. For ("", true) it gives "Servizi di invio bloccati
        /// perchè le credenziali dell'utente non sono valorizzate." followed by a new line and the
        /// instruction to enter them. A non-empty code adds " per &lt;code&gt;", and false switches
        /// to the "non sono valide" wording.
        /// </summary>
        private static string GetVerifyAccountMessage(string cf_titolare, bool is_a_password_empty_message)
        {
			return "Servizi di invio" + (!string.IsNullOrEmpty(cf_titolare) ? " per " + cf_titolare : "") + " bloccati perchè le credenziali dell'utente " + (is_a_password_empty_message ? "non sono valorizzate" : "non sono valide") + "." + Environment.NewLine + (is_a_password_empty_message ? "Inserire le credenziali dalla maschera di progetto in Millewin." : "Controllare o rinnovare le stesse se scadute collegandosi al portale della ULSS e successivamente in Millewin.");
        }

        #region PROTECTED FIELDS

        /// <summary>
        /// ManageRow measures the age of the last login from this value. The constructor sets it to
        /// the current time.
        /// </summary>
        protected DateTime _LoginTime;
        protected Timer _TIMER_BASE = new Timer();
        /// <summary>
        /// The credentials of the last login. ManageRow compares username and password with the
        /// freshly read ones to decide whether Login can be skipped. It starts as an empty
        /// Credenziali.
        /// </summary>
        protected Credenziali _lastUserLogged = new Credenziali();
        protected Elvetia.Queue.Consumer.IPluginHost myHost = null;
        protected Hashtable myHash = new Hashtable();
        /// <summary>
        /// Milliseconds, overwritten from settings in the constructor and kept in sync by
        /// property_set.
        /// </summary>
        protected int _short_interval_check_queue = 30000;
        protected int _long_interval_check_queue = 60000;
        protected int _max_falilure_valid = 5;
        #endregion

        /// <summary>
        /// Called once per row on the standard path. Returning false makes ManageRow treat the row
        /// as handled and move on without sending. Returning true makes ManageRow decode
        /// row.DataSend again, so any changes PrepareSend made to DataSend reach SendDocument.
        /// </summary>
        protected abstract bool PrepareSend(QueueEntry row, Dictionary<string, QueueParameter> parametri);
        protected abstract void SendDocument(QueueEntry row, Dictionary<string, QueueParameter> parametri);

        public abstract void Set_LockService(bool lockService);
        public abstract bool Get_LockService();
        public abstract void Save_LockService();

        /// <summary>
        /// Persists status and response first, then decides whether to notify. The notification is
        /// raised only for success or for a non-empty notifyMessage. Its text is content plus
        /// suffix, chosen by record type, the parametro_chiamata_asl value, the servizio and the
        /// status, in that order of priority.
        /// </summary>
        protected void UpdateRow(QueueEntry row, string status, string response, NotifyType notifyType = NotifyType.SUCCESS, string notifyMessage = "")
        {
            String messageToNotifySuffix = string.Empty;

            String messageToNotifyContent = string.Empty;

            bool bUpdateQueueEntryProgress = true;

            row.Status = status;
            row.Response = response;

            using (var dao = new QueueConsumerDao(this.Connection))
            {
                dao.Update(row);
            }

            if (notifyType == NotifyType.SUCCESS || notifyMessage != string.Empty)
            {
                // The service name is looked up as "servizio" and, when that comes back empty, as
                // "Servizio", so either spelling in DataSend works.
                string servizio = QueueParameterExtensionMethods.GetParameter(QueueParameterExtensionMethods.DecodeParameters(row.DataSend), "servizio") ;
                servizio = servizio != "" ? servizio : QueueParameterExtensionMethods.GetParameter(QueueParameterExtensionMethods.DecodeParameters(row.DataSend), "Servizio");

                string parametro_chiamata_asl = QueueParameterExtensionMethods.GetParameter(QueueParameterExtensionMethods.DecodeParameters(row.DataSend), "parametro_chiamata_asl");

                // Record type F uses a fixed text on success or the caller's message on failure.
                // Subtype D suppresses the notification entirely, although the row is still saved.
                if (row.RecordType == "F")
                {
                    if (row.Subtype == "D")
                    {
                        bUpdateQueueEntryProgress = false;
                    }


                    if (notifyType == NotifyType.SUCCESS)
                    {//positive notification
                        messageToNotifyContent = "Flusso ACN inviato con successo.";
                    }
                    else
                    {//negative notification
                        messageToNotifyContent = notifyMessage;
                    }

                    messageToNotifySuffix = "";
                }
				else if (parametro_chiamata_asl == "sar-iti41-rplc" && status.Equals("S"))
				{
					messageToNotifyContent = "Cancellazione su FSE Garrovo effettuata con successo";
					messageToNotifySuffix = "";
				}
				else if (notifyType == NotifyType.SUCCESS)
                {//positive notification
					// Example: servizio SATPE on success gives "Prescrizione " + "inviata con
					// successo". SAT59BIS gives "Report Flussi 59bis inviato con successo", and
					// any other service gives "Documento inviato con successo".
					messageToNotifyContent = servizio == "SATPE" ? "Prescrizione " : servizio == "SAT59BIS" ? "Report Flussi 59bis " : "Documento ";  
                    messageToNotifySuffix = (servizio == "SATPE" ? "inviata " : servizio == "SAT59BIS" ? "inviato " : "inviato ") + "con successo";
                }
                else
                {
                    // Status E is tested before the project-specific case, so an E row always gets
                    // the "Server non disponibile" text, whatever its project.
                    if (status.Equals("E"))
                    {//server unavailable
                        messageToNotifyContent = "Server non disponibile. " + (servizio == "SATPE" ? "La prescrizione " : servizio == "SAT59BIS" ? "Il report Flussi 59bis " : "Il documento ");
                        messageToNotifySuffix = "verrà " + (servizio == "SATPE" ? "inviata " : servizio == "SAT59BIS" ? "inviato " : "inviato ") + "in un secondo momento";

                        _delegateLog("status: " + status + " - " + notifyMessage, LogLevel.ERROR, MethodBase.GetCurrentMethod().Name);
                    }
                    else if (row.ProjectName == "GARROVO_FSE" && servizio == "SATPS")
				    {
					    // The exact code "XDSUnknownPatientId" maps to "Assistito non trovato.";
					    // any other message shows the stored response text instead.
					    if (notifyMessage == "XDSUnknownPatientId")
					    {
						    messageToNotifyContent = "Assistito non trovato.";
						    messageToNotifySuffix = "";
					    }
					    else
					    {
						    messageToNotifyContent = row.Response;
						    messageToNotifySuffix = "";
					    }
					}
                    else
                    {//render negative notification
                        messageToNotifyContent = "Invio " + (servizio == "SATPE" ? "prescrizione " : servizio == "SAT59BIS" ? "report Flussi 59bis " : "documento ");
                        messageToNotifySuffix = (servizio == "SATPE" ? "fallito " : servizio == "SAT59BIS" ? "fallito " : "fallito ");

                        _delegateLog("status: " + status + " - " + notifyMessage, LogLevel.ERROR, MethodBase.GetCurrentMethod().Name);
                    }

                }

                // The progress text goes between content and suffix. With counter 3 and leftToSend
                // 10, a SATPE success reads "Prescrizione 3 di 10 inviata con successo".
                if (close_after_dispatching)
                {
                    messageToNotifyContent = messageToNotifyContent
                        + ((counter).ToString() + " di " + leftToSend.ToString() + " ");
                }

                if (bUpdateQueueEntryProgress)
                {
                    OnNotify(new NotifyArgs(notifyType, "Plugin " + projectId, messageToNotifyContent+ messageToNotifySuffix));
                }
            }
        }

        /// <summary>
        /// Runs one pass. It first checks credentials, and only when the service is locked: with
        /// both username and password present the service is unlocked, otherwise a throttled notice
        /// is raised and the whole pass is skipped. Exceptions in this check are logged and the
        /// pass goes on.
        /// </summary>
        protected virtual void DoWork()
        {
            ctrlMain ctrlBASE = (ctrlMain)myMainInterface;

            if ((this.isLoginRequested) && (((User)Elvetia.Millewin.Contract.Globals.User).Tipo == TipoUtente.PRESCRIBENTE))
            {
                try
                {
                    var cr = new CredenzialiManager(Elvetia.Millewin.Contract.Globals.Millewin).GetCredenziali2(projectId, "");
                    if (Get_LockService())
                    {
                        if (!string.IsNullOrEmpty(cr.Password) && !string.IsNullOrEmpty(cr.Username))
                        {
                            EnableService(true);

                            cr = null;

							Get_LockService();
						}
                        else
                        {
							// Example: if the last notice was at 10:00, ticks at 10:05 stay silent
							// and a tick at 10:11 notifies and resets the time.
							if (((System.DateTime.Now) - _NotificationTime).TotalMinutes > 10)
							{
								_NotificationTime = System.DateTime.Now;
								OnNotify(new NotifyArgs(NotifyType.ERROR, serverName, GetVerifyAccountMessage("", true)));
							}

							return;
                        }
                    }
				}
                catch (Exception ex)
                {
                    _delegateLog(ex.StackTrace, LogLevel.ERROR, MethodBase.GetCurrentMethod().Name, ex);
                }
            }
			// ctrlBase and ctrlBASE refer to the same control object.
			ctrlMain ctrlBase = (ctrlMain)myMainInterface;
			try
			{
				// Yellow is shown while rows are processed, and the finally block sets Lime even
				// when the pass throws.
				ctrlBASE.SetStatus(System.Drawing.Color.Yellow);

				var DS = GetEntries();

                leftToSend = DS.Count;

                counter = 0;

				foreach (QueueEntry row in DS)
				{
                    counter = counter + 1;

					// A false result ends the pass. The remaining rows are still in status N or E
					// and are fetched again on the next tick.
					if (ManageRow(row) == false)
					{
						break;
					}
				}

				DS = null;
				GC.Collect();
			}
			catch (Exception ex)
			{
				_delegateLog(ex.StackTrace, LogLevel.ERROR, MethodBase.GetCurrentMethod().Name, ex);
			}
			finally
			{
				ctrlBase.SetStatus(System.Drawing.Color.Lime);

                // Once dispatch-and-close mode is on, the close request is sent after the pass
                // whether or not it threw.
                if (close_after_dispatching)
                {
                    this.OnSendMessage(new SendMessageArgs("CLOSE_APP|" + this._Name));
                }
            }
        }

        /// <summary>
        /// Handles one row and returns true to continue the pass or false to stop it. It works out
        /// whose credentials apply, sends GARROVO_FSE and LANVEDOR_PS_2.0 rows to their own
        /// senders, and runs the standard PrepareSend, Login and SendDocument path for the rest.
        /// After that it stops on status E or pauses before the next row.
        /// </summary>
        protected virtual bool ManageRow(QueueEntry row)
        {
            bool bSuspendAllQueue = false;

            bool is_login_performed_previous_row = false;
            Credenziali queryCredentials = null;

            // A row with no DataSend is skipped without an update, so it keeps its status and
            // comes back on the next pass.
            if (string.IsNullOrEmpty(row.DataSend))
            {
                return true;
            }
            else
            {
                var paramsCredenziali = QueueParameterExtensionMethods.DecodeParameters(row.DataSend);
              
                String lastUserLoggedCf = string.Empty;

                // Only non-prescriber users resolve a fiscal code here; for a prescriber
                // lastUserLoggedCf stays empty. For SAT59BIS the code comes from
                // GetIntestatarioCorrente using the sender and holder users, or from the current
                // user when either code is missing. For other services it is the CFTitolare of the
                // patient named by q_certificate_name.
                if (((User)Elvetia.Millewin.Contract.Globals.User).Tipo != TipoUtente.PRESCRIBENTE)
                {
                    string paramServizio = QueueParameterExtensionMethods.GetParameter(paramsCredenziali, "Servizio");
                    if (!string.IsNullOrEmpty(paramServizio) && paramServizio == "SAT59BIS")
                    {
                        string fiscalCodeTitolar = QueueParameterExtensionMethods.GetParameter(paramsCredenziali, "Titolare_flusso");
                        string fiscalCodeIntermediator = QueueParameterExtensionMethods.GetParameter(paramsCredenziali, "Inviante_flusso");
                        if (!string.IsNullOrEmpty(fiscalCodeTitolar) && !string.IsNullOrEmpty(fiscalCodeIntermediator))
                        {
                            User intermediatorUser = Elvetia.Millewin.Contract.Globals.Millewin.GetProfessionista(IdMwUser.GetIdMw(fiscalCodeIntermediator));
                            User titolarUser = Elvetia.Millewin.Contract.Globals.Millewin.GetProfessionista(IdMwUser.GetIdMw(fiscalCodeTitolar));
                            
                            lastUserLoggedCf = DAO.Millewin.DaoTools.GetIntestatarioCorrente(DAO.Millewin.DaoTools.IntestatarioTypes.SAT59BIS, intermediatorUser, titolarUser, projectId, Elvetia.Millewin.Contract.Globals.Millewin, false, "").CodiceFiscale;
						}
                        else
                        {
                            lastUserLoggedCf = ((User)Elvetia.Millewin.Contract.Globals.User).CodiceFiscale;
						}
					}
                    else
                    {
                        QueueParameter q_certificate_name = null;
                        // The parameter falls back to row.CertificateName. If neither exists, the
                        // row is set to W and true is returned so the pass continues.
                        if (!paramsCredenziali.TryGetValue("q_certificate_name", out q_certificate_name))
                        {
                            if (!string.IsNullOrEmpty(row.CertificateName))
                            {
                                q_certificate_name = new QueueParameter("q_certificate_name", row.CertificateName);
                            }
                            else
                            {
                                UpdateRow(row, "W", "Parametro q_certificate_name non trovato", NotifyType.ERROR, string.Empty);
                                return true;
                            }
                        }

                        lastUserLoggedCf = Elvetia.Millewin.Contract.Globals.Millewin.GetPaziente(q_certificate_name.Value).CFTitolare;
                    }
                }

                if (isLoginRequested)
                {
                    // GetCredenziali tries the user's own credentials first and then the holder's.
                    // queryCredentials stays null when login is not requested, which is why the
                    // next block tests the same flag.
                    queryCredentials = GetCredenziali(projectId, lastUserLoggedCf);
                }
                                

                if (isLoginRequested)
                {
                    var timeSpanFromLastLogin = DateTime.Now - _LoginTime;
                    // Example: with matching username and password, a login 10 minutes ago and
                    // _login_after_m at 25 this is true and Login is skipped. At 30 minutes it is
                    // false and Login runs again.
                    is_login_performed_previous_row = (((_lastUserLogged.Username == queryCredentials.Username) &&
                        (_lastUserLogged.Password == queryCredentials.Password)) &&
                        (timeSpanFromLastLogin.TotalMinutes < _login_after_m));
                }

                // GARROVO_FSE
                try
                {
                    // GARROVO_FSE routes some services to their own senders with the "GARROVO_FSE_SAR"
                    // credentials and returns true, so the standard path below never runs for
                    // them.
                    if (projectId == "GARROVO_FSE")
                    {
                        // Rows of this project use the "GARROVO_FSE_SAR" credentials and the
                        // "GARROVO" project name passed to MilleFSEWrapper.
                        var millewinProject = "GARROVO";
                        string servizio = QueueParameterExtensionMethods.GetParameter(paramsCredenziali, "Servizio");
                        // Only the exact string "false" counts. A missing or differently spelled
                        // ConcessoSsn keeps the row off this branch.
                        bool isNonConcessoSsn = "false".Equals(QueueParameterExtensionMethods.GetParameter(paramsCredenziali, "ConcessoSsn"));

                        if (servizio == "SATPE" && isNonConcessoSsn)
                        {
                            var credenzialiSar = GetCredenziali("GARROVO_FSE_SAR", lastUserLoggedCf);

                            // SatPE
                            SendToFseServer_DematNoSSn(row, millewinProject, credenzialiSar, paramsCredenziali);

                            return true;
                        }

                        if (servizio == "SATPS")
                        {
                            var credenzialiSar = GetCredenziali("GARROVO_FSE_SAR", lastUserLoggedCf);

                            // SatPS
                            SendToFseServer_SATPS(row, millewinProject, credenzialiSar, paramsCredenziali);

                            // After a successful send, the PDF is decoded from Base64 row.Data, or
                            // taken from row.Blob when Data is empty. It is written to a temporary
                            // file, attached to the patient as a certificate and the file is
                            // deleted. A failure here is only logged, and the row keeps status S.
                            if (row.Status == "S")
                            {
                                try
                                {
                                    IdMwPatient idPatient = new IdMwPatient(QueueParameterExtensionMethods.GetParameter(paramsCredenziali, "IdAssistitoMw"));
                                    String tempFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".pdf");
                                    byte[] pdfBytes;
                                    if (!string.IsNullOrEmpty(row.Data))
                                    {
                                        //Base64
                                        pdfBytes = Convert.FromBase64String(row.Data);
                                    }
                                    else
                                    {
                                        //Blob
                                        pdfBytes = row.Blob;
                                    }
                                    File.WriteAllBytes(tempFile, pdfBytes);
                                    Globals.Millewin.InserisciCertificatoConAllegato(idPatient, "Patient Summary", "XX-EDC", "Patient Summary", tempFile, DateTime.Now, null, null, null);
                                    File.Delete(tempFile);
                                }
                                catch (Exception e)
                                {
                                    Logger.Error(this, e);
                                }
                            }

                            return true;
                        }

                        // SAASPE rows are closed as W with the "dismesso" message and never sent.
                        if (servizio == "SAASPE")
                        {
                            UpdateRow(row,
                                        "W",
                                        "Servizio di cancellazione impegnativa dismesso",
                                        NotifyType.ERROR
                                        , "Servizio di cancellazione impegnativa dismesso");

                            return true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the GARROVO_FSE branch marks the row W with the exception
                    // message, and the pass continues.
                    UpdateRow(row,
                                "W",
                                "Invio fallito (ManageRow()): " + ex.Message,
                                NotifyType.ERROR
                                , ex.Message);

                    // error! jump to the next data
                    return true;
                }

                // LANVEDOR FSE 2.0
                // casistica: invio PS
                try
                {
                    // LANVEDOR_PS_2.0 rows never reach the standard path. Anything that is not
                    // SATPS is returned as handled without any update.
                    if ((row?.ProjectName == "LANVEDOR_PS_2.0"))
                    {
                        // parameters
                        String millewinProject = "LANVEDOR";

                        // Only SATPS is sent for this project. Other services return true with no
                        // update, so those rows stay in their current status.
                        if (QueueParameterExtensionMethods.GetParameter(paramsCredenziali, "Servizio") == "SATPS")
                        {
                            SendToMilleFSE_SATPS(row, millewinProject, paramsCredenziali);

                            return true;
                        }

                        return true;
                    }
                }
                catch (Exception ex)
                {
                    UpdateRow(row,
                                "W",
                                "Invio fallito (ManageRow()): " + ex.Message,
                                NotifyType.ERROR
                                , ex.Message);

                    // error! jump to the next data
                    return true;
                }

                // CASO STANDARD
                try
                {
                    if (PrepareSend(row, paramsCredenziali))
                    {
                        paramsCredenziali = QueueParameterExtensionMethods.DecodeParameters(row.DataSend);
                    }
                    else
                    {
                        return true;
                    }

                    // Login runs only when login is requested, the queue is not suspended and the
                    // previous login cannot be reused.
                    if ((isLoginRequested) && (!bSuspendAllQueue) && (!is_login_performed_previous_row))
                    {
                        // With no stored password the row is not sent and not updated.
                        // bSuspendAllQueue set here only affects this row, because the local is
                        // reset for each ManageRow call.
                        if (string.IsNullOrEmpty(queryCredentials.Password))
                        {
                            LockService(lastUserLoggedCf, true);

                            bSuspendAllQueue = true;

                            this._delegateLog("Login fallito: password non registrata", LogLevel.INFO, MethodBase.GetCurrentMethod().Name);
                        }
                        else
                        {
                            try
                            {
                                // Login can suspend the queue through its out parameter. A false
                                // return stops the pass at once, skipping the status check and the
                                // pause.
                                if (Login(row, queryCredentials, lastUserLoggedCf, out bSuspendAllQueue) == false)
                                {
                                    return false;
                                }
                            }
                            catch (Exception ex)
                            {
                                this._delegateLog("eccezione nella Login: " + ex.Message, LogLevel.ERROR, MethodBase.GetCurrentMethod().Name, ex);
                                throw ex;
                            }
                        }
                    }

                    if (!bSuspendAllQueue)
                    {
                        // Application.DoEvents pumps pending window messages so the UI stays
                        // responsive during long sends on the UI thread.
                        System.Windows.Forms.Application.DoEvents();
                        var timeSpanSincelastRequest = DateTime.Now - _SendPrescriptionTime;
                        System.Windows.Forms.Application.DoEvents();

                        try
                        {
                            SendDocument(row, paramsCredenziali);
                        }
                        catch (Exception ex)
                        {
                            this._delegateLog("eccezione nella SendDocument: " + ex.Message, LogLevel.ERROR, MethodBase.GetCurrentMethod().Name, ex);
                            throw ex;
                        }   
                        System.Windows.Forms.Application.DoEvents();
                    }
                    else
					{
                        this._delegateLog("Skipped send_message for locked plugin", LogLevel.ERROR, MethodBase.GetCurrentMethod().Name);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions rethrown from Login or SendDocument, and any other failure on the
                    // standard path, end here: the row is marked W and the pass continues.
                    UpdateRow(row, "W", "Invio fallito (ManageRow()): " + ex.Message, NotifyType.ERROR, ex.Message);
                }

                System.Windows.Forms.Application.DoEvents();

                // A row left in status E, such as a timeout from SendToMilleFSE_SATPS, stops the
                // pass. The row and all later rows are retried on the next tick.
                if (row.Status == "E")
                {
                    _LoginTime.AddMinutes(_login_after_m + 1);
                    return false;
                }

                Random wait = new Random();
                int pi = _prescription_interval_iteration;
                int pd = _prescription_interval_delay;

                int lRandom = wait.Next(1, _prescription_interval_delay);                
                // The pause runs only between rows, so after the last row of a pass the method
                // returns at once.
                if (this.counter < this.leftToSend)
                {
					for (int i = 0; i < _prescription_interval_iteration; i++)
					{
						System.Threading.Thread.Sleep(_prescription_interval_delay);
						System.Windows.Forms.Application.DoEvents();
					}
					System.Threading.Thread.Sleep(wait.Next(1, _prescription_interval_delay));
				}

                wait = null;
            }
            return true;
        }

		/// <summary>
		/// Builds the send arguments for a SATPE row not under SSN: the signer and patient ids, the
		/// PDF from the PROMEMORIA print stream, the obscuring flag, a fixed document type and
		/// protocol type NRBE. Without an Nrbe value the row is set to W and the server is not
		/// called.
		/// </summary>
		private void SendToFseServer_DematNoSSn(QueueEntry row, string zalveliaProject, Credenziali cr, Dictionary<string, QueueParameter> parametri)
        {
            IdMwUser idFirmatario = new IdMwUser(QueueParameterExtensionMethods.GetParameter(parametri, "IdFirmatarioPrescrizioneMw"));

			IdMwPatient idAssistitoMw = new IdMwPatient(QueueParameterExtensionMethods.GetParameter(parametri, "IdAssistitoMw"));

			String base64Pdf = Utility.GenericUtils.GetPrintStream(QueueParameterExtensionMethods.GetParameter(parametri, "PROMEMORIA")).Value;

			String oscuramento = QueueParameterExtensionMethods.GetParameter(parametri, "Oscuramento");

            String existingDocumentUniqueId = string.Empty;
            
            String documentType = "57833-6";

            String protocolType = "NRBE";

			String protocolValue = QueueParameterExtensionMethods.GetParameter(parametri, "Nrbe");

			if (!string.IsNullOrWhiteSpace(protocolValue))
			{
				SendToFseServer_BASE(row, zalveliaProject, cr, idFirmatario, idAssistitoMw, base64Pdf, oscuramento, existingDocumentUniqueId, documentType, protocolType, protocolValue);
			}
            else
			{
				var ret_error_cause = "(mancata valorizzazione del campo nrbe)";				
				UpdateRow(row, "W", "Invio fallito " + ret_error_cause, NotifyType.ERROR, "invio fascia c a zalvelia fallito " + ret_error_cause);
			}
        }

		/// <summary>
		/// Sends a SATPS row: the signer comes from IdIntestatarioMw, the document is the Base64
		/// text in row.Data, and no existing document id or protocol is given.
		/// </summary>
		private void SendToFseServer_SATPS(QueueEntry row, string zalveliaProject, Credenziali cr, Dictionary<string, QueueParameter> parametri)
        {
            IdMwUser idFirmatario = new IdMwUser(QueueParameterExtensionMethods.GetParameter(parametri, "IdIntestatarioMw"));

			IdMwPatient idAssistitoMw = new IdMwPatient(QueueParameterExtensionMethods.GetParameter(parametri, "IdAssistitoMw"));

			String base64Pdf = row.Data;

			String oscuramento = QueueParameterExtensionMethods.GetParameter(parametri, "Oscuramento");

            String existingDocumentUniqueId = string.Empty;

			String documentType = "pss";

			String protocolType = string.Empty;

			String protocolValue = string.Empty;

			SendToFseServer_BASE(row, zalveliaProject, cr, idFirmatario, idAssistitoMw, base64Pdf, oscuramento, existingDocumentUniqueId, documentType, protocolType, protocolValue);
		}

		/// <summary>
		/// Looks up the professional and the patient, takes the patient's external id under key
		/// "020MPI" and calls MetadataReport. The row is set to S only when the XML reply's root
		/// Code element is "OK"; any other reply, an empty reply or missing input sets it to W.
		/// </summary>
		private void SendToFseServer_BASE(QueueEntry row, string zalveliaProject, Credenziali cr, IdMwUser idFirmatario, IdMwPatient idAssistitoMw, String base64Pdf, String oscuramento, string existingDocumentUniqueId, string documentType, string protocolType, string protocolValue)
        {
            User professionista = Elvetia.Millewin.Contract.Globals.Millewin.GetProfessionista(idFirmatario);

			IPaziente paziente = new PazienteAdapter(this.Connection).GetPatientFromId(idAssistitoMw.IdStr);

			var fiscalCode = paziente.CodiceFiscale;

			var mpiPaziente = paziente.IdentificativoEsterno.Where(i => i.Key.Equals("020MPI")).FirstOrDefault().Value;

            // Visibility is "R" only when Oscuramento is "true" in any letter case. Null, empty or
            // any other value gives "N".
            string visibility = "true".Equals(oscuramento?.ToLower()) ? "R" : "N";

			bool retOperationSuccess = false;
			string retErrorCause = null;

			if (!string.IsNullOrWhiteSpace(mpiPaziente) && !string.IsNullOrWhiteSpace(base64Pdf)) { 
				var authTokenParameters = new Dictionary<string, object>
				{
					{ "username", cr.Username },
					{ "password", cr.Password },
					{ "pincode", "TODO" }
				};

				MilleFSEWrapper.MilleFSEWrapper milleFSEWrapper = new MilleFSEWrapper.MilleFSEWrapper(zalveliaProject, professionista.CodiceFiscale, professionista.CodiceRegione, professionista.CodiceAsl, null, null);

				var returnString = milleFSEWrapper.MetadataReport(professionista.CodiceFiscale, mpiPaziente, authTokenParameters, base64Pdf, existingDocumentUniqueId, documentType, visibility, protocolType, protocolValue);

				if (!string.IsNullOrWhiteSpace(returnString))
				{
					// The reply must be XML with Code and optionally Error under the root. An
					// empty reply leaves success false and the cause null.
					var doc = XDocument.Parse(returnString);
                    retOperationSuccess = "OK".Equals((string)doc.Root.Element("Code"));
					if (!retOperationSuccess)
					{
						retErrorCause = (string)doc.Root.Element("Error");
                    }
				}
			} else
			{
				// Lists the missing inputs by name. With both missing the cause reads "(mancata
				// valorizzazione dei seguenti campi: mpiPaziente,base64Pdf)".
				retErrorCause = "(mancata valorizzazione dei seguenti campi: " + string.Join(",",new string[] { string.IsNullOrWhiteSpace(mpiPaziente) ? "mpiPaziente" : null, string.IsNullOrWhiteSpace(base64Pdf) ? "base64Pdf" : null }.Where(i => i != null)) + ")";
			} 

			if (retOperationSuccess)
			{
				UpdateRow(row, "S", "OK", NotifyType.SUCCESS, string.Empty);
			}
			else
			{
                // The cause is prefixed with ": " only when present, so a cause X gives the
                // response "Invio fallito : X", and with no cause the response is "Invio fallito
                // ".
                retErrorCause = (!string.IsNullOrWhiteSpace(retErrorCause)) ? ": " + retErrorCause : "";
				UpdateRow(row, "W", "Invio fallito " + retErrorCause, NotifyType.ERROR, "invio fascia c a zalvelia fallito " + retErrorCause);
			}
        }
		/// <summary>
		/// Publishes or replaces a Patient Summary. It compares the last document known to the
		/// queued row, read from JsonLastDocInfo, with the last one the server reports, stores the
		/// returned WorkflowInstanceId in DataSend and sets the row to S, E or W.
		/// </summary>
		private void SendToMilleFSE_SATPS(QueueEntry row, string zalveliaProject, Dictionary<string, QueueParameter> parametri)
		{
			// Shows the wait cursor while the server calls run, and resets it to the default at
			// the end.
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;


			IdMwUser idFirmatario = new IdMwUser(QueueParameterExtensionMethods.GetParameter(parametri, "IdIntestatarioMw"));

			IdMwPatient idAssistitoMw = new IdMwPatient(QueueParameterExtensionMethods.GetParameter(parametri, "IdAssistitoMw"));

			string filtroClassCode = QueueParameterExtensionMethods.GetParameter(parametri, "FiltroClassCode");

			string filtroTypeCode = QueueParameterExtensionMethods.GetParameter(parametri, "FiltroTypeCode");

			string visibility = QueueParameterExtensionMethods.GetParameter(parametri, "Visibility");

			String jsonLastDocInfo = QueueParameterExtensionMethods.GetParameter(parametri, "JsonLastDocInfo");

            String forcedPublish = QueueParameterExtensionMethods.GetParameter(parametri, "ForcedPublish");

			string lastDocValidationDate = null;
			string lastDocUniqueDocumentIdentifier = null;
			string lastDocDocumentIdentifier = null;
            if (!string.IsNullOrWhiteSpace(jsonLastDocInfo))
            {
				// JsonLastDocInfo must be a JSON object. Its ValidationDate,
				// UniqueDocumentIdentifier and DocumentIdentifier fields drive the publish or
				// replace choice below.
				JObject lastDocInfo = JObject.Parse(jsonLastDocInfo);
                lastDocValidationDate = (string)lastDocInfo["ValidationDate"];
                lastDocUniqueDocumentIdentifier = (string)lastDocInfo["UniqueDocumentIdentifier"];
                lastDocDocumentIdentifier = (string)lastDocInfo["DocumentIdentifier"];
            }

            string jsonEncryptedPdf = row.Data;

			User idFirmatarioUser = Elvetia.Millewin.Contract.Globals.Millewin.GetProfessionista(idFirmatario);

			IPaziente paziente = new PazienteAdapter(this.Connection).GetPatientFromId(idAssistitoMw.IdStr);

			MilleFSEWrapper.MilleFSEWrapper milleFSEWrapper = new MilleFSEWrapper.MilleFSEWrapper(zalveliaProject, idFirmatarioUser.CodiceFiscale, idFirmatarioUser.CodiceRegione, idFirmatarioUser.CodiceAsl,idFirmatarioUser.Cognome, idFirmatarioUser.Nome);
			
			// Only ValidationDate is read from the server's reply. An empty reply leaves the
			// retrieved date null.
			string jsonRes = milleFSEWrapper.RetrieveLastDocumentInfo(idFirmatarioUser.CodiceFiscale, paziente.CodiceFiscale, filtroClassCode, filtroTypeCode);
            string retrievedLastDocValidationDate = null;
			if (!string.IsNullOrWhiteSpace(jsonRes))
            {
				retrievedLastDocValidationDate = (string)JObject.Parse(jsonRes)["ValidationDate"];
			}

			bool retOperationSuccess;
			string retErrorCause = default, retWorkflowInstanceId = default;
			SoapManager.Severity retErrorSeverity = default;

			// A new publish happens when the row has no stored unique id or ForcedPublish is
			// "yes". A replace happens when the stored and retrieved dates are equal, for example
			// both X. If the server reports a later date Y, the row is treated as obsolete and
			// fails without a call.
			if (string.IsNullOrEmpty(lastDocUniqueDocumentIdentifier) || forcedPublish == "yes") {
                retOperationSuccess = milleFSEWrapper.ValidateAndPublishPdf(
                                Convert.FromBase64String(jsonEncryptedPdf),
                                visibility,
                                Convenzione.Convenzionato.Equals(paziente.TipoConvenzione),
                                null,
                                out retWorkflowInstanceId, out retErrorCause, out retErrorSeverity
                            );
            } else if (lastDocValidationDate == retrievedLastDocValidationDate)
            {
                retOperationSuccess = milleFSEWrapper.ValidateAndReplacePdf(
                                Convert.FromBase64String(jsonEncryptedPdf),
                                visibility,
                                Convenzione.Convenzionato.Equals(paziente.TipoConvenzione),
                                lastDocUniqueDocumentIdentifier,
                                lastDocDocumentIdentifier,
                                null,
                                out retWorkflowInstanceId, out retErrorCause, out retErrorSeverity
                            );
            }
            else
			{
				retOperationSuccess = false;
                retWorkflowInstanceId = string.Empty;
                retErrorCause = "invio al fasciolo non effettuato: il Patient Summary nella coda di invio è obsoleto";
                retErrorSeverity = SoapManager.Severity.Error;
            }

            // DataSend is decoded again rather than reusing parametri, the workflow id is added
            // and the text is re-encoded. It reaches the database only through the UpdateRow call
            // that follows.
            parametri = QueueParameterExtensionMethods.DecodeParameters(row.DataSend);
            QueueParameterExtensionMethods.AddParameter(parametri, "WorkflowInstanceId", retWorkflowInstanceId);
            row.DataSend = QueueParameterExtensionMethods.EncodeParameters(parametri);

			if (retOperationSuccess)
			{
				UpdateRow(row, "S", "OK", NotifyType.SUCCESS, string.Empty);
			}
			else
			{
				string errMess = (!string.IsNullOrWhiteSpace(retErrorCause)) ? ": " + retErrorCause : "";
                // Warning severity maps to E, so ManageRow stops the pass and the row is retried
                // on the next tick. Other failures map to W.
                string rowStatus = IsTimeoutError(retErrorCause, retErrorSeverity) ? "E" : "W";
				UpdateRow(row, rowStatus, "Invio fallito " + errMess, NotifyType.ERROR, "invio fallito " + errMess);
			}


			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}

        /// <summary>
        /// Only the severity is consulted: Warning counts as a timeout and every other severity
        /// does not. The message argument is not read.
        /// </summary>
        private static bool IsTimeoutError(string retErrorMessage, SoapManager.Severity retErrorSeverity)
        {
            return retErrorSeverity == SoapManager.Severity.Warning;
        }

		/// <summary>
		/// Login
		/// </summary>
		/// <returns></returns>
		protected virtual bool Login(QueueEntry row, Credenziali cr, string cf_titolare, out bool bPluginIsLocked)
        {
            // The default reports success without locking. An override that returns false stops
            // the current pass, and one that sets bPluginIsLocked skips sending for that row.
            bPluginIsLocked = false;
            return true;
        }

        /// <summary>
        /// Builds the external prescription XML in stages: fetch, check for deletion, header and
        /// doctor update, extra id, XSLT transform, then external customisation. Every failure
        /// marks the row W itself and returns an empty string, so a caller must treat empty as
        /// already handled and must not update the row again.
        /// </summary>
        protected virtual string GetRequest_SATPE(QueueEntry row, Dictionary<string, QueueParameter> parametri)
        {
            string notifyMessage, internalMessage;

            string mwPrescription = string.Empty;
            string satPrescription = string.Empty;

            string tipoImpegnativaMw = QueueParameterExtensionMethods.GetParameter(parametri, "TipoImpegnativa"); 

            // XML DI MILLEWIN
            // --------------------------------- INIZIO: XML MILLEWIN ----------------------------------
            // 1 - recupero XML MILLEWIN
            try
            {
                mwPrescription = GetMwPrescription(parametri, out notifyMessage, out internalMessage);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogFile(mwPrescription, "queue_mw_prescription_pre.xml", true);

                // errore
                if (mwPrescription == String.Empty)
                {
                    UpdateRow(row, "W", "Invio fallito: " + internalMessage, NotifyType.ERROR, notifyMessage);

                    return String.Empty;
                }
            }
            catch (Exception exMwPrescription)
            {
                notifyMessage = "invio fallito";
                internalMessage = "problemi nel recupero dati impegnativa (GetMwPrescription) (" + exMwPrescription.Message + ")";

                UpdateRow(row, "W", "Invio fallito: " + internalMessage, NotifyType.ERROR, notifyMessage);

                return String.Empty;
            }

            // 2 - verifica se la prescrizione non sia stata cancellata
            try
            {
                if (VerifyMwPrescription(mwPrescription, out notifyMessage, out internalMessage) == false)
                {
                    UpdateRow(row, "W", "Invio fallito: " + internalMessage, NotifyType.ERROR, notifyMessage);
                    return string.Empty;
                }
            }
            catch (Exception exVerifyMetadata)
            {
                notifyMessage = "invio fallito";
                internalMessage = "problemi nel recupero dati impegnativa (VerifyMwPrescription) (" + exVerifyMetadata.Message + ")";

                UpdateRow(row, "W", "Invio fallito: " + internalMessage, NotifyType.ERROR, notifyMessage);

                return string.Empty;
            }

            // 3 - aggiornamento di: software inviante, progetto, regione, catalogo, data e ora invio, medici
            try
            {
                mwPrescription = ModifyMwPrescription(mwPrescription, out notifyMessage, out internalMessage, parametri);
                if (mwPrescription == String.Empty)
                {
                    UpdateRow(row, "W", "Invio fallito: " + internalMessage, NotifyType.ERROR, notifyMessage);
                    return String.Empty;
                }
            }
            catch (Exception exPresServerJL)
            {
                notifyMessage = "invio fallito";
                internalMessage = "problemi nel recupero dati impegnativa (ModifyMwPrescription) (" + exPresServerJL.Message + ")";

                UpdateRow(row, "W", "Invio fallito: " + internalMessage, NotifyType.ERROR, notifyMessage);

                return String.Empty;
            }

            // 4 - aggiornamento campi specifici per l'id aggiuntivo
            try
            {
                mwPrescription = AddIdAggiuntivoToMwPrescription(mwPrescription, out notifyMessage, out internalMessage, parametri);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogFile(mwPrescription, "queue_mw_prescription_post.xml", true);
            }
            catch (Exception exAddMetadata)
            {
                notifyMessage = "invio fallito";
                internalMessage = "problemi nel recupero dati impegnativa (AddIdAggiuntivoToMwPrescription) (" + exAddMetadata.Message + ")";

                UpdateRow(row, "W", "Invio fallito: " + internalMessage, NotifyType.ERROR, notifyMessage);

                return string.Empty;
            }
            // --------------------------------- FINE: XML MILLEWIN ----------------------------------

            // TRASFORMAZIONE
            // --------------------------------- INIZIO: TRASFORMAZIONE ----------------------------------
            // 5 - trasformazione XSLT
            try
            {
                // selezione xslt da applicare
                string xslt_key_detail_used = string.Empty;
                // TER prescriptions use the F transform and all other types use the plain one.
                if (tipoImpegnativaMw == "TER")
                {
                    xslt_key_detail_used = xsltMwToSATPEF;
                }
                else
                {
                    xslt_key_detail_used = xsltMwToSATPE;
                }

                satPrescription = DAO.Millewin.DaoTools.XsltTransform(mwPrescription, xslt_key_detail_used, false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogFile(satPrescription, "queue_external_prescription_pre.xml", true);

                if (mwPrescription == String.Empty)
                {
                    UpdateRow(row, "W", "Invio fallito: trasformazione xslt non riuscita", NotifyType.ERROR, "invio fallito");
                    return String.Empty;
                }
            }
            catch (Exception exTransformation)
            {
                notifyMessage = "invio fallito";
                internalMessage = "problemi nel recupero dati impegnativa (ModifyMwPrescription) (" + exTransformation.Message + ")";

                UpdateRow(row, "W", "Invio fallito: " + internalMessage, NotifyType.ERROR, notifyMessage);

                return string.Empty;
            }
            // --------------------------------- FINE: TRASFORMAZIONE ----------------------------------

            // AGGIUNTE
            // --------------------------------- INIZIO: AGGIUNTE: CUSTOMIZZAZIONI ESTERNE ----------------------------------
            try
            {
                satPrescription = ModifyExternalPrescription(satPrescription, out notifyMessage, out internalMessage, parametri);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogFile(satPrescription, "queue_external_prescription_post.xml", true);
                if (satPrescription == String.Empty)
                {
                    UpdateRow(row, "W", "Invio fallito: " + internalMessage, NotifyType.ERROR, notifyMessage);
                    return String.Empty;
                }
            }
            catch (Exception exAddMetadata)
            {
				notifyMessage = "invio fallito";
				internalMessage = "problemi nel recupero dati impegnativa (ModifyMwPrescription) (" + exAddMetadata.Message + ")";
				UpdateRow(row, "W", "Invio fallito: " + internalMessage, NotifyType.ERROR, notifyMessage);
                return string.Empty;
            }
            // --------------------------------- FINE: AGGIUNTE: CUSTOMIZZAZIONI ESTERNE ----------------------------------

            return satPrescription;
        }

        /// <summary>
        /// Same pattern for certificates: the source XML is row.Data, it is transformed with
        /// xsltMwToSATCER and then passed to ModifyExternalCert. An empty result at any stage marks
        /// the row W and returns empty.
        /// </summary>
        protected virtual string GetRequest_SATCER(QueueEntry row, Dictionary<string, QueueParameter> parametri)
        {
            string notifyMessage, internalMessage;

            string mwPrescription = string.Empty;
            string satPrescription = string.Empty;

            // XML DI MILLEWIN
            // --------------------------------- INIZIO: XML MILLEWIN ----------------------------------
            // 1 - recupero XML MILLEWIN
            try
            {
                mwPrescription = row.Data;
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogFile(mwPrescription, "queue_melsarix_cert.xml", true);

                // errore
                if (mwPrescription == String.Empty)
                {
                    notifyMessage = "invio secondario fallito";
                    internalMessage = "problemi nel recupero dati certificato MELSARIX (row.Data is emty)";
                    UpdateRow(row, "W", "Invio fallito: " + internalMessage, NotifyType.ERROR, notifyMessage);

                    return String.Empty;
                }
            }
            catch (Exception exMwPrescription)
            {
                notifyMessage = "invio secondario fallito";
                internalMessage = "problemi nel recupero dati certificato MELSARIX (row.Data) (" + exMwPrescription.Message + ")";

                UpdateRow(row, "W", "Invio fallito: " + internalMessage, NotifyType.ERROR, notifyMessage);

                return String.Empty;
            }
            // --------------------------------- FINE: XML MILLEWIN ----------------------------------

            // TRASFORMAZIONE
            // --------------------------------- INIZIO: TRASFORMAZIONE ----------------------------------
            // 1 - trasformazione XSLT
            try
            {
                // selezione xslt da applicare
                string xslt_key_detail_used = string.Empty;
                xslt_key_detail_used = xsltMwToSATCER;

                satPrescription = DAO.Millewin.DaoTools.XsltTransform(mwPrescription, xslt_key_detail_used, false);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogFile(satPrescription, "queue_external_cert_pre.xml", true);

                if (satPrescription == String.Empty)
                {
                    notifyMessage = "invio fallito";
                    internalMessage = "problemi nella trasformazione dati certificato MELSARIX (XsltTransform) (output is empty)";

                    UpdateRow(row, "W", "Invio fallito: " + internalMessage, NotifyType.ERROR, notifyMessage);

                    return String.Empty;
                }
            }
            catch (Exception exTransformation)
            {
                notifyMessage = "invio fallito";
                internalMessage = "problemi nella trasformazione dati certificato MELSARIX (XsltTransform) (" + exTransformation.Message + ")";
                UpdateRow(row, "W", "Invio fallito: " + internalMessage, NotifyType.ERROR, notifyMessage);

                return string.Empty;
            }
            // --------------------------------- FINE: TRASFORMAZIONE ----------------------------------

            // AGGIUNTE
            // --------------------------------- INIZIO: AGGIUNTE: CUSTOMIZZAZIONI ESTERNE ----------------------------------
            // 2 - aggiornamento campi specifici: notificaId
            try
            {
                satPrescription = ModifyExternalCert(satPrescription, out notifyMessage, out internalMessage, parametri);
                DAO.Millewin.ManagerProxy.getInstance().DebugLogManager.LogFile(satPrescription, "queue_external_cert_post.xml", true);
                if (satPrescription == String.Empty)
                {
                    UpdateRow(row, "W", "Invio fallito: " + internalMessage, NotifyType.ERROR, notifyMessage);
                    return String.Empty;
                }
            }
            catch (Exception exAddMetadata)
            {
                notifyMessage = "invio fallito";
                internalMessage = "problemi nella modifica dati certificato MELSARIX (ModifyExternalCert) (" + exAddMetadata.Message + ")";

                UpdateRow(row, "W", "Invio fallito: " + internalMessage, NotifyType.ERROR, notifyMessage);
                return string.Empty;
            }
            // --------------------------------- FINE: AGGIUNTE: CUSTOMIZZAZIONI ESTERNE ----------------------------------

            return satPrescription;
        }
        /// <summary>
        /// Needs both IdAssistitoMw and IdImpegnativaMw. If either is empty it returns empty with a
        /// message saying which one is missing; otherwise it asks the contract object for the
        /// prescription XML.
        /// </summary>
        private string GetMwPrescription(Dictionary<string, QueueParameter> parametri, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            string mwPrescription = string.Empty;

            string idImpegnativaMw = QueueParameterExtensionMethods.GetParameter(parametri, "IdImpegnativaMw");
            string idAssistitoMw = QueueParameterExtensionMethods.GetParameter(parametri, "IdAssistitoMw");

            try
            {
                if (string.IsNullOrEmpty(idAssistitoMw) || string.IsNullOrEmpty(idImpegnativaMw))
                {
                    notifyMessage = "invio fallito";
                    // Example: with only the patient id missing the internal message is
                    // "id_assistito assente"; with both missing it names both.
                    internalMessage = string.IsNullOrEmpty(idAssistitoMw) && string.IsNullOrEmpty(idImpegnativaMw) ? "id_assistito e id_impegnativa assenti" :  (string.IsNullOrEmpty(idAssistitoMw) ? "id_assistito assente" : "id_impegnativa assente");
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                notifyMessage = "invio fallito";
                internalMessage = "problemi nel recupero dati impegnativa (id_assistito e/o id_impegnativa) (" + ex.Message + ")";
                return string.Empty;
            }

            try
            {
                mwPrescription = Globals.Millewin.GeneraPublImpegnativaString(idAssistitoMw, idImpegnativaMw);
            }
            catch (Exception ex)
            {
                notifyMessage = "invio fallito";
                internalMessage = "problemi nel recupero dati impegnativa (GeneraPublImpegnativaString()) (" + ex.Message + ")";
                return string.Empty;
            }

            return mwPrescription;
        }

        /// <summary>
        /// Treats an empty &lt;root&gt;/Elenco_pazienti/PAZIENTE/id_paziente_mw value as a
        /// prescription already deleted and returns false with that message. A read error also
        /// returns false.
        /// </summary>
        private bool VerifyMwPrescription(string xmlMwPrescription, out string notifyMessage, out string internalMessage)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            try
            {
                if (MilleUtils.GetValue(xmlMwPrescription, MilleUtils.DocumentElement(xmlMwPrescription)
                    + "/Elenco_pazienti"
                    + "/PAZIENTE"
                    + "/id_paziente_mw") == string.Empty)
                {
                    notifyMessage = "la prescrizione risulta già cancellata nel db";
                    internalMessage = "problemi nel recupero dati impegnativa (prescrizione già cancellata nel db)";
                    return false;
                }
            }
            catch (Exception ex)
            {
                notifyMessage = "invio fallito";
                internalMessage = "problemi nel recupero dati impegnativa (VerifyMwPrescription) (" + ex.Message + ")";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Applies six steps in order, each in its own try block. A failure returns an empty string
        /// with an internal message that names the step number, from ModifyMwPrescription(1) to
        /// ModifyMwPrescription(6).
        /// </summary>
        protected virtual string ModifyMwPrescription(string xmlMwPrescription, out string notifyMessage, out string internalMessage, Dictionary<string, QueueParameter> parametri)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            string tipoImpegnativaMw = QueueParameterExtensionMethods.GetParameter(parametri, "TipoImpegnativa");
            string inviaSoloRicetteConMedicinaliOPrestazioni = QueueParameterExtensionMethods.GetParameter(parametri, "InviaRicetteATestoLibero");

            try
            {
                // The sending software identifier is read from the properties manager and added to
                // the XML.
                string softwareIdentifier = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("OPZIONI", "mcchn_idntfctr");
                xmlMwPrescription = xmlMwPrescription = MilleUtils.AddSoftwareInvianteToMwPrescriptionXml_NOT_SAFE(xmlMwPrescription, softwareIdentifier);
            }
            catch (Exception ex)
            {
                notifyMessage = "invio fallito";
                internalMessage = "problemi nel recupero dati impegnativa (ModifyMwPrescription(1)) (" + ex.Message + ")";
                return string.Empty;
            }

            // 2 - aggiornamento di: progetto, regione, catalogo
            try
            {
                // Example: for projectId "ABC" the catalogue becomes "Catalogo Unico ABC".
                // regionCode must be set by the subclass before this runs.
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, MilleUtils.DocumentElement(xmlMwPrescription) + "/Intestazione/Progetto", projectId);
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, MilleUtils.DocumentElement(xmlMwPrescription) + "/Intestazione/Codice_Regione", regionCode);
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, MilleUtils.DocumentElement(xmlMwPrescription) + "/Intestazione/Catalogo", "Catalogo Unico " + projectId);
            }
            catch (Exception ex)
            {
                notifyMessage = "invio fallito";
                internalMessage = "problemi nel recupero dati impegnativa (ModifyMwPrescription(2)) (" + ex.Message + ")";
                return string.Empty;
            }

            // 3 - aggiornamento campi data e ora invio
            try
            {
                // Date and time are local, formatted as yyyy-MM-dd and 24-hour HH:mm:ss, each from
                // its own DateTime.Now read.
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, MilleUtils.DocumentElement(xmlMwPrescription) + "/Intestazione/data_trasmissione", System.DateTime.Now.ToString("yyyy-MM-dd"));
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, MilleUtils.DocumentElement(xmlMwPrescription) + "/Intestazione/ora_trasmissione", System.DateTime.Now.ToString("HH:mm:ss"));
            }
            catch (Exception ex)
            {
                notifyMessage = "invio fallito";
                internalMessage = "problemi nel recupero dati impegnativa (ModifyMwPrescription(3)) (" + ex.Message + ")";
                return string.Empty;
            }

            // 4 - aggiungo i professionisti
            try
            {
                xmlMwPrescription = AddProfessionistiToXmlMwPrescription(xmlMwPrescription);
            }
            catch (Exception ex)
            {
                notifyMessage = "invio fallito";
                internalMessage = "problemi nel recupero dati impegnativa (ModifyMwPrescription(4)) (" + ex.Message + ")";
                return string.Empty;
            }

            // 5.1 - richiesta -> accertamenti
            try
            {
                // RIA prescriptions go through an extra XSLT before the content check, so the
                // check below sees the transformed XML.
                if (tipoImpegnativaMw == "RIA")
                {
                    xmlMwPrescription = DAO.Millewin.DaoTools.XsltTransform(xmlMwPrescription, "MW_RICHIESTE_to_ACCERTAMENTI.xsl", false);
                }
            }
            catch (Exception ex)
            {
                notifyMessage = "invio fallito";
                internalMessage = "problemi nel recupero dati impegnativa (ModifyMwPrescription(5)) (" + ex.Message + ")";
                return string.Empty;
            }

            // 5.2 - verifico se ci sono medicine/prestazioni dentro, se è impostato l'invio di ricette/impegnative a testo libero
            try
            {
                // A prescription with no Elenco_prescrizioni_accertamenti and no
                // Elenco_prescrizioni_farmaci is cancelled as free text, but only when
                // InviaRicetteATestoLibero is exactly "false".
                if (MilleUtils.GetOccurrences(xmlMwPrescription, MilleUtils.DocumentElement(xmlMwPrescription) + "/Elenco_prescrizioni_accertamenti") == 0
                    && MilleUtils.GetOccurrences(xmlMwPrescription, MilleUtils.DocumentElement(xmlMwPrescription) + "/Elenco_prescrizioni_farmaci") == 0
                    && inviaSoloRicetteConMedicinaliOPrestazioni == "false")
                {
                    notifyMessage = "invio annullato: ricetta a testo libero";
                    internalMessage = "ricetta a testo libero";
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                notifyMessage = "invio fallito";
                internalMessage = "problemi nel recupero dati impegnativa (ModifyMwPrescription(6)) (" + ex.Message + ")";
                return string.Empty;
            }

            return xmlMwPrescription;
        }

        /// <summary>
        /// Copies the Nre parameter into the id_aggiuntivo attribute of the IMPEGNATIVA element.
        /// </summary>
        protected virtual string AddIdAggiuntivoToMwPrescription(string xmlMwPrescription, out string notifyMessage, out string internalMessage, Dictionary<string, QueueParameter> parametri)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            try
            {
                string milleProtocol = QueueParameterExtensionMethods.GetParameter(parametri, "Nre");
                xmlMwPrescription = MilleUtils.SetValue(xmlMwPrescription, MilleUtils.DocumentElement(xmlMwPrescription) + "/Elenco_impegnative/IMPEGNATIVA/@id_aggiuntivo", milleProtocol);
            }
            catch (Exception ex)
            {
                notifyMessage = "invio fallito";
                internalMessage = "problemi nel recupero dati impegnativa (AddIdAggiuntivoToMwPrescription()) (" + ex.Message + ")";
                return string.Empty;
            }

            return xmlMwPrescription;
        }

        /// <summary>
        /// Pass-through hook. An override that returns an empty string makes GetRequest_SATPE mark
        /// the row W with the messages set here.
        /// </summary>
        protected virtual string ModifyExternalPrescription(string xmlExternalPrescription, out string notifyMessage, out string internalMessage, Dictionary<string, QueueParameter> parametri)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            return xmlExternalPrescription;
        }

        /// <summary>
        /// Pass-through hook for certificates, with the same empty-string rule in
        /// GetRequest_SATCER.
        /// </summary>
        protected virtual string ModifyExternalCert(string xmlExternalPrescription, out string notifyMessage, out string internalMessage, Dictionary<string, QueueParameter> parametri)
        {
            notifyMessage = string.Empty;
            internalMessage = string.Empty;

            return xmlExternalPrescription;
        }

        /// <summary>
        /// Loads the XML into an XmlDocument and fills three doctor blocks in the header:
        /// MEDICO_TITOLARE from id_medico_titolare_mw, MEDICO_INVIANTE from
        /// id_medico_firmatario_impegnativa_mw, and MEDICO_INTESTATARIO chosen from those two.
        /// Exceptions propagate to ModifyMwPrescription step 4.
        /// </summary>
        private string AddProfessionistiToXmlMwPrescription(string xmlMwPrescription)
        {
            string ret = string.Empty;
            string label_professionista, tag_professionista, professionista_nota, intestatario_nota;
            User user_principale = null;
            User user_firmatario = null;
            User user_intestatario = null;

            try
            {
                XmlDocument xdMwPrescription = new XmlDocument();
                xdMwPrescription.LoadXml(xmlMwPrescription);

                string docElement = xdMwPrescription.DocumentElement.Name;

                //MEDICO TITOLARE (medico_a)
                label_professionista = "id_medico_titolare_mw";
                tag_professionista = "MEDICO_TITOLARE";
                professionista_nota = "medico titolare del paziente";
                IdMwUser id_mw = IdMwUser.GetIdMw(MilleUtils.GetValue(xdMwPrescription, docElement + "/Elenco_impegnative/IMPEGNATIVA/" + label_professionista));
                user_principale = Globals.Millewin.GetProfessionista(id_mw);
                AddProfessionistaToXdMwPrescription(user_principale, tag_professionista, professionista_nota, xdMwPrescription);

                //MEDICO FIRMATARIO (medico associato di medico_a)
                label_professionista = "id_medico_firmatario_impegnativa_mw";
                tag_professionista = "MEDICO_INVIANTE";
                professionista_nota = "medico firmatario (nel caso di utenti collaboratori è il medico che appare nel timbro, negli altri casi è l'utente corrente)";
                IdMwUser id_firmatario = IdMwUser.GetIdMw(MilleUtils.GetValue(xdMwPrescription, docElement + "/Elenco_impegnative/IMPEGNATIVA/" + label_professionista));
                user_firmatario = Globals.Millewin.GetProfessionista(id_firmatario);
                AddProfessionistaToXdMwPrescription(user_firmatario, tag_professionista, professionista_nota, xdMwPrescription);

                //MEDICO INTESTATARIO (coincide con firmatario tranne che nel caso di sostituti "puri" non censiti)
                tag_professionista = "MEDICO_INTESTATARIO";
                intestatario_nota = "medico censito dalla ASL, INTESTATARIO dei lotti NRE (coincide con firmatario tranne che nel caso di sostituti ''puri'' non censiti)";

                var is_user_assoc = user_firmatario.Tipo == TipoUtente.ASSOCIATO;
                var is_user_collab = Globals.Millewin.GetOpzionePerAssociante(user_firmatario.CodiceFiscale, "ho_miei_nre") == "true";
                var is_intest_firma_diverse = user_principale.IdMw != null;

                // An associate signer is the holder, and so is a signer whose ho_miei_nre option
                // is "true". Otherwise the principal doctor is the holder when their IdMw is set,
                // and when none qualifies no holder block is written and a debug message is
                // raised.
                user_intestatario = (is_user_assoc) ? user_firmatario : ((is_user_collab) ? user_firmatario : ((is_intest_firma_diverse) ? user_principale : null));

                if (user_intestatario != null)
                {
                    AddProfessionistaToXdMwPrescription(user_intestatario, tag_professionista, intestatario_nota, xdMwPrescription);
                }
                else
                {
                    ManagerProxy.getInstance().DebugMessageManager.MsgDbg("intestatario invio non definito", LogLevel.ERROR, System.Reflection.MethodBase.GetCurrentMethod().Name);
                }

                ret = xdMwPrescription.InnerXml;
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return ret;
        }

        /// <summary>
        /// Writes the note attribute and six MMG fields under Intestazione/&lt;tag&gt;. A null
        /// professional writes nothing and returns true. An exception raises a debug message and
        /// returns false, and AddProfessionistiToXmlMwPrescription does not check the result.
        /// </summary>
        private bool AddProfessionistaToXdMwPrescription(
            User professionista,
            string tagProfessionista,
            string notaProfessionista,
            XmlDocument xdMwPrescription)
        {
            try
            {
                if (professionista != null)
                {
                    string docElement = xdMwPrescription.DocumentElement.Name;

                    MilleUtils.SetValue(xdMwPrescription, docElement + "/Intestazione"
                                                   + "/" + tagProfessionista + "/@nota", notaProfessionista);
                    MilleUtils.SetValue(xdMwPrescription, docElement + "/Intestazione"
                                                   + "/" + tagProfessionista + "/MMG/codice_regionale_mmg", professionista.CodiceRegionale);
                    MilleUtils.SetValue(xdMwPrescription, docElement + "/Intestazione"
                                                   + "/" + tagProfessionista + "/MMG/PERSONA/codice_fiscale", professionista.CodiceFiscale);
                    MilleUtils.SetValue(xdMwPrescription, docElement + "/Intestazione"
                                                   + "/" + tagProfessionista + "/MMG/PERSONA/cognome", professionista.Cognome);
                    MilleUtils.SetValue(xdMwPrescription, docElement + "/Intestazione"
                                                   + "/" + tagProfessionista + "/MMG/PERSONA/nome_persona", professionista.Nome);
                    MilleUtils.SetValue(xdMwPrescription, docElement + "/Intestazione"
                                                   + "/" + tagProfessionista + "/MMG/ASL_DI_CONVENZIONE/ASL/codice_asl", professionista.CodiceAsl);
                    MilleUtils.SetValue(xdMwPrescription, docElement + "/Intestazione"
                                                   + "/" + tagProfessionista + "/MMG/ASL_DI_CONVENZIONE/ASL/codice_regione", professionista.CodiceRegione);
                }
            }
            catch (Exception ex)
            {
                ManagerProxy.getInstance().DebugMessageManager.MsgDbg("eccezione nel recupero dati professionista: " + ex.Message, LogLevel.ERROR, System.Reflection.MethodBase.GetCurrentMethod().Name);
                return false;
            }

            return true;
        }

		/// <summary>
		/// Asks the encrypted credential store for the current user's own credentials first. If
		/// those have no password it asks again with cfTitolare and logs which set is used.
		/// cfTitolare is empty for prescriber users, so their second query has no holder code.
		/// </summary>
		private Credenziali GetCredenziali(string idCredenziali, string cfTitolare, bool isPinRequired = false)
		{
			Credenziali cr = null;
			X509Certificate2 cert;

			cr = EncryptedCredentialsWrapper.GetCredenziali(idCredenziali, isPinRequired, string.Empty, Elvetia.Millewin.Contract.Globals.Millewin.User, out cert, "_uid", true);

			if (string.IsNullOrEmpty(cr.Password))
			{
				_delegateLog($"Uso credenziali del titolare {cfTitolare} ({idCredenziali})", LogLevel.INFO, MethodBase.GetCurrentMethod().Name);
				cr = EncryptedCredentialsWrapper.GetCredenziali(idCredenziali, isPinRequired, cfTitolare, Elvetia.Millewin.Contract.Globals.Millewin.User, out cert, "_uid", true);
			}
			else
			{
				_delegateLog($"Uso credenziali proprie {((INorvatecUser)Elvetia.Millewin.Contract.Globals.Millewin.User).CodiceFiscale} ({idCredenziali})", LogLevel.INFO, MethodBase.GetCurrentMethod().Name);
			}
			return cr;
		}
	}
}
