using System.Collections.Generic;

// Adapter interfaces that GestioneAllegatiLib (172) reads an attachment's clinical element through.
namespace MilleBridge.Adapter.Interface
{
    /// <summary>Certificates (cart_certif) of a patient.</summary>
    public interface ICertificatoAdapter<T>
    {
        T GetCertificatoByID(string id, string idPaziente);
        List<T> GetCertificatiByPatient(string idPaziente);
    }

    /// <summary>Therapy plans (cart_concessioni_pip) of a patient.</summary>
    public interface IPianiTerapeuticiAdapter<T>
    {
        T GetPianoByID(string id, string idPaziente);
        List<T> GetPianiByPatient(string idPaziente);
    }

    /// <summary>Concessions (cart_concessioni_pip) of a patient.</summary>
    public interface IConcessioniAdapter<T>
    {
        T GetConcessioneByID(string id, string idPaziente);
        List<T> GetConcessioniByPatient(string idPaziente);
    }
}

namespace MilleBridge.Adapter.Interface
{
    using System;
    using Beans;
    using Beans.Interface;

    public partial interface IAllegatiAdapter<T>
    {
        List<T> GetAllegati(string idPaziente, string idMedico, string riferimento, List<TipoAllegato> tipi);
        List<T> GetAllegatiByPatient(string idPaziente, string idMedico, List<TipoAllegato> tipi, int limit = 0);
        List<T> GetFascicoli(string idPaziente);
        List<T> GetAllegatiAlPaziente(string idPaziente, bool conPagineSuccessive);
        List<T> GetAllegatiByIndirizzo(string idPaziente, string idMedico, string riferimento, string rowid, string nomeFile);
        List<T> GetAllegatiNonSuCloud(IIdMw idMedico, IIdMw idPaziente, DateTime? dataDa = null, DateTime? dataA = null);
        List<T> CheckRowid(string idPaziente, string id, bool conPagine);
        int UpdateAllegato(T allegato, string rowid, string tabella, int pagina, string annotazione, IIdMw user, bool writeStory);
    }

    public partial interface IDescrizioniAdapter<T>
    {
        T GetDescrizioneByID(string id, string idPaziente);
        List<T> GetDescrizioniByPatient(string idPaziente);
    }

    public partial interface IAccertamentoPrescrAdapter<T>
    {
        List<T> GetAccertamenti(List<IIdMw> pazienti, DateTime? dataDa, DateTime? dataA, DateTime? dataRichiesta, List<string> codici, string idMedico,
            bool escludiFigli, bool soloDaStampare, bool soloRefertati, bool soloConAllegati);
        void AggiungiAllegatoARisultato(IIdMw idPaziente, string idAccertamento, string risultatoPrecedente, IIdMw idUser);
    }

    public partial interface IPatientAdapter<T>
    {
        List<T> GetPatient(List<string> codiciFiscali, List<string> idMedici, List<string> codici, string cognome, string nome,
            DateTime? dataDa, DateTime? dataA, int max, string ordine, Convenzione? convenzione, string stato);
    }
}
