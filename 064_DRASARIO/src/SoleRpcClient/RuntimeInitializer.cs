namespace SoleRpcClient
{
    /// <summary>
    /// Obfuscator's runtime initialiser that PasswordForm calls; the helper is missing. Per the
    /// project's rules it does nothing.
    /// </summary>
    internal static class RuntimeInitializer
    {
        internal static void Initialize()
        {
        }
    }
}
