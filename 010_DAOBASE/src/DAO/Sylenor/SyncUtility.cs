/*
 * Reads the sync and cloud on/off flags from the properties manager reached through the
 * ManagerProxy singleton, looking each key up with an empty nation and parsing it as a boolean.
 */
using DAO.Millewin;


namespace DAO.Sylenor
{
    /// <summary>
    /// Classe che legge le proprietà di sync
    /// </summary>
    public class SyncUtility
    {
        public static void ReadSyncProperties(out bool SYNC_Enabled)
        {            
            object resource = null;            
            resource = ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "SYNC_Enabled");

            // Any missing or unparsable value yields false, and parsing ignores case, so "True"
            // also enables sync.
            if (!bool.TryParse((string)resource, out SYNC_Enabled))
            {
                SYNC_Enabled = false;
            }
        }

        public static void ReadCloudProperties(out bool Cloud_Enabled)
        {            
            object resource = null;            
            resource = ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", "CLOUD_Enabled");

            // Same rule for the cloud flag.
            if (!bool.TryParse((string)resource, out Cloud_Enabled))
            {
                Cloud_Enabled = false;
            }
        }
    }
}
