using System.Runtime.InteropServices;

namespace Talvodor.Pdf
{
    /// <summary>
    /// Struct wrapper for array of byte values (as PDFFloatArray for floats).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct PDFByteArray
    {
        /// <summary>
        /// Raw native pointer; read bytes from it with Marshal.Copy.
        /// </summary>
        public System.IntPtr data; // byte* data; Pointer to data
        /// <summary>
        /// Byte count.
        /// </summary>
        public uint size;      // Size of the data in bytes
    }
}
