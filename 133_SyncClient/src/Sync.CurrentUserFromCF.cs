using MilleBridge.Adapter;

namespace SyncClient
{
    public partial class Sync
    {
        /// <summary>The current user becomes the local user of that fiscal code (null when there is none).</summary>
        protected void CreateCurrentUserFromCF(string codiceFiscale)
        {
            _user_info = new UserAdapter(ConnectionParams).GetUserFromCF(codiceFiscale);
        }
    }

    /// <summary>Formats of the sync log lines.</summary>
    internal static class LogOptions
    {
        public const string LOG_TIMESTAMP = "yyyy-MM-dd HH:mm:ss.fff";
    }
}
