using System;
using System.Collections.Generic;
using Beans.Interface;

// Adapter members that IXRIVEX (042) reads the PDTA data of many patients through, one list per patient.
namespace MilleBridge.Adapter.Interface
{
    public partial interface IAccertamentoPrescrAdapter<T>
    {
        Dictionary<IIdMw, List<T>> GetLastAccertamentoPerPaziente(List<IIdMw> pazienti, List<string> codici, DateTime dataDa, DateTime dataA, bool soloRefertati);
        List<T> GetAccertamentiFromMedico(string idMedico, List<string> codici, DateTime dataDa, DateTime dataA);
    }

    public partial interface IProblemaPrescrAdapter<T>
    {
        Dictionary<IIdMw, List<T>> GetProblemiPazienteDaICD9(List<IIdMw> pazienti, List<string> codiciIcd9, DateTime dataA, bool soloAttivi);
    }

    public partial interface ITerapiaAdapter<T>
    {
        Dictionary<IIdMw, List<T>> GetTerapiePazienteDaATC(List<IIdMw> pazienti, List<string> codiciAtc, List<string> codiciAttribuiti, DateTime dataDa, DateTime dataA);
    }

    public partial interface IVaccinoAdapter<T>
    {
        Dictionary<IIdMw, List<T>> GetVacciniEffettuatiDaCodice(List<IIdMw> pazienti, List<string> codici, DateTime dataDa, DateTime dataA);
    }

    public partial interface IPressioneAdapter<T>
    {
        Dictionary<IIdMw, List<T>> GetPressInPeriodo(List<IIdMw> pazienti, DateTime dataDa, DateTime dataA, bool conMassima, bool conMinima, bool conFrequenza, bool recentiPrima);
    }
}
