/*
 * Runs a hidden tray window that logs a user in, loads and starts feature plugins chosen by the
 * user's licensed projects and settings, and relays text commands between those plugins, local
 * clients and the queue database. Commands arrive over an IPC remoting channel through the
 * IObserver methods, or as plugin SendMessage events; both paths reach MsgDispacher, which splits
 * on '|' and acts on the first token. Login runs from Monitor_Load when the command line carries
 * "user|password", or later from a CONNECT command. Exiting checks the outgoing queues for unsent
 * items and may wait until every registered plugin reports CLOSE_APP before stopping the plugins
 * and killing the process. Flags such as lastCheckDoing, lastCheckAllDone and pluginLastCheckDone
 * are shared between the close path and the plugin message handler.
 */
using DAO;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using log4net;
using Elvetia.Millewin.Contract;
using Elvetia.NORVATEC.RemotableObjects;
using MilleBridge;
using MilleBridge.Queue;
using QueueConsumer.Types;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using System.Windows.Forms;
using Utility;
using Beans;
using Elvetia.Queue.Consumer;
using Beans.Commons;
using Utils = Utility.GenericUtils;
using Elvetia.Security;
using MilleBridge.Adapter;

namespace QueueConsumer
{
    /// <summary>
    /// Classe di gestione del server.
    /// </summary>
    public class Monitor : Form, IObserver
    {
        #region Private Fields

        /// <summary>
        /// Set only in InitLog, which runs from Monitor_Load, so code that runs in the constructor
        /// cannot log through it.
        /// </summary>
        private ILog Logger;

        /// <summary>
        /// Name passed to RegisterWindowMessage; the returned id in msg is what
        /// _send_message_to_client broadcasts.
        /// </summary>
        private string msgstr = "QUEUE_REG_MESSAGE";
        /// <summary>
        /// Watches volume insert and removal through the form's window handle.
        /// </summary>
        private DeviceVolumeMonitor fNative;
        /// <summary>
        /// Command-line argument in "user|password" form, split in Monitor_Load and resent as
        /// "CONNECT|" + this after an engine fault.
        /// </summary>
        private string _connectionParam = string.Empty;
        /// <summary>
        /// Database parameters shared by every DAO and plugin; bAccept may overwrite HostName with
        /// the loopback address in portable mode.
        /// </summary>
        private DBConnectionParams _dbCnnParam;
        private const string DORDENEX_CODE = "thales";
        /// <summary>
        /// Window message id registered at the end of the constructor; zero until then.
        /// </summary>
        private int msg;
        /// <summary>
        /// True after a successful bAccept and false after _disconnect; a CONNECT command only
        /// attempts login while this is false.
        /// </summary>
        private bool _bReady;
        /// <summary>
        /// Set when a DIES command has already passed _close_app, so FormClosing does not run the
        /// queue check a second time.
        /// </summary>
        private bool _bForceClose;
        /// <summary>
        /// True while the close sequence is waiting for queued items to be dispatched; CLOSE_APP
        /// messages only mark plugins done in this state.
        /// </summary>
        private bool lastCheckDoing;
        /// <summary>
        /// Set when Plugin_SyncML asks to be waited for; enables the cloud sync queue count in
        /// QueueIsEmpty.
        /// </summary>
        private bool lastCheckForSync;
        /// <summary>
        /// Set when Plugin_SyncPortable is loaded; enables the count of the local database's sync
        /// queue on close.
        /// </summary>
        private bool lastCheckForPortableSync;
        /// <summary>
        /// Set when Plugin_PridaDex is loaded; enables the SyncMB count in QueueIsEmpty.
        /// </summary>
        private bool lastCheckForPridaDex;
        /// <summary>
        /// When true, _close_app requires every plugin listed in pluginLastCheckDone to have
        /// reported done before it stops plugins.
        /// </summary>
        private bool lastCheckAllDone;
        /// <summary>
        /// Set when the licensed projects include DORDENEX_CODE; enables the last-error check
        /// reported on close.
        /// </summary>
        private bool lastCheckThales;
        private bool bAlertInvioPrescrizioniDisattivato;
        /// <summary>
        /// Plugins that asked, via ADD_PLUGIN_TO_LIST_FOR_CLOSE, to be waited for on close, mapped
        /// to whether they have since sent CLOSE_APP.
        /// </summary>
        private Dictionary<string, bool> pluginLastCheckDone = new Dictionary<string, bool>();
        /// <summary>
        /// Distinguishes a real exit (tray menu or DIES) from the user closing the window, which
        /// only minimizes it.
        /// </summary>
        private bool _bExitApp;
        /// <summary>
        /// Result of the last CONNECT login loop, reported by IS_QUEUE_LOGGED.
        /// </summary>
        private bool _login_from_queue_consumer_client;

        private const string prefix = "SOFTWARE\\Elvetia-Teltaza\\";
        /// <summary>
        /// Win32 constants used with EnableMenuItem to grey out Close in the window's system menu.
        /// </summary>
        private const int MF_BYCOMMAND = 0;
        private const int MF_DISABLED = 2;
        private const int SC_CLOSE = 61536;

        private System.ComponentModel.IContainer components;
        private NotifyIcon notifyIcon1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem closeToolStripMenuItem;
        private TreeView tvwPlugins;
        private GroupBox groupBox1;
        private Label lblPluginDesc;
        private Label lblPluginAuthor;
        private Label lblPluginVersion;
        private Label lblPluginName;
        private Panel pnlPlugin;

        /// <summary>
        /// Win32 imports used by Monitor_Resize to disable the system-menu Close command.
        /// </summary>
        [DllImport("user32", EntryPoint = "GetSystemMenu")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32", EntryPoint = "EnableMenuItem")]
        private static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);
        #endregion

        #region Constructor

        /// <summary>
        /// Builds the form and its tray icon, starts the device monitor, runs the queue database
        /// check, and exposes a singleton remotable object on a named IPC channel.
        /// </summary>
        public Monitor()
        {
            // The first element is the executable path, so a length of 2 means exactly one user
            // argument.
            string[] args = Environment.GetCommandLineArgs();
            if (args.Length == 2)
            {
                _connectionParam = args[1];
            }
            // The form starts minimized and hidden, so the CreateHandle call that follows forces
            // the window handle to exist before the device monitor needs it.
            InitializeComponent();

            // windows mesage registration
            CreateHandle();

            // avvia monitor
            fNative = new DeviceVolumeMonitor(this.Handle);
            // Events are raised asynchronously; the two handlers attached below are empty.
            fNative.Enabled = true;
            fNative.AsynchronousEvents = true;

            // gestione eventi del monitor
            fNative.OnVolumeInserted += new DeviceVolumeAction(VolumeInserted);
            fNative.OnVolumeRemoved += new DeviceVolumeAction(VolumeRemoved);

            // verifica coda e risposte in sospeso
            _dbCnnParam = Utils.GetParamsFromMillePs_dsn(Utils.MilleDbCnnString());
            // Runs the DAO database check once at startup, before any login.
            ChechQueue();

            // An already registered channel with the same port name is removed first, since
            // registering a second channel with that name fails.
            IChannel chnl = ChannelServices.GetChannel("QUEUE_CONSUMER_SERVER_IpcChannel");
            if (chnl != null)
            {
                ChannelServices.UnregisterChannel(chnl);
            }
            chnl = null;
            try
            {
                Hashtable ht = new Hashtable();
                ht["portName"] = "QUEUE_CONSUMER_SERVER_IpcChannel";
                IpcChannel ipc = new IpcChannel(ht, null, null);
                ChannelServices.RegisterChannel(ipc);
                // One shared MyRemotableObject instance serves every IPC client under the
                // "QueueConsumerServer" URI.
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(MyRemotableObject), "QueueConsumerServer", WellKnownObjectMode.Singleton);

                // Registers the form as observer, so SendMessage and SendMessageAndWaitForResponse
                // below become entry points into MsgDispacher.
                Cache.Attach(this as IObserver);
            }
            catch (Exception ex)
            {
                // Logger is still null here, so the error goes through the DAO debug manager, and
                // a balloon tells the user that the IPC setup failed.
                DAO.Millewin.ManagerProxy.getInstance().DebugMessageManager.MsgDbg("Monitor()", ex.Message, LogLevel.Error);
                notifyIcon1.BalloonTipText = "E' necessario riavviare il sistema; in caso di errore persistente contattare l'Assistenza Example Software.";
                notifyIcon1.BalloonTipTitle = "ATTENZIONE: Errore durante l'avvio del Queue Consumer! (IPC)";
                notifyIcon1.BalloonTipIcon = ToolTipIcon.Error;
                notifyIcon1.ShowBalloonTip(5000);
            }

            // Registered last; a message broadcast before this point would carry id 0.
            msg = Win32APIs.RegisterWindowMessage(msgstr);
        }

        #endregion

        #region Delegate Handling

        #region IObserver

        #region IObserver Events

        /// <summary>
        /// Segnale di invio messaggio a Agent.
        /// </summary>
        /// <param name="message"></param>
        public void SendMessage(string message)
        {
            // Fire-and-forget form; any reply from MsgDispacher is dropped.
            MsgDispacher(message);
        }

        /// <summary>
        /// Segnale di invio messaggio a Agent.
        /// </summary>
        /// <param name="message"></param>
        public string SendMessageAndWaitForResponse(string message)
        {
            // Returns MsgDispacher's reply, for example "YES|" for IS_QUEUE_READY, or an empty
            // string for commands that produce no reply.
            return MsgDispacher(message);
        }

        #endregion

        /// <summary>
        /// Looks the name up in the project resources; an unknown name returns null and the current
        /// icon is kept.
        /// </summary>
        public void ChangeIconFromResourceName(string resourceIconName)
        {
            object o = QueueConsumer.Properties.Resources.ResourceManager.GetObject(resourceIconName);
            if (o != null)
            {
                notifyIcon1.Icon = (Icon)o;
            }
        }
        #endregion
        #endregion

        #region Methods

        #region Private Methods

        /// <summary>
        /// Comunicazione plugin
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="sma"></param>
        private void pluginSendMessage(object sender, SendMessageArgs sma)
        {
            // se si verifica un fault e si chiude l'engine Operation Agent provvediamo a chiudere l'engine di Mille e a riconnetterci
            if (sma.Message.Contains("ENGINE_FAULT"))
            {
                // On an engine fault the plugins are stopped and unloaded, the engine
                // disconnected, and login retried with the startup credentials; return skips every
                // other check for this message.
                MsgDispacher("STOP_PLUGINS");
                MsgDispacher("UNLOAD");
                MsgDispacher("DISCONNECT");
                MsgDispacher("CONNECT|" + _connectionParam);
                return;
            }

            // The checks below use Contains, not equality, so one message can trigger several
            // branches; for example "CHANGE_ICON|name" swaps the tray icon to resource "name".
            if (sma.Message.Contains("CHANGE_ICON") && sma.Message.Contains("|"))
            {
                string[] tok = sma.Message.Split('|');
                ChangeIconFromResourceName(tok[1]);
            }

            if (sma.Message.Contains("CLOSE_APP"))
            {
                // Only during a pending close does "CLOSE_APP|name" mark that plugin as done; DIES
                // is then re-sent so _close_app can see whether every listed plugin has finished.
                if (lastCheckDoing && sma.Message.Contains("|"))
                {
                    string[] tok = sma.Message.Split('|');
                    pluginLastCheckDone[tok[1]] = true;
                }

                MsgDispacher("DIES");
            }

            if (sma.Message.Contains("ADD_PLUGIN_TO_LIST_FOR_CLOSE"))
            {
                // "ADD_PLUGIN_TO_LIST_FOR_CLOSE|name" enrolls the plugin for the wait on close; a
                // repeat for the same name is ignored, so its done flag is not reset.
                var tok = sma.Message.Split('|');
                if (tok[1] == "Plugin_SyncML")
                {
                    lastCheckForSync = true;
                }

                if (!pluginLastCheckDone.ContainsKey(tok[1]))
                {
                    pluginLastCheckDone.Add(tok[1], false);
                }
            }

            // These exact-match service toggles reach every loaded plugin, the sender included.
            if (sma.Message == "DISABLE_SERVICE")
            {
                foreach (AvailablePlugin p in Global.Plugins.AvailablePlugins)
                {
                    p.Instance.EnableService(false);
                }
            }
            if (sma.Message == "ENABLE_SERVICE")
            {
                foreach (AvailablePlugin p in Global.Plugins.AvailablePlugins)
                {
                    p.Instance.EnableService(true);
                }
            }

            // Certificate notifications are forwarded to clients as a broadcast window message.
            if (sma.Message.StartsWith("NOTIFY_CERTIFICATE"))
            {
                _send_message_to_client(sma.Message);
            }
        }

        /// <summary>
        /// Notifica plugin.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="na"></param>
        private void pluginNotify(object sender, NotifyArgs na)
        {
            // Information shows the Info icon and Warning shows the Error icon; any other type
            // keeps the icon set by the previous balloon. TimeDelay is passed on as the balloon
            // timeout.
            this.notifyIcon1.BalloonTipTitle = na.Title;
            switch (na.NotifyType)
            {
                case NotifyType.Information:
                    this.notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
                    break;
                case NotifyType.Warning:
                    this.notifyIcon1.BalloonTipIcon = ToolTipIcon.Error;
                    break;
            }
            this.notifyIcon1.BalloonTipText = na.Message;
            this.notifyIcon1.ShowBalloonTip(na.TimeDelay);
        }

        #endregion

        #region Eventi Form

        /// <summary>
        /// Carica i plugin.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Monitor_Load(object sender, EventArgs e)
        {
            // InitLog must run before LoadMw, whose error handling writes through Logger.
            this.Hide();
            // LOGs
            InitLog();
            // The engine object found by LoadMw, possibly null, is handed to the contract
            // utilities before the proxy initialises.
            Elvetia.Millewin.Contract.Utils.Init(LoadMw());
            DAO.Millewin.ManagerProxy.InitMW();
            // Automatic login happens only when the engine reports an installation and a
            // command-line argument was given; the argument must contain a '|' so that tok[1]
            // exists.
            if (Globals.MillewinInstalled && !string.IsNullOrEmpty(_connectionParam))
            {
                string[] tok = _connectionParam.Split('|');
                bAccept(tok[0], tok[1]);
            }
        }

        /// <summary>
        /// Crea l'oggetto Millewin per poter procedere poi all'init_mw
        /// </summary>
        private IMillewin LoadMw()
        {
            // Scans DLLs whose names start with "dao" (any case) in the current directory and
            // instantiates the first concrete IMillewin type through its parameterless
            // constructor; returns null if none is found.
            IMillewin MW = null;
            String execPath = Directory.GetCurrentDirectory();
            // When the current directory contains either marker, the fixed install folder is
            // scanned instead.
            if (execPath.ToLower().Contains("\\source\\pbl\\") ||
                execPath.ToLower().Contains("kmillew39"))
                execPath = @"C:\Program Files (x86)\Millewin";
            DirectoryInfo di = new DirectoryInfo(execPath);
            FileInfo[] fiArr = Array.FindAll(di.GetFiles("*.dll"), f => f.Name.StartsWith("dao", StringComparison.OrdinalIgnoreCase));
            Boolean bMwFound = false;
            foreach (FileInfo dll in fiArr)
            {
                try
                {
                    // After the first match both loops stop, so file order decides which
                    // implementation wins when several exist.
                    foreach (Type _type in Assembly.LoadFrom(dll.FullName).GetTypes())
                    {
                        if (typeof(IMillewin).IsAssignableFrom(_type) && !_type.IsAbstract)
                        {
                            MW = (IMillewin)Activator.CreateInstance(_type);
                            bMwFound = true;
                            break;
                        }
                    }
                    if (bMwFound)
                        break;
                }
                catch (System.IO.FileLoadException fle)
                {
                    // Load failures are logged per file and the scan continues with the next DLL;
                    // BadImageFormatException, typical for native DLLs, is logged only at debug
                    // level.
                    Logger.Warn("Errore nel caricamento dell'assembly " + dll.FullName, fle);
                }
                catch (System.Reflection.ReflectionTypeLoadException rtl)
                {
                    foreach (Exception e in rtl.LoaderExceptions)
                    {
                        Logger.Warn("Errore nel caricamento dell'assembly: " + e.Message, rtl);
                    }
                }
                catch (System.BadImageFormatException big)
                {
                    Logger.Debug("Errore nel caricamento dell'assembly " + dll.FullName, big);
                }
                catch (System.Exception ex)
                {
                    Logger.Error("Errore nel caricamento dell'assembly " + dll.FullName, ex);
                    if (ex.InnerException != null)
                        Logger.Error("Inner Exception:", ex);
                }
            }

            return MW;
        }

        /// <summary>
        /// Inizializza log.
        /// </summary>
        private void InitLog()
        {
            // configura log
            log4net.Config.XmlConfigurator.ConfigureAndWatch(
                new FileInfo(
                    Path.Combine(
                        Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logCfg"),
                        "queueconsumer.log.xml")));

            // log4net watches the XML file under logCfg, so edits to the configuration take effect
            // without a restart.
            Logger = LogManager.GetLogger(typeof(Monitor));
        }

        #region Controllo Prescription

        /// <summary>
        /// Controlla le prescrizioni in coda.
        /// </summary>
        private void ChechQueue()
        {
            // The DAO is disposed right after CheckDb, so no connection is held afterwards.
            using (QueueConsumerDao qcDao = new QueueConsumerDao(_dbCnnParam))
            {
                qcDao.CheckDb();
            }
        }

        #endregion

        /// <summary>
        /// Controlla se il plugin è deployato o meno.
        /// </summary>
        /// <param name="plugins_dep">plugin disponibili</param>
        /// <param name="plugin_id">id del plugin</param>
        bool _isPluginDeployed(List<PluginInfo> plugins_dep, int plugin_id)
        {
            // True when any entry has the given id; an empty list returns false.
            return plugins_dep.Find(bk => bk.PluginId == plugin_id) != null;
        }

        /// <summary>
        /// Invia un messaggio al client dell queue
        /// </summary>
        /// <param name="sMessage"></param>
        private void _send_message_to_client(string sMessage)
        {
            // Maps the message to a code sent to every top-level window as both wParam and lParam:
            // 0 by default, 1 for QUEUE_DEATH, 2 after printing, 3 for PRINT_NO with type S or W,
            // and 4 for PRINT_NO with type E. For example "NOTIFY_CERTIFICATE|E|42|PRINT_NO" sends
            // 4.
            int what = 0;
            if (sMessage.StartsWith("QUEUE_DEATH"))
            {
                what = 1;
            }

            if (sMessage.StartsWith("NOTIFY_CERTIFICATE"))
            {
                // Expected layout is NOTIFY_CERTIFICATE|type|entryId|PRINT_YES or PRINT_NO; fewer
                // than four tokens throws.
                string[] tokens = sMessage.Split('|');
                string tp = tokens[1];
                if (tokens[3] == "PRINT_YES")
                {
                    print_PDF(tokens[2]);
                    what = 2;
                }

                if (tokens[3] == "PRINT_NO")
                {
                    if (tp == "S" || tp == "W")
                        what = 3;
                    if (tp == "E")
                        what = 4;
                }
            }
            // 0xffff is the Win32 broadcast handle, so every top-level window that registered the
            // same message name receives msg.
            Win32APIs.SendNotifyMessage(0xffff, msg, what, what);
        }

        /// <summary>
        /// Stampa un PDF.
        /// </summary>
        /// <param name="Id"></param>
        private void print_PDF(string Id)
        {
            // Writes the entry's Blob to a timestamped temp file, .txt when Subtype is "D" and
            // .pdf otherwise, opens it with the shell's default handler, and then marks the entry
            // "C".
            using (QueueConsumerDao qcDao = new QueueConsumerDao(_dbCnnParam))
            {
                QueueEntry qe = qcDao.Get(Id);
            String FileExtention = qe.Subtype == "D" ? ".txt" : ".pdf";
                string outFile = "certMalattia_" + DateTime.Now.ToString("yyyyMMddHHmmss") + FileExtention;
                outFile = Path.Combine(Path.GetTempPath(), outFile);
            using (FileStream fs = new FileStream(outFile, FileMode.Create, FileAccess.Write))
                    {
                        using (BinaryWriter w = new BinaryWriter(fs))
                        {
                            w.Write(qe.Blob);
                        }
                    }
                    Process proc = Process.Start(outFile);
                qe.Status = "C";
                qcDao.Update(qe);
                }
            }

        /// <summary>
        /// Autentica l'utente.
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="Password"></param>
        /// <returns></returns>
        private bool bAccept(string UserName, string Password)
        {
            // Validates credentials without license or role checks, then loads licensed plugins,
            // wires and starts them, and sets the tray text and balloons; it returns whether login
            // succeeded.
            bool isLoggedOn = false;
            string error_message = string.Empty;

            using (DAO.LoginManager login = new DAO.LoginManager(Globals.Millewin))
            {
                login.ValidateLicense = false;
                login.ValidateRole = false;
                isLoggedOn = login.bAccept(UserName, Password, ref error_message, _dbCnnParam);

                // In portable mode a failed login is retried against the loopback host; HostName
                // stays changed in the shared _dbCnnParam, so every later DAO and plugin uses it.
                if (!isLoggedOn && GenericUtils.ModalitaPortatileAttiva())
                {
                    _dbCnnParam.HostName = "127.0.0.1";
                    isLoggedOn = login.bAccept(UserName, Password, ref error_message, _dbCnnParam);
                }

                _bReady = isLoggedOn;
            }

            if (isLoggedOn)
            {
                #region load dei plugin in funzione del codice licenza

                // Questo codice:
                //    - determina le licenze installate
                //    - cerca i plugin che sono installati per quella licenza
                //    - e se non sono già presenti li carica
                List<PluginBase> lstPluginBase = new List<PluginBase>();
                // Full catalogue of deployable plugins, filtered per license below.
                using (PluginDeployManager pdm = new PluginDeployManager())
                {
                    lstPluginBase = pdm.GetPluginBaseList_All();
                }

                // cerca i plugin per ogni progetto associato
                List<string> lstLicenses = new List<string>();

                User current_user = (User)Globals.User;

                //è un integrato SOLO THALES
                if (current_user.Tipo == TipoUtente.Integrato)
                {
                    // Integrated users take their project list by tax code and get DORDENEX_CODE
                    // added when their associated holders have it.
                    lstLicenses = Globals.Millewin.GetListaProgetti(current_user.CodiceFiscale);

                    if (!lstLicenses.Contains(DORDENEX_CODE))
                    {
                        lstLicenses = AggiungiThales(lstLicenses);
                    }
                }
                else if (current_user.Tipo == TipoUtente.PLSC)
                {
                    // PLSC users start from an empty list, so at most DORDENEX_CODE is added.
                    lstLicenses = AggiungiThales(lstLicenses);
                }
                else
                {
                    lstLicenses = getProgettiAssocianti();
                }

                if (lstLicenses.Contains(DORDENEX_CODE))
                {
                    lastCheckThales = true;
                }

                foreach (string l in lstLicenses)
                {
                    Logger.Debug("PROGETTO: " + l);
                }
                foreach (string current_license in lstLicenses)
                {
                    Logger.Debug(" load PROGETTO: " + current_license);

                    List<PluginBase> plugins_licenses = _getPluginInstalled(lstPluginBase, current_license);
                    foreach (PluginBase pb in plugins_licenses)
                    {
                        // A catalogue name "X" maps to file "Plugin_X.dll" in the startup folder;
                        // a plugin is added only if it has no tree node, is not already available,
                        // and the file exists.
                        var plugin_name = "Plugin_" + pb.Name;
                        if (!tvwPlugins.Nodes.ContainsKey(plugin_name) && Global.Plugins.AvailablePlugins.Find(plugin_name) == null)
                        {
                            try
                            {
                                if (File.Exists(Path.Combine(System.Windows.Forms.Application.StartupPath, plugin_name + ".dll")))
                                {
                                    Global.Plugins.AddPlugin(Path.Combine(System.Windows.Forms.Application.StartupPath, plugin_name + ".dll"));
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.Error(this, ex);
                            }
                        }
                    }
                }

                if (current_user.Tipo != TipoUtente.PLSC)
                {
                    // PLSC users never get the prescription plugin.
                    GestionePlugin_Prescription();
                }
                GestionePlugin_Sincro();

                Logger.Debug("Inizio ciclo di load dei " + Global.Plugins.AvailablePlugins.Count + " Plugin");
                foreach (AvailablePlugin avPl in Global.Plugins.AvailablePlugins)
                {
                    Logger.Debug("Plugin da inserire: " + avPl.Instance.Name);
                }

                // Connection and event wiring happens for every plugin before any Start call, so a
                // plugin that sends messages on Start already reaches this form.
                foreach (AvailablePlugin p in Global.Plugins.AvailablePlugins)
                {
                    try
                    {
                        Logger.Debug("Load Plugin: " + p.Instance.Name);
                        p.Instance.Connection = _dbCnnParam;
                        p.Instance.Notify += new NotifyEventHandler(this.pluginNotify);
                        p.Instance.SendMessage += new SendMessageEventHandler(this.pluginSendMessage);
                        if (!tvwPlugins.Nodes.ContainsKey(p.Instance.Name))
                        {
                            tvwPlugins.Nodes.Add(p.Instance.Name, p.Instance.Name);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(this, ex);
                    }

                    // DoEvents keeps the tray and window responsive between the steps of each
                    // plugin.
                    System.Windows.Forms.Application.DoEvents();
                }

                foreach (AvailablePlugin p in Global.Plugins.AvailablePlugins)
                {
                    try
                    {
                        p.Instance.User = Globals.User;
                        p.Instance.Start();
                    }
                    catch (Exception ex)
                    {
                        // A plugin whose Start throws is removed from the tree but stays in
                        // AvailablePlugins, so later broadcasts still reach it.
                        if (tvwPlugins.Nodes.ContainsKey(p.Instance.Name))
                        {
                            tvwPlugins.Nodes.RemoveByKey(p.Instance.Name);
                        }
                        Logger.Error(this, ex);
                    }

                    System.Windows.Forms.Application.DoEvents();
                }

                tvwPlugins.Select();

                #endregion
            }

            // Produces, for example, "Queue Consumer:Ready [user]" or "Queue Consumer:Not Ready",
            // mirrored in the window title.
            notifyIcon1.Text = "Queue Consumer:";
            notifyIcon1.Text += isLoggedOn ? @"Ready [" + UserName + @"]" : @"Not Ready";
            this.Text = notifyIcon1.Text;

            if (false == isLoggedOn)
            {
                pluginNotify(this, new NotifyArgs(NotifyType.Warning, "Errore di autenticazione", error_message));
            }

            if (isLoggedOn)
            {
                pluginNotify(this, new NotifyArgs(NotifyType.Information, "QueueConsumer Ready", string.Format("User [{0}] connected", UserName)));
            }

            // The internet check runs only when no proxy is configured, since pinging cannot tell
            // whether a proxy route works.
            if (!new DAO.CredenzialiManager(Globals.Millewin).GetCredenziali(false).ProxyEnabled && !isConnectionAvailable())
            {
                pluginNotify(this, new NotifyArgs(NotifyType.Warning, "QueueConsumer Alert", "Non sembra essere presente una connessione a internet.\r\nI servizi di invio dati potrebbero non funzionare."));
            }

            return isLoggedOn;
        }

        /// <summary>
        /// Aggiunge il progetto Thales se presente tra i progetti associati.
        /// </summary>
        /// <param name="progetti"></param>
        /// <returns></returns>
        private static List<string> AggiungiThales(List<string> progetti)
        {
            // Adds DORDENEX_CODE only when the user's associated active projects include it; a
            // null list is replaced by a new one, and the input list is modified in place.
            List<string> lastLicenses = getProgettiAssocianti();
            if (lastLicenses.Contains(DORDENEX_CODE))
            {
                if (progetti == null)
                {
                    progetti = new List<string>();
                }

                progetti.Add(DORDENEX_CODE);
            }
            return progetti;
        }

        /// <summary>
        /// Recupera i progetti per utente.
        /// </summary>
        private static List<string> getProgettiAssocianti()
        {
            // Joins associated holder codes with a trailing '|' each, for example ["A","B"] gives
            // "A|B|"; with no holders the key is empty.
            var user = (User)Globals.User;
            string chiave = string.Empty;
            foreach (string curr in user.TitolariAssociati)
            {
                chiave += curr + "|";
            }
            return Globals.Millewin.GetListaProgettiAttivi(chiave);
        }

        /// <summary>
        /// Gestione plugin EPrescription.
        /// </summary>
        private void GestionePlugin_Prescription()
        {
            // Skips loading when the DLL is missing or a plugin with that name is already
            // available.
            if (File.Exists(Path.Combine(System.Windows.Forms.Application.StartupPath, "Plugin_ePrescription.dll"))
                && Global.Plugins.AvailablePlugins.Find("Plugin_ePrescription") == null)
            {
                Global.Plugins.AddPlugin(Path.Combine(System.Windows.Forms.Application.StartupPath, "Plugin_ePrescription.dll"));
            }
        }

        /// <summary>
        /// Gestione plugin Sync.
        /// </summary>
        private void GestionePlugin_Sincro()
        {

            // PridaDex loads only on a compatible Windows version, when the user's first
            // 'is_pridadex_attivo' option parses as true, and when the DLL exists.
            if (Utils.IsWinVersionCompatible())
            {
                using (MilleBridge.MilleDbStorage storage = new MilleBridge.MilleDbStorage(_dbCnnParam))
                {
                    List<MilleBridge.DBModel.user_opzioni> opzioni = storage.GetGenericUserOpzioni(((User)Globals.User).IdMw.IdStr, " opzione = 'is_pridadex_attivo' ");
                    if (opzioni.Count > 0 && Convert.ToBoolean(opzioni[0].valore)
                        && File.Exists(Path.Combine(System.Windows.Forms.Application.StartupPath, "Plugin_PridaDex.dll")))
                    {
                        Global.Plugins.AddPlugin(Path.Combine(System.Windows.Forms.Application.StartupPath, "Plugin_PridaDex.dll"));
                        lastCheckForPridaDex = true;
                    }
                }
            }

            // SyncPortable additionally needs the portable-enabled property not to be "yes",
            // portable mode on, and a non-local database host.
            if (IsSyncEnabled())
            {
                if (File.Exists(Path.Combine(System.Windows.Forms.Application.StartupPath, "Plugin_SyncML.dll")))
                {
                    Global.Plugins.AddPlugin(Path.Combine(System.Windows.Forms.Application.StartupPath, "Plugin_SyncML.dll"));
                }

                if ((string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "NewRRS_portable_enabled") != "yes"
                    && Utils.ModalitaPortatileAttiva() && !Utils.IsLocalIpAddress(_dbCnnParam.HostName)
                    && File.Exists(Path.Combine(System.Windows.Forms.Application.StartupPath, "Plugin_SyncPortable.dll")))
                {
                    Global.Plugins.AddPlugin(Path.Combine(System.Windows.Forms.Application.StartupPath, "Plugin_SyncPortable.dll"));
                    lastCheckForPortableSync = true;
                }
            }
        }

        /// <summary>
        /// Non-integrated users qualify if they or any associated holder have sync enabled;
        /// integrated users need their own sync plus cloud enabled.
        /// </summary>
        private bool IsSyncEnabled()
        {
            using (MilleBridge.MilleDbStorage storage = new MilleBridge.MilleDbStorage(_dbCnnParam))
            {
                bool sync_enabled_in_cloud = false;
                // A missing or non-boolean SYNC_Enabled property counts as false.
                if (!bool.TryParse((string)DAO.Millewin.ManagerProxy.getInstance()
                    .PropertiesManager.getResourceForNation("", "SYNC_Enabled"),
                    out sync_enabled_in_cloud))
                {
                    sync_enabled_in_cloud = false;
                }

                var user = (User)Globals.User;
                if (user.Tipo != TipoUtente.Integrato)
                {
                    //controllo il medico locale se ha sincro attivo
                    if (storage.IsSyncEnabled(user.IdMw.IdStr, sync_enabled_in_cloud))
                        return true;

                    //controllo i medici associati se hanno sincro attivo
                    foreach (string cfMedico in user.TitolariAssociati)
                    {
                        using (UserAdapter ua = new UserAdapter(_dbCnnParam))
                        {
                            // A fresh adapter per holder; the loop stops at the first holder with
                            // sync enabled.
                            string userSync = ua.GetUserFromCF(cfMedico).IdMw.IdStr;
                            if (storage.IsSyncEnabled(userSync, sync_enabled_in_cloud))
                                return true;
                        }
                    }
                    //se arrivo qui vuol dire che nessun medico associato ha il sincro attivo
                    return false;
                }
                else
                {
                    return storage.IsSyncEnabled(user.IdMw.IdStr, sync_enabled_in_cloud) && IsCloudEnabled();
                }
            }
        }

        /// <summary>
        /// Combines the cloud flag read from local configuration with the user's stored setting.
        /// </summary>
        private bool IsCloudEnabled()
        {
            using (MilleBridge.MilleDbStorage storage = new MilleBridge.MilleDbStorage(_dbCnnParam))
            {
                bool cloudEnabled = DAO.Millewin.CloudUtility.ReadCloudEnabled();
                return storage.IsCloudEnabled(((User)Globals.User).IdMw.IdStr, cloudEnabled);
            }
        }

        /// <summary>
        /// License names containing '|' match by case-insensitive substring, others by
        /// case-insensitive equality; for example "abc|def" matches "def", but "abcdef" does not.
        /// </summary>
        private List<PluginBase> _getPluginInstalled(List<PluginBase> plugins_base, string license_name)
        {
            return plugins_base.FindAll(bk => bk.LicenseName.Contains("|") ? bk.LicenseName.ToLower().Contains(license_name.ToLower()) : bk.LicenseName.ToLower().Equals(license_name.ToLower()));
        }

        /// <summary>
        /// Shows a modal notice with the given feedback text and fixed plugin header fields.
        /// </summary>
        public void FeedbackFromQueue(string Feedback)
        {
            frmFeedback ff = new frmFeedback();
            ff.PluginAuthor = "By: Example Software";
            ff.PluginDesc = "Sono assenti i Plugin per l'integrazione di Millewin con altri progetti";
            ff.PluginName = "Avviso importante";
            ff.PluginVersion = string.Empty;
            ff.Feedback = Feedback;
            ff.ShowDialog();
        }

        /// <summary>
        /// Sets the exit flag before Application.Exit so FormClosing treats the close as real
        /// instead of minimizing.
        /// </summary>
        private void _ExitApp()
        {
            _bExitApp = true;
            Application.Exit();
        }

        /// <summary>
        /// Pings each host with a 10 ms timeout and returns true if at least one answers; any
        /// exception returns false. For example one failure out of two gives fails = 1 &lt; 2, so
        /// true.
        /// </summary>
        private static bool isConnectionAvailable()
        {
            string[] hosts = { @"www.google.com", @"www.microsoft.com" };
            Ping myPing = new Ping();
            int fails = 0;
            try
            {
                for (int i = 0; i < hosts.Length; i++)
                {
                    PingReply reply = myPing.Send(hosts[i], 10);
                    if (reply.Status != IPStatus.Success)
                    {
                        fails += 1;
                    }
                }
            }
            catch
            {
                return false;
            }
            return fails < hosts.Length;
        }

        /// <summary>
        /// Splits on '|', dispatches on the upper-cased first token, and returns a reply string;
        /// unknown commands return empty. Commands that use Token[1] and Token[2] throw when those
        /// tokens are missing.
        /// </summary>
        private string MsgDispacher(string sMessage)
        {
            string toReturn = string.Empty;
            string[] Token = sMessage.Split(new char[] { '|' });
            switch (Token[0].ToUpper())
            {
                case "UNLOAD":
                    // Chiudi solo i plugin
                    Global.Plugins.ClosePlugins();
                    break;
                case "CONNECT":
                    // Tries login until it succeeds or attempt exceeds 10, i.e. at most 11 tries
                    // with 400 ms sleeps, about 4.4 s of waiting; bAccept touches controls, so
                    // off-UI-thread calls are marshalled with Invoke.
                    if (!_bReady)
                    {
                        bool loginDone = false;
                        int attempt = 0;
                        while (!loginDone)
                        {
                            if (attempt > 10)
                            {
                                break;
                            }
                            if (this.InvokeRequired)
                            {
                                this.Invoke(new MethodInvoker(delegate
                                {
                                    loginDone = bAccept(Token[1], Token[2]);
                                }));
                            }
                            else
                            {
                                loginDone = bAccept(Token[1], Token[2]);
                            }
                            attempt++;
                            Thread.Sleep(400);
                        }
                        _login_from_queue_consumer_client = loginDone;
                    }
                    else
                    {
                        // Already logged in: no new attempt, just the ready reply.
                        toReturn = "QUEUE_READY|X";
                    }
                    break;
                case "DIES":
                    // DIES exits only when _close_app allows it; otherwise the app keeps running
                    // and waits for further CLOSE_APP messages.
                    if (_close_app(true, false))
                    {
                        _bForceClose = true;
                        _ExitApp();
                    }
                    break;
                case "DISCONNECT":
                    _disconnect();
                    break;
                case "IS_QUEUE_READY":
                    // Answers yes whenever the dispatcher is reachable, regardless of login state.
                    toReturn = "YES|";
                    break;
                case "IS_QUEUE_LOGGED":
                    if (_login_from_queue_consumer_client) { toReturn = "YES|"; }
                    else { toReturn = "NO|"; }
                    break;
                case "ENABLE_SERVICE":
                    foreach (AvailablePlugin p in Global.Plugins.AvailablePlugins)
                    {
                        p.Instance.EnableService(true);
                    }
                    break;
                case "DISABLE_SERVICE":
                    foreach (AvailablePlugin p in Global.Plugins.AvailablePlugins)
                    {
                        p.Instance.EnableService(false);
                    }
                    break;
                case "SET":
                    // Each plugin gets the property, then the selected plugin's details panel is
                    // refreshed; the refresh runs once per plugin.
                    foreach (AvailablePlugin p in Global.Plugins.AvailablePlugins)
                    {
                        p.Instance.property_set(Token[1], Token[2]);
                        if (this.InvokeRequired)
                        {
                            this.Invoke(new MethodInvoker(delegate
                            {
                                this.tvwPlugins_AfterSelect(null, null);
                            }));
                        }
                        else
                        {
                            this.tvwPlugins_AfterSelect(null, null);
                        }
                    }
                    break;
                case "STOP_PLUGINS":
                    foreach (AvailablePlugin p in Global.Plugins.AvailablePlugins)
                    {
                        // ferma l'agent
                        p.Instance.Stop();
                    }
                    break;
                case "PROPERTY_SET":
                    foreach (AvailablePlugin p in Global.Plugins.AvailablePlugins)
                    {
                        p.Instance.property_set(Token[1], Token[2]);
                    }
                    break;
                default:
                    break;
            }

            return toReturn;
        }

        /// <summary>
        /// Outputs pending counts for prescriptions, cloud sync, SyncMB and the last error check;
        /// each stays 0 when its feature flag is off.
        /// </summary>
        private void QueueIsEmpty(out int iPrescr, out int iSyncMl, out int iSyncMb, out int iThales)
        {
            iPrescr = 0;
            iSyncMl = 0;
            iSyncMb = 0;
            iThales = 0;
            using (QueueConsumerDao qc = new QueueConsumerDao(_dbCnnParam))
            {
                List<IdMwUser> userIds = new List<IdMwUser>
                {
                    ((User)Globals.User).IdMw
                };

                //controllo che non ci siano prescrizioni da inviare sul cloud
                List<string> stati = new List<string>
                {
                    "N",
                    "E",
                };

                List<string> stati_excluded = new List<string>
                {
                    "!C",
                    "!S",
                };

                // Prescriptions in states N or E for the current user, passing the "!C" and "!S"
                // exclusion entries to the DAO.
                iPrescr = qc.GetCount(stati, userIds, stati_excluded);

                stati_excluded = new List<string>
                {
                    "S"
                };

                if (lastCheckForSync)
                {
                    iSyncMl = SyncQueueIsEmpty(_dbCnnParam);
                }

                if (lastCheckForPridaDex)
                {
                    // Reuses the N/E states with the new exclusion list, limited to the SyncMB
                    // type.
                    iSyncMb = qc.GetCount(stati, userIds, stati_excluded, new List<string> { "SyncMB" }, null);
                }

                if (lastCheckThales)
                {
                    iThales = qc.GetLastThalesIsError();
                }
            }
        }

        /// <summary>
        /// Counts outgoing sync items for the current user whose Status is not "W"; despite the
        /// name it returns a count, where 0 means nothing left.
        /// </summary>
        private int SyncQueueIsEmpty(DBConnectionParams dbcp)
        {
            int toReturn;

            using (MilleBridge.QueueAdapter.SyncQueueDao sqd = new MilleBridge.QueueAdapter.SyncQueueDao(dbcp))
            {
                var tutti = sqd.GetOutgoingList(((User)Globals.User).IdMw).ToList();
                toReturn = tutti.Where(x => x.Status != "W").ToList().Count;
            }

            return toReturn;
        }

        private void VolumeInserted(int aMask)
        {
        }

        private void VolumeRemoved(int aMask)
        {
        }

        /// <summary>
        /// Verifica se l'app deve chiudersi.
        /// </summary>
        /// <returns></returns>
        private bool _close_app(bool disconnect_db, bool dead_notification)
        {
            // Returns true when the app may exit, after stopping all plugins and optionally
            // disconnecting and broadcasting QUEUE_DEATH. A first call with pending items asks the
            // user; answering No sets lastCheckDoing and lastCheckAllDone, tells plugins to
            // dispatch and close, and returns false until every listed plugin has sent CLOSE_APP.
            int iPrescr = 0, iSync = 0, iSyncRemote = 0, iSyncMb = 0, iThales = 0;

            // With nobody logged in there is no queue to check, so the flags jump straight to the
            // plugin wait check.
            if (Globals.User == null)
            {
                lastCheckDoing = true;
                lastCheckAllDone = true;
            }

            // verifica coda prima di uscire
            if (!lastCheckDoing)
            {
                QueueIsEmpty(out iPrescr, out iSync, out iSyncMb, out iThales);
                if (lastCheckForPortableSync)
                {
                    DBConnectionParams dbcp_local = Utils.GetParamsForLocalMillePs_dsn(Utils.MilleDbCnnString());
                    if (dbcp_local != null)
                    {
                        iSyncRemote = SyncQueueIsEmpty(dbcp_local);
                    }
                }

                // For example iPrescr = 1 and iSync = 3 produce lines " 1 prescrizione" and " 3
                // pazienti da inviare al Cloud" followed by the question; answering Yes continues
                // to stop the plugins.
                if (iPrescr > 0 || iSync > 0 || iSyncMb > 0 || iSyncRemote > 0)
                {
                    string Msg_Queue = string.Empty, strPresc = string.Empty, msgsync = string.Empty, msgMB = string.Empty;

                    if (iSync > 0)
                    {
                        if (iSync == 1)
                        {
                            msgsync += " " + iSync + " paziente";
                        }
                        else
                        {
                            msgsync += " " + iSync + " pazienti";
                        }

                        msgsync += " da inviare al Cloud \n";
                    }

                    if (iSyncRemote > 0)
                    {
                        if (iSyncRemote == 1)
                        {
                            msgsync += " " + iSyncRemote + " paziente";
                        }
                        else
                        {
                            msgsync += " " + iSyncRemote + " pazienti";
                        }

                        msgsync += " da aggiornare sul db locale per modalità portatile attiva \n";
                    }

                    if (iSyncMb > 0)
                    {
                        if (iSyncMb == 1)
                        {
                            msgMB += " " + iSyncMb + " paziente";
                        }
                        else
                        {
                            msgMB += " " + iSyncMb + " pazienti";
                        }

                        msgMB += " da inviare a PridaDex \n";
                    }

                    if (iPrescr == 1)
                    {
                        strPresc += " " + iPrescr + " prescrizione";
                    }
                    else if (iPrescr > 1)
                    {
                        strPresc += " " + iPrescr + " prescrizioni";
                    }

                    if (iPrescr > 0 || iSyncMb > 0 || iSync > 0)
                    {
                        Msg_Queue += "In coda sono presenti i seguenti dati non inviati: " + System.Environment.NewLine;
                        if (iPrescr > 0)
                        {
                            Msg_Queue += strPresc + System.Environment.NewLine;
                        }

                        if (iSyncMb > 0)
                        {
                            Msg_Queue += msgMB + System.Environment.NewLine;
                        }

                        if (iSync > 0)
                        {
                            Msg_Queue += msgsync + System.Environment.NewLine;
                        }
                    }

                    Msg_Queue += "Vuoi uscire comunque?";

                    if (TopMostMessageBox.Show(Msg_Queue, "Avviso importante", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No)
                    {
                        lastCheckDoing = true;

                        foreach (AvailablePlugin p in Global.Plugins.AvailablePlugins)
                        {
                            // Both properties are sent with empty values; plugins then report back
                            // through CLOSE_APP when their queues are done.
                            p.Instance.property_set("close_after_dispatching", string.Empty);
                            p.Instance.property_set("schedule_now", string.Empty);
                        }

                        lastCheckAllDone = true;
                    }
                }

                // Shown independently of the question above, as an OK-only notice.
                if (lastCheckThales && iThales > 0)
                {
                    TopMostMessageBox.Show("Il più recente tentativo invio dati Thales è fallito.", "Avviso", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                IChannel chnl = ChannelServices.GetChannel("QUEUE_CONSUMER_SERVER_TcpChannel");
                if (chnl != null)
                {
                    ChannelServices.UnregisterChannel(chnl);
                }
                chnl = null;

            }

            // Entered when no dispatch wait is pending, or when the wait is running and its
            // completion must be checked.
            if (!lastCheckDoing || lastCheckAllDone)
            {
                // controlla i plugin
                if (lastCheckAllDone)
                {
                    foreach (AvailablePlugin p in Global.Plugins.AvailablePlugins)
                    {
                        // Plugins never enrolled through ADD_PLUGIN_TO_LIST_FOR_CLOSE are not
                        // waited for; any enrolled one still false blocks exit.
                        if (pluginLastCheckDone.ContainsKey(p.Instance.Name))
                        {
                            if (!pluginLastCheckDone[p.Instance.Name])
                            {
                                return false;
                            }
                        }
                    }
                }
                try
                {
                    foreach (AvailablePlugin p in Global.Plugins.AvailablePlugins)
                    {
                        // chiude agent
                        p.Instance.Stop();
                    }
                    // Resetting lastCheckDoing lets the FormClosing that follows a DIES exit
                    // without asking again.
                    lastCheckDoing = false;

                    if (disconnect_db)
                    {
                        _disconnect();
                    }

                    if (dead_notification)
                    {
                        _send_message_to_client("QUEUE_DEATH|X");
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(this, ex);
                    // A failure while stopping or disconnecting blocks the exit.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Safe when no engine is loaded; the ready flag is cleared either way, so the next CONNECT
        /// logs in again.
        /// </summary>
        private void _disconnect()
        {
            if (Globals.Millewin != null)
            {
                Globals.Millewin.Disconnetti();
            }
            _bReady = false;
        }

        private void Monitor_Resize(object sender, System.EventArgs e)
        {
            // Minimizing hides the window so it lives only in the tray; any other size change
            // greys out the system-menu Close.
            if (WindowState == FormWindowState.Minimized)
            {
                this.Hide();
            }
            else
            {
                EnableMenuItem(GetSystemMenu(this.Handle, false), SC_CLOSE, MF_DISABLED);
            }
        }

        private void notifyIcon1_DoubleClick(object sender, System.EventArgs e)
        {
            // Brings the hidden window back from the tray.
            base.Show();
            this.WindowState = FormWindowState.Normal;
        }

        private void closeToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The tray menu is the user's way to request a real exit, which goes through the queue
            // check in FormClosing.
            _ExitApp();
        }

        /// <summary>
        /// A real exit either asks for confirmation while dispatch is pending or runs _close_app,
        /// unless DIES already did; other closes are cancelled and minimized. An uncancelled close
        /// kills the process after one last DoEvents.
        /// </summary>
        private void Monitor_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_bExitApp)
            {
                if (lastCheckDoing)
                {
                    if (MessageBox.Show("E' in corso l'invio delle prescrizioni in attesa. Uscire comunque?", "Attenzione", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                    {
                        e.Cancel = true;
                    }
                }
                else if (!_bForceClose)
                {
                    e.Cancel = !_close_app(true, true);
                }
            }
            else
            {
                // hide
                e.Cancel = true;
                this.WindowState = FormWindowState.Minimized;
            }

            if (!e.Cancel)
            {
                Application.DoEvents();
                Process.GetCurrentProcess().Kill();
            }
        }

        private void tvwPlugins_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (this.tvwPlugins.SelectedNode != null)
            {
                // Finds the plugin by the node text and swaps its MainInterface into the
                // right-hand panel; sender and event args are not used, so MsgDispacher can call
                // it with nulls.
                AvailablePlugin plugin = Global.Plugins.AvailablePlugins.Find(this.tvwPlugins.SelectedNode.Text.ToString());
                if (plugin != null)
                {
                    lblPluginName.Text = plugin.Instance.Name;
                    lblPluginVersion.Text = "(" + plugin.Instance.Version + ")";
                    lblPluginAuthor.Text = "By: " + plugin.Instance.Author;
                    lblPluginDesc.Text = plugin.Instance.Description;

                    this.pnlPlugin.Controls.Clear();
                    plugin.Instance.MainInterface.Dock = DockStyle.Fill;
                    this.pnlPlugin.Controls.Add(plugin.Instance.MainInterface);
                }
            }
        }

        #region Load dei plugin (avvenuto durante la login)

        /// <summary>
        /// Loads one plugin file, wires it like bAccept does, adds a tree node and starts it;
        /// wiring and start failures are logged without undoing the add.
        /// </summary>
        private void AddPlugin(string plugin_file_name)
        {
            Global.Plugins.AddPlugin(plugin_file_name);
            AvailablePlugin plugin = Global.Plugins.AvailablePlugins.Find(plugin_file_name);
            try
            {
                plugin.Instance.Connection = _dbCnnParam;
                plugin.Instance.Notify += new NotifyEventHandler(this.pluginNotify);
                plugin.Instance.SendMessage += new SendMessageEventHandler(this.pluginSendMessage);
                TreeNode _node = new TreeNode(plugin.Instance.Name);
                tvwPlugins.Nodes.Add(_node);
                _node = null;
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
            }

            System.Windows.Forms.Application.DoEvents();

            try
            {
                plugin.Instance.User = Globals.User;
                plugin.Instance.Start();
            }
            catch (Exception ex)
            {
                Logger.Error(this, ex);
            }

            System.Windows.Forms.Application.DoEvents();

            tvwPlugins.Select();
        }

        #endregion

        #region Migrazione Tabella Cap

        /// <summary>
        /// Creates tab_cap when the systable lookup counts zero rows; a result that does not parse
        /// also leaves the count at 0 and tries the create. Errors are only logged.
        /// </summary>
        private void CheckCapTable()
        {
            string sql = "CREATE TABLE  \"public\".\"tab_cap\"(\"id_cap\" int NOT NULL,\"prov_cap\" text,\"comu_cap\" text," +
                "\"com2_cap\" text,\"fraz_cap\" text,\"fra2_cap\" text ,\"topo_cap\" text,\"top2_cap\" text," +
                "\"dugt_cap\" text,\"nciv_cap\" text,\"capi_cap\" text,CONSTRAINT tab_cap_pkey PRIMARY KEY (id_cap))";
            try
            {
                using (MilleBridge.MilleDbStorage DS = new MilleBridge.MilleDbStorage(_dbCnnParam))
                {
                    int _count = 0;
                    int.TryParse(DS.ScalarExecute("SELECT count(*) FROM systable WHERE table_name='tab_cap'").ToString(), out _count);
                    if (_count == 0)
                    {
                        DS.SqlExecute(sql);
                    }
                }
            }
            catch (Exception ea)
            {
                Logger.Error(ea.Message);
            }
        }

        /// <summary>
        /// Ensures the table exists, then fills it from the embedded list only when it is empty, so
        /// existing rows are never replaced.
        /// </summary>
        private void _migrate_tab_cap()
        {
            // controlla se è necessario migrare la tabella cap
            CheckCapTable();
            using (MilleBridge.CapManager cpm = new MilleBridge.CapManager(_dbCnnParam))
            {
                if (cpm.CapListIsEmpty())
                {
                    List<Cap> lst = new List<Cap>();
                    using (CapManagerLite cpm_embedded = new CapManagerLite())
                    {
                        // prelevo da file embedded la lista dei cap
                        lst = cpm_embedded.GetCapList();
                        // migra i dati da json embedded in un db
                        cpm.Create(lst);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Runs the postal-code table migration once the form is first shown, after Load.
        /// </summary>
        private void Monitor_Shown(object sender, EventArgs e)
        {
            _migrate_tab_cap();
        }

        #endregion

        #endregion

        #region Designer

        /// <summary>
        /// Disposes the designer container, which owns the tray icon and context menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the tray icon with its single Close menu item, the plugin tree, the info labels
        /// and the plugin panel; the form starts minimized, and Load, Shown, Resize and FormClosing
        /// are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Monitor));
            this.notifyIcon1 = new NotifyIcon(this.components);
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.closeToolStripMenuItem = new ToolStripMenuItem();
            this.tvwPlugins = new TreeView();
            this.groupBox1 = new GroupBox();
            this.lblPluginDesc = new Label();
            this.lblPluginAuthor = new Label();
            this.lblPluginVersion = new Label();
            this.lblPluginName = new Label();
            this.pnlPlugin = new Panel();
            this.contextMenuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = QueueConsumer.Properties.Resources.queueConsumerIcon;
            this.notifyIcon1.Text = "Queue Consumer";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.closeToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(110, 26);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new Size(109, 22);
            this.closeToolStripMenuItem.Text = "Chiudi";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // tvwPlugins
            // 
            this.tvwPlugins.FullRowSelect = true;
            this.tvwPlugins.Location = new Point(12, 2);
            this.tvwPlugins.Name = "tvwPlugins";
            this.tvwPlugins.ShowLines = false;
            this.tvwPlugins.ShowPlusMinus = false;
            this.tvwPlugins.ShowRootLines = false;
            this.tvwPlugins.Size = new Size(175, 165);
            this.tvwPlugins.TabIndex = 3;
            this.tvwPlugins.AfterSelect += new TreeViewEventHandler(this.tvwPlugins_AfterSelect);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblPluginDesc);
            this.groupBox1.Controls.Add(this.lblPluginAuthor);
            this.groupBox1.Controls.Add(this.lblPluginVersion);
            this.groupBox1.Controls.Add(this.lblPluginName);
            this.groupBox1.FlatStyle = FlatStyle.System;
            this.groupBox1.Location = new Point(193, 1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(236, 166);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Plugin Information:";
            // 
            // lblPluginDesc
            // 
            this.lblPluginDesc.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblPluginDesc.BackColor = SystemColors.Control;
            this.lblPluginDesc.Location = new Point(8, 64);
            this.lblPluginDesc.Name = "lblPluginDesc";
            this.lblPluginDesc.Size = new Size(220, 94);
            this.lblPluginDesc.TabIndex = 3;
            this.lblPluginDesc.Text = "   Plugin Description Goes Here... Test One Two Three, This is a Test...";
            // 
            // lblPluginAuthor
            // 
            this.lblPluginAuthor.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblPluginAuthor.Location = new Point(8, 48);
            this.lblPluginAuthor.Name = "lblPluginAuthor";
            this.lblPluginAuthor.Size = new Size(220, 16);
            this.lblPluginAuthor.TabIndex = 2;
            this.lblPluginAuthor.Text = "By: <Author's Name>";
            // 
            // lblPluginVersion
            // 
            this.lblPluginVersion.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblPluginVersion.Location = new Point(8, 32);
            this.lblPluginVersion.Name = "lblPluginVersion";
            this.lblPluginVersion.Size = new Size(220, 16);
            this.lblPluginVersion.TabIndex = 1;
            this.lblPluginVersion.Text = "(<Version>)";
            // 
            // lblPluginName
            // 
            this.lblPluginName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lblPluginName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblPluginName.Location = new Point(8, 16);
            this.lblPluginName.Name = "lblPluginName";
            this.lblPluginName.Size = new Size(220, 16);
            this.lblPluginName.TabIndex = 0;
            this.lblPluginName.Text = "<Plugin Name Here>";
            // 
            // pnlPlugin
            // 
            this.pnlPlugin.BorderStyle = BorderStyle.FixedSingle;
            this.pnlPlugin.Dock = DockStyle.Right;
            this.pnlPlugin.Location = new Point(435, 0);
            this.pnlPlugin.Name = "pnlPlugin";
            this.pnlPlugin.Size = new Size(224, 172);
            this.pnlPlugin.TabIndex = 5;
            // 
            // Monitor
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(659, 172);
            this.Controls.Add(this.pnlPlugin);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tvwPlugins);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "Monitor";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "_";
            this.WindowState = FormWindowState.Minimized;
            this.FormClosing += new FormClosingEventHandler(this.Monitor_FormClosing);
            this.Load += new System.EventHandler(this.Monitor_Load);
            this.Shown += new System.EventHandler(this.Monitor_Shown);
            this.Resize += new System.EventHandler(this.Monitor_Resize);
            this.contextMenuStrip1.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
