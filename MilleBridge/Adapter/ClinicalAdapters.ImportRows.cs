using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Beans;
using MilleBridge.DBModel;

// Adapter members that MilleImporter (117) calls. GetDbModel adds an element's row to the rows
// gathered by table (the row type is the key); Insert writes the adapter's own table's rows.
namespace MilleBridge.Adapter
{
    public partial class AccertamentoPrescrAdapter
    {
        public void GetDbModel(Accertamento a, Dictionary<Type, IList> dbModel)
        {
            DbModel.Add(dbModel, new cart_accert
            {
                rowid = a.Id, codice = a.IdPazienteMw?.IdStr ?? a.IdPaziente, userid = a.IdMedico?.IdStr, ac_code = a.CodiceAccertamento,
                ac_des = a.Nome, ac_mem = a.Risultato, ac_val = a.ValoreBreve, cod_ese = a.CodiceEsenzione, stampato = a.Stampato == true ? "S" : null,
                data_open = a.DataEsecuzione ?? DateTime.Now, data_richiesta = a.DataRichiesta, data_upd = DateTime.Now, time_last = DateTime.Now,
            });
        }

        /// <summary>Writes (inserts or replaces by rowid) the cart_accert rows gathered; false when there are none.</summary>
        public bool Insert(Dictionary<Type, IList> dbModel) => DbModel.Save(Storage, dbModel, typeof(cart_accert));
    }

    public partial class VaccinoAdapter
    {
        /// <summary>Writes the vaccinations (inserted, or replacing the row of the same rowid) in one transaction.</summary>
        public bool Insert(List<Vaccino> vaccini)
        {
            return Storage.SaveBeans(vaccini.Select(v => new cart_vaccini
            {
                rowid = v.Id, codice = v.IdPazienteMw?.IdStr ?? v.IdPaziente, userid = v.IdMedico?.IdStr, va_code = v.CodiceVaccino, va_tipo = v.Nome,
                co_codifa = v.CodiceCodifa, co_des = v.Descrizione, lotto = v.Lotto, dose = v.Dose, va_note = v.Note,
                fatto_io = Utils.LuogoEsecuzioneVaccinoToString(v.Luogo, v.FornitoDaAsl), flag_reazioni_avverse = v.FlagReazioniAvverse,
                va_data = v.DataEsecuzione, va_scad = v.DataScadenza, data_open = DateTime.Now, data_upd = DateTime.Now, time_last = DateTime.Now,
            }).ToList());
        }
    }

    public partial class AllegatiAdapter
    {
        public void GetDbModel(Allegato a, Dictionary<Type, IList> dbModel) => DbModel.Add(dbModel, a);

        /// <summary>Writes the attachments gathered (replacing rows of the same key); false when there are none.</summary>
        public bool Insert(Dictionary<Type, IList> dbModel) =>
            dbModel.TryGetValue(typeof(Allegato), out var rows) && rows.Count > 0 && Store(rows.Cast<Allegato>().ToList(), false);
    }

    internal static class DbModel
    {
        public static void Add(Dictionary<Type, IList> dbModel, object row)
        {
            if (!dbModel.TryGetValue(row.GetType(), out var rows))
                dbModel[row.GetType()] = rows = new List<object>();
            rows.Add(row);
        }

        public static bool Save(MilleDbStorage storage, Dictionary<Type, IList> dbModel, Type table) =>
            dbModel.TryGetValue(table, out var rows) && rows.Count > 0 && storage.SaveBeans(rows);
    }
}
