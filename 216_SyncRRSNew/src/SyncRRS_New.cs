/*
 * Runs database synchronization and maintenance jobs in the background for a COM-visible tray
 * component, and shows their progress on one shared FormSynchro window. The constructor builds the
 * tray icon, its menu, a 500 ms icon-animation timer and the form. Callers enter through doWork,
 * login, backup, restore or the menu. InternaldoWork decodes the userid into pa_medi, applies a
 * time throttle and starts one Task.Run job. That job either does a single maintenance action or
 * runs a portable-mode alignment followed by a cloud synchronization. Jobs open Npgsql
 * connections, create per-user Serilog loggers and pass MilleRRS and ClientNewRRS endpoints to
 * Synchro, while static fields carry state between calls.
 */
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting.Display;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using ClientLibNewRRS;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net.Security;
using System.Security.Cryptography;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Timers;
using System.Resources;
using Serilog.Configuration;
using Microsoft.Extensions.Logging;
using Serilog.Extensions.Logging;
using Serilog.Formatting.Json;
using System.Net.Security;
using System.Security.Cryptography;
using System.Timers;
using ClientLibNewRRS;

using System.IO;
using System.Net;
using System.Threading.Tasks;

using System.Xml;

using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using System.Data;
using System.Net;
using System.Net.Security;
using System.IO;

using System.Threading;
using System.Timers;
using CSharpVitamins;
using System;
using System.Data;
using Npgsql;
using System.Collections.Generic;
using System.Linq;

using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Net;

using Npgsql;
using System.Data;
using System.Timers;
using System.Globalization;
using Serilog;
using XmlReader = System.Xml.XmlReader;
using XmlNodeType = System.Xml.XmlNodeType;
using ILogger = Microsoft.Extensions.Logging.ILogger;
using System.Collections.Generic;
using Utility;
using NewRRS;

namespace SyncRRS_New
{
    /// <summary>
    /// ClassInterfaceType.None suppresses the generated class interface, so COM clients create the
    /// object through the ProgId and reach it through ISyncRRS_New, its default interface.
    /// </summary>
    [ComVisible(true)]
    [ProgId("SyncRRS_NewCom")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ISyncRRS_New))]
    public class SyncRRS_New : ISyncRRS_New, IDisposable
    {
        /// <summary>
        /// Connection parameters parsed from GenericUtils.MilleDbCnnString() in the constructor;
        /// restore opens its connection from these rather than from a caller-supplied DSN.
        /// </summary>
        private static DBConnectionParams _connectionParams;
        /// <summary>
        /// Owns notifyIcon1, which is created with this container so that Dispose removes the tray
        /// icon.
        /// </summary>
        private readonly IContainer components;
        public static System.Net.WebProxy Proxy;
        /// <summary>
        /// count is the current animation frame index, kept in 0..8 by OnTimedEvent.
        /// </summary>
        private NotifyIcon notifyIcon1; private int count;
        /// <summary>
        /// Path of the most recent log file opened by a sink that carries CaptureFilePathHook;
        /// MenuLog_Click opens it. It stays empty until a job writes its first Loglevel line.
        /// </summary>
        private static string logFile = "";
        /// <summary>
        /// Animation timer created in the constructor; jobs set Enabled true while they work and
        /// false when they end, and each tick while enabled swaps the tray icon frame.
        /// </summary>
        private static System.Timers.Timer aTimer = null;
        /// <summary>
        /// The one background job. Every entry point checks that it is null or completed
        /// before starting a new one, so a second request is dropped while a job is running.
        /// </summary>
        private static Task task = null;
        /// <summary>
        /// Userid from the latest doWork, DownloadPatients or menu call, with any "|FORCED" suffix
        /// removed. login may overwrite it from the users table, and login and backup pass it by
        /// ref to ClientNewRRS.CreateInstance, which can replace it.
        /// </summary>
        private static string userid = null;
        /// <summary>
        /// Doctor code derived from userid: a 7-character userid is used unchanged, and any other
        /// length is decoded as two hex digits per character. It is null until the first decode,
        /// which DownloadPatients checks, and it feeds queries, Box parameters and log file names.
        /// </summary>
        private static string pa_medi = null;
        /// <summary>
        /// DSN string from the latest call; deleteToken, checkPatientsSize and resetTime_Sincro
        /// refuse to run while it is null or empty, and the menu handlers pass it back into
        /// InternaldoWork.
        /// </summary>
        private static string MilleDSN = null;
        /// <summary>
        /// The one progress window shared by every job; jobs running on pool threads check
        /// InvokeRequired before calling Show and Hide.
        /// </summary>
        private static FormSynchro _viewSynchro = null;
        /// <summary>
        /// Doctor codes returned by client.get_user_netmed when the owner pa_medi syncs with ARO
        /// "T". It is filled once while null and kept for the life of the process, and it lets
        /// StartAllineaNewRRS_CLOUD include those network doctors.
        /// </summary>
        private static List<string> NetMed = null;
        private List<string> icon = new List<string>();
        /// <summary>
        /// Per-doctor cache of client.get_list_doctors results. It is filled the first time a
        /// doctor's guests are checked and reused on later runs of this instance without refresh.
        /// </summary>
        private Dictionary<string, NewRRS.Box> dict_list_doctors = new Dictionary<string, NewRRS.Box>();

        /// <summary>
        /// Serilog file hook that copies the path of each file its sink opens into the static
        /// logFile and returns the stream unchanged. Only the first, short-lived logger of each job
        /// is built with it.
        /// </summary>
        internal class CaptureFilePathHook : Serilog.Sinks.File.FileLifecycleHooks 
        {
            /// <summary>
            /// The file sink calls this each time it opens a file, including after a roll.
            /// </summary>
            public override Stream OnFileOpened(string path,
                Stream underlyingStream, Encoding encoding)
            {
                // path is the name Serilog actually opened, including any rolling suffix such as
                // yyyyMM, so logFile points at a real file even when the configured name differs.
                SyncRRS_New.logFile = path;
                return base.OnFileOpened(path, underlyingStream, encoding);
            }
        }

        /// <summary>
        /// Single hook instance, recreated by each constructor and shared by the first-stage
        /// loggers of every job.
        /// </summary>
        static Serilog.Sinks.File.FileLifecycleHooks filePathHook;
        /// <summary>
        /// Moment the last plain sync (neither forced nor last_synchro) finished in InternaldoWork.
        /// It starts as DateTime.MinValue, so the first call is never throttled.
        /// </summary>
        static DateTime startTime;
        /// <summary>
        /// Returns the Serilog level named by the value attribute of the first &lt;level&gt;
        /// element in LogCfg/NewRRS.log.xml under the Tools.getMillewinPath() folder. Only the
        /// exact upper-case strings INFORMATION, DEBUG, ERROR and WARNING are mapped. A missing
        /// file, malformed XML, a missing attribute (GetAttribute returns null) or any other text
        /// yields Information. The constructor uses it to decide on the debug menu, and each job
        /// uses it when building loggers.
        /// </summary>
        public static Serilog.Events.LogEventLevel getLogLevel()
        {
            Serilog.Events.LogEventLevel logLevel = Serilog.Events.LogEventLevel.Information;
            string LOG_LEVEL = "INFORMATION";

            try {
                // Carica il file XML
                using (XmlReader reader = XmlReader.Create(Tools.getMillewinPath() + "LogCfg/NewRRS.log.xml"))
                {
                    // Scans nodes in document order and stops at the first matching element, so
                    // later <level> elements are ignored.
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element && reader.Name == "level")
                        {
                            // Ottiene l'attributo "value"
                            LOG_LEVEL = reader.GetAttribute("value");
                            break; // Termina il ciclo una volta trovato l'elemento desiderato
                        }
                    }
                }
            } catch (Exception)
            {
                // Any read or parse failure falls back to the default level.
                LOG_LEVEL = "INFORMATION";
            }
            // Matching is case-sensitive: "Debug" or "VERBOSE" fall through and keep Information.
            switch (LOG_LEVEL)
            { case "INFORMATION": logLevel = Serilog.Events.LogEventLevel.Information; break;
                case "DEBUG": logLevel = Serilog.Events.LogEventLevel.Debug; break;
                case "ERROR": logLevel = Serilog.Events.LogEventLevel.Error; break;
                case "WARNING": logLevel = Serilog.Events.LogEventLevel.Warning; break;
            }
            return logLevel;
        }
        /// <summary>
        /// Exposes the shared background job so other code can wait on or inspect it; it is null
        /// before the first job starts.
        /// </summary>
        public static Task GetTask()
        {
            return task;
        }

        /// <summary>
        /// Returns the shared progress form created by the constructor; login, backup and restore
        /// capture it before starting their task.
        /// </summary>
        public static FormSynchro GetFormSynchro()
        {
            return _viewSynchro;
        }
        /// <summary>
        /// Handler of "Scarico pazienti". It passes nulls so DownloadPatients reuses pa_medi and
        /// MilleDSN from an earlier call. It does not look at task, so it can open while a job
        /// runs.
        /// </summary>
        private void GePatientsWindow_Click(object sender, EventArgs e)
        {

            DownloadPatients(null, null);
        }
        /// <summary>
        /// Handler of "Visualizza finestra Sincro"; with no running job it falls through to a
        /// balloon.
        /// </summary>
        private void MenuWindow_Click(object sender, EventArgs e)
        {
            // The window is shown only while a job is running.
            if (task != null)
            {
                // Controlla se il task è in corso
                if (!task.IsCompleted)
                {
                    // InvokeRequired is true when this thread does not own the form's handle;
                    // Invoke then runs Show synchronously on the owning thread.
                    if (_viewSynchro.InvokeRequired)
                    {
                        Action action = () => { _viewSynchro.Show(); };
                        _viewSynchro.Invoke(action);
                    }
                    else
                    {
                        _viewSynchro.Show();

                    }
                    return;
                }
            }

            ShowBaloon("Attenzione avviso << NewRRS >>", "Non ci sono sincronizzazioni in corso, impossibile visualizzare la finestra.");
               
        }
        /// <summary>
        /// Opens the last hooked log file in Notepad, then the file whose path has every "source"
        /// replaced by "target". That pairs the *_source_NMP.log and *_target_NMP.log files written
        /// by StartAllineaModalitàPortatile, and each file is opened only if it exists.
        /// </summary>
        private void MenuLog_Click(object sender, EventArgs e)
        {
            if (File.Exists(logFile))
            {
                Process.Start("notepad.exe", logFile);
            }

            string targetfile = logFile;
            targetfile = targetfile.Replace("source", "target");

            if (File.Exists(targetfile))
            {
                Process.Start("notepad.exe", targetfile);
            }
        }
        /// <summary>
        /// Shows the InfoBox modelessly with a fixed title; each click opens a new instance.
        /// </summary>
        private void MenuInfo_Click(object sender, EventArgs e)
        {
            InfoBox info = new InfoBox();
            info.Text = "NewRRS - <New Remote Replication System>";
            info.Show();
        }

        /// <summary>
        /// Debug menu action. When no job is running, it starts a forced InternaldoWork with
        /// GetDuplicatedPatients set, then shows the progress form whether or not a new job
        /// started. userid must already have been set by an earlier call, because InternaldoWork
        /// calls userid.EndsWith.
        /// </summary>
        private void GetDuplicatedPatients(object sender, EventArgs e)
        {
            if (task == null || task.IsCompleted)
            {
                // force_synchro true skips the MAX_DIFFERENCE_TIMING throttle in InternaldoWork.
                InternaldoWork(userid, MilleDSN, true, true);

            }

            // Controlla se è necessario eseguire l'azione sul thread della GUI
            if (_viewSynchro.InvokeRequired)
            {
                Action action = () => {  _viewSynchro.Show(); };
                _viewSynchro.Invoke(action);
            }
            else
            {
               _viewSynchro.Show();

            }
        }

        /// <summary>
        /// Debug menu action that starts the oversize analysis (the sixth positional flag,
        /// CheckPatientsOversize) as a forced job and shows the progress form.
        /// </summary>
        private void CheckPatientsOversize(object sender, EventArgs e)
        {
            if (task == null || task.IsCompleted)
            {
                InternaldoWork(userid, MilleDSN, true, false, false, true);

            }

            // Controlla se è necessario eseguire l'azione sul thread della GUI
            if (_viewSynchro.InvokeRequired)
            {
                Action action = () => { _viewSynchro.Show(); };
                _viewSynchro.Invoke(action);
            }
            else
            {
                _viewSynchro.Show();

            }
        }

        /// <summary>
        /// Debug menu action that starts the time_sincro reset (the seventh flag) as a forced job.
        /// The form is not shown here; resetTime_Sincro reports its count in a message box.
        /// </summary>
        private void ResetTime_Sincro(object sender, EventArgs e)
        {
            if (task == null || task.IsCompleted)
            {
                InternaldoWork(userid, MilleDSN, true, false, false, false, true);
            }
        }

        /// <summary>
        /// Debug menu action: the fifth flag makes the job call deleteToken("9").
        /// </summary>
        private void DeleteTokenConcurrentSynchro(object sender, EventArgs e)
        {
            if (task == null || task.IsCompleted)
            {
                InternaldoWork(userid, MilleDSN, true, false, true);
            }
        }

        /// <summary>
        /// Debug menu action bound to "Resetta token Agenda."; the DeleteToken argument "4" reaches
        /// deleteToken and is sent as the tipo parameter.
        /// </summary>
        private void DeleteTokenAgenda(object sender, EventArgs e)
        {
            if (task == null || task.IsCompleted)
            {
                InternaldoWork(userid, MilleDSN, true, false, false, false, false, "4");

            }

        }
        /// <summary>
        /// Same path as DeleteTokenAgenda with tipo "2", bound to the "Resetta token Pazienti."
        /// item.
        /// </summary>
        private void DeleteTokenPatients(object sender, EventArgs e)
        {
            if (task == null || task.IsCompleted)
            {
                InternaldoWork(userid, MilleDSN, true, false, false, false, false, "2");
            }
        }

        /// <summary>
        /// Same path with tipo "1", bound to the "Resetta token Titolare." item.
        /// </summary>
        private void DeleteTokenOwner(object sender, EventArgs e)
        {
            if (task == null || task.IsCompleted)
            {
                InternaldoWork(userid, MilleDSN, true, false, false, false, false, "1");
            }
        }
        /// <summary>
        /// Handler of "Avvia la Sincro". The item stays disabled until InternaldoWork has run once,
        /// so userid and MilleDSN are set before it can be clicked.
        /// </summary>
        private void MenuStartSynchro(object sender, EventArgs e)
        {
            if (task == null || task.IsCompleted)
            {
                // Only force_synchro is set, so the job runs the normal portable and cloud
                // alignment without the throttle and does not move startTime.
                InternaldoWork(userid, MilleDSN, true);

            }

            // Controlla se è necessario eseguire l'azione sul thread della GUI
            if (_viewSynchro.InvokeRequired)
            {
                Action action = () => { _viewSynchro.Show(); };
                _viewSynchro.Invoke(action);
            }
            else
            {
                _viewSynchro.Show();

            }
        }
        /// <summary>
        /// Toggles the check mark on the menu item at index 5 and copies the new state to
        /// NewRRS.Settings.global.CHECK; it is refused with a balloon while a job runs. Index 5 is
        /// whichever item the constructor added sixth: Info without the debug items, "Resetta token
        /// Titolare." with them.
        /// </summary>
        private void MenuStartCheck(object sender, EventArgs e)
        {
            if (task != null)
            {
                // Controlla se il task è in corso
                if (!task.IsCompleted)
                {

                    ShowBaloon("Attenzione avviso << NewRRS >>", "Sincronizzazione NewRRS in corso non è possibile modificare lo stato");
                    return;
                }
            }
            // Reads the current Checked value, negates it, writes it back to the item and then to
            // CHECK in one chained assignment.
            NewRRS.Settings.global.CHECK = ((ToolStripMenuItem)notifyIcon1.ContextMenuStrip.Items[5]).Checked = !((ToolStripMenuItem)notifyIcon1.ContextMenuStrip.Items[5]).Checked;

        }
        /// <summary>
        /// Builds the tray UI and the shared state, in an order that matters. The Npgsql switch is
        /// set before any connection is opened. The menu items are added in a fixed order because
        /// other code addresses them by index. The timer starts disabled, so the icon animates only
        /// while a job enables it.
        /// </summary>
        public SyncRRS_New()
        {
            // Abilita il supporto per l'ora legacy
            AppContext.SetSwitch("Npgsql.EnableLegacyTimestampBehavior", true);

            // Replaces the shared hook; all instances write through the same static logFile.
            filePathHook = new CaptureFilePathHook();
            // Parses the main database connection string once; restore later opens its connection
            // from it.
            _connectionParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());

            this.components = (IContainer)new Container();
            // Creating the icon through the container ties its lifetime to Dispose.
            this.notifyIcon1 = new NotifyIcon(this.components);
            this.notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS;
            this.notifyIcon1.Visible = true;
            notifyIcon1.Text = "NewRRS";


            this.notifyIcon1.BalloonTipShown += (sender, e) =>
            {
           
            };

            this.notifyIcon1.ContextMenuStrip = new ContextMenuStrip();
            // The insertion order fixes the indexes: 0 Scarico pazienti, 1 Visualizza finestra
            // Sincro, 2 Visualizza log, 3 Avvia la Sincro. Items[3] and Items[5] are addressed by
            // number elsewhere.
            this.notifyIcon1.ContextMenuStrip.Items.Add("Scarico pazienti", (System.Drawing.Image)null, new EventHandler(this.GePatientsWindow_Click));
            this.notifyIcon1.ContextMenuStrip.Items.Add("Visualizza finestra Sincro", (System.Drawing.Image)null, new EventHandler(this.MenuWindow_Click));
            this.notifyIcon1.ContextMenuStrip.Items.Add("Visualizza log", (System.Drawing.Image)null, new EventHandler(this.MenuLog_Click));
            this.notifyIcon1.ContextMenuStrip.Items.Add("Avvia la Sincro", (System.Drawing.Image)null, new EventHandler(this.MenuStartSynchro));

            // Debug items appear when the XML log level is DEBUG or the registry value "debug"
            // equals "yes" in any letter case; the registry default is "no".
            if (getLogLevel() == Serilog.Events.LogEventLevel.Debug || Tools.getValueFromReg(String.Empty, "debug", "no").ToLower() == "yes")
            {
                this.notifyIcon1.ContextMenuStrip.Items.Add("-");
                this.notifyIcon1.ContextMenuStrip.Items.Add("Resetta token Titolare.", (System.Drawing.Image)null, new EventHandler(this.DeleteTokenOwner));
                this.notifyIcon1.ContextMenuStrip.Items.Add("Resetta token Pazienti.", (System.Drawing.Image)null, new EventHandler(this.DeleteTokenPatients));
                this.notifyIcon1.ContextMenuStrip.Items.Add("Resetta token Agenda.", (System.Drawing.Image)null, new EventHandler(this.DeleteTokenAgenda));
                this.notifyIcon1.ContextMenuStrip.Items.Add("-");
                this.notifyIcon1.ContextMenuStrip.Items.Add("Resetta token sincro concorrenti.", (System.Drawing.Image)null, new EventHandler(this.DeleteTokenConcurrentSynchro));
                this.notifyIcon1.ContextMenuStrip.Items.Add("Mostra pazienti duplicati", (System.Drawing.Image)null, new EventHandler(this.GetDuplicatedPatients));
                this.notifyIcon1.ContextMenuStrip.Items.Add("Analizza dati dei pazienti.", (System.Drawing.Image)null, new EventHandler(this.CheckPatientsOversize));
                this.notifyIcon1.ContextMenuStrip.Items.Add("Resetta time_sincro in users.", (System.Drawing.Image)null, new EventHandler(this.ResetTime_Sincro));
            }
            // The separator and Info are added last in both layouts, so Info sits at index 5
            // without the debug items and at index 14 with them.
            this.notifyIcon1.ContextMenuStrip.Items.Add("-");
            this.notifyIcon1.ContextMenuStrip.Items.Add("Info", (System.Drawing.Image)null, new EventHandler(this.MenuInfo_Click));
            // The check margin makes the Checked state toggled by MenuStartCheck visible.
            this.notifyIcon1.ContextMenuStrip.ShowCheckMargin = true;
            // "Avvia la Sincro" starts disabled and is enabled by the first InternaldoWork call. The
            // index relies on the insertion order above.
            this.notifyIcon1.ContextMenuStrip.Items[3].Enabled = false;

                      
            // Nine frame names in the same ping-pong order OnTimedEvent uses: NewRRS up to
            // NewRRS6, then back through 4, 3 and 2.
            icon.Add("NewRRS.ico");
            icon.Add("NewRRS2.ico");
            icon.Add("NewRRS3.ico");
            icon.Add("NewRRS4.ico");
            icon.Add("NewRRS5.ico");
            icon.Add("NewRRS6.ico");
            icon.Add("NewRRS4.ico");
            icon.Add("NewRRS3.ico");
            icon.Add("NewRRS2.ico");

            // System.Timers.Timer raises Elapsed on a thread-pool thread, so OnTimedEvent runs off
            // the UI thread. At 500 ms per frame, the nine frames make a 4.5 s cycle.
            aTimer = new System.Timers.Timer();
            aTimer.Interval = 500;
            aTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
            // AutoReset keeps the timer firing until a job sets Enabled false.
            aTimer.AutoReset = true;
            aTimer.Enabled = false;


            // One shared form for all jobs; each constructor call replaces the static instance.
            _viewSynchro = new FormSynchro();
            _viewSynchro.exitAllow = false;

        }
        // Metodo chiamato ogni volta che il timer scatta
        private void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            // The frame sequence for count 0..8 is NewRRS, 2, 3, 4, 5, 6, 4, 3, 2, so the icon
            // ramps up and back down.
            if (count == 0) notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS;
            else if (count == 1) notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS2;
            else if (count == 2) notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS3;
            else if (count == 3) notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS4;
            else if (count == 4) notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS5;
            else if (count == 5) notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS6;
            else if (count == 6) notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS4;
            else if (count == 7) notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS3;
            else if (count == 8) notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS2;
            // Example: count 8 shows NewRRS2, becomes 9, and wraps to 0 on the next line, so the
            // next tick shows NewRRS again.
            count++;
            count %= 9;


        }
        /// <summary>
        /// Splits input into consecutive two-character chunks, the last one single when the length
        /// is odd. Example: "0A1B2" has length 5 and len = 3, giving "0A", "1B", "2". An empty
        /// string yields an empty array. It cuts a hex-encoded userid into byte pairs.
        /// </summary>
        static string[] SplitByTwo(string input)
        {
            // Calcola la lunghezza della stringa risultante
            int len = (input.Length + 1) / 2;

            // Crea un array per memorizzare le sottostringhe
            string[] result = new string[len];

            for (int i = 0; i < len; i++)
            {
                // Se la sottostringa è di lunghezza dispari, prendi solo il carattere rimanente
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
        /// Opens the patient download dialog for a doctor and returns the chosen patient code, or
        /// "" on cancel, failure or any exception. With both arguments supplied, it stores them as
        /// userid and MilleDSN and decodes pa_medi as InternaldoWork does, without "|FORCED"
        /// handling. With either one null, it reuses the stored pa_medi and MilleDSN. It does not
        /// check task, so it can run beside a background job.
        /// </summary>
        public String DownloadPatients(string userid = null, string SyncMLCredential = null)
        {

            try
            {
                // The wait cursor stays until FormDonwloadPatients has been constructed, then
                // returns to Default.
                Cursor.Current = Cursors.WaitCursor;

                // A missing argument means reuse the values left by the last call; pa_medi null
                // means nothing has been decoded yet.
                if (userid == null || SyncMLCredential == null)
                {
                    if (pa_medi == null)
                    {
                        ShowBaloon("Attenzione avviso << NewRRS >>", "Non avendo sincronizzato non è possibile scaricare i pazienti.");

                        return "";
                    }


                }
                else
                {
                    // Supplied arguments replace the stored userid and MilleDSN before the dialog
                    // opens, so later menu actions use them.
                    SyncRRS_New.userid = userid;
                    SyncRRS_New.MilleDSN = SyncMLCredential;

                    pa_medi = "";

                    // Decoding rule: a 7-character userid is already the code; otherwise each
                    // two-digit hex pair becomes one char. Example: "4F50" splits into "4F" and
                    // "50", which parse as 79 and 80 and give a two-character code.
                    if (userid.Length == 7)
                        pa_medi = userid;
                    else
                    {
                        // A non-hex pair makes Convert.ToInt32 throw FormatException, which the
                        // outer catch turns into a "" result.
                        foreach (string hex in SplitByTwo(userid))
                        {
                            // Converti il numero esadecimale nel carattere corrispondente
                            int decValue = Convert.ToInt32(hex, 16);

                            // Ottieni il carattere in UTF-32
                            string utf32Char = char.ConvertFromUtf32(decValue);
                            // Two hex digits give at most 255, so each pair maps to one char; a
                            // trailing single digit gives a char from 0 to 15.
                            pa_medi += ((char)decValue).ToString();

                        }
                    }

                }
                // FormDonwloadPatients receives the decoded code and the DSN. A codePatient
                // starting with "Error" after construction skips the dialog and leads to "".
                FormDonwloadPatients form = new FormDonwloadPatients(pa_medi, MilleDSN);
                Cursor.Current = Cursors.Default;
                if (!form.codePatient.StartsWith("Error"))
                {
                    // Only DialogResult.OK returns the code; any other close falls through to "".
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        return form.codePatient;
                    }
                }
            } catch (Exception)
            {
            }
            return "";
        }

        /// <summary>
        /// Returns "1" while the background job exists and has not completed, and "0"
        /// otherwise.
        /// </summary>
        public string getState()
        {
            string busy = "0";
            if (task != null)
            {
                // Controlla se il task è in corso
                if (!task.IsCompleted)
                {
                    busy = "1";
                }

            }
            return busy;
        }
        /// <summary>
        /// Encodes input as UTF-8 and writes each byte as two upper-case hex digits, the reverse of
        /// the pair decoding for characters that UTF-8 stores in one byte. Example: "AB" gives
        /// bytes 65 and 66, written as "4142". A two-byte character becomes four digits, which the
        /// decoder would turn into two separate chars.
        /// </summary>
        static string ConvertToUtf8HexString(string input)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(input);
            StringBuilder builder = new StringBuilder();

            foreach (byte b in bytes)
            {
                builder.Append(b.ToString("X2"));
            }

            return builder.ToString();
        }


        /// <summary>
        /// Starts a background sync for a user who signs in with username and password instead of a
        /// stored userid, and returns at once if a job is running. The job gets a JWT through
        /// SyncMLUtility, takes ut_cf from it and looks up the matching users row in the MilleDSN
        /// database. It then connects a ClientNewRRS with "username|pwd" and runs Synchro_Doctor,
        /// with the endpoint order depending on whether the lookup matched. Any exception inside
        /// the job is shown in a message box.
        /// </summary>
        public void login(string username, string pwd, string MilleDSN)
        {
            if (task != null)
            {
                // Controlla se il task è in corso, altrimenti esce
                if (!task.IsCompleted)
                {
                    return;
                }
            }

            // Recupera la form utilizzata per visualizzare la sincronizzazione
            FormSynchro viewSynchro = SyncRRS_New.GetFormSynchro();

            // Flag che indica se il chiamante non possiede un Userid valido 
            // es. SM che processa uno scontrino non ha l'accesso all'Aro
            bool UseridIsNull = true;
            // Avvio task per processo in background per la sincronizzazione
            task = Task.Run(() =>
            {
                // The catch below ends the job with a message box; the task itself then completes
                // normally, so getState goes back to "0".
                try
                {

                    // Loggers follow the two-stage pattern used by the jobs. A first logger
                    // carrying filePathHook writes one line and is disposed, so the hook records
                    // the path in logFile. A second logger on the same file, without the hook,
                    // then serves the run.
                    ILogger logger = null;
                    Serilog.Events.LogEventLevel LOG_LEVEL = SyncRRS_New.getLogLevel();
                    // One log file per username, in the log folder under the application base
                    // directory.
                    String logfilename_source = AppDomain.CurrentDomain.BaseDirectory + "/log/" + username + "_download_from_CLOUD.log";

                    // First stage: 1 GiB size limit and up to 31 retained files. Disposing it
                    // before the second stage opens releases the file.
                    Serilog.Core.Logger serilogLoggerSource = new Serilog.LoggerConfiguration().WriteTo.File(
                        logfilename_source,
                        LOG_LEVEL,
                        "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                         fileSizeLimitBytes: 1073741824, hooks: filePathHook,
                         buffered: false, retainedFileCountLimit: 31).CreateLogger();

                    // This single line records the level and makes the hook capture the path.
                    serilogLoggerSource.Information($"Loglevel = {LOG_LEVEL}");
                    serilogLoggerSource.Dispose();
                    // Second stage: MinimumLevel matches the sink level, with a 5 MiB limit and 5
                    // retained files. hooks: null leaves logFile as captured.
                    Serilog.Core.Logger serilogLoggerSource1 = new Serilog.LoggerConfiguration().MinimumLevel.Is(LOG_LEVEL).WriteTo.File(
                        logfilename_source,
                    LOG_LEVEL,
                        "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                         fileSizeLimitBytes: 5242880, hooks: null,
                         buffered: false, retainedFileCountLimit: 5).CreateLogger();

                    // Wraps the Serilog logger in a Microsoft.Extensions.Logging ILogger, the
                    // logger type passed to MilleRRS, ClientNewRRS and Synchro here.
                    logger = LoggerFactory.Create(builder =>
                    {
                        builder.AddSerilog(serilogLoggerSource1);
                    }).CreateLogger<Logger>();

                        // ut_cf is taken from the returned token. A null ut_cf is sent as DBNull
                        // below, and "= NULL" matches no row in SQL, so UseridIsNull then stays
                        // true.
                        String ut_cf = SyncMLUtility.getUt_CFFromToken(SyncMLUtility.GetTokenJWT(username, pwd, username, null));
                        logger.LogInformation(username + " CodiceFiscale = " + ut_cf);

                        ClientNewRRS client = null;
                        client = null;

                            // Starts the icon animation for the duration of the job.
                            SyncRRS_New.aTimer.Enabled = true;

                            // The MilleDSN parameter, not the static field, selects the local
                            // database here.
                            String connectionstring_local = GenericUtils.GetParamsFromDnsName(MilleDSN).ConnectionString();

                            this.notifyIcon1.Visible = true;

                            // The using disposes the local connection when the job ends or throws.
                            using (NpgsqlConnection localcnn = new NpgsqlConnection(connectionstring_local))
                            {
                                localcnn.Open();
                                // Only the first job that finds no MillewinDB instance passes its
                                // connection, form and logger to GetIstance; later jobs leave the
                                // existing instance as it is.
                                if (MillewinDB.GetIstance() == null)
                                {
                                    MillewinDB.GetIstance(localcnn, viewSynchro, logger);
                                }

                            // MilleRRS wraps the open connection with flag false; the remote
                            // endpoint in StartAllineaModalitàPortatile is built with true.
                            MilleRRS local = new MilleRRS(localcnn, false, logger);

                            

                            // If the local database is not enabled, the job ends after a balloon.
                            if (!local.isEnabled())
                            {
                             ShowBaloon("Attenzione errore << NewRRS >>", "Errore in fase di sincronizzazione CLOUD Impossibile aprire il db locale");
                                return;
                            }

                               
                            // Recupera il Credenziale di Millewin per l'userid
                            using (NpgsqlCommand cmd_users = new NpgsqlCommand("SELECT userid from users where ut_cf = @ut_cf", localcnn))
                            {
                                // (object)ut_cf ?? DBNull.Value sends SQL NULL for a null ut_cf.
                                cmd_users.Parameters.AddWithValue("@ut_cf", (object)ut_cf ?? DBNull.Value);
                                using (NpgsqlDataReader drusers = cmd_users.ExecuteReader(CommandBehavior.Default))
                                {

                                    // Only the first matching row is read; HasRows is true
                                    // whenever the query returned any row.
                                    drusers.Read();

                                    if (drusers.HasRows)
                                    {
                                      
                                        // A match sets the static userid from the local row and
                                        // selects the local-first branch below.
                                        UseridIsNull = false;
                                        // GetString throws if the userid column is NULL in that
                                        // row, which ends the job in the catch.
                                        SyncRRS_New.userid = drusers.GetString(0);

                                    }

                                }
                            }


                          
                            // userid here is the static field, passed by ref so CreateInstance can
                            // replace it. When no users row matched, it still holds the value left
                            // by an earlier call. The credential is username and password joined
                            // by '|'.
                            client = ClientNewRRS.CreateInstance(ref userid, username + "|" + pwd, true, logger);
                            

                            if (client == null)
                            {
                                logger.LogError("Impossibile connettersi al Cloud per il medico " + username);
                            }


                            DateTime ora_connessione_locale = DateTime.Now;

                                // Both endpoints log to this run's file.
                                local.set_logger(logger); // Assegnazione logger
                                
                                client.set_logger(logger); // Assegnazione logger

                                // Synchro reports progress on the shared form captured before the
                                // task started.
                                Synchro synchro = new Synchro(logger, viewSynchro);
                                Synchro.synchro_type sync_type = Synchro.synchro_type.NOT_DEFINED;
                                sync_type = Synchro.synchro_type.NOT_DEFINED;

                            // The two branches pass the cloud client and the local endpoint to
                            // Synchro_Doctor in opposite positions: client first when no local
                            // user matched, local first otherwise.
                            if (UseridIsNull)
                            {
                                // .Result blocks this pool thread until the sync finishes and
                                // wraps its exceptions in AggregateException.
                                _ = synchro.Synchro_Doctor(userid, client, local, sync_type, "Sincronizzazione CLOUD del ").Result;
                                // After the client-first sync, the matching users row gets
                                // time_accesso = NOW(). LIKE without wildcards in the value acts
                                // as an equality test.
                                using (NpgsqlCommand updateCommand = new NpgsqlCommand("UPDATE users SET time_accesso = NOW() WHERE userid LIKE @Userid", localcnn) )
                                {
                                    // Allows the update up to 120 seconds before Npgsql times it
                                    // out.
                                    updateCommand.CommandTimeout = 120;
                                    updateCommand.Parameters.AddWithValue("@Userid", userid);
                                    _ = updateCommand.ExecuteNonQuery();
                                }
                            }
                            else
                            {
                                _ = synchro.Synchro_Doctor(userid, local, client, sync_type, "Sincronizzazione CLOUD del ").Result;
                            }

                            // Closes the cloud client and the local endpoint before the using
                            // block disposes the connection.
                            client.Close();
                                client = null;

                                serilogLoggerSource.Dispose();

                                local.Close();
                            }

                        // Stops the animation and resets the tray icon to its first frame.
                        SyncRRS_New.aTimer.Enabled = false;

                        this.notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS;

                }
                catch (Exception ex)
                {
                    // Runs on the pool thread, so the message box is raised from there rather than
                    // from the UI thread.
                    MessageBox.Show(ex.Message, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            });

        }
        // Funzione per creare il backup del database in cloud
        // Paramentri:
        // - username: Nome utente Millewin
        // - pwd: password Millewin
        public void backup(string username, string pwd, string Path)
        {
            // Starts a background job that connects a ClientNewRRS with "username|pwd" and runs
            // Synchro.Backup_Doctor_DB for the static userid, passing username and Path. No local
            // database is opened. It returns at once if a job is running, and exceptions end in a
            // message box.
            if (task != null)
            {
                // Controlla se il task è in corso, altrimenti esce
                if (!task.IsCompleted)
                {
                    return;
                }
            }

            // Recupera la form utilizzata per visualizzare la sincronizzazione
            FormSynchro viewSynchro = SyncRRS_New.GetFormSynchro();

            // Avvio task per processo in background per la sincronizzazione
            task = Task.Run(() =>
            {
                try
                {

                    ILogger logger = null;
                    Serilog.Events.LogEventLevel LOG_LEVEL = SyncRRS_New.getLogLevel();
                    // Separate per-user log file for backups, built with the same two-stage
                    // pattern as login.
                    String logfilename_source = AppDomain.CurrentDomain.BaseDirectory + "/log/" + username + "_backup_from_CLOUD.log";

                    Serilog.Core.Logger serilogLoggerSource = new Serilog.LoggerConfiguration().WriteTo.File(
                        logfilename_source,
                        LOG_LEVEL,
                        "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                         fileSizeLimitBytes: 1073741824, hooks: filePathHook,
                         buffered: false, retainedFileCountLimit: 31).CreateLogger();

                    // Writing the level line makes the hook record this backup log as logFile.
                    serilogLoggerSource.Information($"Loglevel = {LOG_LEVEL}");
                    serilogLoggerSource.Dispose();
                    // Second stage without hooks: 5 MiB limit and 5 retained files.
                    Serilog.Core.Logger serilogLoggerSource1 = new Serilog.LoggerConfiguration().MinimumLevel.Is(LOG_LEVEL).WriteTo.File(
                        logfilename_source,
                         LOG_LEVEL,
                        "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                         fileSizeLimitBytes: 5242880,
                         buffered: false, retainedFileCountLimit: 5).CreateLogger();

                    logger = LoggerFactory.Create(builder =>
                    {
                        builder.AddSerilog(serilogLoggerSource1);
                    }).CreateLogger<Logger>();


                        String ut_cf = SyncMLUtility.getUt_CFFromToken(SyncMLUtility.GetTokenJWT(username, pwd, username, null));
                        logger.LogInformation(username + " CodiceFiscale = " + ut_cf);

                        ClientNewRRS client = null;
                        client = null;

                        SyncRRS_New.aTimer.Enabled = true;

                        this.notifyIcon1.Visible = true;

                        // The userid passed by ref is the static field, which CreateInstance may
                        // overwrite before Backup_Doctor_DB reads it.
                        client = ClientNewRRS.CreateInstance(ref userid, username + "|" + pwd, true, logger);


                        if (client == null)
                        {
                            logger.LogError("Impossibile connettersi al Cloud per il medico " + username);
                        }

                        DateTime ora_connessione_locale = DateTime.Now;

                        client.set_logger(logger); // Assegnazione logger

                        // Backup progress goes to the shared form.
                        Synchro synchro = new Synchro(logger, viewSynchro);

                        // Blocks until the backup completes; failures surface as
                        // AggregateException in the catch below.
                        _ = synchro.Backup_Doctor_DB(userid, client, username, Path).Result;
                        
                        client.Close();
                        client = null;

                        serilogLoggerSource.Dispose();

                        // Stops the animation started at the top of the job.
                        SyncRRS_New.aTimer.Enabled = false;

                        this.notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS;


                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            });

        }
        // Funzione per effettiare la restore dei dati da file cmp
        public void restore(string Path)
        {
            // Starts a background job that restores data from Path through
            // Synchro.Restore_Doctor_DB on the main database opened from _connectionParams. It
            // returns at once if a job is running, and it does not enable the icon animation.
            if (task != null)
            {
                // Controlla se il task è in corso, altrimenti esce
                if (!task.IsCompleted)
                {
                    return;
                }
            }

            // Recupera la form utilizzata per visualizzare la sincronizzazione
            FormSynchro viewSynchro = SyncRRS_New.GetFormSynchro();

            // Avvio task per processo in background per la sincronizzazione
            task = Task.Run(() =>
            {
                try
                {

                    Serilog.Events.LogEventLevel LOG_LEVEL = SyncRRS_New.getLogLevel();
                    // The log file name embeds the Path argument as given, between "restore_from_"
                    // and ".log".
                    String logfilename_source = AppDomain.CurrentDomain.BaseDirectory + "/log/restore_from_" + Path + ".log";

                    // Monthly rolling adds a yyyyMM suffix to the file name; the hook captures
                    // that real name.
                    Serilog.Core.Logger serilogLoggerSource = new Serilog.LoggerConfiguration().WriteTo.File(
                        logfilename_source,
                        LOG_LEVEL,
                        "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                         fileSizeLimitBytes: 1073741824, hooks: filePathHook,
                         buffered: false, rollingInterval: RollingInterval.Month, retainedFileCountLimit: 31).CreateLogger();

                    serilogLoggerSource.Information($"Loglevel = {LOG_LEVEL}");
                    serilogLoggerSource.Dispose();
                    // shared: true lets other processes write the same file, and
                    // rollOnFileSizeLimit starts a new file at 5 MiB instead of stopping writes.
                    Serilog.Core.Logger serilogLoggerSource1 = new Serilog.LoggerConfiguration().MinimumLevel.Is(LOG_LEVEL).WriteTo.File(
                        logfilename_source,
                         LOG_LEVEL,
                        "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                         fileSizeLimitBytes: 5242880, 
                         buffered: false, shared: true, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5).CreateLogger();

                   ILogger<Logger> logger = LoggerFactory.Create(builder =>
                    {
                        builder.AddSerilog(serilogLoggerSource1);
                    }).CreateLogger<Logger>();

                    DateTime ora_start = DateTime.Now;

                    Synchro synchro = new Synchro(logger, viewSynchro);
                    // the restore runs on the main database (as 112's Restore)
                    var local = new NpgsqlConnection(_connectionParams.ConnectionString()); local.Open();
                    // If this job is the first to create the MillewinDB instance, the instance
                    // gets a new view() instead of the progress form.
                    if (MillewinDB.GetIstance() == null) MillewinDB.GetIstance(local, new view(), logger);
                    // MilleRRS wraps the main connection with the same false flag used for local
                    // endpoints elsewhere.
                    _ = synchro.Restore_Doctor_DB(new MilleRRS(local, false, logger), Path).Result;

                    // Disposes the run's logger, flushing it, once the restore returns.
                    serilogLoggerSource1.Dispose();

                    SyncRRS_New.aTimer.Enabled = false;

                    this.notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS;


                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            });
        }
        /// <summary>
        /// COM entry point for a normal throttled synchronization. userid is a 7-character code or
        /// its hex form, optionally followed by "|FORCED". That suffix bypasses the throttle and,
        /// for an ARO "T" owner, limits the cloud pass to that doctor.
        /// </summary>
        public void doWork(string userid, string MIlleDSN)
        {
            InternaldoWork(userid, MIlleDSN);
        }
        /// <summary>
        /// Shared entry for doWork and the menu actions. It strips "|FORCED", drops the call if a
        /// job is running, stores userid, DSN and the decoded pa_medi, and enables "Avvia la
        /// Sincro". Unless forced, it returns when fewer than MAX_DIFFERENCE_TIMING seconds have
        /// passed since startTime. Otherwise the job runs exactly one flagged maintenance action
        /// or, with no flag, the portable then the cloud alignment, and hides the form. Decoding
        /// runs on the calling thread, so a non-hex userid throws to the caller.
        /// </summary>
        private void InternaldoWork(string userid, string MIlleDSN, bool force_synchro = false, bool GetDuplicatedPatients = false, bool DeleteTokenConcurrentSynchro = false, bool CheckPatientsOversize = false, bool ResetTime_Sincro = false, string DeleteToken = null)
        {
            

            bool last_synchro = false;
            // Example: "ABC1234|FORCED" becomes "ABC1234" with last_synchro true; "|FORCED" is 7
            // characters, the amount removed. A null userid throws here.
            if ( userid.EndsWith("|FORCED"))
            {
                userid = userid.Remove(userid.Length - "|FORCED".Length);
                last_synchro=true;
                

            }
            // A call that arrives while a job is running is dropped before the statics are set, so
            // the running job keeps its userid, MilleDSN and pa_medi.
            if (task != null)
            {
                // Controlla se il task è in corso, altrimenti esce
                if (!task.IsCompleted)
                {
                    return;
                }

            }
            // The statics are stored before the throttle check, so a throttled call still updates
            // the values the menu actions reuse.
            SyncRRS_New.userid = userid;
            SyncRRS_New.MilleDSN = MIlleDSN;

            pa_medi = "";

            // Same decoding as DownloadPatients: length 7 is used as-is, and anything else is read
            // as hex pairs.
            if (userid.Length == 7)
                pa_medi = userid;
            else
            {
                foreach (string hex in SplitByTwo(userid))
                {
                    // Converti il numero esadecimale nel carattere corrispondente
                    int decValue = Convert.ToInt32(hex, 16);

                    // Ottieni il carattere in UTF-32
                    string utf32Char = char.ConvertFromUtf32(decValue);
                    pa_medi += ((char)decValue).ToString();

                }
            }

            // Enables the "Avvia la Sincro" item, index 3 in the constructor's order.
            this.notifyIcon1.ContextMenuStrip.Items[3].Enabled = true;


            // MAX_DIFFERENCE_TIMING is in seconds and is compared with TotalSeconds below.
            int MIN = NewRRS.Settings.global.MAX_DIFFERENCE_TIMING;

            double different_time = (DateTime.Now - startTime).TotalSeconds;
            // Example: with MIN = 300 and the last plain sync finished 180 s ago, 180 < 300, so
            // the call returns without a job. last_synchro or force_synchro skip this test.
            if (!last_synchro && !force_synchro && different_time < MIN) return;


            // The job has no catch of its own; each action called below wraps its main work in its
            // own try/catch and reports through message boxes or balloons.
            task = Task.Run(() =>
            {
                // Resets the progress form's counter and labels before any action, so it does not
                // show the previous job's values.
                _viewSynchro.count_records(0);
                _viewSynchro.set_label_description("Connessione in corso...");
                _viewSynchro.set_label_text("Lettura dei parametri di funzionamento dal CLOUD");
                _viewSynchro.set_view_name("Avvio sincronizzazione CLOUD");
                // Flags are tested in a fixed priority: duplicates, concurrent-token delete,
                // DeleteToken, oversize check, time_sincro reset, then the normal alignment.
                if (GetDuplicatedPatients)
                {
                    // This action connects with the MIlleDSN argument. deleteToken,
                    // checkPatientsSize and resetTime_Sincro read the static MilleDSN, which was
                    // set to the same value above.
                    getDuplicatedPatients(MIlleDSN, _viewSynchro);

                }
                else if (DeleteTokenConcurrentSynchro)
                {
                    // Type "9" is the token kind tied to the "Resetta token sincro concorrenti."
                    // menu item that sets this flag.
                    deleteToken("9", _viewSynchro);

                }
                else if(!string.IsNullOrEmpty(DeleteToken))
                {
                    deleteToken(DeleteToken, _viewSynchro);

                }
                else if (CheckPatientsOversize)
                {
                    checkPatientsSize(MIlleDSN, _viewSynchro);

                }
                else if (ResetTime_Sincro)
                {
                    resetTime_Sincro(MIlleDSN, _viewSynchro);

                }
                else
                {
                    // The portable-mode alignment runs first and the cloud pass second, on the
                    // same pool thread.
                    StartAllineaModalitàPortatile(MIlleDSN, _viewSynchro);
                    // force_synchro and last_synchro reach the cloud pass, where they also bypass
                    // the per-doctor time_sincro throttle.
                    StartAllineaNewRRS_CLOUD(MIlleDSN, _viewSynchro, force_synchro, last_synchro);
                    // Only plain runs move startTime, so forced or last_synchro runs do not
                    // restart the throttle window.
                    if (!last_synchro && !force_synchro)
                    {
                        startTime = DateTime.Now;
                    }
                }

                // Controlla se è necessario eseguire l'azione sul thread della GUI
                if (_viewSynchro.InvokeRequired)
                {
                    // The job runs on a pool thread, so Hide is marshaled to the form's thread
                    // when required.
                    Action action = () => { _viewSynchro.Hide(); };
                    _viewSynchro.Invoke(action);
                }
                else
                {
                    _viewSynchro.Hide();

                }
            });

        }

        /// <summary>
        /// Counts the duplicated patients of pa_medi in the database named by SyncMLCredential and,
        /// if the user answers Yes, runs a second pass. It opens the connection, builds a two-stage
        /// logger on log\&lt;pa_medi&gt;_duplicated_patients.log and sets up the MillewinDB
        /// instance if needed. It then calls Synchro.Search_Duplicated_Patients with the last
        /// argument false to count, and again with true after confirmation. Results and errors are
        /// shown in message boxes.
        /// </summary>
        private void getDuplicatedPatients(string SyncMLCredential, FormSynchro viewSynchro)
        {
            try
            {

                // The animation covers the whole action, including the time the confirmation box
                // is open.
                aTimer.Enabled = true;

                // Unlike the other maintenance actions, the connection comes from the
                // SyncMLCredential argument.
                String connectionstring_local = GenericUtils.GetParamsFromDnsName(SyncMLCredential).ConnectionString();


                this.notifyIcon1.Visible = true;

                using (NpgsqlConnection localcnn = new NpgsqlConnection(connectionstring_local))
                {
                    localcnn.Open();


                    Serilog.Events.LogEventLevel LOG_LEVEL = getLogLevel();

                    // pa_medi can contain any character decoded from hex, so it goes through
                    // Tools.SanitizeFileName before forming a file name.
                    String logfilename_source = AppDomain.CurrentDomain.BaseDirectory + "log\\" + Tools.SanitizeFileName(pa_medi) + "_duplicated_patients.log";

                    // First stage with the hook: 1 MiB limit, monthly and size rolling; it logs
                    // the file path and level once.
                    Serilog.Core.Logger serilogLoggerSource = new Serilog.LoggerConfiguration().WriteTo.File(

                       logfilename_source,
                    LOG_LEVEL,
                        "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                         fileSizeLimitBytes: 1048576, hooks: filePathHook,
                         buffered: false, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5).CreateLogger();
                    serilogLoggerSource.Information($"{AppDomain.CurrentDomain.BaseDirectory}log\\{ Tools.SanitizeFileName(pa_medi)}_duplicated_patients.log Loglevel = {LOG_LEVEL}");

                    serilogLoggerSource.Dispose();

                    // The second stage reuses the variable; shared: true allows other processes to
                    // write the same file.
                    serilogLoggerSource = new Serilog.LoggerConfiguration().MinimumLevel.Is(LOG_LEVEL).WriteTo.File(
                    logfilename_source,
                    LOG_LEVEL,
                        "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                         fileSizeLimitBytes: 1048576,
                         buffered: false, shared: true, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5).CreateLogger();
                    serilogLoggerSource.Information($"Tester {AppDomain.CurrentDomain.BaseDirectory}log\\{ Tools.SanitizeFileName(pa_medi)}_duplicated_patients.log Loglevel = {LOG_LEVEL}");


                    ILogger logger = LoggerFactory.Create(builder =>
                    {
                        builder.AddSerilog(serilogLoggerSource);
                    }).CreateLogger<Logger>();

                    logger.LogInformation("Logger source: " + logfilename_source);


                    // The MillewinDB instance is created with a new view() if none exists yet.
                    if (MillewinDB.GetIstance() == null)
                    {
                        MillewinDB.GetIstance(localcnn, new view(), logger);
                    }


                    // The endpoint starts with a null logger; the run logger is attached only
                    // after isEnabled succeeds.
                    MilleRRS local = new MilleRRS(localcnn, false, null);

                    // A disabled local database ends the action with a message box.
                    if (!local.isEnabled())
                    {
                        MessageBox.Show("Impossibile aprire il db locale", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }

                 

                    // Assegnazione logger
                    local.set_logger(logger);

                    logger.LogInformation($"Status: {local.isEnabled()}");


                    Synchro synchro = new Synchro(logger, viewSynchro);
                    // Counting pass: the returned long is the number of duplicated patients found.
                    long nrecord = synchro.Search_Duplicated_Patients(local, pa_medi, true, false).Result;
                    logger.LogInformation($"N°: {nrecord} duplicated patients for {pa_medi}");


                    // Zero duplicates ends with an information box and no prompt.
                    if (nrecord == 0)
                    {
                        MessageBox.Show("Nell'archivio analizzato non ci sono pazienti duplicati.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {

                        // Yes runs the second pass; No and Cancel both open the monthly log file
                        // instead.
                        DialogResult dr = MessageBox.Show($"Nell'archivio analizzato sono stati individuati n° {nrecord} pazienti duplicati.\r\nVuoi procedere con il fix dei pazienti duplicati ?", "Attenzione", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                        
                        // Monthly rolling inserts yyyyMM before the extension, so this rebuilds
                        // the name of the current month's file from the configured one.
                        var logfilenamecompleted = logfilename_source.Replace(".log", $"{DateTime.Now:yyyyMM}.log");

                        if (dr == DialogResult.Yes)
                        { 
                            
                                // Second pass: -1 is reported as a synchronization in progress for
                                // that doctor, and any other value is logged as the number of
                                // fixed patients.
                                nrecord = synchro.Search_Duplicated_Patients(local, pa_medi, true, true).Result;

                                if (nrecord == -1)
                                {
                                    MessageBox.Show("Per il Medico selezionato c'è in corso una sincronizzazione, non è possibile procedere con il fix.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                                    logger.LogError("Synchro concurrent for " + pa_medi);
                                }
                                else
                                    logger.LogInformation($"N°: {nrecord} fixed patients for {pa_medi}");

                        }
                        else
                        {
                            // The log opens only if a file exists under the rebuilt monthly name.
                            if (File.Exists(logfilenamecompleted))
                            {
                                Process.Start("notepad.exe", logfilenamecompleted);
                            }
                        }
                    }

                    // Disposes the second-stage logger after both passes, so all lines are flushed
                    // before the connection closes.
                    serilogLoggerSource.Dispose();

                    local.Close();
                }

                aTimer.Enabled = false;

                this.notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS;


            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore in fase di ricerca dei pazienti duplicati: " + ex.Message, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            }
        }

        /// <summary>
        /// Resets time_sincro to now_ts() for every users row whose value is NULL, 'infinity',
        /// '-infinity' or in the future, then reports how many rows changed. The empty check and
        /// the connection both use the static MilleDSN, not the SyncMLCredential argument.
        /// Afterwards those rows carry the current time, so StartAllineaNewRRS_CLOUD skips those
        /// users until MAX_DIFFERENCE_TIMING has passed, unless forced.
        /// </summary>
        private void resetTime_Sincro(string SyncMLCredential, FormSynchro viewSynchro)
        {
            int nrecord = 0;
            if (string.IsNullOrEmpty(MilleDSN) )
            {
                ShowBaloon("Attenzione avviso << NewRRS >>", "Non avendo sincronizzato non è possibile resettare time_sincro.");
                return;

            }

            try
            {

                aTimer.Enabled = true;

                String connectionstring_local = GenericUtils.GetParamsFromDnsName(MilleDSN).ConnectionString();


                this.notifyIcon1.Visible = true;

                using (NpgsqlConnection localcnn = new NpgsqlConnection(connectionstring_local))
                {
                    localcnn.Open();

                    Serilog.Events.LogEventLevel LOG_LEVEL = getLogLevel();
                    // Two-stage logger on log\<pa_medi>_Reset_Time_Sincro.log, with the same
                    // settings as the duplicates check.
                    String logfilename_source = AppDomain.CurrentDomain.BaseDirectory + "log\\" + Tools.SanitizeFileName(pa_medi) + "_Reset_Time_Sincro.log";

                    Serilog.Core.Logger serilogLoggerSource = new Serilog.LoggerConfiguration().WriteTo.File(

                       logfilename_source,
                        LOG_LEVEL,
                        "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                         fileSizeLimitBytes: 1048576, hooks: filePathHook,
                         buffered: false, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5).CreateLogger();
                    serilogLoggerSource.Information($"Loglevel = {LOG_LEVEL}");
                    serilogLoggerSource.Dispose();

                    serilogLoggerSource = new Serilog.LoggerConfiguration().MinimumLevel.Is(LOG_LEVEL).WriteTo.File(
                    logfilename_source,
                    LOG_LEVEL,
                        "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                         fileSizeLimitBytes: 1048576,
                         buffered: false, shared: true, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5).CreateLogger();

                    ILogger logger = LoggerFactory.Create(builder =>
                    {
                        builder.AddSerilog(serilogLoggerSource);
                    }).CreateLogger<Logger>();

                    // 'infinity' and '-infinity' are PostgreSQL special timestamp values; now_ts()
                    // is evaluated by the database server.
                    using (NpgsqlCommand cmd_select = new NpgsqlCommand("UPDATE users SET time_sincro = now_ts() WHERE time_sincro IS NULL OR time_sincro = 'infinity' OR time_sincro = '-infinity' OR time_sincro > now_ts();", localcnn))
                    {
                        // ExecuteNonQuery returns the number of updated rows, which the message
                        // box reports.
                        nrecord = cmd_select.ExecuteNonQuery();
                    }
                    logger.LogInformation($"Terminated reset time_sincro. N° of rows affected = {nrecord}");

                    serilogLoggerSource.Dispose();
                }
                aTimer.Enabled = false;

                this.notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS;
                // The box reports the count even when it is 0.
                MessageBox.Show($"N° {nrecord} Time_Sincro resettati", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore in fase di reset del time_sincro: " + ex.Message, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            }
        }
        /// <summary>
        /// Checks the size of each patient of pa_medi. It asks local.get_rowid_of_records_changed
        /// for the pazienti table with an early fixed time_rilascio, then calls emit_patients once
        /// per returned ID. It counts results whose Error parameter is MaxSizeExceed. The progress
        /// form advances one step per patient, and a message box shows the final count. Like
        /// deleteToken, it uses the static MilleDSN.
        /// </summary>
        private void checkPatientsSize(string SyncMLCredential, FormSynchro viewSynchro)
        {
            int nrecord = 0;
            if (string.IsNullOrEmpty(MilleDSN))
            {
                ShowBaloon("Attenzione avviso << NewRRS >>", "Non avendo sincronizzato non è possibile eliminare i token.");
                return;

            }

            try
            {

                aTimer.Enabled = true;

                String connectionstring_local = GenericUtils.GetParamsFromDnsName(MilleDSN).ConnectionString();


                this.notifyIcon1.Visible = true;

                using (NpgsqlConnection localcnn = new NpgsqlConnection(connectionstring_local))
                {
                    localcnn.Open();

                    Serilog.Events.LogEventLevel LOG_LEVEL = getLogLevel();
                    String logfilename_source = AppDomain.CurrentDomain.BaseDirectory + "log\\" + Tools.SanitizeFileName(pa_medi) + "_Patients_Oversize.log";

                    // No rolling interval here, so the file keeps its configured name.
                    Serilog.Core.Logger serilogLoggerSource = new Serilog.LoggerConfiguration().WriteTo.File(

                       logfilename_source,
                        LOG_LEVEL,
                        "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                         fileSizeLimitBytes: 1048576, hooks: filePathHook,
                         buffered: false, retainedFileCountLimit: 5).CreateLogger();
                    serilogLoggerSource.Information($"Loglevel = {LOG_LEVEL}");
                    serilogLoggerSource.Dispose();

                    serilogLoggerSource = new Serilog.LoggerConfiguration().MinimumLevel.Is(LOG_LEVEL).WriteTo.File(
                    logfilename_source,
                    LOG_LEVEL,
                        "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                         fileSizeLimitBytes: 1048576,
                         buffered: false, retainedFileCountLimit: 5).CreateLogger();

                    ILogger logger = LoggerFactory.Create(builder =>
                    {
                        builder.AddSerilog(serilogLoggerSource);
                    }).CreateLogger<Logger>();

                

                    if (MillewinDB.GetIstance() == null)
                    {
                        MillewinDB.GetIstance(localcnn, viewSynchro, logger);
                    }


                    MilleRRS local = new MilleRRS(localcnn, false, logger);

                    if (!local.isEnabled())
                    {
                        MessageBox.Show("Impossibile aprire il db locale", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }

                    // Assegnazione logger
                    local.set_logger(logger);

                    // Query Box with table, time_rilascio and pa_medi; the keys of the result's
                    // Codes are the patient IDs iterated below.
                    NewRRS.Box data = new NewRRS.Box();
                    data.Parameters["table"] = "pazienti";
                    data.Parameters["time_rilascio"] = "1800-01-01 00:00:00-00:00";
                    data.Parameters["pa_medi"] = pa_medi;


                    // .Result blocks the job thread until the ID list arrives.
                    NewRRS.Box result = local.get_rowid_of_records_changed(data).Result;

                    NewRRS.Box pat = new NewRRS.Box();


                    viewSynchro.set_label_text("Pazienti totali da analizzare:");
                    viewSynchro.set_view_name("Analisi dei dati del medico " + pa_medi);
                    viewSynchro.set_label_description("Analisi pazienti in corso...");
                    // Sets the total for the progress display; set_value below counts 1-based up
                    // to this number.
                    viewSynchro.count_records(result.Codes.Keys.Count);
                    int idx = 1;
                    nrecord = 0;
                    // IDs are processed one at a time, and a failing patient is counted without
                    // stopping the rest.
                    foreach (string ID in result.Codes.Keys)
                    {
                        try
                        {
                            viewSynchro.set_value(idx++);
                            // pat is reused: Codes is cleared so each call carries one patient,
                            // while the SyncPrescriptionsEnabled parameter stays set.
                            pat.Codes.Clear();
                            pat.Codes[ID] = "";
                            pat.Parameters["SyncPrescriptionsEnabled"] = "yes";

                            NewRRS.Box send_result = local.emit_patients(pat).Result;
                            // ContainsKey guards the indexer, which would throw for a missing key.
                            if (send_result.Parameters.ContainsKey("Error") && send_result.Parameters["Error"] == "MaxSizeExceed")
                            {
                                nrecord++;
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed patient is logged and counted like an oversize one.
                            // Example: 100 IDs with 2 MaxSizeExceed results and 1 exception give
                            // nrecord = 3.
                            logger.LogError($"Error in analyze patient: '{ID}' : " + ex.Message);
                            nrecord++;
                        }

                    }

                    logger.LogInformation($"Terminated oversize patients search for {pa_medi} detected n°{nrecord} patients.");

                    serilogLoggerSource.Dispose();

                    local.Close();
                }

                aTimer.Enabled = false;

                this.notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS;
                MessageBox.Show($"Ricerca conclusa, individuati n°{nrecord} pazienti", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore in fase di ricerca dei pazienti monster : " + ex.Message, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            }
        }

        /// <summary>
        /// Deletes tokens of the given tipo for pa_medi through local.delete_tokens, with minuti
        /// "0", and logs the RecordsDeleted count. The menu handlers pass type "1", "2", "4" or
        /// "9". It needs the static MilleDSN and returns with a balloon otherwise. It reports
        /// success or the exception in a message box.
        /// </summary>
        private void deleteToken(string type, FormSynchro viewSynchro)
        {

            if (string.IsNullOrEmpty(MilleDSN))
            {
                ShowBaloon("Attenzione avviso << NewRRS >>", "Non avendo sincronizzato non è possibile eliminare i token.");
                return;

            }

            try
            {

                aTimer.Enabled = true;

                String connectionstring_local = GenericUtils.GetParamsFromDnsName(MilleDSN).ConnectionString();


                this.notifyIcon1.Visible = true;

                using (NpgsqlConnection localcnn = new NpgsqlConnection(connectionstring_local))
                {
                    localcnn.Open();

                    Serilog.Events.LogEventLevel LOG_LEVEL = getLogLevel();
                    String logfilename_source = AppDomain.CurrentDomain.BaseDirectory + "log\\" + Tools.SanitizeFileName(pa_medi) + "_Delete_Tokens.log";

                    Serilog.Core.Logger serilogLoggerSource = new Serilog.LoggerConfiguration().WriteTo.File(

                       logfilename_source,
                        LOG_LEVEL,
                        "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                         fileSizeLimitBytes: 1048576, hooks: filePathHook,
                         buffered: false, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5).CreateLogger();
                    serilogLoggerSource.Information($"Loglevel = {LOG_LEVEL}");
                    serilogLoggerSource.Dispose();

                    serilogLoggerSource = new Serilog.LoggerConfiguration().MinimumLevel.Is(LOG_LEVEL).WriteTo.File(
                    logfilename_source,
                    LOG_LEVEL,
                        "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                         fileSizeLimitBytes: 1048576,
                         buffered: false, shared: true, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5).CreateLogger();

                    ILogger logger = LoggerFactory.Create(builder =>
                    {
                        builder.AddSerilog(serilogLoggerSource);
                    }).CreateLogger<Logger>();


                    if (MillewinDB.GetIstance() == null)
                    {
                        MillewinDB.GetIstance(localcnn, new view(), logger);
                    }


                    MilleRRS local = new MilleRRS(localcnn, false, null);

                    if (!local.isEnabled())
                    {
                        MessageBox.Show("Impossibile aprire il db locale", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }

                    // Assegnazione logger
                    local.set_logger(logger);

                    // Parameters sent to delete_tokens: tipo, minuti fixed at "0", and the doctor
                    // code as info_id.
                    NewRRS.Box data = new NewRRS.Box();
                    data.Parameters["tipo"] = type;
                    data.Parameters["minuti"] = "0";
                    data.Parameters["info_id"] = pa_medi;


                    // .Result waits for the deletion; a failure surfaces as AggregateException in
                    // the catch.
                    NewRRS.Box result = local.delete_tokens(data).Result;
                    string records_deleted = "0";
                    // RecordsDeleted may be absent from the result, in which case the log shows 0.
                    if (result.Parameters.ContainsKey("RecordsDeleted"))
                    {
                        records_deleted = result.Parameters["RecordsDeleted"];
                    }
                    logger.LogInformation("Token type: " + type + " for " + pa_medi + ", n° " + records_deleted+" deleted");

                    serilogLoggerSource.Dispose();

                    local.Close();
                }

                aTimer.Enabled = false;

                this.notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS;
                // The success box appears even when RecordsDeleted is 0.
                MessageBox.Show("Token di tipo '" + type + "' eliminati con successo.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore in fase di eliminazione dei token : " + ex.Message, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Hand);

            }
        }


        /// <summary>
        /// Shows a BaloonTip dialog on a pool thread. As async void it returns to the caller at the
        /// first await, so callers go on or return while the dialog stays open, and several
        /// balloons can be open at once. ShowDialog blocks that pool thread until the user closes
        /// the tip.
        /// </summary>
        private async void ShowBaloon(string title, string msg)
        {
            await Task.Run(() =>
            {
                BaloonTip tip = new BaloonTip();
                tip.Text = title;
                tip.richTextBox1.Text = msg;
                tip.ShowDialog();
                tip.BringToFront();
                tip.Activate();
            });
        }

        /// <summary>
        /// Replaces id_sincro with the current time as text for rows whose id_sincro starts with
        /// NoSync and whose embedded timestamp is older than 24 hours. SUBSTRING FROM 8 skips the
        /// first seven characters: the six letters of NoSync plus one more, before a
        /// YYYYMMDDHH24MISS timestamp. A remainder that does not parse makes TO_TIMESTAMP raise,
        /// and the caller's catch reports it.
        /// </summary>
        private void Reset_NoSync_IdSincro(NpgsqlConnection local)
        {
            using (NpgsqlCommand reset_idsincro = new NpgsqlCommand(@"UPDATE users SET id_sincro = TO_CHAR(NOW(), 'YYYY-MM-DD HH24:MI:SS')  WHERE  id_sincro LIKE 'NoSync%' AND TO_TIMESTAMP( SUBSTRING(id_sincro FROM 8), 'YYYYMMDDHH24MISS') < NOW() - INTERVAL '24 hours';", local))
            {
                // Runs on the connection passed in, which the caller opens on the main database
                // before the portable sync.
                _ = reset_idsincro.ExecuteNonQuery();
            }
        }
        private void StartAllineaModalitàPortatile(string SyncMLCredential, FormSynchro viewSynchro)
        {
            // The portable-mode alignment is skipped entirely when Tools.checkMPA() is false.
            if (!Tools.checkMPA()) return;
            // The registry value defaults to "no" when absent. It is stored in
            // NEWRRS_ENABLED_SYNCHRO_ATT_MPA before the DSN comparison, so it is refreshed even
            // when no alignment follows.
            string enabled = Tools.getValueFromReg("", "NewRRS_Enabled_Synchro_Att_MPA", null) ?? "no";
            NewRRS.Settings.global.NEWRRS_ENABLED_SYNCHRO_ATT_MPA = enabled;

            try
            {

                if (GenericUtils.MilleDbCnnString() == SyncMLCredential)
                {
                   return;
                }

                // The same DSN in any letter case means the portable database is the main one, so
                // there is nothing to align.
                if (GenericUtils.MilleDbCnnString().ToLower() == SyncMLCredential.ToLower())
                {
                    return;
                }
                // The animation starts only after both DSN checks, so skipped runs leave the icon
                // still.
                aTimer.Enabled = true;

                DBConnectionParams source_DBConnectionParams = GenericUtils.GetParamsFromDnsName(SyncMLCredential);
                // The target is the main database from GenericUtils.MilleDbCnnString().
                DBConnectionParams target_DBConnectionParams = GenericUtils.GetParamsFromDnsName(GenericUtils.MilleDbCnnString());

                String connectionstring_source = source_DBConnectionParams.ConnectionString();
                String connectionstring_target = target_DBConnectionParams.ConnectionString();

                this.notifyIcon1.Visible = true;

                using (NpgsqlConnection source = new NpgsqlConnection(connectionstring_source))
                {
                    source.Open();

                    using NpgsqlConnection target = new NpgsqlConnection(connectionstring_target);
                    target.Open();

                    // Runs before logging is set up, so a failure here appears only in the balloon
                    // from the catch.
                    Reset_NoSync_IdSincro(target);

                    Serilog.Events.LogEventLevel LOG_LEVEL = getLogLevel();
                    // The source and target logs share the pa_medi prefix and differ by _source_
                    // and _target_, which MenuLog_Click relies on to open both.
                    String logfilename_source = AppDomain.CurrentDomain.BaseDirectory + "/log/" + pa_medi + "_source_NMP.log";

                    Serilog.Core.Logger serilogLoggerSource = new Serilog.LoggerConfiguration().WriteTo.File(
                           logfilename_source,
                           LOG_LEVEL,
                           "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                            fileSizeLimitBytes: 1048576, hooks: filePathHook,
                            buffered: false, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5).CreateLogger();
                    serilogLoggerSource.Information($"Loglevel = {LOG_LEVEL}");
                    serilogLoggerSource.Dispose();
                    // Second stage for the source log, wrapped below in a factory created with
                    // dispose: true.
                    Serilog.Core.Logger serilogLoggerSource1 = new Serilog.LoggerConfiguration().MinimumLevel.Is(LOG_LEVEL).WriteTo.File(
                        logfilename_source,
                        LOG_LEVEL,
                        "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                         fileSizeLimitBytes: 1048576,
                         buffered: false, shared: true, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5).CreateLogger();

                    // With dispose: true, disposing the factory would also dispose the Serilog
                    // logger; here the logger itself is disposed at the end.
                    ILoggerFactory factory = new LoggerFactory().AddSerilog(serilogLoggerSource1, dispose: true);
                    ILogger logger = factory.CreateLogger<Logger>();


                    // The target log has no hooked first stage, so logFile keeps the source file's
                    // path.
                    String logfilename_target = AppDomain.CurrentDomain.BaseDirectory + "/log/" + pa_medi + "_target_NMP.log";

                    // shared: true and monthly rolling, like the source log.
                    Serilog.Core.Logger serilogLoggerTarget = new Serilog.LoggerConfiguration().MinimumLevel.Is(LOG_LEVEL).WriteTo.File(
                        logfilename_target,
                        LOG_LEVEL,
                        "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                         fileSizeLimitBytes: 1048576,
                         buffered: false, shared: true, rollingInterval: RollingInterval.Month, rollOnFileSizeLimit: true, retainedFileCountLimit: 5).CreateLogger();

                    ILogger logger_target = LoggerFactory.Create(builder =>
                    {
                        builder.AddSerilog(serilogLoggerTarget);
                    }).CreateLogger<Logger>();


                    // The MillewinDB instance is created on the portable database connection if
                    // this job is the first to need it.
                    if (MillewinDB.GetIstance() == null)
                    {
                        MillewinDB.GetIstance(source, viewSynchro, logger);
                    }


                    // The SyncMLCredential database is the local endpoint (flag false) and the
                    // main database the remote one (flag true).
                    MilleRRS local = new MilleRRS(source, false, null);

                    // Each disabled endpoint ends the alignment with a balloon.
                    if (!local.isEnabled())
                    {
                        ShowBaloon("Attenzione errore << NewRRS >>", "StartAllineaModalitàPortatile: Impossibile aprire il db locale");
                        return;
                    }

                    MilleRRS remote = new MilleRRS(target, true, null);
                    if (!remote.isEnabled())
                    {
                        ShowBaloon("Attenzione errore << NewRRS >>", "StartAllineaModalitàPortatile: Impossibile aprire il db remoto");
                        return;
                    }

                    DateTime orastart = DateTime.Now;

                    // Assegnazione logger
                    local.set_logger(logger);
                    // The remote endpoint logs to the target file and the local one to the source
                    // file.
                    remote.set_logger(logger_target);

                    Synchro synchro = new Synchro(logger, viewSynchro);
                    Synchro.synchro_type sync_type = Synchro.synchro_type.NOT_DEFINED;
                    sync_type = Synchro.synchro_type.NOT_DEFINED;
                    // A non-empty return is treated as an error text and shown as a balloon.
                    String error = synchro.Synchro_Doctor(pa_medi, local, remote, sync_type, "Sincronizzazione modalità portatile del medico con codice: ").Result;

                    if (error != "")
                    {
                        ShowBaloon("Attenzione errore << NewRRS >>", error);
                    }

                    // Disposing both loggers flushes and releases their files before the endpoints
                    // close.
                    serilogLoggerSource1.Dispose();
                    serilogLoggerTarget.Dispose();

                    local.Close();
                    remote.Close();

                    aTimer.Enabled = false;

                    this.notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS;
                }


            }
            catch (Exception ex)
            {
                // The catch stops the animation and resets the icon before showing the error
                // balloon.
                aTimer.Enabled = false;
                this.notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS;
                ShowBaloon("Attenzione errore << NewRRS >>", "Errore in fase di sincronizzazione modalità portatile " + ex.Message);
            }
          
            

        }
        /// <summary>
        /// Cloud pass for pa_medi and its network doctors. It checks the NewRRS_cloud_enabled
        /// option, reads tipo_utente into ARO and lists the enabled non-guest doctors whose
        /// figure.ut_code is pa_medi, owner first. For each eligible doctor it reads the
        /// credential, throttles and claims time_sincro with a compare-and-set update, and
        /// validates abilitazione. It then connects a ClientNewRRS, runs Synchro_Doctor and syncs
        /// that doctor's guests. Errors are logged and shown as balloons.
        /// </summary>
        private void StartAllineaNewRRS_CLOUD(string MilleDSN, FormSynchro viewSynchro, bool force_synchro, bool last_synchro=false)
        {
            // Declared outside the try so the catch blocks can log with the last doctor's logger
            // when one exists.
            ILogger logger = null;
            // One client at a time: the previous doctor's client is closed before the next is
            // created, and any client still open after the loop is closed there.
            RRS client = null;
            try
            {

                // Default value, replaced by the tipo_utente column when the enabled option is
                // found.
                String ARO = "T";
                
                aTimer.Enabled = true;

                // The MilleDSN argument selects the local database for the whole pass.
                String connectionstring_local = GenericUtils.GetParamsFromDnsName(MilleDSN).ConnectionString();


                this.notifyIcon1.Visible = true;

                using (NpgsqlConnection localcnn = new NpgsqlConnection(connectionstring_local))
                {
                    localcnn.Open();


                    Serilog.Events.LogEventLevel LOG_LEVEL = getLogLevel();
                    

                    if (MillewinDB.GetIstance() == null)
                    {
                        // The MillewinDB instance is created with no logger if this pass is the
                        // first to need it.
                        MillewinDB.GetIstance(localcnn, viewSynchro, null);
                    }

                    // The local endpoint starts without a logger; each doctor's logger is attached
                    // before that doctor's sync.
                    MilleRRS local = new MilleRRS(localcnn, false, null);
                    if (!local.isEnabled())
                    {
                        ShowBaloon("Attenzione errore << NewRRS >>", "Errore in fase di sincronizzazione CLOUD Impossibile aprire il db locale");

                        return;
                    }

                    // LIKE without wildcards in pa_medi behaves as equality.
                    using (NpgsqlCommand cmd_cloud = new NpgsqlCommand(@"SELECT uo.VALORE, u.tipo_utente FROM users u join user_opzioni uo on u.userid = uo.userid WHERE uo.opzione = 'NewRRS_cloud_enabled' AND uo.userid LIKE @pa_medi", localcnn))
                    {
                        cmd_cloud.Parameters.AddWithValue("@pa_medi", pa_medi);

                        using (NpgsqlDataReader dr_cmd = cmd_cloud.ExecuteReader(CommandBehavior.Default))
                        {

                            // Only the first row is read; a missing row or any value other than
                            // "true" in any letter case ends the pass with the animation stopped.
                            dr_cmd.Read();

                            //If NewRRS_cloud_enabled settato a true
                            if (!dr_cmd.HasRows || dr_cmd.GetString(0).ToLower() != "true")
                            {
                                aTimer.Enabled = false;
                                this.notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS;
                                return;
                            }

                            // tipo_utente of the first row becomes ARO.
                            ARO = dr_cmd.GetString(1);
                        }
                    }
                    

                    string timefilter = "1=1"; // 2022-09-12 Tutti gli utenti attivi del gruppo

                    // When ARO is not "T", only doctors with a time_accesso within the last six
                    // months are listed; with "T" the filter stays 1=1.
                    if (ARO != "T")
                    {
                        timefilter = "u.time_accesso > NOW() - INTERVAL '6 months'";
                    }
              


                    List<string> netDoctors = new List<string>();
                    string netDoctors_str = string.Empty;

                    // The ORDER BY puts pa_medi first, so when the owner is listed it syncs before
                    // the others and fills NetMed before they are tested below.
                    using (NpgsqlCommand cmd_netdoctor = new NpgsqlCommand(@"SELECT f.fi_medi FROM figure f JOIN users u ON f.fi_medi = u.userid join user_opzioni uo on f.fi_medi = uo.userid and uo.opzione = 'NewRRS_cloud_enabled'
                                        WHERE 
                                           (" + timefilter + @")  AND (lower(uo.valore) = 'true' and f.ut_code = @pa_medi AND COALESCE(u.sono_ospite, '') != 'S' )
                                        ORDER BY 
                                               CASE WHEN  f.fi_medi = @pa_medi THEN 0 ELSE 1  END,  f.fi_medi;"
                                , localcnn))
                    {
                        cmd_netdoctor.Parameters.AddWithValue("@pa_medi", pa_medi);

                        using (NpgsqlDataReader dr_cmd = cmd_netdoctor.ExecuteReader(CommandBehavior.Default))
                        {

                            while (dr_cmd.Read())
                            {
                                netDoctors.Add(dr_cmd.GetString(0));

                            }

                        }

                    }


                    // last_synchro with ARO "T" limits the pass to the owner alone.
                    if(last_synchro && ARO=="T")
                    {
                        netDoctors.Clear();
                        netDoctors.Add(pa_medi);
                    }
                    // An empty list shows a balloon, and the loop below then does nothing.
                    if (netDoctors.Count == 0)
                    {
                        ShowBaloon("Attenzione errore << NewRRS >>", "Errore in fase di sincronizzazione CLOUD controllare la tabella figure, non ci sono utenti titolari abilitati per NewRRS");
                    }
                    foreach (string netDoctorUserid in netDoctors)
                    {

                        // With ARO other than "T", every listed doctor syncs. With "T", only the
                        // owner and doctors in NetMed sync, and NetMed is filled during the
                        // owner's iteration.
                        if (ARO != "T" || netDoctorUserid == pa_medi || (NetMed != null && NetMed.Contains(netDoctorUserid)) )   // CICLO SU TUTTI GLI AMBULATORI DI RETE O SOLO SU ARO BASE
                        {

                            // The credential is the concatenation of option PSSP_RRS_9 and, when
                            // present, PSSP_RRS_9_2. A SELECT without FROM returns exactly one
                            // row, so HasRows is true. PostgreSQL CONCAT skips NULL arguments, so
                            // the value is not NULL.
                            using (NpgsqlCommand cmd_select = new NpgsqlCommand(@"SELECT  CONCAT( (SELECT valore FROM user_opzioni WHERE opzione = 'PSSP_RRS_9' and userid = @userid),  (CASE WHEN (SELECT COUNT(*) FROM user_opzioni WHERE opzione = 'PSSP_RRS_9_2' and userid = @userid ) > 0 
                                             THEN (SELECT valore FROM user_opzioni WHERE opzione = 'PSSP_RRS_9_2'  and userid = @userid)   ELSE ''    END)   ) AS password_completa;", localcnn))
                            {
                                cmd_select.Parameters.AddWithValue("@userid", netDoctorUserid);

                                using (NpgsqlDataReader dr = cmd_select.ExecuteReader(CommandBehavior.Default))
                                {
                                    dr.Read();

                                    if (dr.HasRows)
                                    {
                                        string SyncMLCredential = dr.GetString(0);
                                        // The reader is closed before other commands run on the
                                        // same connection, since an Npgsql connection serves one
                                        // open reader at a time.
                                        dr.Close();


                                        // Per-doctor log file <doctor>_source_NCLOUD.log, built
                                        // with the two-stage pattern; the first stage sets
                                        // logFile.
                                        Serilog.Core.Logger serilogLoggerSource = new Serilog.LoggerConfiguration().WriteTo.File(

                                                                                          AppDomain.CurrentDomain.BaseDirectory + "/log/" + netDoctorUserid + "_source_NCLOUD.log",
                                                                                          LOG_LEVEL,
                                                                                          "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                                                                                           fileSizeLimitBytes: 1073741824, hooks: filePathHook,
                                                                                           buffered: false, retainedFileCountLimit: 31).CreateLogger();
                                        serilogLoggerSource.Information($"Loglevel = {LOG_LEVEL}");
                                        serilogLoggerSource.Dispose();

                                        serilogLoggerSource = new Serilog.LoggerConfiguration().MinimumLevel.Is(LOG_LEVEL).WriteTo.File(
                                                                                          AppDomain.CurrentDomain.BaseDirectory + "/log/" + netDoctorUserid + "_source_NCLOUD.log",
                                                                                          LOG_LEVEL,
                                                                                          "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level:u3}] {Message:lj}{NewLine}{Exception}",
                                                                                           fileSizeLimitBytes: 5242880,
                                                                                           buffered: false, retainedFileCountLimit: 5).CreateLogger();

                                        // logger is reassigned per doctor, so after the loop it
                                        // refers to the last doctor's logger.
                                        logger = LoggerFactory.Create(builder =>
                                        {
                                            builder.AddSerilog(serilogLoggerSource);
                                        }).CreateLogger<Logger>();

                                        // A credential equal to "||" is reported and the doctor is
                                        // skipped.
                                        if (SyncMLCredential == "||")
                                        {
                                            ShowBaloon("Attenzione errore << NewRRS >>", "Il medico con codice medicina di gruppo: '" + netDoctorUserid + "' non ha le credenziali Cloud settate.");
                                            continue;

                                        }


                                        // Recupera il Codice di Abilitazione per l'userid
                                        // Recupera il codice medicina di grpuppo per utilizzarlo come credenziale
                                        string abilitazione = string.Empty;
                                        string descrizione = string.Empty;


                                        // Reads time_sincro (a NULL is replaced by the query's
                                        // fallback literal, truncated to milliseconds),
                                        // abilitazione and nomepass. Without a row, the doctor is
                                        // still processed with empty abilitazione and descrizione
                                        // and no throttle or claim.
                                        using (NpgsqlCommand cmd_users = new NpgsqlCommand(@"select date_trunc('milliseconds',  coalesce( time_sincro, '1800-01-01 00:00:00.000' )), abilitazione, nomepass from users where userid = @userid", localcnn))
                                        {
                                            cmd_users.Parameters.AddWithValue("@userid", netDoctorUserid);

                                            using (NpgsqlDataReader dr_cmd = cmd_users.ExecuteReader(CommandBehavior.Default))
                                            {

                                                dr_cmd.Read();

                                                if (dr_cmd.HasRows)
                                                {
                                                    // GetString throws on a NULL abilitazione or
                                                    // nomepass, and the outer catch then ends the pass.
                                                    abilitazione = dr_cmd.GetString(1); // Recupera Abilitazione
                                                    descrizione = dr_cmd.GetString(2); // Recupera la Descrizione

                                                    DateTime startdate = dr_cmd.GetDateTime(0); // Recupera time_sincro
                                                    double different_time = (DateTime.Now - startdate).TotalSeconds;
                                                    // Values read back as DateTime.MaxValue,
                                                    // DateTime.MinValue or a future time are reset to
                                                    // now_ts(), and the doctor is skipped this round,
                                                    // matching the cases the UPDATE lists.
                                                    if (startdate == DateTime.MaxValue || startdate == DateTime.MinValue || startdate > DateTime.Now)
                                                    {
                                                        // The reader must be closed before the UPDATE runs
                                                        // on the same connection.
                                                        dr_cmd.Close();
                                                        cmd_users.CommandText = "UPDATE users SET time_sincro = now_ts() WHERE ( time_sincro IS NULL OR time_sincro = 'infinity' OR time_sincro = '-infinity' OR time_sincro > now_ts() ) AND userid = @userid";

                                                        int record = cmd_users.ExecuteNonQuery();

                                                        logger.LogDebug($"Reset time_sincro {record} for userid {netDoctorUserid}.");

                                                        continue;
                                                    }

                                                    // Per-doctor throttle: with MAX_DIFFERENCE_TIMING =
                                                    // 300 and time_sincro 120 s ago, the doctor is
                                                    // skipped unless forced or last_synchro.
                                                    if (!last_synchro && !force_synchro && different_time < NewRRS.Settings.global.MAX_DIFFERENCE_TIMING)
                                                    {
                                                        // la distanza tra una sincronizzazione e l'altra deve essere almeno MAX_DIFFERENCE_TIMING 
                                                        logger.LogDebug($"Last synchro start: {different_time} seconds ago, so skip synchronization.");

                                                        continue;
                                                    }

                                                    // Closes the reader before the claim UPDATE on the
                                                    // same connection.
                                                    dr_cmd.Close();

                                                    logger.LogDebug($"UPDATE users SET  time_sincro = now_ts()  WHERE  userid = '" + netDoctorUserid + @"' AND date_trunc('milliseconds',  coalesce( time_sincro, '1800-01-01 00:00:00.000' )) = '" + startdate.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture) + "'");

                                                    // Compare-and-set claim: the update changes the row
                                                    // only if time_sincro still equals the millisecond
                                                    // value just read, formatted with the invariant
                                                    // culture. If another client updated it in between,
                                                    // zero rows change and this doctor is skipped, so
                                                    // only the client whose update succeeds goes on.
                                                    cmd_users.CommandText = @"UPDATE users SET  time_sincro = now_ts()  WHERE  userid = @userid AND date_trunc('milliseconds',  coalesce( time_sincro, '1800-01-01 00:00:00.000' ))  = '" + startdate.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture) + "'";
                                                    if (cmd_users.ExecuteNonQuery() == 0)
                                                    {
                                                        logger.LogDebug($"Another client start synchronization for owner user {netDoctorUserid}.");
                                                        continue;
                                                    }
                                                }

                                            }
                                        }

                                        // Closes the client kept from a previous doctor whose
                                        // iteration ended without closing it.
                                        if (client != null)
                                        {
                                            client.Close();
                                            client = null;

                                        }

                                        try
                                        {
                                            // mg_code is a copy passed by ref, so CreateInstance
                                            // cannot change netDoctorUserid.
                                            string mg_code = netDoctorUserid;
                                            client = ClientNewRRS.CreateInstance(ref mg_code, SyncMLCredential, true, logger);

                                            // Doctors in NEWRRS_WHITELIST_MGCODES skip the
                                            // abilitazione check; otherwise Tools.cc_valido must
                                            // accept the code for this doctor. A rejected owner
                                            // ends the whole pass, and a rejected network doctor
                                            // is skipped.
                                            if (!NewRRS.Settings.global.NEWRRS_WHITELIST_MGCODES.Contains(netDoctorUserid) && !Tools.cc_valido(abilitazione, netDoctorUserid))
                                            {

                                                string cin = null;
                                                string numMedGroup = null;

                                                Tools.cc_prefisso(abilitazione, ref cin);
                                                // Substring(5, 1) needs at least six characters; a
                                                // shorter code throws ArgumentOutOfRangeException
                                                // into the catch below.
                                                string mg_code_4char = netDoctorUserid.Substring(5, 1);
                                                Tools.cc_ckSum(cin + mg_code_4char, ref numMedGroup);

                                                logger.LogError("Attenzione errore << NewRRS >>", "Il codice medicina di gruppo di '" + descrizione + "' non è valido, codice di abilitazione '" + abilitazione + "'. Codice medicina di gruppo sul DB Locale: '" + netDoctorUserid + "'. Contattare il servizio di assistenza.");
                                                ShowBaloon("Attenzione errore << NewRRS >>", "Il codice medicina di gruppo di '" + descrizione + "' non è valido, codice di abilitazione '" + abilitazione + "'. Codice medicina di gruppo sul DB Locale: '" + netDoctorUserid + "'. Contattare il servizio di assistenza.");

                                                if (netDoctorUserid == pa_medi)
                                                {
                                                    aTimer.Enabled = false;

                                                    this.notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS;
                                                    return;
                                                }

                                                continue;

                                            }
                                        }
                                        catch (Exception ex2)
                                        {

                                            // Messages about an expired or invalid password or
                                            // blocked credentials show a balloon and delete the
                                            // PSSP_RRS_9 option. The exception then still
                                            // propagates unless the next test skips the doctor.
                                            if (ex2.Message.ToLower().Contains("password scaduta") || ex2.Message.ToLower().Contains("password invalida") || ex2.Message.ToLower().Contains("credenziali bloccate"))
                                            {

                                                ShowBaloon("Avviso di << NewRRS >> per il medico " + descrizione + " userid: " + netDoctorUserid, ex2.Message.ToLower());
                                                using (NpgsqlCommand cmd_del = new NpgsqlCommand(@"DELETE FROM user_opzioni WHERE opzione = 'PSSP_RRS_9' and userid = @userid", localcnn))
                                                {
                                                    cmd_del.Parameters.AddWithValue("@userid", netDoctorUserid);
                                                    cmd_del.ExecuteNonQuery();

                                                }

                                                logger.LogInformation($"Delete from user_opzioni invalid credential, userid:{netDoctorUserid}.");

                                            }
                                            // An unauthorized network doctor is skipped. For the
                                            // owner, or for any other message, the exception is
                                            // rethrown and the outer catch ends the pass.
                                            if ( ex2.Message.StartsWith("Utente non autorizzato:") && netDoctorUserid != pa_medi)
                                            {
                                                continue;
                                            }
                                            throw ex2;
                                        }


                                        // A null client is only logged; the doctor gets no sync,
                                        // and its logger is still disposed below.
                                        if (client == null )
                                        {
                                            logger.LogError("Impossibile connettersi al Cloud per il medico " + netDoctorUserid);

                                        }
                                        else
                                        {

                                           

                                            DateTime orastart = DateTime.Now;

                                            // Assegnazione logger
                                            local.set_logger(logger);
                                            // Both endpoints log to this doctor's file during its
                                            // sync.
                                            client.set_logger(logger);

                                            // NetMed is filled once per process, from the owner's
                                            // first connected iteration with ARO "T".
                                            if (ARO == "T" && netDoctorUserid == pa_medi && NetMed==null)
                                            {
                                                NetMed = new List<string>();
                                                // The owner's code goes in as pa_medi, and the keys
                                                // of the result's Codes become NetMed entries.
                                                NewRRS.Box get_user_netmed_param = new NewRRS.Box();
                                                get_user_netmed_param.Parameters["pa_medi"] = netDoctorUserid;

                                                foreach (string doc in client.get_user_netmed(get_user_netmed_param).Result.Codes.Keys)
                                                {
                                                    NetMed.Add(doc);
                                                }
                                            }

                                            Synchro synchro = new Synchro(logger, viewSynchro);
                                            Synchro.synchro_type sync_type = Synchro.synchro_type.NOT_DEFINED;
                                            sync_type = Synchro.synchro_type.NOT_DEFINED;

                                            // A "concurrent_synchronization" result skips the
                                            // error box and the guest step; the client is then
                                            // closed at the next iteration or after the loop.
                                            String error = synchro.Synchro_Doctor(netDoctorUserid, local, client, sync_type, "Sincronizzazione CLOUD del ").Result;
                                      
                                            if (error != "concurrent_synchronization")
                                            {
                                                if (error != "")
                                                {
                                                    // Other non-empty results are shown in a message
                                                    // box, and the guest step still runs.
                                                    MessageBox.Show(error, "Attenzione");
                                                }


                                                {
                                                    NewRRS.Box filter = new NewRRS.Box();
                                                    NewRRS.Box guest_param = new NewRRS.Box();

                                                    // Local filter for rows marked as guests; the keys
                                                    // of the returned Parameters are the guest codes.
                                                    filter.Parameters["sono_ospite"] = "S";

                                                    NewRRS.Box guests = local.get_list_doctors(filter).Result;
                                                    // Count >= 0 holds for any collection, so this block
                                                    // runs whenever the call returns.
                                                    if (guests.Parameters.Count >= 0)
                                                    {
                                                        // The cloud list is fetched without the sono_ospite
                                                        // filter once per doctor and cached in
                                                        // dict_list_doctors.
                                                        if (!dict_list_doctors.ContainsKey(netDoctorUserid))
                                                        {
                                                            filter.Parameters.Remove("sono_ospite");
                                                            // .Result blocks here; the cached result is reused
                                                            // for this doctor in every later pass of this
                                                            // instance.
                                                            dict_list_doctors[netDoctorUserid] = client.get_list_doctors(filter).Result;
                                                        }

                                                        guest_param = dict_list_doctors[netDoctorUserid];
                                                        // Only guests that the cloud list also contains are
                                                        // synchronized.
                                                        foreach (string guest in guests.Parameters.Keys)
                                                        {
                                                            if (guest_param.Parameters.ContainsKey(guest))
                                                            {

                                                                // Same throttle and compare-and-set claim as for the
                                                                // doctor, on the guest's users row joined to figure
                                                                // with ut_code = pa_medi. Without a row, the guest
                                                                // is synchronized unclaimed.
                                                                using (NpgsqlCommand cmd_users = new NpgsqlCommand(@"SELECT date_trunc('milliseconds',  coalesce( time_sincro, '1800-01-01 00:00:00.000' ))  FROM users u, figure f    WHERE u.userid = f.fi_medi  AND u.abilitazione IS NOT NULL AND coalesce(u.sono_ospite, 'N') = 'S' AND   u.userid = @guest AND f.ut_code  = @pa_medi", localcnn))
                                                                {
                                                                    cmd_users.Parameters.AddWithValue("@guest", guest);
                                                                    cmd_users.Parameters.AddWithValue("@pa_medi", pa_medi);

                                                                    using (NpgsqlDataReader dr_cmd = cmd_users.ExecuteReader(CommandBehavior.Default))
                                                                    {
                                                                        dr_cmd.Read();

                                                                        if (dr_cmd.HasRows)
                                                                        {

                                                                            DateTime startdate = dr_cmd.GetDateTime(0);
                                                                            double different_time = (DateTime.Now - startdate).TotalSeconds;
                                                                            // continue inside the using blocks moves on to the
                                                                            // next guest after disposing the reader and command.
                                                                            if (!last_synchro && !force_synchro && different_time < NewRRS.Settings.global.MAX_DIFFERENCE_TIMING)
                                                                            {
                                                                                continue;
                                                                            }

                                                                            // Closes the reader before the claim UPDATE on the
                                                                            // same connection.
                                                                            dr_cmd.Close();

                                                                            logger.LogDebug($"GUEST: UPDATE users SET  time_sincro = now_ts()  WHERE  userid = '" + guest + @"' AND  date_trunc('milliseconds',  coalesce( time_sincro, '1800-01-01 00:00:00.000' )) = '" + startdate.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture) + "'");


                                                                            cmd_users.CommandText = @"UPDATE users SET  time_sincro = now_ts()  WHERE  userid = @guest AND  date_trunc('milliseconds',  coalesce( time_sincro, '1800-01-01 00:00:00.000' ))  = '" + startdate.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture) + "'";
                                                                            // Zero rows means another client claimed this guest
                                                                            // first, so the guest is skipped.
                                                                            if (cmd_users.ExecuteNonQuery() == 0)
                                                                            {
                                                                                logger.LogDebug($"Another client start synchronization for guest user {guest}.");
                                                                                continue;
                                                                            }
                                                                            

                                                                        }
                                                                    }
                                                                }
                                                                // Runs for each matched guest that was claimed or
                                                                // had no row, with the same client and local
                                                                // endpoint.
                                                                error = synchro.Synchro_Guest_Doctor(guest, local, client, sync_type).Result;

                                                            }
                                                        }
                                                    }


                                                }

                                                client.Close();
                                                client = null;
                                            }

                                            // Disposes this doctor's log file before the next
                                            // doctor opens its own.
                                            serilogLoggerSource.Dispose();

                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Closes a client kept after the last iteration, such as one left by a
                    // concurrent_synchronization result.
                    if (client != null)
                    {
                        client.Close();
                        client = null;
                    }   

                    local.Close();
                }

                aTimer.Enabled = false;

                this.notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS;


            }
            catch (AggregateException ex)
            {
                // Blocking .Result calls wrap failures in AggregateException. Its full text is
                // searched for the cloud-unavailable message, which gets a warning balloon instead
                // of an error.
                if (ex.ToString().Contains("Servizi cloud al momento non disponibili."))
                {
                    if(logger!=null)
                        logger.LogWarning("Servizi cloud al momento non disponibili.");

                    aTimer.Enabled = false;

                    this.notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS;
                    ShowBaloon("Avviso di << NewRRS >>", "Servizi cloud al momento non disponibili.");
                }
                else
                {
                    if (logger != null)
                        logger.LogError("Errore in fase di sincronizzazione cloud " + ex.ToString());

                    aTimer.Enabled = false;

                    this.notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS;
                    ShowBaloon("Attenzione errore << NewRRS >>", "Errore in fase di sincronizzazione cloud " + ex.ToString());

                }

            }
            catch (Grpc.Core.RpcException ex)
            {
                // gRPC failures that arrive unwrapped, outside a .Result, are logged and shown
                // with their status code and detail.
                if (logger != null)
                    logger.LogError($@"Errore in fase di sincronizzazione cloud {ex.Message}
                                                                      Status code: {ex.Status.StatusCode}
                                                                      Message: {ex.Status.Detail}");

                aTimer.Enabled = false;

                this.notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS;
                ShowBaloon("Attenzione errore << NewRRS >>", $@"Errore in fase di sincronizzazione cloud {ex.Message}
                                                                      Status code: {ex.Status.StatusCode}
                                                                      Message: {ex.Status.Detail}");
            }
            catch (Exception ex)
            {
                // Any other exception, including rethrown credential errors, is logged when a
                // logger exists and shown in full.
                if (logger != null)
                    logger.LogError("Errore in fase di sincronizzazione cloud " + ex.ToString());

                aTimer.Enabled = false;

                this.notifyIcon1.Icon = global::SyncRRS_New.Properties.Resources.NewRRS;

                ShowBaloon("Attenzione errore << NewRRS >>", "Errore in fase di sincronizzazione cloud " + ex.ToString());

            }
        }

        /// <summary>
        /// Opens an empty modal Form on a pool thread; as async void, the caller returns at the
        /// await.
        /// </summary>
        private static async void ShowDialogAsync()
        {
            await Task.Run(() =>
            {
                Form form1 = new Form();
                form1.ShowDialog();
            });
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes the container, which disposes notifyIcon1 and removes it from the tray.
        /// </summary>
        public void Dispose()
        {
            components.Dispose();
        }
        #endregion
    }
}
