/*
 * Runs a hidden tray-icon form that hosts the remoting server. The constructor sets up logging,
 * the window handle, a volume monitor on that handle, a SOLE_LocalWrapper, and an IPC channel that
 * publishes SOLEObject as a singleton, then attaches the form to Cache. FUNC calls are passed
 * straight to the wrapper, whose InitSuccess and InitFailed events rename the form after the
 * wrapper's projectId and show a tray balloon. Shutdown goes through _ExitApp, which sets
 * _bExitApp before Application.Exit so that FormClosing lets _close_app decide; any other close
 * request only minimizes and hides the form.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Windows.Forms;
using log4net;
using Elvetia.NORVATEC.RemotableObjects;
using Elvetia.Queue.Consumer;

#endregion

namespace DRASARIO_rpcServer
{
	public enum RPC_SOLEFunction
	{
		Init_DllSOLE,
		GetLastError,
		Ping,
		StartSole,
		StopSole,
		GetVersionePorta,
		GetDemaConfig,
		GetCodiceSOLE,
		SendMessageA,
		SendMessageS
	} ;

	public class SOLE_ServerRpc : Form, ISOLEObserver
	{
		private static ILog Logger;
		private DeviceVolumeMonitor fNative;
		/// <summary>
		/// Set only by _ExitApp; FormClosing uses it to tell a real exit from a user close, which
		/// is turned into a minimize.
		/// </summary>
		private bool _bExitApp;
		private SOLE_LocalWrapper localWrapper;
		private string projectId;
		/// <summary>
		/// Set by a volume removal so that _close_app closes without asking the user.
		/// </summary>
		private bool exitFromMillewin;
		private IContainer components;
		private NotifyIcon notifyIcon1;
		private ContextMenuStrip contextMenuStrip1;
		private ToolStripMenuItem closeToolStripMenuItem;

		public SOLE_ServerRpc(string _projectId)
		{
			// Runs first because the catch below and the wrapper handlers write to Logger.
			InitLog();

			projectId = _projectId;

			InitializeComponent();

			// Forces a real window now, so the handle given to the monitor can receive
			// WM_DEVICECHANGE even though the form stays hidden.
			CreateHandle();

			if (!string.IsNullOrEmpty(projectId))
			{
				RenameComponent(projectId);
			}

			// Native Events
			fNative = new DeviceVolumeMonitor(Handle);
			fNative.Enabled = true;
			// Handlers then run through BeginInvoke instead of inside the window's message loop.
			fNative.AsynchronousEvents = true;
			fNative.OnVolumeInserted += VolumeInserted;
			fNative.OnVolumeRemoved += VolumeRemoved;

			//Init LocalWrapper
			localWrapper = new SOLE_LocalWrapper();
			localWrapper.InitSuccess += LocalWrapper_InitSuccess;
			localWrapper.InitFailed += LocalWrapper_InitFailed;

			//Init Server
			IChannel chan = ChannelServices.GetChannel(SOLEObject.ServerPortName);
			// RegisterChannel throws if a channel of the same name is already registered, so any
			// existing one is removed first.
			if (chan != null)
			{
				ChannelServices.UnregisterChannel(chan);
			}
			chan = null;
			try
			{
				IpcChannel channel = new IpcChannel(new System.Collections.Hashtable
				{
					{"portName", SOLEObject.ServerPortName},
					{"exclusiveAddressUse", false}
				}, null, null);
				ChannelServices.RegisterChannel(channel);

				// In singleton mode, one SOLEObject instance answers every client call.
				RemotingConfiguration.RegisterWellKnownServiceType(typeof(SOLEObject), SOLEObject.ServerUri, WellKnownObjectMode.Singleton);
				Cache.Attach(this);
			}
			catch (Exception ex)
			{
				// On failure the error is logged and shown as an error balloon, and the form keeps
				// running without the server.
				Logger.Error(ex.Message);
                PluginNotify(this, new NotifyArgs(Eu.Teltaza.MilleCommons.Beans.NotifyType.Error, $"{projectId} RpcServer Alert", ex.Message));
			}
		}

		private void RenameComponent(string _projectId)
		{
			notifyIcon1.Text = _projectId + " RpcServer";
			Name = _projectId + " RpcServer";
			Text = _projectId + " RpcServer";
		}

		private void LocalWrapper_InitFailed(object sender, EventArgs e)
		{
			// Uses the wrapper's projectId, which can replace the name set in the constructor.
			RenameComponent(localWrapper.projectId);
			Logger.Error(localWrapper.lastError);

            PluginNotify(this, new NotifyArgs(Eu.Teltaza.MilleCommons.Beans.NotifyType.Error, localWrapper.projectId+" RpcServer Alert", localWrapper.lastError));
		}

		private void LocalWrapper_InitSuccess(object sender, EventArgs e)
		{
			RenameComponent(localWrapper.projectId);
			Logger.Debug(localWrapper.projectId + " RpcServer initialized and waiting for a request.");

			PluginNotify(this, new NotifyArgs(Eu.Teltaza.MilleCommons.Beans.NotifyType.Information, localWrapper.projectId+" RpcServer", localWrapper.projectId+" RpcServer avviato."));
		}

		public string FUNC(Guid bridge_guid, string name, string param)
		{
			return localWrapper.FUNC(bridge_guid, name, param);
		}

		private void VolumeInserted(int aMask)
		{
		}

		private void VolumeRemoved(int aMask)
		{
			// Only a mask of exactly 9 exits. For example, mask 9 sets the flag and calls
			// _ExitApp, and _close_app then returns true with no prompt; any other mask is
			// ignored.
			if (aMask == 9)
			{
				exitFromMillewin = true;
				_ExitApp();
			}
		}

		private void PluginNotify(object sender, NotifyArgs na)
		{
			notifyIcon1.BalloonTipTitle = na.Title;
			// Other notify types keep whatever icon was set before.
			switch (na.NotifyType)
			{
				case Eu.Teltaza.MilleCommons.Beans.NotifyType.Information:
					notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
					break;
				case Eu.Teltaza.MilleCommons.Beans.NotifyType.Error:
					notifyIcon1.BalloonTipIcon = ToolTipIcon.Error;
					break;
			}

			// With an empty message, the title and icon still change but no balloon is shown.
			if (!String.IsNullOrEmpty(na.Message))
			{
				notifyIcon1.BalloonTipText = na.Message;
				notifyIcon1.ShowBalloonTip(1000);
			}
		}

		private void _ExitApp()
		{
			_bExitApp = true;
			// Exit raises FormClosing with _bExitApp already true.
			Application.Exit();
		}

		private void SOLE_ServerRpc_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (_bExitApp)
			{
				// Closing is cancelled when the user answers No, and the form stays alive.
				e.Cancel = !_close_app();
			}
			else
			{
				// A plain close is turned into a minimize, and the Resize handler then hides the
				// form.
				e.Cancel = true;
				WindowState = FormWindowState.Minimized;
			}
		}

		private bool _close_app()
		{
			bool bClose = false;

			if (exitFromMillewin)
			{
				bClose = true;
			}
			else if (MessageBox.Show("Chiudendo l'applicazione verrà interrotto il collegamento con il dominio centrale " + localWrapper.projectId + ". Procedere comunque?", localWrapper.projectId + " RpcServer Alert", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				bClose = true;
			}
			else
			{
				bClose = false;
			}

			if (bClose)
			{
				Logger.Debug(localWrapper.projectId + " RpcServer stopped.");
				// The wrapper is dropped before the channel is removed; an unregister error is
				// only logged and the close still goes ahead.
				localWrapper = null;
				try
				{
					IChannel chan = ChannelServices.GetChannel(SOLEObject.ServerPortName);
					if (chan != null)
					{
						ChannelServices.UnregisterChannel(chan);
					}
					chan = null;
				}
				catch (Exception ex)
				{
					Logger.Error(ex.Message);
				}

				return true;
			}
			return false;
		}

		private void SOLE_ServerRpc_Load(object sender, EventArgs e)
		{
			// Hidden on Load so that only the tray icon is visible.
			Hide();
		}

		private void InitLog()
		{
            string exePath = AppDomain.CurrentDomain.BaseDirectory;
            // Reads logCfg\SoleRpcServer_log.xml under the executable's folder; ConfigureAndWatch
            // reloads the settings when the file changes.
            log4net.Config.XmlConfigurator.ConfigureAndWatch(new FileInfo(Path.Combine(Path.Combine(exePath, "logCfg"), "SoleRpcServer_log.xml")));
			Logger = log4net.LogManager.GetLogger(typeof (SOLE_ServerRpc));
		}

		private void SOLE_ServerRpc_Resize(object sender, EventArgs e)
		{
			if (FormWindowState.Minimized == WindowState)
			{
				Hide();
			}
		}

		private void CloseToolStripMenuItem_Click(object sender, EventArgs e)
		{
			_ExitApp();
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Disposing components also releases the notify icon and context menu created on that
		/// container.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SOLE_ServerRpc));
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
			this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
			this.notifyIcon1.Text = "RpcServer";
			this.notifyIcon1.Visible = true;
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.closeToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(110, 26);
			// 
			// closeToolStripMenuItem
			// 
			this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
			this.closeToolStripMenuItem.Size = new System.Drawing.Size(109, 22);
			this.closeToolStripMenuItem.Text = "Chiudi";
			this.closeToolStripMenuItem.Click += new System.EventHandler(this.CloseToolStripMenuItem_Click);
			// 
			// SOLE_ServerRpc
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 262);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "SOLE_ServerRpc";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "RpcServer";
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SOLE_ServerRpc_FormClosing);
			this.Load += new System.EventHandler(this.SOLE_ServerRpc_Load);
			this.Resize += new System.EventHandler(this.SOLE_ServerRpc_Resize);
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
