using Beans;

namespace MilleBridge.QueueAdapter
{
    public partial class SyncQueueDao
    {
        /// <summary>Drops the doctor's queued patient rows (133 SyncUtils, before a full resync).</summary>
        public void DeletePatientsByPa_Medi(IdMwUser user)
        {
            Execute("DELETE FROM sync_queue WHERE user_id = @u AND patient_id IS NOT NULL", P("u", user.IdEsa));
        }
    }
}
