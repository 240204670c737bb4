using System;

namespace QueueConsumer
{
    /// <summary>
    /// Utility's volume monitor with its events raised as this program's DeviceVolumeAction (DeviceVolumeAction.cs).
    /// </summary>
    public class DeviceVolumeMonitor : Utility.DeviceVolumeMonitor
    {
        public new event DeviceVolumeAction OnVolumeInserted;
        public new event DeviceVolumeAction OnVolumeRemoved;

        public DeviceVolumeMonitor(IntPtr aHandle) : base(aHandle)
        {
            base.OnVolumeInserted += mask => OnVolumeInserted?.Invoke(mask);
            base.OnVolumeRemoved += mask => OnVolumeRemoved?.Invoke(mask);
        }
    }
}
