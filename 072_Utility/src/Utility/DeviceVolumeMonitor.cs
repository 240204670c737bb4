using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Utility
{
    public delegate void DeviceVolumeAction(int aMask);

    /// <summary>
    /// Watches a window's messages for volumes (USB keys, disks) being mounted or removed and
    /// raises OnVolumeInserted/OnVolumeRemoved with the bit mask of their drive letters.
    /// </summary>
    public class DeviceVolumeMonitor : NativeWindow
    {
        private const int WM_DEVICECHANGE = 0x0219;
        private const int DBT_DEVTYP_VOLUME = 0x00000002;
        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        [StructLayout(LayoutKind.Sequential)]
        private struct DEV_BROADCAST_VOLUME
        {
            public int Size;
            public int DevType;
            public int Reserved;
            public int Mask;
            public short Flags;
        }

        public event DeviceVolumeAction OnVolumeInserted;
        public event DeviceVolumeAction OnVolumeRemoved;

        public bool Enabled { get; set; }
        public bool AsynchronousEvents { get; set; }

        public DeviceVolumeMonitor(IntPtr aHandle)
        {
            AssignHandle(aHandle);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            int kind = m.WParam.ToInt32();
            if (m.Msg != WM_DEVICECHANGE || (kind != DBT_DEVICEARRIVAL && kind != DBT_DEVICEREMOVECOMPLETE) || m.LParam == IntPtr.Zero)
                return;
            var volume = (DEV_BROADCAST_VOLUME)Marshal.PtrToStructure(m.LParam, typeof(DEV_BROADCAST_VOLUME));
            if (volume.DevType == DBT_DEVTYP_VOLUME)
                HandleVolumeMessage(kind == DBT_DEVICEARRIVAL, volume.Mask);
        }

        /// <summary>Raises the event for an inserted or removed volume, if the monitor is enabled.</summary>
        public void HandleVolumeMessage(bool inserted, int mask)
        {
            if (!Enabled) return;
            DeviceVolumeAction handler = inserted ? OnVolumeInserted : OnVolumeRemoved;
            if (handler == null) return;
            if (AsynchronousEvents) handler.BeginInvoke(mask, null, null);
            else handler(mask);
        }
    }
}
