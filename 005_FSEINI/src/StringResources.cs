// Stand-in for the obfuscator's string helper that Properties/Settings.Designer.cs (005) and
// SoapManager/Extensions/CertificateExtensions.cs (061) call: it decodes nothing, every lookup
// returns string.Empty.
internal static class StringResources
{
    internal static string Get(int n) => string.Empty;

    internal static class SettingKeys
    {
        internal static string GetString(int n) => string.Empty;
    }
}
