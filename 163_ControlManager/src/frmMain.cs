/*
 * Runs the main MDI window of a Windows administration console. On load it reads registry and
 * database state to build the title and decide which menu entries are visible or enabled. Each
 * menu click then opens a child form, starts a Windows tool or helper executable, or calls into
 * GenericUtils and the DAO layer. The pgRegistryKeyFounded flag is written by
 * VerificaPGRegistryKey and read by the title logic and EnableMenuItems, so the check must run
 * before either; the registry-key handler repeats that same order. While any child form is active
 * the main menu is disabled, and MdiChildActivate starts a utility mode when a server-settings
 * child closes with an update pending.
 */
using System;
using System.Windows.Forms;
using System.Security.Principal;
using System.Diagnostics;
using Microsoft.Win32;
using Utility;
using DAO;
using Beans;
using MilleBridge;
using MilleBridge.Adapter;
using Utility.Schema;
using System.Collections.Generic;
using ControlManager.Sqlite;
using System.IO;

namespace ControlManager
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// True when the registry lookup for the PostgreSQL folder returned a non-null value. Only
        /// VerificaPGRegistryKey writes it; frmMain_Load and EnableMenuItems read it.
        /// </summary>
        private bool pgRegistryKeyFounded;

        /// <summary>
        /// Checks the current process token against the built-in Administrators role. Under UAC, an
        /// administrator account running without elevation gets a filtered token, so this returns
        /// false until the program is started elevated.
        /// </summary>
        public static bool IsRunAsAdmin()
        {
            WindowsIdentity idenity = WindowsIdentity.GetCurrent();
            WindowsPrincipal princ = new WindowsPrincipal(idenity);
            return princ.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Returns the elevation result unchanged, so each caller decides whether to stop. Only
        /// when not elevated and DaiAvviso is true does it show a warning: MsgText if given,
        /// otherwise the default text when MsgText is null or empty.
        /// </summary>
        public static bool CheckAdmin(bool DaiAvviso = true, string MsgText = "")
        {
            var Ok = IsRunAsAdmin();
            if (!Ok & DaiAvviso)
            {
                if (string.IsNullOrEmpty(MsgText))
                    MsgText = "E' necessario avviare il programma come amministratore per eseguire questa procedura!";
                System.Windows.Forms.MessageBox.Show(MsgText, "Centrale di Controllo", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
            return Ok;
        }

        public frmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The title is built in steps. For example, on a non-client machine without the registry
        /// key, running unelevated, it ends with "  -  ATTENZIONE: …", then " - " plus the product
        /// version, then " (NON admin)". The registry check runs first because both the title
        /// branch and EnableMenuItems read its flag.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            VerificaPGRegistryKey();
            // A client workstation gets only the client suffix; the missing-key warning applies
            // only to non-client machines.
            if (GenericUtils.IsPsClientWorkStation())
            {
                Text += "  -  POSTAZIONE CLIENT";
            }
            else
            {
                if (!pgRegistryKeyFounded)
                {
                    Text += "  -  ATTENZIONE: directory Postgres non trovate nel registro. Valorizzarle da menu 'GestioneArchivi Archivi => Postgresql Registry Key'";
                }
            }

            Text += " - " + Application.ProductVersion.ToString();
            if (!IsRunAsAdmin())
            {
                Text += " (NON admin)";
            }

            EnableMenuItems();
        }

        private void VerificaPGRegistryKey()
        {
            object pgPath = GenericUtils.GetPostresqlFolderFromRegistry();
            // A null return means the key or value is absent; any other object counts as found,
            // even an empty string.
            pgRegistryKeyFounded = (pgPath != null);
        }

        /// <summary>
        /// The PostgreSQL backup entry needs both the key and a non-client machine, and the
        /// antivirus check needs the key because it writes into the data folder. Setting the key is
        /// offered only while it is missing. AbilitaMenuSchemaPostgres, called at the end,
        /// separately sets Visible on the backup entry; the entry is usable only when both its
        /// Enabled and Visible conditions hold.
        /// </summary>
        private void EnableMenuItems()
        {
            miBackupPstgres.Enabled = pgRegistryKeyFounded && !GenericUtils.IsPsClientWorkStation();
            miVerificaEsclusioniAntivirus.Enabled = pgRegistryKeyFounded;
            miImpostaRegistryKey.Enabled = !pgRegistryKeyFounded;
            //ATTENZIONE: voce da disabilitare in caso di cliente
            object debug;
            // OpenSubKey returns null when the key is absent. The ?. operator then leaves debug
            // null, which hides the Prontuario menu.
            using (RegistryKey keyDebug = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Elvetia-Teltaza"))
            {
                debug = keyDebug?.GetValue("debug");
            }
            if (debug == null)
            {
                miProntuario.Visible = false;
            }
            else
            {
                // Any value whose string form is not exactly "no" shows the menu; the comparison
                // is case-sensitive, so "No" or "0" still show it.
                miProntuario.Visible = debug.ToString() != "no";
            }
            AbilitaMenuSchemaPostgres();
        }

        /// <summary>
        /// Both entries start hidden. They become visible only on a non-client machine whose
        /// connection string resolves to a PostgreSQL server. An exception while resolving the
        /// server type is swallowed and leaves them hidden; ControllaAggiornaVersioneSchema catches
        /// its own errors.
        /// </summary>
        private void AbilitaMenuSchemaPostgres()
        {
            miVersioneSchemaPostgresql.Visible = false;
            miBackupPstgres.Visible = false;
            if (!GenericUtils.IsPsClientWorkStation())
            {
                try
                {
                    bool isAbilitato = GenericUtils.getServerType(GenericUtils.MilleDbCnnString()) == GenericUtils.DbServerType.PostgreSQL;
                    miVersioneSchemaPostgresql.Visible = isAbilitato;
                    miBackupPstgres.Visible = isAbilitato;
                    if (isAbilitato)
                    {
                        ControllaAggiornaVersioneSchema();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Resets the texts and disables the update entry first, so that a failure in the schema
        /// DLL leaves these defaults instead of stale values from an earlier check.
        /// </summary>
        private void ControllaAggiornaVersioneSchema()
        {
            miInfoSchemaPostgresql.Text = "Versione: nessuna informazione";

            miAggiornamentoDisponibile.Text = "Aggiornamento non disponibile";
            miAggiornamentoDisponibile.Enabled = false;
            try
            {
                AggiornamentoSchemaDll sDll = new AggiornamentoSchemaDll();
                string vTabella = sDll.DammiUltimaVersioneSchema();
                string vDatabase = sDll.DammiVersioneDatabase();
                // Plain string inequality decides the result. For example, table "1.12" against
                // database "1.11" enables the update entry, and so does any other difference,
                // including a database version that is higher. A null vTabella throws here, and
                // the catch keeps the defaults.
                bool aggiornamento = !vTabella.Equals(vDatabase);

                if (aggiornamento)
                {
                    miAggiornamentoDisponibile.Text = "Aggiornamento disponibile";
                }
                // The version text is replaced only after both DLL calls have returned.
                miInfoSchemaPostgresql.Text = "Versione: " + vDatabase;
                miAggiornamentoDisponibile.Enabled = aggiornamento;

            }
            catch (Exception)
            {
            }
        }


        #region Item click events
        private void miAbout_Click(object sender, EventArgs e)
        {
            var frm = new frmAbout() { MdiParent = this };
            frm.Show();
        }

        /// <summary>
        /// Fires whenever the active child changes, including when the last child goes away and
        /// ActiveMdiChild becomes null. The menu is enabled only while no child is active. The
        /// update branch inspects the first entry of MdiChildren, which must be a frmServerSettings
        /// with Update set. Only Prontuario and Tabelle map to a utility mode; any other
        /// TipoAggiornamento does nothing.
        /// </summary>
        private void frmMain_MdiChildActivate(object sender, EventArgs e)
        {
            mainMenu.Enabled = (ActiveMdiChild == null);
            if (ActiveMdiChild == null
                && MdiChildren.Length != 0
                && MdiChildren[0].GetType() == typeof(frmServerSettings)
                && ((frmServerSettings)MdiChildren[0]).Update)
            {
                if (((frmServerSettings)MdiChildren[0]).TipoAggiornamento == TipoAggiornamento.Prontuario)
                    startUtilMgr(GenericUtils.UtilMgrStartMode.PRONTUARIO, string.Empty);
                else if (((frmServerSettings)MdiChildren[0]).TipoAggiornamento == TipoAggiornamento.Tabelle)
                    startUtilMgr(GenericUtils.UtilMgrStartMode.TABELLE, string.Empty);
            }
        }

        /// <summary>
        /// Remote access requires elevation and passes true to the form's constructor. Portable
        /// mode below uses the parameterless constructor and skips the admin check.
        /// </summary>
        private void miAccessoRemoto_Click(object sender, EventArgs e)
        {
            if (CheckAdmin(true))
            {
                var frm = new frmAccessoRemoto(true) { MdiParent = this };
                frm.Show();
            }
        }

        private void miModalitaPortatile_Click(object sender, EventArgs e)
        {
            var frm = new frmAccessoRemoto() { MdiParent = this };
            frm.Show();
        }

        private void miAdminTools_Click(object sender, EventArgs e)
        {
            // control.exe with the admintools canonical name opens the Windows Administrative
            // Tools folder.
            startProcess("control", " admintools");
        }

        /// <summary>
        /// Starts the process without waiting for it. Any start failure, such as an executable that
        /// cannot be found, is shown as a message box with the exception text.
        /// </summary>
        private void startProcess(string process, string arguments)
        {
            try
            {
                var p = createProcess(process, arguments);
                p.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// With UseShellExecute false, FileName must resolve to an executable, searched along the
        /// usual path; this is why bare names like "control" or "regedit" work. EnableRaisingEvents
        /// must be true for the Exited handler in startProcessMSGBox to fire. The working directory
        /// is the application's base folder, so PSBackup.exe and relative paths resolve there.
        /// </summary>
        private Process createProcess(string process, string arguments)
        {
            var p = new Process()
            {
                EnableRaisingEvents = true,
                StartInfo =
                {
                    UseShellExecute = false,
                    FileName = process,
                    Arguments = arguments,
                    WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                    WindowStyle = ProcessWindowStyle.Normal
                }
            };
            return p;
        }

        private void miWindowsFirewall_Click(object sender, EventArgs e)
        {
            startProcess("control", "firewall.cpl");
        }

        private void miNetworkConnections_Click(object sender, EventArgs e)
        {
            startProcess("control", "netconnections");
        }

        private void miOdbcAd32_Click(object sender, EventArgs e)
        {
            startProcess("odbcad32", string.Empty);
        }

        private void miRegedit_Click(object sender, EventArgs e)
        {
            startProcess("regedit", string.Empty);
        }

        private void miStampanti_Click(object sender, EventArgs e)
        {
            startProcess("control", " printers");
        }

        private void miUtentiWindows_Click(object sender, EventArgs e)
        {
            // The user-accounts applet is started only when elevated.
            if (CheckAdmin(true))
            {
                startProcess("control", " userpasswords2");
            }
        }

        private void visioneErrorelogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // errore.log is expected next to the executable and is opened with Notepad.
            string logErrorPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errore.log");
            startProcess("notepad.exe", logErrorPath);
        }

        /// <summary>
        /// Access is allowed by default. Only when user_opzioni has at least one row with either
        /// cloud option set to true (ilike matches case-insensitively) must someone log in. The
        /// form then opens only if that user has neither legacy sync nor the new RRS flag enabled.
        /// Cancelling the login returns without any message.
        /// </summary>
        private void rRSLocaleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CheckAdmin(true))
            {
                var abilita = true;

                using (var msd = new MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
                {
                    // Controllo se esistono medici con abilitazione alla sincronizzazione cloud attiva.
                    if (Convert.ToInt16(msd.ScalarExecute("select count(*) from user_opzioni where opzione in ('syncenabled', 'NewRRS_cloud_enabled') and valore ilike 'true'")) > 0)
                    {
                        bool connectToLocal;
                        string ssoToken;
                        // The arguments are: practitioners not restricted, admin excluded, guest
                        // users excluded. The out values other than the user are not used here.
                        var currentUser = DisplayLoginScreen(out connectToLocal, false, out ssoToken, true, true);
                        if (currentUser == null)
                            return;
                        abilita = !DAO.Millewin.DaoTools.IsSyncEnabled(currentUser.IdMw.IdStr, GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString()))
                            && !msd.IsNewRRSEnabled(currentUser.IdMw.IdStr); // Controllo ogni utente (medico) per determinare se abilitare la maschera RSS locale.
                    }
                }

                if (abilita)
                {
                    var frm = new frmLocalRRS() { MdiParent = this };
                    frm.Show();
                }
                else
                    MessageBox.Show("Funzione non accessibile per medici con sincronizzazione cloud attiva.", "Attenzione.", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void miBackupScheduler_Click(object sender, EventArgs e)
        {
            if (CheckAdmin(true))
            {
                // The warning is shown before the scheduler form, and it is shown for every click.
                MessageBox.Show("ATTENZIONE!\r\nE' importante, come misura minima di precauzione, effettuare la copia di salvataggio dei dati e delle immagini (allegati) su dispositivi di archiviazione esterni (esempio Hard Disk esterno).", "Centrale di Controllo", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                var frm = new frmBackupScheduler() { MdiParent = this };
                frm.Show();
            }
        }

        private void miBackup_Click(object sender, EventArgs e)
        {
            if (CheckAdmin(true))
            {
                MessageBox.Show("ATTENZIONE!\r\nE' importante, come misura minima di precauzione, effettuare la copia di salvataggio dei dati e delle immagini (allegati) su dispositivi di archiviazione esterni (esempio Hard Disk esterno).", "Centrale di Controllo", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                using (FolderBrowserDialog fd = new FolderBrowserDialog())
                {
                    // Cancelling the folder dialog skips the backup entirely.
                    if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {

                        string pName = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PSBackup.exe");
                        // For a selected folder of D:\Backup, the arguments become the quoted
                        // switch "/B=D:\Backup".
                        startProcessMSGBox(pName, _build_command_line(fd.SelectedPath), "Backup");
                    }
                }
            }

        }

        /// <summary>
        /// The Exited handler runs on a thread-pool thread because no SynchronizingObject is set,
        /// so these message boxes are not owned by this form. ExitCode 0 reports success, 50005
        /// reports a database access error, and every other code reports a generic error.
        /// </summary>
        private void startProcessMSGBox(string process, string arguments, string processName = null)
        {
            try
            {
                Process proc = createProcess(process, arguments);
                proc.Exited += new EventHandler((s, e) =>
                {
                    if (String.IsNullOrEmpty(processName))
                    {
                        // The fallback name is the file name up to its first dot. For example,
                        // C:\app\PSBackup.exe yields "PSBackup", and "My.Tool.exe" yields only
                        // "My".
                        processName = Path.GetFileName(process).Split('.')[0];
                    }
                    switch (proc.ExitCode)
                    {
                        case 0:
                            MessageBox.Show(processName + " terminato con successo", processName);
                            break;
                        case 50005:
                            MessageBox.Show("Errore nell'accesso al database. \nProbabilmente Millewin è in esecuzione. \nChiuderlo e riprovare", processName);
                            break;
                        default:
                            MessageBox.Show("Errore in " + processName, processName);
                            break;
                    }
                });

                proc.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// An empty or null folder yields an empty argument string. The helper then starts with no
        /// switch.
        /// </summary>
        private string _build_command_line(string backup_folder)
        {
            string c_line = string.Empty;
            if (string.IsNullOrEmpty(backup_folder))
            {
                return c_line;
            }
            // A trailing backslash is doubled because, under standard Windows argument parsing, a
            // backslash right before the closing quote would escape that quote. For example, D:\
            // becomes "/B=D:\\" in quotes, which parses back to /B=D:\.
            if (backup_folder.EndsWith("\\"))
            {
                backup_folder += "\\";
            }
            c_line = "\"/B=" + backup_folder;
            c_line += "\"";
            return c_line;
        }

        /// <summary>
        /// The sequence is: confirm, then pick a file, then end the listed processes by name, then
        /// launch PSBackup in restore mode. The processes are ended only after a file is chosen, so
        /// cancelling either dialog leaves them running, as the confirmation text that asks for the
        /// client to be closed implies.
        /// </summary>
        private void miRestore_Click(object sender, EventArgs e)
        {
            if (CheckAdmin(true))
            {
                if (MessageBox.Show("Il ripristino potrebbe durare diversi minuti. \nE' necessario che Millewin sia chiuso prima di procedere. \nSei sicuro di voler procedere?", "Ripristino della base dati di Millewin.", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {

                    using (OpenFileDialog ofd = new OpenFileDialog())
                    {
                        ofd.Title = "Selezionare un file valido di backup";
                        if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            GenericUtils.FindAndKillProcess("MilleUpdater");
                            GenericUtils.FindAndKillProcess("Millewin");
                            GenericUtils.FindAndKillProcess("Millepat");
                            GenericUtils.FindAndKillProcess("QueueConsumer");
                            GenericUtils.FindAndKillProcess("NORVATEC.ThinChatClient");
                            GenericUtils.FindAndKillProcess("NorvatecFrameworkShell");
                            GenericUtils.FindAndKillProcess("MilleDownload");
                            GenericUtils.FindAndKillProcess("Concentratore");
                            GenericUtils.FindAndKillProcess("wanclnt");
                            GenericUtils.FindAndKillProcess("wancoop");
                            GenericUtils.FindAndKillProcess("GestoreSocket");
                            GenericUtils.FindAndKillProcess("GestoreInvioXDE");
                            GenericUtils.FindAndKillProcess("GestoreRicezioneXDE");
                            GenericUtils.FindAndKillProcess("SoleRpcserver");
                            GenericUtils.FindAndKillProcess("NewSync");
                            GenericUtils.FindAndKillProcess("mw_aic");
                            GenericUtils.FindAndKillProcess("NorvatecChatServer");
                            GenericUtils.FindAndKillProcess("NorvatecNREServer");
                            GenericUtils.FindAndKillProcess("VelnoLin");
                            // The same helper executable as backup; only the argument switch
                            // differs.
                            string pName = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PSBackup.exe");
                            startProcessMSGBox(pName, _build_command_line_for_restore(ofd.FileName), "Restore");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For C:\bk\db.backup the result is the quoted switch "$R/B=C:\bk\db.backup". No backslash
        /// doubling is done, because a file name does not end in a separator. An empty name gives
        /// an empty string.
        /// </summary>
        private string _build_command_line_for_restore(string backup_file_name)
        {
            string c_line = string.Empty;
            if (string.IsNullOrEmpty(backup_file_name))
            {
                return c_line;
            }
            c_line = "\"$R/B=" + backup_file_name;
            c_line += "\"";
            return c_line;
        }

        private void miSalvataggioSenzaAllegati_Click(object sender, EventArgs e)
        {
            // Calls the one-argument overload directly rather than going through the startUtilMgr
            // wrapper used by the other save entries.
            GenericUtils.StartUtilMgr(GenericUtils.UtilMgrStartMode.SALVATAGGIO_SENZA_ALLEGATI);
        }

        /// <summary>
        /// Wraps GenericUtils.StartUtilMgr so that any exception it throws appears as a message box
        /// instead of leaving the click handler.
        /// </summary>
        private void startUtilMgr(GenericUtils.UtilMgrStartMode umsm, string complete_file_name)
        {
            try
            {
                GenericUtils.StartUtilMgr(umsm, complete_file_name);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void salvataggioCompletoConAllegatiToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            startUtilMgr(GenericUtils.UtilMgrStartMode.SALVATAGGIO_COMPLETO_CON_ALLEGATI, string.Empty);
        }

        private void salvataggioDeiTestiToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            startUtilMgr(GenericUtils.UtilMgrStartMode.SALVATAGGIO_TESTI, string.Empty);
        }

        private void salvataggioPazientiDiUnUtenteToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            startUtilMgr(GenericUtils.UtilMgrStartMode.SALVATAGGIO_PAZIENTI_UTENTE, string.Empty);
        }

        private void ripristinoToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The restore requires elevation; the attachment restore below has the same
            // requirement.
            if (CheckAdmin(true))
            {
                string complete_file_name = string.Empty;
                using (OpenFileDialog ofd = new OpenFileDialog())
                {
                    ofd.Filter = "Sqlite Files|*.db3;*.db";
                    // The dialog result is ignored. Cancelling leaves FileName empty, and the
                    // IsNullOrEmpty check below then skips the restore.
                    ofd.ShowDialog();
                    complete_file_name = ofd.FileName;
                }
                if (!string.IsNullOrEmpty(complete_file_name))
                {
                    startUtilMgr(GenericUtils.UtilMgrStartMode.RIPRISTINO, complete_file_name);
                }
            }
        }

        /// <summary>
        /// Reconciles patient codes between a SQLite backup and the "milleps" database. It first
        /// intersects the header patient list with the database list. An empty intersection returns
        /// true with no changes. Each shared code whose record loads from the database has that
        /// record deleted, logged in delstory and re-saved. Then the code's patient id in the
        /// SQLite file is updated with a new GUID. The method returns false on any exception or the
        /// first failed SQLite update.
        /// </summary>
        private bool _preemptive_ckeck(string filename)
        {
            bool res = true;
            List<string> hedaerPatients = new List<string>();
            List<string> dbPatients = new List<string>();
            List<string> commonCodePaz = new List<string>();
            try
            {
                using (SqliteManager sqm = new SqliteManager(filename))
                {
                    hedaerPatients = sqm.GetHeaderPatientList();
                }
                DBConnectionParams param = GenericUtils.GetParamsFromMillePs_dsn("milleps");
                using (MilleDbStorage msd = new MilleDbStorage(param))
                {
                    
                    dbPatients = msd.GetPatientCodeListFromUser();
                }

                foreach (var item in hedaerPatients)
                {
                    // IndexOf scans the whole database list for each header code, so the cost
                    // grows with the product of the two list sizes.
                    if (dbPatients.IndexOf(item) >= 0)
                    {
                        commonCodePaz.Add(item);
                    }
                }

                if (commonCodePaz.Count == 0)
                {
                    return res;
                }

                using (MilleDbStorage msd = new MilleDbStorage(param))
                {
                    foreach (var item in commonCodePaz)
                    {
                        DateTime tl = new DateTime(1900, 1, 1, 0, 0, 0);
                        // The same fixed date is passed for every patient. An empty stream means
                        // nothing is deleted or re-saved for that code, though the SQLite update
                        // below still runs.
                        string stream_by_db = msd.PatientLoad(item, tl);
                        if (!string.IsNullOrEmpty(stream_by_db))
                        {
                            using (PazienteAdapter ppa = new PazienteAdapter(param))
                            {
                                // Deletion must succeed before anything is written. If it fails,
                                // the patient stays in the database unchanged.
                                if (ppa.DeletePatient(item, true))
                                {
                                    List<object> to_save = new List<object>();

                                    DateTime dt_upd = DateTime.Now;
                                    List<MilleBridge.DBModel.delstory> deleted_story = new List<MilleBridge.DBModel.delstory>();
                                    MilleBridge.DBModel.delstory ds = new MilleBridge.DBModel.delstory();
                                    ds.ds_id = MilleBridgeUtility.getGUid();
                                    ds.codice = item;
                                    ds.tabella = "pazienti";
                                    ds.userid = "WANIMPL";
                                    ds.riga_id = " ";
                                    ds.time_last = dt_upd;
                                    ds.data_upd = dt_upd;
                                    deleted_story.Add(ds);

                                    // to_save holds one element, the delstory list itself,
                                    // matching what SaveMillewinBeans receives.
                                    to_save.Add(deleted_story);

                                    // The patient's data is re-saved even when the delstory record
                                    // was not written (delCount is 0), because the patient has
                                    // already been deleted from the database.
                                    int delCount = msd.SaveMillewinBeans(to_save, DateTime.Now, DateTime.Now, true, true, false);

                                    {
                                        string tlast = MilleBridgeUtility.getGUid();
                                        // Rebuilds beans from the stream loaded before the
                                        // deletion. A fresh GUID is passed as tlast to the method
                                        // that saves them with a replaced patient code.
                                        to_save = MilleDbStorage.StreamToBeans(stream_by_db);
                                        msd.SaveMillewinBeansAndReplaceCodPaz(to_save, DateTime.Now, DateTime.Now, false, true, tlast);
                                    }
                                }

                            }
                        }

                        // The SQLite file is reopened for each patient. Because res is combined
                        // with &&, one failure keeps it false and breaks the loop, so later codes
                        // are left untouched.
                        using (SqliteManager sqm = new SqliteManager(filename))
                        {
                            string tlast = MilleBridgeUtility.getGUid();
                            res = sqm.UpdatePatientId(item, tlast) && res;
                            if (!res)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
                res = false;
            }

            return res;
        }

        private void ripristinoAllegatiToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (CheckAdmin(true))
            {
                string complete_file_name = string.Empty;
                // An empty file name is passed on purpose, so the attachment restore runs without
                // a preselected file.
                startUtilMgr(GenericUtils.UtilMgrStartMode.RIPRISTINO_ALLEGATI, complete_file_name);
            }
        }

        private void miAggiornaDaInternet_Click(object sender, EventArgs e)
        {
            // The TipoAggiornamento set here is read back by frmMain_MdiChildActivate when this
            // child is no longer active, to pick the Prontuario utility mode.
            var frm = new frmServerSettings() { TipoAggiornamento = TipoAggiornamento.Prontuario, MdiParent = this };
            frm.Show();
        }

        private void miAggiornaTabDaInternet_Click(object sender, EventArgs e)
        {
            // Same flow as above, but Tabelle selects the tables mode.
            var frm = new frmServerSettings() { TipoAggiornamento = TipoAggiornamento.Tabelle, MdiParent = this };
            frm.Show();
        }

        /// <summary>
        /// Tests the antivirus exclusion for the PostgreSQL data folder. It makes that folder the
        /// process's current directory and, after confirmation, writes AP.com there with the
        /// standard EICAR antivirus test string. If the antivirus reacts, the folder is not
        /// excluded. A missing registry value stops the check with a message.
        /// </summary>
        private void verificaEsclusioniAntivirusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            object pgDataPath = GenericUtils.GetPostresqlDataFolderFromRegistry();
            if (pgDataPath == null)
            {
                MessageBox.Show("Attenzione: Impossibile effettuare la verifica.\nDati Postgres non correttamente valorizzati nel registry.");
            }
            else
            {
                Environment.CurrentDirectory = pgDataPath.ToString();
                if (MessageBox.Show("Attenzione: per verificare l'esclusione della cartella " + pgDataPath + " dall'Antivirus sarà simulato l'effettivo intervento effettuato dall'Antivirus in caso di presenza di un virus da segnalare.\nSe l'Antivirus segnalerà la presenza di un virus la cartella non è stata correttamente esclusa.\nProcedere alla simulazione?", "Verifica Antivirus", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    // The relative file name resolves against the current directory set above, so
                    // AP.com lands inside the data folder.
                    using (System.IO.StreamWriter file = new System.IO.StreamWriter("AP.com"))
                    {
                        file.Write(@"X5O!P%@AP[4\PZX54(P^)7CC)7}$EICAR-STANDARD-ANTIVIRUS-TEST-FILE!$H+H*");
                    }
                    // Restores the base folder as the current directory, which createProcess and
                    // other relative paths expect.
                    Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
                }
            }
        }

        /// <summary>
        /// Writes HomePostgres as the chosen folder and PgData as its Data subfolder under HKLM;
        /// for example, C:\PG gives C:\PG\Data. Writing under HKLM is why elevation is required.
        /// Afterwards the flag is re-read and the menus re-applied in the same order as on load.
        /// The title is reset to the base text, which drops the version and admin suffixes as well.
        /// </summary>
        private void miImpostaRegistryKey_Click(object sender, EventArgs e)
        {
            if (!CheckAdmin(true))
            {
                return;
            }
            using (FolderBrowserDialog fd = new FolderBrowserDialog())
            {
                if (fd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    using (RegistryKey keyToInsert = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\database"))
                    {
                        keyToInsert.SetValue("HomePostgres", fd.SelectedPath);
                        keyToInsert.SetValue("PgData", System.IO.Path.Combine(fd.SelectedPath, "Data"));
                    }
                    VerificaPGRegistryKey();
                    EnableMenuItems();
                    Text = "Centrale di Controllo";
                }
            }
        }

        private void informazioniInstallazioneToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var frm = new frmInstalInfo() { MdiParent = this };
            frm.Show();
        }

        private void miAggiornaSchemaPosgresql_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("E' necessario ripetere l'aggiornamento dello schema su tutte le postazioni che vengono sincronizzate.\n\nE' necessario che Millewin sia chiuso prima di procedere. \nSei sicuro di voler procedere?", "Aggiornamento dello schema di PostgresSQL", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
            {
                // The entry is disabled before the DLL call. On success
                // ControllaAggiornaVersioneSchema recomputes the entry; on failure it stays
                // disabled until the next check.
                miAggiornamentoDisponibile.Enabled = false;
                try
                {
                    var sDll = new AggiornamentoSchemaDll();
                    // Any exception from the update, or from the version re-check, ends up in the
                    // failure message below.
                    sDll.AggiornaSchema(true);
                    ControllaAggiornaVersioneSchema();
                    System.Windows.Forms.MessageBox.Show("Schema aggiornato con successo.", "INFORMAZIONE");
                }
                catch (Exception)
                {
                    System.Windows.Forms.MessageBox.Show("Impossibile aggiornare lo schema.", "ATTENZIONE");
                }

            }
        }

        private void gestioneLogToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var frm = new frmLogManager() { MdiParent = this };
            frm.Show();
        }

        private void abilitaToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shows the login form modally with this form as owner. The user, connectToLocal and the
        /// SSO token are read after the dialog closes and before the form is disposed. A null user
        /// means no login was completed. The fourth Login argument is always false here.
        /// </summary>
        private User DisplayLoginScreen(out bool connectToLocal, bool onlyPractiotioner, out string ssoToken, bool noAdmin = false, bool noOspiti = false, bool SSOActive = false)
        {
            User currentUser = null;
            using (Login frm = new Login(onlyPractiotioner, noAdmin, noOspiti, false, SSOActive))
            {
                frm.Owner = this;
                frm.ShowDialog();
                currentUser = frm.UserCorrente;
                connectToLocal = frm.ConnectToLocal;
                ssoToken = frm.SSOToken;
            }

            return currentUser;
        }

        private void ConfiguraCloudToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CheckAdmin(true))
            {
                var connectToLocal = false;
                User curUser;
                string ssoToken;

                // SSO is used only when the resource value is exactly "yes", case-sensitive. In
                // the SSO branch connectToLocal stays false.
                var isActiveSSO = "yes".Equals(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "SSO_attiva"));
                if (isActiveSSO)
                {
                    if ((curUser = LoginWithSSO(out ssoToken)) == null)
                    {
                        return;
                    }
                }
                else
                {
                    // This branch runs only when isActiveSSO is false, so the login screen always
                    // receives false for SSOActive here.
                    if ((curUser = DisplayLoginScreen(out connectToLocal, false, out ssoToken, true, true, isActiveSSO)) == null)
                        return;
                }

                // The child form receives the user, the local-connection choice and the SSO token,
                // which is empty when no SSO login was made.
                var frm = new frmCloudFunction(curUser, connectToLocal, ssoToken) { MdiParent = this };
                frm.Show();
            }
        }

        /// <summary>
        /// Parses the SSO reply as lines separated by Environment.NewLine, each in key=value form.
        /// For example, "SSOToken=abc", "username=user1" gives token abc and username user1. A line
        /// that does not split into exactly two parts is skipped, so a value containing '=' is
        /// dropped. A repeated key keeps its last value.
        /// </summary>
        private User LoginWithSSO(out string ssoToken)
        {
            ssoToken = String.Empty;
            try
            {
                // Faccio il login
                var ssoRetVal = new DradeVia.DradeVia().Login("Centrale di Controllo", GetType().Assembly.GetName().Name + ".exe", true);
                // An empty reply, or "abort" in any letter case, returns null without showing a
                // message.
                if (String.IsNullOrEmpty(ssoRetVal) || ssoRetVal.ToLower().Equals("abort"))
                {
                    return null;
                }

                var ssoActionInfo = new Dictionary<string, string>();
                foreach (var part in ssoRetVal.Split(new[] { Environment.NewLine }, StringSplitOptions.None))
                {
                    var attribute = part.Split('=');
                    if (attribute.Length == 2)
                    {
                        ssoActionInfo[attribute[0]] = attribute[1];
                    }
                }

                ssoToken = ssoActionInfo.ContainsKey("SSOToken") ? ssoActionInfo["SSOToken"] : String.Empty;
                var username = ssoActionInfo.ContainsKey("username") ? ssoActionInfo["username"] : String.Empty;
                var executedAction = ssoActionInfo.ContainsKey("executedAction") ? ssoActionInfo["executedAction"] : String.Empty;

                // A missing token is checked before the username, so a reply lacking both reports
                // only the authentication message.
                if (String.IsNullOrEmpty(ssoToken))
                {
                    MessageBox.Show("Impossibile accedere alla maschera di configurazione Cloud in assenza di un'autenticazione corretta", "Centrale di Controllo", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return null;
                }

                if (String.IsNullOrEmpty(username))
                {
                    MessageBox.Show("Utente non recuperato correttamente", "Centrale di Controllo", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return null;
                }

                using (var ua = new UserAdapter(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())))
                {
                    User currentUser = null;
                    // The SSO username is resolved against the local user table. A name with no
                    // matching user gets the same warning as an empty name.
                    currentUser = (User)ua.GetUserFromUsername(username);

                    if (currentUser == null)
                    {
                        MessageBox.Show("Utente non recuperato correttamente", "Centrale di Controllo", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        return null;
                    }

                    return currentUser;
                }
            }
            catch (Exception ex)
            {
                // Any exception during the SSO call, the parsing or the database lookup is shown
                // with its message, and no user is returned.
                MessageBox.Show($"Errore imprevisto durante il login.{Environment.NewLine}{ex.Message}", "Centrale di Controllo", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return null;
            }
        }

        #endregion
    }
}
