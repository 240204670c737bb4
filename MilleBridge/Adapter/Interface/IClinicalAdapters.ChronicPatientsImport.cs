using System;
using System.Collections;
using System.Collections.Generic;
using Beans.Interface;

// Adapter members that IntegrazioneFENRATRA (039) and FreenetCli (050) call.
namespace MilleBridge.Adapter.Interface
{
    public partial interface ITerapiaAdapter<T>
    {
        void GetDbModel(T terapia, Dictionary<Type, IList> dbModel);
    }

    public partial interface IImpegnativaAdapter<T>
    {
        void GetDbModel(T impegnativa, Dictionary<Type, IList> dbModel);
        List<T> GetImpegnative(string idPaziente, DateTime? dataDa, string idMedico, DateTime? dataA, string nre, string tipoDematerializzazione,
            bool soloDematerializzate, bool soloNonDematerializzate, bool soloConProtocollo, bool recentiPrima);
    }

    public partial interface IProblemaPrescrAdapter<T>
    {
        Dictionary<IIdMw, List<T>> GetProblemiPazienteDaICD9(List<IIdMw> pazienti, List<string> codiciIcd9, DateTime? dataA, bool soloAttivi);
    }

    public partial interface IComuniAdapter<T>
    {
        List<T> GetComuniFromDescrizione(string descrizione, bool esatto, string max);
    }

    public partial interface IAccertamentoAdapter<T>
    {
        T GetAccertamentoByID(string id);
    }

    public partial interface IEsenzioniAdapter<T>
    {
        List<T> GetEsenzioneFromRegionale(string codiceRegionale);
        List<T> GetEsenzioneFromCodice(string codice);
    }
}
