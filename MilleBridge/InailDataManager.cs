using System;
using System.Collections.Generic;
using System.Linq;
using Beans;
using Utility;

namespace MilleBridge
{
    /// <summary>The lookups of the INAIL certificate (041) in the host database: foreign countries (stati_esteri) and the ASL of a municipality (asl).</summary>
    public class InailDataManager
    {
        private readonly DBConnectionParams _pars;

        public InailDataManager(DBConnectionParams pars)
        {
            _pars = pars;
        }

        public List<NazioneCittadinanza> GetListNazioni()
        {
            using (var storage = new MilleDbStorage(_pars))
                return storage.Read("SELECT * FROM stati_esteri ORDER BY descrizione", r => new NazioneCittadinanza(Convert.ToString(r["codice"]),
                    Convert.ToString(r["codice_belfiore"]), Convert.ToString(r["descrizione"]), Convert.ToString(r["cittadinanza"])));
        }

        /// <summary>The codes of the ASL serving the municipality (ISTAT code).</summary>
        public List<string> GetAslFromIstat(string istat)
        {
            using (var storage = new MilleDbStorage(_pars))
                return storage.Read("SELECT codice FROM asl WHERE istatcomune = @i ORDER BY codice", r => Convert.ToString(r["codice"]), MilleDbStorage.P("i", istat ?? string.Empty));
        }
    }
}
