using Beans;
using Beans.Beans;
using Beans.Interface;
using MilleBridge.Adapter.Interface;
using Utility;

namespace MilleBridge.Adapter
{
    /// <summary>Patients as their base data (Beans.PazienteBase).</summary>
    public class PazienteBaseAdapter : PatientAdapterCore<IPazienteBase>, IPatientAdapter<IPazienteBase>
    {
        public PazienteBaseAdapter(DBConnectionParams connectionParams) : base(connectionParams, () => new PazienteBase()) { }
    }
}
