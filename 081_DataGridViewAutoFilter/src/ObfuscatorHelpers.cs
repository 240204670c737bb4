// Stand-ins for the obfuscator's string and start-up helpers that the localization classes call.
// They decode nothing: the string lookups return string.Empty and the initialisers do nothing.
namespace S4qRxPxgiE9vRRKqnWi
{
    internal static class TsKdFbx695PVO88LRgg
    {
        internal static string YfSxyW7MK2(int n) => string.Empty;
    }

    internal static class vqFYByHpro0mOleVs5M
    {
        internal static class Ew8U9HH0WdwjVf25tkd
        {
            internal static void KVvod9bfg5() { }
        }
    }
}

namespace FwPCAdBn1l4vuKx0aJq
{
    internal static class StringResources
    {
        internal static string OAVBbV1rJD(int n) => string.Empty;
    }
}

namespace EADq68ogl3R7xdK4WPK
{
    internal static class Bootstrapper
    {
        internal static void MPJ9WIg0tf() { }
    }
}
