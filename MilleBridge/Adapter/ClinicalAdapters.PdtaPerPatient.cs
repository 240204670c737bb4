using System;
using System.Collections.Generic;
using System.Linq;
using Beans;
using Beans.Interface;
using MilleBridge.DBModel;
using Npgsql;

// Adapter members that IXRIVEX (042) reads the PDTA data of many patients through: one query for all
// the patients given, the rows handed back per patient under the caller's own identifiers.
namespace MilleBridge.Adapter
{
    internal static class PerPaziente
    {
        internal static NpgsqlParameter Ids(List<IIdMw> pazienti) => new NpgsqlParameter("ids", (pazienti ?? new List<IIdMw>()).Select(p => p.IdStr).ToArray());

        internal static NpgsqlParameter Codes(List<string> codici) => new NpgsqlParameter("codici", (codici ?? new List<string>()).ToArray());

        internal static Dictionary<IIdMw, List<T>> Group<T>(List<IIdMw> pazienti, IEnumerable<T> rows, Func<T, string> idPaziente)
        {
            var ret = new Dictionary<IIdMw, List<T>>();
            foreach (var g in rows.GroupBy(idPaziente))
            {
                var key = pazienti.FirstOrDefault(p => p.IdStr == g.Key);
                if (key != null)
                    ret[key] = g.ToList();
            }
            return ret;
        }
    }

    public partial class AccertamentoPrescrAdapter
    {
        /// <summary>The latest examination of each code per patient between the dates; with <paramref name="soloRefertati"/> only those with a result.</summary>
        public Dictionary<IIdMw, List<Accertamento>> GetLastAccertamentoPerPaziente(List<IIdMw> pazienti, List<string> codici, DateTime dataDa, DateTime dataA, bool soloRefertati) =>
            PerPaziente.Group(pazienti, Storage.Query<cart_accert>("SELECT DISTINCT ON (codice, ac_code) * FROM cart_accert WHERE codice = ANY(@ids) AND ac_code = ANY(@codici)" +
                " AND data_open BETWEEN @da AND @a" + (soloRefertati ? " AND coalesce(ac_mem, ac_val, '') <> ''" : "") + " ORDER BY codice, ac_code, data_open DESC",
                PerPaziente.Ids(pazienti), PerPaziente.Codes(codici), MilleDbStorage.P("da", dataDa), MilleDbStorage.P("a", dataA)).Select(Registrato), a => a.IdPaziente);

        /// <summary>The examinations of those codes the doctor (userid) opened between the dates, any patient.</summary>
        public List<Accertamento> GetAccertamentiFromMedico(string idMedico, List<string> codici, DateTime dataDa, DateTime dataA) =>
            Storage.Query<cart_accert>("SELECT * FROM cart_accert WHERE userid = @u AND ac_code = ANY(@codici) AND data_open BETWEEN @da AND @a ORDER BY data_open, rowid",
                MilleDbStorage.P("u", idMedico), PerPaziente.Codes(codici), MilleDbStorage.P("da", dataDa), MilleDbStorage.P("a", dataA)).Select(Registrato).ToList();

        private Accertamento Registrato(cart_accert r)
        {
            var a = ToBean(r);
            a.DataRegistrazione = r.data_open;
            return a;
        }
    }

    public partial class ProblemaPrescrAdapter
    {
        /// <summary>The problems with one of the ICD-9 codes opened by <paramref name="dataA"/>; with <paramref name="soloAttivi"/> only those still open.</summary>
        public Dictionary<IIdMw, List<Problema>> GetProblemiPazienteDaICD9(List<IIdMw> pazienti, List<string> codiciIcd9, DateTime dataA, bool soloAttivi) =>
            PerPaziente.Group(pazienti, Storage.Query<cart_pazpbl>("SELECT * FROM cart_pazpbl WHERE codice = ANY(@ids) AND cp_code = ANY(@codici) AND data_open <= @a" +
                (soloAttivi ? " AND data_close IS NULL" : "") + " ORDER BY data_open, rowid", PerPaziente.Ids(pazienti), PerPaziente.Codes(codiciIcd9), MilleDbStorage.P("a", dataA))
                .Select(r =>
                {
                    var p = ToBean(r);
                    p.Icd9 = r.cp_code;
                    p.IdPazienteMw = PatientId(r.codice);
                    return p;
                }), p => p.IdPaziente);
    }

    public partial class TerapiaAdapter
    {
        /// <summary>The therapies prescribed between the dates whose drug's ATC (farmaci by MINSAN) starts with one of the codes of either list.</summary>
        public Dictionary<IIdMw, List<Terapia>> GetTerapiePazienteDaATC(List<IIdMw> pazienti, List<string> codiciAtc, List<string> codiciAttribuiti, DateTime dataDa, DateTime dataA)
        {
            var codici = (codiciAtc ?? new List<string>()).Concat(codiciAttribuiti ?? new List<string>()).Select(c => c + "%").ToList();
            var rows = Storage.Read("SELECT t.rowid, f.atc FROM cart_terap t JOIN farmaci f ON f.minsan = t.co_codifa WHERE t.codice = ANY(@ids) AND f.atc LIKE ANY(@codici)" +
                " AND t.data_open BETWEEN @da AND @a", r => Tuple.Create(Convert.ToString(r["rowid"]), Convert.ToString(r["atc"])),
                PerPaziente.Ids(pazienti), PerPaziente.Codes(codici), MilleDbStorage.P("da", dataDa), MilleDbStorage.P("a", dataA)).ToDictionary(x => x.Item1, x => x.Item2);
            return PerPaziente.Group(pazienti, Storage.Query<cart_terap>("SELECT * FROM cart_terap WHERE rowid = ANY(@r) ORDER BY data_open, rowid", new NpgsqlParameter("r", rows.Keys.ToArray()))
                .Select(r =>
                {
                    var t = ToBean(r);
                    t.CodiceMinsan = r.co_codifa;
                    t.ATC = new ATCcode { CodiceAtc = rows[r.rowid] };
                    return t;
                }), t => t.IdPaziente);
        }
    }

    public partial class VaccinoAdapter
    {
        /// <summary>The vaccinations with one of the codes (vaccine or product code) done between the dates.</summary>
        public Dictionary<IIdMw, List<Vaccino>> GetVacciniEffettuatiDaCodice(List<IIdMw> pazienti, List<string> codici, DateTime dataDa, DateTime dataA) =>
            PerPaziente.Group(pazienti, Storage.Query<cart_vaccini>("SELECT * FROM cart_vaccini WHERE codice = ANY(@ids) AND (va_code = ANY(@codici) OR co_codifa = ANY(@codici))" +
                " AND va_data BETWEEN @da AND @a ORDER BY va_data, rowid", PerPaziente.Ids(pazienti), PerPaziente.Codes(codici), MilleDbStorage.P("da", dataDa), MilleDbStorage.P("a", dataA))
                .Select(r =>
                {
                    var v = ToBean(r);
                    v.DataRegistrazione = r.va_data;
                    return v;
                }), v => v.IdPaziente);
    }

    public partial class PressioneAdapter
    {
        /// <summary>The readings between the dates that carry each value asked for (maximum, minimum, heart rate).</summary>
        public Dictionary<IIdMw, List<MisurePressione>> GetPressInPeriodo(List<IIdMw> pazienti, DateTime dataDa, DateTime dataA, bool conMassima, bool conMinima, bool conFrequenza, bool recentiPrima) =>
            PerPaziente.Group(pazienti, Storage.Read("SELECT * FROM cart_press WHERE codice = ANY(@ids) AND data_open BETWEEN @da AND @a" +
                (conMassima ? " AND coalesce(p_max, '') <> ''" : "") + (conMinima ? " AND coalesce(p_min, '') <> ''" : "") + (conFrequenza ? " AND frequenza IS NOT NULL" : "") +
                " ORDER BY data_open " + (recentiPrima ? "DESC" : "ASC") + ", rowid", r => new MisurePressione
                {
                    Id = r.S("rowid"), IdPazienteMw = r.Paz(), IdMedico = r.Med(), Massima = r.S("p_max"), Minima = r.S("p_min"), FrequenzaCardiaca = r.S("frequenza"),
                    Nota = r.S("p_terap"), DataEsecuzione = r.D("data_open"), DataAggiornamento = r.D("data_upd"),
                }, PerPaziente.Ids(pazienti), MilleDbStorage.P("da", dataDa), MilleDbStorage.P("a", dataA)), m => m.IdPaziente);
    }
}
