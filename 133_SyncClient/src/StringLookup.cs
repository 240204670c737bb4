// Stand-in for the obfuscator's string table that Sync.ConnectionAndPasswordChange.cs and SyncClient_Regexp_Filo.cs read
// their texts from. The table is not in the repository: only the called signatures are here,
// decoding nothing; every lookup returns string.Empty.
namespace StringLookup
{
    internal static class StringLookup
    {
        internal static string Get(int id)
        {
            return string.Empty;
        }

        internal static string nIItNtxX7q(int id)
        {
            return string.Empty;
        }
    }
}
