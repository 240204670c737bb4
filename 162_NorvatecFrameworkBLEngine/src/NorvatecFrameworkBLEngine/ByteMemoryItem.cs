/*
 * Pairs a name string with a byte array held in memory.
 */
namespace NorvatecFrameworkBLEngine
{
    internal class ByteMemoryItem
    {
        public string PDFName { get; set; }

        public byte[] PDFStream { get; set; }
    }
}
