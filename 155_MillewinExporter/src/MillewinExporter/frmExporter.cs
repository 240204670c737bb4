/*
 * Logs a user in when the dialog is first shown, lists that user's patients in a checked list, and
 * exports the checked ones into a chosen folder on a BackgroundWorker. The constructor stores the
 * credentials and builds the connection parameters and the PatientExporter that every later step
 * shares. It also wires the worker's three events. The Shown handler chooses one of three login
 * paths and then fills the list. The Export button locks the inputs and passes the folder and a
 * snapshot of the checked items to the worker. The worker writes one subfolder per patient, then
 * writes exemptions and assessments into the root folder, and its completion handler unlocks the
 * form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.IO;
using System.Windows.Forms;

namespace MillewinExporter
{
    /// <summary>
    /// Form che esporta i dati di millewin verso una cartella
    /// </summary>
    public class frmExporter : Form
    {
        /// <summary>
        /// Costruttore che necessità del nome utente e obbligatoriamento della password
        /// </summary>
        public frmExporter(string p_user, string p_pwd)
        {
            // Bootstrap runs first, before the logger, the connection string and the exporter are
            // created.
            Startup.Bootstrap.Initialize();

            // The logger is set here as well, so kfLog is not left null when InitLog swallows an
            // exception.
            kfLog = log4net.LogManager.GetLogger(typeof(frmExporter));
            swkExport_backgroundWorker = new BackgroundWorker();

            aaxUser = p_user;
            aaxPassword = p_pwd;
            InitializeComponent();
            // The parameters are parsed once from the DSN string and reused by the exporter and by
            // the login dialog.
            boxConnectionParams = Utility.GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString());
            daoProxy = new ExportLogic.PatientExporter(boxConnectionParams);

            InitLog();

            // BackgroundWorker throws InvalidOperationException from ReportProgress and
            // CancelAsync unless these two flags are set.
            swkExport_backgroundWorker.WorkerReportsProgress = true;
            swkExport_backgroundWorker.WorkerSupportsCancellation = true;

            swkExport_backgroundWorker.DoWork += new DoWorkEventHandler(swkExport_DoWork);
            // set up the progress changed event handler...
            swkExport_backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(
                swkExport_ProgressChanged);

            swkExport_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(swkExport_RunWorkerCompleted);
        }
        /// <summary>
        /// Macro per inizializzare e serializzare correttamente il file di log
        /// </summary>
        public void InitLog()
        {
            try
            {
                // The config is looked for in a "config" subfolder of the application base
                // directory.
                string percorsoxml = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config"), "log4net.config");
                if (File.Exists(percorsoxml))
                {
                    // The repository is configured only once, so opening the form a second time
                    // does not reload the XML.
                    if (!log4net.LogManager.GetRepository().Configured)
                    {
                        log4net.Config.XmlConfigurator.Configure(new FileInfo(percorsoxml));
                    }
                    kfLog = log4net.LogManager.GetLogger(typeof(frmExporter));
                }
                else
                {
                    kfLog = log4net.LogManager.GetLogger(typeof(frmExporter));
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// è l'evento innescato alla fine della procedura di sincronizzazione che riporta gli oggetti e controlli allo stato di partenza
        /// </summary>
        /// <param name="o"></param>
        /// <param name="z"></param>
        private void swkExport_RunWorkerCompleted(object o, RunWorkerCompletedEventArgs z)
        {
            // BackgroundWorker raises this on the UI thread, so controls are touched directly. It
            // undoes the locking done in btnExport_Click whether the run finished or was
            // cancelled.
            grpPath.Enabled = true;
            grpPazienti.Enabled = true;
            btnStopExport.Enabled = false;
            btnExport.Enabled = true;
            btnClose.Enabled = true;
        }
        /// <summary>
        /// Evento per il reporting della barra di attivita'
        /// </summary>
        /// <param name="o"></param>
        /// <param name="z"></param>
        private void swkExport_ProgressChanged(object o, ProgressChangedEventArgs z)
        {
            try
            {
                // Each ReportProgress(1) advances the bar by exactly one, whatever percentage is
                // passed. Maximum is the checked count set in Esporta, so with 3 patients the
                // label reads 1, 2, 3. Going past Maximum throws ArgumentOutOfRangeException,
                // which is logged.
                lblValoreBarraAttivita.Text = (++barraAttivita.Value).ToString();
            }
            catch (Exception ex)
            {
                kfLog.Error(ex);
            }
        }
        /// <summary>
        /// Macro che trasforma il nome in un formato più idoneo per il path del file
        /// </summary>
        /// <param name="o">Il nome da formattare " Mario Rossi "</param>
        /// <returns>il nome formattato "MarioRossi"</returns>
        private string Normalizza(string o)
        {
            try
            {
                // The invalid file-name characters are escaped into one regex character class, and
                // every run of them is removed. For example, "12:34/5" becomes "12345". On any
                // exception, including null input, the text is returned unchanged.
                string z = Regex.Escape(new string(Path.GetInvalidFileNameChars()));
                string aa = string.Format(@"([{0}]+)", z);
                return Regex.Replace(o, aa, "");
            }
            catch
            {
                return o;
            }
        }
        /// <summary>
        /// Evento che esegue la procedura di esportazione
        /// </summary>
        /// <param name="o"></param>
        /// <param name="z"></param>
        private void swkExport_DoWork(object o, DoWorkEventArgs z)
        {
            // The argument is the two-element array built in Esporta: index 0 is the target folder
            // and index 1 is the snapshot of checked items.
            object[] args = (object[])z.Argument;
            string dirtarget = (string)args[0];
            foreach (object p in (object[])args[1])
            {
                // Cancellation is checked only between patients, so the patient in progress is
                // finished. After the break, the exemption and assessment exports still run.
                if (swkExport_backgroundWorker.CancellationPending)
                {
                    break;
                }
                try
                {
                    // Any exception from loading the patient skips it, with no progress step, and
                    // the loop goes on to the next one.
                    Beans.PazienteMW pz = daoProxy.GetPatientMw(p as Beans.Interface.IPazienteBase);
                    // The subfolder is named after the fiscal code when present. Otherwise it uses
                    // the normalized IdStr, and as a last resort the root folder itself.
                    string dirtargetpaz = dirtarget;
                    if (!string.IsNullOrWhiteSpace(pz.CodiceFiscale))
                    {
                        dirtargetpaz = Path.Combine(dirtarget, pz.CodiceFiscale);
                    }
                    else if (pz.IdMw != null && !string.IsNullOrWhiteSpace(pz.IdMw.IdStr))
                    {
                        string cf = Normalizza(pz.IdMw.IdStr);
                        dirtargetpaz = Path.Combine(dirtarget, cf);
                        // For id-based names, "x" is appended until the folder does not exist yet.
                        // If "123" exists, "123x" is used. Fiscal-code folders are not
                        // deduplicated.
                        while (Directory.Exists(dirtargetpaz))
                        {
                            cf += "x";
                            dirtargetpaz = Path.Combine(dirtarget, cf);
                        }
                    }
                    // formata la stringa con il codice del lotto
                    // il lotto vuoto viene gestito con "AF"
                    if (pz.Vaccini != null)
                    {
                        foreach (var g in pz.Vaccini)
                        {
                            // A blank lot code is replaced by "AF" before the patient is saved.
                            if (string.IsNullOrWhiteSpace(g.Lotto))
                                g.Lotto = "AF";
                            else
                                g.Lotto.PadRight(20, ' ');

                        }
                    }

                    // The JSON save and the file export have separate try blocks, so a failure in
                    // one still lets the other run and the progress step be reported.
                    try
                    {
                        daoProxy.SavePatientJson(pz, dirtargetpaz);
                    }
                    catch (Exception exd)
                    {
                        kfLog.Error(exd);
                    }

                    try
                    {
                        daoProxy.ExportPatientFiles(pz, dirtargetpaz);
                    }
                    catch (Exception exz)
                    {
                        kfLog.Error(exz);
                    }
                    // This is reported once for each patient that loaded, even if saving or
                    // exporting its files failed.
                    swkExport_backgroundWorker.ReportProgress(1);
                }
                catch (Exception ex)
                {
                    kfLog.Error(ex);
                }

            }
            try
            {
                // The "working" label is toggled on for the two root-level exports and off again
                // afterwards.
                barrattivitamove();
                // These go to the root target folder, not to a patient subfolder, and run once per
                // export.
                daoProxy.ExportExemptions(dirtarget);
                daoProxy.ExportAssessments(dirtarget);
                barrattivitamove();
            }
            catch (Exception exf)
            {
                kfLog.Error(exf);

            }
        }
        /// <summary>
        /// Macro per lampeggiare il testo di visibilità di una label
        /// </summary>
        private void barrattivitamove()
        {
            // This is called from the worker thread. Invoke re-enters the method synchronously on
            // the UI thread before the label is touched.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(barrattivitamove));
                return;
            }
            lblWORKING.Visible = !lblWORKING.Visible;
        }
        /// <summary>
        /// Evento per il login dell'utente e il riempimento della lista di pazienti
        /// </summary>
        /// <param name="o"></param>
        /// <param name="z"></param>
        private void frmConsoleExporter_Shown(object o, EventArgs z)
        {
            bool isphone2 = false;
            Beans.User u = null;
            string xr = null;

            // When the editor_class resource equals "medico_estremo", a supplied username is
            // checked locally and an empty one goes through SSO. Any other value shows the
            // frmMwLogin dialog.
            if ("medico_estremo".Equals(DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "editor_class")))
            {
                if (!String.IsNullOrEmpty(aaxUser))
                {
                    using (MilleBridge.Adapter.UserAdapter userAdp = new MilleBridge.Adapter.UserAdapter(Utility.GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString())))
                    {
                        // An unknown user gets a warning and the form stays open with an empty
                        // list.
                        u = (Beans.User)userAdp.GetUserFromUsername(aaxUser);
                        if (u == null)
                        {
                            MessageBox.Show("Username errato", "USER_NOT_AVAILABLE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        // If the password does not verify, nothing is shown and the list stays
                        // empty. The out string xr is not read here.
                        if (DradeVia.DradeVia.VerifyPassword_LOCAL(u, null, aaxPassword, out xr))
                        {
                            daoUserSSo = u;
                            consLoadList();
                        }
                    }
                }
                else if (String.IsNullOrEmpty(aaxUser))
                {
                    string username; string password; string message;
                    // A false result, either cancel or error, closes the form.
                    isphone2 = SSO_login(out username, out password, out message);

                    if (isphone2)
                    {
                        using (MilleBridge.Adapter.UserAdapter userAdp = new MilleBridge.Adapter.UserAdapter(Utility.GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString())))
                        {
                            // The user is looked up by the username taken from the SSO result.
                            u = (Beans.User)userAdp.GetUserFromUsername(username);
                            if (u == null)
                            {
                                MessageBox.Show("Username errato", "USER_NOT_AVAILABLE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            daoUserSSo = u;
                            consLoadList();
                        }
                    }
                    else
                        Close();
                }
            }
            else
            {
                // The dialog gets the connection parameters and any credentials passed to the
                // constructor. On OK its medicoMw becomes the current user, and any other result
                // closes the form.
                using (frmMwLogin l_frm_mwlogin = new frmMwLogin(boxConnectionParams, aaxUser, aaxPassword))
                {
                    l_frm_mwlogin.StartPosition = FormStartPosition.CenterParent;
                    if (l_frm_mwlogin.ShowDialog() == DialogResult.OK)
                    {
                        daoUserSSo = l_frm_mwlogin.medicoMw;
                        consLoadList();
                    }
                    else
                        Close();
                }
            }
        }

        /// <summary>
        /// Calls the DradeVia Login and treats a null, empty or "annulla" (any case) result as a
        /// cancel. Otherwise the result is split into "key=value" pairs on "&amp;&amp;". For
        /// example, "Username=abc&amp;&amp;ASL=y" gives username "abc" and message "y". Pieces
        /// without exactly one '=' are ignored, a repeated key keeps its last value, and missing
        /// keys give empty strings. Any parsed result returns true. An exception is shown in a
        /// message box and returns false.
        /// </summary>
        private bool SSO_login(out string username, out string password, out string message)
        {
            bool isAuthenticated = false;
            // Passed as the first argument to Login and used as the caption of the error box.
            string ASL = "ITA001";
            message = string.Empty;
            username = string.Empty;
            password = string.Empty;

            try
            {
                DradeVia.DradeVia ssAppLogin_manager = new DradeVia.DradeVia();
                string result = ssAppLogin_manager.Login(ASL, string.Empty, true);


                if (string.IsNullOrEmpty(result) || result.ToLower().Equals("annulla"))
                    isAuthenticated = false;
                else
                {

                    Dictionary<string, string> results_dictionary = new Dictionary<string, string>();
                    foreach (var item in result.Split(new string[] { "&&" }, StringSplitOptions.None))
                    {
                        string[] one = item.Split(new char[] { '=' });
                        if (one.Length == 2) results_dictionary[one[0]] = one[1];
                    }

                    message = results_dictionary.ContainsKey("ASL") ? results_dictionary["ASL"] : string.Empty;
                    username = results_dictionary.ContainsKey("Username") ? results_dictionary["Username"] : string.Empty;
                    password = results_dictionary.ContainsKey("Password") ? results_dictionary["Password"] : string.Empty;
                    string phone_number = results_dictionary.ContainsKey("PhoneNumber") ? results_dictionary["PhoneNumber"] : string.Empty;

                    isAuthenticated = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore Accesso" + Environment.NewLine + ex.Message, ASL, MessageBoxButtons.OK, MessageBoxIcon.Error);
                isAuthenticated = false;
            }

            return isAuthenticated;
        }

        /// <summary>
        /// Macro che carica la lista dei pazienti dell'utente
        /// </summary>
        private void consLoadList()
        {
            // The list is cleared first so repeated logins do not duplicate entries. A failure
            // part-way is logged and leaves the list partly filled.
            chklPazienti.Items.Clear();
            try
            {
                // The patient objects themselves are the items, so the worker receives them back
                // unchanged. The list shows their ToString text.
                foreach (Beans.Interface.IPazienteBase p in daoProxy.GetPatientsByUser(daoUserSSo))
                    chklPazienti.Items.Add(p);
            }
            catch (Exception er)
            {
                kfLog.Error(er);
            }
        }
        /// <summary>
        /// Modale per aprire una cartella per l'export
        /// </summary>
        /// <param name="o"></param>
        /// <param name="z"></param>
        private void btnPath_Click(object o, EventArgs z)
        {
            try
            {
                // The dialog starts at the typed folder only if that folder exists. Any error is
                // only logged as a warning.
                if (!string.IsNullOrWhiteSpace(txtTargetDir.Text) && Directory.Exists(txtTargetDir.Text))
                    srcFolderDialog.SelectedPath = txtTargetDir.Text;
            }
            catch (Exception ex)
            {
                kfLog.Warn(ex);
            }

            if (srcFolderDialog.ShowDialog() == DialogResult.OK)
            {
                // Only OK replaces the text, and the user can still type a path by hand.
                txtTargetDir.Text = srcFolderDialog.SelectedPath;
            }
        }
        /// <summary>
        /// Evento per selezionare tutti i pazienti
        /// </summary>
        /// <param name="o"></param>
        /// <param name="z"></param>
        private void btnSelAllItems_Click(object o, EventArgs z)
        {
            // Each SetItemChecked raises ItemCheck, which keeps the selected-count box in step.
            for (int i = 0; i < chklPazienti.Items.Count; i++)
            {
                chklPazienti.SetItemChecked(i, true);
            }
        }

        /// <summary>
        /// Evento per deselezionare tutti gli items nel chkl dei pazienti
        /// </summary>
        /// <param name="o"></param>
        /// <param name="z"></param>
        private void btnClearCheckBox_Click(object o, EventArgs z)
        {
            for (int i = 0; i < chklPazienti.Items.Count; i++)
            {
                chklPazienti.SetItemChecked(i, false);
            }
        }
        /// <summary>
        /// Evento per l' avvio del processo di esportazione che richiama un prompt di richiesta
        /// </summary>
        /// <param name="o"></param>
        /// <param name="z"></param>
        private void btnExport_Click(object o, EventArgs z)
        {
            // Only a blank folder is rejected here. The path is not checked for existence.
            if (string.IsNullOrWhiteSpace(txtTargetDir.Text))
            {
                MessageBox.Show("Selezionare una cartella obbiettivo per l'esportazione", "CARTELLA NON SELEZIONATA", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;

            }

            if (chklPazienti.CheckedItems.Count == 0)
            {
                MessageBox.Show("Scegli i pazienti da includere nell'eesportazione", "Nessun paziente selezionato", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The count shown comes from txtPazientiSel, which the ItemCheck handler maintains.
            if (MessageBox.Show("Stai Esportando : " + txtPazientiSel.Text + " pazienti.\n\nPer favore, non interrompere questo processo prima del termine. Sarai avvisato tramite messaggio a finestra.", "Export Utenti", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
            {
                // The path and patient groups are disabled so the folder and the checked set
                // cannot change during the run. Stop becomes the only active action.
                grpPath.Enabled = false;
                grpPazienti.Enabled = false;
                btnStopExport.Enabled = true;
                btnExport.Enabled = false;
                btnClose.Enabled = false;
                Esporta();
            }
            else
                return;
        }
        /// <summary>
        /// Evento per l'avvio del processo di esportazione
        /// </summary>
        private void Esporta()
        {
            // Maximum equals the number of checked patients, so one progress step per patient
            // fills the bar.
            barraAttivita.Maximum = chklPazienti.CheckedItems.Count;
            barraAttivita.Value = 0;
            lblValoreBarraAttivita.Text = "0";

            // CheckedItems is a live view of the control. It is copied to an array so the worker
            // thread never reads the control.
            object[] items = new object[chklPazienti.CheckedItems.Count];
            chklPazienti.CheckedItems.CopyTo(items, 0);
            // RunWorkerAsync throws if the worker is already busy. This is avoided because
            // btnExport stays disabled until RunWorkerCompleted.
            swkExport_backgroundWorker.RunWorkerAsync(new object[] { txtTargetDir.Text, items });
        }
        /// <summary>
        /// Metodo per prompt arresto procedura esportazione
        /// </summary>
        /// <param name="o"></param>
        /// <param name="z"></param>
        private void btnStopExport_Click(object o, EventArgs z)
        {
            if (MessageBox.Show("ATTENZIONE:\nL'esportazione in corso è ancora in atto e potrebbe corrompere i dati della sessione. Vuoi provare ad interromperla in ogni caso?\n", "INTERROMPERE L'ESPORTAZIONE?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The button is disabled so cancellation is requested once. CancelAsync only sets
                // CancellationPending, which DoWork checks between patients.
                btnStopExport.Enabled = false;
                swkExport_backgroundWorker.CancelAsync();
            }
        }
        /// <summary>
        /// Evento generatore delle indicazioni testo nella checkbox degli utenti selezionati per l'esportazione
        /// </summary>
        /// <param name="o"></param>
        /// <param name="z"></param>
        private void chklPazienti_ItemCheck(object o, ItemCheckEventArgs z)
        {
            // ItemCheck fires before the state changes, so CheckedItems.Count still holds the old
            // count and ±1 gives the new one. With 2 checked, checking a third shows 2+1=3.
            // Setting an item to its current state leaves the text as it is.
            if (z.NewValue == CheckState.Checked && z.NewValue != z.CurrentValue)
                txtPazientiSel.Text = (chklPazienti.CheckedItems.Count + 1).ToString();
            else if (z.NewValue == CheckState.Unchecked && z.NewValue != z.CurrentValue)
            {
                txtPazientiSel.Text = (chklPazienti.CheckedItems.Count - 1).ToString();
            }

        }
        /// <summary>
        /// Evento per la selezione di tutti gli items alligati ai pazienti che ad oggi non sono decessi e sono attivi
        /// </summary>
        /// <param name="o"></param>
        /// <param name="z"></param>
        private void btnSelectPAU_Click(object o, EventArgs z)
        {
            // Checks only SSN patients whose revocation date is absent or in the future and whose
            // death record is absent or dated in the future. Every other patient is unchecked. An
            // SSN patient revoked yesterday ends up unchecked.
            for (int i = 0; i < chklPazienti.Items.Count; i++)
            {
                Beans.Interface.IPazienteBase pt = chklPazienti.Items[i] as Beans.Interface.IPazienteBase;
                if (pt.TipoConvenzione == Beans.Convenzione.SSN)
                {
                    if (!pt.MmgDataRevoca.HasValue || (pt.MmgDataRevoca.HasValue && pt.MmgDataRevoca.Value > System.DateTime.Now))
                        if (pt.Decesso == null || (pt.Decesso != null && pt.Decesso.Data > System.DateTime.Now))
                        {
                            chklPazienti.SetItemChecked(i, true);
                            continue;
                        }
                }
                chklPazienti.SetItemChecked(i, false);
            }
        }
        /// <summary>
        /// Macro per la chiusura della form
        /// </summary>
        /// <param name="o"></param>
        /// <param name="z"></param>
        private void btnClose_Click(object o, EventArgs z)
        {
            // Close is unreachable during an export because btnClose is disabled until
            // RunWorkerCompleted.
            Close();
        }

        #region used by design mode

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region components

        /// <summary>
        /// grpPazienti is added first among the docked groups, so it is docked last and fills the
        /// space left between the Top path group and the Bottom operation group. The Shown handler
        /// that starts the login is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExporter));
            grpPath = new System.Windows.Forms.GroupBox();
            btnPath = new System.Windows.Forms.Button();
            txtTargetDir = new System.Windows.Forms.TextBox();
            grpPazienti = new System.Windows.Forms.GroupBox();
            btnSelectPAU = new System.Windows.Forms.Button();
            txtPazientiSel = new System.Windows.Forms.TextBox();
            lblElPazientiSel = new System.Windows.Forms.Label();
            btnClearCheckBox = new System.Windows.Forms.Button();
            btnSelAllItems = new System.Windows.Forms.Button();
            chklPazienti = new System.Windows.Forms.CheckedListBox();
            grpOperation = new System.Windows.Forms.GroupBox();
            lblWORKING = new System.Windows.Forms.Label();
            btnStopExport = new System.Windows.Forms.Button();
            lblValoreBarraAttivita = new System.Windows.Forms.Label();
            barraAttivita = new System.Windows.Forms.ProgressBar();
            btnExport = new System.Windows.Forms.Button();
            srcFolderDialog = new System.Windows.Forms.FolderBrowserDialog();
            btnClose = new System.Windows.Forms.Button();
            grpPath.SuspendLayout();
            grpPazienti.SuspendLayout();
            grpOperation.SuspendLayout();
            SuspendLayout();
            // 
            // grpPath
            // 
            grpPath.Controls.Add(btnPath);
            grpPath.Controls.Add(txtTargetDir);
            grpPath.Dock = System.Windows.Forms.DockStyle.Top;
            grpPath.Location = new System.Drawing.Point(0, 0);
            grpPath.Margin = new System.Windows.Forms.Padding(4);
            grpPath.Name = "grpPath";
            grpPath.Padding = new System.Windows.Forms.Padding(4);
            grpPath.Size = new System.Drawing.Size(784, 77);
            grpPath.TabIndex = 0;
            grpPath.TabStop = false;
            grpPath.Text = "Export Path";
            // 
            // btnPath
            // 
            btnPath.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            btnPath.Image = MillewinExporter.Properties.Resources.open2;
            btnPath.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            btnPath.Location = new System.Drawing.Point(689, 29);
            btnPath.Margin = new System.Windows.Forms.Padding(4);
            btnPath.Name = "btnPath";
            btnPath.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            btnPath.Size = new System.Drawing.Size(82, 28);
            btnPath.TabIndex = 13;
            btnPath.Text = "Apri";
            btnPath.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            btnPath.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            btnPath.UseVisualStyleBackColor = true;
            btnPath.Click += new System.EventHandler(btnPath_Click);
            // 
            // txtTargetDir
            // 
            txtTargetDir.Location = new System.Drawing.Point(22, 32);
            txtTargetDir.Name = "txtTargetDir";
            txtTargetDir.Size = new System.Drawing.Size(647, 23);
            txtTargetDir.TabIndex = 0;
            // 
            // grpPazienti
            // 
            grpPazienti.Controls.Add(btnSelectPAU);
            grpPazienti.Controls.Add(txtPazientiSel);
            grpPazienti.Controls.Add(lblElPazientiSel);
            grpPazienti.Controls.Add(btnClearCheckBox);
            grpPazienti.Controls.Add(btnSelAllItems);
            grpPazienti.Controls.Add(chklPazienti);
            grpPazienti.Dock = System.Windows.Forms.DockStyle.Fill;
            grpPazienti.Location = new System.Drawing.Point(0, 77);
            grpPazienti.Name = "grpPazienti";
            grpPazienti.Size = new System.Drawing.Size(784, 385);
            grpPazienti.TabIndex = 1;
            grpPazienti.TabStop = false;
            grpPazienti.Text = "Pazienti Scelti";
            // 
            // btnSelectPAU
            // 
            btnSelectPAU.Location = new System.Drawing.Point(235, 341);
            btnSelectPAU.Name = "btnSelectPAU";
            btnSelectPAU.Size = new System.Drawing.Size(94, 28);
            btnSelectPAU.TabIndex = 14;
            btnSelectPAU.Text = "Assistiti";
            btnSelectPAU.UseVisualStyleBackColor = true;
            btnSelectPAU.Click += new System.EventHandler(btnSelectPAU_Click);
            // 
            // txtPazientiSel
            // 
            txtPazientiSel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            txtPazientiSel.Location = new System.Drawing.Point(712, 346);
            txtPazientiSel.Name = "txtPazientiSel";
            txtPazientiSel.ReadOnly = true;
            txtPazientiSel.Size = new System.Drawing.Size(59, 23);
            txtPazientiSel.TabIndex = 13;
            txtPazientiSel.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblElPazientiSel
            // 
            lblElPazientiSel.AutoSize = true;
            lblElPazientiSel.Location = new System.Drawing.Point(575, 348);
            lblElPazientiSel.Name = "lblElPazientiSel";
            lblElPazientiSel.Size = new System.Drawing.Size(131, 17);
            lblElPazientiSel.TabIndex = 12;
            lblElPazientiSel.Text = "Pazienti Selezionati:";
            // 
            // btnClearCheckBox
            // 
            btnClearCheckBox.Location = new System.Drawing.Point(128, 341);
            btnClearCheckBox.Margin = new System.Windows.Forms.Padding(4);
            btnClearCheckBox.Name = "btnClearCheckBox";
            btnClearCheckBox.Size = new System.Drawing.Size(72, 28);
            btnClearCheckBox.TabIndex = 11;
            btnClearCheckBox.Text = "Nessuno";
            btnClearCheckBox.UseVisualStyleBackColor = true;
            btnClearCheckBox.Click += new System.EventHandler(btnClearCheckBox_Click);
            // 
            // btnSelAllItems
            // 
            btnSelAllItems.Location = new System.Drawing.Point(22, 341);
            btnSelAllItems.Margin = new System.Windows.Forms.Padding(4);
            btnSelAllItems.Name = "btnSelAllItems";
            btnSelAllItems.Size = new System.Drawing.Size(72, 28);
            btnSelAllItems.TabIndex = 10;
            btnSelAllItems.Text = "Tutti";
            btnSelAllItems.UseVisualStyleBackColor = true;
            btnSelAllItems.Click += new System.EventHandler(btnSelAllItems_Click);
            // 
            // chklPazienti
            // 
            chklPazienti.CheckOnClick = true;
            chklPazienti.FormattingEnabled = true;
            chklPazienti.Location = new System.Drawing.Point(0, 23);
            chklPazienti.Margin = new System.Windows.Forms.Padding(4);
            chklPazienti.Name = "chklPazienti";
            chklPazienti.Size = new System.Drawing.Size(784, 310);
            chklPazienti.TabIndex = 2;
            chklPazienti.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(chklPazienti_ItemCheck);
            // 
            // grpOperation
            // 
            grpOperation.Controls.Add(btnClose);
            grpOperation.Controls.Add(lblWORKING);
            grpOperation.Controls.Add(btnStopExport);
            grpOperation.Controls.Add(lblValoreBarraAttivita);
            grpOperation.Controls.Add(barraAttivita);
            grpOperation.Controls.Add(btnExport);
            grpOperation.Dock = System.Windows.Forms.DockStyle.Bottom;
            grpOperation.Location = new System.Drawing.Point(0, 462);
            grpOperation.Name = "grpOperation";
            grpOperation.Size = new System.Drawing.Size(784, 100);
            grpOperation.TabIndex = 14;
            grpOperation.TabStop = false;
            grpOperation.Text = "Operazione";
            // 
            // lblWORKING
            // 
            lblWORKING.AutoSize = true;
            lblWORKING.Location = new System.Drawing.Point(6, 69);
            lblWORKING.Name = "lblWORKING";
            lblWORKING.Size = new System.Drawing.Size(236, 17);
            lblWORKING.TabIndex = 4;
            lblWORKING.Text = "ESPORTAZIONE IN CORSO .....";
            lblWORKING.Visible = false;
            // 
            // btnStopExport
            // 
            btnStopExport.Enabled = false;
            btnStopExport.Location = new System.Drawing.Point(367, 58);
            btnStopExport.Name = "btnStopExport";
            btnStopExport.Size = new System.Drawing.Size(84, 39);
            btnStopExport.TabIndex = 3;
            btnStopExport.Text = "Stop";
            btnStopExport.UseVisualStyleBackColor = true;
            btnStopExport.Click += new System.EventHandler(btnStopExport_Click);
            // 
            // lblValoreBarraAttivita
            // 
            lblValoreBarraAttivita.AutoSize = true;
            lblValoreBarraAttivita.Location = new System.Drawing.Point(735, 55);
            lblValoreBarraAttivita.Name = "lblValoreBarraAttivita";
            lblValoreBarraAttivita.Size = new System.Drawing.Size(0, 17);
            lblValoreBarraAttivita.TabIndex = 2;
            // 
            // barraAttivita
            // 
            barraAttivita.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            barraAttivita.Location = new System.Drawing.Point(0, 22);
            barraAttivita.Name = "barraAttivita";
            barraAttivita.Size = new System.Drawing.Size(784, 30);
            barraAttivita.TabIndex = 1;
            // 
            // btnExport
            // 
            btnExport.Location = new System.Drawing.Point(259, 58);
            btnExport.Name = "btnExport";
            btnExport.Size = new System.Drawing.Size(84, 39);
            btnExport.TabIndex = 0;
            btnExport.Text = "Esporta";
            btnExport.UseVisualStyleBackColor = true;
            btnExport.Click += new System.EventHandler(btnExport_Click);
            // 
            // btnClose
            // 
            btnClose.Location = new System.Drawing.Point(484, 58);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(84, 39);
            btnClose.TabIndex = 5;
            btnClose.Text = "Chiudi";
            btnClose.UseVisualStyleBackColor = true;
            btnClose.Click += new System.EventHandler(btnClose_Click);
            // 
            // frmExporter
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(784, 562);
            Controls.Add(grpPazienti);
            Controls.Add(grpOperation);
            Controls.Add(grpPath);
            Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Margin = new System.Windows.Forms.Padding(4);
            MaximizeBox = false;
            Name = "frmExporter";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Millewin Cockpit";
            Shown += new System.EventHandler(frmConsoleExporter_Shown);
            grpPath.ResumeLayout(false);
            grpPath.PerformLayout();
            grpPazienti.ResumeLayout(false);
            grpPazienti.PerformLayout();
            grpOperation.ResumeLayout(false);
            grpOperation.PerformLayout();
            ResumeLayout(false);
        }

        #endregion

        #region private fields

        /// <summary>
        /// Shared by the UI handlers and the worker thread. Set in the constructor and possibly
        /// replaced by InitLog.
        /// </summary>
        private log4net.ILog kfLog;
        private Utility.DBConnectionParams boxConnectionParams;
        /// <summary>
        /// A single exporter instance serves login listing, per-patient export and the root-level
        /// exports.
        /// </summary>
        private ExportLogic.PatientExporter daoProxy;
        /// <summary>
        /// Set by whichever login path succeeds. It stays null until then, and consLoadList passes
        /// it to GetPatientsByUser.
        /// </summary>
        private Beans.IUser daoUserSSo;
        private System.ComponentModel.BackgroundWorker swkExport_backgroundWorker;

        #endregion

        #region Form controls

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpPath;
        private System.Windows.Forms.TextBox txtTargetDir;
        private System.Windows.Forms.Button btnPath;
        private System.Windows.Forms.GroupBox grpPazienti;
        private System.Windows.Forms.CheckedListBox chklPazienti;
        private System.Windows.Forms.Button btnSelAllItems;
        private System.Windows.Forms.Button btnClearCheckBox;


        private System.Windows.Forms.TextBox txtPazientiSel;
        private System.Windows.Forms.Label lblElPazientiSel;
        private System.Windows.Forms.Button btnSelectPAU;

        private System.Windows.Forms.GroupBox grpOperation;
        private System.Windows.Forms.Label lblValoreBarraAttivita;
        private System.Windows.Forms.ProgressBar barraAttivita;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.FolderBrowserDialog srcFolderDialog;
        private System.Windows.Forms.Button btnStopExport;
        private System.Windows.Forms.Label lblWORKING;
        /// <summary>
        /// An empty value sends the "medico_estremo" path to SSO login instead of the local
        /// password check.
        /// </summary>
        private string aaxUser;
        /// <summary>
        /// Used only for the local check or handed to frmMwLogin.
        /// </summary>
        private string aaxPassword;

        private System.Windows.Forms.Button btnClose;

        #endregion
    }
}
