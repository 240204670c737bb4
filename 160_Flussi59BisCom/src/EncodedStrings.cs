namespace Flussi59BisCom
{
    /// <summary>
    /// Obfuscated string lookup that FormEstr59Bis calls; the helper is missing. Per the project's
    /// rules it decodes nothing: every lookup returns string.Empty.
    /// </summary>
    internal static class EncodedStrings
    {
        internal static string Get(int id) => string.Empty;
    }
}
