// Added: the obfuscated string lookup GpcProxy calls as DecoderTable.Decode(n); not decoded here,
// it returns string.Empty.
namespace PCS
{
    internal static class DecoderTable
    {
        public static string Decode(int key) => string.Empty;
    }
}
