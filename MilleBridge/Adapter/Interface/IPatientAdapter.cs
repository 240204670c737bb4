using System;
using System.Collections.Generic;
using Beans;

namespace MilleBridge.Adapter.Interface
{
    /// <summary>Patients of the host database as beans of type T.</summary>
    public partial interface IPatientAdapter<T>
    {
        T GetPatientFromId(string id);
        T GetPatientFromCF(string idUser, string codiceFiscale);
        T GetPatientFromCF(string codiceFiscale);
        List<T> GetPatientFromIdUser(string idUser);
        List<T> GetPatientFromIdUser(string idUser, DateTime dataEstrazione);
        bool DeletePatient(string id);
        bool DeletePatient(string id, bool withClinicalData);
    }

    /// <summary>The patient adapter over Beans.IPaziente (PazienteAdapter).</summary>
    public interface IPazienteAdapter : IPatientAdapter<IPaziente>
    {
    }
}
