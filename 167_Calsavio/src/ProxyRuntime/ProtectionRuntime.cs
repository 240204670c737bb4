// Obfuscator runtime initializer called by DelegateProxyResolver; missing from the repo. Only the called signature:
// it does nothing.
namespace ProtectionRuntime
{
    internal static class Bootstrap
    {
        internal static void Initialize()
        {
        }
    }
}
