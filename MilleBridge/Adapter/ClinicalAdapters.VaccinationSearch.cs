using System;
using System.Collections.Generic;
using System.Linq;
using Beans;
using MilleBridge.DBModel;
using Beans.Interface;
using Npgsql;

// Adapter member that Lanvedor.AVACS (020) and the ACN flows (045) call.
namespace MilleBridge.Adapter
{
    public partial class VaccinoAdapter
    {
        /// <summary>
        /// Vaccinations of the patients given (all when null) recorded by the user (any when null),
        /// done (or, when not done, opened) between the dates, of the codes given (vaccine or product
        /// code, all when null) and none of the excluded ones. The kind: Eseguiti/Eseguiti_Vuoti/Pregresse
        /// only the done ones, DaFare/Rimanenti only those still to do, any other all.
        /// </summary>
        public List<Vaccino> GetVaccini(List<IIdMw> pazienti, string idUtente, DateTime? dataDa, List<string> codici, DateTime? dataA, TipoEstrazioneVaccino tipo, List<string> codiciEsclusi)
        {
            var sql = "SELECT * FROM cart_vaccini WHERE (@tutti OR codice = ANY(@ids)) AND (@u::text IS NULL OR userid = @u)" +
                      " AND (@da::timestamp IS NULL OR coalesce(va_data, data_open) >= @da) AND (@a::timestamp IS NULL OR coalesce(va_data, data_open) <= @a)" +
                      " AND (@tutticod OR va_code = ANY(@codici) OR co_codifa = ANY(@codici)) AND NOT (coalesce(va_code, '') = ANY(@esclusi) OR coalesce(co_codifa, '') = ANY(@esclusi))";
            if (tipo == TipoEstrazioneVaccino.Eseguiti || tipo == TipoEstrazioneVaccino.Eseguiti_Vuoti || tipo == TipoEstrazioneVaccino.Pregresse)
                sql += " AND va_data IS NOT NULL";
            else if (tipo == TipoEstrazioneVaccino.DaFare || tipo == TipoEstrazioneVaccino.Rimanenti)
                sql += " AND va_data IS NULL";
            return Storage.Query<cart_vaccini>(sql + " ORDER BY coalesce(va_data, data_open), rowid",
                MilleDbStorage.P("tutti", pazienti == null), PerPaziente.Ids(pazienti), MilleDbStorage.P("u", idUtente), MilleDbStorage.P("da", dataDa), MilleDbStorage.P("a", dataA),
                MilleDbStorage.P("tutticod", codici == null), PerPaziente.Codes(codici), new NpgsqlParameter("esclusi", (codiciEsclusi ?? new List<string>()).ToArray()))
                .Select(ToBean).ToList();
        }
    }
}
