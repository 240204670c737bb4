/*
 * Imports vaccination records from a delimited text file into the database for the logged-in
 * doctor. The constructor loads code mappings from the stored settings and from
 * ImportVacciniObdalin.xml, then reads risk categories through the native millecab.dll.
 * ElaboraFile reads the file into csvTable and calls parsingCsvDataTable, which checks each row
 * against the database and the mappings and hands a sorted report table to the form through
 * LinkTable. AcquisisciDati then walks that table and calls InsertVaccino for each selected row,
 * which writes a cart_vaccini row plus a cart_virtual row holding the external id that the
 * duplicate check looks for. Progress and messages go back through pForm.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Runtime.InteropServices;
using System.Data;
using Beans;
using Beans.Interface;
using Elvetia.SqlFilter.Criterion;
using Elvetia.SqlFilter;
using System.Xml.Linq;
using Utility;
using MilleBridge.DBModel;
using log4net;
using Microsoft.VisualBasic.FileIO;
using System.Data.Common;

namespace ImportVacciniObdalin
{
    /// <summary>
    /// Holds state shared across calls: the mappings and caches filled by the constructor and
    /// parsingCsvDataTable are read by AcquisisciDati, so one instance must run ElaboraFile before
    /// AcquisisciDati.
    /// </summary>
    class VacciniImporter
    {
        /// <summary>
        /// Raw file rows, one string column per key of Constants.Instance.diColonneCsv; rebuilt on
        /// every ElaboraFile call.
        /// </summary>
        DataTable csvTable;
        /// <summary>
        /// Checked rows with mapped codes, selection flag, status and message; after sorting, this
        /// is the table handed to the form.
        /// </summary>
        DataTable reportTable;

        /// <summary>
        /// Connection parameters built from the DSN string; used for _dbStorage and for the
        /// cart_virtual and drug adapters.
        /// </summary>
        DBConnectionParams _connMaster;
        MilleBridge.MilleDbStorage _dbStorage = null;
        
        private IUser medicoLoggato;
        protected frmImport pForm;
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger("ImportVacciniObdalin", "ImportVacciniObdalinLogger");

        #region MillecabWrapper

        [DllImport("millecab.dll",
      CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern unsafe sbyte* millecab_get_item_string(string parametro, int tipo, string valore);
        [DllImport("millecab.dll",
           CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern int millecab_row_count(string nometabella);

        #endregion

        /// <summary>
        /// Campaign mapping from the file's codice_es to (codice_mw, descr); the first entry read
        /// for a key is kept.
        /// </summary>
        Dictionary<string, Tuple<string, string>> transcod_CVA = new Dictionary<string, Tuple<string, string>>();
        /// <summary>
        /// Category mapping with the same shape as transcod_CVA, read from the CODICE_CATEGORIA
        /// section.
        /// </summary>
        Dictionary<string, Tuple<string, string>> transcod_CAT = new Dictionary<string, Tuple<string, string>>();
       
        /// <summary>
        /// Maps a codice_mw found by IsTranscod to entries formatted as id_categoria|nome.
        /// </summary>
        Dictionary<string, List<string>> categorie_rischio = new Dictionary<string, List<string>>();
        
        /// <summary>
        /// Cache of drug names by AIC code, already cut to 30 characters; an entry is empty when
        /// the lookup found nothing.
        /// </summary>
        Dictionary<string, string> descrizioni_farmaci = new Dictionary<string, string>();

        /// <summary>
        /// Patients found during parsingCsvDataTable, keyed by fiscal code, so AcquisisciDati can
        /// skip the search; cleared at the start of every check pass.
        /// </summary>
        Dictionary<string, MilleBridge.DBModel.pazienti_nos02> di_pazienti_nos02 = new Dictionary<string, MilleBridge.DBModel.pazienti_nos02>();

        /// <summary>
        /// Must run once the form can take InfoElab and Report calls, since ReadTranscods and the
        /// category loop report through pForm.
        /// </summary>
        public unsafe VacciniImporter(IUser _medicologgato, frmImport parentForm)
        {
            pForm = parentForm;
            _connMaster = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
            
            _dbStorage = new MilleBridge.MilleDbStorage(_connMaster);
            medicoLoggato = _medicologgato;

            // Settings come first and the XML file second; ReadTranscods keeps the first entry for
            // each codice_es, so a code found in the stored settings wins over the same code in
            // ImportVacciniObdalin.xml.
            if (Properties.Settings.Default.Properties.Cast<SettingsProperty>().Any(prop => prop.Name == "transcod"))
            {
                string transcode = (string)Properties.Settings.Default["transcod"];
                if (!string.IsNullOrEmpty(transcode))
                {
                    var documentTranscode = XDocument.Parse(transcode);
                    this.ReadTranscods(documentTranscode);
                }
            }

            if (File.Exists("ImportVacciniObdalin.xml"))
            {
                var documentTransco1 = XDocument.Load("ImportVacciniObdalin.xml");
                this.ReadTranscods(documentTransco1);
            }

            int i = 0;

            string v_nome = string.Empty;
            string v_id_categoria = string.Empty;
            string v_lista_codici_vaccino = string.Empty;
            string v_lista_escluse = string.Empty;
            string v_lista_incluse = string.Empty;
            int count = 0;

            try
            {

                Report("Lettura categorie di rischio Millewin ");
                // The row count bounds the index loop below; each field is then read by table
                // name, row index and column name.
                count = millecab_row_count("vaccini_categorie_rischio");

                while (i <= count)
                {
                    // millecab returns a pointer to a null-terminated ANSI string, which new
                    // string(sbyte*) turns into a managed string.
                    v_nome = new string(millecab_get_item_string("vaccini_categorie_rischio", i, "nome"));
                    v_lista_escluse = new string(millecab_get_item_string("vaccini_categorie_rischio", i, "lista_regioni_escluse"));
                    v_lista_incluse = new string(millecab_get_item_string("vaccini_categorie_rischio", i, "lista_regioni_incluse"));
                    v_id_categoria = new string(millecab_get_item_string("vaccini_categorie_rischio", i, "id_categoria"));
                    logger.Debug(string.Format(" nome {0} id {3} incluse {1}  escluse {2} ", v_nome, v_lista_incluse, v_lista_escluse, v_id_categoria));

                    // A category is skipped when its excluded-region list contains 070, or when
                    // its included-region list is non-empty and lacks 070. Example: incluse empty
                    // and escluse 010 passes; incluse 010 is rejected.
                    if (!(!string.IsNullOrEmpty(v_lista_escluse) && v_lista_escluse.Contains("070")))
                    {
                        if (!(!string.IsNullOrEmpty(v_lista_incluse) && !v_lista_incluse.Contains("070")))
                        {
                            v_lista_codici_vaccino = new string(millecab_get_item_string("vaccini_categorie_rischio", i, "lista_codici_vaccino"));
                            // Only categories whose vaccine code list contains a mapped codice_mw
                            // are kept.
                            string vaccino_presente = IsTranscod(v_lista_codici_vaccino);
                            if (!string.IsNullOrEmpty(vaccino_presente))
                            {
                                string mess = string.Format("{0} nome [{1}] categoria[{2}] lista_codici[{3}]", i, v_nome, v_id_categoria, v_lista_codici_vaccino);

                                logger.Debug(mess);
                                Report(mess);
                                Report(mess);

                                if (!categorie_rischio.ContainsKey(vaccino_presente))
                                {
                                    categorie_rischio.Add(vaccino_presente, new List<string>());
                                }
                                // Several categories can collect under the same vaccine code.
                                categorie_rischio[vaccino_presente].Add(v_id_categoria + "|" + v_nome);
                            }
                        }
                    }
                    ++i;
                }
            }
            catch (Exception e1)
            {
                throw e1;
            }
        }

        // Restituisce il primo codice trovato
        private string IsTranscod(string lista_codici_vaccino)
        {
            // Matching is a substring test against codice_mw (Item1), not codice_es, so a code
            // contained in a longer one also matches, and which match comes first follows the
            // dictionary's enumeration order. Example: list FLU,COV with a codice_mw of COV
            // returns COV.
            foreach (Tuple<string, string> transco in transcod_CVA.Values)
            {
                if (lista_codici_vaccino.Contains(transco.Item1))
                {
                    return transco.Item1;
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Reads two sections: transcod elements whose codice attribute is CODICE_CAMPAGNA feed
        /// transcod_CVA, and those with CODICE_CATEGORIA feed transcod_CAT; each transco child
        /// supplies codice_es as the key and (codice_mw, descr) as the value. Existing keys are
        /// left alone, so of two calls the first document wins.
        /// </summary>
        private void ReadTranscods(XDocument documento)
        {
            pForm.InfoElab("Lettura transcodifiche");
            try
            {
                Report("Lettura transcodifiche vaccini");
                foreach (var transco in documento.Descendants("transcod").Where(el => (string)el.Attribute("codice") == "CODICE_CAMPAGNA").Descendants("transco").Select(el => el))
                {
                    string codice_es = (string)transco.Attribute("codice_es");
                    string codice_mw = (string)transco.Attribute("codice_mw");
                    string descr = (string)transco.Attribute("descr");
                    // A transco without codice_es gives a null key, which makes ContainsKey throw;
                    // the empty catch then ends reading of this document and keeps the entries
                    // added so far.
                    if (!transcod_CVA.ContainsKey(codice_es))
                    {
                        string mess = string.Format(" codice_es {0} codice_mw {1} descr {2}", codice_es, codice_mw, descr);
                        logger.Debug(mess);
                        Report(mess);
                        transcod_CVA.Add(codice_es, new Tuple<string, string>(codice_mw, descr));
                    }
                }

                Report("Lettura transcodifiche categorie");
                foreach (var transco in documento.Descendants("transcod").Where(el => (string)el.Attribute("codice") == "CODICE_CATEGORIA").Descendants("transco").Select(el => el))
                {
                    string codice_es = (string)transco.Attribute("codice_es");
                    string codice_mw = (string)transco.Attribute("codice_mw");
                    string descr = (string)transco.Attribute("descr");
                    if (!transcod_CAT.ContainsKey(codice_es))
                    {
                        string mess = string.Format(" codice_es {0} codice_mw {1} descr {2}", codice_es, codice_mw, descr);
                        logger.Debug(mess);
                        Report(mess);
                        transcod_CAT.Add(codice_es, new Tuple<string, string>(codice_mw, descr));
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Works on the table the form received from LinkTable, using the columns written by
        /// parsingCsvDataTable, where cod_vaccino and cod_categoria already hold mapped codes. Only
        /// rows with selezione true are written; a row whose patient cannot be found is logged and
        /// left unchanged.
        /// </summary>
        internal void AcquisisciDati(DataTable dt)
        {
            int rowcount = dt.Rows.Count;
            for (int i = 0; i < rowcount; i++)
            {
                pForm.InfoElab(string.Format("Acquisizione riga {0} di {1}", i + 1, rowcount));
                if ((bool)dt.Rows[i]["selezione"])
                {
                    string id = (string)dt.Rows[i]["id"];
                    string cf_assistito = (string)dt.Rows[i]["cf_assistito"];
                    MilleBridge.DBModel.pazienti_nos02 paziente_nos002 = null;
                    // Reuses the patient cached during the check pass; otherwise searches again by
                    // fiscal code and the logged doctor's id.
                    if (di_pazienti_nos02.ContainsKey(cf_assistito))
                    {
                        paziente_nos002 = di_pazienti_nos02[cf_assistito];
                    }
                    if (paziente_nos002 == null)
                    {
                        string idcodStr = medicoLoggato.IdMw.IdStr;
                        List<ICriterion> criteri = new List<ICriterion>();
                        ICriterion criterion1 = Restrictions.Eq("codice_fiscale", DbType.String, cf_assistito);
                        ICriterion criterion5 = Restrictions.Eq("pa_medi", DbType.String, idcodStr);
                        criteri.Add(criterion1);
                        criteri.Add(criterion5);
                        ICriterion andCriterion = Restrictions.And(criteri.ToArray());

                        // Ricerca paziente
                        List<MilleBridge.DBModel.pazienti_nos02> paziente_list = _dbStorage.SearchPatient(andCriterion, -1);
                        foreach (MilleBridge.DBModel.pazienti_nos02 paziente in paziente_list)
                        {
                            // The query already filters on pa_medi; this loop keeps the first
                            // record whose pa_medi matches exactly.
                            if (idcodStr.Equals(paziente.pa_medi))
                            {
                                paziente_nos002 = paziente;
                                break;
                            }
                        }
                    }
                    if (paziente_nos002 == null)
                    {
                        string mess = string.Format("Paziente di codice {0} non trovato per il medico {1}", cf_assistito, medicoLoggato.CodiceFiscale);
                        logger.Error(mess);
                    }
                    else
                    {
                        string cat_codice = (string)dt.Rows[i]["cod_categoria"];
                        string data = (string)dt.Rows[i]["data_vacc"];
                        string lotto = (string)dt.Rows[i]["lotto"];
                        string scadenza = (string)dt.Rows[i]["scadenza"];
                        string aic = (string)dt.Rows[i]["aic"];
                        string codice_vaccino = (string)dt.Rows[i]["cod_vaccino"];
                        string vaccino = (string)dt.Rows[i]["descr_vaccino"];

                        // Item1 becomes va_code and Item2 va_tipo in InsertVaccino.
                        Tuple<string, string> vaccmw = new Tuple<string, string>(codice_vaccino, vaccino);
                        string result = this.InsertVaccino(paziente_nos002, id, vaccmw, data, lotto, scadenza, aic, cat_codice);
                        // InsertVaccino returns an empty string on success, so any text is shown
                        // as the row's error.
                        if (!string.IsNullOrEmpty(result))
                        {
                            string cond = "Errore inserimento :" + result;
                            dt.Rows[i]["descr condizione"] = cond;
                        }
                        else
                        {
                            dt.Rows[i]["importato"] = "true";
                            dt.Rows[i]["descr condizione"] = "Riga acquisita";
                        }

                        string mess = string.Format("Inserimento di vaccino con id_univoco {0} ", id);
                        logger.Debug(mess);
                        this.Report(mess);

                    }

                }

            }

            // The REFRESH text makes the form repaint the grid instead of showing a progress
            // label.
            pForm.InfoElab("REFRESH");
        }

        /// <summary>
        /// Reads the file in two passes with TextFieldParser: the first counts the leading lines to
        /// skip, the second loads the remaining records into csvTable and then runs the checks,
        /// which replace the grid content.
        /// </summary>
        internal void ElaboraFile(string filenamepath)
        {
            string mess1 = "Lettura del file " + filenamepath;
            pForm.InfoElab(mess1);
            this.Report(mess1);
            logger.Debug(mess1);
            string delimiter = ";";
            // The delimiter is chosen from the first line only: any comma there selects comma,
            // otherwise semicolon is used.
            if (File.ReadLines(filenamepath).First().Any(x => x == ','))
            {
                delimiter = ",";
            }
            // Counts the lines before the first data row, starting at 1 for the line that is
            // always skipped.
            int rowheading = 1;
            // Passo 1 : verifica righe di intestazione 
            using (TextFieldParser textFieldParser = new TextFieldParser(filenamepath))
            {

                textFieldParser.CommentTokens = new string[] { "#" };
                textFieldParser.SetDelimiters(new string[] { delimiter });
                textFieldParser.HasFieldsEnclosedInQuotes = true;

                //identifico le intestazioni
                for (int c = 1; c <= 1; c++)
                {
                    // The first line is skipped without parsing, here and in the second pass.
                    textFieldParser.ReadLine();
                }
                bool loop = true;
                while (loop)
                {
                    string[] fields = textFieldParser.ReadFields();
                    string contatore = fields[0];
                    // A data row has at least 10 fields, a non-empty sixth field and a first field
                    // other than N.; any other record adds one heading line. Example: a title
                    // line, then a row starting N., then data gives rowheading 2, so the second
                    // pass skips two lines and its first ReadFields returns the data row.
                    if (fields.Length >= 10 && (!string.IsNullOrEmpty(fields[5]) && !contatore.Equals("N.")))
                    {
                        loop = false;
                    }
                    else
                    {
                        rowheading++;
                    }
                }
            }
            // Passo 2 : lettura dati 
            using (TextFieldParser textFieldParser = new TextFieldParser(filenamepath))
            {

                textFieldParser.CommentTokens = new string[] { "#" };
                textFieldParser.SetDelimiters(new string[] { delimiter });
                textFieldParser.HasFieldsEnclosedInQuotes = true;

                //identifico le intestazioni
                for (int l = 1; l <= rowheading; l++)
                {
                    textFieldParser.ReadLine();
                }
                csvTable = createCsvDataTable();
                int riga = 1;

                while (!textFieldParser.EndOfData)
                {
                    pForm.InfoElab(string.Format("Fase iniziale :letta riga {0} dal file", riga++));

                    DataRow row = csvTable.NewRow();
                    string[] fields = textFieldParser.ReadFields();
                    // Each column name maps to a field position in
                    // Constants.Instance.diColonneCsv; a record with fewer fields than a mapped
                    // position throws IndexOutOfRangeException.
                    foreach (string k in Constants.Instance.diColonneCsv.Keys)
                    {
                        row[k] = fields[Constants.Instance.diColonneCsv[k]];
                    }
                    csvTable.Rows.Add(row);
                }
                logger.Debug(string.Format(String.Format(" Lette {0} righe ", csvTable.Rows.Count)));
                // Parsing 
                // Controlli validità parametri
                parsingCsvDataTable();
            }
        }

        /// <summary>
        /// Checks every csvTable row and writes one report row for each. A failed check sets
        /// selezione false and puts its message into condizionimess; when several fail, the last
        /// message is kept. Doctor and patient lookups are cached per fiscal code for the pass, but
        /// only successful ones, so a failing code is looked up again on each row.
        /// </summary>
        private void parsingCsvDataTable()
        {
            pForm.InfoElab("Controlli sui dati");
            Dictionary<string, string> cfmedico_userids = new Dictionary<string, string>();
            Dictionary<string, string> cfpaziente_idpazs = new Dictionary<string, string>();
            bool selezione = true;
            bool importato = false;
            // Creazione DataTableReport
            reportTable = createReportDataTable();
            int rowcount = 1;
            di_pazienti_nos02.Clear();
            foreach (DataRow row in csvTable.Rows)
            {
                pForm.InfoElab(string.Format("Fase controllo dati di riga {0} su {1} ", rowcount++, csvTable.Rows.Count));
                selezione = true;
                string cf_medico = (string)row["cf_medico"];
                string cf_assistito = (string)row["cf_assistito"];
                string cod_campagna = (string)row["cod_campagna"];
                string condizionimess = string.Format(" Letta riga : cfpaziente {0}  cf medico {1} cod vac {2}  ", cf_assistito, cf_medico, cod_campagna);
                logger.Debug(condizionimess);
                this.Report(condizionimess);
                condizionimess = string.Empty;

                // Controlli Dati

                // Controlli cf_medico
                if (!cfmedico_userids.ContainsKey(cf_medico))
                {

                    // Ricerca medico
                    MilleBridge.DBModel.users medico = _dbStorage.LoadUserInfoByCF(cf_medico);
                    // The file's doctor must exist and be the logged user; rows for any other
                    // doctor cannot be selected.
                    if (medico == null)
                    {
                        condizionimess = string.Format("Medico di codice {0} non esiste in db milleps ", cf_medico);
                        logger.Error(condizionimess);
                        this.Report(condizionimess);
                        selezione = false;
                    }
                    else if (!medicoLoggato.IdMw.IdStr.Equals(medico.userid))
                    {
                        condizionimess = string.Format("Medico di codice {0} diverso da utente corrente : riga non acquisibile ", cf_medico);
                        logger.Error(condizionimess);
                        this.Report(condizionimess);
                        selezione = false;
                    }
                    else
                    {
                        cfmedico_userids.Add(cf_medico, medico.userid);
                    }
                }
                // Patients are searched only among those assigned to the logged doctor through
                // pa_medi, whatever cf_medico the row holds.
                if (!cfpaziente_idpazs.ContainsKey(cf_assistito))
                {
                    string idcodStr = medicoLoggato.IdMw.IdStr;
                    List<ICriterion> criteri = new List<ICriterion>();
                    ICriterion criterion1 = Restrictions.Eq("codice_fiscale", DbType.String, cf_assistito);
                    ICriterion criterion5 = Restrictions.Eq("pa_medi", DbType.String, idcodStr);
                    criteri.Add(criterion1);
                    criteri.Add(criterion5);
                    ICriterion andCriterion = Restrictions.And(criteri.ToArray());

                    MilleBridge.DBModel.pazienti_nos02 paziente_nos002 = null;
                    if (di_pazienti_nos02.ContainsKey(cf_assistito))
                    {
                        paziente_nos002 = di_pazienti_nos02[cf_assistito];
                    }

                    if (paziente_nos002 == null)
                    {
                        // Ricerca paziente
                        List<MilleBridge.DBModel.pazienti_nos02> paziente_list = _dbStorage.SearchPatient(andCriterion, -1);
                        foreach (MilleBridge.DBModel.pazienti_nos02 paziente in paziente_list)
                        {
                            if (idcodStr.Equals(paziente.pa_medi))
                            {
                                paziente_nos002 = paziente;
                                logger.Debug("trovato paziente " + paziente.codice);
                                break;
                            }
                        }
                    }
                    if (paziente_nos002 == null)
                    {
                        condizionimess = string.Format("Paziente di codice {0} non esiste per il medico {1}", cf_assistito, cf_medico);
                        logger.Error(condizionimess);
                        this.Report(condizionimess);
                        selezione = false;
                    }
                    else
                    {
                        cfpaziente_idpazs.Add(cf_assistito, paziente_nos002.codice);
                        di_pazienti_nos02.Add(cf_assistito, paziente_nos002);
                    }
                }

                string cod_vac_code = "";
                string cod_vac_des = "";

                // An unmapped campaign code leaves cod_vaccino and descr_vaccino empty in the
                // report.
                if (!transcod_CVA.ContainsKey(cod_campagna))
                {
                    condizionimess = string.Format("Codice Campagna vaccinale {0} non definita ", cod_campagna);
                    logger.Error(condizionimess);
                    this.Report(condizionimess);
                    selezione = false;
                }
                else
                {

                    Tuple<string, string> mw_vaccino = transcod_CVA[cod_campagna];
                    cod_vac_code = mw_vaccino.Item1;
                    cod_vac_des = mw_vaccino.Item2;
                }
                // LA CHIAVE DEVE ESSERE UNIVOCA E NON VARIA TRA ESECUZIONI SUCCESSIVE DEL SOFTWARE  
                string id_vax = (string)row["id"];
                // Looks for a cart_virtual row with virtual_id vaccino, item_id id_vaccino_esterno
                // and this id as value, which is what InsertVaccino writes; a hit marks the row
                // imported and unselectable, so running the same file again does not insert it
                // twice.
                List<cart_virtual> id_vaccini = new MilleBridge.CartVirtualAdapter(_connMaster).GetValoreFromId(_dbStorage, "vaccino", "id_vaccino_esterno", "", "", id_vax);
                if (0 < id_vaccini.Count)
                {
                    condizionimess = string.Format("id Univoco vaccinazione {0} già importato ", id_vax);
                    logger.Error(condizionimess);
                    this.Report(condizionimess);
                    selezione = false;
                    importato = true;
                }
                else
                {
                    importato = false;
                }
                string codice_cat = (string)row["cod_categoria"];
                string cat_id = "";


                // An empty category code is accepted and stays empty; a non-empty one must be
                // mapped and is then replaced by its codice_mw and description.
                if (!string.IsNullOrEmpty(codice_cat))
                {
                    // Test di correttezza della categoria fornita
                    if (!transcod_CAT.ContainsKey(codice_cat))
                    {
                        condizionimess = string.Format("Non trovata trascodifica categoria {0}", codice_cat);
                        logger.Debug(condizionimess);
                        this.Report(condizionimess);
                        selezione = false;
                    }
                    else
                    {
                        Tuple<string, string> mw_categoria = transcod_CAT[codice_cat];
                        codice_cat = mw_categoria.Item1;
                        cat_id = mw_categoria.Item2;
                    }
                }

                // Only the presence of the date is checked here; its format is parsed in
                // InsertVaccino.
                if (String.IsNullOrEmpty((string)row["data_vacc"]))
                {
                    condizionimess = string.Format("Data vaccinazione non valorizzata");
                    logger.Debug(condizionimess);
                    this.Report(condizionimess);
                    selezione = false;
                }

                string lotto = (string)row["lotto"];
                string scadenza = (string)row["scadenza"];
                string aic = (string)row["aic"];

                // Registrazione dati per report
                DataRow rowReport = reportTable.NewRow();
                rowReport["nome"] = row["nome"];
                rowReport["cognome"] = row["cognome"];
                rowReport["cf_assistito"] = row["cf_assistito"];
                rowReport["data_vacc"] = row["data_vacc"];
                rowReport["lotto"] = row["lotto"];
                rowReport["scadenza"] = row["scadenza"];
                rowReport["aic"] = row["aic"];
                rowReport["id"] = row["id"];
                rowReport["cod_categoria"] = codice_cat;
                rowReport["descr_categoria"] = cat_id;
                rowReport["cod_vaccino"] = cod_vac_code;
                rowReport["descr_vaccino"] = cod_vac_des;
                rowReport["selezione"] = selezione;
                rowReport["descr condizione"] = condizionimess;
                rowReport["importato"] = importato;
                string stato = "A";
                if (importato)
                {
                    stato = "I";
                }
                else if (condizionimess.Length > 0)
                {
                    stato = "E";
                }
                rowReport["stato"] = stato;
                reportTable.Rows.Add(rowReport);
            }
            reportTable.DefaultView.Sort = "stato,cognome,nome";
            // ToTable copies the sorted view into a new table, so the form and AcquisisciDati see
            // rows in that order.
            reportTable = reportTable.DefaultView.ToTable();
            pForm.LinkTable(reportTable);
        }

        /// <summary>
        /// Appends a line break and forwards to the form, which logs the text.
        /// </summary>
        private void Report(string msg)
        {
            pForm.Report(msg + Environment.NewLine);
        }

        /// <summary>
        /// Writes the vaccination row and then the cart_virtual row that records id_univoco. It
        /// returns an empty string on success or an error message. The two saves are not in
        /// one transaction, and if the first save returns false, an error message is returned
        /// and the second row is not written.
        /// </summary>
        private string InsertVaccino(MilleBridge.DBModel.pazienti_nos02 paziente_nos002, string id_univoco, Tuple<string, string> mw_vaccino, string data_vaccinazione, string lotto, string data_scadenza, string aic, string codice_mw_categoria)
        {
            var error = string.Empty;
            string last_rowid = string.Empty;
            try
            {
                string scadenza_data = "";
                MilleBridge.DBModel.cart_vaccini cartella_vaccino = new MilleBridge.DBModel.cart_vaccini();
                cartella_vaccino.va_code = mw_vaccino.Item1;
                cartella_vaccino.va_tipo = mw_vaccino.Item2;
                int giorno;
                int mese;
                int anno;
                // Dates are read by position as dd?mm?yy or dd?mm?yyyy: day from 0-1, month from
                // 3-4, year from 6 with two digits when the string is 8 long. Example: 05/03/21
                // gives 5 March 2021 once the under-40 rule adds 2000. A part that fails to parse
                // stays 0, so the DateTime constructor throws and the catch returns its message.
                int.TryParse(data_vaccinazione.Substring(0, 2), out giorno);
                int.TryParse(data_vaccinazione.Substring(3, 2), out mese);
                int lendata = 4;
                if (data_vaccinazione.Length == 8)
                {
                    lendata = 2;
                }
                int.TryParse(data_vaccinazione.Substring(6, lendata), out anno);
                if (anno < 40)
                {
                    anno = 2000 + anno;
                }
                cartella_vaccino.va_data = new DateTime(anno, mese, giorno);
                if (!string.IsNullOrEmpty(data_scadenza))
                {
                    int.TryParse(data_scadenza.Substring(0, 2), out giorno);
                    int.TryParse(data_scadenza.Substring(3, 2), out mese);
                    lendata = 4;
                    if (data_scadenza.Length == 8)
                    {
                        lendata = 2;
                    }
                    int.TryParse(data_scadenza.Substring(6, lendata), out anno);
                    if (anno < 40)
                    {
                        anno = 2000 + anno;
                    }
                    cartella_vaccino.va_scad = new DateTime(anno, mese, giorno);
                    // scadenza_data is yyyymmdd, or yymmdd for a two-digit year.
                    scadenza_data = data_scadenza.Substring(6, lendata) + data_scadenza.Substring(3, 2) + data_scadenza.Substring(0, 2);
                }
                else
                {
                    cartella_vaccino.va_scad = null;
                }
                int lenlotto = lotto.Length;
                int lenscad = scadenza_data.Length;

                // An 8-character expiry is cut to yymmdd before it is packed into the lot field.
                if (lenscad == 8)
                {
                    scadenza_data = scadenza_data.Substring(2);
                    lenscad = 6;
                }
                // Pads the lot with spaces so the expiry ends a 20-character field. Example: lot
                // AB123 and expiry 31/12/2023 give 20231231, cut to 231231, then AB123 plus 9
                // spaces plus 231231. With no expiry the padding is trimmed off again; a lot
                // longer than 20 minus the expiry length gives a negative count, the string
                // constructor throws and its message is returned.
                lotto = lotto + new string(' ', 20 - lenlotto - lenscad) + scadenza_data;

                lotto = lotto.TrimEnd(' ');
                cartella_vaccino.lotto = lotto;

                cartella_vaccino.rowid = MilleBridge.MilleBridgeUtility.getUid6();
                cartella_vaccino.codice = paziente_nos002.codice;
                cartella_vaccino.userid = medicoLoggato.IdMw.IdStr;
                DateTime data = DateTime.Now;
                cartella_vaccino.data_upd = data;
                cartella_vaccino.data_open = data;
                cartella_vaccino.time_last = data;
                // The mapped category code is stored in the ora field.
                cartella_vaccino.ora = codice_mw_categoria;

                if (!string.IsNullOrEmpty(aic))
                {
                    // An 8-digit AIC gets one leading zero, making 9 digits, before it is stored
                    // and used for the description lookup.
                    if (aic.Length == 8)
                    {
                        aic = "0" + aic;
                    }
                    cartella_vaccino.co_codifa = aic;
                    cartella_vaccino.co_des = FindDescrizione(cartella_vaccino.co_codifa);
                }
                // CheckGettone is called for the patient after each successful save.
                if (_dbStorage.SaveBeans(cartella_vaccino))
                {
                    _dbStorage.CheckGettone(paziente_nos002.codice);
                    last_rowid = cartella_vaccino.rowid;
                }
                else
                {
                    return "Salvataggio vaccinazione non riuscito";
                }

                // Links the saved vaccination (virtual_sub_id is its rowid) to the external id;
                // parsingCsvDataTable finds it by virtual_id, item_id and valore to flag
                // duplicates.
                MilleBridge.DBModel.cart_virtual cart_virtuale = new MilleBridge.DBModel.cart_virtual();
                cart_virtuale.codice = paziente_nos002.codice;
                cart_virtuale.virtual_sub_id = last_rowid;
                cart_virtuale.rowid = MilleBridge.MilleBridgeUtility.getUid6();
                cart_virtuale.item_id = "id_vaccino_esterno";
                cart_virtuale.virtual_id = "vaccino";
                cart_virtuale.userid = medicoLoggato.IdMw.IdStr;
                cart_virtuale.data_upd = data;
                cart_virtuale.data_open = data;
                cart_virtuale.time_last = data;
                // Both rows share one timestamp; ora holds its time as HH:mm.
                var hoursMinutes = data.ToString("HH:mm");

                cart_virtuale.valore = id_univoco;
                cart_virtuale.ora = hoursMinutes;
                
                if (_dbStorage.SaveBeans(cart_virtuale))
                {
                    _dbStorage.CheckGettone(paziente_nos002.codice);
                    last_rowid = cart_virtuale.rowid;
                }

            }
            catch (Exception ex1)
            {
                error = ex1.Message;
            }
            return error;
        }

        /// <summary>
        /// Looks up the drug name once per AIC code and caches it cut to at most 30 characters; a
        /// drug not found is cached as an empty string and not looked up again.
        /// </summary>
        private string FindDescrizione(string co_codifa)
        {
            string descr = "";
            if (!descrizioni_farmaci.ContainsKey(co_codifa))
            {
                IFarmacoBase farmaco_base = new MilleBridge.Adapter.FarmacoBaseAdapter(_connMaster).GetFarmacoByMinsan(co_codifa);
                if (farmaco_base != null)
                    descr = farmaco_base.Nome;
                descrizioni_farmaci.Add(co_codifa, descr.Substring(0, Math.Min(30, descr.Length)));
            }
            descr = descrizioni_farmaci[co_codifa];
            return descr;
        }

        /// <summary>
        /// Columns follow the keys of Constants.Instance.diColonneCsv, all typed string, matching
        /// what ElaboraFile fills.
        /// </summary>
        private DataTable createCsvDataTable()
        {
            DataTable dt = new DataTable();
            foreach (string k in Constants.Instance.diColonneCsv.Keys)
            {
                dt.Columns.Add(k, typeof(string));
            }
            return dt;
        }
        /// <summary>
        /// selezione (bool) and descr condizione are added first, so selezione is column 0 in the
        /// grid; the other string columns come from Constants.Instance.diColonneReport.
        /// </summary>
        private DataTable createReportDataTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("selezione", typeof(bool));
            dt.Columns.Add("descr condizione", typeof(string));
            foreach (string k in Constants.Instance.diColonneReport.Keys)
            {
                dt.Columns.Add(k, typeof(string));
            }
            return dt;
        }
    }
}
