/*
 * Window subclass that watches for one registered window message and forwards its WParam to the
 * owning DeviceVolumeMonitor through TriggerEvents.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace HealthBook
{
	// private class for message interception
	internal class _DeviceVolumeMonitor
		: NativeWindow
	{
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		private static extern uint RegisterWindowMessage(string lpString);

		private DeviceVolumeMonitor fMonitor;
		uint queryCancelAutoPlay = 0;

		public _DeviceVolumeMonitor(DeviceVolumeMonitor aMonitor)
		{
			fMonitor = aMonitor;
		}

		protected override void WndProc(ref Message aMessage)
		{
			base.WndProc(ref aMessage);
			// register "millewin_event" message
			if (queryCancelAutoPlay == 0)
			{
				// The message is registered lazily on the first message received.
				// RegisterWindowMessage returns 0 on failure, so registration is retried on later
				// messages.
				queryCancelAutoPlay = RegisterWindowMessage("millewin_event");
			}
			// intercept messages to wich i'm interested into
			if (aMessage.Msg == (int)queryCancelAutoPlay)
			{
				fMonitor.TriggerEvents(false, (int)aMessage.WParam);
			}
		}
	}
}
