using System;
using System.Collections.Generic;
using Beans;

// Adapter interfaces (and their members) that DAO.MillepatPorting (078) calls.
namespace MilleBridge.Adapter.Interface
{
    /// <summary>Municipalities.</summary>
    public partial interface IComuniAdapter<T>
    {
        List<T> GetComuniFromDescrizione(string descrizione, bool esatto);
        T GetComuneFromCodiceIstat(string codiceIstat);
        T GetComuneFromCodiceCatastale(string codiceCatastale);
        List<T> GetComuniFromProvincia(string provincia);
    }

    /// <summary>Blood pressure readings of a patient.</summary>
    public partial interface IPressioneAdapter<T>
    {
        List<T> GetPressioneByPatient(string idPaziente, DateTime? dataDa, bool recentiPrima);
    }

    /// <summary>Allergies of a patient.</summary>
    public interface IAllergiaAdapter<T>
    {
        List<T> GetAllergieByPatient(string idPaziente, DateTime? dataDa, bool soloEvidenze, bool recentiPrima);
    }

    /// <summary>Intolerances of a patient.</summary>
    public interface IIntolleranzaAdapter<T>
    {
        List<T> GetIntolleranzeByPatient(string idPaziente, DateTime? dataDa, bool soloEvidenze, bool recentiPrima);
    }

    /// <summary>Exemptions of a patient.</summary>
    public interface IEsenzioniPrescrAdapter<T>
    {
        List<T> GetEsenzioniByPatient(string idPaziente, DateTime? dataDa, bool soloValide, bool recentiPrima);
    }

    /// <summary>Drugs.</summary>
    public interface IFarmacoAdapter<T>
    {
        T GetFarmacoByMinsan(string minsan);
    }

    /// <summary>PPIP services.</summary>
    public interface IPpipPrescrAdapter<T>
    {
        T GetPpipByID(Beans.Interface.IIdMw idPaziente, string id);
        List<T> GetPpip(string idPaziente, string idTitolare, string idEsecutore, DateTime? dataDa, DateTime? dataA, List<string> codici, string tipo);
        bool Insert(List<T> ppip, bool insertOnly);
    }

    /// <summary>The nosology.</summary>
    public interface IProblemaAdapter<T>
    {
        List<T> GetProblemByName(string nome, bool contiene, bool ordinaPerNome);
        List<T> GetProblemByICD9generico(string codice);
    }

    /// <summary>SOVP notes of a patient.</summary>
    public partial interface IDescrizioniAdapter<T>
    {
        List<T> GetDescrizioniByPatient(string idPaziente, DateTime? dataDa, string codiceProblema);
    }

    /// <summary>Visits.</summary>
    public interface IVisitaAdapter<T>
    {
        List<T> GetVisiteByPatient(string idUtente, string idPaziente, string tipo, DateTime? dataDa, DateTime? dataA);
    }

    public partial interface IAccertamentoPrescrAdapter<T>
    {
        List<T> GetAccertamenti(string idPaziente, DateTime? dataDa, DateTime? dataRichiesta, List<string> codici, bool escludiFigli, bool soloDaStampare, bool soloRefertati);
        DateTime? GetDataRichiesta(T accertamento);
        DateTime? GetDataEsecuzione(T accertamento);
        bool? GetOrigineSpesaIndotto(string origineSpesa);
    }

    public partial interface ITerapiaAdapter<T>
    {
        List<T> GetTerapieByPatient(string idPaziente, DateTime? dataDa, DateTime? dataA, bool soloContinuative, bool recentiPrima);
        List<T> GetTerapieByPatient(Beans.Interface.IIdMw idPaziente, DateTime? dataDa, DateTime? dataA, bool soloContinuative, bool recentiPrima);
    }

    public partial interface IImpegnativaAdapter<T>
    {
        bool Store(List<T> impegnative, bool insertOnly);
    }

    public partial interface IVaccinoAdapter<T>
    {
        List<T> GetVaccinoByPatient(string idPaziente, DateTime? dataDa, TipoEstrazioneVaccino tipo);
        string GetAtc(T vaccino);
    }

    public partial interface IProblemaPrescrAdapter<T>
    {
        List<T> GetProblemiByPatient(bool soloCerti, string idPaziente, DateTime? dataDa, bool soloEvidenze, bool soloAttivi, bool conIdProblemaMw, bool recentiPrima);
    }

    public partial interface IPatientAdapter<T>
    {
        List<T> SearchPatient(string nome, string cognome, int max, bool escludiRevocati, bool escludiDeceduti, string titolare);
    }
}
