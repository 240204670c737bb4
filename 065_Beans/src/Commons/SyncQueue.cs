using System;

namespace Beans.Commons
{
    /// <summary>
    /// A row of the synchronisation queue: which patient of which user to send ("S") or to fetch
    /// ("C"), with its JSON buffer.
    /// </summary>
    public class SyncQueue
    {
        public string Id { get; set; }
        public string Status { get; set; }
        public string Direction { get; set; }
        public string Type { get; set; }
        public string SubType { get; set; }
        public string PatientId { get; set; }
        public string UserId { get; set; }
        public string Buffer { get; set; }
        public DateTime TimeLast { get; set; }
        public DateTime DateUpd { get; set; }
    }
}
