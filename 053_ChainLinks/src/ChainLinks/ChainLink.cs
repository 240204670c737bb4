/*
 * Holds an offset and a link to the preceding node, forming a backward chain.
 */
using iTextSharp.text.pdf;

namespace ChainLinks
{
    internal class ChainLink
    {
        internal long Offset;
        internal ChainLink Previous;
    }
}
