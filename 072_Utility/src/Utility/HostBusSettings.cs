using System.Configuration;

namespace Utility
{
    /// <summary>
    /// Address of the host program's local bus (/bs/osm/Func.do), used by MW_SessionParams and
    /// NorvatecNotificationHelper: the app setting "HostBusUrl", else the host's own
    /// http://127.0.0.1:10101, so that runs and tests can point at the stand-in.
    /// </summary>
    public static class HostBusSettings
    {
        public const string DefaultUrl = "http://127.0.0.1:10101";

        private static string url;

        public static string Url
        {
            get { return url ?? (url = ConfigurationManager.AppSettings["HostBusUrl"] ?? DefaultUrl); }
            set { url = value?.TrimEnd('/'); }
        }
    }
}
