/*
 * Exception with no state of its own; it only hands its message to ApplicationException.
 */
using System;
using System.Windows.Forms;

namespace HealthBook
{
	// exceptions
	public class DeviceVolumeMonitorException : ApplicationException
	{
		public DeviceVolumeMonitorException(string aMessage)
			: base(aMessage)
		{
		}
	}
}
