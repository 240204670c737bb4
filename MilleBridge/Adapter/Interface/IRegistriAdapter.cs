using System;
using System.Collections.Generic;
using Beans.Interface;

namespace MilleBridge.Adapter.Interface
{
    /// <summary>Patients' register entries (cart_registri), as called by 165, 221, 210 and 039.</summary>
    public interface IRegistriAdapter<T>
    {
        List<T> GetRegistriByPatient(string idPaziente, DateTime? dataDa);
        List<T> GetRegistroByCodiceRegistro(string numeroRegistro, string idPaziente, string idMedico = null);
        bool Store(List<T> registri, bool insertOnly);
        int Delete(List<T> registri, IIdMw idUtente);
    }
}
