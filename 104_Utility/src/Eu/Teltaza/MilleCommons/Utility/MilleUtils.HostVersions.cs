using Microsoft.Win32;

namespace Eu.Teltaza.MilleCommons.Utility
{
    // Plugin_SOLE NFPSendText: the host program's versions from HKLM VERSIONI.
    public static partial class MilleUtils
    {
        /// <summary>Setup_MW under HKLM VERSIONI. "_NOT_SAFE": a missing key or value throws to the caller.</summary>
        public static string GetVersionMw_NOT_SAFE()
        {
            return Registry.LocalMachine.OpenSubKey("SOFTWARE\\Elvetia-Teltaza\\VERSIONI", false).GetValue("Setup_MW").ToString();
        }

        /// <summary>Patch_MW (the release on top of the setup) under HKLM VERSIONI; throws the same way.</summary>
        public static string GetVersionRC_NOT_SAFE()
        {
            return Registry.LocalMachine.OpenSubKey("SOFTWARE\\Elvetia-Teltaza\\VERSIONI", false).GetValue("Patch_MW").ToString();
        }
    }
}
