using System.Collections.Generic;
using Beans;
using Beans.Commons;

namespace MilleBridge.QueueAdapter
{
    public partial class SyncQueueDao
    {
        /// <summary>The user's rows still to send ("S"), oldest first: what the queue consumer waits for before closing.</summary>
        public List<SyncQueue> GetOutgoingList(IdMwUser user)
        {
            return Read("SELECT * FROM sync_queue WHERE user_id = @u AND direction = 'S' ORDER BY date_upd, id", P("u", user.IdEsa));
        }
    }
}
