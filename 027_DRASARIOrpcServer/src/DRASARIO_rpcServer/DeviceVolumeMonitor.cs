using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DRASARIO_rpcServer
{
	//Volume event arguments
	public delegate void DeviceVolumeAction(int aMask);

	// Make device volume object
	public partial class DeviceVolumeMonitor : NativeWindow
	{
		// Constant
		private const int WM_DEVICECHANGE = 0x0219;

		// Device type
		private const int DBT_DEVTYP_VOLUME = 0x00000002;

		// Signal device inserted
		private const int DBT_DEVICEARRIVAL = 0x8000;

		// Signal device removal
		private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

		// Interface change message for all device type
		[StructLayout(LayoutKind.Sequential)]
		internal struct DEV_BROADCAST_DEVICEINTERFACE
		{   // All device types

			// Size of event structure
			public int Size;

			// Type
			public int Type;

			// Interface guid
			public Guid Guid;
		}

		// Interface change messages for all volume type
		[StructLayout(LayoutKind.Sequential)]
		internal struct DEV_BROADCAST_VOLUME
		{   // Volume types

			// Size of event structure
			public int Size;

			// Device type
			public int DevType;

			public int Reserved;

			// Volume mask
			public int Mask;

			// Flags
			public short Flags;
		}

		// Can receive events
		private bool aEnabled;

		// Allow asynchronous
		private bool aAsync;

		// Volume inserted event
		public event DeviceVolumeAction OnVolumeInserted;

		// Volume removed event
		public event DeviceVolumeAction OnVolumeRemoved;

		// Handle 
		public DeviceVolumeMonitor(IntPtr aHandle)
			: base()
		{   // Just associate to the specified handle
			// Subclasses an existing window rather than creating one, so every message sent to
			// that handle passes through WndProc here.
			AssignHandle(aHandle);
		}

		/// <summary>
		/// Only arrival and remove-complete notifications are handled; every other WParam value is
		/// ignored.
		/// </summary>
		private void DeviceVolume_DeviceChange(Message aMessage, // Event message
			bool aAsync)
		{   // Device changed
			// Get kind of message
			int aKind = aMessage.WParam.ToInt32();

			// Check received message
			switch (aKind)
			{	// Check kind
				case DBT_DEVICEARRIVAL:
				case DBT_DEVICEREMOVECOMPLETE:
					{   // Insertion or removal
						// Extract structure header
						DEV_BROADCAST_DEVICEINTERFACE aDispatch = (DEV_BROADCAST_DEVICEINTERFACE)
							Marshal.PtrToStructure(aMessage.LParam, typeof(DEV_BROADCAST_DEVICEINTERFACE));

						// Check device type
						if (aDispatch.Type != DBT_DEVTYP_VOLUME)
						{   // Not a volume
							// Quit
							break;
						}

						// Extract message contents
						DEV_BROADCAST_VOLUME aMount = (DEV_BROADCAST_VOLUME)
							Marshal.PtrToStructure(aMessage.LParam, typeof(DEV_BROADCAST_VOLUME));

						// Raise event
						RaiseVolumeEvent(aKind == DBT_DEVICEARRIVAL,
							aMount.Mask, aAsync);
					}
					break;
			}
		}

		// Respond to device change events
		protected override void WndProc(ref Message m)
		{   // Call base method
			// The message always reaches the base handler first; device handling only observes it.
			base.WndProc(ref m);

			//Check message
			switch (m.Msg)
			{	// Check device change
				case WM_DEVICECHANGE:
					{   // Device change
						// Handle device change
						DeviceVolume_DeviceChange(m, aAsync);
					}
					break;
			}
		}

		private void RaiseVolumeEvent(bool aInserted, // Volume was inserted
			int aMask,  // Volume bit mask
			bool aAsync)
		{   // Raise volume event
			// Check enabled
			if (!aEnabled)
			{   // Not enabled
				// Quit
				return;
			}

			// Check volume event
			if (aInserted)
			{   // Device inserted
				// Attach event
				DeviceVolumeAction aInserted1 = OnVolumeInserted;

				// Check non-null
				if (aInserted1 != null)
				{   // Inserted event exists
					// Check asynchronous
					if (aAsync)
					{   // Fire event asynchronously
						// BeginInvoke queues the handler with no callback, so the window's message
						// loop does not wait for it.
						aInserted1.BeginInvoke(aMask, null, null);
					}
					else
					{   // Fire event synchronously
						aInserted1(aMask);
					}
				}
			}
			else
			{   // Device removed
				// Attach event
				DeviceVolumeAction aRemoved = OnVolumeRemoved;

				// Check non-null
				if (aRemoved != null)
				{   // Removed event exists
					// Check asynchronous
					if (aAsync)
					{   // Fire event asynchronously
						aRemoved.BeginInvoke(aMask, null, null);
					}
					else
					{   // Fire event synchronously
						aRemoved(aMask);
					}
				}
			}
		}

		// Event enabled
		public bool Enabled
		{
			set
			{   // Store value
				aEnabled = value;
			}

			get
			{   // Get value
				return (aEnabled);
			}
		}

		// Event invoking
		public bool AsynchronousEvents
		{
			set
			{   // Store value
				aAsync = value;
			}

			get
			{   // Get value
				return (aAsync);
			}
		}
	}
}
