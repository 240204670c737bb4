namespace DAO
{
    /// <summary>
    /// The users' sync options (user_opzioni.opzione) the RRS sync COM (196 ComSync.GetSyncInfo) reports
    /// and stores; the same options SyncClient.SyncUtils reads.
    /// </summary>
    public static class SyncCommons
    {
        public const string USR_OTHER_OPT_NETCLOUD_MODE_ON = "sincronizzazione";
        public const string USR_OTHER_OPT_NETRRS_MODE_ON = USR_OTHER_OPT_NETCLOUD_MODE_ON;
        public const string USR_OTHER_OPT_CLOUD_MODE_ON = "syncenabled";
        public const string USR_OTHER_OPT_MODE_ON = "NewRRS_cloud_enabled";
    }
}
