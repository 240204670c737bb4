using System.Collections.Generic;

// Adapter interfaces that MillewinExporter (155) calls.
namespace MilleBridge.Adapter.Interface
{
    /// <summary>The exemption catalogue.</summary>
    public partial interface IEsenzioniAdapter<T>
    {
        List<T> GetAnagraficaEsenzioni();
    }

    /// <summary>The examinations catalogue.</summary>
    public partial interface IAccertamentoAdapter<T>
    {
        List<T> GetAccertamentiNonTranscodificati(string prefissoRegione);
    }
}
