using System;
using System.Collections.Generic;

// Adapter members that MilleECG (197) calls.
namespace MilleBridge.Adapter.Interface
{
    public partial interface IAccertamentoPrescrAdapter<T>
    {
        List<T> GetAccertamenti(string idPaziente, DateTime? dataDa, DateTime? dataRichiesta, List<string> codici, bool escludiFigli);
        List<T> GetAccertamentiEseguitiDalMedico(string idMedico, List<string> codici, DateTime dataDa);
        bool Store(T accertamento, bool insertOnly, string codiceAccertamento);
    }

    public partial interface IProblemaPrescrAdapter<T>
    {
        List<T> GetProblemiByPatient(bool soloCerti, string idPaziente, DateTime? dataDa, bool soloEvidenze, bool soloAttivi, bool conIdProblemaMw);
    }

    public partial interface IPatientAdapter<T>
    {
        List<T> GetPatientFromCFLst(List<string> codiciFiscali);
    }
}
