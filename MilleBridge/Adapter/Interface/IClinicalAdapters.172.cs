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
