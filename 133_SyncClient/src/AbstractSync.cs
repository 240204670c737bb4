using Utility;

namespace SyncClient
{
    /// <summary>
    /// Base of the sync engines (Sync against the cloud, SyncPortable between two databases):
    /// the local database connection, the current user and the merged-patient download each
    /// engine does its own way.
    /// </summary>
    public abstract class AbstractSync
    {
        protected DBConnectionParams ConnectionParams;
        protected Beans.IUser _user_info;

        protected abstract bool ScaricaPazienteMergiato(SyncMLLibCommon.SyncEngine sync, System.DateTime time_rilascio, string stream, string patientMaster);
    }
}
