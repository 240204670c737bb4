// Added for the build: classes and namespaces the files name that are not in the repo.
// StringLookup, Options and ConstValori stand in for the obfuscator's string helpers: called
// signatures only, they decode nothing and return string.Empty.
using System.Reflection;

namespace Logger
{
}

namespace GestoreComunicazioni
{
    // Obfuscated string helper (see top comment): returns string.Empty.
    internal static class ConstValori
    {
        internal static string Decipher(int n) { return string.Empty; }
    }
}

namespace Elvetia.InvioFatture
{
    // Helper for log lines: the name of the method given.
    internal static class MyStackTrace
    {
        internal static string LastMethodName(MethodBase method)
        {
            return method == null ? string.Empty : method.Name;
        }
    }

    // Obfuscated string helper (see top comment): returns string.Empty.
    internal static class Options
    {
        internal static string rsj6HDWzgb(string s) { return string.Empty; }
    }
}

namespace GestoreInvioXDE.Resources
{
    // The strongly typed class of the GestoreInvioResources resource, whose .resx is not in the repo.
    internal class GestoreInvioResources
    {
    }
}

// Obfuscated string helper (see top comment): returns string.Empty.
internal static class StringLookup
{
    internal static class Entries
    {
        internal static string Get(int n) { return string.Empty; }
        internal static string GetString(int n) { return string.Empty; }
    }
}
