using System.Security.Principal;

namespace ManifestUtil
{
    /// <summary>
    /// Elevation level of the running process (Program asks it before relaunching with "runas").
    /// </summary>
    public static class Level
    {
        public static bool IsRunAsAdmin()
        {
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
