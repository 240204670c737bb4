// Obfuscated-string helper the modules call (StringDecoding.StringDecryptor.vJFIhuoeUE); the
// class is not in the repo. Called signature only: it decodes nothing and returns string.Empty.
namespace StringDecoding
{
    internal static class StringDecryptor
    {
        public static string vJFIhuoeUE(int id)
        {
            return string.Empty;
        }
    }
}
