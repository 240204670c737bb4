// Stand-in for the obfuscator's string table that SrmMessageBuilder reads its HL7 texts from
// (StringResolver.StringLookup). The table is not in the repository: only the called signature
// is here, decoding nothing; every lookup returns string.Empty.
namespace StringResolver
{
    internal static class StringLookup
    {
        internal static string wNoZ6tXdmq(int id)
        {
            return string.Empty;
        }
    }
}
