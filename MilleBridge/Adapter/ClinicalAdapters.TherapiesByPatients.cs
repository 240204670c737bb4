using System;
using System.Collections.Generic;
using System.Linq;
using Beans;
using Beans.Interface;

// Adapter members that HealthBook (130) calls: the last prescriptions of a drug a patient asks for again.
namespace MilleBridge.Adapter
{
    public partial class TerapiaAdapter
    {
        /// <summary>The therapies of the patients as the single-patient form gives them, kept to the doctor, exemption, class and drug codes (co_codifa) given; a null filter keeps all.</summary>
        public List<Terapia> GetTerapieByPatient(List<IIdMw> idPazienti, DateTime? dataDa, DateTime? dataA, string idMedico, bool soloContinuative, bool recentiPrima, string codiceEsenzione, string fascia, List<string> codiciFarmaco) =>
            idPazienti.SelectMany(p => GetTerapieByPatient(p, dataDa, dataA, soloContinuative, recentiPrima))
                .Where(t => (idMedico == null || t.IdMedico?.IdStr == idMedico) && (codiceEsenzione == null || t.CodiceEsenzione == codiceEsenzione)
                    && (fascia == null || t.Fascia == fascia) && (codiciFarmaco == null || codiciFarmaco.Contains(t.CodicePa))).ToList();
    }
}
