using System.Collections.Generic;
using Beans;

namespace MilleBridge.Adapter.Interface
{
    /// <summary>Requested examinations (cart_accert) of a patient.</summary>
    public partial interface IAccertamentoPrescrAdapter<T>
    {
        T GetAccertamentoByID(string id, string idPaziente);
        int Delete(List<T> accertamenti, IdMwUser user, bool writeStory);
    }

    /// <summary>Therapies (cart_terap) of a patient.</summary>
    public partial interface ITerapiaAdapter<T>
    {
        T GetTerapiaByID(string id, string idPaziente);
        int Delete(List<T> terapie, IdMwUser user, bool writeStory);
    }

    /// <summary>Prescription forms (cart_impegnative) of a patient.</summary>
    public partial interface IImpegnativaAdapter<T>
    {
        T GetImpegnativaByID(string id, string idPaziente);
        int Delete(List<T> impegnative, IdMwUser user, bool writeStory);
    }

    /// <summary>Vaccinations (cart_vaccini) of a patient.</summary>
    public partial interface IVaccinoAdapter<T>
    {
        T GetVaccinoByID(string id, string idPaziente);
    }

    /// <summary>Problems (cart_pazpbl) of a patient.</summary>
    public partial interface IProblemaPrescrAdapter<T>
    {
        T GetProblemaByID(string id, string idPaziente);
    }

    /// <summary>Attachments (cart_immagini) of a patient's clinical elements.</summary>
    public partial interface IAllegatiAdapter<T>
    {
        T GetAllegatoByID(string idPaziente, string id);
        T GetAllegatoByID(string idPaziente, string id, int pagina, TipoAllegato tipo);
        List<T> GetAllegatiByIdElementoClinico(string idPaziente, string idElemento, string riferimento = null);
        List<T> GetAllegatiByIDAccertamento(string idPaziente, string id);
        List<T> GetAllegatiByIdCertificato(string idPaziente, string id);
        List<T> GetAllegatiByIdConcessione(string idPaziente, string id);
        List<T> GetAllegatiByIdDescrizione(string idPaziente, string id);
        List<T> GetAllegatiByIdProblema(string idPaziente, string id);
        List<T> CheckRowid(string idPaziente, string id);
        bool Store(List<T> allegati, bool insertOnly);
        bool UpdateAllegato(T allegato, string rowid, string tabella, int pagina, string annotazione, string userId, bool writeStory);
        int Delete(List<T> allegati, IdMwUser user, bool writeStory);
    }
}
