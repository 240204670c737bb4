/*
 * Defines a catalogue entry linking a middleware service code to an external SISS code with its
 * description, branch, application, maximum quantity and nomenclature code. Static helpers build
 * and search lists of entries. One loader reads a pipe-delimited text file; the other combines
 * Mille transcoding rows with accertamento records and then appends records that have no
 * transcoding. The private transcoding and reflection helpers serve only the database loader.
 * FindItem searches by SISS code, so the order in which a loader adds entries decides which entry
 * a duplicate code resolves to.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Utility;
using System.Xml.Serialization;
using System.Data;
using System.Reflection;
using MilleBridge;
using MilleBridge.DBModel;
using MilleBridge.Adapter;


namespace PCS.Data
{
  public class CatalogoItem
  {



        /// <summary>
        /// Set only by the database loader; entries read from the text file leave it null.
        /// </summary>
        string _cD_PRESTAZIONE_MW;
        public string CD_PRESTAZIONE_MW
        {
            get { return _cD_PRESTAZIONE_MW; }
            set
            {
                _cD_PRESTAZIONE_MW = value;
            }
        }


        /// <summary>
        /// Search key for FindItem. Its value is either the file's first column or a transcoded or
        /// prefix-cut code from the database.
        /// </summary>
        string _cD_PRESTAZIONE_SISS;
        public string CD_PRESTAZIONE_SISS
        {
            get { return _cD_PRESTAZIONE_SISS; }
            set
            {
                _cD_PRESTAZIONE_SISS = value;
            }
        }


        string _dS_PRESTAZIONE_SISS;
        public string DS_PRESTAZIONE_SISS
        {
            get { return _dS_PRESTAZIONE_SISS; }
            set
            {
                _dS_PRESTAZIONE_SISS = value;
            }
        }


        /// <summary>
        /// Filled only by the file loader from the third column; database entries leave it null, as
        /// they do QUANTITA_MAX.
        /// </summary>
        string _cD_APPLICATIVO;
        public string CD_APPLICATIVO
        {
            get { return _cD_APPLICATIVO; }
            set
            {
                _cD_APPLICATIVO = value;
            }
        }


        string _cD_BRANCA;
        public string CD_BRANCA
        {
            get { return _cD_BRANCA; }
            set
            {
                _cD_BRANCA = value;
            }
        }


        string _qUANTITA_MAX;
        public string QUANTITA_MAX
        {
            get { return _qUANTITA_MAX; }
            set
            {
                _qUANTITA_MAX = value;
            }
        }


        string _cD_NOMENCLATORE;
        public string CD_NOMENCLATORE
        {
            get { return _cD_NOMENCLATORE; }
            set
            {
                _cD_NOMENCLATORE = value;
            }
        }

        /// <summary>
        /// Returns the first entry whose SISS code equals the argument exactly (ordinal,
        /// case-sensitive, no trimming), or null if none does. The database loader adds transcoded
        /// entries first, so a code present in both passes resolves to the transcoded entry.
        /// </summary>
        public static CatalogoItem FindItem(List<CatalogoItem> catalogoPrestazioni, string codice_prestazione)
        {

            return catalogoPrestazioni.Find(p => p.CD_PRESTAZIONE_SISS == codice_prestazione);
        }


        /// <summary>
        /// Reads one entry per line, split on '|'. Columns 0, 1, 2, 4, 5 and 6 fill the SISS code,
        /// description, application, branch, quantity and nomenclature; column 3 is ignored. A line
        /// with fewer than seven fields, including an empty line, throws IndexOutOfRangeException
        /// and aborts the whole load.
        /// </summary>
        public static List<CatalogoItem> GetCatalogoPrestazioni(string catalogo_path)
        {
            var catalogoPrestazioni = new List<CatalogoItem>();
            try
            {
                using (StreamReader sr = new StreamReader(catalogo_path))
                {
                    while (!sr.EndOfStream)
                    {
                        var catLine = sr.ReadLine();
                        var split_line = catLine.Split(new char[] { '|' });
                        var prestazione = new CatalogoItem();
                        // Values are stored as read, without trimming, so surrounding blanks
                        // become part of the codes that FindItem compares.
                        prestazione.CD_PRESTAZIONE_SISS = split_line[0];
                        prestazione.DS_PRESTAZIONE_SISS = split_line[1];
                        prestazione.CD_APPLICATIVO = split_line[2];
                        prestazione.CD_BRANCA = split_line[4];
                        prestazione.QUANTITA_MAX = split_line[5];
                        prestazione.CD_NOMENCLATORE = split_line[6];
                        catalogoPrestazioni.Add(prestazione);
                    }
                }
            }
            catch (Exception ex)
            {
                // Callers receive a plain Exception with the original message only; the original
                // type and stack trace are not attached.
                throw new Exception(ex.Message);
            }
            return catalogoPrestazioni;
        }
        /// <summary>
        /// Never returns null. It falls back to the DBF file in the application base directory only
        /// when the database returns null or no rows, and it filters the file's rows with a Select
        /// expression containing the region code. Errors in the fallback are swallowed, keeping
        /// whatever rows were added before the failure.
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
                    string transfile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Encoding.GetString(5, 185, 193, 59, 42, 177, 4));
                    if (File.Exists(transfile))
                    {
                        foreach (DataRow row in ParseDBF.ReadDBF(transfile, false).Select(Encoding.GetString(3, 49, 98, 5, 13, 15) + _codice_regione + Encoding.GetString(73, 144, 217, 146, 143, 140, 60, 135, 100, 178, 247, 40)))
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
        /// Sets each public property named like the lower-cased column, using a case-sensitive
        /// lookup and skipping DBNull values. Strings are right-trimmed first, so "A12  " gives
        /// "A12"; a type mismatch makes SetValue throw.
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
                    if (p.PropertyType == typeof(System.String))
                    {
                        val = ((string)val).TrimEnd();
                    }
                    p.SetValue(item, val, null);
                }
            }
        }


        /// <summary>
        /// Pass one turns each transcoding row into an entry when both codes are non-empty, the
        /// external code lacks the encoded suffix and the accertamento exists. Pass two appends the
        /// records returned for the region prefix, with the prefix length cut from each id.
        /// Exceptions propagate to the caller, except those inside the DBF fallback.
        /// </summary>
        public static List<CatalogoItem> GetCatalogoPrestazioni()
        {
            var catalogoPrestazioni = new List<CatalogoItem>();
            try
            {
                DBConnectionParams _params = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
                var accertamentoAdapter = new AccertamentoAdapter(_params);

                // Kept outside the using block because the prefix lookup after the storage is
                // disposed still needs it.
                string codice_regione = null;

                using (var dbstorage = new MilleDbStorage(_params))
                {
                    codice_regione = dbstorage.GetRecuperaCodiceRegione();
                    if (!string.IsNullOrEmpty(codice_regione))
                        codice_regione = codice_regione.Trim();
                    foreach (var row in GetTranscode(dbstorage, codice_regione))
                    {
                        if (!String.IsNullOrEmpty(row.codice_es) &&
                             !String.IsNullOrEmpty(row.codice_mw) &&
                            !row.codice_es.EndsWith(Encoding.GetString(203, 31, 243, 155)))
                        {
                            var accertamento = accertamentoAdapter.GetAccertamentoByID(row.codice_mw);
                            if (accertamento != null)
                            {
                                var item = new CatalogoItem();
                                item.CD_PRESTAZIONE_MW = row.codice_mw;
                                item.CD_PRESTAZIONE_SISS = row.codice_es;
                                // Extra stripping for one region code. With a non-blank branch,
                                // the trimmed code loses that branch when it begins with it
                                // ("0712" with branch "07" gives "12"), and a non-prefix branch
                                // leaves the code unchanged. With a blank branch, two leading
                                // characters are cut when the trimmed code is longer than two
                                // ("XX345" gives "345").
                                if (codice_regione == Encoding.GetString(103, 226, 183, 41, 120))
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
                                item.DS_PRESTAZIONE_SISS = accertamento.Nome;
                                item.CD_BRANCA = accertamento.BrancaIniziale;
                                item.CD_NOMENCLATORE = accertamento.CodiceAccertamentoNomenclatore;
                                catalogoPrestazioni.Add(item);
                            }
                        }
                    }
                }

                string prefissoRegione = Beans.PrefissiRegione.GetPrefissoRegione(codice_regione);
                //selezionaon tutti gli idAccertamento MW sui quali non è presente una trancodifica
                var accrtamentiNonTranscoficiati = accertamentoAdapter.GetAccertamentiNonTranscodificati(prefissoRegione);
                foreach (var accertamento in accrtamentiNonTranscoficiati)
                {
                    var itemNontranscodificato = new CatalogoItem();
                    itemNontranscodificato.CD_PRESTAZIONE_MW = accertamento.Id;
                    itemNontranscodificato.CD_PRESTAZIONE_SISS = accertamento.Id;
                    // Cut by length only and skipped when the id is not longer than the prefix:
                    // prefix "AB" turns "AB900" into "900" but leaves "AB" whole.
                    if (itemNontranscodificato.CD_PRESTAZIONE_SISS.Length > prefissoRegione.Length)
                    {
                        itemNontranscodificato.CD_PRESTAZIONE_SISS = itemNontranscodificato.CD_PRESTAZIONE_SISS.Substring(prefissoRegione.Length);

                    }
                    // Same branch rule as pass one, applied after the prefix cut and against its
                    // own encoded region constant.
                    if (codice_regione == Encoding.GetString(195, 175, 191, 254, 51))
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
    }
}
