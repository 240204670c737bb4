/*
 * Hosts a COM-visible tray object that synchronizes a PostgreSQL database with a cloud service and
 * with a second "portable" database, and offers maintenance tools from the tray menu. Start builds
 * the tray icon, menu, animation timer and progress window, then releases the semaphore that lets
 * doWork begin. doWork and the sync and maintenance menu handlers go through InternaldoWork, which
 * decodes the user code into pa_medi, throttles non-forced runs and launches one background Task
 * kept in the static task field. login, Backup and Restore start work in that same field, and each
 * of them returns early while it is still running. All state is static and shared by every
 * instance, and each operation writes its own Serilog file, whose path is captured for the log
 * menu.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using Serilog;
using Serilog.Events;
using Serilog.Sinks.File;
using System.Data;
using Npgsql;
using Microsoft.Extensions.Logging;
using ClientLibNewRRS;
using NewRRS;

namespace SyncRRS_New
{
	// ClassID for component BFE85E83-DAA7-4A76-9626-F59289F8E705
	[Guid("BFE85E83-DAA7-4A76-9626-F59289F8E705")]
	[ComDefaultInterface(typeof(ISyncRRS_New))]
	[ComVisible(true)]
	[ProgId("SyncNewRRSExe_net8.class")]
	[ClassInterface(ClassInterfaceType.None)]
	public class SyncRRS_New : ISyncRRS_New, IDisposable
	{
        /// <summary>
        /// Connection parameters parsed in Start from the default local connection string.
        /// </summary>
        static DBConnectionParams _connectionParams;
        /// <summary>
        /// The AFT menu item. It starts disabled with its default text; the cloud sync rewrites its
        /// text and Checked state and decides whether it ends up enabled when it finds the owner's
        /// network entry.
        /// </summary>
        private static ToolStripMenuItem aftItem = null;
        /// <summary>
        /// The start-sync menu item. It starts disabled and is enabled by the finally of the
        /// full-sync branch in InternaldoWork, so it becomes usable only after a first full run has
        /// ended.
        /// </summary>
        private static ToolStripMenuItem startSincro = null;
        /// <summary>
        /// Stays null until the cloud sync reads pa_medi's network entry with tipo_rete "1". While
        /// it is null, an AFT change request is not sent and StartAllineaNewRRS_CLOUD runs an
        /// ordinary sync instead.
        /// </summary>
        private static string AFT_accesso_pubblico = null;
        public static WebProxy Proxy = null;
        static List<string> icon = new List<string>();
        /// <summary>
        /// Index of the next tray-icon frame, cycled from 0 to 8 by OnTimedEvent.
        /// </summary>
        static int count = 0;
        /// <summary>
        /// Path of the log file most recently opened by a logger built with filePathHook. It is
        /// empty until the first operation logs, and in that case MenuLog_Click opens nothing.
        /// </summary>
        static string logFile = "";
        /// <summary>
        /// Drives the tray-icon animation. Operations enable it while they work and disable it when
        /// they end.
        /// </summary>
        private static System.Timers.Timer? aTimer = null;
        /// <summary>
        /// The single background operation. Every entry point that starts work first returns if
        /// this task exists and has not completed, so at most one sync, maintenance run, login,
        /// backup or restore runs at a time.
        /// </summary>
        private static Task? task = null;
        /// <summary>
        /// Tray icon whose context menu carries all the menu handlers; OnTimedEvent swaps its Icon
        /// to animate it.
        /// </summary>
        private static NotifyIcon notifyIcon1 = null;   
        /// <summary>
        /// User code as last passed in, with any "|FORCED" suffix removed. login can overwrite it
        /// with the userid found for the token's ut_cf, and the cloud client may replace it through
        /// ref.
        /// </summary>
        private static string? userid = null;
        /// <summary>
        /// User code used as the key for queries, log file names and sync calls. It is either the
        /// 7-character userid itself or the text decoded from a hex userid, and it stays null until
        /// a sync or download call has set it.
        /// </summary>
        private static string? pa_medi = null;
        /// <summary>
        /// DSN of the database the sync works on. InternaldoWork and NewRRSDownloadPatients store
        /// it, and the menu-driven maintenance routines reuse it.
        /// </summary>
        private static string? MilleDSN = null;
        /// <summary>
        /// Progress window created once in Start; menu handlers and background tasks show and hide
        /// it.
        /// </summary>
        private static FormSynchro? _viewSynchro = null;
        /// <summary>
        /// Codes of the owners in pa_medi's network, fetched from the cloud once during pa_medi's
        /// own sync and kept for the life of the process. A "T" user syncs owners other than itself
        /// only when they are in this set.
        /// </summary>
        private static HashSet<string> NetMed = null;
        /// <summary>
        /// Hook passed only to the first, short-lived logger of each operation, so that logFile
        /// captures the real file name chosen by rolling.
        /// </summary>
        private static FileLifecycleHooks filePathHook;
        /// <summary>
        /// End time of the last non-forced run. Its default value lies far in the past, so the
        /// first automatic run is never throttled.
        /// </summary>
        private static DateTime startTime;
        /// <summary>
        /// Starts with zero permits, so doWork does nothing until Start releases one. After that it
        /// admits one doWork caller at a time without blocking.
        /// </summary>
        private static SemaphoreSlim _semaphore = new SemaphoreSlim(0);
	    /// <summary>
	    /// Reads the value attribute of the first level element in LogCfg/NewRRS.log.xml under the
	    /// base path and maps it to a Serilog level. Any read failure, and any value the switch
	    /// does not list, yields Information.
	    /// </summary>
	    public static LogEventLevel getLogLevel() 
        {
            var ret = LogEventLevel.Information;
            var loglevel = "INFORMATION";

            try
            {
                // The base path from Tools is concatenated directly, so it must end with a
                // directory separator.
                using (XmlReader reader = XmlReader.Create($@"{Tools.getMillewinPath()}LogCfg/NewRRS.log.xml"))
                {
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "level")
                        {
                            loglevel = reader.GetAttribute("value"); 
                            // Only the first level element counts; any later ones are ignored.
                            break;
                        }
                    }
                }
            }
            catch
            {
                // A missing, unreadable or malformed file is treated as INFORMATION.
                loglevel = "INFORMATION";
            }
            // Exact, case-sensitive match. "debug", an absent attribute (null) or any other text
            // leaves ret at Information.
            switch (loglevel)
            {
                case "INFORMATION":
                    ret = LogEventLevel.Information;
                    break;
                case "DEBUG":
                    ret = LogEventLevel.Debug;
                    break;
                case "ERROR":
                    ret = LogEventLevel.Error;
                    break;
                case "WARNING":
                    ret = LogEventLevel.Warning;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Serilog file-lifecycle hook that stores the path of the file being opened into the
        /// static logFile. Because only the first logger of each operation is built with it,
        /// logFile names the concrete rolled file, such as the daily file with its date suffix,
        /// which MenuLog_Click later opens.
        /// </summary>
        internal class CaptureFilePathHook : FileLifecycleHooks
        {
            public override Stream OnFileOpened(string path, Stream underlyingStream, Encoding encoding)
            {
                SyncRRS_New.logFile = path;
                // Returning the base stream leaves the sink's writing unchanged; the hook only
                // records the path.
                return base.OnFileOpened(path, underlyingStream, encoding);
            }
        }
        /// <summary>
        /// Returns the current background task. It is null before the first operation, and may
        /// already be completed.
        /// </summary>
        public static Task GetTask() { return task; }
        public static FormSynchro GetFormSynchro() { return SyncRRS_New._viewSynchro;}

        /// <summary>
        /// Cloud doctor lists cached per owner code for the life of the process, so each owner's
        /// list is fetched from the cloud only on that owner's first sync.
        /// </summary>
        private static Dictionary<string, NewRRS.Box> dict_list_doctors = new Dictionary<string, NewRRS.Box>();

        /// <summary>
        /// Opens the patient download dialog for the user set by an earlier sync. The chosen
        /// patient code it returns is discarded here.
        /// </summary>
        public static void GePatientsWindow_Click(System.Object sender, EventArgs e)
        {
            NewRRSDownloadPatients();
        }

        /// <summary>
        /// Shows the progress window only while a background operation is running. With no task, or
        /// a completed one, it shows a notice balloon instead.
        /// </summary>
        public static void MenuWindow_Click(System.Object sender, EventArgs e)
        {
            if (task != null)
            {
                if (!task.IsCompleted)
                {
                    // The form belongs to the thread that created it in Start. When the call
                    // arrives on another thread, Invoke runs Show on the form's own thread.
                    if (SyncRRS_New._viewSynchro.InvokeRequired)
                    {
                        Action action = () =>
                        {
                            SyncRRS_New._viewSynchro.Show();
                        };

                        SyncRRS_New._viewSynchro.Invoke(action);
                    }
                    else
                    { 
                        SyncRRS_New._viewSynchro.Show();
                    }
                    return;
                }
            }
            ShowBaloon("Millecloud RRS.net: avviso sul servizio di sincronizzazione", "Non ci sono sincronizzazioni in corso, impossibile visualizzare la finestra."); 
        }

        /// <summary>
        /// Opens the captured log in Notepad, then its companion whose path has "source" replaced
        /// by "target". For example, a path containing _source_NMP becomes _target_NMP, the file
        /// the portable sync writes. Each file is opened only if it exists.
        /// </summary>
        public static void MenuLog_Click(System.Object sender, EventArgs e)
        {

            if (File.Exists(logFile))
                Process.Start("notepad.exe", logFile);
            
            var logFile_target = logFile;
            logFile_target = logFile_target.Replace("source", "target");
            if (File.Exists(logFile_target))
                Process.Start("notepad.exe", logFile_target);
        }

        /// <summary>
        /// Shows the information box with a fixed title, without making it modal.
        /// </summary>
        public static void MenuInfo_Click(System.Object sender, EventArgs e)
        {
            Control T = new InfoBox();
            T.Text = "NewRRS - <New Remote Replication System>";
            T.Show();
        }

        /// <summary>
        /// Starts the duplicate-patient search for the stored user and shows the progress window.
        /// force_synchro is true, so the five-minute throttle in InternaldoWork does not apply. If
        /// a task is already running, no new work starts but the window is still shown.
        /// </summary>
        public static void GetDuplicatedPatients(System.Object sender, EventArgs e)
        {
            if (SyncRRS_New.task == null || SyncRRS_New.task.IsCompleted)
            {
                // The positional flags map to force_synchro, GetDuplicatedPatients,
                // DeleteTokenConcurrentSynchro, CheckPatientsOversize and ResetTime_Sincro; here
                // the first two are set. A null or empty stored userid makes InternaldoWork return
                // without work.
                SyncRRS_New.InternaldoWork(SyncRRS_New.userid, SyncRRS_New.MilleDSN, true, true, false, false, false, null);
            }
            if (SyncRRS_New._viewSynchro.InvokeRequired)
            {
                Action action = () =>
                {
                    SyncRRS_New._viewSynchro.Show();
                };

                SyncRRS_New._viewSynchro.Invoke(action);
            }
            else
            {
                SyncRRS_New._viewSynchro.Show();
            }
        }

        /// <summary>
        /// Same pattern as GetDuplicatedPatients, but sets the fourth flag, CheckPatientsOversize,
        /// so the task runs checkPatientsSize.
        /// </summary>
        public static void CheckPatientsOversize(System.Object sender, EventArgs e)
        {
            if (SyncRRS_New.task == null || SyncRRS_New.task.IsCompleted)
            {
                SyncRRS_New.InternaldoWork(SyncRRS_New.userid, SyncRRS_New.MilleDSN, true, false, false, true, false, null);
            }
            if (SyncRRS_New._viewSynchro.InvokeRequired)
            {
                Action action = () =>
                {
                    SyncRRS_New._viewSynchro.Show();
                };
                SyncRRS_New._viewSynchro.Invoke(action);
            }
            else
            {
                SyncRRS_New._viewSynchro.Show();
            }
        }

        /// <summary>
        /// Sets the fifth flag, so the task runs resetTime_Sincro. The progress window is not
        /// shown; the routine reports with a message box when it is done.
        /// </summary>
        public static void ResetTime_Sincro(System.Object sender, EventArgs e)
        {
            if (SyncRRS_New.task == null || SyncRRS_New.task.IsCompleted)
            {
                SyncRRS_New.InternaldoWork(SyncRRS_New.userid, SyncRRS_New.MilleDSN, true, false, false, false, true, null);
            }
        }

        /// <summary>
        /// Sets DeleteTokenConcurrentSynchro, which InternaldoWork turns into a deleteToken call
        /// with type "9".
        /// </summary>
        public static void DeleteTokenConcurrentSynchro(System.Object sender, EventArgs e)
        {
            if (SyncRRS_New.task == null || SyncRRS_New.task.IsCompleted)
            {
                SyncRRS_New.InternaldoWork(SyncRRS_New.userid, SyncRRS_New.MilleDSN, true, false, true, false, false, null);
            }
        }

        /// <summary>
        /// Passes "4" as DeleteToken. InternaldoWork forwards any non-empty DeleteToken value
        /// unchanged to deleteToken.
        /// </summary>
        public static void DeleteTokenAgenda(System.Object sender, EventArgs e)
        {
            if (SyncRRS_New.task == null || SyncRRS_New.task.IsCompleted)
            {
                SyncRRS_New.InternaldoWork(SyncRRS_New.userid, SyncRRS_New.MilleDSN, true, false, false, false, false, "4");
            }
        }

        /// <summary>
        /// Passes "2" as DeleteToken for deleteToken.
        /// </summary>
        public static void DeleteTokenPatients(System.Object sender, EventArgs e)
        {
            if (SyncRRS_New.task == null || SyncRRS_New.task.IsCompleted)
            {
                SyncRRS_New.InternaldoWork(SyncRRS_New.userid, SyncRRS_New.MilleDSN, true, false, false, false, false, "2");
            }
        }

        /// <summary>
        /// Passes "1" as DeleteToken for deleteToken.
        /// </summary>
        public static void DeleteTokenOwner(System.Object sender, EventArgs e)
        {
            if (SyncRRS_New.task == null || SyncRRS_New.task.IsCompleted)
            {
                SyncRRS_New.InternaldoWork(SyncRRS_New.userid, SyncRRS_New.MilleDSN, true, false, false, false, false, "1");
            }
        }

        /// <summary>
        /// Runs the AFT branch of InternaldoWork. By the time this handler runs, CheckOnClick has
        /// already flipped aftItem.Checked, and that new state decides the value sent to the cloud.
        /// </summary>
        public static void SetAftEnabled(System.Object sender, EventArgs e)
        {
            if (SyncRRS_New.task == null || SyncRRS_New.task.IsCompleted)
            {
                SyncRRS_New.InternaldoWork(SyncRRS_New.userid, SyncRRS_New.MilleDSN, true, false, false, false, false, null, SetAftEnabled :true);
            }
        }

        /// <summary>
        /// Starts a forced full run, portable sync then cloud sync, and shows the progress window.
        /// force_synchro bypasses both the five-minute throttle and the per-owner
        /// MAX_DIFFERENCE_TIMING check in the cloud sync.
        /// </summary>
        public static void MenuStartSynchro(System.Object sender, EventArgs e)
        {
            if (SyncRRS_New.task == null || SyncRRS_New.task.IsCompleted)
            {
                SyncRRS_New.InternaldoWork(SyncRRS_New.userid, SyncRRS_New.MilleDSN, true);
            }
            if (SyncRRS_New._viewSynchro.InvokeRequired)
            {
                Action action = () =>
                {
                    SyncRRS_New._viewSynchro.Show();
                };

                SyncRRS_New._viewSynchro.Invoke(action);
            }
            else
            {
                SyncRRS_New._viewSynchro.Show();
            }
        }

        /// <summary>
        /// Toggles the checked state of the context-menu item at index 5 and stores it in
        /// Settings.global.CHECK, but only when no background task is running; otherwise it shows a
        /// balloon and changes nothing.
        /// </summary>
        public static void MenuStartCheck(System.Object sender, EventArgs e)
        {
            if (SyncRRS_New.task != null)
            {
                if (!SyncRRS_New.task.IsCompleted)
                {
                    ShowBaloon("Millecloud RRS.net: avviso sul servizio di sincronizzazione", "Sincronizzazione NewRRS in corso non è possibile modificare lo stato");                    
                    return;
                }
            }
            // Chained assignment: the negated Checked value is written to the menu item and then
            // to the setting, so both hold the same value.
            NewRRS.Settings.global.CHECK =
            (SyncRRS_New.notifyIcon1.ContextMenuStrip.Items[5] as ToolStripMenuItem).Checked = !(SyncRRS_New.notifyIcon1.ContextMenuStrip.Items[5] as ToolStripMenuItem).Checked;
            
        }

        /// <summary>
        /// Resolves assemblies the runtime could not find itself by loading a DLL from the NewRRS
        /// folder under the base path. Matching is by simple name only, ignoring case, version and
        /// public key. Returning null lets the load fail as it normally would.
        /// </summary>
        public static System.Reflection.Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            var requestedAssembly = new AssemblyName(args.Name);
            var millewinPath = Tools.getMillewinPath();
            // The folder name comes from the NewRRS_dir value under a fixed key in
            // HKEY_LOCAL_MACHINE\SOFTWARE, with "NewRRS" as the default when the value is absent.
            var dir = (string)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Elvetia-Teltaza", "NewRRS_dir", "NewRRS");

            var newrrsPath = Path.Combine(millewinPath, dir);

            if (Directory.Exists(newrrsPath))
            {
                foreach (var dll in Directory.EnumerateFiles(newrrsPath, "*.dll"))
                {
                    var dllName = Path.GetFileNameWithoutExtension(dll);

                    if (string.Equals(requestedAssembly.Name, dllName, StringComparison.OrdinalIgnoreCase))
                    {
                        // The first matching file in enumeration order is loaded; any later file
                        // with the same name is not considered.
                        return Assembly.LoadFrom(dll);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// By default each instance calls Lock on the shared executable COM server instance.
        /// Passing false creates an instance without taking that lock.
        /// </summary>
        public SyncRRS_New(bool inc_lock = true)
		{
            if(inc_lock)
			    ExecutableComServer.Instance.Lock();
		}

		/// <summary>
		/// Calls Unlock on the shared COM server when the garbage collector finalizes this
		/// instance, pairing with the Lock taken in the constructor.
		/// </summary>
		~SyncRRS_New()
		{
			ExecutableComServer.Instance.Unlock();
		}

		/// <summary>
		/// One-time process setup: it registers the assembly resolver, moves the current directory
		/// to the NewRRS folder, configures Npgsql, and builds the tray icon, menu, animation timer
		/// and progress window. Any exception is shown in a message box, and the semaphore release
		/// still happens afterwards, so doWork becomes usable even after a failed setup.
		/// </summary>
		public static void Start() 
        {
            try
            {
            // Registered first so that later loads of dependent assemblies can already be resolved
            // from the NewRRS folder.
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                return SyncRRS_New.CurrentDomain_AssemblyResolve(sender, args);
            };
            var millewinPath = Tools.getMillewinPath();
            var dir = (string)Microsoft.Win32.Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Elvetia-Teltaza", "NewRRS_dir", "NewRRS");

            // Plain concatenation, unlike the Path.Combine in the resolver, so the base path must
            // end with a separator. Relative paths used afterwards resolve against this folder.
            var newrrsPath = millewinPath + dir;
            Environment.CurrentDirectory = newrrsPath;
            Directory.SetCurrentDirectory(newrrsPath);


            // This Npgsql switch maps timestamp values to DateTime in Npgsql's legacy way. It has
            // to be set before Npgsql is first used, which is why it precedes every connection.
            AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);

            SyncRRS_New.filePathHook = new CaptureFilePathHook();
            _connectionParams = SQLUtility.GetParamsFromMillePs_dsn(SQLUtility.MilleDbCnnString());

            notifyIcon1 = new NotifyIcon(new System.ComponentModel.Container());
            notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS;
            notifyIcon1.Visible = true;
            notifyIcon1.Text = "NewRRS";
            notifyIcon1.BalloonTipShown += delegate (System.Object sender, EventArgs e)
            {
            };
            // Items 0 to 4 are added unconditionally in this order. The debug items and separators
            // follow, so indexes past 4 depend on the debug setting.
            notifyIcon1.ContextMenuStrip = new ContextMenuStrip();
            notifyIcon1.ContextMenuStrip.Items.Add("Scarico pazienti", null, GePatientsWindow_Click);
            notifyIcon1.ContextMenuStrip.Items.Add("Visualizza finestra Sincro", null, MenuWindow_Click);
            notifyIcon1.ContextMenuStrip.Items.Add("Visualizza log", null, MenuLog_Click);
            // Disabled until the first full run in InternaldoWork re-enables it in its finally
            // block.
            startSincro = new ToolStripMenuItem("Avvia la Sincro", null, MenuStartSynchro) { Enabled = false };
            notifyIcon1.ContextMenuStrip.Items.Add(startSincro);
            // CheckOnClick flips Checked before the Click handler runs. The item stays disabled
            // until the cloud sync finds pa_medi's network entry and the finally of
            // StartAllineaNewRRS_CLOUD enables it.
            aftItem = new ToolStripMenuItem("AFT abilitazione", null, SetAftEnabled) { Enabled = false, CheckOnClick = true, Checked = false };
            notifyIcon1.ContextMenuStrip.Items.Add(aftItem);

            // The debug tools appear when the log configuration says DEBUG, or when the registry
            // value "debug" reads "yes" in any letter case.
            if (getLogLevel() == LogEventLevel.Debug || Tools.getValueFromReg("", "debug", "no").ToLower() == "yes")
            {
                notifyIcon1.ContextMenuStrip.Items.Add("-");    
                notifyIcon1.ContextMenuStrip.Items.Add("Resetta token Titolare.", null, DeleteTokenOwner);
                notifyIcon1.ContextMenuStrip.Items.Add("Resetta token Pazienti.", null, DeleteTokenPatients);
                notifyIcon1.ContextMenuStrip.Items.Add("Resetta token Agenda.", null, DeleteTokenAgenda);
                notifyIcon1.ContextMenuStrip.Items.Add("-");
                notifyIcon1.ContextMenuStrip.Items.Add("Resetta token sincro concorrenti.", null, DeleteTokenConcurrentSynchro);
                notifyIcon1.ContextMenuStrip.Items.Add("Mostra pazienti duplicati", null, GetDuplicatedPatients);
                notifyIcon1.ContextMenuStrip.Items.Add("Analizza dati dei pazienti.", null, CheckPatientsOversize);
                notifyIcon1.ContextMenuStrip.Items.Add("Resetta time_sincro in users.", null, ResetTime_Sincro);
            }
            
            notifyIcon1.ContextMenuStrip.Items.Add("-");  
            notifyIcon1.ContextMenuStrip.Items.Add("Info", null, MenuInfo_Click);
            
            // Reserves the margin in which aftItem's check mark is drawn.
            notifyIcon1.ContextMenuStrip.ShowCheckMargin = true;
            // aggiunta per l'animazione l'icona di notifica
            icon.Add("NewRRS.ico");
            icon.Add("NewRRS2.ico");
            icon.Add("NewRRS3.ico");
            icon.Add("NewRRS4.ico");
            icon.Add("NewRRS5.ico");
            icon.Add("NewRRS6.ico");
            icon.Add("NewRRS4.ico");
            icon.Add("NewRRS3.ico");
            icon.Add("NewRRS2.ico");
            // Once enabled, the timer ticks every 500 ms on a thread-pool thread, so a full
            // nine-frame cycle takes 4.5 s. It is created disabled.
            aTimer = new System.Timers.Timer();
            aTimer.Interval = 500;
            aTimer.Elapsed += OnTimedEvent;
            aTimer.AutoReset = true;
            aTimer.Enabled = false;
            // Single progress window shared by all operations through GetFormSynchro.
            _viewSynchro = new FormSynchro();
            _viewSynchro.exitAllow = false;
            }
            catch(Exception ex)
            {
                // The error is shown but not rethrown, so execution continues to the semaphore
                // release.
                MessageBox.Show(ex.Message);
            }
            // Gives the semaphore its only permit. doWork calls made before this point find no
            // permit and return without work.
            _semaphore.Release();
        }
        /// <summary>
        /// Picks the icon for frame count, then advances count modulo 9. Frames 0 to 8 show icons
        /// 1,2,3,4,5,6,4,3,2, a forward-and-back cycle. For example, count 8 shows the second icon
        /// and wraps to 0, so the next tick shows the first icon.
        /// </summary>
        private static void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            if (count == 0)
                notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS;
            else if (count == 1)
                notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS2;
            else if (count == 2)
                notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS3;
            else if (count == 3)
                notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS4;
            else if (count == 4)
                notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS5;
            else if (count == 5)
                notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS6;
            else if (count == 6)
                notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS4;
            else if (count == 7)
                notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS3;
            else if (count == 8)
                notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS2;
            // Incrementing and then taking the remainder by 9 keeps count within 0 to 8.
            count++;
            count %= 9;
        }

        /// <summary>
        /// Cuts a string into consecutive two-character pieces, with one final single character
        /// when the length is odd. For "abcde" the array has (5+1)/2 = 3 slots: "ab", "cd" and "e".
        /// An empty string gives an empty array.
        /// </summary>
        private static string[] SplitByTwo(string input)
        {
            string[] result = new string[(input.Length + 1) / 2];

            for (int i = 0; i < (input.Length + 1) / 2; i++)
            {
                // True only for the last slot of an odd-length input, where a single character
                // remains.
                if (i * 2 + 1 == input.Length)
                {
                    result[i] = input.Substring(i * 2, 1);
                }
                else
                {
                    result[i] = input.Substring(i * 2, 2);
                }
            }

            return result;
        }

        /// <summary>
        /// Shows the patient download dialog and returns the chosen patient code. On cancel, on any
        /// error, or when no earlier sync has set pa_medi, it returns an empty string. With both
        /// arguments given it first stores them as userid and DSN and decodes pa_medi the same way
        /// InternaldoWork does.
        /// </summary>
        public static string NewRRSDownloadPatients(string userid = null, string SyncMLCredential = null)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                // If either argument is null, both are ignored and the state left by an earlier
                // sync is used.
                if (userid == null || SyncMLCredential == null)
                {
                    if (pa_medi == null)
                    {
                        ShowBaloon("Millecloud RRS.net: avviso sul servizio di sincronizzazione", "Non avendo sincronizzato non è possibile scaricare i pazienti.");
                        return "";
                    }
                }
                else
                {
                    SyncRRS_New.userid = userid;
                    SyncRRS_New.MilleDSN = SyncMLCredential;
                    pa_medi = "";
                    // A 7-character userid is already the code. Any other length is read as hex
                    // pairs, each pair becoming one character: "4142" gives 0x41 and 0x42, so
                    // pa_medi is "AB".
                    if (userid.Length == 7)
                    {
                        pa_medi = userid;
                    }
                    else
                    {
                        foreach (var text in SplitByTwo(userid))
                        {
                            // A pair that is not valid hex throws FormatException, and the outer
                            // catch turns it into an empty result.
                            int texttrans = Convert.ToInt32(text, 16);
                            var ft = char.ConvertFromUtf32(texttrans);
                            pa_medi += (char)texttrans;
                        }
                    }
                }
                // codePatient is read right after construction. A value beginning with "Error"
                // skips the dialog, and the method returns an empty string.
                FormDonwloadPatients form = new FormDonwloadPatients(pa_medi, MilleDSN);
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                if (!form.codePatient.StartsWith("Error"))
                {
                    DialogResult dr;
                    try
                    {
                        // When the host's main window is found by name, the dialog is shown owned
                        // by that window, so it stays above it. Otherwise the dialog is shown
                        // without an owner.
                        IntPtr milleWinHandle = Tools.GetMainWindowHandle("millewin");
                        if ( milleWinHandle != IntPtr.Zero)
                        {
                            NativeWindow milleWinHanlde_Wrapper = new NativeWindow();
                            // AssignHandle only attaches the wrapper to the existing window, and
                            // ReleaseHandle detaches it without destroying the window.
                            milleWinHanlde_Wrapper.AssignHandle(milleWinHandle);
                            dr = form.ShowDialog(milleWinHanlde_Wrapper);
                            milleWinHanlde_Wrapper.ReleaseHandle();
                        }
                        else
                        {
                            dr = form.ShowDialog();
                        }      
                    }
                    catch (Exception ex)
                    {
                        // Reports the failure in a balloon and rethrows. The outer catch swallows
                        // the exception, so the method returns an empty string.
                        ShowBaloon("Errore durante la creazione dell'handle della finestra.", ex.Message);
                        throw ex;
                    }
                    
                    // Only an OK result returns the chosen code; every other dialog result falls
                    // through to the empty string.
                    if (dr == DialogResult.OK)
                    {
                        return form.codePatient;
                    }

                }
            }
            catch
            {

            }
            return "";
        }

        /// <summary>
        /// Minimal IWin32Window around a raw window handle, usable as an owner for ShowDialog.
        /// </summary>
        public class WindowWrapper : IWin32Window
        {
            private readonly IntPtr _hwnd;
            public WindowWrapper(IntPtr handle)
            {
                _hwnd = handle;
            }
            public IntPtr Handle { get { return _hwnd; } }
        }

        /// <summary>
        /// COM-visible instance entry point that forwards to the static download routine.
        /// </summary>
        public string DownloadPatients(string userid = null, string SyncMLCredential = null)
        {
            return NewRRSDownloadPatients(userid, SyncMLCredential);
        }



		/// <summary>
		/// Reports "1" while a background operation is running, and "0" when there is none or it
		/// has completed.
		/// </summary>
		public string getState()
        {
            string ret = "0";
            if (task != null)
            {
                if (!task.IsCompleted)
                {
                    ret = "1";
                }
            }
            return ret;
        }

        /// <summary>
        /// Encodes text as its UTF-8 bytes in uppercase hex, two digits per byte: "AB" gives bytes
        /// 0x41 0x42 and the string "4142". For ASCII text this is the form that the hex decoding
        /// of userid turns back into the original.
        /// </summary>
        private static string ConvertToUtf8HexString(string input)
        {
            byte[] utf8Bytes = Encoding.UTF8.GetBytes(input);

            // Creare una stringa per contenere il risultato
            System.Text.StringBuilder result = new System.Text.StringBuilder();

            // Convertire ogni byte in una stringa hex e aggiungerla al risultato
            foreach (byte b in utf8Bytes)
            {
                result.Append(b.ToString("X2"));
            }
            return result.ToString();
        }

        /// <summary>
        /// Runs a cloud sync for a user given by credentials rather than by code. It decrypts the
        /// password, obtains a JWT, reads the ut_cf from it and looks up the local userid carrying
        /// that ut_cf; whether a row is found decides which Synchro_Doctor call is made. The work
        /// runs in the shared background task, and the call returns once the task starts, or at
        /// once if another operation is running.
        /// </summary>
        public void login(string username, string pwd, string MilleDSN)
        {
            string codFisc = null;
            {
                if (task != null)
                {
                    if (!task.IsCompleted)
                    {
                        return;
                    }
                }

                FormSynchro viewSynchro = SyncRRS_New.GetFormSynchro();
                // Stays true unless the ut_cf lookup finds a local user. It selects the
                // Synchro_Doctor argument order below.
                var UseridIsNull = true;
                task = Task.Run(() =>
                {
                    try
                    {
                        Microsoft.Extensions.Logging.ILogger logger = null;
                        var loglevel = getLogLevel();
                        // Per-user download log in the base path's log folder, rolling daily.
                        var logFileSource = Tools.getMillewinPath() + "log/" + username + "_download_from_CLOUD.log";
                        // The first logger carries filePathHook, so logFile records the actual
                        // rolled file name. It writes one line with the level and is disposed,
                        // which releases the file before the long-lived logger opens the same
                        // path.
                        var serilogLoggerSource = new LoggerConfiguration()
                                           .WriteTo.File(logFileSource, loglevel, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", rollingInterval: RollingInterval.Day, hooks: filePathHook, rollOnFileSizeLimit: true, retainedFileCountLimit: 31)
                                           .CreateLogger();

                        serilogLoggerSource.Information($"Loglevel = {loglevel}");
                        serilogLoggerSource.Dispose();
                        // The long-lived logger for the operation. shared: true lets several
                        // writers use the same file at once.
                        serilogLoggerSource = new LoggerConfiguration()
                                       .MinimumLevel.Is(loglevel) // Imposta il livello di log minimo da registrare
                                       .WriteTo.File(logFileSource, loglevel, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", rollingInterval: RollingInterval.Day,  rollOnFileSizeLimit: true, shared: true, retainedFileCountLimit: 5)
                                       .CreateLogger();
                        var loggerFactory = LoggerFactory.Create(builder =>
                        {
                            builder.AddSerilog(serilogLoggerSource);
                        });
                       // Wraps the Serilog logger in a Microsoft.Extensions.Logging ILogger, the
                       // type the sync classes take.
                       logger = loggerFactory.CreateLogger<global::Logger>();

                        // The decrypted password is used only to obtain the token; the client
                        // below receives the original pwd value.
                        var pwdDecrypted = Deda32W0.rrs_pwd_decrypt(pwd);  
                        var token = SyncMLUtility.GetTokenJWT(username, pwdDecrypted, username);
                        // codFisc may be null, in which case the lookup searches for an empty
                        // ut_cf.
                        codFisc = SyncMLUtility.getUt_CFFromToken(token);
                        logger.LogInformation($"{username} CodiceFiscale = {codFisc}");
                        ClientNewRRS clientNewrrs = null;

                        // Starts the icon animation for the duration of the sync.
                        SyncRRS_New.aTimer.Enabled = true;
                        var _connectionString  = SQLUtility.GetParamsFromDSN(MilleDSN).ConnectionString();
                        notifyIcon1.Visible = true;
                        using (var source = new NpgsqlConnection(_connectionString))
                        {
                            source.Open();
                            // The shared database singleton is initialized once per process, by
                            // the first operation that reaches this check. Later calls reuse it
                            // together with its original view and logger.
                            if (MillewinDB.GetIstance() == null)
                                MillewinDB.GetIstance(source, viewSynchro, logger);
                           
                            var logger_source = new global::MilleRRS(source, false, null);

                            // If the wrapper cannot be enabled, the task ends with a balloon and
                            // no sync is run.
                            if (!logger_source.isEnabled())
                            {
                                SyncRRS_New.ShowBaloon("Millecloud RRS.net: avviso sul servizio di sincronizzazione", "Errore in fase di sincronizzazione CLOUD Impossibile aprire il db locale");
                                return;
                            }
                            using (NpgsqlCommand selectCmd = new NpgsqlCommand("SELECT userid from users where ut_cf = @ut_cf", source))
                            {
                                selectCmd.Parameters.AddWithValue("@ut_cf", codFisc ?? "");
                                using (NpgsqlDataReader reader = selectCmd.ExecuteReader(CommandBehavior.Default))
                                {
                                    // Read comes before HasRows. On a match the first userid is
                                    // taken, and any further matching rows are ignored.
                                    reader.Read();
                                    if (reader.HasRows)
                                    {
                                        UseridIsNull = false;
                                        SyncRRS_New.userid = reader.GetString(0);
                                    }
                                }
                            }
                            var usegrpcweb = false;
                            logger.LogInformation(usegrpcweb ? "Using grpc web" : "Using grpc native");
                            // userid is passed by ref, so the client constructor can replace the
                            // stored value. The second argument joins username and the original
                            // pwd with "|".
                            clientNewrrs = new ClientNewRRS(ref SyncRRS_New.userid, username + "|" + pwd, usegrpcweb, logger);

                            if (clientNewrrs == null)
                                logger.LogError($"Impossibile connettersi al Cloud per il medico {username}");

                            DateTime oggi = DateTime.Now;
                            logger_source.logger = logger;
                            clientNewrrs.logger = logger;
                            Synchro synchro = new Synchro(logger, viewSynchro);
                            Synchro.synchro_type type = Synchro.synchro_type.normal;

                            // With no local user for the ut_cf, the cloud client is passed before
                            // the local wrapper, and the user's time_accesso is then stamped with
                            // NOW(). With a local user, the local wrapper comes first. .Result
                            // blocks the task until the sync finishes.
                            if (UseridIsNull)
                            {
                                var synchroMessage = synchro.Synchro_Doctor(SyncRRS_New.userid, clientNewrrs, logger_source, type, "Millecloud RRS.net: sincronizzazione cloud del ", "").Result;
                                using (NpgsqlCommand updateCmd = new NpgsqlCommand("UPDATE users SET time_accesso = NOW() WHERE userid = @Userid", source))
                                {
                                    updateCmd.Parameters.AddWithValue("@Userid", SyncRRS_New.userid);
                                    updateCmd.ExecuteNonQuery();
                                }
                            }
                            else
                            {
                                var synchroMessage = synchro.Synchro_Doctor(SyncRRS_New.userid, logger_source, clientNewrrs, type, "Millecloud RRS.net: sincronizzazione cloud del ", "").Result;
                            }

                            // The cloud client and the logger are closed before the wrapper; the
                            // connection closes when the using block ends.
                            clientNewrrs.Close();
                            clientNewrrs = null;
                            serilogLoggerSource.Dispose();
                            logger_source.Close();
                        }
                        // Stops the animation and restores the first icon frame.
                        SyncRRS_New.aTimer.Enabled = false;
                        SyncRRS_New.notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS;

                    }
                    catch (System.Exception ex)
                    {
                        // Any failure, including an AggregateException from .Result, is shown as
                        // both a balloon and a message box. Nothing is rethrown, so the task
                        // completes normally.
                        SyncRRS_New.ShowBaloon("Attenzione", $"{ex.Message}");
                        MessageBox.Show($"{ex.Message}", "Attenzione");
                    }
                });
            }
        }

        /// <summary>
        /// Downloads a backup of the user's cloud data to the given path in the shared background
        /// task. It uses the same credential and logging flow as login, but opens no local
        /// database. The call returns once the task starts, or at once if another operation is
        /// running.
        /// </summary>
        public void Backup(string username, string pwd, string Path)
        {
            string codFisc = null;
            {
                if (task != null)
                {
                    if (!task.IsCompleted)
                    {
                        return;
                    }
                }

                FormSynchro viewSynchro = SyncRRS_New.GetFormSynchro();
                task = Task.Run(() =>
                {
                    try
                    {

                        Microsoft.Extensions.Logging.ILogger logger = null;
                        var loglevel = getLogLevel();
                        var logFileSource = Tools.getMillewinPath() + "log/" + username + "_backup_from_CLOUD.log";
                        var serilogLoggerSource = new LoggerConfiguration()
                                           .WriteTo.File(logFileSource, loglevel, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", rollingInterval: RollingInterval.Day, hooks: filePathHook, rollOnFileSizeLimit: true, retainedFileCountLimit: 31)
                                           .CreateLogger();

                        serilogLoggerSource.Information($"Loglevel = {loglevel}");
                        serilogLoggerSource.Dispose();
                        serilogLoggerSource = new LoggerConfiguration()
                                       .MinimumLevel.Is(loglevel) // Imposta il livello di log minimo da registrare
                                       .WriteTo.File(logFileSource, loglevel, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", rollingInterval: RollingInterval.Day, rollOnFileSizeLimit: true, retainedFileCountLimit: 5)
                                       .CreateLogger();

                        var loggerFactory = LoggerFactory.Create(builder =>
                        {
                            builder.AddSerilog(serilogLoggerSource);
                        });
                        logger = loggerFactory.CreateLogger<global::Logger>();


                        var pwdDecrypted = Deda32W0.rrs_pwd_decrypt(pwd);
                        var token = SyncMLUtility.GetTokenJWT(username, pwdDecrypted, username);
                        codFisc = SyncMLUtility.getUt_CFFromToken(token);
                        logger.LogInformation(username + " CodiceFiscale = " + codFisc);
                        ClientNewRRS clientNewrrs = null;
                        SyncRRS_New.aTimer.Enabled = true;
                        notifyIcon1.Visible = true;
                        var usegrpcweb = false;
                        // Uses the stored userid left by an earlier sync or login, passed by ref
                        // so the client may update it.
                        clientNewrrs = new ClientNewRRS(ref SyncRRS_New.userid, username + "|" + pwd, usegrpcweb, logger);
                        if (clientNewrrs == null)
                            logger.LogError($"Impossibile connettersi al Cloud per il medico {username}");
                        DateTime oggi = DateTime.Now;

                        clientNewrrs.logger = logger;
                        Synchro synchro = new Synchro(logger, viewSynchro);
                        // Backup_Doctor_DB receives the stored userid, the client, the username
                        // and the target path; .Result waits until it finishes.
                        var synchroMessage = synchro.Backup_Doctor_DB(SyncRRS_New.userid, clientNewrrs, username, Path).Result;
                        clientNewrrs.Close();
                        clientNewrrs = null;
                        serilogLoggerSource.Dispose();

                        SyncRRS_New.aTimer.Enabled = false;
                        SyncRRS_New.notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS;

                    }
                    catch (System.Exception ex)
                    {
                        SyncRRS_New.ShowBaloon("Attenzione", $"{ex.Message}");
                        MessageBox.Show($"{ex.Message}", "Attenzione");
                    }
                });
            }
        }


        /// <summary>
        /// Restores a backup from path into the default local database in the shared background
        /// task. The log file is named after the folder that contains path, and the restore goes
        /// through the same local wrapper type the sync routines use.
        /// </summary>
        public void Restore(string path)
        {
            {
                if (task != null)
                {
                    if (!task.IsCompleted)
                    {
                        return;
                    }
                }

                FormSynchro viewSynchro = SyncRRS_New.GetFormSynchro();
                task = Task.Run(() =>
                {
                    try
                    {
                        // Uses the default local connection string from SQLUtility, not the DSN
                        // stored by a sync.
                        var _connectionString = SQLUtility.GetParamsFromDSN(SQLUtility.MilleDbCnnString()).ConnectionString();
                        notifyIcon1.Visible = true;
                        using (var source = new NpgsqlConnection(_connectionString))
                        {
                            source.Open();
                            var loglevel = getLogLevel();
                            // For example, path C:\bk\ABC\data gives directory C:\bk\ABC, folder
                            // name ABC, and the log file log/restore_from_ABC.log, rolling monthly
                            // and at 1 MiB.
                            var logFileSource = Tools.getMillewinPath() + $"log/restore_from_{Path.GetFileName(Path.GetDirectoryName(path))}.log";
                            var serilogLoggerSource = new LoggerConfiguration()
                                               .WriteTo.File(logFileSource, loglevel, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1048576, rollingInterval: RollingInterval.Month, hooks: filePathHook, rollOnFileSizeLimit: true, retainedFileCountLimit: 5)
                                               .CreateLogger();

                            serilogLoggerSource.Information($"Loglevel = {loglevel}");
                            serilogLoggerSource.Dispose();
                            serilogLoggerSource = new LoggerConfiguration()
                                           .MinimumLevel.Is(loglevel) // Imposta il livello di log minimo da registrare
                                           .WriteTo.File(logFileSource, loglevel, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1048576, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, shared: true, retainedFileCountLimit: 5)
                                           .CreateLogger();
                            var loggerFactory = LoggerFactory.Create(builder =>
                            {
                                builder.AddSerilog(serilogLoggerSource);
                            });
                            var logger =  loggerFactory.CreateLogger<global::Logger>();

                            // If no earlier operation initialized the singleton, it is set up here
                            // with a new view object instead of the progress window.
                            if (MillewinDB.GetIstance() == null)
                                MillewinDB.GetIstance(source, new view(), logger);

                            var rrs = new global::MilleRRS(source, false, null);

                            if (!rrs.isEnabled())
                            {
                                System.Windows.Forms.MessageBox.Show("Impossibile aprire il db locale", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return;
                            }
                            rrs.logger = logger;
                            Synchro synchro = new Synchro(logger, viewSynchro);
                            // Blocks until the restore completes; the returned message is not
                            // used.
                            var synchroMessage = synchro.Restore_Doctor_DB(rrs, path, "").Result;
                            serilogLoggerSource.Dispose();
                            rrs.Close();

                        }

                        SyncRRS_New.aTimer.Enabled = false;
                        SyncRRS_New.notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS;
                    }
                    catch (System.Exception ex)
                    {
                        SyncRRS_New.ShowBaloon("Attenzione", $"{ex.Message}");
                        MessageBox.Show($"{ex.Message}", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                });
            }
        }

        /// <summary>
        /// COM entry point for a scheduled sync. Wait(0) takes the single permit without blocking,
        /// so before Start has released it, or while another doWork call holds it, the call returns
        /// with nothing done. InternaldoWork only launches the task and returns, so the permit is
        /// held only briefly; the task check inside it keeps runs from overlapping.
        /// </summary>
        public void doWork(string userid, string MIlleDSN)
        {
            var taken = false;
            try
            {
                taken = _semaphore.Wait(0);
                if (taken)
                {
                    InternaldoWork(userid, MIlleDSN);
                }
                return;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (taken)
                {
                    // The permit is released only when it was taken, so a refused call cannot add
                    // a second permit.
                    _semaphore.Release();
                }
            }

        }



        /// <summary>
        /// Common launcher for scheduled and menu-driven work. It stores the user code and DSN,
        /// decodes pa_medi, throttles non-forced runs and starts one background task that runs the
        /// first selected operation. It returns without work when a task is running or userid is
        /// empty.
        /// </summary>
        static private void InternaldoWork(string userid, string MilleDSN, bool force_synchro = false, bool GetDuplicatedPatients = false, bool DeleteTokenConcurrentSynchro = false, bool CheckPatientsOversize = false, bool ResetTime_Sincro = false, string DeleteToken = null, bool SetAftEnabled = false)
        {
            bool last_synchro = false;
            
            try
            {
                if (task != null)
                {
                    if (!task.IsCompleted)
                    {
                        return;
                    }
                }
                if (String.IsNullOrEmpty(userid))
                {
                    return;
                }

                last_synchro = false;
                // A "|FORCED" suffix marks a last sync: "0123456|FORCED" becomes "0123456" with
                // last_synchro set to true, which also bypasses the throttle.
                if (userid.EndsWith("|FORCED"))
                {
                    userid = userid.Remove(userid.Length - "|FORCED".Length);
                    last_synchro = true;
                }
                
                // These statics are shared with the menu handlers, which later pass them back into
                // this method.
                SyncRRS_New.userid = userid;
                SyncRRS_New.MilleDSN = MilleDSN;
                pa_medi = "";
                // Same decoding as in NewRRSDownloadPatients: a 7-character userid is kept,
                // otherwise each hex pair becomes one character. A bad pair throws, and the
                // exception reaches the caller through the outer catch.
                if (userid.Length == 7)
                {
                    pa_medi = userid;
                }
                else
                {
                    foreach (var text in SplitByTwo(userid))
                    {
                        int texttrans = Convert.ToInt32(text, 16);
                        var ft = char.ConvertFromUtf32(texttrans);
                        pa_medi += (char)texttrans;
                    }
                }

                FormSynchro viewSynchro = SyncRRS_New.GetFormSynchro();

                // Non-forced runs are spaced at least 300 s apart, measured from the end of the
                // previous non-forced run. If that run ended at 10:00:00, a call at 10:03:00 (180
                // s later) returns, and one at 10:05:01 proceeds.
                var start_min_for = 5 * 60;
                var diff_start_forward = (DateTime.Now - SyncRRS_New.startTime).TotalSeconds;
               
                if (!last_synchro && ! force_synchro && diff_start_forward < start_min_for)
                {
                    return;
                }

                // The task is stored before this method returns, so the next caller already sees
                // it as running.
                SyncRRS_New.task = Task.Run(() =>
                {

                    try
                    {
                        // Resets the progress window's counter and texts before any branch runs.
                        viewSynchro.count_records(0);
                        viewSynchro.set_label_description("Connessione in corso...");
                        viewSynchro.set_label_text($"Lettura dei parametri di funzionamento dal CLOUD");
                        viewSynchro.set_view_name("Avvio sincronizzazione CLOUD");
                        // Only the first true option in this order runs: duplicates,
                        // concurrent-sync tokens, a DeleteToken type, the oversize check, the
                        // time_sincro reset, the AFT change, and otherwise the full sync.
                        if (GetDuplicatedPatients)
                        {
                            SyncRRS_New.getDuplicatedPatients(MilleDSN, viewSynchro);
                        }
                        else if (DeleteTokenConcurrentSynchro)
                        {
                            SyncRRS_New.deleteToken("9", viewSynchro);
                        }
                        else if (!String.IsNullOrEmpty(DeleteToken))
                        {
                            SyncRRS_New.deleteToken(DeleteToken, viewSynchro);
                        }
                        else if (CheckPatientsOversize)
                        {
                            SyncRRS_New.checkPatientsSize(MilleDSN, viewSynchro);
                        }
                        else if (ResetTime_Sincro)
                        {
                            SyncRRS_New.resetTime_Sincro(MilleDSN, viewSynchro);
                        }
                        else if (SetAftEnabled)
                        {
                            // An AFT change is possible only after the cloud sync has replaced the
                            // item's default text, which happens when pa_medi's network entry is
                            // read.
                            if (SyncRRS_New.aftItem.Text != "AFT abilitazione")
                            {
                                // When the menu needs marshaling, the cloud call is made and the
                                // text is updated on the menu's thread. Otherwise only the text is
                                // changed and nothing is sent.
                                if (SyncRRS_New.aftItem.GetCurrentParent().InvokeRequired)
                                {
                                    // Checked sends abilitazione "0" and unchecked sends "1". This
                                    // is the same mapping the cloud sync uses when it sets Checked
                                    // from the user's data.
                                    if (SyncRRS_New.aftItem.Checked)
                                    {
                                        SyncRRS_New.StartAllineaNewRRS_CLOUD(MilleDSN, null, force_synchro, last_synchro, "0");
                                        SyncRRS_New.aftItem.GetCurrentParent().Invoke(() =>
                                        {
                                            (SyncRRS_New.aftItem).Text = SyncRRS_New.aftItem.Text.Replace("NON abilitata", "abilitata");
                                        });
                                        // The confirmation box is shown from the background thread
                                        // after the cloud call returns.
                                        MessageBox.Show("I colleghi della AFT possono ora scaricare i tuoi pazienti.", "Attenzione: abilitazione AFT");
                                    }
                                    else
                                    {
                                        SyncRRS_New.StartAllineaNewRRS_CLOUD(MilleDSN, null, force_synchro, last_synchro, "1");
                                        SyncRRS_New.aftItem.GetCurrentParent().Invoke(() =>
                                        {
                                            (SyncRRS_New.aftItem).Text = SyncRRS_New.aftItem.Text.Replace("abilitata", "NON abilitata");
                                            
                                        });
                                        MessageBox.Show("I colleghi della AFT NON possono scaricare i tuoi pazienti.", "Attenzione: abilitazione AFT");
                                    }
                                }
                                else
                                {
                                    if (SyncRRS_New.aftItem.Checked)
                                    {
                                        (SyncRRS_New.aftItem).Text = SyncRRS_New.aftItem.Text.Replace("abilitata", "NON abilitata");
                                    }
                                    else
                                    {
                                        (SyncRRS_New.aftItem).Text = SyncRRS_New.aftItem.Text.Replace("NON abilitata", "abilitata");
                                    }
                                }
                                // Invalidate and Update make the context menu repaint with the new
                                // text.
                                SyncRRS_New.notifyIcon1.ContextMenuStrip.Invalidate();
                                SyncRRS_New.notifyIcon1.ContextMenuStrip.Update();
                            }
                        }
                        else
                        {
                            try
                            {
                                // The start item is disabled for the whole full run and re-enabled
                                // in finally, even when a sync throws.
                                SyncRRS_New.startSincro.Enabled = false;
                                // The portable sync runs first, then the cloud sync, both blocking
                                // in this task. The portable step returns at once when its
                                // conditions are not met.
                                SyncRRS_New.StartAllineaModalitàPortatile(MilleDSN, viewSynchro);
                                SyncRRS_New.StartAllineaNewRRS_CLOUD(MilleDSN, viewSynchro, force_synchro, last_synchro);
                            }
                            finally
                            {
                                SyncRRS_New.startSincro.Enabled = true;
                            }
                        }

                        // After any branch finishes without throwing, the progress window is
                        // hidden on its own thread.
                        if (_viewSynchro.InvokeRequired)
                        {
                            Action action = () =>
                            {
                                _viewSynchro.Hide();
                            };
                            _viewSynchro.Invoke(action);
                        }
                        else
                        {
                            _viewSynchro.Hide();
                        }
                    }
                    catch (System.Exception ex)
                    {
                        // Rethrowing inside the task faults the task instead of reaching the
                        // caller; getState then reports it as completed.
                        throw ex;
                    }
                    finally
                    {
                        // Only non-forced, non-last runs move the throttle clock, and they do so
                        // even when the run failed.
                        if(!last_synchro && !force_synchro)
                            SyncRRS_New.startTime = DateTime.Now;
                    }

                });
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Counts duplicate patients for pa_medi in the given database and reports the count. If
        /// the user answers Yes, it runs the same search with the fix flag; No or Cancel instead
        /// opens this month's log file in Notepad when it exists. Errors are shown in a message box
        /// and swallowed.
        /// </summary>
        static void getDuplicatedPatients(string SyncMLCredential, FormSynchro viewSynchro)
        {
            try
            {
                SyncRRS_New.aTimer.Enabled = true;
                var _connectionString = SQLUtility.GetParamsFromDSN(SyncMLCredential).ConnectionString();
                notifyIcon1.Visible = true;
                using (var source = new NpgsqlConnection(_connectionString))
                {
                    source.Open();
                    var loglevel = getLogLevel();
                    // The log file name is the sanitized pa_medi followed by
                    // _duplicated_patients.log, rolling monthly and at 1 MiB.
                    var logFileSource = Tools.getMillewinPath() + "log\\" + Tools.SanitizeFileName(SyncRRS_New.pa_medi) + "_duplicated_patients.log";
                    
                    var serilogLoggerSource = new LoggerConfiguration()
                                       .WriteTo.File(logFileSource, loglevel, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1048576, rollingInterval: RollingInterval.Month, hooks: filePathHook, rollOnFileSizeLimit: true, retainedFileCountLimit: 5)
                                       .CreateLogger();

                    // Logga un messaggio
                    serilogLoggerSource.Information($"{Tools.getMillewinPath()}log\\{Tools.SanitizeFileName(SyncRRS_New.pa_medi)}_duplicated_patients.log Loglevel = {loglevel}");
                    serilogLoggerSource.Dispose();
                    // Configura Serilog
                    serilogLoggerSource = new LoggerConfiguration()
                                   .MinimumLevel.Is(loglevel) // Imposta il livello di log minimo da registrare
                                   .WriteTo.File(logFileSource, loglevel, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1048576, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, shared: true, retainedFileCountLimit: 5)
                                   .CreateLogger();

                    // Logga un messaggio
                    serilogLoggerSource.Information($"Marco {Tools.getMillewinPath()}log\\{Tools.SanitizeFileName(SyncRRS_New.pa_medi)}_duplicated_patients.log Loglevel = {loglevel}");
                    var loggerFactory = LoggerFactory.Create(builder =>
                    {
                        builder.AddSerilog(serilogLoggerSource);
                    });
                    var logger = loggerFactory.CreateLogger<global::Logger>();



                    logger.LogInformation("Logger source: " + logFileSource);

                    if (MillewinDB.GetIstance() == null)
                        MillewinDB.GetIstance(source, new view(), logger);
                    var logger_source = new global::MilleRRS(source, false, null);

                    if (!logger_source.isEnabled())
                    {
                        System.Windows.Forms.MessageBox.Show("Impossibile aprire il db locale", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    logger_source.logger = logger;
                    logger.LogInformation($"Status: {logger_source.isEnabled()}");
                    Synchro synchro_source = new Synchro(logger, viewSynchro);
                    // The fourth argument is false, so this pass only counts; .Result blocks until
                    // the search is done.
                    var duplicated_patients_n = synchro_source.Search_Duplicated_Patients(logger_source, SyncRRS_New.pa_medi, true, false).Result;
                    logger.LogInformation($"N°: {duplicated_patients_n} duplicated patients for {SyncRRS_New.pa_medi}");
                    if (duplicated_patients_n == 0)
                    {
                        MessageBox.Show($"Nell'archivio analizzato non ci sono pazienti duplicati.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        // Yes, No and Cancel are all possible answers. Yes runs the fix; the other
                        // two fall to the branch that opens the monthly log.
                        DialogResult dialogResult = MessageBox.Show($"Nell'archivio analizzato sono stati individuati n° {duplicated_patients_n} pazienti duplicati.\r\nVuoi procedere con il fix dei pazienti duplicati ?", "Attenzione", MessageBoxButtons.YesNoCancel,MessageBoxIcon.Warning);
                        // Monthly rolling inserts the year and month as yyyyMM before the
                        // extension, so this builds the current month's file name:
                        // X_duplicated_patients.log becomes X_duplicated_patientsYYYYMM.log.
                        string logFileSource_target = logFileSource.Replace(".log", $"{DateTime.Now.ToString("yyyyMM")}.log");

                        if (dialogResult == DialogResult.Yes)
                        {
                            // The same search with the fix flag set; its return value replaces the
                            // count.
                            duplicated_patients_n = synchro_source.Search_Duplicated_Patients(logger_source, SyncRRS_New.pa_medi, true, true).Result;
                            // The code treats -1 as a concurrent sync on this user, so nothing is
                            // fixed and the case is logged as an error.
                            if (duplicated_patients_n == -1)
                            {
                                MessageBox.Show($"Per il Medico selezionato c'è in corso una sincronizzazione, non è possibile procedere con il fix.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                logger.LogError($"Synchro concurrent for {SyncRRS_New.pa_medi}");
                            }
                            else
                            {
                                logger.LogInformation($"N°: {duplicated_patients_n} fixed patients for {SyncRRS_New.pa_medi}");
                            }
                        }
                        else if (File.Exists(logFileSource_target))
                            Process.Start("notepad.exe", logFileSource_target);
                    }
                   
                    serilogLoggerSource.Dispose();

                    logger_source.Close();
                }
                // Stops the animation and restores the first icon frame once the connection is
                // closed.
                SyncRRS_New.aTimer.Enabled = false;
                SyncRRS_New.notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS;

            }
            catch (System.Exception ex)
            {
                // Errors are shown in a message box and swallowed, so the InternaldoWork task
                // completes normally.
                MessageBox.Show("Errore in fase di ricerca dei pazienti duplicati: " + ex.Message, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sets time_sincro to now_ts() in every users row where it is null, infinite or in the
        /// future, then reports how many rows changed. It needs the DSN stored by an earlier sync
        /// and uses that field rather than its own parameter.
        /// </summary>
        static void resetTime_Sincro(string SyncMLCredential, FormSynchro viewSynchro)
        {
            var updated_rows = 0;
            if (String.IsNullOrEmpty(MilleDSN))
            {
                ShowBaloon("Millecloud RRS.net: avviso sul servizio di sincronizzazione", "Non avendo sincronizzato non è possibile resettare time_sincro.");
                return;
            }
            try
            {
                SyncRRS_New.aTimer.Enabled = true;
                var _connectionString = SQLUtility.GetParamsFromDSN(MilleDSN).ConnectionString();
                notifyIcon1.Visible = true;
                using (var source = new NpgsqlConnection(_connectionString))
                {
                    source.Open();
                    var loglevel = getLogLevel();
                    var logFileSource = Tools.getMillewinPath() + "log\\" + Tools.SanitizeFileName(SyncRRS_New.pa_medi) + "_Reset_Time_Sincro.log";
                    var serilogLoggerSource = new LoggerConfiguration()
                                       .WriteTo.File(logFileSource, loglevel, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1048576, rollingInterval: RollingInterval.Month, hooks: filePathHook, rollOnFileSizeLimit: true, retainedFileCountLimit: 5)
                                       .CreateLogger();

                    serilogLoggerSource.Information($"Loglevel = {loglevel}");
                    serilogLoggerSource.Dispose();
                    serilogLoggerSource = new LoggerConfiguration()
                                   .MinimumLevel.Is(loglevel) // Imposta il livello di log minimo da registrare
                                   .WriteTo.File(logFileSource, loglevel, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1048576, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, shared: true, retainedFileCountLimit: 5)
                                   .CreateLogger();
                    var loggerFactory = LoggerFactory.Create(builder =>
                    {
                        builder.AddSerilog(serilogLoggerSource);
                    });
                    var logger = loggerFactory.CreateLogger<global::Logger>();
                   

                    // One statement covers all users, not only pa_medi. For example, three rows
                    // with future values and one null row give updated_rows = 4.
                    using (NpgsqlCommand selectCmd = new NpgsqlCommand(@"UPDATE users SET time_sincro = now_ts() WHERE time_sincro IS NULL OR time_sincro = 'infinity' OR time_sincro = '-infinity' OR time_sincro > now_ts();", source))
                    {
                        updated_rows = selectCmd.ExecuteNonQuery();
                    }
                    logger.LogInformation($"Terminated reset time_sincro. N° of rows affected = {updated_rows}");
                    serilogLoggerSource.Dispose();
                }
                SyncRRS_New.aTimer.Enabled = false;
                SyncRRS_New.notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS;
                // The count is shown even when it is zero.
                MessageBox.Show($"N° {updated_rows} Time_Sincro resettati", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Errore in fase di reset del time_sincro: " + ex.Message, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// Emits pa_medi's patients one at a time and counts those the emitter reports as too
        /// large, plus those whose emission throws, showing progress in the window. Like
        /// resetTime_Sincro, it depends on the stored DSN rather than its parameter.
        /// </summary>
        static void checkPatientsSize(string SyncMLCredential, FormSynchro viewSynchro)
        {
            var rowsaffected = 0;
            if (String.IsNullOrEmpty(MilleDSN))
            {
                ShowBaloon("Millecloud RRS.net: avviso sul servizio di sincronizzazione", "Non avendo sincronizzato non è possibile eliminare i token.");
                return;
            }
            try
            {
                SyncRRS_New.aTimer.Enabled = true;
                var _connectionString = SQLUtility.GetParamsFromDSN(MilleDSN).ConnectionString();
                notifyIcon1.Visible = true;
                using (var source = new NpgsqlConnection(_connectionString))
                {
                    source.Open();
                    var loglevel = getLogLevel();
                    var logFileSource = Tools.getMillewinPath() + "log\\" + Tools.SanitizeFileName(SyncRRS_New.pa_medi) + "_Patients_Oversize.log";
                    var serilogLoggerSource = new LoggerConfiguration()
                                       .WriteTo.File(logFileSource, loglevel, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", rollingInterval: RollingInterval.Day, hooks: filePathHook, rollOnFileSizeLimit: true, retainedFileCountLimit: 5)
                                       .CreateLogger();

                    serilogLoggerSource.Information($"Loglevel = {loglevel}");
                    serilogLoggerSource.Dispose();
                    serilogLoggerSource = new LoggerConfiguration()
                                   .MinimumLevel.Is(loglevel) // Imposta il livello di log minimo da registrare
                                   .WriteTo.File(logFileSource, loglevel, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", rollingInterval: RollingInterval.Day, rollOnFileSizeLimit: true, retainedFileCountLimit: 5)
                                   .CreateLogger();
                    var loggerFactory = LoggerFactory.Create(builder =>
                    {
                        builder.AddSerilog(serilogLoggerSource);
                    });
                    var logger = loggerFactory.CreateLogger<global::Logger>();

                    if (MillewinDB.GetIstance() == null)
                        MillewinDB.GetIstance(source, new view(), logger);
                    var logger_source = new global::MilleRRS(source, false, null);

                    if (!logger_source.isEnabled())
                    {
                        System.Windows.Forms.MessageBox.Show("Impossibile aprire il db locale", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    logger_source.logger = logger;
                    // The filter asks for pazienti rows of pa_medi using a fixed early
                    // time_rilascio bound; the keys of the returned Codes are the patients walked
                    // below.
                    NewRRS.Box filter = new NewRRS.Box();
                    filter.Parameters["table"] = "pazienti";
                    filter.Parameters["time_rilascio"] = "1800-01-01 00:00:00-00:00";
                    filter.Parameters["pa_medi"] = SyncRRS_New.pa_medi;
                    var box = logger_source.get_rowid_of_records_changed(filter).Result;
                    NewRRS.Box user_data = new NewRRS.Box();
                    viewSynchro.set_label_text($"Pazienti totali da analizzare:");
                    viewSynchro.set_view_name($"Analisi dei dati del medico {pa_medi}");
                    viewSynchro.set_label_description($"Analisi pazienti in corso...");
                    // The progress maximum is the number of keys, and set_value counts 1, 2, and
                    // so on up to it.
                    viewSynchro.count_records(box.Codes.Keys.Count);
                    var i = 1; ;
                    rowsaffected = 0;
                    foreach (var key in box.Codes.Keys)
                    {
                        try
                        {

                            viewSynchro.set_value(i++);
                            // One Box is reused: clearing its Codes makes each call emit a single
                            // patient.
                            user_data.Codes.Clear();
                            user_data.Codes[key] = "";
                            user_data.Parameters["SyncPrescriptionsEnabled"] = "yes";

                            var result_box = logger_source.emit_patients(user_data).Result;
                            // Only an Error parameter equal to MaxSizeExceed counts; any other
                            // result is ignored.
                            if (result_box.Parameters.ContainsKey("Error") && result_box.Parameters["Error"] == "MaxSizeExceed")
                            {
                                rowsaffected++;
                            }


                        }
                        catch (System.Exception ex)
                        {
                            // A failed patient is logged and counted too, so the final figure is
                            // oversize plus failed patients. The loop continues with the next key.
                            logger.LogError("Error in analyze patient: '" + key + "' : " + ex.Message);
                            rowsaffected++;
                        }
                    }
                    logger.LogInformation($"Terminated oversize patients search for {SyncRRS_New.pa_medi} detected n°{rowsaffected} patients.");

                    serilogLoggerSource.Dispose();

                    logger_source.Close();
                }

                SyncRRS_New.aTimer.Enabled = false;
                SyncRRS_New.notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS;

                // The total is shown even when it is zero.
                MessageBox.Show($"Ricerca conclusa, individuati n°{rowsaffected} pazienti", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            catch (System.Exception ex)
            {
                MessageBox.Show("Errore in fase di ricerca dei pazienti monster : " + ex.Message, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }



        /// <summary>
        /// Deletes tokens of the given type for pa_medi through the local wrapper, logs how many
        /// were removed and confirms with a message box. It needs the DSN stored by an earlier
        /// sync; without it, a balloon is shown and nothing runs.
        /// </summary>
        static void deleteToken(string type, FormSynchro viewSynchro)
        {
            if (String.IsNullOrEmpty(MilleDSN))
            {
                ShowBaloon("Millecloud RRS.net: avviso sul servizio di sincronizzazione", "Non avendo sincronizzato non è possibile eliminare i token.");
                return;
            }
            try
            {
                SyncRRS_New.aTimer.Enabled = true;
                var _connectionString = SQLUtility.GetParamsFromDSN(MilleDSN).ConnectionString();
                notifyIcon1.Visible = true;
                using (var source = new NpgsqlConnection(_connectionString))
                {
                    source.Open();
                    var loglevel = getLogLevel();
                    var logFileSource = Tools.getMillewinPath() + "log\\" + Tools.SanitizeFileName(SyncRRS_New.pa_medi) + "_Delete_Tokens.log";
                    var serilogLoggerSource = new LoggerConfiguration()
                                       .WriteTo.File(logFileSource, loglevel, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1048576, rollingInterval: RollingInterval.Month, hooks: filePathHook, rollOnFileSizeLimit: true, retainedFileCountLimit: 5)
                                       .CreateLogger();

                    serilogLoggerSource.Information($"Loglevel = {loglevel}");
                    serilogLoggerSource.Dispose();
                    serilogLoggerSource = new LoggerConfiguration()
                                   .MinimumLevel.Is(loglevel) // Imposta il livello di log minimo da registrare
                                   .WriteTo.File(logFileSource, loglevel, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1048576, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, shared: true, retainedFileCountLimit: 5)
                                   .CreateLogger();

                    var loggerFactory = LoggerFactory.Create(builder =>
                    {
                        builder.AddSerilog(serilogLoggerSource);
                    });
                    var logger =loggerFactory.CreateLogger<global::Logger>();
                    

                    if (MillewinDB.GetIstance() == null)
                        MillewinDB.GetIstance(source, new view(), logger);
                    var logger_source = new global::MilleRRS(source, false, null);

                    if (!logger_source.isEnabled())
                    {
                        System.Windows.Forms.MessageBox.Show("Impossibile aprire il db locale", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    logger_source.logger = logger;
                    // The filter carries the type, a minutes value of "0" and pa_medi as info_id.
                    NewRRS.Box filter = new NewRRS.Box();
                    filter.Parameters["tipo"] = type;
                    filter.Parameters["minuti"] = "0";
                    filter.Parameters["info_id"] = SyncRRS_New.pa_medi;
                    var box = logger_source.delete_tokens(filter).Result;
                    var count = "0";
                    // A result without RecordsDeleted is logged with a count of "0".
                    if (box.Parameters.ContainsKey("RecordsDeleted"))
                        count = box.Parameters["RecordsDeleted"];
                    logger.LogInformation($"Token type: {type} for {SyncRRS_New.pa_medi}, n° {count} deleted");
                    serilogLoggerSource.Dispose();

                    logger_source.Close();
                }
                SyncRRS_New.aTimer.Enabled = false;
                SyncRRS_New.notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS;

                // The success box appears whenever delete_tokens returns, whatever the count.
                System.Windows.Forms.MessageBox.Show("Token di tipo '" + type + "' eliminati con successo.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Errore in fase di eliminazione dei token : " + ex.Message, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Shows a BaloonTip dialog on a thread-pool thread. As an async void method, it returns to
        /// the caller at the first await, so callers never wait for the user, and each call opens
        /// its own modal dialog on its own thread.
        /// </summary>
        private static async void ShowBaloon(string title, string msg)
        {
            await Task.Run(() =>
            {
                BaloonTip bt = new BaloonTip();
                bt.Text = title;
                bt.richTextBox1.Text = msg;
                bt.ShowDialog();
                bt.BringToFront();
                bt.Activate();
            });
        }

        /// <summary>
        /// Rewrites id_sincro values that start with NoSync when their embedded time is more than
        /// 24 hours old. The text from the 8th character on is parsed as YYYYMMDDHH24MISS, and the
        /// value is replaced with the current time as text. Rows whose id_sincro does not start
        /// with NoSync are untouched.
        /// </summary>
        private static void Reset_NoSync_IdSincro(NpgsqlConnection local)
        {
            using (NpgsqlCommand resetCmd = new NpgsqlCommand("UPDATE users SET id_sincro = TO_CHAR(NOW(), 'YYYY-MM-DD HH24:MI:SS')  WHERE  id_sincro LIKE 'NoSync%' AND TO_TIMESTAMP( SUBSTRING(id_sincro FROM 8), 'YYYYMMDDHH24MISS') < NOW() - INTERVAL '24 hours';", local))
            {
                resetCmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Syncs pa_medi between the database of the given DSN and the default local database. It
        /// runs only when Tools.checkMPA allows it and the two DSNs differ. The AFT item is
        /// disabled for the duration and restored in finally, and failures are reported by balloon,
        /// not rethrown.
        /// </summary>
        static void StartAllineaModalitàPortatile(string SyncMLCredential, FormSynchro viewSynchro)
        {
            if (!Tools.checkMPA())
                return;

            var old = SyncRRS_New.aftItem.Enabled;
            SyncRRS_New.aftItem.Enabled = false;
            // The registry value NewRRS_Enabled_Synchro_Att_MPA, "yes" when absent, is copied into
            // the global settings before the DSN comparison, so it is set even when no sync
            // follows.
            var newrrs_enabled_attmpa = Tools.getValueFromReg("", "NewRRS_Enabled_Synchro_Att_MPA", null) ?? "yes";
            NewRRS.Settings.global.NEWRRS_ENABLED_SYNCHRO_ATT_MPA = newrrs_enabled_attmpa;
            
            try
            {
                // A DSN equal to the local one leaves nothing to align. The second test also
                // catches a match that differs only in letter case.
                if (SQLUtility.MilleDbCnnString() == SyncMLCredential)
                    return;
                if (SQLUtility.MilleDbCnnString().ToLower() == SyncMLCredential.ToLower())
                    return;
                SyncRRS_New.aTimer.Enabled = true;
                var mpaConnectionParams = SQLUtility.GetParamsFromDSN(SyncMLCredential);
                var LocalConnectionParams = SQLUtility.GetParamsFromDSN(SQLUtility.MilleDbCnnString());
                var mpaConnectionstring = mpaConnectionParams.ConnectionString();
                var LocalConnectionstring = LocalConnectionParams.ConnectionString();
                notifyIcon1.Visible = true;
                // source connects to the given DSN and target to the local default database; both
                // stay open for the whole sync.
                using (var source = new NpgsqlConnection(mpaConnectionstring))
                {
                    source.Open();
                    using var target = new NpgsqlConnection(LocalConnectionstring);
                    target.Open();
                    var loglevel = getLogLevel();
                    var logFileSource = Tools.getMillewinPath() + "log/" + SyncRRS_New.pa_medi + "_source_NMP.log" ;
                    var serilogLoggerSource = new LoggerConfiguration()
                                       .WriteTo.File(logFileSource, loglevel, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1048576, rollingInterval: RollingInterval.Month, hooks: filePathHook, rollOnFileSizeLimit: true, retainedFileCountLimit: 5)
                                       .CreateLogger();

                    serilogLoggerSource.Information($"Loglevel = {loglevel}");
                    serilogLoggerSource.Dispose();
                    serilogLoggerSource = new LoggerConfiguration()
                                   .MinimumLevel.Is(loglevel) // Imposta il livello di log minimo da registrare
                                   .WriteTo.File(logFileSource, loglevel, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1048576, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, shared: true, retainedFileCountLimit: 5)
                                   .CreateLogger();

                    // dispose: true hands the Serilog logger to this factory; the code also
                    // disposes that logger directly at the end.
                    var factoryDupl = new Microsoft.Extensions.Logging.LoggerFactory();
                    factoryDupl.AddSerilog(logger: serilogLoggerSource, dispose: true);
                    var logger_source = factoryDupl.CreateLogger<global::Logger>();

                    // This target log is the companion of the source log that MenuLog_Click finds
                    // through its source-to-target replacement.
                    var logFileTarget = Tools.getMillewinPath() + "log/" + SyncRRS_New.pa_medi + "_target_NMP.log";
                    var serilogLoggerTarget = new LoggerConfiguration()
                                   .MinimumLevel.Is(loglevel)
                                   .WriteTo.File(logFileTarget, loglevel, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1048576, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, shared: true, retainedFileCountLimit: 5)
                                   .CreateLogger();
                    var loggerFactory_target = LoggerFactory.Create(builder =>
                    {
                        builder.AddSerilog(serilogLoggerTarget);
                    });
                    var logger_target = loggerFactory_target.CreateLogger<global::Logger>();

                    if (MillewinDB.GetIstance() == null)
                        MillewinDB.GetIstance(source, viewSynchro, logger_source);

                    // Despite the variable names, logger_target_new wraps the given-DSN connection
                    // with false, and logger_source_new wraps the local connection with true. Each
                    // one is assigned the logger with the opposite name below.
                    var logger_target_new = new global::MilleRRS(source, false, null);

                    if (!logger_target_new.isEnabled())
                    {
                        ShowBaloon("Millecloud RRS.net: avviso sul servizio di sincronizzazione", "StartAllineaModalitàPortatile: Impossibile aprire il db locale");
                        return;
                    }
                   
                    var logger_source_new = new global::MilleRRS(target, true, null);

                    if (!logger_source_new.isEnabled())
                    {
                        ShowBaloon("Millecloud RRS.net: avviso sul servizio di sincronizzazione", "StartAllineaModalitàPortatile: Impossibile aprire il db remoto");
                        return;
                    }
                    var now = DateTime.Now;

                    logger_target_new.logger = logger_source;
                    logger_source_new.logger = logger_target;

                    // Stale NoSync markers in the local users table are cleared before syncing.
                    Reset_NoSync_IdSincro(target);

                    Synchro synchro = new Synchro(logger_source, viewSynchro);
                    var type = Synchro.synchro_type.normal;
                    type = Synchro.synchro_type.normal;
                    // pa_medi is the user to sync; the given-DSN wrapper is passed first and the
                    // local wrapper second.
                    var synchroMessage = synchro.Synchro_Doctor(SyncRRS_New.pa_medi, logger_target_new, logger_source_new, type, "Sincronizzazione modalità portatile del medico con codice: ", "").Result;

                    // A non-empty result is shown as a balloon; an empty string means there is
                    // nothing to report.
                    if (synchroMessage != "")
                    {
                        ShowBaloon("Millecloud RRS.net: avviso sul servizio di sincronizzazione", synchroMessage);
                    }
                    serilogLoggerSource.Dispose();
                    serilogLoggerTarget.Dispose();
                    logger_target_new.Close();
                    logger_source_new.Close();
                }

                SyncRRS_New.aTimer.Enabled = false;
                SyncRRS_New.notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS;

            }
            catch (System.Exception ex)
            {
                // Errors stop the animation and are reported by balloon only.
                SyncRRS_New.aTimer.Enabled = false;
                SyncRRS_New.notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS;
                ShowBaloon("Millecloud RRS.net: avviso sul servizio di sincronizzazione", "Errore in fase di sincronizzazione modalità portatile " + ex.Message);
            }
            finally
            {
                // Restores the AFT item's enabled state captured on entry, also after the early
                // returns.
                var t = SyncRRS_New.aftItem;
                t.Enabled = old;
            }
        }


        /// <summary>
        /// Cloud sync for pa_medi and the owners and guests linked to it. It checks that cloud sync
        /// is enabled for pa_medi and collects eligible owners from figure. For each owner it
        /// claims time_sincro, opens a cloud client, optionally reads the network list, then syncs
        /// the owner and its guests. With AFT_enabled set and AFT_accesso_pubblico known, it
        /// instead sends the AFT change with the first client created and returns.
        /// </summary>
        static void StartAllineaNewRRS_CLOUD(string MilleDSN, FormSynchro viewSynchro, bool force_synchro, bool last_synchro = false, string AFT_enabled = null)
        {

            Microsoft.Extensions.Logging.ILogger logger = null;
            global::RRS clientNewrrs = null;
            var old = false;
            try
            {
                // old holds the AFT item's enabled state to restore in finally; the network step
                // below can set it to true.
                old = SyncRRS_New.aftItem?.Enabled ?? false;
                string userAccessLevel = "T";
                string _connectionString2 = "";
                SyncRRS_New.aTimer.Enabled = true;
                SyncRRS_New.aftItem.Enabled = false;
                var _connectionString = SQLUtility.GetParamsFromDSN(MilleDSN).ConnectionString();
                notifyIcon1.Visible = true;
                using (var source = new NpgsqlConnection(_connectionString))
                {
                    source.Open();
                    var loglevel = getLogLevel();

                    // Initialized without a logger if no earlier operation has set up the
                    // singleton.
                    if (MillewinDB.GetIstance() == null)
                        MillewinDB.GetIstance(source, viewSynchro, null);
                    var logger_source = new global::MilleRRS(source, false, null);

                    if (!logger_source.isEnabled())
                    {
                        SyncRRS_New.ShowBaloon("Millecloud RRS.net: avviso sul servizio di sincronizzazione", "Errore in fase di sincronizzazione CLOUD Impossibile aprire il db locale");
                        return;
                    }
                    // Reads the NewRRS_cloud_enabled option and the user type for pa_medi. A null
                    // pa_medi is queried as an empty string.
                    using (NpgsqlCommand selectCmd = new NpgsqlCommand("SELECT uo.VALORE, u.tipo_utente FROM users u join user_opzioni uo on u.userid = uo.userid WHERE uo.opzione = 'NewRRS_cloud_enabled' AND uo.userid = @pa_medi", source))
                    {
                        selectCmd.Parameters.AddWithValue("@pa_medi", pa_medi ?? "");
                        using (NpgsqlDataReader reader = selectCmd.ExecuteReader(CommandBehavior.Default))
                        {
                            reader.Read();
                            // With no option row, or a value other than "true" in any letter case,
                            // the run ends quietly after stopping the animation; finally still
                            // restores the AFT item.
                            if (!reader.HasRows || reader.GetString(0).ToLower() != "true")
                            {
                                SyncRRS_New.aTimer.Enabled = false;
                                SyncRRS_New.notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS;
                                return;
                            }
                            // tipo_utente "T" removes the access-age filter below and enables the
                            // NetMed and last-sync handling. Any other value keeps the filter and
                            // syncs every selected figure.
                            userAccessLevel = reader.GetString(1);
                        }
                    }
                    // For users other than "T", only figures whose time_accesso lies within the
                    // last 12 months are selected.
                    var t = "1=1";
                    if (userAccessLevel != "T")
                    {
                        t = "u.time_accesso > NOW() - INTERVAL '12 months'";
                    }

                    Dictionary<string, string> codici_fiscali = new Dictionary<string, string>();
                    var query = "";
                    // Selects enabled, non-guest figures whose ut_code is pa_medi, with pa_medi's
                    // own row first. That order makes the owner sync, which fills NetMed, run
                    // before the other rows are checked against NetMed.
                    query = @$"SELECT f.fi_medi, COALESCE(u.ut_cf,''), u.time_accesso FROM figure f JOIN users u ON f.fi_medi = u.userid join user_opzioni uo on f.fi_medi = uo.userid and uo.opzione = 'NewRRS_cloud_enabled'
                                        WHERE 
                                           ({t})  AND (lower(uo.valore) = 'true' and f.ut_code = @pa_medi AND COALESCE(u.sono_ospite, '') != 'S' )
                                        ORDER BY 
                                               CASE WHEN  f.fi_medi = @pa_medi THEN 0 ELSE 1  END,  f.fi_medi;";

                    using (NpgsqlCommand selectCmd = new NpgsqlCommand(query, source))
                    {
                        selectCmd.Parameters.AddWithValue("@pa_medi", pa_medi ?? "");
                        using (NpgsqlDataReader reader = selectCmd.ExecuteReader(CommandBehavior.Default))
                        {
                            while (reader.Read())
                            {
                                // A null time_accesso, or one older than six months, excludes the
                                // figure and shows a balloon naming its ut_cf.
                                var lastAccessTime = reader.GetValue(2);
                                if (lastAccessTime == DBNull.Value)
                                {
                                    SyncRRS_New.ShowBaloon("Millecloud RRS.net: avviso sul servizio di sincronizzazione", $"Il medico col codice fiscale: { reader.GetString(1) } non ha mai effettuato l'accesso al Millewin, non è possibile procedere con la sincronizzazione.");
                                }
                                else
                                {
                                    var accesTime = (DateTime)lastAccessTime;
                                    if (accesTime < DateTime.Now.AddMonths(-6))
                                    {
                                        SyncRRS_New.ShowBaloon("Millecloud RRS.net: avviso sul servizio di sincronizzazione", $"Il medico col codice fiscale: { reader.GetString(1) } non ha effettuato l'accesso al Millewin da più di un anno fa. Data ultimo accesso:{accesTime}, non è possibile procedere con la sincronizzazione.");
                                    }
                                    else
                                    {
                                        // Keyed by fi_medi, so a figure that appears in several
                                        // rows keeps the ut_cf of the last one.
                                        codici_fiscali[reader.GetString(0)] = reader.GetString(1);
                                    }
                                }
                            }
                        }
                    }

                    // A last sync of a "T" user is narrowed to pa_medi alone. It keeps pa_medi's
                    // ut_cf if pa_medi was selected, or an empty string otherwise; three eligible
                    // owners, for example, become one entry.
                    if (last_synchro && userAccessLevel == "T")
                    {
                        var query_reset_pa_medi = String.Empty;
                        if (codici_fiscali.ContainsKey(pa_medi))
                        {
                            query_reset_pa_medi = codici_fiscali[pa_medi];
                        }
                        codici_fiscali.Clear();
                        codici_fiscali[pa_medi] = query_reset_pa_medi;
                    }

                    // With no entries the balloon is shown, and the loop below does nothing.
                    if (codici_fiscali.Count == 0)
                    {
                        SyncRRS_New.ShowBaloon("Millecloud RRS.net: avviso sul servizio di sincronizzazione", "Errore in fase di sincronizzazione CLOUD controllare la tabella figure, non ci sono utenti titolari abilitati per NewRRS");
                    }
                    // SSO counts as on only when the registry value is exactly "yes".
                    bool sso_attiva = "yes".Equals(Tools.getValueFromReg("", "SSO_attiva", "no"));
                    foreach (var userId in codici_fiscali.Keys)
                    {
                        // A "T" user syncs itself and the owners in NetMed; other user types sync
                        // every selected figure.
                        if (userAccessLevel != "T" || userId == pa_medi || (NetMed != null && NetMed.Contains(userId)))
                        {
                            // Per-owner log, rolling daily, whose first logger updates logFile
                            // through the hook.
                            var logFileSource = $@"{Tools.getMillewinPath()}log/{userId}_source_NCLOUD.log";
                            var serilogLoggerSource = new LoggerConfiguration()
                                   .WriteTo.File(logFileSource, loglevel, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", rollingInterval: RollingInterval.Day, hooks: filePathHook, rollOnFileSizeLimit: true, retainedFileCountLimit: 31)
                                   .CreateLogger();

                            serilogLoggerSource.Information($"Loglevel = {loglevel}");
                            serilogLoggerSource.Dispose();
                            serilogLoggerSource = new LoggerConfiguration()
                                           .MinimumLevel.Is(loglevel) // Imposta il livello di log minimo da registrare
                                           .WriteTo.File(logFileSource, loglevel, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", rollingInterval: RollingInterval.Day, shared: true, rollOnFileSizeLimit: true, retainedFileCountLimit: 5)
                                           .CreateLogger();

                            // dispose: false leaves the Serilog logger owned by this code; it is
                            // disposed at the end of the owner's sync.
                            var factory = new Microsoft.Extensions.Logging.LoggerFactory();
                            factory.AddSerilog(logger: serilogLoggerSource, dispose: false);
                            logger = factory.CreateLogger<global::Logger>();

                            // Concatenates the PSSP_RRS_9 option with PSSP_RRS_9_2 when the latter
                            // exists, and also returns the server's address.
                            using (NpgsqlCommand selectCmd = new NpgsqlCommand("SELECT  CONCAT( (SELECT valore FROM user_opzioni WHERE opzione = 'PSSP_RRS_9' and userid = @userid),  (CASE WHEN (SELECT COUNT(*) FROM user_opzioni WHERE opzione = 'PSSP_RRS_9_2' and userid = @userid ) > 0 \r\n                                             THEN (SELECT valore FROM user_opzioni WHERE opzione = 'PSSP_RRS_9_2'  and userid = @userid)   ELSE ''    END)   ) AS password_completa, inet_server_addr()::text;", source))
                            {
                                selectCmd.Parameters.AddWithValue("@userid", userId);
                                using (NpgsqlDataReader reader = selectCmd.ExecuteReader(CommandBehavior.Default))
                                {
                                    reader.Read();

                                    // The owner proceeds when a row came back and either SSO is on
                                    // or the concatenated value differs from the literal "||".
                                    // Otherwise no new client is created for this owner.
                                    if (reader.HasRows && (sso_attiva || reader.GetString(0) != "||"))
                                    {

                                        // Reads time_sincro truncated to milliseconds, with null
                                        // replaced by a fixed early value, along with
                                        // abilitazione, nomepass and the server's now(). The age
                                        // is therefore measured on the database clock. If the
                                        // users row is missing, no claim is made and the fields
                                        // stay empty.
                                        query = "select date_trunc('milliseconds',  coalesce( time_sincro, '1800-01-01 00:00:00.000' )), abilitazione, nomepass, now() from users where userid = @userid";
                                        var synchro_abilitazione = "";
                                        var synchro_nomepass = "";
                                        using (NpgsqlCommand queryCmd = new NpgsqlCommand(query, source))
                                        {
                                            queryCmd.Parameters.AddWithValue("@userid", userId);
                                            using (NpgsqlDataReader queryReader = queryCmd.ExecuteReader(System.Data.CommandBehavior.Default))
                                            {
                                                queryReader.Read();
                                                if (queryReader.HasRows)
                                                {
                                                    synchro_abilitazione = queryReader.GetString(1); ;
                                                    synchro_nomepass = queryReader.GetString(2); ;
                                                    var time_sincro = queryReader.GetDateTime(0);
                                                    var now = queryReader.GetDateTime(3);
                                                    TimeSpan diff = now - time_sincro;
                                                    double totalSeconds = diff.TotalSeconds;

                                                    // An infinite time_sincro, read as DateTime.MaxValue
                                                    // or MinValue, or one in the future is reset to
                                                    // now_ts() for this owner. The owner is then skipped
                                                    // for this run, and the next run sees a valid time.
                                                    if (time_sincro == DateTime.MaxValue || time_sincro == DateTime.MinValue || time_sincro > now)
                                                    {
                                                        queryReader.Close();
                                                        //force reset time_sincro
                                                        queryCmd.CommandText = "UPDATE users SET time_sincro = now_ts() WHERE ( time_sincro IS NULL OR time_sincro = 'infinity' OR time_sincro = '-infinity' OR time_sincro > now_ts() ) AND userid = @userid";
                                                        var ret = queryCmd.ExecuteNonQuery();
                                                        logger.LogDebug($"Reset time_sincro {ret} for userid {userId}.");
                                                        continue;
                                                    }
                                                    else if (!last_synchro && !force_synchro && totalSeconds < NewRRS.Settings.global.MAX_DIFFERENCE_TIMING)
                                                    {
                                                        logger.LogDebug($"Last synchro start: {totalSeconds} seconds ago, so skip synchronization.");
                                                        continue;
                                                    }
                                                    else
                                                    {
                                                        logger.LogInformation($"UserdId: {userId} Last synchro start: {totalSeconds} seconds ago.");
                                                        queryReader.Close();

                                                        // Only the debug log shows the statement with the
                                                        // values filled in; the statement executed below
                                                        // binds userid as a parameter.
                                                        logger.LogDebug("UPDATE users SET " +
                                                                      " time_sincro = now_ts() " +
                                                                      " WHERE " +
                                                                      " userid = '" + userId + "'" +
                                                                      " AND date_trunc('milliseconds',  coalesce( time_sincro, '1800-01-01 00:00:00.000' )) = '" + time_sincro.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture) + "'");

                                                        // Optimistic claim: the update matches only if
                                                        // time_sincro still equals the value just read. If
                                                        // another client has meanwhile set it to now_ts(),
                                                        // the WHERE matches nothing and result is 0.
                                                        queryCmd.CommandText = "UPDATE users SET " +
                                                                       " time_sincro = now_ts() " +
                                                                       " WHERE " +
                                                                       " userid = @userid" +
                                                                       " AND date_trunc('milliseconds',  coalesce( time_sincro, '1800-01-01 00:00:00.000' ))  = '" + time_sincro.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture) + "'";

                                                        var result = queryCmd.ExecuteNonQuery();
                                                        // Zero rows means another client claimed this owner
                                                        // first, so the owner is skipped.
                                                        if (result == 0)
                                                        {
                                                            logger.LogDebug("Another client start synchronization for owner user " + userId + ".");
                                                            continue;
                                                        }
                                                    }
                                                }
                                            }
                                        }

                                        // A client left open from an earlier owner is closed
                                        // before a new one is created.
                                        if (clientNewrrs != null)
                                        {
                                            clientNewrrs.Close();
                                        }
                                        try
                                        {

                                            var userIdOut = userId;
                                            // checkDate is false for forced or last syncs and true
                                            // otherwise, and it is handed to CreateInstance.
                                            var checkDate = !(force_synchro || last_synchro);
                                            logger.LogDebug("checkSynchroTimeCloud:" + checkDate);
                                            bool use_grpc_web = false;
                                            // With SSO, every owner authenticates with pa_medi's
                                            // ut_cf as nomepass. When pa_medi is not among the
                                            // selected owners, this owner is skipped.
                                            if (sso_attiva)
                                            {
                                                if (pa_medi == null || !codici_fiscali.ContainsKey(pa_medi))
                                                {
                                                    logger.LogError($"StartAllineaCloud: pa_medi is {pa_medi} codici_fiscali.ContainsKey:{codici_fiscali.ContainsKey(pa_medi)}");
                                                    continue;
                                                }
                                                synchro_nomepass = codici_fiscali[pa_medi];
                                            }

                                            // userIdOut is passed by ref, so the client can change
                                            // it without touching userId. The DSN and an empty
                                            // second connection string are joined with ':'.
                                            clientNewrrs = ClientNewRRS.CreateInstance(ref userIdOut, synchro_nomepass, use_grpc_web, logger, null, checkDate, MilleDSN + ':' + _connectionString2, pa_medi);

                                            // An AFT change is sent only when AFT_accesso_pubblico
                                            // was learned in an earlier run. It uses the first
                                            // client created, ends the whole method and performs
                                            // no sync.
                                            if (AFT_enabled != null &&
                                            AFT_accesso_pubblico != null)
                                            {
                                                NewRRS.Box filter = new NewRRS.Box();
                                                filter.Parameters["pa_medi"] = pa_medi;
                                                filter.Parameters["accesso_pubblico"] = AFT_accesso_pubblico;
                                                filter.Parameters["abilitazione"] = AFT_enabled;
                                                var box = clientNewrrs.set_user_data(filter).Result;
                                                clientNewrrs.Close();
                                                clientNewrrs = null;
                                                serilogLoggerSource.Dispose();
                                                return;
                                            }

                                            // Owners on the whitelist skip the enablement-code
                                            // check; every other owner needs Tools.cc_valido to
                                            // accept its abilitazione for userId.
                                            if (!NewRRS.Settings.global.NEWRRS_WHITELIST_MGCODES.Contains(userId))
                                            {
                                                if (!Tools.cc_valido(synchro_abilitazione, userId))
                                                {
                                                    string info_element_value = null;
                                                    string ck_val = null;
                                                    Tools.cc_prefisso(synchro_abilitazione, ref info_element_value);

                                                    var carcter = userId.Substring(5, 1);
                                                    Tools.cc_ckSum(info_element_value + carcter, ref ck_val);
                                                    logger.LogError($"Millecloud RRS.net: avviso sul servizio di sincronizzazione", $"Il codice medicina di gruppo di \'{synchro_nomepass}\' non è valido, codice di abilitazione \'{synchro_abilitazione}\'. Codice medicina di gruppo sul DB Locale: \'{userId}\'. Contattare il servizio di assistenza.");

                                                    ShowBaloon("Millecloud RRS.net: avviso sul servizio di sincronizzazione", $"Il codice medicina di gruppo di \'{synchro_nomepass}\' non è valido, codice di abilitazione \'{synchro_abilitazione}\'. Codice medicina di gruppo sul DB Locale: \'{userId}\'. Contattare il servizio di assistenza.");
                                                    // An invalid code for pa_medi stops the whole run;
                                                    // for any other owner, only that owner is skipped.
                                                    if (userId == pa_medi)
                                                    {
                                                        SyncRRS_New.aTimer.Enabled = false;
                                                        SyncRRS_New.notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS;
                                                        return;
                                                    }
                                                    continue;
                                                }
                                            }
                                        }
                                        catch (System.Exception ex)
                                        {
                                            // An error message containing any of the three
                                            // credential phrases, matched in lower case, triggers
                                            // a balloon and deletes this owner's PSSP_RRS_9
                                            // option.
                                            if (ex.Message.ToLower().Contains("password scaduta") ||
                                                ex.Message.ToLower().Contains("password invalida") ||
                                                ex.Message.ToLower().Contains("credenziali bloccate"))
                                            {
                                                ShowBaloon($"Avviso di << NewRRS >> per il medico {synchro_nomepass} userid: {userId}", ex.Message.ToLower());
                                                using (NpgsqlCommand deleteCmd = new NpgsqlCommand("DELETE FROM user_opzioni WHERE opzione = 'PSSP_RRS_9' and userid = @userid", source))
                                                {
                                                    deleteCmd.Parameters.AddWithValue("@userid", userId);
                                                    deleteCmd.ExecuteNonQuery();
                                                }
                                                logger.LogInformation($"Delete from user_opzioni invalid credential, userid:{userId}.");
                                            }
                                            // Unauthorized-user errors skip owners other than
                                            // pa_medi. For pa_medi, and for every other error, the
                                            // exception is rethrown to the outer catches, ending
                                            // the run.
                                            if (ex.Message.StartsWith("Utente non autorizzato:") && userId != pa_medi) continue;
                                            throw ex;
                                        }
                                    }
                                }
                            }
                            // With no client at this point, the owner is logged and skipped.
                            if (clientNewrrs == null)
                            {
                                logger.LogError("Impossibile connettersi al Cloud per il medico " + userId);
                                continue;
                            }

                            NewRRS.Box result_doctors;

                            {
                                DateTime oggi = DateTime.Now;
                                logger_source.logger = logger;
                                clientNewrrs.logger = logger;

                                // NetMed is filled once per process, during pa_medi's own sync and
                                // only for "T" users.
                                if (userAccessLevel == "T" && userId == pa_medi && NetMed == null)
                                {
                                    NetMed = new HashSet<string>();
                                    NewRRS.Box getFilter = new NewRRS.Box();
                                    getFilter.Parameters["pa_medi"] = userId;
                                    // Each key of the returned Codes is an owner code, and its
                                    // value is a JSON list of user info records.
                                    var netMedBox = clientNewrrs.get_user_netmed(getFilter).Result;

                                    foreach (var op_code in netMedBox.Codes.Keys)
                                    {
                                        NetMed.Add(op_code);
                                        var op_code_json = netMedBox.Codes[op_code];

                                        if (logger != null)
                                        {
                                            logger.LogDebug($"JSON da deserializzare per user '{op_code}': {op_code_json}");
                                        }

                                        // Empty JSON still leaves the code in NetMed; only the AFT
                                        // parsing is skipped for it.
                                        if (string.IsNullOrWhiteSpace(op_code_json))
                                        {
                                            if (logger != null)
                                            {
                                                logger.LogWarning($"JSON vuoto o null per user '{op_code}'");
                                            }
                                            continue;
                                        }
                                        
                                        // Malformed JSON makes the deserializer throw, which ends
                                        // the run through the outer catch.
                                        var listOfUserInfos = Newtonsoft.Json.JsonConvert.DeserializeObject<List<MillewinDB.UserInfo>>(op_code_json);

                                        if (listOfUserInfos == null || listOfUserInfos.Count == 0)
                                        {
                                            if (logger != null)
                                            {
                                                logger.LogWarning($"Deserializzazione ha restituito null o lista vuota per user '{op_code}'");
                                            }
                                            continue;
                                        }

                                        if (logger != null)
                                        {
                                            logger.LogDebug($"Deserializzati {listOfUserInfos.Count} elementi per user '{op_code}'");
                                        }

                                        foreach (var userInfo in listOfUserInfos)
                                        {
                                            // pa_medi's own entry with tipo_rete "1" configures
                                            // the AFT menu item and stores accesso_pubblico for
                                            // later AFT changes.
                                            if (op_code == pa_medi && userInfo.tipo_rete.ToString() == "1")
                                            {
                                                // Setting old to true makes the finally enable the
                                                // AFT item.
                                                old = true;
                                                AFT_accesso_pubblico = userInfo.accesso_pubblico.ToString();
                                                var abilitato = userInfo.abilitazione == "0" ? "abilitata" : "NON abilitata";
                                                string titolo = "";
                                                if (string.IsNullOrEmpty(userInfo.nome_rete?.ToString()))
                                                    titolo = "AFT: " + userInfo.accesso_pubblico?.ToString() + " " + abilitato + ".";
                                                else
                                                    titolo = "AFT: " + userInfo.nome_rete?.ToString() + " " + abilitato + ".";
                                                titolo = "Mostra i miei pazienti in AFT";
                                                SyncRRS_New.aftItem.Text = titolo;

                                                // Checked when abilitazione is "0". InternaldoWork
                                                // sends "0" for a checked item, so the two stay
                                                // consistent.
                                                SyncRRS_New.aftItem.Checked = (userInfo.abilitazione == "0");

                                                // Apply changes to parent context menu and Refresh
                                                SyncRRS_New.notifyIcon1.ContextMenuStrip.Invalidate();
                                                SyncRRS_New.notifyIcon1.ContextMenuStrip.Update();
                                            }
                                        }
                                    }
                                }

                                Synchro synchro = new Synchro(logger, viewSynchro);
                                var type = Synchro.synchro_type.normal;
                                type = Synchro.synchro_type.normal;
                                if (logger != null)
                                {
                                    logger.LogDebug($"id: {(userId == null ? "NULL" : userId)}");
                                }
                                if (logger != null)
                                {
                                    logger.LogDebug($"id: {type}");
                                }
                                // The local wrapper is passed first and the cloud client second,
                                // with pa_medi as the final argument; .Result blocks until the
                                // owner is synced.
                                var synchroMessage = synchro.Synchro_Doctor(userId, logger_source, clientNewrrs, type, "Millecloud RRS.net: sincronizzazione cloud del ", pa_medi).Result;

                                // A concurrent sync on this owner also skips its guests.
                                if (synchroMessage == "concurrent_synchronization")
                                {
                                    continue;
                                }
                                if (synchroMessage != "")
                                {
                                    // Any other non-empty message is shown in a blocking message
                                    // box on this background thread.
                                    MessageBox.Show(synchroMessage, "Attenzione");
                                }
                                NewRRS.Box filter = new NewRRS.Box();
                                NewRRS.Box subfilter = new NewRRS.Box();

                                filter.Parameters["sono_ospite"] = "S";
                                // Local list of guest doctors (sono_ospite "S"); its Parameters
                                // keys are the guest codes.
                                result_doctors = logger_source.get_list_doctors(filter).Result;
                                
                                if (result_doctors.Parameters.Count < 0)
                                    continue;

                                // The cloud list is fetched without the guest filter and cached in
                                // dict_list_doctors on the first sync of each owner.
                                if (!dict_list_doctors.ContainsKey(userId))
                                {
                                    filter.Parameters.Remove("sono_ospite");
                                    dict_list_doctors[userId] = clientNewrrs.get_list_doctors(filter).Result;
                                }
                                subfilter = dict_list_doctors[userId];
                                foreach (var guest_userid in result_doctors.Parameters.Keys)
                                {
                                    // A guest is synced only if it also appears in the owner's
                                    // cloud list.
                                    if (subfilter.Parameters.ContainsKey(guest_userid))
                                    {
                                        // Reads the guest's time_sincro through a figure row that
                                        // links it to this owner; only guests with a non-null
                                        // abilitazione match.
                                        var queryTime = $"SELECT date_trunc('milliseconds',  coalesce( time_sincro, '1800-01-01 00:00:00.000' ))" +
                                            " FROM users u, figure f" +
                                           "    WHERE u.userid = f.fi_medi " +
                                           " AND u.abilitazione IS NOT NULL AND coalesce(u.sono_ospite, 'N') = 'S' AND " +
                                           "   u.userid = @guest_userid" +
                                           " AND f.ut_code  = @userid";
                                        using (NpgsqlCommand selectCmdTime = new NpgsqlCommand(queryTime, source))
                                        {
                                            selectCmdTime.Parameters.AddWithValue("@guest_userid", guest_userid);
                                            selectCmdTime.Parameters.AddWithValue("@userid", userId);
                                            using (NpgsqlDataReader readerTime = selectCmdTime.ExecuteReader(CommandBehavior.Default))
                                            {
                                                readerTime.Read();
                                                // With no such row, the guest is synced without the
                                                // time check or the claim.
                                                if (readerTime.HasRows)
                                                {
                                                    var time_sincro = readerTime.GetDateTime(0);

                                                    TimeSpan diff = DateTime.Now - time_sincro;
                                                    double totalSeconds = diff.TotalSeconds;
                                                    // Same throttle as for owners, but the age is
                                                    // measured with the local clock instead of the
                                                    // server's now().
                                                    if (!last_synchro && !force_synchro && totalSeconds < NewRRS.Settings.global.MAX_DIFFERENCE_TIMING)
                                                    {
                                                        continue;
                                                    }

                                                    readerTime.Close();

                                                    logger.LogDebug("GUEST: UPDATE users SET " +
                                                                   " time_sincro = now_ts() " +
                                                                   " WHERE " +
                                                                   " userid = '" + guest_userid + "'" +
                                                                   " AND " +
                                                                   " date_trunc('milliseconds',  coalesce( time_sincro, '1800-01-01 00:00:00.000' )) = '" + time_sincro.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture) + "'");

                                                    // Same optimistic claim as for owners, applied to
                                                    // the guest's time_sincro; zero rows means another
                                                    // client has taken this guest.
                                                    selectCmdTime.CommandText = "UPDATE users SET " +
                                                                   " time_sincro = now_ts() " +
                                                                   " WHERE " +
                                                                   " userid = @guest_userid" +
                                                                   " AND " +
                                                                   " date_trunc('milliseconds',  coalesce( time_sincro, '1800-01-01 00:00:00.000' ))  = '" + time_sincro.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture) + "'";
                                                    if(selectCmdTime.ExecuteNonQuery() == 0)
                                                    {
                                                        logger.LogDebug("Another client start synchronization for guest user " + guest_userid + ".");
                                                        continue;
                                                    }
                                                }
                                            }
                                        }

                                        // last_synchro is passed to the guest sync. After a last
                                        // sync, Delete_Doctor is also called for the guest on the
                                        // local wrapper.
                                        var resp = synchro.Synchro_Guest_Doctor(guest_userid, logger_source, clientNewrrs, Synchro.synchro_type.normal, last_synchro).Result;
                                        if (last_synchro)
                                        {
                                            var delete_resp = synchro.Delete_Doctor(guest_userid, logger_source).Result;
                                        }
                                    }
                                }
                                // Closing and nulling the client lets the next owner start without
                                // one.
                                clientNewrrs.Close();
                                clientNewrrs = null;
                                serilogLoggerSource.Dispose();
                            }
                        }
                    }

                    // Closed after all owners are done; the connection itself closes with the
                    // using block.
                    logger_source.Close();

                }
                SyncRRS_New.aTimer.Enabled = false;
                SyncRRS_New.notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS;

            }
            catch (AggregateException ex)
            {
                // Faults raised through .Result arrive as AggregateException. When its text
                // contains the service-unavailable phrase, only a warning log and a short balloon
                // are produced.
                if (ex.ToString().Contains("Servizi cloud al momento non disponibili."))
                {
                    logger?.LogWarning("Servizi cloud al momento non disponibili.");
                    SyncRRS_New.aTimer.Enabled = false;
                    SyncRRS_New.notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS;
                    ShowBaloon("Avviso di << NewRRS >>", "Servizi cloud al momento non disponibili.");
                    return;

                }
                else
                {
                    // Other aggregate errors log the message, type, stack trace and first inner
                    // message, then each inner exception in full.
                    string errore = $@"Messaggio: {ex.Message}
                                        Tipo: {ex.GetType().Name}
                                        StackTrace: {ex.StackTrace}
                                        Inner Exception: {ex.InnerException?.Message}";
                    logger?.LogError($"Errore in fase di sincronizzazione cloud {errore}");
                    foreach (var innerException in ex.InnerExceptions)
                    {
                        logger?.LogError($"Eccezione: {innerException.ToString()}");
                    }

                    SyncRRS_New.aTimer.Enabled = false;
                    SyncRRS_New.notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS;
                    ShowBaloon("Millecloud RRS.net: avviso sul servizio di sincronizzazione", "Errore in fase di sincronizzazione cloud " + ex.ToString());
                    return;

                }
            }
            catch(System.Exception ex)
            {
                // Any other exception is logged the same way, without the inner-exception list,
                // and shown in a balloon.
                string errore = $@"Messaggio: {ex.Message}
                                        Tipo: {ex.GetType().Name}
                                        StackTrace: {ex.StackTrace}
                                        Inner Exception: {ex.InnerException?.Message}";
                logger?.LogError($"Errore in fase di sincronizzazione cloud {errore}");
                

                SyncRRS_New.aTimer.Enabled = false;
                SyncRRS_New.notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS;
                ShowBaloon("Millecloud RRS.net: avviso sul servizio di sincronizzazione", "Errore: " + ex.Message);
                return;

            }
            finally
            {
                // Runs on every exit, including the early returns. The AFT item returns to its
                // entry state, or becomes enabled if the network step set old, and the animation
                // stops.
                SyncRRS_New.aftItem.Enabled = old;
                SyncRRS_New.aTimer.Enabled = false;
                SyncRRS_New.notifyIcon1.Icon = SyncNewRRSExe.Properties.Resources.NewRRS;
            }
        }

        /// <summary>
        /// Shows an empty form modally on a thread-pool thread and returns to the caller at once.
        /// </summary>
        private static async void ShowDialogAsync()
        {
            await Task.Run(() =>
            {
                Form notify = new Form();
                notify.ShowDialog();

            });
        }

        /// <summary>
        /// The instance holds no resources of its own; all state is static.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Called by COM registration for this type. It delegates to
        /// HelperMethods.RegasmRegisterLocalServer, prints any error to the console and rethrows
        /// it, so registration fails.
        /// </summary>
        [ComRegisterFunction]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Register(Type t)
        {
            try
            {
                HelperMethods.RegasmRegisterLocalServer(t);
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// Counterpart of Register for unregistration through
        /// HelperMethods.RegasmUnregisterLocalServer, with the same error handling.
        /// </summary>
        [ComUnregisterFunction]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Unregister(Type t)
        {
            try
            {
                HelperMethods.RegasmUnregisterLocalServer(t);
            }
            catch (System.Exception ex)
            {
                Console.WriteLine(ex.Message);
                throw ex;
            }
        }
    }
}
