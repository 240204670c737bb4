using System;
using System.Collections.Generic;
using Beans.Interface;

// Adapter members the lifestyle flow screen (160) reads a doctor's examinations through.
namespace MilleBridge.Adapter.Interface
{
    public static class AccertamentoPrescrAdapterExtensions
    {
        /// <summary>As the ten-value form, with the doctor second (an extension, so that calls with a bare null keep the ten-value form).</summary>
        public static List<T> GetAccertamenti<T>(this IAccertamentoPrescrAdapter<T> adapter, List<IIdMw> pazienti, string idMedico, DateTime? dataDa, DateTime? dataA, DateTime? dataRichiesta,
            List<string> codici, bool escludiFigli, bool soloDaStampare, bool soloRefertati, bool soloConAllegati) =>
            adapter.GetAccertamenti(pazienti, dataDa, dataA, dataRichiesta, codici, idMedico, escludiFigli, soloDaStampare, soloRefertati, soloConAllegati);
    }
}
