namespace SyncClient
{
    public static partial class SyncUtils
    {
        /// <summary>
        /// True when the installation syncs through single sign-on (SyncNet): the nation resource
        /// "SyncNetMode" is "true". Then no RRS user name or password is read, the SSO token is used.
        /// </summary>
        public static bool IsSyncNetMode(Utility.DBConnectionParams dbParams)
        {
            bool.TryParse((string)DAO.Millewin.ManagerProxy.getInstance().PropertiesManager.getResourceForNation(string.Empty, "SyncNetMode"), out bool syncNet);
            return syncNet;
        }
    }
}
