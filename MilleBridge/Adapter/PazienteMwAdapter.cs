using Beans;
using MilleBridge.Adapter.Interface;
using Utility;

namespace MilleBridge.Adapter
{
    /// <summary>Patients as Beans.PazienteMW.</summary>
    public class PazienteMwAdapter : PatientAdapterCore<PazienteMW>, IPatientAdapter<PazienteMW>
    {
        public PazienteMwAdapter(DBConnectionParams connectionParams) : base(connectionParams, () => new PazienteMW()) { }
    }
}
