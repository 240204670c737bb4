/*
 * Windows Forms dialog that lists, creates, deletes and runs scheduled sync jobs, and stores the
 * mail address and proxy used for error notices. The constructor loads the task database from
 * scheduled_tasks.xml beside the executable, or starts an empty one, then fills the job list and
 * the mail fields. ListTasks rereads that file each time, so the list shows whatever was last
 * written to disk. Saving a job first writes the database connection parameters to
 * NewSync_dbConnParams.json and only then registers the task. The mail button's label doubles as
 * its on/off state, and any proxy edit resets it, so settings are stored only by another click.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using Utility;
using System.Drawing;
using Newtonsoft.Json;
using static Utility.ODBCMngr;
using System.Net;

namespace ControlManager
{
	public class frmSyncScheduler : System.Windows.Forms.Form
	{
		/// <summary>
		/// In-memory task database; replaced by a fresh load from disk on each ListTasks call, so
		/// it must not hold unsaved changes across that call.
		/// </summary>
		private Elvetia.Scheduler.SchedulerDatabase _database;
		private Elvetia.Scheduler.SchedulerDatabaseDAO _dao;

		/// <summary>
		/// Executable name handed to Utility.AddScheduledTask with each new job.
		/// </summary>
		private string _app_file_name = "NewSync.exe";
		/// <summary>
		/// Already an absolute path under the startup folder, so the Path.Combine checks below
		/// resolve to this same file.
		/// </summary>
		private string _scheduled_tasks_file = Path.Combine(Application.StartupPath, "scheduled_tasks.xml");
        private string _cnn_file_name = "NewSync_dns_connection_batch.ini";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ListBox lstw_Job;
		private System.Windows.Forms.Button btn_add_task;
		private System.Windows.Forms.Button btn_del_task;
		private System.Windows.Forms.Button btn_run_task;
		private System.Windows.Forms.Button btn_close;
		private System.Windows.Forms.GroupBox grpb_task_detail;
		private System.Windows.Forms.Button btn_save_task;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.DateTimePicker dtp_start_time;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.CheckBox chk_Sunday;
		private System.Windows.Forms.CheckBox chk_Saturday;
		private System.Windows.Forms.CheckBox chk_Friday;
		private System.Windows.Forms.CheckBox chk_Thursday;
		private System.Windows.Forms.CheckBox chk_Wednesday;
		private System.Windows.Forms.CheckBox chk_Tuesday;
		private System.Windows.Forms.CheckBox chk_Monday;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txt_task_name;
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Button btnGestioneMail;
		private System.Windows.Forms.Button btnTestMail;
		private System.Windows.Forms.TextBox txtMail;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.TextBox txt_prefisso_task_name;
		private System.Windows.Forms.GroupBox gbProxy;
		private System.Windows.Forms.CheckBox cbUseProxy;
		private System.Windows.Forms.TextBox txtProxyPassword;
		private System.Windows.Forms.TextBox txtProxyUsername;
		private System.Windows.Forms.TextBox txtProxyServer;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label13;

		/// <summary>
		/// Label shown when mail notification is active; btnGestioneMail_Click compares the button
		/// text with this string to decide whether a click disables or saves, so the label is the
		/// state.
		/// </summary>
		private string btnDisattivaMailTxt = "Disattiva Funzione";
		private string btnAttivaMailTxt = "Attiva Funzione";
		/// <summary>
		/// Proxy from the caller; LoadMailData and btnGestioneMail_Click replace it with one built
		/// from the stored or typed settings, or set it to null.
		/// </summary>
		private WebProxy proxy;

		public frmSyncScheduler(WebProxy p)
		{
			InitializeComponent();
			proxy = p;
			_dao = new Elvetia.Scheduler.SchedulerDatabaseDAO();

			// A missing file is not an error: the dialog then starts with an empty database and an
			// empty job list.
			if (File.Exists(Path.Combine(Application.StartupPath, _scheduled_tasks_file)))
			{
				_database = _dao.LoadDatabase(_scheduled_tasks_file);
			}
			else
			{
				_database = new Elvetia.Scheduler.SchedulerDatabase();
			}

			// Runs after InitializeComponent so the controls and their event handlers already
			// exist when they are filled.
			ListTasks();
			LoadMailData();
		}

		private void ListTasks()
		{
			// Rereads the file so deletions and tasks added through Utility.AddScheduledTask show
			// up in the list.
			if (File.Exists(Path.Combine(Application.StartupPath, _scheduled_tasks_file)))
			{
				_database = _dao.LoadDatabase(_scheduled_tasks_file);
			}

			Elvetia.Scheduler.ScheduledTask[] tasks = _database.Tasks;
			_EmptyTask_control();
			// The count covers every task in the database, including those the filter below leaves
			// out of the list.
			btn_del_task.Enabled = (tasks.Length > 0);
			btn_run_task.Enabled = (tasks.Length > 0);
			lstw_Job.Items.Clear();
			foreach (Elvetia.Scheduler.ScheduledTask t in tasks)
			{
				// Lists only descriptions containing "sync" in any case, e.g. "syncNightly" or
				// "MySYNC"; every listed entry is therefore at least four characters long.
				if (t.Description.ToLower().IndexOf("sync") != -1)
				{
					lstw_Job.Items.Add(t.Description);
				}
			}
		}

		private void btn_close_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void frmBackupScheduler_Load(object sender, EventArgs e)
		{
			dtp_start_time.CustomFormat = "HH:mm";
			dtp_start_time.Refresh();
		}

		private void btn_del_task_Click(object sender, System.EventArgs e)
		{
			if (lstw_Job.SelectedItems.Count == 0)
			{
				return;
			}
			// The list holds descriptions, so the selected text is the lookup key into the
			// database.
			string _job_descr = lstw_Job.SelectedItems[0].ToString();
			if (_job_descr != String.Empty)
			{
				Elvetia.Scheduler.ScheduledTask _scheduled_task =
					_database.FindTaskByDescription(_job_descr);
				if (_scheduled_task != null)
				{
					_database.DeleteTask(_scheduled_task);
					// Persists the deletion before the service restart so the restarted service
					// reads the file without the task.
					_dao.WriteToFile(_scheduled_tasks_file, _database);
					Utility.RestartSchedulerService();
				}
				// Runs even when no task matched, which also clears the detail fields.
				ListTasks();
			}
		}

		private void btn_add_task_Click(object sender, System.EventArgs e)
		{
			this._EmptyTask_control();
			this.grpb_task_detail.Enabled = true;
		}

		/// <summary>
		/// Resets the detail fields; clearing the name and boxes raises their change handlers, and
		/// the save button is then forced off regardless.
		/// </summary>
		private void _EmptyTask_control()
		{
			this.txt_task_name.Text = String.Empty;
			this.chk_Monday.Checked = false;
			this.chk_Tuesday.Checked = false;
			this.chk_Wednesday.Checked = false;
			this.chk_Thursday.Checked = false;
			this.chk_Friday.Checked = false;
			this.chk_Saturday.Checked = false;
			this.chk_Sunday.Checked = false;
			this.btn_save_task.Enabled = false;
		}

		private void txt_task_name_TextChanged(object sender, EventArgs e)
		{
			this._ebable_task_save();
		}

		private void _ebable_task_save()
		{
			// Save is allowed only with a non-empty name and at least one day ticked; the time
			// picker always holds a value and is not checked.
			this.btn_save_task.Enabled =
				(this.txt_task_name.Text.Length > 0 &&
				(this.chk_Monday.Checked ||
					this.chk_Tuesday.Checked ||
					this.chk_Wednesday.Checked ||
					this.chk_Thursday.Checked ||
					this.chk_Friday.Checked ||
					this.chk_Saturday.Checked ||
					this.chk_Sunday.Checked));
		}

		private void cmd_win32_users_SelectedIndexChanged(object sender, EventArgs e)
		{
			this._ebable_task_save();
		}

		private void chk_Monday_CheckedChanged(object sender, System.EventArgs e)
		{
			this._ebable_task_save();
		}

		private void chk_Tuesday_CheckedChanged(object sender, System.EventArgs e)
		{
			this._ebable_task_save();
		}

		private void chk_Wednesday_CheckedChanged(object sender, System.EventArgs e)
		{
			this._ebable_task_save();
		}

		private void chk_Thursday_CheckedChanged(object sender, System.EventArgs e)
		{
			this._ebable_task_save();
		}

		private void chk_Friday_CheckedChanged(object sender, System.EventArgs e)
		{
			this._ebable_task_save();
		}

		private void chk_Saturday_CheckedChanged(object sender, System.EventArgs e)
		{
			this._ebable_task_save();
		}

		private void chk_Sunday_CheckedChanged(object sender, System.EventArgs e)
		{
			this._ebable_task_save();
		}

		private void btn_save_task_Click(object sender, System.EventArgs e)
		{
			try
			{

                // Collects every database connection the sync run needs; serialized to JSON below.
                List<DBConnectionParams> connectionParams = new List<DBConnectionParams>();

                // Portable mode takes each laptop DSN, then adds the main database DSN; otherwise
                // a single parameter set is built from the main DSN name.
                if (GenericUtils.ModalitaPortatileAttiva())
                {
                    List<ODBCMngr.ODBCDSN> LaptopDNSs = GenericUtils._load_laptop_dsn_cnn();
                    foreach (ODBCDSN cnn in LaptopDNSs)
                    {
                        DBConnectionParams p = new DBConnectionParams();
                        p.HostName = cnn.GetDSNServerName().ToString().ToLower() == "localhost" ? "127.0.0.1" : cnn.GetDSNServerName();
                        p.DataBaseName = cnn.GetDSNDatabaseName();
                        p.UserName = cnn.GetDSNUserName();
                        p.UserPassword = cnn.GetDSNUserPass();
                        // 5432, the PostgreSQL default, stays only when the DSN has no port text;
                        // whenever it has one, TryParse writes its result into port.
                        int port = 5432;
                        if (!String.IsNullOrEmpty(cnn.GetDSNPort()))
                            Int32.TryParse(cnn.GetDSNPort(), out port);
                        p.PortNumber = port;
                        connectionParams.Add(p);
                    }

                    // aggiungo o updato anche la connessione al DB Millewin
                    ODBCDSN millewinDsn = null;
                    List<ODBCMngr.ODBCDSN> list = ODBCMngr.ODBCManager.GetUserDSNList("PostgreSQL Unicode");
                    // Matches the DSN name case-insensitively; if several match, the last one in
                    // the list is used.
                    foreach (ODBCDSN item in list)
                    {
                        if (item.GetDSNName().ToLower() == GenericUtils.MilleDbCnnString().ToLower())
                            millewinDsn = item;
                    }
                    if (millewinDsn != null)
                    {
                        DBConnectionParams mill = new DBConnectionParams();
                        mill.HostName = millewinDsn.GetDSNServerName().ToString().ToLower() == "localhost" ? "127.0.0.1" : millewinDsn.GetDSNServerName();
                        mill.DataBaseName = millewinDsn.GetDSNDatabaseName();
                        mill.UserName = millewinDsn.GetDSNUserName();
                        mill.UserPassword = millewinDsn.GetDSNUserPass();
                        int port = 5432;
                        if (!String.IsNullOrEmpty(millewinDsn.GetDSNPort()))
                            Int32.TryParse(millewinDsn.GetDSNPort(), out port);
                        mill.PortNumber = port;
                        connectionParams.Add(mill);
                    }
                }
                else
                {
                    // Non-portable mode: the connection list holds exactly this one entry.
                    DBConnectionParams p = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
                    connectionParams.Add(p);
                }
                // serializzo i parametri di connessione per il nuovo syncDll
                string json = JsonConvert.SerializeObject(connectionParams);
                // Overwrites the previous file on every save, and happens before the task is
                // registered, so a failure here stops registration too.
                File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "NewSync_dbConnParams.json"), json);

                // creo effettivamente il taskManager
				Utility.AddScheduledTask(this.txt_prefisso_task_name.Text + this.txt_task_name.Text,
                    Utility.BuildSyncCommandLine(),
					this._dayOfWeek(),
					this._app_file_name,
					this.dtp_start_time.Value.ToString("HH:mm"));

				// Reloads from disk so the new task appears in the list.
				this.ListTasks();
			}
			catch (Exception exc)
			{
				// Any failure in building parameters, writing the JSON or registering the task
				// ends up here; the form is still reset below.
				MessageBox.Show(exc.Message, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			// Reached on success and failure alike, leaving the detail area cleared and locked
			// until New or a list selection reopens it.
			this._EmptyTask_control();
			this.grpb_task_detail.Enabled = false;
		}

		/// <summary>
		/// Builds the seven day flags with Sunday at index 0 and Monday to Saturday at 1 to 6, the
		/// same numbering as System.DayOfWeek; e.g. Monday and Friday give
		/// [false,true,false,false,false,true,false].
		/// </summary>
		private bool[] _dayOfWeek()
		{
			bool[] _dow = new bool[7];
			if (this.chk_Monday.Checked) _dow[1] = true;
			if (this.chk_Tuesday.Checked) _dow[2] = true;
			if (this.chk_Wednesday.Checked) _dow[3] = true;
			if (this.chk_Thursday.Checked) _dow[4] = true;
			if (this.chk_Friday.Checked) _dow[5] = true;
			if (this.chk_Saturday.Checked) _dow[6] = true;
			if (this.chk_Sunday.Checked) _dow[0] = true;
			return _dow;
		}
		/// <summary>
		/// Inverse of _dayOfWeek: clears all boxes, then ticks those whose flag is set using the
		/// same index order; expects at least seven entries.
		/// </summary>
		private void _loadDayOfWeek(bool[] days)
		{
			this.chk_Monday.Checked = false;
			this.chk_Tuesday.Checked = false;
			this.chk_Wednesday.Checked = false;
			this.chk_Thursday.Checked = false;
			this.chk_Friday.Checked = false;
			this.chk_Saturday.Checked = false;
			this.chk_Sunday.Checked = false;
			foreach (bool day in days)
			{
				if (days[1]) this.chk_Monday.Checked = true;
				if (days[2]) this.chk_Tuesday.Checked = true;
				if (days[3]) this.chk_Wednesday.Checked = true;
				if (days[4]) this.chk_Thursday.Checked = true;
				if (days[5]) this.chk_Friday.Checked = true;
				if (days[6]) this.chk_Saturday.Checked = true;
				if (days[0]) this.chk_Sunday.Checked = true;
			}
		}

		/// <summary>
		/// Runs the selected task in this process and waits for it; the wait cursor shows until it
		/// returns.
		/// </summary>
		private void btn_run_task_Click(object sender, System.EventArgs e)
		{
			if (lstw_Job.SelectedItems.Count == 0)
			{
				return;
			}
			if (lstw_Job.SelectedItems[0].ToString() != String.Empty)
			{
				Elvetia.Scheduler.ScheduledTask _scheduled_task =
					_database.FindTaskByDescription(lstw_Job.SelectedItems[0].ToString());
				if (_scheduled_task != null)
				{
					Cursor.Current = Cursors.WaitCursor;
					try
					{
						// An exit value of 0 counts as success; any other value and any exception
						// both give the same error message.
						if (_scheduled_task.Execute() == 0)
						{
							MessageBox.Show("Sincronizzazione terminata con successo", "Sync");
						}
						else
						{
							MessageBox.Show("Errore in Sincronizzazione", "Sync");
						}
					}
					catch (Exception)
					{
						MessageBox.Show("Errore in Sincronizzazione", "Sync");
					}
					finally
					{
						Cursor.Current = Cursors.Default;
					}
				}
			}
		}

		/// <summary>
		/// Loads the four mail and proxy settings, stored with an empty nation key, into the text
		/// boxes.
		/// </summary>
		private void LoadMailData()
		{
            txtMail.Text = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "Sync_BackUp_EMail");
            txtProxyServer.Text = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "Sync_BackUp_EMail_proxySrv");
            txtProxyUsername.Text = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "Sync_BackUp_EMail_proxyUsr");
            txtProxyPassword.Text = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "Sync_BackUp_EMail_proxyPwd");
            // A stored proxy server takes priority over the proxy passed to the constructor.
            if (!String.IsNullOrEmpty(txtProxyServer.Text))
            {
                // inizializzazione proxy MSE
                cbUseProxy.Checked = true;
                // The second argument true makes the proxy bypass local addresses.
                proxy = proxy = new System.Net.WebProxy(txtProxyServer.Text, true);
                // Explicit credentials need both user name and password; with either empty the
                // process's default credentials are used.
                if (!String.IsNullOrEmpty(txtProxyUsername.Text) && !String.IsNullOrEmpty(txtProxyPassword.Text))
                    proxy.Credentials = new System.Net.NetworkCredential(txtProxyUsername.Text, txtProxyPassword.Text);
                else
                    proxy.UseDefaultCredentials = true;
            }
            else
            {
                cbUseProxy.Checked = false;
                if (proxy != null)
                {
                    // No stored server: shows the caller's proxy, if any, without ticking the
                    // checkbox.
                    txtProxyServer.Text = proxy.Address.AbsoluteUri;
                    txtProxyUsername.Text = proxy.Credentials?.GetCredential(proxy.Address, "Basic").UserName;
                    txtProxyPassword.Text = proxy.Credentials?.GetCredential(proxy.Address, "Basic").Password;
                }
            }
            // Set after the proxy boxes and checkbox are filled, because their change handlers
            // reset this label to the activate text.
            if (!String.IsNullOrEmpty(txtMail.Text))
				btnGestioneMail.Text = btnDisattivaMailTxt;
			else
				btnGestioneMail.Text = btnAttivaMailTxt;
            txtProxyServer.Enabled = cbUseProxy.Checked;
            txtProxyUsername.Enabled = cbUseProxy.Checked;
            txtProxyPassword.Enabled = cbUseProxy.Checked;
        }

		/// <summary>
		/// Toggles notification: when active it clears all four stored settings; otherwise it
		/// requires an address and stores it with the proxy fields or empty values.
		/// </summary>
		private void btnGestioneMail_Click(object sender, EventArgs e)
		{
			try
			{
				if (this.btnGestioneMail.Text.Equals(btnDisattivaMailTxt))
				{
                    //salvo proprieta su database
                    DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "Sync_BackUp_EMail", string.Empty);
                    DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "Sync_BackUp_EMail_proxySrv", string.Empty);
                    DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "Sync_BackUp_EMail_proxyUsr", string.Empty);
                    DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "Sync_BackUp_EMail_proxyPwd", string.Empty);
					txtMail.Text = String.Empty;
					btnGestioneMail.Text = btnAttivaMailTxt;
				}
				else
				{
					// Leaves the label unchanged, so nothing is stored until an address is
					// entered.
					if (string.IsNullOrEmpty(txtMail.Text))
					{
						MessageBox.Show("Indicare un indirizzo mail!", "Test servizio mail", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						return;
					}

                    //salvo proprieta su database
                    DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "Sync_BackUp_EMail", txtMail.Text);
                    // With the proxy unticked the stored proxy values are blanked, so a later mail
                    // test sends without a proxy.
                    if (cbUseProxy.Checked)
                    {
                        DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "Sync_BackUp_EMail_proxySrv", txtProxyServer.Text);
                        DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "Sync_BackUp_EMail_proxyUsr", txtProxyUsername.Text);
                        DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "Sync_BackUp_EMail_proxyPwd", txtProxyPassword.Text);
                        // inizializzazione proxy MSE
                        proxy = proxy = new System.Net.WebProxy(txtProxyServer.Text, true);
                        if (!String.IsNullOrEmpty(txtProxyUsername.Text) && !String.IsNullOrEmpty(txtProxyPassword.Text))
                            proxy.Credentials = new System.Net.NetworkCredential(txtProxyUsername.Text, txtProxyPassword.Text);
                        else
                            proxy.UseDefaultCredentials = true;
                    }
                    else
                    {
                        DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "Sync_BackUp_EMail_proxySrv", string.Empty);
                        DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "Sync_BackUp_EMail_proxyUsr", string.Empty);
                        DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "Sync_BackUp_EMail_proxyPwd", string.Empty);
                        proxy = null;
                    }
                    // Set only after all stores succeed; an exception leaves the label at its
                    // previous state.
                    btnGestioneMail.Text = btnDisattivaMailTxt;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Test servizio mail", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void btnTestMail_Click(object sender, EventArgs e)
		{
			string email = txtMail.Text;
			if (!string.IsNullOrEmpty(email))
			{
				string nazione = string.Empty;
				try
				{
					// Failure to read the region is ignored and the mail goes out with an empty
					// country.
					nazione = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("OPZIONI", "regione");
				}
				catch (Exception)
				{
				}

				try
				{
					Cursor = Cursors.WaitCursor;
					string body = "Mail inviata automaticamente al server di posta per testare il funzionamento del servizio.";
					body += Environment.NewLine + Environment.NewLine;
					body += "La invitiamo a non rispondere a questo messaggio: la casella di posta elettronica non è abilitata alla ricezione.";

					global::Utility.SMTPEmail.MailProperties mailProperties = new global::Utility.SMTPEmail.MailProperties();
					mailProperties.Practitioner = "ADMIN";
					mailProperties.Country = nazione;
					mailProperties.KeyValues = new Dictionary<string, string>();
					mailProperties.KeyValues.Add("mail_type", "sync_test_mail");

                    // Uses the stored proxy settings, not the text boxes, so unsaved proxy edits
                    // have no effect on the test.
                    string proxyServer = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "Sync_BackUp_EMail_proxySrv");
                    string proxyUsername = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "Sync_BackUp_EMail_proxyUsr");
                    string proxyPassword = (string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "Sync_BackUp_EMail_proxyPwd");

                    // Sends synchronously on the UI thread; the wait cursor stays until it returns
                    // or throws.
                    DAO_BASE.MailManager.SendEmailSSL(string.Empty, email, "Notifica avvenuto invio mail", string.Empty, body, string.Empty, mailProperties,
                        proxyServer, proxyUsername, proxyPassword);

					MessageBox.Show(
						"La mail di test è stata inviata. Verificare di averla ricevuta correttamente all'indirizzo indicato!",
						"Test servizio mail", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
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
				MessageBox.Show("Indicare un indirizzo mail!", "Test servizio mail", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}

		/// <summary>
		/// Loads the selected task back into the detail area for editing.
		/// </summary>
		private void lstw_Job_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (lstw_Job.SelectedItems.Count == 0)
			{
				return;
			}
			Elvetia.Scheduler.ScheduledTask _scheduled_task = _database.FindTaskByDescription(lstw_Job.SelectedItem.ToString());
			if (_scheduled_task != null)
			{
				// Drops the first four characters, the length of the "sync" prefix added on save,
				// e.g. "syncNightly" shows "Nightly"; the list filter guarantees that length.
				txt_task_name.Text = _scheduled_task.Description.Substring(4);
				// Setting name and days raises their change handlers, which recompute the save
				// button's state.
				this._loadDayOfWeek(_scheduled_task.DowFlags);
				// Assumes the stored time is text the picker can parse, as written by the HH:mm
				// format on save.
				this.dtp_start_time.Text = _scheduled_task.Time;
				String message = string.Empty;
				for (int i = 0; i < _scheduled_task.Arguments.Length; i++)
				{
					message += _scheduled_task.Arguments[i].ToString();
					message += "|";
				}
				this.grpb_task_detail.Enabled = true;
			}
		}

        /// <summary>
        /// Any proxy change marks notification as needing a new save, and the fields are editable
        /// only while the proxy is ticked.
        /// </summary>
        private void cbUseProxy_CheckedChanged(object sender, EventArgs e)
        {
            btnGestioneMail.Text = btnAttivaMailTxt;
            txtProxyServer.Enabled = cbUseProxy.Checked;
            txtProxyUsername.Enabled = cbUseProxy.Checked;
            txtProxyPassword.Enabled = cbUseProxy.Checked;
        }
        private void txtProxyServer_TextChanged(object sender, EventArgs e)
        {
            btnGestioneMail.Text = btnAttivaMailTxt;
        }

        private void txtProxyUsername_TextChanged(object sender, EventArgs e)
        {
            btnGestioneMail.Text = btnAttivaMailTxt;
        }

        private void txtProxyPassword_TextChanged(object sender, EventArgs e)
        {
            btnGestioneMail.Text = btnAttivaMailTxt;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			// Only managed components are released when called from Dispose; finalizer calls skip
			// them.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSyncScheduler));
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
			this.gbProxy = new System.Windows.Forms.GroupBox();
			this.cbUseProxy = new System.Windows.Forms.CheckBox();
			this.txtProxyPassword = new System.Windows.Forms.TextBox();
			this.txtProxyUsername = new System.Windows.Forms.TextBox();
			this.txtProxyServer = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.grpb_task_detail.SuspendLayout();
			this.panel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.gbProxy.SuspendLayout();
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
			this.grpb_task_detail.Size = new System.Drawing.Size(544, 167);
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
			this.panel1.Size = new System.Drawing.Size(530, 135);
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
			this.txt_prefisso_task_name.Text = "sync";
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
			this.groupBox2.Controls.Add(this.gbProxy);
			this.groupBox2.Controls.Add(this.btnGestioneMail);
			this.groupBox2.Controls.Add(this.btnTestMail);
			this.groupBox2.Controls.Add(this.txtMail);
			this.groupBox2.Location = new System.Drawing.Point(70, 348);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(484, 122);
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
			this.pictureBox1.Location = new System.Drawing.Point(8, 351);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(58, 49);
			this.pictureBox1.TabIndex = 32;
			this.pictureBox1.TabStop = false;
			// 
			// gbProxy
			// 
			this.gbProxy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.gbProxy.Controls.Add(this.cbUseProxy);
			this.gbProxy.Controls.Add(this.txtProxyPassword);
			this.gbProxy.Controls.Add(this.txtProxyUsername);
			this.gbProxy.Controls.Add(this.txtProxyServer);
			this.gbProxy.Controls.Add(this.label15);
			this.gbProxy.Controls.Add(this.label14);
			this.gbProxy.Controls.Add(this.label13);
			this.gbProxy.Location = new System.Drawing.Point(8, 51);
			this.gbProxy.Name = "gbProxy";
			this.gbProxy.Size = new System.Drawing.Size(356, 66);
			this.gbProxy.TabIndex = 31;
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
			this.txtProxyPassword.TextChanged += new System.EventHandler(this.txtProxyPassword_TextChanged);
			// 
			// txtProxyUsername
			// 
			this.txtProxyUsername.Location = new System.Drawing.Point(67, 40);
			this.txtProxyUsername.Name = "txtProxyUsername";
			this.txtProxyUsername.Size = new System.Drawing.Size(99, 20);
			this.txtProxyUsername.TabIndex = 4;
			this.txtProxyUsername.TextChanged += new System.EventHandler(this.txtProxyUsername_TextChanged);
			// 
			// txtProxyServer
			// 
			this.txtProxyServer.Location = new System.Drawing.Point(67, 18);
			this.txtProxyServer.Name = "txtProxyServer";
			this.txtProxyServer.Size = new System.Drawing.Size(272, 20);
			this.txtProxyServer.TabIndex = 3;
			this.txtProxyServer.TextChanged += new System.EventHandler(this.txtProxyServer_TextChanged);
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
			// frmSyncScheduler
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
			this.Name = "frmSyncScheduler";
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
			this.gbProxy.ResumeLayout(false);
			this.gbProxy.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
