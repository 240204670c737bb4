using System;
using System.Collections.Generic;
using System.Linq;
using Beans;
using Beans.Interface;

// Adapter members the ACN flows (045) read a month of a doctor's data through.
namespace MilleBridge.Adapter.Interface
{
    public partial interface IAccertamentoPrescrAdapter<T>
    {
        List<T> GetAccertamenti(List<IIdMw> pazienti, string idMedico, DateTime? dataDa, DateTime? dataA, DateTime? dataRichiesta, List<string> codici,
            bool escludiFigli, bool soloDaStampare, bool soloRefertati);
    }

    public static class PpipPrescrAdapterExtensions
    {
        /// <summary>As the one-patient form for each patient given; no list means every patient (an extension, so that a bare null still means the one-patient form).</summary>
        public static List<T> GetPpip<T>(this IPpipPrescrAdapter<T> adapter, List<string> idPazienti, string idTitolare, string idEsecutore, DateTime? dataDa, DateTime? dataA, List<string> codici, string tipo) =>
            idPazienti == null ? adapter.GetPpip((string)null, idTitolare, idEsecutore, dataDa, dataA, codici, tipo)
                : idPazienti.SelectMany(p => adapter.GetPpip(p, idTitolare, idEsecutore, dataDa, dataA, codici, tipo)).ToList();
    }

    public partial interface IVaccinoAdapter<T>
    {
        List<T> GetVaccini(List<IIdMw> pazienti, string idUtente, DateTime? dataDa, List<string> codici, DateTime? dataA, TipoEstrazioneVaccino tipo, List<string> codiciEsclusi);
        bool Insert(List<T> vaccini, bool insertOnly);
    }

    public partial interface IImpegnativaAdapter<T>
    {
        List<T> GetImpegnative(string idPaziente, DateTime? dataDa, string idMedico, DateTime? dataA, string nre, bool soloDematerializzate, string tipoDematerializzazione,
            bool soloNonDematerializzate, bool soloConProtocollo, bool recentiPrima, bool soloStampate, bool soloAperte, List<TipoImpegnativa> tipi, List<string> idPrestazioni);
    }

    public partial interface IAllegatiAdapter<T>
    {
        bool Store(List<T> allegati);
    }

    public partial interface IUserAdapter<T>
    {
        string GetUtIni(string idUser);
        void SetUtIni(string idUser, string utIni);
    }
}
