// Added: the obfuscator's string table that PianiTerapeutici_TOSCANA calls as
// StringStore.Strings.Get(int) is not in the repo. This helper has that called signature only and
// decodes nothing: every lookup returns string.Empty.
namespace StringStore
{
    internal static class Strings
    {
        public static string Get(int id)
        {
            return string.Empty;
        }
    }
}
