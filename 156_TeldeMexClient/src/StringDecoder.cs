// Obfuscated string helper LocalWrapper calls (StringDecoder.Decode(n)); the class is not in the
// repo. Called signature only: it decodes nothing and returns string.Empty.
namespace TeldeMex.Client
{
    internal static class StringDecoder
    {
        internal static string Decode(int id)
        {
            return string.Empty;
        }
    }
}
