// Missing from the part: the obfuscator's start-up initialiser (AppBootstrap.Initialize) and its indexed string
// table (ConfigStrings.Get). Only the called signatures: Initialize does nothing and Get decodes nothing, returning
// string.Empty, so the outcome codes VerificaGiorniScadenzaCredenziali compares with are not available.
namespace App.Credentials
{
    internal static class AppBootstrap
    {
        public static void Initialize()
        {
        }
    }

    internal static class ConfigStrings
    {
        public static string Get(int index)
        {
            return string.Empty;
        }
    }
}

namespace Millewin.Contract
{
}
