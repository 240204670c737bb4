using System.Collections.Generic;
using System.Linq;
using Beans;
using MilleBridge.Adapter.Abstract;
using MilleBridge.Adapter.Interface;
using Utility;

// Adapters that MillewinExporter (155) calls.
namespace MilleBridge.Adapter
{
    /// <summary>The exemption catalogue (table esenzioni).</summary>
    public partial class EsenzioniAdapter : AbstractAdapter, IEsenzioniAdapter<IEsenzioneBase>
    {
        public EsenzioniAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        public List<IEsenzioneBase> GetAnagraficaEsenzioni() =>
            Storage.Query<EsenzioneBase>("SELECT codice, numero, nome, sigla FROM esenzioni ORDER BY codice").Cast<IEsenzioneBase>().ToList();
    }

    /// <summary>The examinations catalogue (tab_acc).</summary>
    public partial class AccertamentoAdapter : AbstractAdapter, IAccertamentoAdapter<Accertamento>
    {
        public AccertamentoAdapter(DBConnectionParams connectionParams) : base(connectionParams) { }

        /// <summary>The catalogue examinations (tab_acc) whose code has the region's prefix and no transcoding, each as an Accertamento whose Id is the code.</summary>
        public List<Accertamento> GetAccertamentiNonTranscodificati(string prefissoRegione) =>
            Storage.Read("SELECT rowid, descrizione FROM tab_acc WHERE rowid LIKE @p || '%' AND rowid NOT IN (SELECT codice_mw FROM transcod) ORDER BY rowid",
                r => new Accertamento { Id = r["rowid"] as string, CodiceAccertamento = r["rowid"] as string, Nome = r["descrizione"] as string },
                MilleDbStorage.P("p", prefissoRegione ?? string.Empty));
    }
}
