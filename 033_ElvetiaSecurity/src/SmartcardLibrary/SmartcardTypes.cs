using System;
using System.Runtime.InteropServices;

namespace Elvetia.Security.SmartcardLibrary {

    /// <summary>
    /// SCardEstablishContext scope (SCARD_SCOPE_*).
    /// </summary>
    public enum ScopeOption {
        System = 2
    }

    /// <summary>
    /// Status codes returned by the WINSCARD functions (SCARD_S_SUCCESS, SCARD_E_TIMEOUT).
    /// </summary>
    public enum SmartcardErrorCode : uint {
        None = 0,
        Timeout = 0x8010000A
    }

    /// <summary>
    /// Reader state flags of SCARD_READERSTATE (SCARD_STATE_*).
    /// </summary>
    [Flags]
    public enum CardState {
        Changed = 0x0002,
        Empty = 0x0010,
        Present = 0x0020
    }

    /// <summary>
    /// What a card notification reports.
    /// </summary>
    public enum SmartcardState {
        None,
        Inserted,
        Ejected,
        // The state 122 PelleRa's Main starts in, before any card notification
        IN_CMD
    }

    /// <summary>
    /// SCARD_READERSTATE as passed to SCardGetStatusChange (wide-character reader name).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ReaderState {
        public string Reader;
        public IntPtr UserData;
        public CardState CurrentState;
        public CardState EventState;
        public int AtrLength;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 36)]
        public byte[] Atr;
    }
}
