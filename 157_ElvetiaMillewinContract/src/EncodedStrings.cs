// Stand-in for the obfuscator's string table of this assembly (EncodedStrings.StringDecoder.Get(n)):
// it decodes nothing and returns string.Empty for every index, so the texts built from it are empty.
namespace Elvetia.Millewin.Contract.EncodedStrings
{
    internal static class StringDecoder
    {
        public static string Get(int index)
        {
            return string.Empty;
        }
    }
}
