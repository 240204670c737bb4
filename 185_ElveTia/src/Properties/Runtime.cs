// Missing obfuscator runtime the option classes call: Startup.Bootstrap.Initialize() does nothing and
// Localization.Messages.qrSiQtsB0I(int), whose texts are not in the code, returns string.Empty.
namespace Startup
{
    internal static class Bootstrap
    {
        internal static void Initialize() { }
    }
}

namespace Localization
{
    internal static class Messages
    {
        internal static string qrSiQtsB0I(int id) { return string.Empty; }
    }
}
