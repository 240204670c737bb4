/*
 * Runs database synchronisation jobs for a COM client and from a tray icon. Start builds the tray
 * menu, the animation timer and the progress form, then releases a semaphore that lets doWork
 * through. Every job (login download, backup, restore, the maintenance actions and the full
 * synchro) runs on one static task, and each entry point refuses to start while that task is still
 * running. The full synchro first aligns a second local database when Tools.checkMPA allows it. It
 * then synchronises each enabled doctor of the group with the cloud client, claiming
 * users.time_sincro rows so that concurrent clients skip doctors already in progress.
 */
using NewRRS;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using System.Xml;
using interop.UnmanagedLib;
using LibNewRRS;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using Npgsql;
using Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using Serilog.Extensions.Logging;
using Serilog.Sinks.File;
using ILogger = Microsoft.Extensions.Logging.ILogger;
using Properties = SyncNewRRSExe.Properties;
using Logger = LibNewRRS.Logger;
using Utility;

namespace SyncRRS_New
{
    /// <summary>
    /// ClassInterfaceType.None together with ComDefaultInterface means COM clients reach the class
    /// only through ISyncRRS_New; the ProgId and Guid identify it in the registration written by
    /// Register.
    /// </summary>
    [ComVisible(true)]
    [ProgId("SyncNewRRSExe.class")]
    [Guid("8369E47A-8364-4F40-9304-C3B8D8C8AA22")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ISyncRRS_New))]
    public class SyncRRS_New : ISyncRRS_New, IDisposable
    {
        /// <summary>
        /// Frame names in the same nine-step bounce order (1-2-3-4-5-6-4-3-2) that the branches of
        /// OnTimedEvent follow.
        /// </summary>
        static List<string> icon = new List<string>();
        /// <summary>
        /// Current animation frame, always 0 to 8, because OnTimedEvent advances it modulo 9.
        /// </summary>
        static int count = 0;
        /// <summary>
        /// Path of the file most recently opened by a sink that carries filePathHook. MenuLog_Click
        /// opens it and its 'target' counterpart; it stays empty until the first such logger
        /// writes.
        /// </summary>
        static string logFile = "";
        /// <summary>
        /// Animation timer. Jobs enable it while they work, and on their normal end they disable it
        /// and put the first icon back.
        /// </summary>
        static System.Timers.Timer aTimer = null;
        /// <summary>
        /// The single background job. Each entry point checks that it is null or completed before
        /// starting another one.
        /// </summary>
        static Task task = null;
        /// <summary>
        /// Last user id passed to InternaldoWork or NewRRSDownloadPatients, with any |FORCED suffix
        /// removed; menu handlers reuse it. login and Backup pass it by ref to the cloud client,
        /// which can therefore replace it.
        /// </summary>
        static string userid = null;
        /// <summary>
        /// Doctor code derived from userid: the id itself when it has 7 characters, otherwise the
        /// hex-decoded form. It stays null until a synchro or download sets it, and
        /// NewRRSDownloadPatients refuses to run without it.
        /// </summary>
        static string pa_medi = null;
        /// <summary>
        /// DSN name of the local database used by the last synchro. The maintenance jobs refuse to
        /// run while it is null or empty.
        /// </summary>
        static string MilleDSN = null;
        /// <summary>
        /// Parameters parsed from the main connection string during Start.
        /// </summary>
        static DBConnectionParams _connectionParams;
        /// <summary>
        /// Progress form shared by all jobs. Start creates it with exitAllow false, and callers on
        /// other threads show or hide it through Invoke.
        /// </summary>
        static FormSynchro _viewSynchro = null;
        /// <summary>
        /// Codes of the doctors the cloud's get_user_netmed returns for the owner. The list is
        /// filled once, the first time an owner with tipo_utente 'T' is synchronised, and is then
        /// kept for the life of the process.
        /// </summary>
        static List<string> NetMed = null;
        /// <summary>
        /// Starts at zero, so doWork does nothing until Start releases it once. After that, doWork
        /// takes it without waiting and gives it back, so overlapping doWork calls return at once
        /// instead of queuing.
        /// </summary>
        static SemaphoreSlim _semaphore = new SemaphoreSlim(0);
        /// <summary>
        /// Time the last unforced synchro task ended. It is DateTime.MinValue until then, so the
        /// first call always passes the 300-second throttle in InternaldoWork.
        /// </summary>
        static DateTime startTime;
        public static WebProxy Proxy = null;
        /// <summary>
        /// Tray icon whose context menu is the user's way into the jobs. Entries are addressed by
        /// index (3 and 5), so the order of the Add calls in Start matters.
        /// </summary>
        private static NotifyIcon notifyIcon1;

        /// <summary>
        /// Per-doctor cache of the cloud's doctor list, used to find guests. Each doctor's entry is
        /// fetched once and reused by later synchros for the life of the process.
        /// </summary>
        private static Dictionary<string, NewRRS.Box> dict_list_doctors = new Dictionary<string, NewRRS.Box>();

        /// <summary>
        /// Serilog file hook that stores in logFile the path of every file the hooked sink opens,
        /// then passes the stream through unchanged.
        /// </summary>
        internal class CaptureFilePathHook : FileLifecycleHooks
        {
            public override Stream OnFileOpened(String path, Stream underlyingStream, Encoding encoding)
            {
                logFile = path;
                return base.OnFileOpened(path, underlyingStream, encoding);
            }
        }
        /// <summary>
        /// Created in Start. Only the first, short-lived logger of each job gets this hook, so
        /// logFile follows the log file of the most recent job.
        /// </summary>
        static FileLifecycleHooks filePathHook;
        /// <summary>
        /// Reads the minimum log level from the value attribute of the first element named level in
        /// LogCfg/NewRRS.log.xml, under the path from Tools.getMillewinPath. A missing or
        /// unreadable file, or any text other than the four upper-case names below, falls back to
        /// Information; for example value="debug" in lower case gives Information.
        /// </summary>
        public static LogEventLevel getLogLevel()
        {
            LogEventLevel log_level = LogEventLevel.Information;
            string logcfgPath = $"{Tools.getMillewinPath()}LogCfg/NewRRS.log.xml";
            string level = "INFORMATION";
            try
            {
                using XmlReader reader = XmlReader.Create(logcfgPath);
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "level")
                    {
                        // GetAttribute returns null when the attribute is absent; null matches no
                        // case below, so Information is kept.
                        level = reader.GetAttribute("value");
                        break;
                    }
                }
            }
            catch { level = "INFORMATION"; }
            switch (level)
            {
                case "INFORMATION": log_level = LogEventLevel.Information; break;
                case "DEBUG": log_level = LogEventLevel.Debug; break;
                case "ERROR": log_level = LogEventLevel.Error; break;
                case "WARNING": log_level = LogEventLevel.Warning; break;
            }
            return log_level;
        }

        /// <summary>
        /// Exposes the current job so callers can inspect or wait on it; it is null before the
        /// first job.
        /// </summary>
        public static Task GetTask() { return task; }
        public static FormSynchro GetFormSynchro() { return _viewSynchro; }

        /// <summary>
        /// Tray entry that opens the patient download with no arguments, so the doctor and DSN
        /// saved by the last synchro are used.
        /// </summary>
        public static void GePatientsWindow_Click(Object sender, EventArgs e)
        {
            NewRRSDownloadPatients();
        }
        /// <summary>
        /// Shows the progress form only while a job is running; otherwise a balloon explains that
        /// there is nothing to show.
        /// </summary>
        public static void MenuWindow_Click(Object sender, EventArgs e)
        {
            if (task != null && !task.IsCompleted)
            {
                // Invoke marshals Show to the thread that owns the form's handle when this runs on
                // another thread.
                if (_viewSynchro.InvokeRequired) _viewSynchro.Invoke((System.Action)(() => _viewSynchro.Show()));
                else _viewSynchro.Show();

            }
            else
            {
                ShowBaloon("Attenzione avviso << NewRRS >>", "Non ci sono sincronizzazioni in corso, impossibile visualizzare la finestra.");
            }
        }
        /// <summary>
        /// Opens the last hooked log file in Notepad and, if it exists, the file whose path has
        /// every 'source' replaced by 'target'. For X_source_NMP.log that gives X_target_NMP.log,
        /// matching the two log names used by StartAllineaModalitàPortatile. The replacement
        /// applies to the whole path, directories included.
        /// </summary>
        public static void MenuLog_Click(Object sender, EventArgs e)
        {
            if (File.Exists(logFile))
            {
                Process.Start("notepad.exe", logFile);
            }
            string target = logFile.Replace("source", "target");
            if (File.Exists(target))
            {
                Process.Start("notepad.exe", target);
            }
        }
        /// <summary>
        /// Shows the information box with a fixed title.
        /// </summary>
        public static void MenuInfo_Click(Object sender, EventArgs e)
        {
            InfoBox _InfoBox = new InfoBox();
            _InfoBox.Text = $"NewRRS - <New Remote Replication System>";
            _InfoBox.Show();
        }
        /// <summary>
        /// Like the other maintenance handlers, it passes force_synchro true, so the 300-second
        /// throttle in InternaldoWork does not apply. The duplicate search starts only when no job
        /// is running, but the progress form is shown in either case.
        /// </summary>
        public static void GetDuplicatedPatients(Object sender, EventArgs e)
        {
            if (task == null || task.IsCompleted)
            {
                InternaldoWork(userid, MilleDSN, true, GetDuplicatedPatients: true);
            }

            if (_viewSynchro.InvokeRequired) _viewSynchro.Invoke((System.Action)(() => _viewSynchro.Show()));
            else _viewSynchro.Show();
        }
        /// <summary>
        /// Starts the patient size analysis (checkPatientsSize) as a forced job and shows the
        /// progress form, whether or not a job was already running.
        /// </summary>
        public static void CheckPatientsOversize(Object sender, EventArgs e)
        {
            if (task == null || task.IsCompleted)
            {
                InternaldoWork(userid, MilleDSN, true, CheckPatientsOversize: true);
            }

            if (_viewSynchro.InvokeRequired) _viewSynchro.Invoke((System.Action)(() => _viewSynchro.Show()));
            else _viewSynchro.Show();
        }

        /// <summary>
        /// Starts the time_sincro reset as a forced job; no form is shown here because
        /// resetTime_Sincro reports through a message box.
        /// </summary>
        public static void ResetTime_Sincro(Object sender, EventArgs e)
        {
            if (task == null || task.IsCompleted)
            {
                InternaldoWork(userid, MilleDSN, true, ResetTime_Sincro: true);
            }
        }
        /// <summary>
        /// Deletes tokens of type "9" for pa_medi through a forced job.
        /// </summary>
        public static void DeleteTokenConcurrentSynchro(Object sender, EventArgs e)
        {
            if (task == null || task.IsCompleted)
            {
                InternaldoWork(userid, MilleDSN, true, DeleteTokenConcurrentSynchro: true);
            }
        }
        /// <summary>
        /// The three token-reset handlers pass the type codes "4", "2" and "1" unchanged to
        /// delete_tokens as its tipo parameter.
        /// </summary>
        public static void DeleteTokenAgenda(Object sender, EventArgs e)
        {
            if (task == null || task.IsCompleted)
            {
                InternaldoWork(userid, MilleDSN, true, DeleteToken: "4");
            }
        }
        public static void DeleteTokenPatients(Object sender, EventArgs e)
        {
            if (task == null || task.IsCompleted)
            {
                InternaldoWork(userid, MilleDSN, true, DeleteToken: "2");
            }
        }
        public static void DeleteTokenOwner(Object sender, EventArgs e)
        {
            if (task == null || task.IsCompleted)
            {
                InternaldoWork(userid, MilleDSN, true, DeleteToken: "1");
            }
        }

        /// <summary>
        /// Starts the full synchro immediately. force_synchro bypasses both the 300-second throttle
        /// in InternaldoWork and the per-doctor MAX_DIFFERENCE_TIMING checks in
        /// StartAllineaNewRRS_CLOUD.
        /// </summary>
        public static void MenuStartSynchro(Object sender, EventArgs e)
        {
            if (task == null || task.IsCompleted)
            {
                InternaldoWork(userid, MilleDSN, true);
            }
            // The form is shown even when a job was already running, so this entry also works as a
            // way to bring the form back up.
            if (_viewSynchro.InvokeRequired) _viewSynchro.Invoke((System.Action)(() => _viewSynchro.Show()));
            else _viewSynchro.Show();
        }

        /// <summary>
        /// Flips the check mark of context-menu item 5 and stores the new state in
        /// Settings.global.CHECK; it refuses while a job runs. The entry at index 5 depends on how
        /// Start built the menu: the owner-token reset when the debug entries are present, Info
        /// when they are not.
        /// </summary>
        public static void MenuStartCheck(Object sender, EventArgs e)
        {
            if (task != null && !task.IsCompleted)
            {
                ShowBaloon("Attenzione avviso << NewRRS >>", "Sincronizzazione NewRRS in corso non è possibile modificare lo stato");
                return;
            }
            Settings.global.CHECK = ((ToolStripMenuItem)notifyIcon1.ContextMenuStrip.Items[5]).Checked = !((ToolStripMenuItem)notifyIcon1.ContextMenuStrip.Items[5]).Checked;
        }

        /// <summary>
        /// Resolves assemblies the runtime cannot find by searching the *.dll files of the folder
        /// named by the NewRRS_dir registry value (default NewRRS) under the path from
        /// Tools.getMillewinPath. The match uses only the simple name, ignoring case, so the
        /// requested version and public key play no part. Returning null lets the normal load
        /// failure go ahead.
        /// </summary>
        public static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            AssemblyName assemblyName = new AssemblyName(args.Name);

            string milleWinPath = Tools.getMillewinPath();
            // The value defaults to NewRRS when it is missing from the key.
            string subDir = (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Elvetia-Teltaza", "NewRRS_dir", "NewRRS");
            string dllDirPath = Path.Combine(milleWinPath, subDir);

            if (Directory.Exists(dllDirPath))
            {
                foreach (string dllPath in Directory.EnumerateFiles(dllDirPath, "*.dll"))
                {
                    string dllName = Path.GetFileNameWithoutExtension(dllPath);
                    if (string.Equals(assemblyName.Name, dllName, StringComparison.OrdinalIgnoreCase))
                    {
                        // The first file whose name matches is loaded from its full path.
                        return Assembly.LoadFrom(dllPath);
                    }
                }
            }
            return null;
        }

        // COM creates the class through its parameterless constructor.
        public SyncRRS_New() : this(true) { }
        /// <summary>
        /// Increments the lock count of ExecutableComServer.Instance when inc_lock is true; the
        /// finalizer below calls Unlock when the instance is collected.
        /// </summary>
        public SyncRRS_New(bool inc_lock = true)
        {
            if (inc_lock) ExecutableComServer.Instance.Lock();
        }
        ~SyncRRS_New() { ExecutableComServer.Instance.Unlock(); }

        /// <summary>
        /// One-time setup that must run before doWork can do anything. It installs the assembly
        /// resolver, moves the working directory into the DLL folder, builds the tray icon and
        /// menu, and prepares the animation timer and progress form. Errors are shown in a message
        /// box, and the semaphore is released even then.
        /// </summary>
        public static void Start()
        {
            try
            {
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
                // The two parts are joined by plain concatenation, so the path from
                // Tools.getMillewinPath must already end with a separator for this folder to be
                // correct.
                string DLL_dir = Tools.getMillewinPath() + (string)Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Elvetia-Teltaza", "NewRRS_dir", "NewRRS");
                // Both current-directory setters make relative paths resolve inside the DLL folder
                // for the rest of the process.
                Environment.CurrentDirectory = DLL_dir;
                Directory.SetCurrentDirectory(DLL_dir);
                // Npgsql's legacy timestamp switch keeps the older mapping of timestamp values to
                // DateTime. The time_sincro and time_accesso comparisons below work with DateTime
                // values read under this mapping.
                AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);
                filePathHook = new CaptureFilePathHook();
                _connectionParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());

                notifyIcon1 = new NotifyIcon(new Container());
                notifyIcon1.Icon = Properties.Resources.NewRRS;
                notifyIcon1.Visible = true;
                notifyIcon1.Text = "NewRRS";
                notifyIcon1.BalloonTipShown += (sender, e) => { };
                notifyIcon1.ContextMenuStrip = new ContextMenuStrip();
                // Menu positions are fixed by this order: 0 download, 1 show window, 2 log, 3
                // start synchro. MenuStartCheck and InternaldoWork address items by position.
                notifyIcon1.ContextMenuStrip.Items.Add("Scarico pazienti", null, GePatientsWindow_Click);
                notifyIcon1.ContextMenuStrip.Items.Add("Visualizza finestra Sincro", null, MenuWindow_Click);
                notifyIcon1.ContextMenuStrip.Items.Add("Visualizza log", null, MenuLog_Click);
                notifyIcon1.ContextMenuStrip.Items.Add("Avvia la Sincro", null, MenuStartSynchro);
                // The maintenance entries (token resets, duplicate search, size analysis,
                // time_sincro reset) are added only when the configured log level is Debug, or
                // when the registry value debug is "yes" in any letter case.
                LogEventLevel log_level = getLogLevel();
                if (log_level == LogEventLevel.Debug || Tools.getValueFromReg(string.Empty, "debug", "no").ToLower() == "yes")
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
                notifyIcon1.ContextMenuStrip.ShowCheckMargin = true;
                // Item 3 ("Avvia la Sincro") starts disabled; InternaldoWork enables it once a sync
                // has been requested.
                notifyIcon1.ContextMenuStrip.Items[3].Enabled = false;

                // Frame names listed in the same bounce order as the branches of OnTimedEvent.
                icon.Add("NewRRS.ico");
                icon.Add("NewRRS2.ico");
                icon.Add("NewRRS3.ico");
                icon.Add("NewRRS4.ico");
                icon.Add("NewRRS5.ico");
                icon.Add("NewRRS6.ico");
                icon.Add("NewRRS4.ico");
                icon.Add("NewRRS3.ico");
                icon.Add("NewRRS2.ico");

                // Ticks every 500 ms on a thread-pool thread, because no SynchronizingObject is
                // set. It starts disabled until a job enables it, and one full nine-frame cycle
                // takes 4.5 seconds.
                aTimer = new System.Timers.Timer();
                aTimer.Interval = 500;
                aTimer.Elapsed += OnTimedEvent;
                aTimer.AutoReset = true;
                aTimer.Enabled = false;
                // exitAllow is set on the shared form before any job can show it.
                _viewSynchro = new FormSynchro();
                _viewSynchro.exitAllow = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // Placed after the try/catch so that doWork is unlocked even when setup failed; doWork
            // only ever borrows this single count.
            _semaphore.Release();
        }

        /// <summary>
        /// Advances the tray animation by one frame per tick: count selects the icon and then wraps
        /// with modulo 9. After count 8 shows NewRRS2, the next tick shows NewRRS again.
        /// </summary>
        private static void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            if (count == 0)
            {
                notifyIcon1.Icon = Properties.Resources.NewRRS;
            }
            else if (count == 1)
            {
                notifyIcon1.Icon = Properties.Resources.NewRRS2;
            }
            else if (count == 2)
            {
                notifyIcon1.Icon = Properties.Resources.NewRRS3;
            }
            else if (count == 3)
            {
                notifyIcon1.Icon = Properties.Resources.NewRRS4;
            }
            else if (count == 4)
            {
                notifyIcon1.Icon = Properties.Resources.NewRRS5;
            }
            else if (count == 5)
            {

                notifyIcon1.Icon = Properties.Resources.NewRRS6;
            }
            else if (count == 6)
            {
                notifyIcon1.Icon = Properties.Resources.NewRRS4;
            }
            else if (count == 7)
            {
                notifyIcon1.Icon = Properties.Resources.NewRRS3;
            }
            else if (count == 8)
            {
                notifyIcon1.Icon = Properties.Resources.NewRRS2;
            }

            count++;
            count = count % 9;
        }

        /// <summary>
        /// Cuts a string into two-character pieces, with a final one-character piece for odd
        /// lengths. For "ABCDE" the length is 5 and (5 + 1) / 2 = 3, giving "AB", "CD" and "E"; an
        /// empty string gives an empty array.
        /// </summary>
        private static string[] SplitByTwo(string input)
        {
            string[] result = new string[(input.Length + 1) / 2];

            for (int i = 0; i < (input.Length + 1) / 2; i++)
            {
                // True only for the last piece of an odd-length input.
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
        /// Shows the patient download dialog for a doctor and returns the chosen patient code. It
        /// returns an empty string when no doctor is known, when the form's code starts with Error,
        /// when the dialog is not confirmed with OK, or when anything throws. With both arguments
        /// it first stores the user and DSN as a synchro would; without them it reuses the last
        /// synchro's values.
        /// </summary>
        public static string NewRRSDownloadPatients(string userid = null, string SyncMLCredential = null)
        {

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Both arguments must be present; with only one of them the method falls through
                // to the saved values.
                if (userid != null && SyncMLCredential != null)
                {
                    SyncRRS_New.userid = userid;
                    SyncRRS_New.MilleDSN = MilleDSN = SyncMLCredential;
                    pa_medi = "";
                    // A 7-character id is already the doctor code. Any other length is decoded two
                    // hex digits at a time into one char each, so "4142" gives the chars with
                    // codes 0x41 and 0x42. A piece that is not hex throws FormatException, which
                    // the outer catch turns into an empty result.
                    if (userid.Length == 7)
                    {
                        pa_medi = userid;
                    }
                    else
                    {
                        foreach (string s in SplitByTwo(userid))
                        {
                            int i = Convert.ToInt32(s, 16);
                            string pa = char.ConvertFromUtf32(i);
                            pa_medi = pa_medi + ((char)i).ToString();
                        }
                    }
                }
                else if (pa_medi == null)
                {
                    ShowBaloon("Attenzione avviso << NewRRS >>", "Non avendo sincronizzato non è possibile scaricare i pazienti.");
                    return "";
                }
                // codePatient is read straight after construction, before the dialog is shown. A
                // value starting with Error skips the dialog, and the method returns an empty
                // string.
                var formDownloadPa = new FormDonwloadPatients(pa_medi, MilleDSN);
                Cursor.Current = Cursors.Default;
                if (!formDownloadPa.codePatient.StartsWith("Error"))
                {
                    DialogResult result;
                    try
                    {
                        // When the main application window is found, its handle is wrapped in a
                        // NativeWindow so the dialog is modal to that window. The handle is
                        // released after the dialog closes.
                        var millewinHandle = Tools.GetMainWindowHandle("millewin");
                        if (millewinHandle != IntPtr.Zero)
                        {
                            var nativeWindow = new NativeWindow();
                            nativeWindow.AssignHandle(millewinHandle);
                            result = formDownloadPa.ShowDialog(nativeWindow);
                            nativeWindow.ReleaseHandle();
                        }
                        else
                        {
                            result = formDownloadPa.ShowDialog();
                        }
                    }
                    catch (Exception ex)
                    {
                        // The balloon reports the failure, and the rethrow ends in the outer
                        // catch, which returns an empty string.
                        ShowBaloon("Errore durante la creazione dell'handle della finestra.", ex.Message);
                        throw ex;
                    }

                    if (result == DialogResult.OK)
                    {
                        return formDownloadPa.codePatient;
                    }
                }
            }
            catch (Exception) { }
            return "";
        }
        /// <summary>
        /// COM entry point that forwards to NewRRSDownloadPatients with the same arguments.
        /// </summary>
        public string DownloadPatients(string userid = null, string SyncMLCredential = null)
        {
            return NewRRSDownloadPatients(userid, SyncMLCredential);
        }
        /// <summary>
        /// Returns "1" while the shared job is running and "0" otherwise, including before any job
        /// has started.
        /// </summary>
        public string getState()
        {
            string result = "0";
            if (task != null && !task.IsCompleted)
            {
                result = "1";
            }
            return result;
        }
        /// <summary>
        /// Hex-encodes the UTF-8 bytes of a string with two upper-case digits per byte, so "AB"
        /// gives "4142". A character outside ASCII contributes two or more bytes.
        /// </summary>
        private static string ConvertToUtf8HexString(string input)
        {
            byte[] utf8Bytes = Encoding.UTF8.GetBytes(input);
            StringBuilder hexString = new StringBuilder();
            foreach (byte b in utf8Bytes)
            {
                hexString.Append(b.ToString("X2"));
            }
            return hexString.ToString();
        }

        /// <summary>
        /// Downloads a doctor's data from the cloud into the local database named by MilleDSN, on
        /// the shared task. It returns at once and does nothing while another job runs. The
        /// decrypted password is used only to get the JWT that yields the codice fiscale; the cloud
        /// client receives "username|pwd" with pwd exactly as received.
        /// </summary>
        public void login(string username, string pwd, string MilleDSN)
        {
            if (task != null && !task.IsCompleted)
            {
                return;
            }
            FormSynchro viewSynchro = GetFormSynchro();

            // Task.Run returns immediately. Errors inside are shown by balloon and message box and
            // never reach the COM caller.
            task = Task.Run(() =>
            {
                try
                {
                    LogEventLevel log_level = getLogLevel();
                    string logfile = $"{Tools.getMillewinPath()}log/{username}_download_from_CLOUD.log";
                    // This two-stage logger is repeated in every job. The first logger, the only
                    // one with filePathHook, writes the Loglevel line so logFile learns the real
                    // file name, and is then disposed. The second opens the same file with shared:
                    // true, rolls over at 5 * 1024 * 1024 = 5,242,880 bytes and keeps 5 files.
                    Serilog.Core.Logger serilogLoggerSource = new LoggerConfiguration().
                        WriteTo.File(logfile, log_level, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1024 * 1024 * 1024, rollingInterval: RollingInterval.Month, retainedFileCountLimit: 31, hooks: filePathHook).
                        CreateLogger();
                    serilogLoggerSource.Information($"Loglevel = {log_level}");
                    serilogLoggerSource.Dispose();
                    serilogLoggerSource = new LoggerConfiguration().
                        MinimumLevel.Is(log_level).WriteTo.File(logfile, log_level, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 5 * 1024 * 1024, shared: true, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5).
                        CreateLogger();
                    // With dispose false the factory leaves the Serilog logger open; that logger
                    // is disposed explicitly after the synchro.
                    ILogger logger = LoggerFactory.Create(builder => builder.AddSerilog(serilogLoggerSource, false)).CreateLogger<Logger>();

                    string pwd_tmp = Deda32W0.rrs_pwd_decrypt(pwd);
                    // GetTokenJWT receives the username twice, the decrypted password and null.
                    // getUt_CFFromToken then extracts the value that is matched against
                    // users.ut_cf below.
                    var codice_fiscale = SyncMLUtility.getUt_CFFromToken(
                        SyncMLUtility.GetTokenJWT(
                            username,
                            pwd_tmp,
                            username,
                            null
                        )
                    );
                    logger.LogInformation($"{username} CodiceFiscale = {codice_fiscale}");

                    // Stays true when no local user has this codice fiscale, and that decides the
                    // direction of the synchro below.
                    bool UseridIsNull = true;
                    ClientLibNewRRS.ClientNewRRS downloader = null;
                    aTimer.Enabled = true;
                    string MilleConnectionString = $"{GenericUtils.GetParamsFromDnsName(MilleDSN).ConnectionString()}";
                    notifyIcon1.Visible = true;

                    using (var local = new NpgsqlConnection(MilleConnectionString))
                    {
                        local.Open();

                        // The constructor form of GetIstance is called only when GetIstance()
                        // returns null, so a job never replaces an instance set up by an earlier
                        // one.
                        if (MillewinDB.GetIstance() == null)
                        {
                            MillewinDB.GetIstance(local, viewSynchro, logger);
                        }
                        MilleRRS mille_RRS = new MilleRRS(local, false, logger);
                        if (mille_RRS.isEnabled() == false)
                        {
                            ShowBaloon("Attenzione errore << NewRRS >>", "Errore in fase di sincronizzazione CLOUD Impossibile aprire il db locale");
                            return;
                        }
                        // A null codice fiscale is sent as DBNull. ut_cf = NULL matches no row in
                        // SQL, so UseridIsNull stays true.
                        using (var cmd = new NpgsqlCommand("SELECT userid from users where ut_cf = @ut_cf", local))
                        {
                            cmd.Parameters.AddWithValue("@ut_cf", (object)codice_fiscale ?? DBNull.Value);
                            using (var reader = cmd.ExecuteReader())
                            {
                                // Only the first row is used. If several users share the codice
                                // fiscale, the one chosen depends on the order the database
                                // returns.
                                reader.Read();
                                if (reader.HasRows)
                                {
                                    UseridIsNull = false;
                                    // Overwrites the static userid, which the cloud client then
                                    // receives by ref.
                                    userid = reader.GetString(0);
                                }
                            }
                        }
                        bool grpc_web = true;
                        logger.LogInformation(grpc_web ? "Using grpc web" : "Using grpc native");

                        // grpc_web is fixed to true, so the client is always created with the
                        // gRPC-web option that was just logged.
                        downloader = new ClientLibNewRRS.ClientNewRRS(ref userid, $"{username}|{pwd}", grpc_web, logger);
                        if (downloader == null)
                        {
                            logger.LogError($"Impossibile connettersi al Cloud per il medico {username}");
                        }

                        mille_RRS.set_logger(logger);
                        downloader.set_logger(logger);

                        Synchro upload_pa = new Synchro(logger, viewSynchro);
                        Synchro.synchro_type synchro_type = Synchro.synchro_type.NOT_DEFINED; //tipo di sincronizzazione NewRRS o NewRPTC, default NOT_DEFINED
                        // With no local user, the cloud client is the first RRS argument and the
                        // local database the second; otherwise the order is reversed. After the
                        // first-time download, time_accesso is stamped with NOW() for the userid
                        // as it stands after the client call.
                        if (UseridIsNull)
                        {
                            // Wait() blocks the task thread until the synchro ends; a failure
                            // arrives as an AggregateException in the catch below.
                            upload_pa.Synchro_Doctor(userid, downloader, mille_RRS, synchro_type, "Sincronizzazione CLOUD del ").Wait();

                            using (var cmd = new NpgsqlCommand("UPDATE users SET time_accesso = NOW() WHERE userid = @Userid", local))
                            {
                                cmd.Parameters.AddWithValue("@Userid", userid);
                                cmd.ExecuteNonQuery();
                            }
                        }
                        else
                        {
                            upload_pa.Synchro_Doctor(userid, mille_RRS, downloader, synchro_type, "Sincronizzazione CLOUD del ").Wait();
                        }
                        downloader.Close();
                        downloader = null;
                        serilogLoggerSource.Dispose();
                        mille_RRS.Close();
                    }
                    aTimer.Enabled = false;
                    notifyIcon1.Icon = Properties.Resources.NewRRS;
                }
                catch (Exception ex)
                {
                    ShowBaloon("Attenzione", ex.Message);
                    MessageBox.Show(ex.Message, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            });

        }

            /// <summary>
            /// Writes a backup of the doctor's cloud data to Path through Synchro.Backup_Doctor_DB,
            /// on the shared task and without opening the local database. It follows the same job
            /// rules as login: skipped while another job runs, with errors shown by balloon and
            /// message box. Inside this method, Path is the string parameter, not System.IO.Path.
            /// </summary>
            public void Backup(string username, string pwd, string Path)
        {
            if (task != null && !task.IsCompleted)
            {
                return;
            }
            FormSynchro viewSynchro = GetFormSynchro();

            task = Task.Run(() =>
            {
                try
                {
                    LogEventLevel log_level = getLogLevel();
                    // The log is named <username>_backup_from_CLOUD.log in the log folder.
                    string logfile = $"{Tools.getMillewinPath()}log/{username}_backup_from_CLOUD.log";
                    Serilog.Core.Logger serilogLoggerSource = new LoggerConfiguration().
                            WriteTo.File(logfile, log_level, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1024 * 1024 * 1024, rollingInterval: RollingInterval.Month, retainedFileCountLimit: 31, hooks: filePathHook).
                            CreateLogger();
                    serilogLoggerSource.Information($"Loglevel = {log_level}");
                    serilogLoggerSource.Dispose();
                    serilogLoggerSource = new LoggerConfiguration().
                            MinimumLevel.Is(log_level).WriteTo.File(logfile, log_level, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 5 * 1024 * 1024, shared: true, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5).
                            CreateLogger();
                    ILogger logger = LoggerFactory.Create(builder => builder.AddSerilog(serilogLoggerSource, false)).CreateLogger<Logger>();

                    string pwd_tmp = Deda32W0.rrs_pwd_decrypt(pwd);
                    var codice_fiscale = SyncMLUtility.getUt_CFFromToken(
                        SyncMLUtility.GetTokenJWT(
                            username,
                            pwd_tmp,
                            username,
                            null
                        )
                    );
                    logger.LogInformation($"{username} CodiceFiscale = {codice_fiscale}");

                    ClientLibNewRRS.ClientNewRRS downloader = null;

                    aTimer.Enabled = true;
                    notifyIcon1.Visible = true;

                    bool grpc_web = true;
                    // The static userid from the last synchro or login is passed by ref, and
                    // Backup_Doctor_DB receives whatever value the client leaves in it.
                    downloader = new ClientLibNewRRS.ClientNewRRS(ref userid, $"{username}|{pwd}", grpc_web, logger);
                    if (downloader == null)
                    {
                        logger.LogError($"Impossibile connettersi al Cloud per il medico {username}");
                    }

                    downloader.set_logger(logger);

                    Synchro upload_pa = new Synchro(logger, viewSynchro);
                    upload_pa.Backup_Doctor_DB(userid, downloader, username, Path).Wait();

                    downloader.Close();
                    downloader = null;
                    serilogLoggerSource.Dispose();
                    aTimer.Enabled = false;
                    notifyIcon1.Icon = Properties.Resources.NewRRS;
                }
                catch (Exception ex)
                {
                    ShowBaloon("Attenzione", ex.Message);
                    MessageBox.Show(ex.Message, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            });

        }

        /// <summary>
        /// Restores a backup file into the main local database from GenericUtils.MilleDbCnnString,
        /// not the last synchro's DSN, on the shared task. The log is named after the folder that
        /// holds the file. For C:\bk\ABC\data.bak the directory is C:\bk\ABC and its name ABC,
        /// giving restore_from_ABC.log.
        /// </summary>
        public void Restore(string path)
        {
            if (task != null && !task.IsCompleted)
            {
                return;
            }
            FormSynchro viewSynchro = GetFormSynchro();

            task = Task.Run(() =>
            {
                try
                {
                    string MilleConnectionString = $"{GenericUtils.GetParamsFromDnsName(GenericUtils.MilleDbCnnString()).ConnectionString()}";
                    notifyIcon1.Visible = true;
                    using (var local = new NpgsqlConnection(MilleConnectionString))
                    {
                        local.Open();
                        LogEventLevel log_level = getLogLevel();
                        string logfile = $"{Tools.getMillewinPath()}log/restore_from_{Path.GetFileName(Path.GetDirectoryName(path))}.log";
                        // Restore logs roll over at 1 MiB per file and keep five files.
                        Serilog.Core.Logger serilogLogger = new LoggerConfiguration().
                                WriteTo.File(logfile, log_level, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1024 * 1024, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5, hooks: filePathHook).
                                CreateLogger();
                        serilogLogger.Information($"Loglevel = {log_level}");
                        serilogLogger.Dispose();
                        serilogLogger = new LoggerConfiguration().
                                MinimumLevel.Is(log_level).WriteTo.File(logfile, log_level, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1024 * 1024, shared: true, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5).
                                CreateLogger();
                        ILogger logger = new LoggerFactory().AddSerilog(serilogLogger).CreateLogger<Logger>();

                        if (MillewinDB.GetIstance() == null)
                        {
                            // A new view is passed when the singleton must be created here, not
                            // the progress form.
                            MillewinDB.GetIstance(local, new view(), logger);
                        }

                        // Local databases are opened with the flag false throughout; the portable
                        // target in StartAllineaModalitàPortatile is the one MilleRRS opened with
                        // true.
                        MilleRRS mille_RRS = new MilleRRS(local, false);
                        if (mille_RRS.isEnabled() == false)
                        {
                            MessageBox.Show("Impossibile aprire il db locale", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                        mille_RRS.set_logger(logger);
                        Synchro Syncrhonizer = new Synchro(logger, viewSynchro);
                        // Wait() keeps the task running until the restore finishes, so the
                        // shared-task check holds other jobs back meanwhile.
                        Syncrhonizer.Restore_Doctor_DB(mille_RRS, path).Wait();

                        serilogLogger.Dispose();
                        mille_RRS.Close();
                    }
                    aTimer.Enabled = false;
                    notifyIcon1.Icon = Properties.Resources.NewRRS;
                }
                catch (Exception ex)
                {
                    ShowBaloon("Attenzione", ex.Message);
                    MessageBox.Show(ex.Message, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            });

        }
        /// <summary>
        /// COM entry point for a synchro. Wait(0) takes the semaphore without blocking; it fails
        /// before Start has released it and while another doWork holds it, and the call then does
        /// nothing. InternaldoWork only launches the task, so the semaphore is held while the task
        /// is being set up, not while it runs.
        /// </summary>
        public void doWork(string userid, string MIlleDSN)
        {
            bool taken = false;
            try
            {
                taken = _semaphore.Wait(0);
                if (taken)
                    InternaldoWork(userid, MIlleDSN);
            }
            catch (Exception e) { throw e; }
            finally { if (taken) _semaphore.Release(); }

        }
        /// <summary>
        /// Prepares and launches a job on the shared task. A trailing |FORCED on userid marks the
        /// last synchro, and userid, MilleDSN and pa_medi are stored for later menu actions. Unless
        /// the call is forced, a new run is refused within 300 seconds of the end of the previous
        /// unforced run. The flags select one maintenance action; with none set, the full synchro
        /// runs.
        /// </summary>
        private static void InternaldoWork(string userid, string MilleDSN, bool force_synchro = false, bool GetDuplicatedPatients = false,
            bool DeleteTokenConcurrentSynchro = false, bool CheckPatientsOversize = false, bool ResetTime_Sincro = false, string DeleteToken = null)
        {
            try
            {
                if (task != null && !task.IsCompleted)
                {
                    return;
                }
                // A null or empty userid ends the call before any state changes.
                if (string.IsNullOrEmpty(userid)) return;

                bool last_synchro = false;
                // Example: "ABC1234|FORCED" becomes "ABC1234" with last_synchro true. The
                // throttles here and in StartAllineaNewRRS_CLOUD are then bypassed, and guests are
                // deleted locally after their final synchro.
                if (userid.EndsWith("|FORCED"))
                {
                    userid = userid.Remove(userid.Length - "|FORCED".Length); last_synchro = true;
                }

                SyncRRS_New.userid = userid;
                SyncRRS_New.MilleDSN = MilleDSN;
                pa_medi = "";
                // Same decoding as in NewRRSDownloadPatients. A piece that is not hex throws
                // FormatException, which leaves this method before any task is started.
                if (userid.Length == 7)
                {
                    pa_medi = userid;
                }
                else
                {
                    foreach (string s in SplitByTwo(userid))
                    {
                        int i = Convert.ToInt32(s, 16);
                        string pa = char.ConvertFromUtf32(i);
                        pa_medi = pa_medi + ((char)i).ToString();
                    }
                }

                // Every call that passes the userid check enables the start entry, even when the
                // throttle below then returns.
                notifyIcon1.ContextMenuStrip.Items[3].Enabled = true;
                int MAX_DIFFERENCE_TIMING = 300;
                // milliseconds holds elapsed seconds. With startTime 200 seconds ago and no
                // forcing flag, 200 < 300 and the call returns without starting a job.
                double milliseconds = (DateTime.Now - startTime).TotalSeconds;
                if (!last_synchro && !force_synchro && milliseconds < MAX_DIFFERENCE_TIMING)
                {
                    return;
                }
                // Only the first set flag runs, in this order: duplicates, token type 9,
                // DeleteToken, size analysis, time_sincro reset. With none set, the portable
                // alignment runs before the cloud synchro.
                task = Task.Run(() =>
                {
                    try
                    {
                        _viewSynchro.count_records(0);
                        _viewSynchro.set_label_description("Connessione in corso...");
                        _viewSynchro.set_label_text("Lettura dei parametri di funzionamento dal CLOUD");

                        _viewSynchro.set_view_name($"Avvio sincronizzazione CLOUD");
                        if (GetDuplicatedPatients) getDuplicatedPatients(MilleDSN, _viewSynchro);
                        else if (DeleteTokenConcurrentSynchro) deleteToken("9", _viewSynchro);
                        else if (!string.IsNullOrEmpty(DeleteToken)) deleteToken(DeleteToken, _viewSynchro);
                        else if (CheckPatientsOversize) checkPatientsSize(MilleDSN, _viewSynchro);
                        else if (ResetTime_Sincro) resetTime_Sincro(MilleDSN, _viewSynchro);
                        else
                        {
                            StartAllineaModalitàPortatile(MilleDSN, _viewSynchro);
                            StartAllineaNewRRS_CLOUD(MilleDSN, _viewSynchro, force_synchro, last_synchro);
                        }

                        // The form is hidden only when the work returns normally. The finally
                        // clause after this sets startTime only for unforced runs, so forced and
                        // last synchros neither wait for the throttle nor push it back.
                        if (_viewSynchro.InvokeRequired) _viewSynchro.Invoke((System.Action)(() => _viewSynchro.Hide()));
                        else _viewSynchro.Hide();
                    }
                    catch (Exception EX) { throw EX; }
                    finally { if (!last_synchro && !force_synchro) { startTime = DateTime.Now; } }
                });
            }
            catch (Exception e) { throw e; }
        }


        /// <summary>
        /// Counts duplicated patients for pa_medi in the database named by SyncMLCredential. After
        /// a Yes, it runs the same search again with its last argument true to correct them, and
        /// reports a result of -1 as a concurrent synchro for that doctor. No or Cancel open the
        /// current monthly log in Notepad when it exists.
        /// </summary>
        private static void getDuplicatedPatients(string SyncMLCredential, FormSynchro viewSynchro)
        {
            try
            {
                aTimer.Enabled = true;
                string MilleConnectionString = $"{GenericUtils.GetParamsFromDnsName(SyncMLCredential).ConnectionString()}";
                notifyIcon1.Visible = true;
                using (var local = new NpgsqlConnection(MilleConnectionString))
                {
                    local.Open();
                    LogEventLevel log_level = getLogLevel();
                    // The log is <pa_medi>_duplicated_patients.log in the log folder, with pa_medi
                    // passed through Tools.SanitizeFileName; the other maintenance logs are named
                    // the same way.
                    string log = $"{Tools.getMillewinPath()}log\\{Tools.SanitizeFileName(pa_medi)}_duplicated_patients.log";
                    Serilog.Core.Logger logger = new LoggerConfiguration().
                        WriteTo.File(log, log_level, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1024 * 1024, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5, hooks: filePathHook).
                        CreateLogger();
                    logger.Information($"{Tools.getMillewinPath()}log\\{Tools.SanitizeFileName(pa_medi)}_duplicated_patients.log Loglevel = {log_level}");
                    logger.Dispose();

                    var logger2 = new LoggerConfiguration()
                        .MinimumLevel.Is(log_level).WriteTo.File(log, log_level, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1024 * 1024, shared: true, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5).
                        CreateLogger();
                    logger2.Information($"Marco {Tools.getMillewinPath()}log\\{Tools.SanitizeFileName(pa_medi)}_duplicated_patients.log Loglevel = {log_level}");


                    ILogger log1 = new LoggerFactory().AddSerilog(logger2).CreateLogger<Logger>();
                    log1.LogInformation("Logger source: " + log);

                    if (MillewinDB.GetIstance() == null)
                    {
                        MillewinDB.GetIstance(local, new view(), log1);
                    }
                    MilleRRS mille_RRS = new MilleRRS(local, false);
                    if (mille_RRS.isEnabled() == false)
                    {
                        MessageBox.Show("Impossibile aprire il db locale", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    mille_RRS.set_logger(log1);
                    log1.LogInformation($"Status: {mille_RRS.isEnabled()}");
                    Synchro upload_pa = new Synchro(log1, viewSynchro);
                    // .Result blocks until the count is ready; exceptions then surface wrapped in
                    // an AggregateException in the catch below.
                    long count = upload_pa.Search_Duplicated_Patients(mille_RRS, pa_medi, true, false).Result;
                    log1.LogInformation($"N°: {count} duplicated patients for {pa_medi} database: {local.Database}");
                    if (count == 0)
                    {
                        MessageBox.Show($"Nell'archivio analizzato non ci sono pazienti duplicati.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        DialogResult dialogResult = MessageBox.Show($"Nell'archivio analizzato sono stati individuati n° {count} pazienti duplicati.\r\nVuoi procedere con il fix dei pazienti duplicati ?", "Attenzione", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                        // Serilog's monthly rolling adds the year and month (yyyyMM) to the file
                        // name, so this rebuilds the name of the current month's file: six digits
                        // inserted before .log. Replace changes every ".log" in the path.
                        string lognew = log.Replace(".log", $"{DateTime.Now:yyyyMM}.log");
                        if (dialogResult == DialogResult.Yes)
                        {
                            count = upload_pa.Search_Duplicated_Patients(mille_RRS, pa_medi, true, true).Result;
                            if (count == -1)
                            {
                                MessageBox.Show($"Per il Medico selezionato c'è in corso una sincronizzazione, non è possibile procedere con il fix.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                log1.LogError($"Synchro concurrent for {pa_medi} database: {local.Database}");
                            }
                            else
                            {
                                log1.LogInformation($"N°: {count} fixed patients for {pa_medi} database: {local.Database}");
                            }
                        }
                        else
                        {
                            if (File.Exists(lognew))
                            {
                                Process.Start("notepad.exe", lognew);
                            }
                        }
                    }
                    logger2.Dispose();
                    mille_RRS.Close();
                }
                aTimer.Enabled = false;
                notifyIcon1.Icon = Properties.Resources.NewRRS;
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Errore in fase di ricerca dei pazienti duplicati: {ex.Message}", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Resets users.time_sincro to now_ts() for every user whose value is null, infinity,
        /// -infinity or later than now_ts(), then reports how many rows changed. It opens the
        /// database named by the static MilleDSN and refuses with a balloon while that is empty.
        /// </summary>
        private static void resetTime_Sincro(string SyncMLCredential, FormSynchro viewSynchro)
        {
            int recordsAffected = 0;
            if (string.IsNullOrEmpty(MilleDSN))
            {
                ShowBaloon("Attenzione avviso << NewRRS >>", "Non avendo sincronizzato non è possibile resettare time_sincro.");
                return;
            }
            try
            {
                aTimer.Enabled = true;
                string MilleConnectionString = $"{GenericUtils.GetParamsFromDnsName(MilleDSN).ConnectionString()}";
                notifyIcon1.Visible = true;
                using (var local = new NpgsqlConnection(MilleConnectionString))
                {
                    local.Open();
                    LogEventLevel log_level = getLogLevel();
                    string log = $"{Tools.getMillewinPath()}log\\{Tools.SanitizeFileName(pa_medi)}_Reset_Time_Sincro.log";
                    Serilog.Core.Logger logger = new LoggerConfiguration().
                        WriteTo.File(log, log_level, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1024 * 1024, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5, hooks: filePathHook).
                        CreateLogger();
                    logger.Information($"Loglevel = {log_level}");
                    logger.Dispose();

                    var logger2 = new LoggerConfiguration().
                        MinimumLevel.Is(log_level).WriteTo.File(log, log_level, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1024 * 1024, shared: true, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5).
                        CreateLogger();
                    ILogger log1 = new LoggerFactory().AddSerilog(logger2).CreateLogger<Logger>();

                    // StartAllineaNewRRS_CLOUD uses the same condition for a single user; here it
                    // applies to all users at once.
                    using (var cmd = new NpgsqlCommand("UPDATE users SET time_sincro = now_ts() WHERE time_sincro IS NULL OR time_sincro = 'infinity' OR time_sincro = '-infinity' OR time_sincro > now_ts();", local))
                    {
                        recordsAffected = cmd.ExecuteNonQuery();
                    }
                    log1.LogInformation($"Terminated reset time_sincro. N° of rows affected = {recordsAffected}");
                    logger2.Dispose();
                }
                aTimer.Enabled = false;
                notifyIcon1.Icon = Properties.Resources.NewRRS;
                MessageBox.Show($"N° {recordsAffected} Time_Sincro resettati", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Errore in fase di reset del time_sincro: {ex.Message}", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        /// <summary>
        /// Counts the patients of pa_medi whose emission reports Error = MaxSizeExceed or throws,
        /// trying one patient at a time while the progress form shows how many have been processed.
        /// Like the other maintenance jobs, it opens the static MilleDSN and refuses while that is
        /// empty.
        /// </summary>
        private static void checkPatientsSize(string SyncMLCredential, FormSynchro viewSynchro)
        {
            int n_monster = 0;
            if (string.IsNullOrEmpty(MilleDSN))
            {
                ShowBaloon("Attenzione avviso << NewRRS >>", "Non avendo sincronizzato non è possibile eliminare i token.");
                return;
            }
            try
            {
                aTimer.Enabled = true;
                string MilleConnectionString = $"{GenericUtils.GetParamsFromDnsName(MilleDSN).ConnectionString()}";
                notifyIcon1.Visible = true;
                using (var local = new NpgsqlConnection(MilleConnectionString))
                {
                    local.Open();
                    LogEventLevel log_level = getLogLevel();
                    string log = $"{Tools.getMillewinPath()}log\\{Tools.SanitizeFileName(pa_medi)}_Patients_Oversize.log";
                    Serilog.Core.Logger logger = new LoggerConfiguration().
                        WriteTo.File(log, log_level, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1024 * 1024, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5, hooks: filePathHook).
                        CreateLogger();
                    logger.Information($"Loglevel = {log_level}");
                    logger.Dispose();

                    var logger2 = new LoggerConfiguration().
                        MinimumLevel.Is(log_level).WriteTo.File(log, log_level, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1024 * 1024, shared: true, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5).
                        CreateLogger();
                    ILogger log1 = new LoggerFactory().AddSerilog(logger2).CreateLogger<Logger>();
                    if (MillewinDB.GetIstance() == null)
                    {
                        MillewinDB.GetIstance(local, new view(), log1);
                    }
                    MilleRRS mille_RRS = new MilleRRS(local, false);
                    if (mille_RRS.isEnabled() == false)
                    {
                        MessageBox.Show("Impossibile aprire il db locale", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    mille_RRS.set_logger(log1);
                    // get_rowid_of_records_changed receives table pazienti, pa_medi and a fixed
                    // time_rilascio. The keys of the returned Codes are the patients analysed
                    // below, and their count sets the progress range.
                    NewRRS.Box pars = new NewRRS.Box();
                    pars.Parameters["table"] = "pazienti";
                    pars.Parameters["time_rilascio"] = "1800-01-01 00:00:00-00:00";
                    pars.Parameters["pa_medi"] = pa_medi;
                    NewRRS.Box return_codes = mille_RRS.get_rowid_of_records_changed(pars).Result;

                    NewRRS.Box left_pa = new NewRRS.Box();
                    viewSynchro.set_label_text("Pazienti totali da analizzare:");
                    viewSynchro.set_view_name($"Analisi dei dati del medico {pa_medi}");
                    viewSynchro.set_label_description("Analisi pazienti in corso...");
                    viewSynchro.count_records(return_codes.Codes.Keys.Count);
                    int count = 1;
                    foreach (var code in return_codes.Codes.Keys)
                    {
                        try
                        {
                            // count starts at 1, so the bar shows the number of the patient
                            // currently being processed.
                            viewSynchro.set_value(count++);

                            // The box is cleared first so each emit_patients call sees only the
                            // current code; SyncPrescriptionsEnabled is set to yes on every call.
                            left_pa.Codes.Clear();
                            left_pa.Codes[code] = "";
                            left_pa.Parameters["SyncPrescriptionsEnabled"] = "yes";
                            var returnBox = mille_RRS.emit_patients(left_pa).Result;

                            if (returnBox.Parameters.ContainsKey("Error") && returnBox.Parameters["Error"] == "MaxSizeExceed")
                            {
                                n_monster++;
                            }
                        }
                        catch (Exception EX)
                        {
                            // A patient that throws is logged and counted with the oversize ones,
                            // and the loop moves on to the next patient.
                            log1.LogError($"Error in analyze patient: '{code}' : {EX.Message}");
                            n_monster++;
                        }
                    }
                    log1.LogInformation($"Terminated oversize patients search for {pa_medi} detected n°{n_monster} patients.");

                    logger2.Dispose();
                    mille_RRS.Close();
                }
                aTimer.Enabled = false;
                notifyIcon1.Icon = Properties.Resources.NewRRS;
                MessageBox.Show($"Ricerca conclusa, individuati n°{n_monster} pazienti", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Errore in fase di ricerca dei pazienti monster : {ex.Message}", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Deletes tokens of the given type for pa_medi through mille_RRS.delete_tokens with minuti
        /// "0", on the static MilleDSN. RecordsDeleted is optional in the reply; without it the log
        /// records 0.
        /// </summary>
        private static void deleteToken(string type, FormSynchro viewSynchro)
        {
            if (string.IsNullOrEmpty(MilleDSN))
            {
                ShowBaloon("Attenzione avviso << NewRRS >>", "Non avendo sincronizzato non è possibile eliminare i token.");
                return;
            }
            try
            {
                aTimer.Enabled = true;
                string MilleConnectionString = $"{GenericUtils.GetParamsFromDnsName(MilleDSN).ConnectionString()}";
                notifyIcon1.Visible = true;
                using (var local = new NpgsqlConnection(MilleConnectionString))
                {
                    local.Open();
                    LogEventLevel log_level = getLogLevel();
                    string log = $"{Tools.getMillewinPath()}log\\{Tools.SanitizeFileName(pa_medi)}_Delete_Tokens.log";
                    Serilog.Core.Logger logger = new LoggerConfiguration().
                        WriteTo.File(log, log_level, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1024 * 1024, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5, hooks: filePathHook).
                        CreateLogger();
                    logger.Information($"Loglevel = {log_level}");
                    logger.Dispose();

                    var logger2 = new LoggerConfiguration().
                        MinimumLevel.Is(log_level).WriteTo.File(log, log_level, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1024 * 1024, shared: true, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5).
                        CreateLogger();
                    ILogger log1 = new LoggerFactory().AddSerilog(logger2).CreateLogger<Logger>();
                    if (MillewinDB.GetIstance() == null)
                    {
                        MillewinDB.GetIstance(local, new view(), log1);
                    }
                    MilleRRS mille_RRS = new MilleRRS(local, false);
                    if (mille_RRS.isEnabled() == false)
                    {
                        MessageBox.Show("Impossibile aprire il db locale", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }
                    mille_RRS.set_logger(log1);

                    NewRRS.Box pars = new NewRRS.Box();
                    pars.Parameters["tipo"] = type;
                    pars.Parameters["minuti"] = "0";
                    pars.Parameters["info_id"] = pa_medi;
                    NewRRS.Box return_codes = mille_RRS.delete_tokens(pars).Result;
                    string n_tokens = "0";
                    if (return_codes.Parameters.ContainsKey("RecordsDeleted"))
                    {
                        n_tokens = return_codes.Parameters["RecordsDeleted"];
                    }
                    log1.LogInformation($"Token type: {type} for {pa_medi}, n° {n_tokens} deleted");

                    logger2.Dispose();
                    mille_RRS.Close();
                }
                aTimer.Enabled = false;
                notifyIcon1.Icon = Properties.Resources.NewRRS;
                MessageBox.Show($"Token di tipo '{type}' eliminati con successo.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Errore in fase di eliminazione dei token : {ex.Message}", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Shows a balloon form with a title and message on a thread-pool thread. Because it is
        /// async void, the caller never waits for it or sees its errors. Each call opens its own
        /// modal window, so several balloons can be on screen at once.
        /// </summary>
        private static async void ShowBaloon(string title, string msg)
        {
            await Task.Run(() =>
            {
                BaloonTip baloon = new BaloonTip();
                baloon.Text = title;
                baloon.richTextBox1.Text = msg;
                baloon.ShowDialog();
                baloon.BringToFront();
                baloon.Activate();
            });
        }
        /// <summary>
        /// Expects id_sincro values made of NoSync, one more character, and then a timestamp
        /// written as YYYYMMDDHH24MISS; SUBSTRING FROM 8 skips those first seven characters.
        /// Matching rows get the current time written as text in id_sincro.
        /// </summary>
        private static void Reset_NoSync_IdSincro(NpgsqlConnection local)
        {
            //Se c'è un NoSync che non è stato resettato per più di 24h lo resetta
            using (var cmd = new NpgsqlCommand(
                "UPDATE users SET id_sincro = TO_CHAR(NOW(), 'YYYY-MM-DD HH24:MI:SS') " +
                " WHERE " +
                " id_sincro LIKE 'NoSync%' AND " +
                " TO_TIMESTAMP( SUBSTRING(id_sincro FROM 8), 'YYYYMMDDHH24MISS') < NOW() - INTERVAL '24 hours';", local))
            {
                cmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Aligns pa_medi's data from the database named by SyncMLCredential into the main database
        /// from GenericUtils.MilleDbCnnString, when Tools.checkMPA allows it and the two differ.
        /// Stale NoSync id_sincro values are cleared on the target, then Synchro_Doctor copies
        /// source to target. Errors and early returns end only this method, so the cloud synchro
        /// that InternaldoWork runs next still runs.
        /// </summary>
        private static void StartAllineaModalitàPortatile(string SyncMLCredential, FormSynchro viewSynchro)
        {
            if (!Tools.checkMPA()) return;
            // A missing registry value counts as yes. The value is stored in the shared settings
            // before the comparisons below, so it is set even when no alignment happens.
            string NewRRS_Enabled_Synchro_Att_MPA = Tools.getValueFromReg("", "NewRRS_Enabled_Synchro_Att_MPA", null) ?? "yes";
            NewRRS.Settings.global.NEWRRS_ENABLED_SYNCHRO_ATT_MPA = NewRRS_Enabled_Synchro_Att_MPA;
            try
            {
                // There is nothing to align when both names refer to the same database; the second
                // test catches names that differ only in letter case.
                if (GenericUtils.MilleDbCnnString() == SyncMLCredential) return;

                if (GenericUtils.MilleDbCnnString().ToLower() == SyncMLCredential.ToLower()) return;

                aTimer.Enabled = true;

                DBConnectionParams source_params = GenericUtils.GetParamsFromDnsName(SyncMLCredential);
                DBConnectionParams target_params = GenericUtils.GetParamsFromDnsName(GenericUtils.MilleDbCnnString());

                string mfConnectionString = $"{source_params.ConnectionString()}";
                string mportConnectionString = $"{target_params.ConnectionString()}";
                notifyIcon1.Visible = true;
                using (var local = new NpgsqlConnection(mfConnectionString))
                {
                    local.Open();
                    // The target connection stays open until the outer using ends, after both
                    // MilleRRS objects have been closed.
                    using var target = new NpgsqlConnection(mportConnectionString);
                    target.Open();
                    LogEventLevel log_level = getLogLevel();
                    // The source log carries filePathHook, so logFile points at it, and
                    // MenuLog_Click derives the target log by replacing source with target.
                    string source = $"{Tools.getMillewinPath()}log/{pa_medi}_source_NMP.log";
                    Serilog.Core.Logger log1 = new LoggerConfiguration().
                        WriteTo.File(source, log_level, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1024 * 1024, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5, hooks: filePathHook).
                        CreateLogger();
                    log1.Information($"Loglevel = {log_level}");
                    log1.Dispose();

                    var logger2 = new LoggerConfiguration().
                        MinimumLevel.Is(log_level).WriteTo.File(source, log_level, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1024 * 1024, shared: true, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5).
                        CreateLogger();
                    ILogger logger1 = new LoggerFactory().AddSerilog(logger2, true).CreateLogger<Logger>();

                    string target_log = $"{Tools.getMillewinPath()}log/{pa_medi}_target_NMP.log";

                    var logger3 = new LoggerConfiguration().
                        MinimumLevel.Is(log_level).WriteTo.File(target_log, log_level, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1024 * 1024, shared: true, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5).
                        CreateLogger();
                    ILogger log2 = new LoggerFactory().AddSerilog(logger3).CreateLogger<Logger>();

                    if (MillewinDB.GetIstance() == null)
                    {
                        MillewinDB.GetIstance(local, viewSynchro, logger1);
                    }

                    MilleRRS mille_RRS = new MilleRRS(local, false);
                    if (mille_RRS.isEnabled() == false)
                    {
                        ShowBaloon("Attenzione errore << NewRRS >>", "StartAllineaModalitàPortatile: Impossibile aprire il db locale");
                        return;
                    }
                    MilleRRS mille_RRS_Port = new MilleRRS(target, true);
                    if (mille_RRS_Port.isEnabled() == false)
                    {
                        ShowBaloon("Attenzione errore << NewRRS >>", "StartAllineaModalitàPortatile: Impossibile aprire il db remoto");
                        return;
                    }

                    mille_RRS.set_logger(logger1);
                    mille_RRS_Port.set_logger(log2);

                    // Reset medici non sincronizzati da più di 24h
                    Reset_NoSync_IdSincro(target);

                    Synchro upload_pa = new Synchro(logger1, viewSynchro);
                    //procedi con l'allineamento
                    Synchro.synchro_type synchro_type = Synchro.synchro_type.NOT_DEFINED; //tipo di sincronizzazione NewRRS o NewRPTC, default NOT_DEFINED
                    // The first RRS argument is the source (the SyncMLCredential database) and the
                    // second the portable target; an empty string means success.
                    string iSyncError = upload_pa.Synchro_Doctor(pa_medi, mille_RRS, mille_RRS_Port, synchro_type, "Sincronizzazione modalità portatile del medico con codice: ").Result; 
                    if (iSyncError != "") { ShowBaloon("Attenzione errore << NewRRS >>", iSyncError); }

                    logger3.Dispose();
                    logger2.Dispose();
                    mille_RRS.Close();
                    mille_RRS_Port.Close();
                }
                aTimer.Enabled = false;
                notifyIcon1.Icon = Properties.Resources.NewRRS;
            }
            catch (Exception ex)
            {
                // The error path also stops the animation and restores the first icon before the
                // balloon appears.
                aTimer.Enabled = false;
                notifyIcon1.Icon = Properties.Resources.NewRRS;
                ShowBaloon("Attenzione errore << NewRRS >>", $"Errore in fase di sincronizzazione modalità portatile {ex.Message}");
            }
        }
        /// <summary>
        /// Synchronises with the cloud each doctor of the group whose owner is pa_medi. It stops
        /// early unless the owner's NewRRS_cloud_enabled option is true, then collects the enabled
        /// doctors with a recent access. For each one it checks credentials, claims its
        /// users.time_sincro row, opens a cloud client, runs Synchro_Doctor and then the doctor's
        /// guests. Per-doctor problems are reported and skipped; other exceptions end the whole run
        /// in the catch blocks at the bottom.
        /// </summary>
        private static void StartAllineaNewRRS_CLOUD(string MilleDSN, FormSynchro viewSynchro, bool force_synchro, bool last_synchro = false)
        {
            ILogger logger = null;
            RRS cloud_rrs = null;
            try
            {
                // Will hold pa_medi's tipo_utente. With 'T' the SQL does not filter on
                // time_accesso, though the loop still skips doctors without a recent access, and
                // only the owner and its NetMed doctors are synchronised. Any other value filters
                // in SQL and synchronises every collected doctor.
                string crypted_user_medi = "T";
                // Receives the text of inet_server_addr() for each doctor, which is passed to the
                // cloud client as "<MilleDSN>:<address>".
                string nomi_pass_cripted = "";

                aTimer.Enabled = true;

                string MilleConnectionString = $"{GenericUtils.GetParamsFromDnsName(MilleDSN).ConnectionString()}";
                notifyIcon1.Visible = true;
                using var local = new NpgsqlConnection(MilleConnectionString);
                local.Open();
                LogEventLevel log_level = getLogLevel();

                if (MillewinDB.GetIstance() == null)
                {
                    // A null logger is passed because no logger exists yet at this point.
                    MillewinDB.GetIstance(local, viewSynchro, null);
                }

                MilleRRS mille_RRS = new MilleRRS(local, false);
                if (mille_RRS.isEnabled() == false)
                {
                    ShowBaloon("Attenzione errore << NewRRS >>", "Errore in fase di sincronizzazione CLOUD Impossibile aprire il db locale");
                    return;
                }
                // With no row the option is missing and the run stops. Because || short-circuits,
                // GetString is not called on an empty reader. The option value is compared with
                // true ignoring case.
                using (var cmd = new NpgsqlCommand(
                    "SELECT uo.VALORE, u.tipo_utente FROM users u join user_opzioni uo on u.userid = uo.userid WHERE uo.opzione = 'NewRRS_cloud_enabled' AND uo.userid = @pa_medi", local))
                {
                    cmd.Parameters.AddWithValue("@pa_medi", pa_medi);
                    using (var reader = cmd.ExecuteReader())
                    {
                        reader.Read();
                        if (reader.HasRows == false || reader.GetString(0).ToLower() != "true")
                        {
                            aTimer.Enabled = false;
                            notifyIcon1.Icon = Properties.Resources.NewRRS;
                            return;
                        }
                        crypted_user_medi = reader.GetString(1);
                    }
                }

                // For a tipo_utente other than T, the SQL itself keeps only doctors with an access
                // in the last 6 months.
                string sql_condition = "1=1";
                if (crypted_user_medi != "T")
                {
                    sql_condition = "u.time_accesso > NOW() - INTERVAL '6 months'";
                }
                Dictionary<string, string> codici_fiscali = new Dictionary<string, string>();
                string nomi_pass_cript = string.Empty;
                // Selects doctors of the group (figure.ut_code = pa_medi) whose cloud option is
                // true and who are not marked as guests. The CASE in ORDER BY puts pa_medi first,
                // so NetMed is filled before any other doctor is tested against it.
                using (var cmd = new NpgsqlCommand(
                    $@"SELECT f.fi_medi, COALESCE(u.ut_cf,''), u.time_accesso FROM figure f JOIN users u ON f.fi_medi = u.userid join user_opzioni uo on f.fi_medi = uo.userid and uo.opzione = 'NewRRS_cloud_enabled'
                                        WHERE 
                                           ({sql_condition})  AND (lower(uo.valore) = 'true' and f.ut_code = @pa_medi AND COALESCE(u.sono_ospite, '') != 'S' )
                                        ORDER BY 
                                               CASE WHEN  f.fi_medi = @pa_medi THEN 0 ELSE 1  END,  f.fi_medi;", local))
                {
                    cmd.Parameters.AddWithValue("@pa_medi", pa_medi);
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            object tmp = reader.GetValue(2);
                            // A null time_accesso, or one older than 6 months, skips the doctor
                            // with a balloon naming its codice fiscale; both checks apply to every
                            // tipo_utente.
                            if (tmp == DBNull.Value)
                            {
                                ShowBaloon("Attenzione errore << NewRRS >>", $"Il medico col codice fiscale: {reader.GetString(1)} non ha mai effettuato l'accesso al Millewin, non è possibile procedere con la sincronizzazione.");
                                continue;
                            }
                            DateTime last_ut_accesso = (DateTime)tmp;
                            if (last_ut_accesso < DateTime.Now.AddMonths(-6))
                            {
                                ShowBaloon("Attenzione errore << NewRRS >>", $"Il medico col codice fiscale: {reader.GetString(1)} non ha effettuato l'accesso al Millewin più di sei mesi fa. Data ultimo accesso:{last_ut_accesso}, non è possibile procedere con la sincronizzazione.");
                                continue;
                            }
                            // The key is the doctor code and the value its codice fiscale, or an
                            // empty string when users.ut_cf is null.
                            codici_fiscali[reader.GetString(0)] = reader.GetString(1);
                        }
                    }
                }
                // For the last synchro of a T owner, only the owner is kept, with its codice
                // fiscale or an empty string if the owner was filtered out above.
                if (last_synchro && crypted_user_medi == "T")
                {
                    string ut_cf = string.Empty;
                    if (codici_fiscali.ContainsKey(pa_medi))
                    {
                        ut_cf = codici_fiscali[pa_medi];
                    }
                    codici_fiscali.Clear();
                    codici_fiscali[pa_medi] = ut_cf;
                }

                // An empty list only produces the warning; the loop below then does nothing and
                // the method ends normally.
                if (codici_fiscali.Count == 0)
                {
                    ShowBaloon("Attenzione errore << NewRRS >>", $"Errore in fase di sincronizzazione CLOUD controllare la tabella figure, non ci sono utenti titolari abilitati per NewRRS");
                }

                // True only for the exact registry value "yes"; the comparison is case-sensitive
                // here.
                bool SSO_attiva = "yes".Equals(Tools.getValueFromReg(string.Empty, "SSO_attiva", "no"));
                foreach (string medico in codici_fiscali.Keys)
                {
                    // For owners that are not T, every doctor is processed; for a T owner, only
                    // pa_medi itself and the doctors in NetMed. && binds tighter than ||, so the
                    // last test reads (NetMed != null && NetMed.Contains(medico)).
                    if (crypted_user_medi != "T" || medico == pa_medi || NetMed != null && NetMed.Contains(medico))
                    {
                        string source = $"{Tools.getMillewinPath()}log/{medico}_source_NCLOUD.log";

                        // Per-doctor two-stage logger writing to <medico>_source_NCLOUD.log. The
                        // same logger instance later becomes the doctor's ILogger for the cloud
                        // client and the synchro.
                        Serilog.Core.Logger logger2 = new LoggerConfiguration().
                            WriteTo.File(source, log_level, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 1024 * 1024 * 1024, rollingInterval: RollingInterval.Month, retainedFileCountLimit: 31, hooks: filePathHook).
                            CreateLogger();
                        logger2.Information($"Loglevel = {log_level}");
                        logger2.Dispose();
                        logger2 = new LoggerConfiguration().
                           MinimumLevel.Is(log_level).WriteTo.File(source, log_level, outputTemplate: "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}", fileSizeLimitBytes: 5 * 1024 * 1024, shared: true, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5).
                           CreateLogger();
                        logger = LoggerFactory.Create(builder => builder.AddSerilog(logger2, false)).CreateLogger<Logger>();

                        // Builds the stored cloud credential from PSSP_RRS_9 followed by
                        // PSSP_RRS_9_2 when that option exists; CONCAT turns a missing value into
                        // an empty string. The same row also returns inet_server_addr() as text.
                        using (var cmd = new NpgsqlCommand(
                            @"SELECT  CONCAT( (SELECT valore FROM user_opzioni WHERE opzione = 'PSSP_RRS_9' and userid = @medico), 
                                             (CASE WHEN (SELECT COUNT(*) FROM user_opzioni WHERE opzione = 'PSSP_RRS_9_2' and userid = @medico ) > 0 
                                             THEN (SELECT valore FROM user_opzioni WHERE opzione = 'PSSP_RRS_9_2'  and userid = @medico)   ELSE ''    END)   ) AS password_completa, inet_server_addr()::text;", local))
                        {
                            cmd.Parameters.AddWithValue("@medico", medico);
                            using (var reader = cmd.ExecuteReader())
                            {
                                reader.Read();
                                if (reader.HasRows)
                                {
                                    nomi_pass_cript = reader.GetString(0);
                                    nomi_pass_cripted = reader.GetString(1);
                                    // The reader is closed before cmd2 runs, because an Npgsql
                                    // connection can have only one open reader at a time.
                                    reader.Close();
                                    // Without SSO, a credential of exactly "||" is reported as not
                                    // set and the doctor is skipped. With SSO, the stored value is
                                    // not checked, because the owner's codice fiscale is used
                                    // instead.
                                    if (SSO_attiva == false && nomi_pass_cript == "||")
                                    {
                                        ShowBaloon("Attenzione errore << NewRRS >>", $"Il medico con codice medicina di gruppo: '{medico}' non ha le credenziali Cloud settate.");
                                        continue;
                                    }

                                    string abilitazione = string.Empty;
                                    string ut_nomepassword = string.Empty;
                                    // Reads the doctor's last synchro start (truncated to
                                    // milliseconds, with the fallback when null), abilitazione,
                                    // nomepass and the server's now(). The age check below uses
                                    // the server clock, not the client's.
                                    using (var cmd2 = new NpgsqlCommand("select date_trunc('milliseconds',  coalesce( time_sincro, '1800-01-01 00:00:00.000' )), abilitazione, nomepass, now() from users where userid = @userid", local))
                                    {
                                        cmd2.Parameters.AddWithValue("@userid", medico);
                                        using (var reader2 = cmd2.ExecuteReader())
                                        {
                                            reader2.Read();
                                            if (reader2.HasRows)
                                            {
                                                abilitazione = reader2.GetString(1);
                                                ut_nomepassword = reader2.GetString(2);
                                                DateTime Vecchia_Sincro = reader2.GetDateTime(0);
                                                DateTime now = reader2.GetDateTime(3);
                                                double milliseconds = (now - Vecchia_Sincro).TotalSeconds;
                                                // A time_sincro equal to DateTime.MaxValue or
                                                // MinValue, or in the future, is reset by the UPDATE
                                                // below for this user only, and the doctor is
                                                // skipped in this run; the next run then sees a
                                                // normal value.
                                                if (Vecchia_Sincro == DateTime.MaxValue || Vecchia_Sincro == DateTime.MinValue || Vecchia_Sincro > now)
                                                {
                                                    reader2.Close();
                                                    cmd2.CommandText = "UPDATE users SET time_sincro = now_ts() WHERE ( time_sincro IS NULL OR time_sincro = 'infinity' OR time_sincro = '-infinity' OR time_sincro > now_ts() ) AND userid = @userid";
                                                    int result = cmd2.ExecuteNonQuery();
                                                    logger.LogDebug($"Reset time_sincro {result} for userid {medico}.");
                                                    continue;
                                                }
                                                // Per-doctor throttle: a start less than
                                                // Settings.global.MAX_DIFFERENCE_TIMING seconds ago
                                                // skips the doctor unless the run is forced or a
                                                // last synchro.
                                                if (!last_synchro && !force_synchro && milliseconds < NewRRS.Settings.global.MAX_DIFFERENCE_TIMING)
                                                {
                                                    logger.LogDebug($"Last synchro start: {milliseconds} seconds ago, so skip synchronization.");
                                                    continue;
                                                }
                                                logger.LogInformation($"UserdId: {medico} Last synchro start: {milliseconds} seconds ago.");
                                                reader2.Close();
                                                logger.LogDebug(
                                                    $"UPDATE users SET  time_sincro = now_ts()  WHERE  userid = '{medico}' AND date_trunc('milliseconds',  coalesce( time_sincro, '1800-01-01 00:00:00.000' )) = '{Vecchia_Sincro.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)}'");
                                                // Claims the doctor optimistically: the UPDATE
                                                // matches only if time_sincro still equals the value
                                                // just read, say 12:00:00.123. If another client has
                                                // already moved it to its own start, zero rows
                                                // change and this client skips the doctor. Invariant
                                                // culture keeps the literal's format the same in
                                                // every locale.
                                                cmd2.CommandText =
                                                    $"UPDATE users SET  time_sincro = now_ts()  WHERE  userid = @userid AND date_trunc('milliseconds',  coalesce( time_sincro, '1800-01-01 00:00:00.000' ))  = '{Vecchia_Sincro.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)}'";
                                                int res = cmd2.ExecuteNonQuery();
                                                if (res == 0)
                                                {
                                                    logger.LogDebug($"Another client start synchronization for owner user {medico}.");
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                continue;
                                            }
                                        }
                                    }
                                    // Closes a client left over from an earlier doctor before a
                                    // new one is created, including after iterations that
                                    // continued after creating one.
                                    if (cloud_rrs != null) cloud_rrs.Close();
                                    try
                                    {
                                        string token = medico;
                                        // Passed as false for forced and last runs and as true
                                        // otherwise.
                                        bool checkSynchroTimeCloud = !(force_synchro || last_synchro);
                                        logger.LogDebug($"checkSynchroTimeCloud:{checkSynchroTimeCloud}");
                                        bool grpc_web = true;
                                        // With SSO, the owner's codice fiscale is the credential
                                        // for every doctor of the group, and the doctor is skipped
                                        // when the owner has none collected.
                                        if (SSO_attiva)
                                        {
                                            if (pa_medi == null || !codici_fiscali.ContainsKey(pa_medi))
                                            {
                                                logger.LogError($"StartAllineaCloud: pa_medi is {pa_medi} codici_fiscali.ContainsKey:{codici_fiscali.ContainsKey(pa_medi)}");
                                                continue;
                                            }
                                            string new_ut_cf = codici_fiscali[pa_medi];
                                            cloud_rrs = ClientLibNewRRS.ClientNewRRS.CreateInstance(ref token, new_ut_cf, grpc_web, logger, null, checkSynchroTimeCloud, $"{MilleDSN}:{nomi_pass_cripted}", pa_medi);
                                        }
                                        else
                                        {
                                            cloud_rrs = ClientLibNewRRS.ClientNewRRS.CreateInstance(ref token, nomi_pass_cript, grpc_web, logger, null, checkSynchroTimeCloud, $"{MilleDSN}:{nomi_pass_cripted}", pa_medi);
                                        }
                                        // controllo "medico di gruppo non valido"
                                        if (!NewRRS.Settings.global.NEWRRS_WHITELIST_MGCODES.Contains(medico) && !Tools.cc_valido(abilitazione, medico))
                                        {
                                            string prefisso = null;
                                            string ck_attuale = null;
                                            Tools.cc_prefisso(abilitazione, ref prefisso);
                                            string mg = medico.Substring(5, 1);
                                            Tools.cc_ckSum(prefisso + mg, ref ck_attuale);
                                            logger.LogError($"Attenzione errore << NewRRS >>", $"Il codice medicina di gruppo di '{ut_nomepassword}' non è valido, codice di abilitazione '{abilitazione}'. Codice medicina di gruppo sul DB Locale: '{medico}'. Contattare il servizio di assistenza.");
                                            ShowBaloon("Attenzione errore << NewRRS >>", $"Il codice medicina di gruppo di '{ut_nomepassword}' non è valido, codice di abilitazione '{abilitazione}'. Codice medicina di gruppo sul DB Locale: '{medico}'. Contattare il servizio di assistenza.");
                                            if (medico == pa_medi)
                                            {
                                                aTimer.Enabled = false;
                                                notifyIcon1.Icon = Properties.Resources.NewRRS;
                                                return;
                                            }
                                            continue;
                                        }
                                    }
                                    catch (Exception inEx)
                                    {
                                        // Expired, invalid or blocked credentials, matched
                                        // ignoring case in the message, delete the doctor's stored
                                        // PSSP_RRS_9 option and then go on to the checks below.
                                        if (inEx.Message.ToLower().Contains("password scaduta") || inEx.Message.ToLower().Contains("password invalida") || inEx.Message.ToLower().Contains("credenziali bloccate"))
                                        {
                                            ShowBaloon($"Avviso di << NewRRS >> per il medico {ut_nomepassword} userid: {medico}", inEx.Message.ToLower());
                                            using (var cmd3 = new NpgsqlCommand("DELETE FROM user_opzioni WHERE opzione = 'PSSP_RRS_9' and userid = @medico", local))
                                            {
                                                cmd3.Parameters.AddWithValue("@medico", medico);
                                                cmd3.ExecuteNonQuery();
                                            }
                                            logger.LogInformation($"Delete from user_opzioni invalid credential, userid:{medico}.");
                                        }
                                        // "Utente non autorizzato:" for a doctor other than the
                                        // owner skips that doctor. Every other error, including
                                        // the credential errors above, is rethrown and ends the
                                        // run.
                                        if (inEx.Message.StartsWith("Utente non autorizzato:") && medico != pa_medi)
                                        {
                                            continue;
                                        }

                                        throw inEx;
                                    }
                                }
                                else
                                {
                                    continue;
                                }
                            }
                        }
                        // cloud_rrs here is the client just created for this doctor; a null result
                        // is logged and the doctor is skipped.
                        if (cloud_rrs == null)
                        {
                            logger.LogError($"Impossibile connettersi al Cloud per il medico {medico}");
                            continue;
                        }

                        mille_RRS.set_logger(logger);
                        cloud_rrs.set_logger(logger);

                        // NetMed is loaded once per process from the cloud's get_user_netmed for
                        // the owner, the first time a T owner is synchronised. Later doctors, in
                        // this run and later ones, are tested against it.
                        if (crypted_user_medi == "T" && medico == pa_medi && NetMed == null)
                        {
                            NetMed = new List<string>();
                            NewRRS.Box netmed_pars = new NewRRS.Box();
                            netmed_pars.Parameters["pa_medi"] = medico;
                            foreach (string netmed_medico in cloud_rrs.get_user_netmed(netmed_pars).Result.Codes.Keys)
                            {
                                NetMed.Add(netmed_medico);
                            }
                        }

                        Synchro upload_pa = new Synchro(logger, viewSynchro);
                        //procedi con l'allineamento
                        Synchro.synchro_type synchro_type = Synchro.synchro_type.NOT_DEFINED; //tipo di sincronizzazione NewRRS o NewRPTC, default NOT_DEFINED
                        // Local database first, cloud second, with pa_medi as the group owner.
                        // "concurrent_synchronization" skips the doctor and its guests; any other
                        // non-empty result is shown, but the guests are still processed.
                        string iSyncError = upload_pa.Synchro_Doctor(medico, (RRS)mille_RRS, cloud_rrs, synchro_type, "Sincronizzazione CLOUD del ", pa_medi).Result;
                        if (iSyncError == "concurrent_synchronization")
                        {
                            continue;
                        }
                        if (iSyncError != "")
                        {
                            MessageBox.Show(iSyncError, "Attenzione");
                        }
                        NewRRS.Box pars = new NewRRS.Box();
                        NewRRS.Box return_codes1 = new NewRRS.Box();
                        pars.Parameters["sono_ospite"] = "S";
                        // Guests come from two lists: local users with sono_ospite S, and the
                        // cloud's list fetched without that filter and cached per doctor in
                        // dict_list_doctors. Only keys present in both lists are synchronised.
                        NewRRS.Box return_codes = mille_RRS.get_list_doctors(pars).Result;
                        if (return_codes.Parameters.Count >= 0)
                        {
                            if (!dict_list_doctors.ContainsKey(medico))
                            {
                                pars.Parameters.Remove("sono_ospite");
                                dict_list_doctors[medico] = cloud_rrs.get_list_doctors(pars).Result;
                            }
                            return_codes1 = dict_list_doctors[medico];

                        }
                        foreach (var ospite in return_codes.Parameters.Keys)
                        {
                            if (return_codes1.Parameters.ContainsKey(ospite))
                            {
                                // The guest claim works like the doctor claim above. It needs a
                                // non-null abilitazione and a figure row linking the guest to this
                                // doctor, and it measures the age against the client's
                                // DateTime.Now.
                                using (var cmd2 = new NpgsqlCommand("SELECT date_trunc('milliseconds',  coalesce( time_sincro, '1800-01-01 00:00:00.000' ))  FROM users u, figure f " +
                                    "   WHERE u.userid = f.fi_medi  AND u.abilitazione IS NOT NULL AND coalesce(u.sono_ospite, 'N') = 'S' AND   u.userid = @ospite AND f.ut_code  = @medico", local))
                                {
                                    cmd2.Parameters.AddWithValue("@ospite", ospite);
                                    cmd2.Parameters.AddWithValue("@medico", medico);
                                    using (var reader = cmd2.ExecuteReader())
                                    {
                                        reader.Read();
                                        if (reader.HasRows)
                                        {
                                            DateTime Vecchia_Sincro = reader.GetDateTime(0);
                                            DateTime now = DateTime.Now;
                                            double milliseconds = (now - Vecchia_Sincro).TotalSeconds;
                                            if (!last_synchro && !force_synchro && milliseconds < NewRRS.Settings.global.MAX_DIFFERENCE_TIMING)
                                            {
                                                continue;
                                            }
                                            reader.Close();
                                            logger.LogDebug(
                                                $"GUEST: UPDATE users SET  time_sincro = now_ts()  WHERE  userid = '{ospite}' AND  date_trunc('milliseconds',  coalesce( time_sincro, '1800-01-01 00:00:00.000' )) = '{Vecchia_Sincro.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)}'");
                                            // The parameters are cleared and only @ospite is added
                                            // back, because the UPDATE uses just that one.
                                            cmd2.Parameters.Clear();
                                            cmd2.Parameters.AddWithValue("@ospite", ospite);
                                            cmd2.CommandText =
                                                $"UPDATE users SET  time_sincro = now_ts()  WHERE  userid = @ospite AND  date_trunc('milliseconds',  coalesce( time_sincro, '1800-01-01 00:00:00.000' ))  = '{Vecchia_Sincro.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)}'";
                                            int res = cmd2.ExecuteNonQuery();
                                            if (res == 0)
                                            {
                                                logger.LogDebug($"Another client start synchronization for guest user {ospite}.");
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                }
                                iSyncError = upload_pa.Synchro_Guest_Doctor(ospite, mille_RRS, cloud_rrs, Synchro.synchro_type.NOT_DEFINED, last_synchro).Result;
                                if (last_synchro)
                                {
                                    iSyncError = upload_pa.Delete_Doctor(ospite, mille_RRS).Result;
                                }
                            }
                        }
                        // Normal end of a doctor: the client is closed and cleared so the next
                        // doctor starts with a new one.
                        cloud_rrs.Close();
                        cloud_rrs = null;
                        logger2.Dispose();
                    }
                    else
                    {
                        continue;
                    }
                }
                mille_RRS.Close();
                aTimer.Enabled = false;
                notifyIcon1.Icon = Properties.Resources.NewRRS;
            }
            catch (AggregateException ex)
            {
                // Blocking .Result and .Wait calls wrap failures in AggregateException.
                // ex.ToString() includes the inner exceptions, so the unavailable-cloud text is
                // found even when nested, and that case gives only a warning balloon. Anything
                // else logs the aggregate and each inner exception when a logger exists.
                if (ex.ToString().Contains("Servizi cloud al momento non disponibili."))
                {
                    if (logger != null)
                    {
                        logger.LogWarning("Servizi cloud al momento non disponibili.");
                    }
                    aTimer.Enabled = false;
                    notifyIcon1.Icon = Properties.Resources.NewRRS;

                    ShowBaloon("Avviso di << NewRRS >>", "Servizi cloud al momento non disponibili.");
                }
                else
                {
                    if (logger != null)
                    {
                        logger.LogError($"Errore in fase di sincronizzazione cloud {ex.ToString()}");
                    }
                    foreach (Exception exception in ex.InnerExceptions)
                    {
                        if (logger != null)
                        {
                            logger.LogError($"Eccezione: {exception.ToString()}");
                        }
                    }
                    aTimer.Enabled = false;
                    notifyIcon1.Icon = Properties.Resources.NewRRS;
                    ShowBaloon("Attenzione errore << NewRRS >>", $"Errore in fase di sincronizzazione cloud {ex.ToString()}");
                }
            }
            catch (Exception ex)
            {
                // logger is still null when the failure happens before the first doctor's logger
                // is created, so only the balloon reports it.
                if (logger != null)
                {
                    logger.LogError($"Errore in fase di sincronizzazione cloud {ex.ToString()}");
                }
                aTimer.Enabled = false;
                notifyIcon1.Icon = Properties.Resources.NewRRS;
                ShowBaloon("Attenzione errore << NewRRS >>", $"Errore in fase di sincronizzazione cloud {ex.ToString()}");
            }
        }

        /// <summary>
        /// Shows an empty modal form on a thread-pool thread; the caller returns without waiting.
        /// </summary>
        static async void ShowDialogAsync()
        {
            await Task.Run(() =>
            {
                System.Windows.Forms.Form f = new System.Windows.Forms.Form();
                f.ShowDialog();
            });
        }
        /// <summary>
        /// Nothing is released here; the COM lock is given back by the finalizer.
        /// </summary>
        public void Dispose()
        {
        }
        /// <summary>
        /// Called during COM registration. HelperMethods registers the type as a local,
        /// out-of-process server; errors are printed to the console and rethrown so that
        /// registration fails.
        /// </summary>
        [ComRegisterFunction, EditorBrowsable(EditorBrowsableState.Never)]
        public static void Register(Type t)
        {
            try
            {
                HelperMethods.RegasmRegisterLocalServer(t);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw e;
            }
        }
        /// <summary>
        /// Counterpart of Register that removes the local-server registration, with the same error
        /// handling.
        /// </summary>
        [ComUnregisterFunction, EditorBrowsable(EditorBrowsableState.Never)]
        public static void Unregister(Type t)
        {
            try
            {
                HelperMethods.RegasmUnregisterLocalServer(t);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                throw e;
            }
        }
        /// <summary>
        /// Adapts a raw window handle to IWin32Window so it can be passed where an owner window is
        /// expected, such as ShowDialog.
        /// </summary>
        public class WindowWrapper : IWin32Window
        {
            private readonly IntPtr _hwnd;
            public WindowWrapper(IntPtr handle)
            {
                _hwnd = handle;
            }
            public IntPtr Handle
            {
                get { return _hwnd; }
            }
        }
    }
}
