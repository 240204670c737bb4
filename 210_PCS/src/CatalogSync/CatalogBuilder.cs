/*
 * Builds a list of catalog items from two sources. The first is transcode rows that pair an
 * external code with a middleware code, each resolved to an accertamento through an adapter. The
 * second is accertamenti the adapter reports as not transcoded for the region's prefix. Transcodes
 * are read from the database for the region code, with a DBF file beside the executable used when
 * the query returns none. For one particular region code, each item's external code is shortened
 * further by stripping the branch prefix or two leading characters.
 */
namespace CatalogSync {
    internal class CatalogBuilder {
        /// <summary>
        /// The adapter and the storage share connection parameters derived from the configured DSN
        /// string. The storage is disposed before the second pass, which needs only the adapter.
        /// </summary>
        public static System.Collections.Generic.List<PCS.Data.CatalogoItem> BuildCatalog() {
            System.Collections.Generic.List<PCS.Data.CatalogoItem> items = new System.Collections.Generic.List<PCS.Data.CatalogoItem> ();
            try {
                Utility.DBConnectionParams connectionParams = Utility.GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString());
                MilleBridge.Adapter.Interface.IAccertamentoAdapter<Beans.Accertamento> accertamentoAdapter = new MilleBridge.Adapter.AccertamentoAdapter (connectionParams);
                string codiceRegione = null;
                string prefissoRegione;
                using (MilleBridge.MilleDbStorage storage = new MilleBridge.MilleDbStorage (connectionParams)) {
                    // The region code selects the transcodes and later the prefix. If storage
                    // returns null it stays null and is passed on unchanged.
                    codiceRegione = storage.GetRecuperaCodiceRegione();
                    if (!string.IsNullOrEmpty(codiceRegione)) {
                        codiceRegione = codiceRegione.Trim();
                    }
                    foreach (MilleBridge.DBModel.transcod transcode in LoadTranscodes (storage, codiceRegione)) {
                        // Rows are skipped if either code is missing or if the external code ends
                        // with the decoded suffix. A middleware code with no matching accertamento
                        // also yields no item.
                        if (!string.IsNullOrEmpty (transcode.codice_es) && !string.IsNullOrEmpty (transcode.codice_mw) && !transcode.codice_es.EndsWith (Decoding.StringDecoder.rlKfunCwvv (2021575005 >> 3 ^ 252680573))) {
                            Beans.Accertamento accertamento = accertamentoAdapter.GetAccertamentoByID (transcode.codice_mw);
                            if (accertamento != null) {
                                PCS.Data.CatalogoItem item = new PCS.Data.CatalogoItem ();
                                item.CD_PRESTAZIONE_MW = transcode.codice_mw;
                                item.CD_PRESTAZIONE_SISS = transcode.codice_es;
                                // For this region, the branch is stripped from the front of the
                                // trimmed external code when both are present: code "ABC123" with
                                // branch "ABC" becomes "123". A code that does not start with the
                                // branch stays unchanged and untrimmed. When the branch is blank,
                                // the first two characters are dropped only if more than two
                                // remain, so "XY45" becomes "45".
                                if (codiceRegione == Decoding.StringDecoder.rlKfunCwvv (-1732527969 ^ -1732526405)) {
                                    if (!string.IsNullOrWhiteSpace (accertamento.BrancaIniziale) && !string.IsNullOrWhiteSpace (item.CD_PRESTAZIONE_SISS)) {
                                        string codice = item.CD_PRESTAZIONE_SISS.Trim();
                                        string branca = accertamento.BrancaIniziale.Trim();
                                        if (codice.StartsWith(branca)) {
                                            item.CD_PRESTAZIONE_SISS = codice.Substring(branca.Length);
                                        }
                                    }
                                    else if (!string.IsNullOrWhiteSpace(item.CD_PRESTAZIONE_SISS) && item.CD_PRESTAZIONE_SISS.Trim().Length > 2) {
                                        item.CD_PRESTAZIONE_SISS = item.CD_PRESTAZIONE_SISS.Trim().Substring(2);
                                    }
                                }
                                item.DS_PRESTAZIONE_SISS = accertamento.Nome;
                                item.CD_BRANCA = accertamento.BrancaIniziale;
                                item.CD_NOMENCLATORE = accertamento.CodiceAccertamentoNomenclatore;
                                items.Add (item);
                            }
                        }
                    }
                }
                prefissoRegione = Beans.PrefissiRegione.GetPrefissoRegione(codiceRegione);
                foreach (Beans.Accertamento nonTranscodificato in accertamentoAdapter.GetAccertamentiNonTranscodificati (prefissoRegione)) {
                    PCS.Data.CatalogoItem extraItem = new PCS.Data.CatalogoItem ();
                    extraItem.CD_PRESTAZIONE_MW = nonTranscodificato.Id;
                    extraItem.CD_PRESTAZIONE_SISS = nonTranscodificato.Id;
                    // The prefix is removed by length alone, without checking that the Id starts
                    // with it. An Id no longer than the prefix is kept whole. With prefix "R1",
                    // the Id "R1X9" gives "X9".
                    if (extraItem.CD_PRESTAZIONE_SISS.Length > prefissoRegione.Length) {
                        extraItem.CD_PRESTAZIONE_SISS = extraItem.CD_PRESTAZIONE_SISS.Substring (prefissoRegione.Length);
                    }
                    // The same branch or two-character rule as the first pass applies here, after
                    // the prefix has been removed.
                    if (codiceRegione == Decoding.StringDecoder.rlKfunCwvv (1675191231 >> 1 ^ 837597179)) {
                        if (!string.IsNullOrWhiteSpace (nonTranscodificato.BrancaIniziale) && !string.IsNullOrWhiteSpace (extraItem.CD_PRESTAZIONE_SISS)) {
                            string codice = extraItem.CD_PRESTAZIONE_SISS.Trim();
                            string branca = nonTranscodificato.BrancaIniziale.Trim();
                            if (codice.StartsWith(branca)) {
                                extraItem.CD_PRESTAZIONE_SISS = codice.Substring(branca.Length);
                            }
                        }
                        else if (!string.IsNullOrWhiteSpace(extraItem.CD_PRESTAZIONE_SISS) && extraItem.CD_PRESTAZIONE_SISS.Trim().Length > 2) {
                            extraItem.CD_PRESTAZIONE_SISS = extraItem.CD_PRESTAZIONE_SISS.Trim().Substring(2);
                        }
                    }
                    extraItem.DS_PRESTAZIONE_SISS = nonTranscodificato.Nome;
                    extraItem.CD_NOMENCLATORE = nonTranscodificato.CodiceAccertamentoNomenclatore;
                    extraItem.CD_BRANCA = nonTranscodificato.BrancaIniziale;
                    items.Add (extraItem);
                }
            }
            catch {
                throw;
            }
            return items;
        }
        /// <summary>
        /// Returns the database transcodes for the region, or rows from the DBF file when the
        /// database has none. A null result from storage is treated as an empty list.
        /// </summary>
        private static System.Collections.Generic.List<MilleBridge.DBModel.transcod> LoadTranscodes(MilleBridge.MilleDbStorage storage, string codiceRegione) {
            System.Collections.Generic.List<MilleBridge.DBModel.transcod> transcodes = storage.GetTranscode (codiceRegione);
            if (transcodes == null) {
                transcodes = new System.Collections.Generic.List<MilleBridge.DBModel.transcod> ();
            }
            if (transcodes.Count == 0) {
                // Any failure while reading, filtering or mapping the file is swallowed. Rows
                // added before the failure are kept.
                try {
                    string path = System.IO.Path.Combine (System.AppDomain.CurrentDomain.BaseDirectory, Decoding.StringDecoder.rlKfunCwvv (~257470236 ^ -257486659));
                    if (System.IO.File.Exists (path)) {
                        // Single quotes are doubled so the region code can sit inside a quoted
                        // DataTable.Select literal. A null region code concatenates as an empty
                        // string.
                        string filterValue = codiceRegione == null ? null : codiceRegione.Replace ("'", "''");
                        foreach (System.Data.DataRow dataRow in Utility.ParseDBF.ReadDBF (path, false).Select (Decoding.StringDecoder.rlKfunCwvv (798190682 >> 4 ^ 49903295) + filterValue + Decoding.StringDecoder.rlKfunCwvv (1373709117 ^ 1373725603))) {
                            MilleBridge.DBModel.transcod transcode = MapRow<MilleBridge.DBModel.transcod>(dataRow);
                            transcodes.Add (transcode);
                        }
                    }
                }
                catch {
                }
            }
            return transcodes;
        }
        /// <summary>
        /// Creates a T and copies each non-null column value into the property named after that
        /// column.
        /// </summary>
        private static T MapRow<T>(System.Data.DataRow row) where T : new() {
            T result = System.Activator.CreateInstance<T>();
            foreach (System.Data.DataColumn column in row.Table.Columns) {
                // The lookup uses the lower-cased column name with the default case-sensitive
                // match, so only lowercase-named properties are filled.
                System.Reflection.PropertyInfo property = result.GetType ().GetProperty (column.ColumnName.ToLowerInvariant ());
                if (property != null && row[column] != System.DBNull.Value) {
                    object value = row[column];
                    if (property.PropertyType == typeof(string)) {
                        // An empty char array makes TrimEnd remove trailing whitespace, which
                        // strips the space padding of DBF character fields.
                        value = ((string)value).TrimEnd (System.Array.Empty<char>());
                    }
                    // SetValue throws if the column's value type is not assignable to the property
                    // type.
                    property.SetValue (result, value, null);
                }
            }
            return result;
        }
    }
}
