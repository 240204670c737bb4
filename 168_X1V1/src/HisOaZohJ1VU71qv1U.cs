// Obfuscated string helper called by X1V1ConnectionJava; missing from the repo. Only the called signature:
// it decodes nothing and returns string.Empty.
namespace Lga6XTJv903gT7MGwp
{
    internal static class HisOaZohJ1VU71qv1U
    {
        internal static string YkOEyg3oJ(int id)
        {
            return string.Empty;
        }
    }
}
