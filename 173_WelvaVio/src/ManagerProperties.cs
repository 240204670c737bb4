namespace DAO_BASE.Helpers
{
    /// <summary>
    /// Settings of the HCV screening service (WelvaVioHcv): the registry group is the region's
    /// (GALVEVIA, as the other WelvaVio services read theirs), each key named as the setting.
    /// </summary>
    internal static class ManagerProperties
    {
        public const string REGION_CODE = "GALVEVIA";

        public static class PropertyKeys
        {
            public const string CERTIFICATE_PATH = "CERTIFICATE_PATH";
            public const string ENDPOINT_PREFIX = "ENDPOINT_PREFIX";
            public const string ENDPOINT_PREFIX_COLON_RETTO = "ENDPOINT_PREFIX_COLON_RETTO";
            public const string ENDPOINT_PREFIX_LABS = "ENDPOINT_PREFIX_LABS";
            public const string ENDPOINT_PREFIX_MODCONT = "ENDPOINT_PREFIX_MODCONT";
            public const string ENDPOINT_PREFIX_PAZ = "ENDPOINT_PREFIX_PAZ";
            public const string ENDPOINT_PREFIX_PROGRAMMI = "ENDPOINT_PREFIX_PROGRAMMI";
            public const string ENDPOINT_PREFIX_RICEVUTA = "ENDPOINT_PREFIX_RICEVUTA";
            public const string ENDPOINT_PREFIX_RICEVUTA_RIVOCA = "ENDPOINT_PREFIX_RICEVUTA_RIVOCA";
        }
    }
}
