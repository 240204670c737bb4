// Stand-in for the obfuscator's string helper, which is not in the repo: called signature only,
// it decodes nothing and returns string.Empty.
namespace StringDecryptor
{
    internal static class LookupText
    {
        internal static string dCjPZVdbcq(int n) { return string.Empty; }
    }
}
