namespace DRASARIO_rpcServer
{
	public partial class DeviceVolumeMonitor
	{
		/// <summary>
		/// Raises the inserted/removed event for a message the helper window (_DeviceVolumeMonitor)
		/// turned into a volume event, as a device change would, honouring AsynchronousEvents.
		/// </summary>
		internal void TriggerEvents(bool aInserted, int aMask)
		{
			RaiseVolumeEvent(aInserted, aMask, aAsync);
		}
	}
}
