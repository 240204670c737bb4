namespace Utility
{
    public static partial class Tools
    {
        /// <summary>
        /// Host of the region's gateway for a region code (e.g. "EMILIA-ROMAGNA"): the value named by the code under the
        /// gateway settings key (RegistryMwGateKey), empty when it is not set.
        /// </summary>
        public static string GetRegionUrlFromRegionCode(string regionCode)
        {
            if (string.IsNullOrEmpty(regionCode))
                return string.Empty;
            return RegistryGet(HKLM(), RegistryMwGateKey(), regionCode) ?? string.Empty;
        }
    }
}
