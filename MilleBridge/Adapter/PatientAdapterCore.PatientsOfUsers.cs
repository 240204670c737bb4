using System.Collections.Generic;
using System.Linq;

namespace MilleBridge.Adapter
{
    public abstract partial class PatientAdapterCore<T>
    {
        /// <summary>The patients of all those practitioners (196 SyncVelneVel).</summary>
        public List<T> GetPatientFromIdUser(List<string> idUsers)
        {
            return idUsers.SelectMany(GetPatientFromIdUser).ToList();
        }
    }
}
