using System.Linq;
using Beans;
using Comune = Eu.Teltaza.MilleCommons.Beans.Comune;

namespace MilleBridge.Adapter
{
    /// <summary>Address helpers of the patient registry (221 PridaDex builds the patient's residence with them).</summary>
    public static class AddressUtils
    {
        /// <summary>
        /// The municipality by its ISTAT code, else by its exact name (table comuni); when neither is
        /// found, one made of the values given.
        /// </summary>
        public static IComune GetComune(string codiceIstat, string nome, MilleDbStorage storage)
        {
            Comune found = null;
            if (!string.IsNullOrWhiteSpace(codiceIstat))
                found = Load(storage, "codice_istat = @v", codiceIstat.Trim());
            if (found == null && !string.IsNullOrWhiteSpace(nome))
                found = Load(storage, "nome ILIKE @v", nome.Trim());
            return found ?? new Comune { Nome = nome, CodiceIstat = codiceIstat };
        }

        /// <summary>Sets street and house number of the address.</summary>
        public static void setCivicAndAddress(IIndirizzo indirizzo, string civico, string via)
        {
            indirizzo.Via = via?.Trim();
            indirizzo.Numero = civico?.Trim();
        }

        private static Comune Load(MilleDbStorage storage, string where, string value) =>
            storage.Read("SELECT * FROM comuni WHERE " + where + " ORDER BY nome LIMIT 1", r => new Comune
            {
                Nome = r.S("nome"), CodiceIstat = r.S("codice_istat"), CodiceCatastale = r.S("codice_catastale"),
                Provincia = r.S("provincia"), Cap = r.S("cap"), CodiceRegione = r.S("codice_regione"),
            }, MilleDbStorage.P("v", value)).FirstOrDefault();
    }
}
