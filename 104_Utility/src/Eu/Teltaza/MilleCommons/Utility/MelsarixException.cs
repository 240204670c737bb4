using System;

namespace Eu.Teltaza.MilleCommons.Utility
{
    /// <summary>
    /// Kind of failure of a call to the national (MELSARIX) services; the windows decide from
    /// it whether to lock the stored credentials or to ask for the PIN again.
    /// </summary>
    public enum MelsarixErrorType
    {
        Connecting,
        Security,
        SecurityCertificate,
        WrongPin,
        PinExpired,
        PinLocked
    }

    /// <summary>
    /// Failure of a call to the national (MELSARIX) services, with its kind. Written from the
    /// windows that catch it.
    /// </summary>
    [Serializable]
    public class MelsarixException : Exception
    {
        public MelsarixErrorType ErrorType { get; }

        public MelsarixException(MelsarixErrorType errorType, string message, Exception innerException = null)
            : base(message, innerException)
        {
            ErrorType = errorType;
        }
    }
}
