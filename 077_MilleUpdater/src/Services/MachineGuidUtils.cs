/*
 * Reads the MachineGuid value under HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Cryptography through
 * direct advapi32 calls. GetMachineGuid64 and GetMachineGuid32 are the same apart from the flag
 * that picks the 64-bit or the 32-bit registry view. Each opens the key, queries the value into a
 * 1024-character buffer and closes the handle in finally. It returns null when the key cannot be
 * opened.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace MilleUpdater.Services
{
    public static class MachineGuidUtils
    {
        #region contstanti
        public static UIntPtr HKEY_LOCAL_MACHINE = (UIntPtr)2147483650u;
        /// <summary>
        /// KEY_READ is combined with one of the two WOW64 flags below to choose which registry view
        /// is opened.
        /// </summary>
        public static int KEY_READ = 0x20019;
        public static int KEY_WOW64_64KEY = 0x0100;
        public static int KEY_WOW64_32KEY = 0x0200;
        #endregion
        #region dll

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern uint RegOpenKeyEx(UIntPtr hKey, string subKey, uint options, int sam, out int phkResult);

        [DllImport("Advapi32.dll")]
        static extern uint RegCloseKey(int hKey);

        [DllImport("advapi32.dll")]
        static extern int RegQueryValueEx(int hKey, string lpValueName, int lpReserved, ref uint lpType, System.Text.StringBuilder lpData, ref uint lpcbData);

        #endregion


        public static string GetMachineGuid64()
        {
            int hkey = 0;
            try
            {
                uint result = RegOpenKeyEx(HKEY_LOCAL_MACHINE,
                    "SOFTWARE\\Microsoft\\Cryptography", 0, KEY_READ | KEY_WOW64_64KEY, out hkey);


                // A nonzero result is a Win32 error code, so the method returns null and finally
                // closes a handle only if hkey was set.
                if (0 != result) return null;
                uint regtype = 0;
                // szdata is passed by reference as the buffer size and the API overwrites it with
                // the size of the data actually written.
                uint szdata = 1024;
                System.Text.StringBuilder szvalue = new System.Text.StringBuilder(1024);
                // r is not tested, so if the query fails the caller gets whatever text the buffer
                // holds, which is empty when nothing was written.
                int r = RegQueryValueEx(hkey, "MachineGuid", 0, ref regtype, szvalue, ref szdata);

                string guid = szvalue.ToString();

                return guid;
            }
            finally
            {
                if (0 != hkey)
                    RegCloseKey(hkey);
            }
        }

        /// <summary>
        /// Same steps as GetMachineGuid64, but KEY_WOW64_32KEY opens the 32-bit registry view.
        /// </summary>
        public static string GetMachineGuid32()
        {
            int hkey = 0;
            try
            {
                uint result = RegOpenKeyEx(HKEY_LOCAL_MACHINE,
                    "SOFTWARE\\Microsoft\\Cryptography", 0, KEY_READ | KEY_WOW64_32KEY, out hkey);


                if (0 != result) return null;
                uint regtype = 0;
                uint szdata = 1024;
                System.Text.StringBuilder szvalue = new System.Text.StringBuilder(1024);
                int r = RegQueryValueEx(hkey, "MachineGuid", 0, ref regtype, szvalue, ref szdata);

                string guid = szvalue.ToString();

                return guid;
            }
            finally
            {
                if (0 != hkey)
                    RegCloseKey(hkey);
            }
        }
    }
}
