using System;
using System.Collections.Generic;
using System.Linq;
using Beans;
using MilleBridge.DBModel;
using Npgsql;

namespace MilleBridge.Adapter
{
    public abstract partial class PatientAdapterCore<T>
    {
        /// <summary>
        /// Patients by any of the given lists (a null or empty list does not filter), in care of the
        /// practitioners between <paramref name="dataDa"/> and <paramref name="dataA"/> (chosen by the
        /// end, not revoked nor dead before the start), with that convention; at most
        /// <paramref name="max"/> rows when positive (ordered by code; <paramref name="ordine"/> is not read).
        /// </summary>
        public List<T> GetPatient(List<string> codiciFiscali, List<string> idMedici, List<string> codici, string cognome, string nome,
            DateTime dataDa, DateTime? dataA = null, int max = -1, string ordine = null, Convenzione? convenzione = null)
        {
            var where = new List<string> { "(n.pa_dscelta IS NULL OR n.pa_dscelta <= @a)", "(n.pa_drevoca IS NULL OR n.pa_drevoca > @d)", "(p.decesso IS NULL OR p.decesso > @d)" };
            var pars = new List<NpgsqlParameter> { MilleDbStorage.P("d", dataDa), MilleDbStorage.P("a", dataA ?? dataDa) };
            void Any(string column, string name, List<string> values)
            {
                if (values == null || values.Count == 0) return;
                where.Add(column + " = ANY(@" + name + ")");
                pars.Add(new NpgsqlParameter(name, values.ToArray()));
            }
            Any("p.codice_fiscale", "cf", codiciFiscali);
            Any("n.pa_medi", "m", idMedici);
            Any("p.codice", "c", codici);
            if (cognome != null) { where.Add("p.cognome ILIKE @cog"); pars.Add(MilleDbStorage.P("cog", cognome)); }
            if (nome != null) { where.Add("p.nome ILIKE @nom"); pars.Add(MilleDbStorage.P("nom", nome)); }
            if (convenzione != null) { where.Add("p.pa_convenzione = @conv"); pars.Add(MilleDbStorage.P("conv", Beans.Utils.ConvertConvenzione(convenzione))); }
            var sql = MilleDbStorage.PazientiNos02Select + " WHERE " + string.Join(" AND ", where) + " ORDER BY p.codice" + (max > 0 ? " LIMIT " + max : "");
            return Storage.Query<pazienti_nos02>(sql, pars.ToArray()).Select(r => ToBean(r) as T).ToList();
        }
    }
}
