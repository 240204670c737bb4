using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DeviceMonitoring
{
	/// <summary>
	/// Hidden native window receiving the registered device volume message.
	/// </summary>
	internal class DeviceMessageWindow : NativeWindow
	{
		#region private data members

		/// <summary>
		/// Name of the registered window message.
		/// </summary>
		private const string RegisteredMessageName = "<registered message name>";

		/// <summary>
		/// Monitor notified of the device volume events.
		/// </summary>
		private HealthBook.DeviceVolumeMonitor monitor;

		/// <summary>
		/// Identifier of the registered window message.
		/// </summary>
		private uint registeredMessage;

		#endregion

		#region DllImport

		[DllImport("user32.dll", EntryPoint = "RegisterWindowMessage", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern uint RegisterWindowMessage(string msg);

		#endregion

		#region Constructor

		/// <summary>
		/// Creates the window for the given monitor.
		/// </summary>
		/// <param name="deviceMonitor">Monitor to notify</param>
		public DeviceMessageWindow(HealthBook.DeviceVolumeMonitor deviceMonitor)
		{
			monitor = deviceMonitor;
		}

		#endregion

		#region Overrides

		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			// The message identifier is resolved lazily on the first message and cached; zero
			// means it is not registered yet, since registration returns zero on failure and is
			// then retried.
			if (registeredMessage == 0u)
			{
				registeredMessage = RegisterWindowMessage(RegisteredMessageName);
			}
			// The unsigned identifier is cast to compare with the signed message code.
			if (m.Msg == (int)registeredMessage)
			{
				// The message's WParam is passed on as an integer, always with false.
				monitor.VLoJrov8vN(false, (int)m.WParam);
			}
		}

		#endregion
	}
}
