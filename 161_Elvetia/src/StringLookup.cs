// Stand-in for the obfuscator's string table the CDA2 builders read their texts and XPaths from
// (ConstantStrings.StringLookup). The table is not in the repository: only the called signatures
// are here, decoding nothing; every lookup returns string.Empty.
namespace ConstantStrings
{
    internal static class StringLookup
    {
        internal static string GetString(int id)
        {
            return string.Empty;
        }

        internal static string VSb8aYHvXo(int id)
        {
            return string.Empty;
        }
    }
}
