// Windows CryptoAPI calls used by Utility to hand a smart-card PIN to the certificate's key
// provider (advapi32/crypt32). Missing from the repo; only the called members.
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace PridaLix.ServiceConnector
{
    internal static class SafeNativeMethods
    {
        internal enum CryptContextFlags { None = 0, Silent = 0x40 }

        internal enum CertificateProperty { None = 0, CryptoProviderHandle = 0x1 }

        internal enum CryptParameter { None = 0, KeyExchangePin = 0x20, SignaturePin = 0x21 }

        [Flags]
        internal enum ProviderCertificateFlags { None = 0, KeepAcrossInvocations = 0x40000000 }

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool CryptAcquireContext(ref IntPtr hProv, string containerName, string providerName, int providerType, CryptContextFlags flags);

        [DllImport("advapi32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool CryptSetProvParam(IntPtr hProv, CryptParameter dwParam, [In] byte[] pbData, uint dwFlags);

        [DllImport("crypt32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool CertSetCertificateContextProperty(IntPtr pCertContext, CertificateProperty propertyId, uint dwFlags, IntPtr pvData);

        /// <summary>Runs a Win32 call and turns a false result into the system error.</summary>
        internal static void Execute(Func<bool> action)
        {
            if (!action())
                throw new Win32Exception(Marshal.GetLastWin32Error());
        }
    }
}
