using Beans;
using MilleBridge.Adapter.Interface;
using Utility;

namespace MilleBridge.Adapter
{
    /// <summary>Patients as Beans.Paziente.</summary>
    public class PazienteAdapter : PatientAdapterCore<IPaziente>, IPazienteAdapter
    {
        public PazienteAdapter(DBConnectionParams connectionParams) : base(connectionParams, () => new Paziente()) { }
    }
}
