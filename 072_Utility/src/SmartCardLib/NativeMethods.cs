/*
 * Exposes Win32 CryptoAPI calls to managed code: acquiring a provider handle, setting a parameter
 * on it, and attaching a property to a certificate context.
 */
using System;
using System.Runtime.InteropServices;

namespace SmartCardLib
{
    internal static partial class NativeMethods
    {
        /// <summary>
        /// On success the provider handle is written back through hProv; on false,
        /// Marshal.GetLastWin32Error gives the cause.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto, EntryPoint = "CryptAcquireContext", SetLastError = true)]
        public static extern bool CryptAcquireContext(ref IntPtr hProv, string container, string provider, int provType, NativeMethods.xMK8dA99S2E1T3OvlYx flags);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, EntryPoint = "CryptSetProvParam", SetLastError = true)]
        public static extern bool CryptSetProvParam(IntPtr hProv, NativeMethods.aSjGWi9V5F5sxCDb7hy param, [In] byte[] data, uint flags);

        /// <summary>
        /// Data is a raw pointer, so callers marshal the property value themselves and keep it
        /// alive during the call.
        /// </summary>
        [DllImport("CRYPT32.DLL", EntryPoint = "CertSetCertificateContextProperty", SetLastError = true)]
        internal static extern bool CertSetCertificateContextProperty(IntPtr certContext, NativeMethods.XVb66R9TRnP2OQgF1Wm propId, uint flags, IntPtr data);

    }
}
