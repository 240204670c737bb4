// Stand-in for the missing obfuscated string helper TextCatalog.MessageStrings (DEMAT_GALVEVIA's
// log labels): the called signature only, decoding nothing; it returns string.Empty.
namespace TextCatalog
{
    internal static class MessageStrings
    {
        internal static string sFxHhPr8Q8(int id) => string.Empty;
    }
}
