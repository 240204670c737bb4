using System;
using System.Collections.Generic;
using Beans.Commons;

namespace MilleBridge.QueueAdapter
{
    public partial class SyncQueueDao
    {
        /// <summary>Queues the patients of the user to be sent ("S"), or fetched ("C") when fromCloud, with the reason as subtype.</summary>
        public void Insert(List<string> patientIds, string userId, bool fromCloud, string subType, DateTime when)
        {
            foreach (var id in patientIds)
                Put(new SyncQueue { Direction = fromCloud ? "C" : "S", Type = "P", SubType = subType, PatientId = id, UserId = userId, DateUpd = when });
        }
    }
}
