using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security;

namespace Elvetia.Security {
    /// <summary>
    /// CryptoAPI calls used to hand a PIN to a smart card CSP. Execute turns a failed call (false)
    /// into a Win32Exception carrying the last error.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal static class SafeNativeMethods {
        internal enum CryptContextFlags : uint {
            Silent = 0x40
        }

        internal enum CryptParameter : uint {
            KeyExchangePin = 32
        }

        internal enum CertificateProperty : uint {
            CryptoProviderHandle = 1
        }

        internal enum CertSetPropertyFlags : uint {
            CERT_STORE_NO_CRYPT_RELEASE_FLAG = 0x1
        }

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool CryptAcquireContext(ref IntPtr hProv, string pszContainer, string pszProvider, int dwProvType, CryptContextFlags dwFlags);

        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern bool CryptSetProvParam(IntPtr hProv, CryptParameter dwParam, byte[] pbData, uint dwFlags);

        [DllImport("crypt32.dll", SetLastError = true)]
        internal static extern bool CertSetCertificateContextProperty(IntPtr pCertContext, CertificateProperty dwPropId, CertSetPropertyFlags dwFlags, IntPtr pvData);

        internal static void Execute(Func<bool> call) {
            if (!call())
                throw new Win32Exception(Marshal.GetLastWin32Error());
        }
    }
}
