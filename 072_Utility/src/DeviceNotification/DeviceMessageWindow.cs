/*
 * Watches a native window's messages for one named, system-registered message and passes each
 * occurrence's WParam, as an int, to the monitor's rGfvSYTVY member with false.
 */
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
namespace DeviceNotification
{
internal class DeviceMessageWindow : System.Windows.Forms.NativeWindow
{
private Utility.DeviceVolumeMonitor monitor;
private uint messageId = 0;
[DllImport(@"user32.dll", EntryPoint = "RegisterWindowMessage", CharSet = CharSet.Auto, SetLastError = true)]
private static extern uint RegisterWindowMessage(string messageName);
public DeviceMessageWindow(Utility.DeviceVolumeMonitor monitor)
{
this.monitor = monitor;
}
protected override void WndProc(ref Message m)
{
base.WndProc(ref m);
// The ID is registered lazily, after the base handler runs; a zero ID, which RegisterWindowMessage
// returns on failure, is retried on the next message.
if (messageId == 0)
{
messageId = RegisterWindowMessage(ResourceLookup.Decoder.oj3EhGSpW3(1516295381 ^ 1516294495));
}
if (m.Msg == (int)messageId)
{
monitor.rGfvSYTVY(false, (int)m.WParam);
}
}
}
}
