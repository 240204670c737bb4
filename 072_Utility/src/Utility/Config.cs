namespace Utility
{
    /// <summary>Paths of the host program installation.</summary>
    public static class Config
    {
        /// <summary>The host program's folder (App Paths of MILLEWIN.EXE), where its Febbre\Logs live.</summary>
        public static string RpgPath => RegistryUtility.GetAppPath() ?? string.Empty;
    }
}
