using System.Collections.Generic;
using Beans;

namespace MilleBridge.Adapter
{
    public partial class ProblemaPrescrAdapter
    {
        /// <summary>All the patient's problems (open and closed, any date), oldest first; only certain ones when asked.</summary>
        public List<Problema> GetProblemiByPatient(bool soloCerti, string idPaziente) =>
            GetProblemiByPatient(soloCerti, idPaziente, null, false, false, false, false);
    }
}
