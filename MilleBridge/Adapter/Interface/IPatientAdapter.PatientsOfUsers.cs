using System.Collections.Generic;

namespace MilleBridge.Adapter.Interface
{
    public partial interface IPatientAdapter<T>
    {
        List<T> GetPatientFromIdUser(List<string> idUsers);
    }
}
