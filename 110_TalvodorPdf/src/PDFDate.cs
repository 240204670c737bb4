using System.Runtime.InteropServices;

namespace Talvodor.Pdf
{
    /// <summary>
    /// Date and time as the native engine takes it by pointer (e.g. ModDate of an embedded file).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct PDFDate
    {
        public short wYear;
        public short wMonth;
        public short wDay;
        public short wHour;
        public short wMinute;
        public short wSecond;
        /// <summary>
        /// Offset from UTC in minutes.
        /// </summary>
        public short iUTCOffset;
    }
}
