/*
 * A settings dialog that lists, creates, deletes and runs scheduled backup jobs, and also keeps
 * the error-mail, proxy and backup-password settings. Jobs are read from an XML task file into
 * _database. Saving a job turns the form fields into a command line and a seven-slot day mask,
 * then rereads the file to refresh the list. Selecting a job goes the other way: its stored
 * arguments are joined with "|" and parsed back into the folder fields. The backup password is
 * kept encrypted in the registry and as plain text in backup_pwd_text, which feeds the command
 * line and the change-password mail.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Elvetia.Scheduler;
using Eu.Teltaza.MilleCommons.Utility;
using DAO;
using DAO.Millewin;
using DAO_BASE;
using Utility.SMTPEmail;
using Tools = global::Utility.Tools;

namespace ControlManager
{
	/// <summary>
	/// Descrizione di riepilogo per frmBackupScheduler.
	/// </summary>
	public class frmBackupScheduler : System.Windows.Forms.Form
	{
		/// <summary>
		/// In-memory copy of the task file; ListTasks replaces it with a fresh load each time the
		/// file exists, so edits made elsewhere show up after any refresh.
		/// </summary>
		SchedulerDatabase _database;
		SchedulerDatabaseDAO _dao;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListBox lstw_Job;
		private System.Windows.Forms.Button btn_add_task;
		private System.Windows.Forms.Button btn_del_task;
		private System.Windows.Forms.Button btn_run_task;
		private System.Windows.Forms.Button btn_close;
		private System.Windows.Forms.GroupBox grpb_task_detail;
		private System.Windows.Forms.Button btn_save_task;
		private System.Windows.Forms.Panel panel1;
		private GroupBox groupBox1;
		private DateTimePicker dtp_start_time;
		private Label label5;
		private CheckBox chk_Sunday;
		private CheckBox chk_Saturday;
		private CheckBox chk_Friday;
		private CheckBox chk_Thursday;
		private CheckBox chk_Wednesday;
		private CheckBox chk_Tuesday;
		private CheckBox chk_Monday;
		private System.Windows.Forms.CheckBox chk_move_;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btn_find_folder_Move;
		private System.Windows.Forms.Button btn_find_folder_Backup;
		private System.Windows.Forms.TextBox txt_move_folder;
		private System.Windows.Forms.TextBox txt_backup_folder;
		private System.Windows.Forms.TextBox txt_task_name;
		private System.Windows.Forms.NotifyIcon notifyIcon1;

		string _app_file_name = "PSBackup.exe";
		/// <summary>
		/// Already an absolute path under the startup folder, so the later Path.Combine calls with
		/// Application.StartupPath return this same path unchanged.
		/// </summary>
		string _scheduled_tasks_file = Path.Combine(Application.StartupPath, "scheduled_tasks.xml");
		private GroupBox groupBox2;
		private Button btnTestMail;
		private TextBox txtMail;
		private PictureBox pictureBox1;
		private TextBox txt_prefisso_task_name;
		private Button btn_bck_pwd_save;
		private Button btn_bck_pwd_modify;
		private Label lbl_pck_pwd_repeat;
		private Label lbl_pck_pwd;
		private TextBox txt_bck_pwd_repeat;
		private TextBox txt_bck_pwd;
		private CheckBox checkBox1;
		/// <summary>
		/// Plain-text copy of the backup password; empty means no password, and _build_command_line
		/// then leaves out the /P option.
		/// </summary>
		private string backup_pwd_text = "";
		private ToolTip toolTip1;
		private GroupBox gbProxy;
		private CheckBox cbUseProxy;
		private TextBox txtProxyPassword;
		private TextBox txtProxyUsername;
		private TextBox txtProxyServer;
		private Label label15;
		private Label label14;
		private Label label13;
		private Label label1;
		private Label label2;
		private TextBox txtNomeAmbulatorio;

		public frmBackupScheduler()
		{
            InitializeComponent();

			_dao = new SchedulerDatabaseDAO();
			// Without a task file the form starts from an empty database, so the list is empty and
			// the delete and run buttons are disabled.
			if(File.Exists(Path.Combine(Application.StartupPath, _scheduled_tasks_file)))
				_database = _dao.LoadDatabase(_scheduled_tasks_file);
			else
				_database = new Elvetia.Scheduler.SchedulerDatabase();

            // Mail data is loaded before the password, and LoadBackupPassword may tick checkBox1,
            // which runs checkBox1_CheckedChanged while the password box is already filled.
            ListTasks();
			LoadMailData();
			LoadBackupPassword();
		}

		private void ListTasks()
		{
			// Rereading here means that after add or delete the list reflects what is on disk, not
			// only what this form changed.
			if(File.Exists(Path.Combine(Application.StartupPath, _scheduled_tasks_file)))
				_database = _dao.LoadDatabase(_scheduled_tasks_file);

			ScheduledTask[] list_tasks = _database.Tasks;
			// Clearing the detail fields also disables Save until the user fills a name, folder
			// and day again.
			_EmptyTask_control();

			btn_del_task.Enabled = list_tasks.Length != 0;
            btn_run_task.Enabled = list_tasks.Length != 0;

            lstw_Job.Items.Clear();
			// Only descriptions containing "backup" (case-sensitive) are listed; saved jobs
			// qualify because the read-only prefix box holds "backup" and is prepended to the
			// name.
			foreach(ScheduledTask task in list_tasks)
				if (task.Description.IndexOf("backup") != -1)
					lstw_Job.Items.Add(task.Description);
		}

		private void btn_close_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void chk_move__CheckedChanged(object sender, System.EventArgs e)
		{
			_bEnableControls();
		}

		private void _bEnableControls()
		{
			// Only the browse button follows the checkbox; the move text box stays editable, and
			// _build_command_line ignores its text while the box is unchecked.
			btn_find_folder_Move.Enabled = chk_move_.Checked;
			// Ticking the box wipes any earlier move path, so code that ticks it and sets a path
			// must set the path afterwards.
			if(chk_move_.Checked)
				txt_move_folder.Text = String.Empty;
		}

		private void btn_find_folder_Backup_Click(object sender, System.EventArgs e)
		{
            using(FolderBrowserDialog	dlg	=	new	FolderBrowserDialog())
                if (dlg.ShowDialog() == DialogResult.OK)
                {
					// The comparison is an exact, case-sensitive string match, so the same folder
					// typed with different letter case is not rejected.
					if (txt_move_folder.Text == dlg.SelectedPath)
					{
						System.Windows.Forms.MessageBox.Show("Le directory di backup e quella in cui spostare il backup devono essere differenti!",
								"Backup Scheduler", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						return;
					}

                    txt_backup_folder.Text = dlg.SelectedPath;
				}
		}

        private void frmBackupScheduler_Load(object sender, System.EventArgs e)
		{
			// Reapplied on load so the picker shows only hours and minutes, the same "HH:mm" text
			// that is passed to the scheduler on save.
			dtp_start_time.CustomFormat = "HH:mm";
			dtp_start_time.Refresh();
			_bEnableControls();
		}

		private void btn_find_folder_Move_Click(object sender, System.EventArgs e)
		{
            using(FolderBrowserDialog	dlg	=	new	FolderBrowserDialog())
                if (dlg.ShowDialog() == DialogResult.OK)
                {
					if (txt_backup_folder.Text == dlg.SelectedPath)
					{
						System.Windows.Forms.MessageBox.Show("Le directory di backup e quella in cui spostare il backup devono essere differenti!",
								"Backup Scheduler", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
						return;
					}

                    txt_move_folder.Text = dlg.SelectedPath;
				}
		}

		/// <summary>
		/// Deletes the first selected job from the in-memory database, writes the whole database
		/// back to the task file, then restarts the scheduler service so it picks up the change.
		/// </summary>
		private void btn_del_task_Click(object sender, System.EventArgs e)
		{
            if (lstw_Job.SelectedItems.Count == 0)
                return;

			string item = lstw_Job.SelectedItems[0].ToString();
			if(item!=String.Empty)
			{
				// The list holds descriptions only, so the job is looked up by description; if two
				// jobs share one description, the one returned is the one removed.
				ScheduledTask task = _database.FindTaskByDescription(item);
                if (task != null)
                {
                    _database.DeleteTask(task);
                    _dao.WriteToFile(_scheduled_tasks_file, _database);
                    Utility.RestartSchedulerService();
                }
				// Runs even if the lookup failed, so the list is resynchronised with the file
				// either way.
				ListTasks();
			}
		}

		private void btn_add_task_Click(object sender, System.EventArgs e)
		{
			_EmptyTask_control();
            // The detail group stays disabled until Nuovo or a selection in the list enables it,
            // and saving disables it again.
            grpb_task_detail.Enabled = true;
        }

		private void _EmptyTask_control()
		{
			txt_task_name.Text = String.Empty;
            // Default backup target is a fixed subfolder below the user's Personal (Documents)
            // folder.
            txt_backup_folder.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + Path.DirectorySeparatorChar + "Millewin" + Path.DirectorySeparatorChar + "BackupMillewin";
			txt_move_folder.Text = String.Empty;
			chk_Monday.Checked = false;
            chk_Tuesday.Checked = false;
            chk_Wednesday.Checked = false;
            chk_Thursday.Checked = false;
            chk_Friday.Checked = false;
            chk_Saturday.Checked = false;
            chk_Sunday.Checked = false;
            chk_move_.Checked = false;
            // Setting the text and checkboxes above fires their change handlers, which already
            // recompute Save; this line keeps Save off whatever those handlers decided.
            btn_save_task.Enabled = false;
		}

		private void txt_task_name_TextChanged(object sender, System.EventArgs e)
		{
			_ebable_task_save();
		}

		/// <summary>
		/// Save needs a name, a backup folder and at least one day. The move folder is optional, so
		/// an empty move path with the move box ticked still allows saving.
		/// </summary>
		private void _ebable_task_save()
		{
			btn_save_task.Enabled = 
				(txt_task_name.Text.Length > 0) && 
				(txt_backup_folder.Text.Length > 0) &&
                ((chk_Monday.Checked == true) || (chk_Tuesday.Checked == true) || (chk_Wednesday.Checked == true) ||
                 (chk_Thursday.Checked == true) || (chk_Friday.Checked == true) || (chk_Saturday.Checked == true) ||
                 (chk_Sunday.Checked == true));	
		}

		private void txt_backup_folder_TextChanged(object sender, System.EventArgs e)
		{
			_ebable_task_save();
		}

		private void txt_move_folder_TextChanged(object sender, System.EventArgs e)
		{
			_ebable_task_save();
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
        /// Mail settings are checked and stored first; if that fails nothing is scheduled and the
        /// detail group stays enabled so the user can correct the fields.
        /// </summary>
        private void btn_save_task_Click(object sender, System.EventArgs e)
		{
			string jobName;
			if (!SalvaImpostazioniMail())
				return;

			// With the prefix box at its designer value the stored name is "backup" + name, for
			// example "backupNightly"; lstw_Job_SelectedIndexChanged strips those six characters
			// back off.
			jobName = txt_prefisso_task_name.Text + txt_task_name.Text;
            try
            {
                // The time is passed as text in 24-hour "HH:mm" form, for example "21:30".
                Utility.AddScheduledTask(jobName, _build_command_line(), _dayOfWeek(), _app_file_name, dtp_start_time.Value.ToString("HH:mm"));

                _EmptyTask_control();
                ListTasks();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
			// Runs after both success and failure, so after an exception the user must press Nuovo
			// or select a job to edit again.
			grpb_task_detail.Enabled = false;
		}

		/// <summary>
		/// Slot 0 is Sunday and slots 1 to 6 are Monday to Saturday. For example, Monday and Friday
		/// ticked give [false, true, false, false, false, true, false].
		/// </summary>
		private bool[] _dayOfWeek()
		{
			bool[] result = new bool[7];
			if (chk_Monday.Checked == true)
				result[1] = true;
			if (chk_Tuesday.Checked == true)
				result[2] = true;
			if (chk_Wednesday.Checked == true)
				result[3] = true;
			if (chk_Thursday.Checked == true)
				result[4] = true;
			if (chk_Friday.Checked == true)
				result[5] = true;
			if (chk_Saturday.Checked == true)
				result[6] = true;
			if (chk_Sunday.Checked == true)
				result[0] = true;

			return result;
		}

		/// <summary>
		/// Inverse of _dayOfWeek. All boxes are cleared first, so a box ends checked only when its
		/// slot in days is true. An empty array leaves every box unchecked, while a non-empty array
		/// shorter than seven slots throws at the first missing index.
		/// </summary>
		private void _loadDayOfWeek(bool[] days)
		{
            chk_Monday.Checked = false;
            chk_Tuesday.Checked = false;
            chk_Wednesday.Checked = false;
            chk_Thursday.Checked = false;
            chk_Friday.Checked = false;
            chk_Saturday.Checked = false;
            chk_Sunday.Checked = false;

			// Each loop repeats the same single-index test for every element, so the outcome
			// equals one check of that slot.
			foreach (bool onDay in days)
				if (days[1] == true)
					chk_Monday.Checked = true;
			foreach (bool onDay in days)
				if (days[2] == true)
					chk_Tuesday.Checked = true;
            foreach (bool onDay in days)
                if (days[3] == true)
                    chk_Wednesday.Checked = true;
            foreach (bool onDay in days)
                if (days[4] == true)
                    chk_Thursday.Checked = true;
            foreach (bool onDay in days)
                if (days[5] == true)
                    chk_Friday.Checked = true;
            foreach (bool onDay in days)
                if (days[6] == true)
                    chk_Saturday.Checked = true;
            foreach (bool onDay in days)
                if (days[0] == true)
                    chk_Sunday.Checked = true;
        }

		private string[] _build_command_line()
		{
            List <string> args = new List<string>();
			string path = this.txt_backup_folder.Text;
			args.Add("/B=" + path);

			// The move folder is added only when the box is ticked and the path is non-empty, so a
			// ticked box with a blank path produces no /M.
			if(this.chk_move_.Checked == true && !String.IsNullOrEmpty(this.txt_move_folder.Text))
			{
				path = this.txt_move_folder.Text;
				args.Add("/M=" +  path);
			}
			args.Add("/H=" + "127.0.0.1");

			// If the "milleps" DSN parameters cannot be read, /O is omitted and the job is stored
			// without a port argument.
			global::Utility.DBConnectionParams dbInfo = global::Utility.GenericUtils.GetParamsFromMillePs_dsn("milleps");
            if (dbInfo != null)
                args.Add("/O=" + dbInfo.PortNumber);

			// USER
			args.Add("/U=1");

            // The password travels as plain text in the task's argument list, taken from
            // backup_pwd_text rather than the text box.
            if (checkBox1.Checked && !String.IsNullOrEmpty(backup_pwd_text))
            {
                args.Add("/P=" + backup_pwd_text);
            }

			return args.ToArray();
		}

        /// <summary>
        /// Runs the selected job synchronously on the UI thread; a return value of 0 counts as
        /// success, and any other value or an exception shows the same error message.
        /// </summary>
        private void btn_run_task_Click(object sender, System.EventArgs e)
        {
            if (lstw_Job.SelectedItems.Count == 0)
                return;

            if (lstw_Job.SelectedItems[0].ToString() != String.Empty)
            {
                ScheduledTask task = _database.FindTaskByDescription(lstw_Job.SelectedItems[0].ToString());
                if (task != null)
                {
                    // The wait cursor is restored in finally, so it is reset even when Execute
                    // throws.
                    Cursor.Current = Cursors.WaitCursor;
                    try
                    {
                        if (task.Execute() == 0)
                        {
                            MessageBox.Show("Backup terminato con successo", "Backup");
                        }
                        else
                        {
                            MessageBox.Show("Errore in Backup", "Backup");
                        }
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Errore in Backup", "Backup");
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
		/// The address and clinic name are filled only when their registry values are non-empty, so
		/// blank values keep whatever the boxes already hold.
		/// </summary>
		private void LoadMailData()
		{
			string proxySrv;
			string proxyUsr;
			string proxyPwd;

			if(!String.IsNullOrEmpty(Tools.RegistryGet(Tools.HKLM(), "SOFTWARE\\Elvetia-Teltaza", "PS_BackUp_EMail")))
				txtMail.Text = Tools.RegistryGet(Tools.HKLM(), "SOFTWARE\\Elvetia-Teltaza", "PS_BackUp_EMail");
			if(!String.IsNullOrEmpty(Tools.RegistryGet(Tools.HKLM(), "SOFTWARE\\Elvetia-Teltaza", "PS_BackUp_NomeAmbulatorio")))
				txtNomeAmbulatorio.Text = Tools.RegistryGet(Tools.HKLM(), "SOFTWARE\\Elvetia-Teltaza", "PS_BackUp_NomeAmbulatorio");

			// An empty proxy server is read as "no proxy", matching SalvaImpostazioniMail, which
			// stores empty strings when the proxy box is unticked.
			proxySrv = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "PS_BackUp_EMail_proxy_srv");
			proxyUsr = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "PS_BackUp_EMail_proxy_usr");
			proxyPwd = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "PS_BackUp_EMail_proxy_pwd");
			if (!String.IsNullOrEmpty(proxySrv))
			{
				// Going from unchecked to checked fires cbUseProxy_CheckedChanged, which enables
				// the three proxy fields.
				cbUseProxy.Checked = true;
				txtProxyServer.Text = proxySrv;
				txtProxyUsername.Text = proxyUsr;
				txtProxyPassword.Text = proxyPwd;
			}
			else
			{
				// The box is already unchecked at this point, so no change event fires; the fields
				// are therefore disabled explicitly below.
				cbUseProxy.Checked = false;
				txtProxyServer.Enabled = cbUseProxy.Checked;
				txtProxyUsername.Enabled = cbUseProxy.Checked;
				txtProxyPassword.Enabled = cbUseProxy.Checked;
			}
		}

		/// <summary>
		/// Returns false, with a message and focus on the missing field, when the clinic name or
		/// the address is empty, and also when storing throws. The check order gives one combined
		/// message if both are empty, otherwise the clinic name is reported before the address.
		/// </summary>
		private bool SalvaImpostazioniMail()
		{
			if (String.IsNullOrEmpty(txtNomeAmbulatorio.Text) && String.IsNullOrEmpty(txtMail.Text))
			{
				MessageBox.Show("Inserisci l'indirizzo email per servizio segnalazione errori e il nome dell'ambulatorio",
					"Schedulazione Backup", MessageBoxButtons.OK, MessageBoxIcon.Information);
				txtNomeAmbulatorio.Focus();
				return false;
			}

			if (String.IsNullOrEmpty(txtNomeAmbulatorio.Text))
			{
				MessageBox.Show("Inserisci il nome dell'ambulatorio",
					"Schedulazione Backup", MessageBoxButtons.OK, MessageBoxIcon.Information);
				txtNomeAmbulatorio.Focus();
				return false;
			}

			if (String.IsNullOrEmpty(txtMail.Text))
			{
				MessageBox.Show("Inserisci l'indirizzo email per servizio segnalazione errori",
					"Schedulazione Backup", MessageBoxButtons.OK, MessageBoxIcon.Information);
				txtMail.Focus();
				return false;
			}

			try
			{
				ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "PS_BackUp_EMail", txtMail.Text);
				ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "PS_BackUp_NomeAmbulatorio", txtNomeAmbulatorio.Text);

				// When the proxy is unticked its three settings are overwritten with empty
				// strings, so a later load starts with the proxy off.
				if (cbUseProxy.Checked)
				{
					ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "PS_BackUp_EMail_proxy_srv", txtProxyServer.Text);
					ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "PS_BackUp_EMail_proxy_usr", txtProxyUsername.Text);
					ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "PS_BackUp_EMail_proxy_pwd", txtProxyPassword.Text);
				}
				else
				{
					ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "PS_BackUp_EMail_proxy_srv", String.Empty);
					ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "PS_BackUp_EMail_proxy_usr", String.Empty);
					ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "PS_BackUp_EMail_proxy_pwd", String.Empty);
				}

			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message,
					"Servizio mail", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Sends the new password by mail only when an address is set, protection is ticked and a
		/// password exists; otherwise it silently does nothing. A send error is shown but does not
		/// undo the password that was already stored.
		/// </summary>
		private void _invia_mail_backup_cambio_password()
		{
			string address = txtMail.Text;
			string proxyServer = string.Empty;
			string proxyUser = string.Empty; 
			string proxyPwd = string.Empty; 

			if (cbUseProxy.Checked)
			{
				proxyServer = txtProxyServer.Text;
				proxyUser = txtProxyUsername.Text;
				proxyPwd = txtProxyPassword.Text;
			}

			// invio la mail 
			if (!String.IsNullOrEmpty(address) && checkBox1.Checked && !String.IsNullOrEmpty(backup_pwd_text))
			{
				string regione = string.Empty;
				// A failure to read the region is ignored, leaving the mail's Country empty.
				try
				{
					regione = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("OPZIONI", "regione");
				}
				catch (Exception)
				{ }
				try
				{
					this.Cursor = Cursors.WaitCursor;

					string strBody = "La informiamo che è stata variata la password per la protezione dei file di Backup schedulati.";
					strBody = strBody + Environment.NewLine + Environment.NewLine;
					// The body carries the new password itself in plain text.
					strBody = strBody + "La nuova password è: " + backup_pwd_text;
					strBody = strBody + Environment.NewLine + Environment.NewLine;

					strBody = strBody + "La invitiamo a non rispondere a questo messaggio: la casella di posta elettronica non è abilitata alla ricezione.";

					MailProperties mailProperties = new MailProperties();
					mailProperties.Practitioner = "ADMIN";
					mailProperties.Country = regione;
					mailProperties.KeyValues = new Dictionary<string, string>();
					mailProperties.KeyValues.Add("mail_type", "backup_change_pwd");

					MailManager.SendEmailSSL("\"Backup Scheduler\" <no-reply@backup-notify.example>", address, "Notifica cambio password per la protezione dei backup", String.Empty,
						strBody, String.Empty, mailProperties, proxyServer, proxyUser, proxyPwd);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message,
						"Test servizio mail", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				finally
				{
					this.Cursor = Cursors.Default;
				}
			}
		}

		/// <summary>
		/// Uses the proxy values only when the proxy box is ticked, otherwise empty strings. The
		/// confirmation appears only if the send call returns without throwing, so it does not show
		/// that the mail was delivered.
		/// </summary>
		private void btnTestMail_Click(object sender, EventArgs e)
		{
			string address = txtMail.Text;
			string proxyServer = string.Empty;
			string proxyUser = string.Empty; 
			string proxyPwd = string.Empty; 

			if (cbUseProxy.Checked)
			{
				proxyServer = txtProxyServer.Text;
				proxyUser = txtProxyUsername.Text;
				proxyPwd = txtProxyPassword.Text;
			}

			// invio la mail di test
			if (!String.IsNullOrEmpty(address))
			{
				string regione = string.Empty;
				try
				{
					regione = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("OPZIONI", "regione");
				}
				catch (Exception)
				{ }
				try
				{
					this.Cursor = Cursors.WaitCursor;

					string strBody = "Mail inviata automaticamente al server di posta per testare il funzionamento del servizio.";
					strBody = strBody + Environment.NewLine + Environment.NewLine;

					strBody = strBody + "La invitiamo a non rispondere a questo messaggio: la casella di posta elettronica non è abilitata alla ricezione.";

					MailProperties mailProperties = new MailProperties();
					mailProperties.Practitioner = "ADMIN";
					mailProperties.Country = regione;
					mailProperties.KeyValues = new Dictionary<string, string>();
					mailProperties.KeyValues.Add("mail_type", "backup_test_mail");

					// An empty sender string is passed here, unlike the change-password mail,
					// which names an explicit sender.
					MailManager.SendEmailSSL(String.Empty, address, "Notifica avvenuto invio mail", String.Empty,
						strBody, String.Empty, mailProperties, proxyServer, proxyUser, proxyPwd);

					MessageBox.Show("La mail di test è stata inviata. Verificare di averla ricevuta correttamente all'indirizzo indicato!",
						"Test servizio mail", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message,
						"Test servizio mail", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				finally
				{
					this.Cursor = Cursors.Default;
				}
			}
			else
				MessageBox.Show("Indicare un indirizzo mail!",
					"Test servizio mail", MessageBoxButtons.OK, MessageBoxIcon.Information);

		}

		/// <summary>
		/// Returns the text after the first "=" that follows Option, up to the next "|" or the end
		/// of CmdLine, or an empty string if Option is absent. For "/B=C:\bk|/M=D:\mv|" and "/M=",
		/// idx is 9, startPos 11, endPos 17, so Substring(12, 5) gives "D:\mv".
		/// </summary>
		private string ExtractOptionValue(string CmdLine, string Option)
		{
			string res = string.Empty;
			int startPos, endPos;
			// The search is a plain substring match, so an option marker that also appears inside
			// an earlier value would be found there first.
			int	idx	=	CmdLine.IndexOf(Option);
			if (idx >= 0)
			{
				startPos = CmdLine.IndexOf("=", idx);
				if (startPos >= 0)
				{
					endPos = CmdLine.IndexOf("|", startPos + 1);
					if (endPos >= 0)
					{
						res = CmdLine.Substring(startPos + 1, endPos - startPos - 1);
					}
					else
					{
						res = CmdLine.Substring(startPos + 1);
					}
				}
			}

			return res;
		}

		private void lstw_Job_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lstw_Job.SelectedItems.Count == 0)
				return;

			ScheduledTask task = _database.FindTaskByDescription(lstw_Job.SelectedItem.ToString());
			if (task != null)
			{
				// Drops the first six characters, the length of "backup", assuming the prefix sits
				// at the start; "backupNightly" becomes "Nightly".
				txt_task_name.Text = task.Description.Substring(6, task.Description.Length - 6);
				_loadDayOfWeek(task.DowFlags);
				// The stored "HH:mm" text is assigned to the picker, whose custom format accepts
				// it.
				dtp_start_time.Text = task.Time;
				string b = String.Empty;
				string m = string.Empty;
				string allArgs = string.Empty;
				// Concateniamo gli argomenti in un'unica stringha
				for (int i = 0; i < task.Arguments.Length; i++)
				{
					// A "|" follows every argument, including the last, so ExtractOptionValue
					// always finds a terminator after the final value.
					allArgs += task.Arguments[i].ToString();
					allArgs += "|";
				}
				b = ExtractOptionValue(allArgs, "/B=");
				m = ExtractOptionValue(allArgs, "/M=");
				txt_backup_folder.Text = b;
				if (!string.IsNullOrEmpty(m))
				{
					// The box is ticked before the path is set, because ticking it runs
					// _bEnableControls, which clears the move path.
					chk_move_.Checked = true;
					txt_move_folder.Text = m;
				}
				else
				{
					chk_move_.Checked = false;
					txt_move_folder.Text = string.Empty;
				}

				grpb_task_detail.Enabled = true;
			}
		}

		/// <summary>
		/// Ticking with an empty password box opens entry for a new password; ticking with a stored
		/// one only enables the modify button. Unticking deletes the stored password from the
		/// registry and from memory, so later jobs are saved without /P.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			if (checkBox1.Checked)
			{
				if (txt_bck_pwd.Text.Length == 0)
				{
					txt_bck_pwd.Enabled = true;
					txt_bck_pwd_repeat.Enabled = true;
					btn_bck_pwd_modify.Enabled = false;
				}
				else
				{
					btn_bck_pwd_modify.Enabled = true;
				}
			}
			else
			{
				Tools.RegistrySet(Tools.HKLM(), "SOFTWARE\\Elvetia-Teltaza\\backup", "backup_pwd", "");
				backup_pwd_text = String.Empty;

				btn_bck_pwd_modify.Enabled = false;
				txt_bck_pwd.Text = String.Empty;
				txt_bck_pwd_repeat.Text = String.Empty;
				txt_bck_pwd.Enabled = false;
				txt_bck_pwd_repeat.Enabled = false;
			}
		}

		/// <summary>
		/// The registry holds the encrypted form; it is decrypted into both the field and
		/// backup_pwd_text. The box is filled before checkBox1 is ticked so that the change handler
		/// sees a non-empty password.
		/// </summary>
		private void LoadBackupPassword()
		{
			backup_pwd_text = Tools.RegistryGet(Tools.HKLM(), "SOFTWARE\\Elvetia-Teltaza\\backup", "backup_pwd");

			if (!string.IsNullOrEmpty(backup_pwd_text))
			{
				// Decifra la password prima di visualizzarla
				backup_pwd_text = Crypto.DecryptText(backup_pwd_text, true);
				txt_bck_pwd.Text = backup_pwd_text;
				checkBox1.Checked = true;
			}
		}

		private void btn_bck_pwd_modify_Click(object sender, EventArgs e)
		{
			txt_bck_pwd.Enabled = true;
			txt_bck_pwd_repeat.Enabled = true;
		}

		/// <summary>
		/// Stores the encrypted password in the registry and the plain one in memory, then mails
		/// it. Answering No unticks checkBox1, and its handler also clears any password stored
		/// earlier.
		/// </summary>
		private void btn_bck_pwd_save_Click(object sender, EventArgs e)
		{
			if (_check_bck_pwd())
			{
				if (MessageBox.Show("ATTENZIONE!!!\r\n" +
					"In caso di smarrimento della password non sarà possibile effettuare il ripristino del backup.\r\n" +
					"Si raccomanda di conservare la password in luogo sicuro. Elvetia non può recuperarla in nessun modo.\r\n" +
					"Sei sicuro di voler impostare una password di protezione?",
					"Backup Scheduler", MessageBoxButtons.YesNo,
					MessageBoxIcon.Information) == DialogResult.Yes)
				{
					Tools.RegistrySet(Tools.HKLM(), "SOFTWARE\\Elvetia-Teltaza\\backup", "backup_pwd",
						Crypto.EncryptText(txt_bck_pwd.Text));
					// Only jobs saved after this point carry the new password; existing jobs keep
					// the /P value they were saved with.
					backup_pwd_text = txt_bck_pwd.Text;

					txt_bck_pwd_repeat.Text = String.Empty;
					txt_bck_pwd.Enabled = false;
					txt_bck_pwd_repeat.Enabled = false;
					btn_bck_pwd_save.Enabled = false;

					_invia_mail_backup_cambio_password();

					btn_bck_pwd_modify.Enabled = true;
					MessageBox.Show("La password è stata memorizzata e verrà utilizzata per proteggere i successivi set di backup", "Backup Scheduler", 
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				else
					checkBox1.Checked = false;
			}
		}

		/// <summary>
		/// Both entries must match and be non-empty; with equal strings the second length test adds
		/// nothing, so one non-empty entry is enough.
		/// </summary>
		private bool _check_bck_pwd()
		{
			return (txt_bck_pwd.Text == txt_bck_pwd_repeat.Text && txt_bck_pwd.Text.Length > 0 && txt_bck_pwd_repeat.Text.Length > 0);
		}

		private void txt_bck_pwd_TextChanged(object sender, EventArgs e)
		{
			btn_bck_pwd_save.Enabled = _check_bck_pwd();
		}

		private void txt_bck_pwd_repeat_TextChanged(object sender, EventArgs e)
		{
			btn_bck_pwd_save.Enabled = _check_bck_pwd();
		}

		/// <summary>
		/// Enables or disables the three proxy fields to match the box, without clearing their
		/// text.
		/// </summary>
		private void cbUseProxy_CheckedChanged(object sender, EventArgs e)
		{
			txtProxyServer.Enabled = cbUseProxy.Checked;
			txtProxyUsername.Enabled = cbUseProxy.Checked;
			txtProxyPassword.Enabled = cbUseProxy.Checked;
		}

		#region Codice generato da Progettazione Windows Form

		/// <summary>
		/// Pulire le risorse in uso.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Components registered in the designer container, such as the tooltip and the tray
			// icon, are disposed only on explicit disposal, not during finalization.
			if (disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBackupScheduler));
            this.lstw_Job = new System.Windows.Forms.ListBox();
            this.btn_add_task = new System.Windows.Forms.Button();
            this.btn_del_task = new System.Windows.Forms.Button();
            this.btn_run_task = new System.Windows.Forms.Button();
            this.btn_close = new System.Windows.Forms.Button();
            this.grpb_task_detail = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_bck_pwd_save = new System.Windows.Forms.Button();
            this.btn_bck_pwd_modify = new System.Windows.Forms.Button();
            this.lbl_pck_pwd_repeat = new System.Windows.Forms.Label();
            this.lbl_pck_pwd = new System.Windows.Forms.Label();
            this.txt_bck_pwd_repeat = new System.Windows.Forms.TextBox();
            this.txt_bck_pwd = new System.Windows.Forms.TextBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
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
            this.chk_move_ = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btn_find_folder_Move = new System.Windows.Forms.Button();
            this.btn_find_folder_Backup = new System.Windows.Forms.Button();
            this.txt_move_folder = new System.Windows.Forms.TextBox();
            this.txt_backup_folder = new System.Windows.Forms.TextBox();
            this.txt_task_name = new System.Windows.Forms.TextBox();
            this.btn_save_task = new System.Windows.Forms.Button();
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtNomeAmbulatorio = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gbProxy = new System.Windows.Forms.GroupBox();
            this.cbUseProxy = new System.Windows.Forms.CheckBox();
            this.txtProxyPassword = new System.Windows.Forms.TextBox();
            this.txtProxyUsername = new System.Windows.Forms.TextBox();
            this.txtProxyServer = new System.Windows.Forms.TextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.btnTestMail = new System.Windows.Forms.Button();
            this.txtMail = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.grpb_task_detail.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.gbProxy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // lstw_Job
            // 
            this.lstw_Job.FormattingEnabled = true;
            this.lstw_Job.Location = new System.Drawing.Point(8, 6);
            this.lstw_Job.Name = "lstw_Job";
            this.lstw_Job.Size = new System.Drawing.Size(441, 108);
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
            this.btn_del_task.Location = new System.Drawing.Point(455, 35);
            this.btn_del_task.Name = "btn_del_task";
            this.btn_del_task.Size = new System.Drawing.Size(79, 25);
            this.btn_del_task.TabIndex = 2;
            this.btn_del_task.Text = "Cancella";
            this.btn_del_task.UseVisualStyleBackColor = true;
            this.btn_del_task.Click += new System.EventHandler(this.btn_del_task_Click);
            // 
            // btn_run_task
            // 
            this.btn_run_task.Location = new System.Drawing.Point(455, 89);
            this.btn_run_task.Name = "btn_run_task";
            this.btn_run_task.Size = new System.Drawing.Size(79, 25);
            this.btn_run_task.TabIndex = 3;
            this.btn_run_task.Text = "Esegui";
            this.btn_run_task.UseVisualStyleBackColor = true;
            this.btn_run_task.Click += new System.EventHandler(this.btn_run_task_Click);
            // 
            // btn_close
            // 
            this.btn_close.Location = new System.Drawing.Point(540, 6);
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
            this.grpb_task_detail.Location = new System.Drawing.Point(10, 115);
            this.grpb_task_detail.Name = "grpb_task_detail";
            this.grpb_task_detail.Size = new System.Drawing.Size(604, 219);
            this.grpb_task_detail.TabIndex = 5;
            this.grpb_task_detail.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panel1.Controls.Add(this.btn_bck_pwd_save);
            this.panel1.Controls.Add(this.btn_bck_pwd_modify);
            this.panel1.Controls.Add(this.lbl_pck_pwd_repeat);
            this.panel1.Controls.Add(this.lbl_pck_pwd);
            this.panel1.Controls.Add(this.txt_bck_pwd_repeat);
            this.panel1.Controls.Add(this.txt_bck_pwd);
            this.panel1.Controls.Add(this.checkBox1);
            this.panel1.Controls.Add(this.txt_prefisso_task_name);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this.chk_move_);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.btn_find_folder_Move);
            this.panel1.Controls.Add(this.btn_find_folder_Backup);
            this.panel1.Controls.Add(this.txt_move_folder);
            this.panel1.Controls.Add(this.txt_backup_folder);
            this.panel1.Controls.Add(this.txt_task_name);
            this.panel1.ImeMode = System.Windows.Forms.ImeMode.On;
            this.panel1.Location = new System.Drawing.Point(6, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(592, 200);
            this.panel1.TabIndex = 16;
            // 
            // btn_bck_pwd_save
            // 
            this.btn_bck_pwd_save.Enabled = false;
            this.btn_bck_pwd_save.Image = global::ControlManager.Properties.Resources.ok;
            this.btn_bck_pwd_save.Location = new System.Drawing.Point(469, 99);
            this.btn_bck_pwd_save.Name = "btn_bck_pwd_save";
            this.btn_bck_pwd_save.Size = new System.Drawing.Size(34, 21);
            this.btn_bck_pwd_save.TabIndex = 31;
            this.toolTip1.SetToolTip(this.btn_bck_pwd_save, "Conferma modifica password");
            this.btn_bck_pwd_save.UseVisualStyleBackColor = true;
            this.btn_bck_pwd_save.Click += new System.EventHandler(this.btn_bck_pwd_save_Click);
            // 
            // btn_bck_pwd_modify
            // 
            this.btn_bck_pwd_modify.Enabled = false;
            this.btn_bck_pwd_modify.Image = global::ControlManager.Properties.Resources.key1_edit;
            this.btn_bck_pwd_modify.Location = new System.Drawing.Point(429, 99);
            this.btn_bck_pwd_modify.Name = "btn_bck_pwd_modify";
            this.btn_bck_pwd_modify.Size = new System.Drawing.Size(34, 21);
            this.btn_bck_pwd_modify.TabIndex = 30;
            this.toolTip1.SetToolTip(this.btn_bck_pwd_modify, "Modifica password");
            this.btn_bck_pwd_modify.UseVisualStyleBackColor = true;
            this.btn_bck_pwd_modify.Click += new System.EventHandler(this.btn_bck_pwd_modify_Click);
            // 
            // lbl_pck_pwd_repeat
            // 
            this.lbl_pck_pwd_repeat.AutoSize = true;
            this.lbl_pck_pwd_repeat.Location = new System.Drawing.Point(29, 125);
            this.lbl_pck_pwd_repeat.Name = "lbl_pck_pwd_repeat";
            this.lbl_pck_pwd_repeat.Size = new System.Drawing.Size(80, 13);
            this.lbl_pck_pwd_repeat.TabIndex = 29;
            this.lbl_pck_pwd_repeat.Text = "ripeti  password";
            // 
            // lbl_pck_pwd
            // 
            this.lbl_pck_pwd.AutoSize = true;
            this.lbl_pck_pwd.Location = new System.Drawing.Point(57, 102);
            this.lbl_pck_pwd.Name = "lbl_pck_pwd";
            this.lbl_pck_pwd.Size = new System.Drawing.Size(52, 13);
            this.lbl_pck_pwd.TabIndex = 28;
            this.lbl_pck_pwd.Text = "password";
            // 
            // txt_bck_pwd_repeat
            // 
            this.txt_bck_pwd_repeat.Enabled = false;
            this.txt_bck_pwd_repeat.Location = new System.Drawing.Point(122, 121);
            this.txt_bck_pwd_repeat.Name = "txt_bck_pwd_repeat";
            this.txt_bck_pwd_repeat.PasswordChar = '*';
            this.txt_bck_pwd_repeat.Size = new System.Drawing.Size(302, 20);
            this.txt_bck_pwd_repeat.TabIndex = 27;
            this.txt_bck_pwd_repeat.TextChanged += new System.EventHandler(this.txt_bck_pwd_repeat_TextChanged);
            // 
            // txt_bck_pwd
            // 
            this.txt_bck_pwd.Enabled = false;
            this.txt_bck_pwd.Location = new System.Drawing.Point(122, 99);
            this.txt_bck_pwd.Name = "txt_bck_pwd";
            this.txt_bck_pwd.PasswordChar = '*';
            this.txt_bck_pwd.Size = new System.Drawing.Size(302, 20);
            this.txt_bck_pwd.TabIndex = 26;
            this.txt_bck_pwd.TextChanged += new System.EventHandler(this.txt_bck_pwd_TextChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkBox1.Location = new System.Drawing.Point(8, 76);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(205, 17);
            this.checkBox1.TabIndex = 25;
            this.checkBox1.Text = "Proteggi backup con password";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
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
            this.txt_prefisso_task_name.Text = "backup";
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
            this.groupBox1.Location = new System.Drawing.Point(10, 148);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(575, 45);
            this.groupBox1.TabIndex = 24;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Giorni della settimana";
            // 
            // dtp_start_time
            // 
            this.dtp_start_time.CustomFormat = "HH:mm";
            this.dtp_start_time.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtp_start_time.Location = new System.Drawing.Point(508, 18);
            this.dtp_start_time.Name = "dtp_start_time";
            this.dtp_start_time.ShowUpDown = true;
            this.dtp_start_time.Size = new System.Drawing.Size(61, 20);
            this.dtp_start_time.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(505, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Ora di avvio";
            // 
            // chk_Sunday
            // 
            this.chk_Sunday.AutoSize = true;
            this.chk_Sunday.Location = new System.Drawing.Point(419, 23);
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
            this.chk_Saturday.Location = new System.Drawing.Point(354, 23);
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
            this.chk_Friday.Location = new System.Drawing.Point(287, 23);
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
            this.chk_Thursday.Location = new System.Drawing.Point(220, 23);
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
            this.chk_Wednesday.Location = new System.Drawing.Point(143, 23);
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
            this.chk_Tuesday.Location = new System.Drawing.Point(77, 23);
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
            this.chk_Monday.Location = new System.Drawing.Point(14, 23);
            this.chk_Monday.Name = "chk_Monday";
            this.chk_Monday.Size = new System.Drawing.Size(58, 17);
            this.chk_Monday.TabIndex = 0;
            this.chk_Monday.Text = "Lunedì";
            this.chk_Monday.UseVisualStyleBackColor = true;
            this.chk_Monday.CheckedChanged += new System.EventHandler(this.chk_Monday_CheckedChanged);
            // 
            // chk_move_
            // 
            this.chk_move_.Location = new System.Drawing.Point(8, 53);
            this.chk_move_.Name = "chk_move_";
            this.chk_move_.Size = new System.Drawing.Size(110, 17);
            this.chk_move_.TabIndex = 23;
            this.chk_move_.Text = "Sposta il backup in ";
            this.chk_move_.UseVisualStyleBackColor = true;
            this.chk_move_.CheckedChanged += new System.EventHandler(this.chk_move__CheckedChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(20, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(100, 13);
            this.label4.TabIndex = 22;
            this.label4.Text = "Esegue il backup in";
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
            // btn_find_folder_Move
            // 
            this.btn_find_folder_Move.Location = new System.Drawing.Point(470, 50);
            this.btn_find_folder_Move.Name = "btn_find_folder_Move";
            this.btn_find_folder_Move.Size = new System.Drawing.Size(50, 21);
            this.btn_find_folder_Move.TabIndex = 20;
            this.btn_find_folder_Move.Text = "....";
            this.btn_find_folder_Move.UseVisualStyleBackColor = true;
            this.btn_find_folder_Move.Click += new System.EventHandler(this.btn_find_folder_Move_Click);
            // 
            // btn_find_folder_Backup
            // 
            this.btn_find_folder_Backup.Location = new System.Drawing.Point(470, 28);
            this.btn_find_folder_Backup.Name = "btn_find_folder_Backup";
            this.btn_find_folder_Backup.Size = new System.Drawing.Size(50, 21);
            this.btn_find_folder_Backup.TabIndex = 19;
            this.btn_find_folder_Backup.Text = "....";
            this.btn_find_folder_Backup.UseVisualStyleBackColor = true;
            this.btn_find_folder_Backup.Click += new System.EventHandler(this.btn_find_folder_Backup_Click);
            // 
            // txt_move_folder
            // 
            this.txt_move_folder.Location = new System.Drawing.Point(124, 51);
            this.txt_move_folder.Name = "txt_move_folder";
            this.txt_move_folder.Size = new System.Drawing.Size(340, 20);
            this.txt_move_folder.TabIndex = 18;
            this.txt_move_folder.TextChanged += new System.EventHandler(this.txt_move_folder_TextChanged);
            // 
            // txt_backup_folder
            // 
            this.txt_backup_folder.Location = new System.Drawing.Point(124, 29);
            this.txt_backup_folder.Name = "txt_backup_folder";
            this.txt_backup_folder.Size = new System.Drawing.Size(340, 20);
            this.txt_backup_folder.TabIndex = 17;
            this.txt_backup_folder.TextChanged += new System.EventHandler(this.txt_backup_folder_TextChanged);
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
            this.btn_save_task.Location = new System.Drawing.Point(455, 62);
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
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.txtNomeAmbulatorio);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.gbProxy);
            this.groupBox2.Controls.Add(this.btnTestMail);
            this.groupBox2.Controls.Add(this.txtMail);
            this.groupBox2.Location = new System.Drawing.Point(74, 340);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(540, 137);
            this.groupBox2.TabIndex = 31;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Servizio invio mail per segnalazioni errori durante il Backup (valido per tutti i " +
    "job schedulati)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(92, 13);
            this.label2.TabIndex = 33;
            this.label2.Text = "Nome ambulatorio";
            // 
            // txtNomeAmbulatorio
            // 
            this.txtNomeAmbulatorio.Location = new System.Drawing.Point(101, 19);
            this.txtNomeAmbulatorio.Name = "txtNomeAmbulatorio";
            this.txtNomeAmbulatorio.Size = new System.Drawing.Size(321, 20);
            this.txtNomeAmbulatorio.TabIndex = 32;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(72, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(26, 13);
            this.label1.TabIndex = 31;
            this.label1.Text = "Mail";
            // 
            // gbProxy
            // 
            this.gbProxy.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbProxy.Controls.Add(this.cbUseProxy);
            this.gbProxy.Controls.Add(this.txtProxyPassword);
            this.gbProxy.Controls.Add(this.txtProxyUsername);
            this.gbProxy.Controls.Add(this.txtProxyServer);
            this.gbProxy.Controls.Add(this.label15);
            this.gbProxy.Controls.Add(this.label14);
            this.gbProxy.Controls.Add(this.label13);
            this.gbProxy.Location = new System.Drawing.Point(10, 65);
            this.gbProxy.Name = "gbProxy";
            this.gbProxy.Size = new System.Drawing.Size(412, 66);
            this.gbProxy.TabIndex = 30;
            this.gbProxy.TabStop = false;
            // 
            // cbUseProxy
            // 
            this.cbUseProxy.AutoSize = true;
            this.cbUseProxy.Location = new System.Drawing.Point(9, 0);
            this.cbUseProxy.Name = "cbUseProxy";
            this.cbUseProxy.Size = new System.Drawing.Size(259, 17);
            this.cbUseProxy.TabIndex = 6;
            this.cbUseProxy.Text = "Utilizzo di un Proxy per la connessione ad internet";
            this.cbUseProxy.UseMnemonic = false;
            this.cbUseProxy.UseVisualStyleBackColor = true;
            this.cbUseProxy.CheckedChanged += new System.EventHandler(this.cbUseProxy_CheckedChanged);
            // 
            // txtProxyPassword
            // 
            this.txtProxyPassword.Location = new System.Drawing.Point(240, 40);
            this.txtProxyPassword.Name = "txtProxyPassword";
            this.txtProxyPassword.Size = new System.Drawing.Size(99, 20);
            this.txtProxyPassword.TabIndex = 5;
            // 
            // txtProxyUsername
            // 
            this.txtProxyUsername.Location = new System.Drawing.Point(67, 40);
            this.txtProxyUsername.Name = "txtProxyUsername";
            this.txtProxyUsername.Size = new System.Drawing.Size(99, 20);
            this.txtProxyUsername.TabIndex = 4;
            // 
            // txtProxyServer
            // 
            this.txtProxyServer.Location = new System.Drawing.Point(67, 18);
            this.txtProxyServer.Name = "txtProxyServer";
            this.txtProxyServer.Size = new System.Drawing.Size(272, 20);
            this.txtProxyServer.TabIndex = 3;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(181, 43);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(53, 13);
            this.label15.TabIndex = 2;
            this.label15.Text = "Password";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(6, 40);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(55, 13);
            this.label14.TabIndex = 1;
            this.label14.Text = "Username";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 20);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(38, 13);
            this.label13.TabIndex = 0;
            this.label13.Text = "Server";
            // 
            // btnTestMail
            // 
            this.btnTestMail.Location = new System.Drawing.Point(428, 18);
            this.btnTestMail.Name = "btnTestMail";
            this.btnTestMail.Size = new System.Drawing.Size(95, 20);
            this.btnTestMail.TabIndex = 28;
            this.btnTestMail.Text = "Invia Mail di Test";
            this.btnTestMail.UseVisualStyleBackColor = true;
            this.btnTestMail.Click += new System.EventHandler(this.btnTestMail_Click);
            // 
            // txtMail
            // 
            this.txtMail.Location = new System.Drawing.Point(101, 40);
            this.txtMail.Name = "txtMail";
            this.txtMail.Size = new System.Drawing.Size(321, 20);
            this.txtMail.TabIndex = 27;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(10, 348);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(58, 49);
            this.pictureBox1.TabIndex = 32;
            this.pictureBox1.TabStop = false;
            // 
            // frmBackupScheduler
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(626, 489);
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
            this.Name = "frmBackupScheduler";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Impostazioni Backup";
            this.Load += new System.EventHandler(this.frmBackupScheduler_Load);
            this.grpb_task_detail.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.gbProxy.ResumeLayout(false);
            this.gbProxy.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

	}

}
