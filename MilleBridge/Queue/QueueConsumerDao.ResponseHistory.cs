using System.Collections.Generic;
using Beans.Commons;

namespace MilleBridge.Queue
{
    public partial class QueueConsumerDao
    {
        /// <summary>The response history of the entry (response_history rows whose parent is its id), oldest first.</summary>
        public List<ResponseHistoryEntry> GetRHEntry(string id)
        {
            return _storage.Read("SELECT * FROM response_history WHERE parent = @p ORDER BY date_upd",
                r => new ResponseHistoryEntry
                {
                    Parent = r["parent"] as string, Id = r["id"] as string, Response = r["q_response"] as string,
                    Status = r["q_status"] as string, DateUpd = r["date_upd"] as System.DateTime?,
                }, P("p", id));
        }
    }
}
