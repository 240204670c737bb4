/*
 * Reads a volume's name, serial number, maximum component length, file system name and flags
 * through the Win32 GetVolumeInformation call. It returns them all as strings in a VolumeInfo, and
 * any failure surfaces as a generic exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Elvetia.LottiNre
{
    public class DriveUtils
    {
        /// <summary>
        /// P/Invoke binding to kernel32; the managed wrapper below passes each StringBuilder's
        /// capacity as that buffer's size.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetVolumeInformation", CharSet = CharSet.Auto, SetLastError = true)]
        static extern Int32 GetVolumeInformation(
           string PathName,
           StringBuilder VolumeNameBuffer,
           UInt32 VolumeNameSize,
           out UInt32 VolumeSerialNumber,
           out UInt32 MaximumComponentLength,
           out UInt32 FileSystemFlags,
           StringBuilder FileSystemNameBuffer,
           UInt32 FileSystemNameSize);

        /// <summary>
        /// drive is a root path such as C:\ (the form LottiNreDao passes). A zero return from the
        /// API means failure and becomes an Exception carrying no error code. On success the serial
        /// number and maximum component length are formatted as decimal strings, and the flags as
        /// lowercase hex after an "&amp;&amp;H" prefix.
        /// </summary>
        public static VolumeInfo GetVolumeInformation(string drive)
        {
            UInt32 serialNumber = 0;
            UInt32 maiximumComponentLength = 0;
            // A capacity of 256 is both the buffer size and the size argument passed to the API.
            StringBuilder volumeName = new StringBuilder(256);
            UInt32 flags = 0;
            StringBuilder fileSystemName = new StringBuilder(256);

            if (GetVolumeInformation(
                      drive,
                volumeName,
                (UInt32)volumeName.Capacity,
                out serialNumber,
                out maiximumComponentLength,
                out flags,
                fileSystemName,
                (UInt32)fileSystemName.Capacity
                ) == 0)
            {
                throw new Exception("Error getting volume information.");
            }

            return new VolumeInfo()
            {
                volumeName = volumeName.ToString(),
                serialNumber = serialNumber.ToString(),
                maxComponentLength = maiximumComponentLength.ToString(),
                fileSystemName = fileSystemName.ToString(),
                fileSystemFlags = "&&H" + flags.ToString("x")
            };
        } 
    }
}
