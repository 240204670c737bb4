// Obfuscated string table DEMAT_TOSCANA reads its acknowledgement codes from; the table itself is
// missing. Per the build rules it decodes nothing: the called signature only, returning string.Empty.
namespace SxNPgvdiMBSHcXqp4Q0
{
    internal static class HHTaZodhlo6obPl6ad1
    {
        internal static string IkXdl0LbQn(int id) => string.Empty;
    }
}
