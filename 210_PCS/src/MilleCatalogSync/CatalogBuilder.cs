/*
 * Builds the service catalogue from the Mille database in two passes. It first reads the region
 * code and the transcoding rows, taken from the database or, when the database returns none, from
 * a DBF file in the application base directory. Each usable row becomes a CatalogoItem filled from
 * its accertamento record. It then appends the records that GetAccertamentiNonTranscodificati
 * returns for the region prefix. Transcoded items therefore precede the others in the returned
 * list, and both passes apply the same branch-stripping rule for one region code.
 */
using MilleBridge;
using MilleBridge.Adapter;
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Utility;
using PCS.Data;
using MilleBridge.DBModel;

namespace MilleCatalogSync
{

    internal class CatalogBuilder
    {
        public static List<PCS.Data.CatalogoItem> BuildMilleCatalog()
        {
            var catalogoPrestazioni = new List<PCS.Data.CatalogoItem>();
            try
            {
                // One set of parameters feeds both the adapter and the storage object, so both
                // read the same database.
                DBConnectionParams _params = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
                var accertamentoAdapter = new AccertamentoAdapter(_params);

                // Declared outside the using block because the second pass still needs it after
                // the storage object has been disposed.
                string codice_regione = null;

                using (var dbstorage = new MilleDbStorage(_params))
                {
                    codice_regione = dbstorage.GetRecuperaCodiceRegione();
                    if (!string.IsNullOrEmpty(codice_regione))
                        codice_regione = codice_regione.Trim();
                    foreach (var row in GetTranscode(dbstorage, codice_regione))
                    {
                        // A row yields no item if either code is null or empty, or if the external
                        // code ends with the encoded suffix.
                        if (!String.IsNullOrEmpty(row.codice_es) &&
                             !String.IsNullOrEmpty(row.codice_mw) &&
                            !row.codice_es.EndsWith(Encoding.GetString(150, 170, 120, 23)))
                        {
                            // Rows whose MW code has no accertamento record (null) are dropped
                            // without notice.
                            var accertamento = accertamentoAdapter.GetAccertamentoByID(row.codice_mw);
                            if (accertamento != null)
                            {
                                var item = new PCS.Data.CatalogoItem();
                                item.CD_PRESTAZIONE_MW = row.codice_mw;
                                item.CD_PRESTAZIONE_SISS = row.codice_es;
                                // For this region the SISS code is cut further. If BrancaIniziale
                                // is non-blank and the trimmed code starts with it, the branch is
                                // removed, so "05897" with branch "05" gives "897". A branch that
                                // is not a prefix leaves the code untouched and untrimmed. Only a
                                // blank branch triggers the fallback, which drops two leading
                                // characters when the trimmed code is longer than two: "AB1234"
                                // gives "1234", while "AB" stays.
                                if (codice_regione == Encoding.GetString(71, 143, 87, 132, 90))
                                {
                                    if (!string.IsNullOrWhiteSpace(accertamento.BrancaIniziale) &&
                                        !string.IsNullOrWhiteSpace(item.CD_PRESTAZIONE_SISS))
                                    {
                                        string cds = item.CD_PRESTAZIONE_SISS.Trim();
                                        string bs = accertamento.BrancaIniziale.Trim();
                                        if (cds.StartsWith(bs))
                                        {
                                            item.CD_PRESTAZIONE_SISS = cds.Substring(bs.Length);
                                        }
                                    }
                                    else if (!string.IsNullOrWhiteSpace(item.CD_PRESTAZIONE_SISS) &&
                                        item.CD_PRESTAZIONE_SISS.Trim().Length > 2)
                                    {
                                        item.CD_PRESTAZIONE_SISS = item.CD_PRESTAZIONE_SISS.Trim().Substring(2);
                                    }
                                }
                                // These three values always come from the accertamento; the branch
                                // is stored untrimmed even though a trimmed copy was used above.
                                item.DS_PRESTAZIONE_SISS = accertamento.Nome;
                                item.CD_BRANCA = accertamento.BrancaIniziale;
                                item.CD_NOMENCLATORE = accertamento.CodiceAccertamentoNomenclatore;
                                catalogoPrestazioni.Add(item);
                            }
                        }
                    }
                }

                // The prefix both selects the records for the second pass and sets how many
                // leading characters are cut from each id.
                string prefissoRegione = Beans.PrefissiRegione.GetPrefissoRegione(codice_regione);
                //selezionaon tutti gli idAccertamento MW sui quali non è presente una trancodifica
                var accrtamentiNonTranscoficiati = accertamentoAdapter.GetAccertamentiNonTranscodificati(prefissoRegione);
                foreach (var accertamento in accrtamentiNonTranscoficiati)
                {
                    var itemNontranscodificato = new PCS.Data.CatalogoItem();
                    itemNontranscodificato.CD_PRESTAZIONE_MW = accertamento.Id;
                    itemNontranscodificato.CD_PRESTAZIONE_SISS = accertamento.Id;
                    // The cut goes by length only, without checking the prefix text, and is
                    // skipped when the id is not longer than the prefix: with a two-character
                    // prefix "XY0101" becomes "0101", while "XY" stays whole.
                    if (itemNontranscodificato.CD_PRESTAZIONE_SISS.Length > prefissoRegione.Length)
                    {
                        itemNontranscodificato.CD_PRESTAZIONE_SISS = itemNontranscodificato.CD_PRESTAZIONE_SISS.Substring(prefissoRegione.Length);

                    }
                    // Same branch rule as the first pass, applied after the prefix cut and against
                    // its own encoded region constant.
                    if (codice_regione == Encoding.GetString(176, 93, 51, 20, 110))
                    {
                        if (!string.IsNullOrWhiteSpace(accertamento.BrancaIniziale) &&
        !string.IsNullOrWhiteSpace(itemNontranscodificato.CD_PRESTAZIONE_SISS))
                        {
                            string cds = itemNontranscodificato.CD_PRESTAZIONE_SISS.Trim();
                            string bs = accertamento.BrancaIniziale.Trim();
                            if (cds.StartsWith(bs))
                            {
                                itemNontranscodificato.CD_PRESTAZIONE_SISS = cds.Substring(bs.Length);
                            }
                        }
                        else if (!string.IsNullOrWhiteSpace(itemNontranscodificato.CD_PRESTAZIONE_SISS) &&
                            itemNontranscodificato.CD_PRESTAZIONE_SISS.Trim().Length > 2)
                        {
                            itemNontranscodificato.CD_PRESTAZIONE_SISS = itemNontranscodificato.CD_PRESTAZIONE_SISS.Trim().Substring(2);
                        }
                    }
                    itemNontranscodificato.DS_PRESTAZIONE_SISS = accertamento.Nome;
                    itemNontranscodificato.CD_NOMENCLATORE = accertamento.CodiceAccertamentoNomenclatore;
                    itemNontranscodificato.CD_BRANCA = accertamento.BrancaIniziale;
                    catalogoPrestazioni.Add(itemNontranscodificato);
                }
            }
            catch
            {
                throw;
            }
            return catalogoPrestazioni;
        }

        /// <summary>
        /// Never returns null. The database is asked first, and the DBF file is read only when the
        /// database yields null or no rows. The file's rows are filtered with a DataTable.Select
        /// expression built around the region code. Any failure in the fallback is swallowed,
        /// leaving the list empty or holding only the rows mapped before the failure.
        /// </summary>
        private static List<transcod> GetTranscode(MilleDbStorage dbstorage, string _codice_regione)
        {
            List<transcod> lista_transcodifiche = dbstorage.GetTranscode(_codice_regione);
            if (lista_transcodifiche == null) 
                lista_transcodifiche = new List<transcod>();
            
            if (lista_transcodifiche.Count == 0)
            {
                try
                {
                    string transfile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Encoding.GetString(3, 186, 133, 128, 145, 255, 198));
                    if (File.Exists(transfile))
                    {
                        foreach (DataRow row in ParseDBF.ReadDBF(transfile, false).Select(Encoding.GetString(150, 206, 51, 176, 71) + _codice_regione + Encoding.GetString(20, 78, 151, 78, 57, 72, 112, 85, 89, 129, 200, 12)))
                        {
                            transcod eitem = CreateItemFromRow<transcod>(row);
                            lista_transcodifiche.Add(eitem);
                        }
                    }
                }
                catch
                {
                }
            }
            return lista_transcodifiche;
        }


        private static T CreateItemFromRow<T>(DataRow row) where T : new()
        {
            // create a new object
            T item = new T();

            // set the item
            SetItemFromRow(item, row);

            // return 
            return item;
        }

        /// <summary>
        /// Copies each column into the public property named like the column in lower case.
        /// GetProperty matches names case-sensitively, so the target needs lower-case properties
        /// such as codice_es. Columns without a property, and DBNull values, are skipped.
        /// </summary>
        private static void SetItemFromRow<T>(T item, DataRow row) where T : new()
        {
            // go through each column
            foreach (DataColumn c in row.Table.Columns)
            {
                // find the property for the column
                PropertyInfo p = item.GetType().GetProperty(c.ColumnName.ToLowerInvariant());

                // if exists, set the value
                if ((p != null) && (row[c] != DBNull.Value))
                {
                    var val = row[c];
                    // Trailing blanks are removed, so "123   " becomes "123"; leading blanks stay.
                    if (p.PropertyType == typeof(System.String))
                    {
                        val = ((string)val).TrimEnd();
                    }
                    // No conversion is attempted, so SetValue throws when the column's runtime
                    // type differs from the property type.
                    p.SetValue(item, val, null);
                }
            }
        }





    }
}
