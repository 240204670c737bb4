using System;
using System.Collections.Generic;
using Beans.Interface;

// Adapter members that HealthBook (130) calls: the last prescriptions of a drug a patient asks for again.
namespace MilleBridge.Adapter.Interface
{
    public partial interface ITerapiaAdapter<T>
    {
        List<T> GetTerapieByPatient(List<IIdMw> idPazienti, DateTime? dataDa, DateTime? dataA, string idMedico, bool soloContinuative, bool recentiPrima, string codiceEsenzione, string fascia, List<string> codiciFarmaco);
    }
}
