/*
 * Watches a native window's messages and passes one registered message's WParam to the monitor's
 * volume handler.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Utility;

#nullable disable
namespace DeviceNotifications;

internal class DeviceVolumeMessageWindow(DeviceVolumeMonitor monitor) : NativeWindow
{
    private DeviceVolumeMonitor monitor = monitor;
    private uint messageId;

    [DllImport("user32.dll", EntryPoint = "RegisterWindowMessage", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern uint RegisterWindowMessage(string messageName);

    protected override void WndProc(ref Message m)
    {
        base.WndProc(ref m);
        // Registration happens lazily on the first message; zero means not registered yet, so a
        // failed registration is retried on the next message.
        if ((int) this.messageId == 0)
            this.messageId = DeviceVolumeMessageWindow.RegisterWindowMessage(Strings.Get(unchecked(-1329183613 + 236917911) ^ -1092264816));
        // Every message gets default handling first; only the registered one goes on to the
        // monitor.
        if (m.Msg != (int) this.messageId)
            return;
        this.monitor.HandleVolumeMessage(false, (int) m.WParam);
    }
}
