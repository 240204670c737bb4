// Obfuscated string helper called by X1V1Direct and Properties/Resources.Designer; missing from the repo.
// Only the called signature: it decodes nothing and returns string.Empty.
namespace StringHelpers
{
    internal static class StringDecoder
    {
        internal static string Nc3ATr2UYj(int id)
        {
            return string.Empty;
        }
    }
}
