// Obfuscated string helper called by X1V1Connector; missing from the repo. Only the called signature:
// it decodes nothing and returns string.Empty.
namespace StringDecoder
{
    internal static class zU4LlS5TacNsPRwf3xl
    {
        internal static string yV55E3uYnf(int id)
        {
            return string.Empty;
        }
    }
}
