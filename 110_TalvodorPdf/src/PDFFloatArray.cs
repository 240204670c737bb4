using System.Runtime.InteropServices;

namespace Talvodor.Pdf
{
    /// <summary>
    /// Struct wrapper for array of float values
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    public struct PDFFloatArray
    {
        /// <summary>
        /// Raw native pointer; read floats from it with Marshal.Copy.
        /// </summary>
        public System.IntPtr data; // float* data; Pointer to data
        /// <summary>
        /// Byte count, not element count: 12 bytes holds 3 four-byte floats.
        /// </summary>
        public uint size;      // Size of the data in bytes
    }
}
