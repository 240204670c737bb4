// Obfuscated string helper the SMS providers call (StringDecoder.vcTMDBHVZ5gZU0Pe4cM.yOL2mb6Cqk(n));
// it is not in the repo. Called signature only: it decodes nothing and returns string.Empty.
namespace StringDecoder
{
    internal static class vcTMDBHVZ5gZU0Pe4cM
    {
        internal static string yOL2mb6Cqk(int id)
        {
            return string.Empty;
        }
    }
}
