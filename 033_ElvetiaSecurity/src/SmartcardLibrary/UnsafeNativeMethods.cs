/*
 * Declares the winscard.dll PC/SC functions used by SmartcardManager and the context handle. Each
 * returns the raw status code, which callers cast to SmartcardErrorCode, with zero meaning
 * success.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Elvetia.Security.SmartcardLibrary {
    /// <summary>
    /// Skips the runtime's unmanaged-code permission stack walk on each call.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal sealed class UnsafeNativeMethods {
        [DllImport("WINSCARD.DLL",
                    EntryPoint = "SCardEstablishContext",
                    CharSet = CharSet.Unicode,
                    SetLastError = true)]
        internal static extern uint EstablishContext(
            ScopeOption scope,
            IntPtr reserved1,
            IntPtr reserved2,
            ref SmartcardContextSafeHandle context
            );

        [DllImport("WINSCARD.DLL",
                    EntryPoint = "SCardReleaseContext",
                    CharSet = CharSet.Unicode,
                    SetLastError = true)]
        internal static extern uint ReleaseContext(
            IntPtr context
            );

        /// <summary>
        /// CharSet.Unicode binds the wide-character export, so the reader buffer and its size are
        /// in UTF-16 characters.
        /// </summary>
        [DllImport("WINSCARD.DLL",
                    EntryPoint = "SCardListReaders",
                    CharSet = CharSet.Unicode,
                    SetLastError = true)]
        internal static extern uint ListReaders(
            SmartcardContextSafeHandle context,
            string groups,
            [Out] char[] readers,
            ref int size
            );

        /// <summary>
        /// The state array is marshaled both ways, so updated EventState values come back into the
        /// caller's array.
        /// </summary>
        [DllImport("WINSCARD.DLL",
                    EntryPoint = "SCardGetStatusChange",
                    CharSet = CharSet.Unicode,
                    SetLastError = true)]
        internal static extern uint GetStatusChange(
            [In, Out] SmartcardContextSafeHandle context,
            [In, Out] int timeout,
            [In, Out] ReaderState[] states,
            [In, Out] int count
            );
    }
}
