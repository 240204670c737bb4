using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Automation;
using System.Windows.Forms;
using Beans;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using MilleBridge;
using Newtonsoft.Json.Linq;
using Elvetia.NORVATEC.Contract;
using Elvetia.NORVATEC.Framework;
using Elvetia.NORVATEC.ThinChatClient;
using Elvetia.NORVATEC.ThinChatClient.Properties;
using Utility;

namespace ChatClient.Forms
{
	internal partial class ChatRoomForm : Form, IChatRoomView 
	{
		private void RunScheduledSync()
		{
			// Only users of type Specialista sync, and only when cloud sync is turned on.
			if (this.cloudSyncEnabled && norvatecFramework.DataManager.Base.User.Tipo == TipoUtente.Specialista)
			{
				// If another sync is already running, the message is shown and this pass is
				// skipped rather than queued.
				if (!norvatecFramework.DataManager.Base.IsRrsSyncInProgress())
				{
					AppendTextSdaRis(Resources.StartingTransmittingPrescriptions);
				}
				else
				{
					AppendTextSdaRis(Resources.StartingTransmittingPrescriptions + Environment.NewLine + Resources.OtherSyncInProgress);
					return;
				}
				
				logger.Info("MILLEWIN- AUTO TRANSMISSION STARTED");
				// Order: automatic sends first, then cancellations, then pulling new prescriptions
				// to create. Each step catches its own errors, so a failure in one step does not
				// stop the next.
				this.SyncPrescriptionStatus(PrescriptionStatus.DaInviareAutomatico);
				logger.Info("MILLEWIN- AUTO TRANSMISSION DONE");
				this.SyncPrescriptionStatus(PrescriptionStatus.DaAnnullare);
				logger.Info("MILLEWIN- AUTO CANCEL DONE");
				this.SyncPrescriptionStatus(PrescriptionStatus.ToCreate);

			}
		}

		private string FetchPrescriptionFromCloud(IdMwUser User, string userRrsUsername, string userCodiceFiscale,
			PrescriptionStatus status)
		{
			string strResult = string.Empty;
			string rrsToken, rrsRefTkn;
			// With SSO the fiscal code is passed as the refresh value for the SSO token lookup.
			// Otherwise the JWT pair is checked and renewed before it is read back from the
			// session.
			if (isSsoLogin)
			{
				rrsRefTkn = userCodiceFiscale;
				rrsToken = MW_SessionParams.GetSyncMLTokenSSO(false, rrsRefTkn);
			}
			else
			{
				SyncClient.SyncUtils.VerifyAndRenewTokenJWT(User.IdStr,
					MW_SessionParams.Get("IDCM_JWT" + User.IdStr), accessToken,
					refreshToken,
					this.norvatecFramework.DataManager.Base.User.IdMw.IdStr, this.dbConnectionParams, this.webProxy);
				rrsToken = MW_SessionParams.Get("IDCM_JWT" + User.IdStr);
				rrsRefTkn = MW_SessionParams.Get("IDCM_JWT_REF" + User.IdStr);
			}
			using (SyncClient.SyncCloud s = new SyncClient.SyncCloud(dbConnectionParams, rrsToken, accessToken, refreshToken, rrsRefTkn, this.webProxy))
			{
				s.BASE_URL = this.BuildServiceUrl();
				s.DBCP_POSTGRESQL = dbConnectionParams;
				s.webproxy = this.webProxy;
				// The count also sets the size of the request, so nothing is asked from the cloud
				// when the count is zero. In that case an empty string is returned.
				int cnt = CountPrescriptionsInCloud(User, userRrsUsername, userCodiceFiscale, status, s);
				if (cnt > 0)
				{
					strResult = s.GetPrescriptionFromCloud(User.IdStr, userRrsUsername, userCodiceFiscale, (int) status, cnt);
				}
			}

			return strResult;
		}

		private void SyncPrescriptionStatus(PrescriptionStatus srcStatus)
		{
			// Pulled "ToCreate" prescriptions are stored locally as ToCreateAsynch_wait. Every
			// other status is stored unchanged.
			PrescriptionStatus dstStatus = srcStatus == PrescriptionStatus.ToCreate
				? PrescriptionStatus.ToCreateAsynch_wait
				: srcStatus;
			
			PullPrescriptionsFromCloud(this.norvatecFramework.DataManager.Base.User.IdMw,
				this.norvatecFramework.DataManager.Base.User.RrsnetUsername,
				this.norvatecFramework.DataManager.Base.User.CodiceFiscale, srcStatus, dstStatus);
		}

		private int CountLocalPrescriptions(IdMwUser User, string userCodiceFiscale,
			PrescriptionStatus src_status)
		{
			int cnt = 0;
			using (MilleDbStorage m = new MilleDbStorage(this.dbConnectionParams))
			{
				// Counts rows for this user and status. The fiscal code is not used in the query.
				cnt = m.CountPrescrizioni(User.IdStr, ((int) src_status).ToString(),
					2);
			}

			return cnt;
		}

		private void SendPrescriptionsToCloud(IdMwUser User, string userRrsUsername, string userCodiceFiscale,
			PrescriptionStatus status)
		{
			try
			{
				string rrsToken = string.Empty;
				string rrsRefTkn = string.Empty;
				if (isSsoLogin)
				{
					rrsRefTkn = userCodiceFiscale;
					rrsToken = MW_SessionParams.GetSyncMLTokenSSO(false, rrsRefTkn);
				}
				else
				{
					SyncClient.SyncUtils.VerifyAndRenewTokenJWT(User.IdStr,
						MW_SessionParams.Get("IDCM_JWT" + User.IdStr), accessToken,
						refreshToken,
						this.norvatecFramework.DataManager.Base.User.IdMw.IdStr, this.dbConnectionParams, this.webProxy);
					rrsToken = MW_SessionParams.Get("IDCM_JWT" + User.IdStr);
					rrsRefTkn = MW_SessionParams.Get("IDCM_JWT_REF" + User.IdStr);
				}

				using (SyncClient.SyncCloud s = new SyncClient.SyncCloud(dbConnectionParams, rrsToken, accessToken, refreshToken, rrsRefTkn, this.webProxy))
				{
					s.BASE_URL = this.BuildServiceUrl();
					s.DBCP_POSTGRESQL = dbConnectionParams;
					s.webproxy = this.webProxy;
					bool bRepeat = true;
					// Sends in batches of batchSize while local rows in this status remain. It
					// stops early when SendPrescriptionToCloud returns false, so a refused batch
					// cannot spin the loop forever.
					while (bRepeat && CountLocalPrescriptions(User, userCodiceFiscale, status) > 0)
					{
						bRepeat = s.SendPrescriptionToCloud(User.IdStr, userRrsUsername, userCodiceFiscale, (int) status,
							this.batchSize);
					}
				}
			}
			catch (Exception ex)
			{
				logger.Error(ex);
				// Messages are matched in lower case on Italian and English text, so the wording
				// of the server message decides which dialog the user sees.
				if (ex.Message.ToLower().Contains("ausiliario"))
				{
					TopMostMessageBox.Show(Resources.CheckPasswordAuxiliary, Resources.MW_Message,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else if (ex.Message.ToLower().Contains("il server remoto") || ex.Message.ToLower().Contains("remote server") || ex.Message.ToLower().Contains("the remote")) 
				{
					// Clearing both tokens makes the next sync go through token renewal again
					// instead of reusing a pair the remote server rejected.
					accessToken = string.Empty;
					refreshToken = string.Empty;
					TopMostMessageBox.Show("Error Remote Signature server:" + Environment.NewLine + ex.Message, Resources.MW_Message,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
				else
				{
					TopMostMessageBox.Show(Resources.TransmitError, Resources.MW_Title,
						MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		private void ShowCloudConfig(RGRegoleFuncProt rgRole)
		{
			JObject o = RRoleGinfo(rgRole);
			// Only "codicefisc" is passed on. "op" is read but not used.
			string _op = (string) o["op"];
			string cf = (string) o["codicefisc"];
			// Minimising and then restoring the form brings it forward before the modal config
			// dialog opens.
			WindowState = FormWindowState.Minimized;
			Show();
			WindowState = FormWindowState.Normal;

			frmCloudConfig frmCP = new frmCloudConfig(this.norvatecFramework.DataManager.Base, this.webProxy, this.dbConnectionParams, cf);
			frmCP.ShowDialog();
		}

		private void PullPrescriptionsFromCloud(IdMwUser User, string userRrsUsername, string userCodiceFiscale,
			PrescriptionStatus status, PrescriptionStatus status_success)
		{
			try
			{
				string rrsToken = string.Empty;
				string rrsRefTkn = string.Empty;

				if (isSsoLogin)
				{
					rrsRefTkn = userCodiceFiscale;
					rrsToken = MW_SessionParams.GetSyncMLTokenSSO(false, rrsRefTkn);
				}
				else
				{
					SyncClient.SyncUtils.VerifyAndRenewTokenJWT(User.IdStr,
						MW_SessionParams.Get("IDCM_JWT" + User.IdStr), accessToken,
						refreshToken,
						this.norvatecFramework.DataManager.Base.User.IdMw.IdStr, this.dbConnectionParams, this.webProxy);
					rrsToken = MW_SessionParams.Get("IDCM_JWT" + User.IdStr);
					rrsRefTkn = MW_SessionParams.Get("IDCM_JWT_REF" + User.IdStr);
				}

				using (SyncClient.SyncCloud s = new SyncClient.SyncCloud(dbConnectionParams, rrsToken, accessToken, refreshToken, rrsRefTkn, this.webProxy))
				{
					s.BASE_URL = this.BuildServiceUrl();
					s.DBCP_POSTGRESQL = dbConnectionParams;
					s.webproxy = this.webProxy;
					bool bRepeat = true;
					// bRepeat is never set to false here, so this loop ends only when the cloud
					// count reaches zero or a call throws.
					while (bRepeat && CountPrescriptionsInCloud(User, userRrsUsername, userCodiceFiscale, status, s) > 0)
					{
						s.RetreivePrescriptionFromCloud(User.IdStr, userRrsUsername, userCodiceFiscale, (int) status, (int)status_success, this.batchSize);
					}
				}
			}
			catch (Exception ex)
			{
				// Messages containing "unexpected" go only to the status text, without a modal
				// box, so a scheduled sync does not block on them.
				if (ex.Message.ToLower().Contains("unexpected"))
				{
					AppendTextSdaRis(ex.Message);
				}
				else 
				{
					if (ex.Message.ToLower().Contains("il server remoto") || ex.Message.ToLower().Contains("remote server") || ex.Message.ToLower().Contains("the remote")) 
					{
						 accessToken = string.Empty;
						 refreshToken = string.Empty;
					}
					TopMostMessageBox.Show(ex.Message, "NORVATEC Desktop", MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ChatRoomForm));
			this.trayIcon = new NotifyIcon(this.components);
			this.trayMenu = new ContextMenuStrip(this.components);
			this.trayMenuItem = new ToolStripMenuItem();
			this.trayMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// trayIcon
			// 
			this.trayIcon.Text = string.Empty;
			this.trayIcon.Visible = true;
			// 
			// trayMenu
			// 
			this.trayMenu.Items.AddRange(new ToolStripItem[] { this.trayMenuItem });
			this.trayMenu.Name = "trayMenu";
			this.trayMenu.Size = new Size(95, 26);
			// 
			// trayMenuItem
			// 
			this.trayMenuItem.Name = "trayMenuItem";
			this.trayMenuItem.Size = new Size(94, 22);
			this.trayMenuItem.Text = string.Empty;
			this.trayMenuItem.Click += new EventHandler(this.OnExitClick);
			// 
			// ChatRoomForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(496, 317);
			this.FormBorderStyle = FormBorderStyle.Fixed3D;
			this.Icon = (Icon)resources.GetObject("$this.Icon");
			this.MaximizeBox = false;
			this.Name = "ChatRoomForm";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.FormClosing += new FormClosingEventHandler(this.OnFormClosingCancel);
			this.Load += new EventHandler(this.OnMinimizeClick);
			this.Shown += new EventHandler(this.OnLoadCompleted);
			this.Resize += new EventHandler(this.OnHideToTrayClick);
			this.trayMenu.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void RefreshView()
		{
			ReloadView();
		}

		private void ResetState()
		{
			BuildTrayMenu();
		}

		private void CaptureHandle(object sender, EventArgs e)
		{
			// Unhooks itself so the handle is captured only once. This assumes the sender is a
			// Control; any other sender would throw.
			Control control = sender as Control;
			controlHandle = control.Handle;
			control.HandleCreated -= new EventHandler(CaptureHandle);
		}

		private void ReleaseHandle(object sender, EventArgs e)
		{
			Control control = sender as Control;
			controlHandle = IntPtr.Zero;
			control.HandleDestroyed -= new EventHandler(ReleaseHandle);
		}

		private bool IsCurrentUserSetting(NorvatecUserPrinterSettings setting)
		{
			return setting.UserId == norvatecFramework.DataManager.Base.User.IdMw.IdStr;
		}

		private bool IsOwnPrinterSetting(NorvatecUserPrinterSettings setting)
		{
			return setting.UserId == norvatecFramework.DataManager.Base.User.IdMw.IdStr;
		}

		private bool MatchesCurrentUser(NorvatecUserPrinterSettings setting)
		{
			return setting.UserId == norvatecFramework.DataManager.Base.User.IdMw.IdStr;
		}

		private bool BelongsToCurrentUser(NorvatecUserPrinterSettings setting)
		{
			return setting.UserId == norvatecFramework.DataManager.Base.User.IdMw.IdStr;
		}

		private static async Task AlertSdaRisWorkAroundAsync()
		{
			// Polls every 100 ms until cachedResult is "MW_END". It dismisses the first alert
			// window named "Transmitting prescriptions" or "Missing information" only while
			// cachedResult holds a value other than "MW_RUN". After one window has been handled it
			// closes through Close_Invoked(false) and stops.
			AutomationElement error =
				null;
			{
				while (true)
				{
					try
					{
						if (ChatRoomForm.cachedResult == "MW_END")
						{
							break;
						}

						if (!string.IsNullOrEmpty(ChatRoomForm.cachedResult) &&
						    ChatRoomForm.cachedResult != "MW_RUN")
						{
							error = Tools.WindowGetFirstByName(new string[]{"Transmitting prescriptions", "Missing information"});
							if (error == null)
							{
								await Task.Delay(100);
							}
							else
							{
								// The window goes to the back while keys are sent and comes to the
								// front again after the 5 s wait.
								Tools.WindowSendToBack(new IntPtr(error.Current.NativeWindowHandle));
								var SendButton = error.FindFirst(TreeScope.Descendants,
									new PropertyCondition(AutomationElement.NameProperty, "OK"));
								if (SendButton != null)
								{
									// SendKeys types into whatever has focus, so focus is set on
									// the OK button again before each send.
									SendButton.SetFocus();
									System.Windows.Forms.SendKeys.SendWait("{SPACE}");
									System.Windows.Forms.SendKeys.SendWait("{ENTER}");

									SendButton.SetFocus();
									System.Windows.Forms.SendKeys.SendWait(cachedResult);

									SendButton.SetFocus();
									System.Windows.Forms.SendKeys.SendWait("{ENTER}");

									Tools.WindowSendToBack(new IntPtr(error.Current.NativeWindowHandle));
									// The window stays open for 5 s before it is brought forward
									// and the form is closed.
									await Task.Delay(5000);

									Tools.WindowBringToFront(new IntPtr(error.Current.NativeWindowHandle));
									Close_Invoked(false);
									break;
								}
							}
						}
					}
					catch (Exception ex)
					{
						Console.Error.WriteLine(ex.Message);
					}
				}
			}
		}
	}
}
