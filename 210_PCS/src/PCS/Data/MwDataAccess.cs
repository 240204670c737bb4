/*
 * Builds the region's catalogue of services from two sources and returns them as one list.
 * GetCatalogoPrestazioni reads the region code from the database. It then walks the transcoding
 * rows from GetTranscode and keeps those whose MW code resolves to a known accertamento. Finally
 * it appends the accertamenti that the adapter reports as not transcoded for the region prefix.
 * When the database has no transcoding rows, GetTranscode falls back to a transcod.dbf file beside
 * the executable, and SetItemFromRow maps each file row onto an object by property name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using static Utility.ParseDBF;

namespace PCS.Data
{
    class MwDataAccess
    {
        /// <summary>
        /// Transcoded entries come first in the result, followed by the untranscoded ones, each
        /// group in the order its source yields them; any exception reaches the caller and no
        /// partial list is returned.
        /// </summary>
        public static List<CatalogoItem> GetCatalogoPrestazioni()
        {
            List<CatalogoItem> items = new List<CatalogoItem>();

            try
            {
                var params_ = global::Utility.GenericUtils.GetParamsFromMillePs_dsn(global::Utility.GenericUtils.MilleDbCnnString());
                MilleBridge.Adapter.Interface.IAccertamentoAdapter<Beans.Accertamento> accertamentoAdapter = new MilleBridge.Adapter.AccertamentoAdapter(params_);
                string codice_regione = null;

                using (MilleBridge.MilleDbStorage daoStorage = new MilleBridge.MilleDbStorage(params_))
                {
                    // The region code is trimmed because it feeds both the transcoding filter and
                    // the "030" comparisons below, which need an exact match.
                    codice_regione = daoStorage.GetRecuperaCodiceRegione();
                    if (!string.IsNullOrEmpty(codice_regione))
                        codice_regione = codice_regione.Trim();

                    foreach (var transcod in GetTranscode(daoStorage, codice_regione))
                    {
                        if (string.IsNullOrEmpty(transcod.codice_es) || string.IsNullOrEmpty(transcod.codice_mw) || transcod.codice_es.EndsWith("XX"))
                            continue;

                        var accertamento = accertamentoAdapter.GetAccertamentoByID(transcod.codice_mw);
                        if (accertamento == null) continue;

                        CatalogoItem item = new CatalogoItem();
                        item.CD_PRESTAZIONE_MW = transcod.codice_mw;
                        item.CD_PRESTAZIONE_SISS = transcod.codice_es;

                        // Only for region code "030" is the SISS code shortened. When both the
                        // branca and the code are present, a leading branca is removed: branca
                        // "26" and code "2689.7" give "89.7", while a code that does not start
                        // with the branca stays unchanged. Without a branca, the first two
                        // characters are dropped when the trimmed code is longer than two
                        // characters, so "2689.7" also becomes "89.7".
                        if (codice_regione == "030")
                        {
                            if (!string.IsNullOrWhiteSpace(accertamento.BrancaIniziale) && !string.IsNullOrWhiteSpace(item.CD_PRESTAZIONE_SISS))
                            {
                                string codicePrestazioneMW = item.CD_PRESTAZIONE_SISS.Trim(), branca = accertamento.BrancaIniziale.Trim();

                                if (codicePrestazioneMW.StartsWith(branca))
                                    item.CD_PRESTAZIONE_SISS = codicePrestazioneMW.Substring(branca.Length);
                            }
                            else
                            {
                                if (!string.IsNullOrWhiteSpace(item.CD_PRESTAZIONE_SISS) && item.CD_PRESTAZIONE_SISS.Trim().Length > 2)
                                    item.CD_PRESTAZIONE_SISS = item.CD_PRESTAZIONE_SISS.Trim().Substring(2);
                            }
                        }

                        item.DS_PRESTAZIONE_SISS = accertamento.Nome;
                        item.CD_BRANCA = accertamento.BrancaIniziale;
                        item.CD_NOMENCLATORE = accertamento.CodiceAccertamentoNomenclatore;

                        items.Add(item);
                    }
                }

                // The prefix is looked up after the storage is disposed; the second pass needs
                // only the adapter, which was built from the same connection parameters.
                string prefisso = Beans.PrefissiRegione.GetPrefissoRegione(codice_regione);

                foreach (Beans.Accertamento accertamento in accertamentoAdapter.GetAccertamentiNonTranscodificati(prefisso))
                {
                    CatalogoItem item = new CatalogoItem();
                    item.CD_PRESTAZIONE_MW = accertamento.Id;
                    item.CD_PRESTAZIONE_SISS = accertamento.Id;

                    // The prefix is stripped by length without checking that the text matches,
                    // e.g. a three-character prefix and Id "ABC1234" give "1234"; an Id no longer
                    // than the prefix is kept whole.
                    if (item.CD_PRESTAZIONE_SISS.Length > prefisso.Length)
                        item.CD_PRESTAZIONE_SISS = item.CD_PRESTAZIONE_SISS.Substring(prefisso.Length);

                    // The region "030" shortening here is the same as in the first pass, applied
                    // after the prefix has been removed.
                    if (codice_regione == "030")
                    {
                        if (!string.IsNullOrWhiteSpace(accertamento.BrancaIniziale) && !string.IsNullOrWhiteSpace(item.CD_PRESTAZIONE_SISS))
                        {
                            string codicePrestazioneMW = item.CD_PRESTAZIONE_SISS.Trim(), branca = accertamento.BrancaIniziale.Trim();

                            if (codicePrestazioneMW.StartsWith(branca))
                                item.CD_PRESTAZIONE_SISS = codicePrestazioneMW.Substring(branca.Length);
                        }
                        else
                        {
                            if (!string.IsNullOrWhiteSpace(item.CD_PRESTAZIONE_SISS) && item.CD_PRESTAZIONE_SISS.Trim().Length > 2)
                                item.CD_PRESTAZIONE_SISS = item.CD_PRESTAZIONE_SISS.Trim().Substring(2);
                        }
                    }

                    item.DS_PRESTAZIONE_SISS = accertamento.Nome;
                    item.CD_NOMENCLATORE = accertamento.CodiceAccertamentoNomenclatore;
                    item.CD_BRANCA = accertamento.BrancaIniziale;

                    items.Add(item);
                }
            }
            catch
            {
                throw;
            }

            return items;
        }

        /// <summary>
        /// Returns a list that is never null. An empty database result triggers the file fallback,
        /// and any failure there is swallowed, so the caller simply receives an empty list.
        /// </summary>
        static List<MilleBridge.DBModel.transcod> GetTranscode(MilleBridge.MilleDbStorage daoStorage, string codiceRegione)
        {
            List<MilleBridge.DBModel.transcod> lista = daoStorage.GetTranscode(codiceRegione);
            if (lista == null) lista = new List<MilleBridge.DBModel.transcod>();

            if (lista.Count == 0)
            {
                try
                {
                    string paths = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "transcod.dbf");
                    if (File.Exists(paths))
                    {
                        DataTable records = ReadDBF(paths, false);
                        // Rows are selected by a tipo_cod built from the region code: "030" gives
                        // 'REF_030000', and a null region gives 'REF_000'.
                        DataRow[] rows = records.Select($"tipo_cod = 'REF_{codiceRegione}000'");

                        foreach (var row in rows)
                        {
                            var record = SetItemFromRow<MilleBridge.DBModel.transcod>(row);

                            lista.Add(record);
                        }
                    }
                }
                catch { }
            }

            return lista;
        }

        /// <summary>
        /// Matches each column to a public property named as the lower-cased column name, so
        /// properties must be declared in lower case. Unmatched columns and DBNull values leave the
        /// property at its default, and string values lose their trailing padding.
        /// </summary>
        private static T SetItemFromRow<T>(DataRow row) where T : new()
        {
            T item = new T();

            foreach (DataColumn column in row.Table.Columns)
            {
                var prop = item.GetType().GetProperty(column.ColumnName.ToLowerInvariant());

                if (prop != null && row[column] != DBNull.Value)
                {
                    object value = row[column];

                    if (prop.PropertyType == typeof(string))
                        value = ((string)value).TrimEnd();

                    prop.SetValue(item, value, null);
                }
            }

            return item;
        }
    }
}
