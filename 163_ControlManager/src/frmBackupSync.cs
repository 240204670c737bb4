/*
 * Lets a user keep a list of scheduled sync jobs and set an address for error mail. The jobs live
 * in a SchedulerDatabase that is loaded from an XML file beside the program and written back to
 * it. Each save or delete writes the whole database to that file, then restarts the scheduler
 * Windows service; deleting the last job leaves the service stopped. A job is named from the fixed
 * prefix in txt_prefisso_task_name plus the typed name, and only descriptions containing "sync"
 * appear in the list. Saving or running a job also rewrites an INI file of source database
 * connection values in the program folder, while the mail address is kept in an HKLM registry
 * value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceProcess;
using System.Windows.Forms;
using Elvetia;
using Elvetia.Scheduler;
using Utility;
using Utility.IniFiles.Light;



namespace ControlManager
{
    /// <summary>
    /// Every task change goes through _database first, is persisted with _dao, and only then
    /// triggers the service restart.
    /// </summary>
    public class frmBackupSync : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds every scheduled task, including any whose description lacks "sync" and so never
        /// shows in the list box; each save writes all of them back.
        /// </summary>
        private SchedulerDatabase _database;
        private SchedulerDatabaseDAO _dao;
        /// <summary>
        /// Stored as the executable of each new task, together with a working directory of the
        /// program folder.
        /// </summary>
        private string _app_file_name = "NewSync.exe";
        /// <summary>
        /// Already a full path, so the Path.Combine in the constructor returns it unchanged.
        /// </summary>
        private string _scheduled_tasks_file = Path.Combine(Application.StartupPath, "scheduled_tasks.xml");
        /// <summary>
        /// Deleted and rebuilt in the base directory on every save and every run.
        /// </summary>
        private string _cnn_file_name = "NewSync_dns_connection_batch.ini";
        private System.Windows.Forms.ListBox lstw_Job;
        private System.Windows.Forms.Button btn_add_task;
        private System.Windows.Forms.Button btn_del_task;
        private System.Windows.Forms.Button btn_run_task;
        private System.Windows.Forms.Button btn_close;
        private System.Windows.Forms.GroupBox grpb_task_detail;
        private System.Windows.Forms.Button btn_save_task;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox groupBox1;
        private DateTimePicker dtp_start_time;
        private Label label5;
        private CheckBox chk_Sunday;
        private CheckBox chk_Saturday;
        private CheckBox chk_Friday;
        private CheckBox chk_Thursday;
        private CheckBox chk_Wednesday;
        private CheckBox chk_Tuesday;
        private CheckBox chk_Monday;
        private Label label3;
        private TextBox txt_task_name;
        private NotifyIcon notifyIcon1;
        private GroupBox groupBox2;
        private Button btnGestioneMail;
        private Button btnTestMail;
        private TextBox txtMail;
        private PictureBox pictureBox1;
        /// <summary>
        /// Button captions double as state: btnGestioneMail_Click compares the button text with
        /// these strings to decide between turning mail off or on, so they must match the caption
        /// exactly.
        /// </summary>
        private string btnDisattivaMailTxt = "Disattiva Funzione";
        private string btnAttivaMailTxt = "Attiva Funzione";
        private TextBox txt_prefisso_task_name;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        
        /// <summary>
        /// The database is loaded before ListTasks needs it; with no XML file the form starts
        /// empty, and nothing is written until the first save or delete.
        /// </summary>
        public frmBackupSync()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            _dao = new SchedulerDatabaseDAO();
            if (File.Exists(Path.Combine(Application.StartupPath, _scheduled_tasks_file)))
                this._database = this._dao.LoadDatabase(_scheduled_tasks_file);
            else
                this._database = new SchedulerDatabase();
            ListTasks();
            LoadMailData();
        }

        
        /// <summary>
        /// Rebuilds the list box from _database after clearing the detail fields. Delete and run
        /// are enabled by the total task count, so they stay on even if no description contains
        /// "sync" and the list shows nothing. IndexOf here is case-sensitive, so a description with
        /// only "Sync" is not listed.
        /// </summary>
        void ListTasks()
        {
            ScheduledTask[] tasks = _database.Tasks;
            _EmptyTask_control();
            btn_del_task.Enabled = (tasks.Length > 0);
            btn_run_task.Enabled = (tasks.Length > 0);
            lstw_Job.Items.Clear();
            
            foreach (ScheduledTask objTask in tasks)
            {
                if (objTask.Description.IndexOf("sync") != -1) {
                    lstw_Job.Items.Add(objTask.Description);
                }
            }
        }

        
        private void btn_close_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        
        private void frmBackupScheduler_Load(object sender, System.EventArgs e)
        {
            // CreateTask reads the time back from Value in the same HH:mm form.
            dtp_start_time.CustomFormat = "HH:mm";
            dtp_start_time.Refresh();
        }
        
        /// <summary>
        /// Deleting writes the file right away and restarts the service, or stops it when no task
        /// is left. The list is refreshed even when no matching task was found.
        /// </summary>
        private void btn_del_task_Click(object sender, System.EventArgs e)
        {
            if (lstw_Job.SelectedItems.Count == 0)
                return;
            // The list box holds plain description strings, so the shown text is the lookup key
            // into _database.
            string objValTask = lstw_Job.SelectedItems[0].ToString();
            if (objValTask != string.Empty)
            {
                ScheduledTask objTask = _database.FindTaskByDescription(objValTask);
                if (objTask != null)
                {
                    _database.DeleteTask(objTask);
                    // The file is written before the restart so the service reloads a list without
                    // the deleted task.
                    _dao.WriteToFile(_scheduled_tasks_file, _database);
                    _restart_scheduler_service();
                }
                ListTasks();
            }
        }
        
        /// <summary>
        /// Waits up to 5 seconds for each state change. A timeout or a missing service raises an
        /// exception that is shown in a message box and not propagated, so callers carry on with
        /// the file already saved.
        /// </summary>
        private void _restart_scheduler_service()
        {
            ServiceController objSrv = null;
            try {
                objSrv = new ServiceController("MillewinTaskService");
                if (objSrv.Status == System.ServiceProcess.ServiceControllerStatus.Running)
                {
                    objSrv.Stop();
                    objSrv.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Stopped, TimeSpan.FromMilliseconds(5000));
                }
                // With no tasks left, the service is stopped and not started again, so it runs
                // none of the deleted tasks; adding a task starts it again.
                if (_database.Tasks.Length == 0)
                    return;
                // Also reached when the service was already stopped, so a save can start a service
                // that was off.
                objSrv.Start();
                objSrv.WaitForStatus(System.ServiceProcess.ServiceControllerStatus.Running, TimeSpan.FromMilliseconds(5000));
            } catch (Exception ex) {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Millewin Task Service", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            
        }
        
        /// <summary>
        /// Save stays disabled until _ebable_task_save sees a name and at least one day.
        /// </summary>
        private void btn_add_task_Click(object sender, System.EventArgs e)
        {
            _EmptyTask_control();
            this.grpb_task_detail.Enabled = true;	
        }
        
        /// <summary>
        /// Start time and prefix are left as they are. Unchecking fires the CheckedChanged
        /// handlers, which recompute save; the last line turns it off either way.
        /// </summary>
        private void _EmptyTask_control()
        {
            this.txt_task_name.Text = string.Empty;
            this.chk_Monday.Checked = false;
            this.chk_Tuesday.Checked = false;
            this.chk_Wednesday.Checked = false;
            this.chk_Thursday.Checked = false;
            this.chk_Friday.Checked = false;
            this.chk_Saturday.Checked = false;
            this.chk_Sunday.Checked = false;
            this.btn_save_task.Enabled = false;
        }
        
        private void txt_task_name_TextChanged(object sender, System.EventArgs e)
        {
            _ebable_task_save();
        }

        private void _ebable_task_save()
        {
            // Example: name "night" with only Friday checked enables save, while an empty name or
            // no checked day disables it. The start time is not checked, since the picker always
            // holds a value.
            this.btn_save_task.Enabled = ((this.txt_task_name.Text.Length > 0) && (this.chk_Monday.Checked || this.chk_Tuesday.Checked || this.chk_Wednesday.Checked || this.chk_Thursday.Checked || this.chk_Friday.Checked || this.chk_Saturday.Checked || this.chk_Sunday.Checked));
        }
        
        private void cmd_win32_users_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            _ebable_task_save();
        }
        
        private void chk_Monday_CheckedChanged(object sender, System.EventArgs e)
        {
            _ebable_task_save();
        }
        
        private void chk_Tuesday_CheckedChanged(object sender, System.EventArgs e)
        {
            _ebable_task_save();
        }
        
        private void chk_Wednesday_CheckedChanged(object sender, System.EventArgs e)
        {
            _ebable_task_save();
        }
        
        private void chk_Thursday_CheckedChanged(object sender, System.EventArgs e)
        {
            _ebable_task_save();
        }
        
        private void chk_Friday_CheckedChanged(object sender, System.EventArgs e)
        {
            _ebable_task_save();
        }
        
        private void chk_Saturday_CheckedChanged(object sender, System.EventArgs e)
        {
            _ebable_task_save();
        }
        
        private void chk_Sunday_CheckedChanged(object sender, System.EventArgs e)
        {
            _ebable_task_save();
        }
        
        /// <summary>
        /// The task is created, saved and the service restarted before the fields are cleared. The
        /// INI is rebuilt last, even when _create_task only showed an error.
        /// </summary>
        private void btn_save_task_Click(object sender, System.EventArgs e)
        {
            _create_task();
            _EmptyTask_control();
            this.grpb_task_detail.Enabled = false;
            _createFileConnection();
        }

        private void _createFileConnection()
        {
            // BaseDirectory is also each task's working directory, so the INI lands where the task
            // runs.
            string fileNameIni = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, this._cnn_file_name);

            // Deleting first means no old keys survive when the new connection values can't be
            // read.
            if (File.Exists(fileNameIni))
                File.Delete(fileNameIni);

            CreateFileIni(fileNameIni);
        }

        /// <summary>
        /// Creates an empty file, then fills a "source" section only when the connection values
        /// could be parsed; otherwise an empty INI is left. Flags are written as "True" or "False"
        /// by bool.ToString, and the port as a decimal string.
        /// </summary>
        private static void CreateFileIni(string fileNameIni)
        {

            //Create IniFileInfo (fisico), (fullPath)
            using (File.Create(fileNameIni))
            {

            }


            string millePs = GenericUtils.MilleDbCnnString();
            DBConnectionParams currentConnectionsParams = GenericUtils.GetParamsFromMillePs_dsn(millePs);


            if (currentConnectionsParams != null)
            {

                IniFileLight iniFile = new IniFileLight(fileNameIni);

                // Dictionary.Add throws on a repeated key, so every key name below must be
                // distinct.
                var keyValuePair = new Dictionary<string, string>();

                string nameSection = "source";

                keyValuePair.Add("isLocal", GenericUtils.IsLocalIpAddress(GenericUtils._getIpAddressFromMillePs_dsn()).ToString());
                keyValuePair.Add("isPostgre", (GenericUtils.getServerType(millePs) == GenericUtils.DbServerType.PostgreSQL).ToString());
                keyValuePair.Add("HostName", currentConnectionsParams.HostName);
                keyValuePair.Add("PortNumber", currentConnectionsParams.PortNumber.ToString());
                keyValuePair.Add("DatabaseName", currentConnectionsParams.DataBaseName);
                keyValuePair.Add("UserName", currentConnectionsParams.UserName);
                keyValuePair.Add("UserPassword", currentConnectionsParams.UserPassword);

                //add element to ini sections
                iniFile.Sections.Add(nameSection, keyValuePair);

                iniFile.Save(fileNameIni);


            }
        }
        /// <summary>
        /// Saving a name that already exists replaces that task, since the old entry is removed
        /// before the new one is added. Example: prefix "sync  " plus "night" gives "sync  night",
        /// and saving it twice leaves one task with the latest days and time. Any exception is
        /// shown as a warning.
        /// </summary>
        private void _create_task()
        {
            try {
                // The disabled prefix box holds "sync  ", which makes the task pass the ListTasks
                // filter and is what lstw_Job_SelectedIndexChanged strips off again.
                string _task_name = txt_prefisso_task_name.Text + this.txt_task_name.Text;
                ScheduledTask objTask = _database.FindTaskByDescription(_task_name);
                if (objTask != null)
                {
                    _database.DeleteTask(objTask);
                }
                ScheduledTask objNewTask = CreateTask(_task_name);
                this._database.Add(objNewTask);
                this._dao.WriteToFile(_scheduled_tasks_file, this._database);
                _restart_scheduler_service();
                this.ListTasks();
            } catch (Exception ex) {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Exception", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
            }
        }
        
        private bool[] _dayOfWeek()
        {
            // The array always has 7 entries, even with no day checked, in the order of
            // System.DayOfWeek.
            bool[] days = new bool[7]; //dom -> 0 lun -> 1, mar -> 2, mer -> 3, gio -> 4, ven -> 5, sab -> 6;
            if (chk_Monday.Checked) days[1] = true;
            if (chk_Tuesday.Checked) days[2] = true;
            if (chk_Wednesday.Checked) days[3] = true;
            if (chk_Thursday.Checked) days[4] = true;
            if (chk_Friday.Checked) days[5] = true;
            if (chk_Saturday.Checked) days[6] = true;
            if (chk_Sunday.Checked) days[0] = true;
            return days;
        }
        
        /// <summary>
        /// Uses the same index order as _dayOfWeek. An empty array leaves every box clear, while an
        /// array of 1 to 6 entries throws IndexOutOfRangeException.
        /// </summary>
        private void _loadDayOfWeek(bool[] days) {
            chk_Monday.Checked = false;
            chk_Tuesday.Checked = false;
            chk_Wednesday.Checked = false;
            chk_Thursday.Checked = false;
            chk_Friday.Checked = false;
            chk_Saturday.Checked = false;
            chk_Sunday.Checked = false;
            foreach (bool _value in days)
            {
                if (days[1]) chk_Monday.Checked = true;
                if (days[2]) chk_Tuesday.Checked = true;
                if (days[3]) chk_Wednesday.Checked = true;
                if (days[4]) chk_Thursday.Checked = true;
                if (days[5]) chk_Friday.Checked = true;
                if (days[6]) chk_Saturday.Checked = true;
                if (days[0]) chk_Sunday.Checked = true;
            }
        }        

        /// <summary>
        /// Builds a task with fixed arguments, the checked days and the picker time as text such as
        /// "21:30". An ArgumentException from the constructor or the Description setter shows a
        /// duplicate-name message and returns null.
        /// </summary>
        private ScheduledTask CreateTask(string name)
        {
            ScheduledTask task;
            try {
                task = new ScheduledTask();
                task.Description = name;
            } catch (ArgumentException) {
                System.Windows.Forms.MessageBox.Show("Task gia esistente con lo stesso nome!", "Sync Scheduler", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                return null;
            }
            task.Executable = _app_file_name;
            task.Arguments = this._build_command_line();
            task.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            task.DowFlags = this._dayOfWeek();
            task.Time = dtp_start_time.Value.ToString("HH:mm");
            return task;
        }
        
        private string[] _build_command_line()
        {
            // The two values are fixed and go into every task whatever the form shows.
            List<string> _parameters = new List<string>();
            _parameters.Add("/H=127.0.0.1");
            _parameters.Add("/U=1");
            return _parameters.ToArray();
        }
        
        /// <summary>
        /// Rebuilds the INI, then runs the selected task in the foreground. A return value of 0
        /// reports success; any other value, or an exception, reports a sync error.
        /// </summary>
        private void btn_run_task_Click(object sender, System.EventArgs e)
        {
            if (lstw_Job.SelectedItems.Count == 0)
                return;
            string objValTask = lstw_Job.SelectedItems[0].ToString();
            if (objValTask != string.Empty)
            {
                _createFileConnection();
                ScheduledTask objTask = _database.FindTaskByDescription(lstw_Job.SelectedItems[0].ToString());
                if (objTask != null)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    try {
                        int result = objTask.Execute();

                        
                        if (result == 0)
                        {
                            System.Windows.Forms.MessageBox.Show("Sincronizzazione terminata con successo", "Sync");
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Errore in Sincronizzazione", "Sync");
                        }
                    }
                    catch (Exception)
                    {
                        System.Windows.Forms.MessageBox.Show("Errore in Sincronizzazione", "Sync");
                    }
                    finally
                    {
                        Cursor.Current = Cursors.Default;
                    }
                    
                }
            }
        }
        
        private void txt_user_password_TextChanged(object sender, System.EventArgs e)
        {
            _ebable_task_save();
        }
        
        /// <summary>
        /// A missing or empty registry value leaves the box as designed and shows the enable
        /// caption; a stored address is shown with the disable caption.
        /// </summary>
        private void LoadMailData()
        {
            if (!String.IsNullOrEmpty(Tools.RegistryGet(Tools.HKLM(), "SOFTWARE\\Elvetia-Teltaza", "Sync_BackUp_EMail")))
            {
                this.txtMail.Text = Tools.RegistryGet(Tools.HKLM(), "SOFTWARE\\Elvetia-Teltaza", "Sync_BackUp_EMail");
            }
            if (!String.IsNullOrEmpty(this.txtMail.Text))
            {
                btnGestioneMail.Text = this.btnDisattivaMailTxt;

            }
            else
            {
                btnGestioneMail.Text = this.btnAttivaMailTxt;
            }


        }
        /// <summary>
        /// Toggles on the caption. With the disable caption it writes an empty registry value and
        /// blanks the box; otherwise it stores the typed address as it is, refusing an empty box.
        /// </summary>
        private void btnGestioneMail_Click(object sender, EventArgs e)
        {
            try
            {
                if (btnGestioneMail.Text.Equals(this.btnDisattivaMailTxt))
                {
                    Tools.RegistrySet(Tools.HKLM(), "SOFTWARE\\Elvetia-Teltaza", "Sync_BackUp_EMail", string.Empty);
                    this.txtMail.Text = string.Empty;
                    btnGestioneMail.Text = this.btnAttivaMailTxt;
                }
                else
                {
                    if (String.IsNullOrEmpty(this.txtMail.Text))
                    {
                        MessageBox.Show("Indicare un indirizzo mail!", "Test servizio mail", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    Tools.RegistrySet(Tools.HKLM(), "SOFTWARE\\Elvetia-Teltaza", "Sync_BackUp_EMail", this.txtMail.Text);
                    btnGestioneMail.Text = this.btnDisattivaMailTxt;
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Test servizio mail", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }


        /// <summary>
        /// Sends to whatever address is typed, stored or not, so it can be tried before enabling;
        /// any failure from the mail call is shown as its exception message.
        /// </summary>
        private void btnTestMail_Click(object sender, EventArgs e)
        {
            string mailaddress = this.txtMail.Text;
            if (!String.IsNullOrEmpty(mailaddress))
            {
                try
                {
                    Cursor = Cursors.WaitCursor;
                    string _Body = "Mail inviata automaticamente al server di posta per testare il funzionamento del servizio.";
                    _Body = _Body + Environment.NewLine + Environment.NewLine;
                    _Body += "La invitiamo a non rispondere a questo messaggio: la casella di posta elettronica non è abilitata alla ricezione.";
                    DAO_BASE.MailManager.SendEmailSSL(string.Empty, mailaddress, "Notifica avvenuto invio mail", string.Empty, _Body);
                    MessageBox.Show("La mail di test è stata inviata. Verificare di averla ricevuta correttamente all'indirizzo indicato!", "Test servizio mail", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Test servizio mail", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
            else
            {
                MessageBox.Show("Indicare un indirizzo mail!", "Test servizio mail", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        
        /// <summary>
        /// Loads the selected task into the detail fields for editing. Substring(6) drops the
        /// six-character prefix, so "sync  night" gives "night"; a description shorter than 6
        /// characters throws. Saving rebuilds the same description, so the edit replaces the task.
        /// </summary>
        private void lstw_Job_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstw_Job.SelectedItems.Count == 0)
                return;
            ScheduledTask objTask = (ScheduledTask)_database.FindTaskByDescription(lstw_Job.SelectedItem.ToString());
            if (objTask != null)
            {
                this.txt_task_name.Text = objTask.Description.Substring(6,objTask.Description.Length-6);
                _loadDayOfWeek(objTask.DowFlags);
                // Setting Text makes the picker parse the stored "HH:mm" string into its value.
                this.dtp_start_time.Text = objTask.Time;
                string _Arguments = string.Empty;
                for (int i=0; i < objTask.Arguments.Length; i++){
                    _Arguments += objTask.Arguments[i].ToString();
                    _Arguments += "|";
                }

                this.grpb_task_detail.Enabled = true;
            }
        }
        
        #region Codice generato da Visual Studio
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) 
        {
            if (disposing && (this.components != null))
            {
                components.Dispose();
            }
            
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Wires every event handler used above and gives txt_prefisso_task_name its disabled text
        /// "sync  ", the prefix the rest of the form depends on.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBackupSync));
            this.lstw_Job = new System.Windows.Forms.ListBox();
            this.btn_add_task = new System.Windows.Forms.Button();
            this.btn_del_task = new System.Windows.Forms.Button();
            this.btn_run_task = new System.Windows.Forms.Button();
            this.btn_close = new System.Windows.Forms.Button();
            this.grpb_task_detail = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txt_prefisso_task_name = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dtp_start_time = new System.Windows.Forms.DateTimePicker();
            this.label5 = new System.Windows.Forms.Label();
            this.chk_Sunday = new System.Windows.Forms.CheckBox();
            this.chk_Saturday = new System.Windows.Forms.CheckBox();
            this.chk_Friday = new System.Windows.Forms.CheckBox();
            this.chk_Thursday = new System.Windows.Forms.CheckBox();
            this.chk_Wednesday = new System.Windows.Forms.CheckBox();
            this.chk_Tuesday = new System.Windows.Forms.CheckBox();
            this.chk_Monday = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txt_task_name = new System.Windows.Forms.TextBox();
            this.btn_save_task = new System.Windows.Forms.Button();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnGestioneMail = new System.Windows.Forms.Button();
            this.btnTestMail = new System.Windows.Forms.Button();
            this.txtMail = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.grpb_task_detail.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lstw_Job
            // 
            this.lstw_Job.FormattingEnabled = true;
            this.lstw_Job.Location = new System.Drawing.Point(8, 8);
            this.lstw_Job.Name = "lstw_Job";
            this.lstw_Job.Size = new System.Drawing.Size(426, 147);
            this.lstw_Job.TabIndex = 0;
            this.lstw_Job.SelectedIndexChanged += new System.EventHandler(this.lstw_Job_SelectedIndexChanged);
            // 
            // btn_add_task
            // 
            this.btn_add_task.Location = new System.Drawing.Point(455, 8);
            this.btn_add_task.Name = "btn_add_task";
            this.btn_add_task.Size = new System.Drawing.Size(79, 25);
            this.btn_add_task.TabIndex = 1;
            this.btn_add_task.Text = "Nuovo";
            this.btn_add_task.UseVisualStyleBackColor = true;
            this.btn_add_task.Click += new System.EventHandler(this.btn_add_task_Click);
            // 
            // btn_del_task
            // 
            this.btn_del_task.Location = new System.Drawing.Point(455, 39);
            this.btn_del_task.Name = "btn_del_task";
            this.btn_del_task.Size = new System.Drawing.Size(79, 25);
            this.btn_del_task.TabIndex = 2;
            this.btn_del_task.Text = "Cancella";
            this.btn_del_task.UseVisualStyleBackColor = true;
            this.btn_del_task.Click += new System.EventHandler(this.btn_del_task_Click);
            // 
            // btn_run_task
            // 
            this.btn_run_task.Location = new System.Drawing.Point(455, 97);
            this.btn_run_task.Name = "btn_run_task";
            this.btn_run_task.Size = new System.Drawing.Size(79, 25);
            this.btn_run_task.TabIndex = 3;
            this.btn_run_task.Text = "Esegui";
            this.btn_run_task.UseVisualStyleBackColor = true;
            this.btn_run_task.Click += new System.EventHandler(this.btn_run_task_Click);
            // 
            // btn_close
            // 
            this.btn_close.Location = new System.Drawing.Point(455, 127);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(79, 25);
            this.btn_close.TabIndex = 4;
            this.btn_close.Text = "Chiudi";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // grpb_task_detail
            // 
            this.grpb_task_detail.Controls.Add(this.panel1);
            this.grpb_task_detail.Location = new System.Drawing.Point(10, 178);
            this.grpb_task_detail.Name = "grpb_task_detail";
            this.grpb_task_detail.Size = new System.Drawing.Size(544, 213);
            this.grpb_task_detail.TabIndex = 5;
            this.grpb_task_detail.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.txt_prefisso_task_name);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.txt_task_name);
            this.panel1.Location = new System.Drawing.Point(6, 23);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(530, 182);
            this.panel1.TabIndex = 16;
            // 
            // txt_prefisso_task_name
            // 
            this.txt_prefisso_task_name.Enabled = false;
            this.txt_prefisso_task_name.Location = new System.Drawing.Point(124, 7);
            this.txt_prefisso_task_name.Margin = new System.Windows.Forms.Padding(2);
            this.txt_prefisso_task_name.Name = "txt_prefisso_task_name";
            this.txt_prefisso_task_name.Size = new System.Drawing.Size(47, 20);
            this.txt_prefisso_task_name.TabIndex = 0;
            this.txt_prefisso_task_name.TabStop = false;
            this.txt_prefisso_task_name.Text = "sync  ";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dtp_start_time);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.chk_Sunday);
            this.groupBox1.Controls.Add(this.chk_Saturday);
            this.groupBox1.Controls.Add(this.chk_Friday);
            this.groupBox1.Controls.Add(this.chk_Thursday);
            this.groupBox1.Controls.Add(this.chk_Wednesday);
            this.groupBox1.Controls.Add(this.chk_Tuesday);
            this.groupBox1.Controls.Add(this.chk_Monday);
            this.groupBox1.Location = new System.Drawing.Point(10, 33);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(510, 85);
            this.groupBox1.TabIndex = 24;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Giorni della settimana";
            // 
            // dtp_start_time
            // 
            this.dtp_start_time.CustomFormat = "HH:mm";
            this.dtp_start_time.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtp_start_time.Location = new System.Drawing.Point(408, 37);
            this.dtp_start_time.Name = "dtp_start_time";
            this.dtp_start_time.ShowUpDown = true;
            this.dtp_start_time.Size = new System.Drawing.Size(61, 20);
            this.dtp_start_time.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(405, 19);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Ora di avvio";
            // 
            // chk_Sunday
            // 
            this.chk_Sunday.AutoSize = true;
            this.chk_Sunday.Location = new System.Drawing.Point(242, 19);
            this.chk_Sunday.Name = "chk_Sunday";
            this.chk_Sunday.Size = new System.Drawing.Size(74, 17);
            this.chk_Sunday.TabIndex = 6;
            this.chk_Sunday.Text = "Domenica";
            this.chk_Sunday.UseVisualStyleBackColor = true;
            this.chk_Sunday.CheckedChanged += new System.EventHandler(this.chk_Sunday_CheckedChanged);
            // 
            // chk_Saturday
            // 
            this.chk_Saturday.AutoSize = true;
            this.chk_Saturday.Location = new System.Drawing.Point(130, 65);
            this.chk_Saturday.Name = "chk_Saturday";
            this.chk_Saturday.Size = new System.Drawing.Size(60, 17);
            this.chk_Saturday.TabIndex = 5;
            this.chk_Saturday.Text = "Sabato";
            this.chk_Saturday.UseVisualStyleBackColor = true;
            this.chk_Saturday.CheckedChanged += new System.EventHandler(this.chk_Saturday_CheckedChanged);
            // 
            // chk_Friday
            // 
            this.chk_Friday.AutoSize = true;
            this.chk_Friday.Location = new System.Drawing.Point(130, 42);
            this.chk_Friday.Name = "chk_Friday";
            this.chk_Friday.Size = new System.Drawing.Size(62, 17);
            this.chk_Friday.TabIndex = 4;
            this.chk_Friday.Text = "Venerdì";
            this.chk_Friday.UseVisualStyleBackColor = true;
            this.chk_Friday.CheckedChanged += new System.EventHandler(this.chk_Friday_CheckedChanged);
            // 
            // chk_Thursday
            // 
            this.chk_Thursday.AutoSize = true;
            this.chk_Thursday.Location = new System.Drawing.Point(130, 19);
            this.chk_Thursday.Name = "chk_Thursday";
            this.chk_Thursday.Size = new System.Drawing.Size(62, 17);
            this.chk_Thursday.TabIndex = 3;
            this.chk_Thursday.Text = "Giovedì";
            this.chk_Thursday.UseVisualStyleBackColor = true;
            this.chk_Thursday.CheckedChanged += new System.EventHandler(this.chk_Thursday_CheckedChanged);
            // 
            // chk_Wednesday
            // 
            this.chk_Wednesday.AutoSize = true;
            this.chk_Wednesday.Location = new System.Drawing.Point(12, 65);
            this.chk_Wednesday.Name = "chk_Wednesday";
            this.chk_Wednesday.Size = new System.Drawing.Size(72, 17);
            this.chk_Wednesday.TabIndex = 2;
            this.chk_Wednesday.Text = "Mercoledì";
            this.chk_Wednesday.UseVisualStyleBackColor = true;
            this.chk_Wednesday.CheckedChanged += new System.EventHandler(this.chk_Wednesday_CheckedChanged);
            // 
            // chk_Tuesday
            // 
            this.chk_Tuesday.AutoSize = true;
            this.chk_Tuesday.Location = new System.Drawing.Point(12, 42);
            this.chk_Tuesday.Name = "chk_Tuesday";
            this.chk_Tuesday.Size = new System.Drawing.Size(61, 17);
            this.chk_Tuesday.TabIndex = 1;
            this.chk_Tuesday.Text = "Martedì";
            this.chk_Tuesday.UseVisualStyleBackColor = true;
            this.chk_Tuesday.CheckedChanged += new System.EventHandler(this.chk_Tuesday_CheckedChanged);
            // 
            // chk_Monday
            // 
            this.chk_Monday.AutoSize = true;
            this.chk_Monday.Location = new System.Drawing.Point(12, 19);
            this.chk_Monday.Name = "chk_Monday";
            this.chk_Monday.Size = new System.Drawing.Size(58, 17);
            this.chk_Monday.TabIndex = 0;
            this.chk_Monday.Text = "Lunedì";
            this.chk_Monday.UseVisualStyleBackColor = true;
            this.chk_Monday.CheckedChanged += new System.EventHandler(this.chk_Monday_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(83, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(35, 13);
            this.label3.TabIndex = 21;
            this.label3.Text = "Nome";
            // 
            // txt_task_name
            // 
            this.txt_task_name.Location = new System.Drawing.Point(175, 7);
            this.txt_task_name.Name = "txt_task_name";
            this.txt_task_name.Size = new System.Drawing.Size(289, 20);
            this.txt_task_name.TabIndex = 16;
            this.txt_task_name.TextChanged += new System.EventHandler(this.txt_task_name_TextChanged);
            // 
            // btn_save_task
            // 
            this.btn_save_task.Location = new System.Drawing.Point(455, 67);
            this.btn_save_task.Name = "btn_save_task";
            this.btn_save_task.Size = new System.Drawing.Size(79, 25);
            this.btn_save_task.TabIndex = 5;
            this.btn_save_task.Text = "Salva";
            this.btn_save_task.UseVisualStyleBackColor = true;
            this.btn_save_task.Click += new System.EventHandler(this.btn_save_task_Click);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Text = "notifyIcon1";
            this.notifyIcon1.Visible = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.btnGestioneMail);
            this.groupBox2.Controls.Add(this.btnTestMail);
            this.groupBox2.Controls.Add(this.txtMail);
            this.groupBox2.Location = new System.Drawing.Point(70, 397);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(484, 63);
            this.groupBox2.TabIndex = 31;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Attiva servizio invio mail per segnalazioni errori durante la sincronizzazione (va" +
                "lido per tutti i job schedulati)";
            // 
            // btnGestioneMail
            // 
            this.btnGestioneMail.Location = new System.Drawing.Point(373, 40);
            this.btnGestioneMail.Name = "btnGestioneMail";
            this.btnGestioneMail.Size = new System.Drawing.Size(95, 20);
            this.btnGestioneMail.TabIndex = 29;
            this.btnGestioneMail.Text = "Attiva Funzione";
            this.btnGestioneMail.UseVisualStyleBackColor = true;
            this.btnGestioneMail.Click += new System.EventHandler(this.btnGestioneMail_Click);
            // 
            // btnTestMail
            // 
            this.btnTestMail.Location = new System.Drawing.Point(373, 19);
            this.btnTestMail.Name = "btnTestMail";
            this.btnTestMail.Size = new System.Drawing.Size(95, 20);
            this.btnTestMail.TabIndex = 28;
            this.btnTestMail.Text = "Invia Mail di Test";
            this.btnTestMail.UseVisualStyleBackColor = true;
            this.btnTestMail.Click += new System.EventHandler(this.btnTestMail_Click);
            // 
            // txtMail
            // 
            this.txtMail.Location = new System.Drawing.Point(6, 29);
            this.txtMail.Name = "txtMail";
            this.txtMail.Size = new System.Drawing.Size(358, 20);
            this.txtMail.TabIndex = 27;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(12, 397);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(58, 49);
            this.pictureBox1.TabIndex = 32;
            this.pictureBox1.TabStop = false;

            // 
            // frmBackupSync
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(566, 472);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btn_save_task);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.grpb_task_detail);
            this.Controls.Add(this.btn_close);
            this.Controls.Add(this.btn_run_task);
            this.Controls.Add(this.btn_del_task);
            this.Controls.Add(this.btn_add_task);
            this.Controls.Add(this.lstw_Job);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBackupSync";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Impostazioni Sincronizzazione";
            this.Load += new System.EventHandler(this.frmBackupScheduler_Load);
            this.grpb_task_detail.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
