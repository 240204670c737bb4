/*
 * Reads patient clinical records from the Millepat back end and maps them into domain beans, and
 * writes one kind of record, a blood-pressure sheet. Each reader builds a pipe-separated filter
 * string such as codice=<IdEsa>|dalla_data=..., asks for a named table with an explicit column
 * list, and walks the returned DataTable rows. It skips rows that fail its checks and turns the
 * rest into Accertamento, Allergia, Impegnativa, Visita, PPIP, BMI, Esenzione or Comune objects.
 * The DataRow helpers turn DBNull into null, empty string, 0 or false for the loops that call
 * them. Date filters are sent as yyyy-MM-dd text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Beans.Commons;
using Beans.Interface;
using Elvetia.Millewin.Contract;
using Utility;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using log4net;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using System.Data;
using System.Globalization;
using Beans;
using Utils = Beans.Utils;
using Comune = Eu.Teltaza.MilleCommons.Beans.Comune;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace DAO.Millewin
{
    public partial class Millewin : IMillewin
    {
        #region "Proprietà o funzioni di accesso alla base dati"

        #region "Proprietà legate al Pat attivo/Pat inattivo"
        private bool connectedMode;
        /// <summary>
        /// Plain read/write flag over connectedMode; the accessors add no checks or side effects.
        /// </summary>
        public bool ConnectedMode
        {
            get { return connectedMode; }
            set { connectedMode = value; }
        }

        private bool millenetActive;
        /// <summary>
        /// Plain read/write flag over millenetActive, with no validation in the accessors.
        /// </summary>
        public bool MillenetActive
        {
            get { return millenetActive; }
            set { millenetActive = value; }
        }
        #endregion

        #region "Attributi di lavoro della classe"
        private MilleApp milleapp;
        private User user;
        private string mwUsername;
        private string mwPassword;
        private string mwSwChiamante;
        private string mwIdApplicazione;
        private string url;
        /// <summary>
        /// Parameters are keyed by string name; the Dparameters property hands out and replaces
        /// this same dictionary reference rather than a copy.
        /// </summary>
        private Dictionary<string, QueueParameter> _Dparameters;
        public Dictionary<string, QueueParameter> Dparameters
        {
            get { return _Dparameters; }
            set { _Dparameters = value; }
        }
        private DBConnectionParams _backEnd;
        /// <summary>
        /// Back-end connection parameters exposed as-is through BackEnd; the setter only swaps the
        /// reference.
        /// </summary>
        public DBConnectionParams BackEnd
        {
            get { return _backEnd; }
            set { _backEnd = value; }
        }
        private IIdMw _currentPatient;
        #endregion

        #region Metodi che implementano l'accesso a DataTable

        /// <summary>
        /// Null-tolerant column read: returns null for a null row, a null or empty column name, or
        /// a DBNull cell, and otherwise the raw boxed value. A name that is not a column of the
        /// row's table makes DataRow.IsNull throw ArgumentException, and nothing here catches it.
        /// </summary>
        private object DataRow_Value(DataRow dr, string name)
        {
            if (dr == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            if (dr.IsNull(name))
            {
                return null;
            }
            return dr[name];
        }

        /// <summary>
        /// Returns the cell as string, or string.Empty when DataRow_Value gives null, so a missing
        /// value and a stored empty string look the same to callers. A non-string cell value fails
        /// the cast with InvalidCastException.
        /// </summary>
        private string DataRow_Value_S(DataRow dr, string name)
        {
            object o = DataRow_Value(dr, name);
            if (o != null)
            {
                return (string)o;
            }
            return string.Empty;
        }

        /// <summary>
        /// Converts the cell with Convert.ToInt32 and maps any conversion failure to 0. For
        /// example, "12" gives 12, "abc" gives 0 and DBNull gives 0. The column lookup sits outside
        /// the try, so an unknown column name still throws.
        /// </summary>
        private int DataRow_Value_I(DataRow dr, string name)
        {
            object o = DataRow_Value(dr, name);
            try
            {
                return o == null ? 0 : Convert.ToInt32(o);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Null or DBNull gives false; otherwise the value is unboxed as bool, so a cell holding a
        /// string such as "true" throws InvalidCastException instead of converting.
        /// </summary>
        private bool DataRow_Value_B(DataRow dr, string name)
        {
            object o = DataRow_Value(dr, name);
            return o != null && (bool)o;
        }

        /// <summary>
        /// Unlike DataRow_Value_S, the whole read is inside the try. An unknown column, a DBNull
        /// cell or a non-string value all yield string.Empty, so this never throws and never
        /// returns null.
        /// </summary>
        private string GetValueFromRow(DataRow riga, string field)
        {
            try
            {
                if (!Convert.IsDBNull(riga[field]))
                {
                    return (string)riga[field];
                }
                else
                {
                    return string.Empty;
                }
            }
            catch
            {
                return string.Empty;
            }
        }
        #endregion

        #endregion "Proprietà o funzioni di accesso alla base dati"

        #region "Metodi di integrazione col Millepat"
        /// <summary>
        /// Writes a pressure sheet in a fixed order. NewObject gives the sheet handle, CaricaNuovo
        /// binds it to the patient's record and returns the transaction id, each present value is
        /// written with ScriviAttributo, and Aggiorna runs last on the same handle. The returned
        /// string is the id from CaricaNuovo.
        /// </summary>
        private string AggiungiPressioneMillepat(IIdMw idPaziente, MisurePressione press)
        {
            //Crea un nuovo foglio, quindi la transazione
            string s = millepat.NewObject("i_hl_dataset", "pressione");
            //Indica il legame tra il foglio e una data scheda nosologica
            string parametri = idPaziente.IdEsa + "|";
            // The link parameter is the patient IdEsa followed by a trailing pipe, e.g.
            // "<IdEsa>|".
            string tranId = millepat.CaricaNuovo(s, parametri);
            //Valorizza gli attributi del foglio
            if (press.DataEsecuzione != null)
            {
                // Sent as four-digit year, two-digit month and two-digit day separated by dashes.
                // A null date writes no data_esecuzione attribute at all.
                millepat.ScriviAttributo(s, "data_esecuzione", press.DataEsecuzione.Value.ToString("yyyy-MM-dd"));
            }
            // Empty or null measurements are skipped rather than written as empty attributes, so
            // only supplied fields reach the sheet.
            if (!string.IsNullOrEmpty(press.Massima))
            {
                millepat.ScriviAttributo(s, "pressione_massima", press.Massima);
            }
            if (!string.IsNullOrEmpty(press.Minima))
            {
                millepat.ScriviAttributo(s, "pressione_minima", press.Minima);
            }
            if (!string.IsNullOrEmpty(press.FrequenzaCardiaca))
            {
                millepat.ScriviAttributo(s, "frequenza_cardiaca", press.FrequenzaCardiaca);
            }
            if (!string.IsNullOrEmpty(press.Nota))
            {
                millepat.ScriviAttributo(s, "breve_nota_pressione", press.Nota);
            }
            millepat.Aggiorna(s);
            return tranId;
        }

        /// <summary>
        /// The two flags select one of three row layouts. (true,false) is a drug intolerance with a
        /// MINSAN code from codice_minsan and its name from nome_intolleranza. Any call with
        /// isIntolleranzaDaProblema true is a problem-table intolerance with an ICD9CM code from
        /// codice_icd9_cm and nome_problema. (false,false) is an allergy from the problem table.
        /// Null is returned when both code and name are empty or the id column is empty.
        /// </summary>
        private Allergia CreaAllergiaMillepat(DataRow riga, bool isIntolleranza, bool isIntolleranzaDaProblema)
        {
            //definisce un'allergia o un problema di intolleranza a partire dai dati di un datarow
            //se la composizione non è possibile restituisce null
            string codice = null;
            TipoCodice tipoCodice;
            string nome = null;
            Allergia allergia;
            if (isIntolleranza || isIntolleranzaDaProblema)
            {
                //è un'intolleranza
                if (!isIntolleranzaDaProblema)
                {
                    // The MINSAN branch checks IsNull before each cast, so DBNull cells simply
                    // leave codice and nome null.
                    tipoCodice = TipoCodice.MINSAN;
                    if (!riga.IsNull("codice_minsan"))
                    {
                        codice = (string)riga["codice_minsan"];
                    }
                    if (!string.IsNullOrEmpty(codice))
                    {
                        codice = codice.Trim();
                    }
                    //allergia da farmaco
                    if (!riga.IsNull("nome_intolleranza"))
                    {
                        nome = (string)riga["nome_intolleranza"];
                    }
                    if (!string.IsNullOrEmpty(nome))
                    {
                        nome = nome.Trim();
                    }
                }
                else
                {
                    // Here codice_icd9_cm and nome_problema are cast without an IsNull check, so a
                    // DBNull cell throws InvalidCastException out of this method and out of the
                    // calling loop.
                    tipoCodice = TipoCodice.ICD9CM;
                    //intolleranza dalla tabella dei problemi
                    codice = (string)riga["codice_icd9_cm"];
                    if (!string.IsNullOrEmpty(codice))
                    {
                        codice = codice.Trim();
                    }
                    nome = (string)riga["nome_problema"];
                    if (!string.IsNullOrEmpty(nome))
                    {
                        nome = nome.Trim();
                    }
                }
                //se non ho nè il nome nè il codice, l'allergia è inutile
                if (string.IsNullOrEmpty(codice) && string.IsNullOrEmpty(nome))
                {
                    return null;
                }
                //allergia trovata dalla tabella delle intolleranze da farmaco, la chiave dell'allergia è differente
                allergia = new Allergia(tipoCodice);
                if (!riga.IsNull("id_intolleranza_mw"))
                {
                    allergia.Id = (string)riga["id_intolleranza_mw"];
                }
                // A row that has a code or name but no intolerance id is still dropped by
                // returning null.
                if (string.IsNullOrEmpty(allergia.Id))
                {
                    return null;
                }
                if (!riga.IsNull("data_registrazione"))
                {
                    // ParseExact requires exactly yyyy-MM-dd and throws FormatException on any
                    // other text; the parsed date also becomes DataRegistrazione below.
                    allergia.DataRilievo = DateTime.ParseExact((string)riga["data_registrazione"], "yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
                allergia.Tipo = TipoAllergia.INTOLLERANZA;
                allergia.Nome = nome;
                allergia.DataRegistrazione = allergia.DataRilievo;
                if (!riga.IsNull("breve_nota_intolleranza"))
                {
                    allergia.Reazione = (string)riga["breve_nota_intolleranza"];
                }
                allergia.Codice = codice;
            }
            else
            {
                //è un'allergia
                tipoCodice = TipoCodice.ICD9CM;
                // Allergy rows read code and name from the problem columns, guarding each with
                // IsNull before the cast.
                if (!riga.IsNull("codice_icd9_cm"))
                {
                    codice = (string)riga["codice_icd9_cm"];
                }
                if (!string.IsNullOrEmpty(codice))
                {
                    codice = codice.Trim();
                }
                if (!riga.IsNull("nome_problema"))
                {
                    nome = (string)riga["nome_problema"];
                }
                if (!string.IsNullOrEmpty(nome))
                {
                    nome = nome.Trim();
                }
                //se non ho nè il nome nè il codice, l'allergia è inutile
                if (string.IsNullOrEmpty(codice) && string.IsNullOrEmpty(nome))
                {
                    return null;
                }
                //allergia trovata dalla tabella dei problemi
                allergia = new Allergia(tipoCodice);
                // The id is cast without an IsNull check; a DBNull id throws InvalidCastException,
                // which the allergy loop in GetListaAllergieMillepat catches and skips.
                allergia.Id = (string)riga["id_problema_mw"];
                if (string.IsNullOrEmpty(allergia.Id))
                {
                    return null;
                }
                DateTime dataInizio;
                // TryParseExact leaves DataRilievo unset when the start date is missing or not
                // yyyy-MM-dd, instead of throwing. Convert.ToString also lets non-string cells
                // through to the parse.
                if (!riga.IsNull("data_inizio") && DateTime.TryParseExact(Convert.ToString(riga["data_inizio"]), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out dataInizio))
                {
                    allergia.DataRilievo = dataInizio;
                }
                allergia.Tipo = TipoAllergia.ALLERGIA;
                allergia.Nome = nome;
                // Allergies from the problem table carry no registration date or reaction; both
                // are set to null explicitly.
                allergia.DataRegistrazione = null;
                allergia.Reazione = null;
                allergia.Codice = codice;
            }
            return allergia;
        }

        /// <summary>
        /// Filter tokens are appended in a fixed order. With soloOdierni true and
        /// codice_accertamento "X", the filter is
        /// "codice=&lt;IdEsa&gt;|odierni|filtro_codice_accertamento=X". The stampabili argument is
        /// a substring filter applied to the rows after they are read.
        /// </summary>
        private List<Accertamento> GetAccertamentiPazienteMillepat(IIdMw idPaziente, bool soloOdierni, bool escludi_acc_figli, string stampabili, string codice_accertamento, DateTime? filtro_data)
        {
            string filtro = "codice=" + idPaziente.IdEsa;
            if (soloOdierni)
            {
                filtro += "|odierni";
            }
            if (escludi_acc_figli)
            {
                filtro += "|filtro_escludi_accertamenti_figli";
            }
            if (!string.IsNullOrEmpty(codice_accertamento))
            {
                filtro += "|filtro_codice_accertamento=" + codice_accertamento;
            }
            if (filtro_data != null)
            {
                filtro += "|dalla_data=" + filtro_data.Value.ToString("yyyy-MM-dd");
            }

            string[] campiDaRicercare = new string[] {
                "origine_spesa_indotto", "codice_mw_esenzione", "prezzo_unitario_euro",
                "numero_esenzione", "codice_mw_tipo_esenzione", "codice_mw_indotto",
                "stampabile", "stampato",
                "id_problema_mw", "data_richiesta", "data_esecuzione",
                "id_prescrizione_mw", "codice_mw_tipo_prescrizione", "codice_nomenclatore_tariffario",
                "nome_prescrizione", "codice_mw_prescrizione",
                "risultato_referto", "risultato_valore_breve", "risultato_valori_normali"
            };
            // Only the listed columns are requested; any column read below must also appear in
            // campiDaRicercare or DataRow.IsNull will throw for it.
            DataTable dt = LeggiDataTable("prescrizione_accertamento", filtro, campiDaRicercare);

            List<Accertamento> res = new List<Accertamento>();
            // The counter advances only for rows that are kept, so RigaId equals the item's index
            // in the returned list: "0", "1", "2" and so on.
            int riga = 0;
            foreach (DataRow dr in dt.Rows)
            {
                string stampabile = null;
                // When stampabili is given, rows with a null stampabile are dropped. Other rows
                // are kept when their value is a substring of stampabili: with "SN", the values
                // "S", "N" and an empty string all pass.
                if (!string.IsNullOrEmpty(stampabili))
                {
                    if (dr.IsNull("stampabile"))
                    {
                        continue;
                    }
                    stampabile = DataRow_Value_S(dr, "stampabile");
                    if (!stampabili.Contains(stampabile))
                    {
                        continue;
                    }
                }
                Accertamento acc = new Accertamento();
                // When stampabili is empty, the row is not filtered and stampabile stays null, so
                // ConvertAssociabilita receives null.
                acc.Associabilita = Utils.ConvertAssociabilita(stampabile);
                acc.Id = DataRow_Value_S(dr, "id_prescrizione_mw");
                acc.BrancaIniziale = DataRow_Value_S(dr, "codice_mw_tipo_prescrizione");
                acc.CodiceAccertamento = DataRow_Value_S(dr, "codice_mw_prescrizione");
                acc.CodiceAccertamentoNomenclatore = DataRow_Value_S(dr, "codice_nomenclatore_tariffario");
                acc.CodiceEsenzione = DataRow_Value_S(dr, "codice_mw_esenzione");
                acc.IdProblema = DataRow_Value_S(dr, "id_problema_mw");
                acc.Nome = DataRow_Value_S(dr, "nome_prescrizione");
                if (!dr.IsNull("data_richiesta"))
                {
                    // The date text goes through Convert.ToDateTime, so its parsing follows the
                    // current culture rather than a fixed format.
                    acc.DataRichiesta = Convert.ToDateTime(DataRow_Value_S(dr, "data_richiesta"));
                }
                if (!dr.IsNull("data_esecuzione"))
                {
                    acc.DataEsecuzione = Convert.ToDateTime(DataRow_Value_S(dr, "data_esecuzione"));
                }
                // Each prescribed test is counted as a single unit.
                acc.Quantita = 1;
                acc.RigaId = riga.ToString();
                acc.SiglaEsenzione = DataRow_Value_S(dr, "codice_mw_tipo_esenzione");
                acc.OrigineSpesa = DataRow_Value_S(dr, "origine_spesa_indotto");

                //Inserisco il risultato
                acc.Risultato = DataRow_Value_S(dr, "risultato_referto");
                //Leggo valore breve
                acc.ValoreBreve = DataRow_Value_S(dr, "risultato_valore_breve");

                riga++;
                res.Add(acc);
            }
            return res;
        }
        /// <summary>
        /// Appends % to the given text for the like-name lookup, so "Rom" is sent as "Rom%". A null
        /// name sends just "%".
        /// </summary>
        private List<Comune> GetComuniMillepat(string nome)
        {
            string param = nome + "%";
            DataTable dt = millepat.TabelleGetResultsetPerRicerca("tabella_comuni",
                                                                    "elenco_attributi_comuni_da_likenome", param);
            List<Comune> res = new List<Comune>();
            foreach (DataRow riga in dt.Rows)
            {
                Comune c = new Comune();
                // denominazione is cast without an IsNull check, so a DBNull name throws; an empty
                // name only skips the row.
                string _nome = (string)riga["denominazione"];
                if (!string.IsNullOrEmpty(_nome))
                {
                    c.Nome = _nome;
                    if (!riga.IsNull("cap"))
                    {
                        c.Cap = (string)riga["cap"];
                    }
                    if (!riga.IsNull("provincia"))
                    {
                        c.Provincia = (string)riga["provincia"];
                    }
                    if (!riga.IsNull("codice_catastale"))
                    {
                        // The value read from codice_catastale is stored in CodiceIstat, and
                        // CodiceCatastale is then computed from it by DecodificaCatastaleDaIstat.
                        // That call also runs when the column was null.
                        c.CodiceIstat = (string)riga["codice_catastale"];
                    }
                    c.CodiceCatastale = DecodificaCatastaleDaIstat(c.CodiceIstat);
                    res.Add(c);
                }
            }
            return res;
        }

        /// <summary>
        /// Looks up one problem by patient and problem id, using the first row only. It returns
        /// null when there is no row or the ICD9 column is null. The patient id is put into the
        /// filter as given, not as IdEsa.
        /// </summary>
        private string GetICD9DaIdProblemaMillepat(string idPaziente, string idProblema)
        {
            string filtro = "codice=" + idPaziente + "|pb_code=" + idProblema;
            string[] campiDaRicercare = new string[] { "codice_icd9_cm" };
            DataTable dt = LeggiDataTable("Elenco_problemi", filtro, campiDaRicercare);
            string codice = null;
            if (dt.Rows.Count > 0)
            {
                if (!dt.Rows[0].IsNull("codice_icd9_cm"))
                {
                    codice = (string)dt.Rows[0]["codice_icd9_cm"];
                }
            }
            return codice;
        }
        /// <summary>
        /// The query path is chosen by comparing GetMillePatVersion against a fixed version. At or
        /// above it, the patient table is queried with a wildcard codice, and only an
        /// exactly-one-row result is accepted; zero or several matches give string.Empty. Below it,
        /// Carica loads by the iniziali_codice_fiscale filter and the id is read from the loaded
        /// record. Both paths pass the id through StringToHex.
        /// </summary>
        private string GetIdPazienteByCodiceFiscaleAndTitolareMillepat(string codiceFiscale, IdMwUser idTitolare)
        {
            if (GetMillePatVersion().CompareTo(new Version(13, 38, 178, 1187)) >= 0)
            {
                string filtro = "codice=%|filtro_codice_fiscale=" + codiceFiscale;
                if (idTitolare != null)
                {
                    // A null titolare leaves the search open to patients of any owner.
                    filtro += "|titolare=" + idTitolare.IdEsa;
                }
                string[] campiDaRicercare = new string[] { "id_paziente_mw" };
                DataTable dt = LeggiDataTable("paziente", filtro, campiDaRicercare);
                if (dt.Rows.Count == 1)
                {
                    return Convert.ToString(dt.Rows[0]["id_paziente_mw"]).StringToHex();
                }
                return string.Empty;
            }
            else
            {
                string filtro = "iniziali_codice_fiscale=" + codiceFiscale;
                if (idTitolare != null)
                {
                    filtro += "|titolare=" + idTitolare.IdEsa;
                }
                millepat.Carica(filtro, "");
                return millepat.LeggiAttributo("id_paziente_mw").StringToHex();
            }
        }
        /// <summary>
        /// Problems come back newest first because of ordine_data_desc. The loop stops at the first
        /// row whose ICD9 code equals codiceDiagnosi exactly and whose attivo is the string "true",
        /// so the most recent active matching problem wins. Null or empty input returns null
        /// without a query.
        /// </summary>
        private string GetIdProblemaDaICD9Millepat(IIdMw idPaziente, string codiceDiagnosi)
        {
            if (string.IsNullOrEmpty(codiceDiagnosi))
            {
                return null;
            }
            string filtro = "codice=" + idPaziente.IdEsa + "|ordinamento=ordine_data_desc";
            string[] campiDaRicercare = new string[] { "codice_icd9_cm", "attivo", "id_problema_mw" };
            DataTable dt = LeggiDataTable("problema", filtro, campiDaRicercare);
            string idProblema = null;
            foreach (DataRow riga in dt.Rows)
            {
                if (!riga.IsNull("codice_icd9_cm") && codiceDiagnosi.Equals((string)riga["codice_icd9_cm"]))
                {
                    string codiceAttivo = "";
                    if (!riga.IsNull("attivo"))
                    {
                        codiceAttivo = (string)riga["attivo"];
                    }
                    if ("true".Equals(codiceAttivo))
                    {
                        idProblema = (string)riga["id_problema_mw"];
                        break;
                    }
                }
            }
            return idProblema;
        }
        private string GetIdTitolareFromIdPazienteMillepat(IIdMw idPaziente)
        {
            // Builds raw SQL against nos_002, doubling every single quote in the id, so a'b is
            // sent as 'a''b'. A null IdStr becomes an empty literal. Only the first row's pa_medi
            // is used.
            string query = "select pa_medi from nos_002 where codice = '" + (idPaziente.IdStr ?? string.Empty).Replace("'", "''") + "'";
            string[] campiDaRicercare = new string[] { "pa_medi" };
            DataTable dt = ExecuteSelect(query, campiDaRicercare);
            if (dt.Rows.Count > 0)
            {
                return Convert.ToString(dt.Rows[0]["pa_medi"]).StringToHex();
            }
            return string.Empty;
        }
        /// <summary>
        /// The filter uses "%" as codice when no patient is given. For example, no patient, a
        /// titolare and concessoSsn give "codice=%|titolare=&lt;IdEsa&gt;|concesso_ssn=S". The
        /// prescriber is not part of the filter; it is checked per row below.
        /// </summary>
        private List<Impegnativa> GetImpegnativeMillepat(IdMwUser idTitolare, IdMwUser idPrescrittore, IIdMw idPaziente, DateTime? dataInizio, DateTime? dataFine, string idImpegnativa, bool concessoSsn, bool commentoNonNullo)
        {
            string filtro = idPaziente == null ? "codice=" + "%" : "codice= " + idPaziente.IdEsa;
            if (!string.IsNullOrEmpty(idImpegnativa))
            {
                filtro += "|key2=" + idImpegnativa;
            }
            if (idTitolare != null)
            {
                filtro += "|titolare=" + idTitolare.IdEsa;
            }
            if (commentoNonNullo)
            {
                filtro += "|filtro_commento_impegnativa_non_nullo";
            }
            if (dataInizio != null)
            {
                filtro += "|dalla_data=" + dataInizio.Value.ToString("yyyy-MM-dd");
            }
            if (dataFine != null)
            {
                filtro += "|alla_data=" + dataFine.Value.ToString("yyyy-MM-dd");
            }
            if (concessoSsn)
            {
                filtro += "|concesso_ssn=S";
            }
            string[] campiDaRicercare = new string[] { "id_paziente_mw", "id_impegnativa_mw", "id_aggiuntivo", "data_prescrizione", "commento", "id_medico_firmatario_impegnativa_mw" };
            DataTable dt = LeggiDataTable("impegnativa", filtro, campiDaRicercare);

            List<Impegnativa> res = new List<Impegnativa>();
            foreach (DataRow riga in dt.Rows)
            {
                if (!riga.IsNull("id_impegnativa_mw") && !riga.IsNull("id_paziente_mw"))
                {
                    // With a prescriber given, rows without a signing doctor, or whose signer's
                    // IdEsa differs after GetIdMw parsing, are skipped.
                    if (idPrescrittore != null && (riga.IsNull("id_medico_firmatario_impegnativa_mw") || !IdMwUser.GetIdMw((string)riga["id_medico_firmatario_impegnativa_mw"]).IdEsa.Equals(idPrescrittore.IdEsa)))
                    {
                        continue;
                    }
                    Impegnativa m = new Impegnativa(true);
                    m.Id = (string)riga["id_impegnativa_mw"];
                    if (!riga.IsNull("id_aggiuntivo"))
                    {
                        m.BAR1BAR2 = (string)riga["id_aggiuntivo"];
                    }
                    string idPazienteMw = (string)riga["id_paziente_mw"];
                    // A patient id that the IdMwPatient constructor rejects is kept as an
                    // IdMwGeneric, so the row is still returned.
                    try
                    {
                        m.IdPazienteMw = new IdMwPatient(idPazienteMw);
                    }
                    catch
                    {
                        m.IdPazienteMw = new IdMwGeneric(idPazienteMw);
                    }
                    // data_prescrizione has no IsNull guard, so a DBNull date throws out of the
                    // method; the text is parsed with Convert.ToDateTime under the current
                    // culture.
                    string dataImpegnativa = (string)riga["data_prescrizione"];
                    m.Data = Convert.ToDateTime(dataImpegnativa);
                    if (!riga.IsNull("commento"))
                    {
                        m.Commento = (string)riga["commento"];
                    }
                    res.Add(m);
                }
            }
            return res;
        }
        private List<Visita> GetListaPPIPAdiADpAttiveMillepat(DateTime dataDa, DateTime dataA, IdMwUser userIdMw, int extract_opt)
        {
            // Reads every patient (codice=%) of the given owner within the inclusive date range as
            // text, formatted yyyy-MM-dd.
            string selectString = "codice=%|titolare=" + userIdMw.IdEsa + "|dalla_data=" + dataDa.ToString("yyyy-MM-dd") + "|alla_data=" + dataA.ToString("yyyy-MM-dd");

            string[] campiDaRicercare = new string[] { "data_esecuzione", "codice_mw_tipo_pip", "id_paziente_mw", "codice_mw_pip", "nome_prestazione", "id_prestazione_mw", "pip_addenda_asl" };
            string[] campiFiltro = new string[] { "codice_mw_tipo_pip", "|codice_mw_pip" };
            // Filter columns and values are passed as parallel arrays: codice_mw_tipo_pip must be
            // "P", and codice_mw_pip must be one of the nine pipe-separated codes.
            string[] valoriFiltro = new string[] { "P", "0000024|0000023|0000195|0000196|0000197|0000198|0000199|0000200|0000201" };

            DataTable dt = millepat.LeggiDataTable("prestazione_incentivante", selectString, campiDaRicercare, campiFiltro, valoriFiltro);

            List<Visita> res = new List<Visita>();
            foreach (DataRow riga in dt.Rows)
            {
                // pip_addenda_asl drives extract_opt. 0 keeps rows with an empty value, 1 keeps
                // non-empty ones, 2 keeps non-empty ones without "KO", and 3 keeps non-empty ones
                // without "OK". Any other number keeps every row. With "OK 12", option 2 keeps the
                // row and option 3 drops it. The match is a case-sensitive substring test.
                string aggiuntivo = Convert.ToString(riga["pip_addenda_asl"]);
                if (extract_opt == 0)//Extract only not extracted
                {
                    if (!string.IsNullOrEmpty(aggiuntivo))
                    {
                        continue;
                    }
                }
                if (extract_opt == 1)//Extract only extracted
                {
                    if (string.IsNullOrEmpty(aggiuntivo))
                    {
                        continue;
                    }
                }
                if (extract_opt == 2)//Extract only extracted without KO
                {
                    if (string.IsNullOrEmpty(aggiuntivo))
                    {
                        continue;
                    }
                    if (aggiuntivo.Contains("KO"))
                    {
                        continue;
                    }
                }
                if (extract_opt == 3)//Extract only extracted without OK
                {
                    if (string.IsNullOrEmpty(aggiuntivo))
                    {
                        continue;
                    }
                    if (aggiuntivo.Contains("OK"))
                    {
                        continue;
                    }
                }
                string tipo = Convert.ToString(riga["codice_mw_tipo_pip"]);
                string id = Convert.ToString(riga["codice_mw_pip"]);
                string nome = Convert.ToString(riga["nome_prestazione"]);
                string codPaz = Convert.ToString(riga["id_paziente_mw"]).StringToHex();
                string dataR = Convert.ToString(riga["data_esecuzione"]);
                Visita util = new Visita();
                // The patient id is converted with StringToHex before wrapping it in IdMwPatient;
                // the constructor is not guarded here, unlike in GetImpegnativeMillepat.
                util.IdPaziente = new IdMwPatient(codPaz);
                util.IdPrestazioneOvisita = Convert.ToString(riga["id_prestazione_mw"]).StringToHex();
                util.DataEffettuazione = Convert.ToDateTime(dataR);
                util.Tipologia = Tipologia.AMBULATORIALE;
                // Since the server filter admits only the nine codes listed here, every row hits a
                // case. A code outside them would keep the AMBULATORIALE default set just above.
                switch (id)
                {
                    case "0000024":
                    case "0000197":
                    case "0000198":
                    case "0000199":
                    case "0000201":
                        util.Tipologia = Tipologia.AMBULATORIALE;
                        break;
                    case "0000195":
                        util.Tipologia = Tipologia.UCCP_ANNO_PRECEDENTE;
                        break;
                    case "0000196":
                        util.Tipologia = Tipologia.PIANI_RIABILITATIVI;
                        break;
                    case "0000023":
                    case "0000200":
                        util.Tipologia = Tipologia.PIP;
                        break;
                }
                // In this list the pip_addenda_asl text goes into Nota, whereas
                // GetListaPPIPMillepat puts it into Stato and fills Nota from
                // breve_nota_prestazione.
                util.Nota = aggiuntivo;
                util.NomePrestazione = nome;
                res.Add(util);
            }

            return res;
        }

        /// <summary>
        /// With domiciliari true, the same server-side code filter as
        /// GetListaPPIPAdiADpAttiveMillepat is used. With false, every incentive service in range
        /// is read, and the loop then drops the nine codes and rows run by another executor.
        /// extract_opt has the same meaning as in GetListaPPIPAdiADpAttiveMillepat.
        /// </summary>
        private List<PPIP> GetListaPPIPMillepat(DateTime dataDa, DateTime dataA, IIdMw userIdMw, int extract_opt, bool domiciliari)
        {
            string selectString = "codice=%|titolare=" + userIdMw.IdEsa + "|dalla_data=" + dataDa.ToString("yyyy-MM-dd") + "|alla_data=" + dataA.ToString("yyyy-MM-dd");

            string[] campiDaRicercare = new string[] { "id_esecutore_pipp", "data_esecuzione", "codice_mw_tipo_pip", "id_paziente_mw", "codice_mw_pip", "nome_prestazione", "id_prestazione_mw", "pip_addenda_asl", "breve_nota_prestazione" };
            DataTable dt = null;
            if (domiciliari)
            {
                string[] campiFiltro = new string[] { "codice_mw_tipo_pip", "|codice_mw_pip" };
                string[] valoriFiltro = new string[] { "P", "0000024|0000023|0000195|0000196|0000197|0000198|0000199|0000200|0000201" };
                dt = millepat.LeggiDataTable("prestazione_incentivante", selectString, campiDaRicercare, campiFiltro, valoriFiltro);
            }
            else
            {
                dt = millepat.LeggiDataTable("prestazione_incentivante", selectString, campiDaRicercare);
            }
            List<PPIP> res = new List<PPIP>();
            foreach (DataRow riga in dt.Rows)
            {
                string aggiuntivo = Convert.ToString(riga["pip_addenda_asl"]);
                if (extract_opt == 0)//Extract only not extracted
                {
                    if (!string.IsNullOrEmpty(aggiuntivo))
                    {
                        continue;
                    }
                }
                if (extract_opt == 1)//Extract only extracted
                {
                    if (string.IsNullOrEmpty(aggiuntivo))
                    {
                        continue;
                    }
                }
                if (extract_opt == 2)//Extract only extracted without KO
                {
                    if (string.IsNullOrEmpty(aggiuntivo))
                    {
                        continue;
                    }
                    if (aggiuntivo.Contains("KO"))
                    {
                        continue;
                    }
                }
                if (extract_opt == 3)//Extract only extracted without OK
                {
                    if (string.IsNullOrEmpty(aggiuntivo))
                    {
                        continue;
                    }
                    if (aggiuntivo.Contains("OK"))
                    {
                        continue;
                    }
                }
                string id = Convert.ToString(riga["codice_mw_pip"]);
                if (!domiciliari)
                {
                    // For the non-domiciliari list, any of the nine codes is skipped, which leaves
                    // only services outside that set.
                    switch (id)
                    {
                        case "0000024":
                        case "0000197":
                        case "0000198":
                        case "0000199":
                        case "0000201":
                        case "0000195":
                        case "0000196":
                        case "0000023":
                        case "0000200":
                            continue;
                    }

                    string idEsecutore = null;
                    if (!riga.IsNull("id_esecutore_pipp"))
                    {
                        idEsecutore = riga["id_esecutore_pipp"].ToString();
                    }
                    // A missing or empty executor counts as the requesting user, so such rows
                    // always pass the executor check.
                    if (string.IsNullOrEmpty(idEsecutore))
                    {
                        idEsecutore = userIdMw.IdStr;
                    }

                    // The row is kept only when the executor's IdEsa matches the user's. If the
                    // IdMwUser constructor throws, the empty catch keeps the row instead of
                    // dropping it.
                    try
                    {
                        if (new IdMwUser(idEsecutore).IdEsa != userIdMw.IdEsa)
                        {
                            continue;
                        }
                    }
                    catch
                    {
                        //Ignora
                    }
                }

                string tipo = Convert.ToString(riga["codice_mw_tipo_pip"]);
                string nome = Convert.ToString(riga["nome_prestazione"]);
                string codPaz = Convert.ToString(riga["id_paziente_mw"]).StringToHex();
                string dataR = Convert.ToString(riga["data_esecuzione"]);
                PPIP util = new PPIP();
                util.IdPaziente = new IdMwPatient(codPaz);
                util.IdPrestazioneOvisita = Convert.ToString(riga["id_prestazione_mw"]).StringToHex();
                util.DataEffettuazione = Convert.ToDateTime(dataR);
                if (!riga.IsNull("breve_nota_prestazione"))
                {
                    util.Nota = riga["breve_nota_prestazione"].ToString();
                }
                util.Tipologia = Tipologia.AMBULATORIALE;
                // For the non-domiciliari list, all nine matching codes were already skipped, so
                // Tipologia stays AMBULATORIALE. Only the domiciliari list reaches the other
                // cases.
                switch (id)
                {
                    case "0000024":
                    case "0000197":
                    case "0000198":
                    case "0000199":
                    case "0000201":
                        util.Tipologia = Tipologia.AMBULATORIALE;
                        break;
                    case "0000195":
                        util.Tipologia = Tipologia.UCCP_ANNO_PRECEDENTE;
                        break;
                    case "0000196":
                        util.Tipologia = Tipologia.PIANI_RIABILITATIVI;
                        break;
                    case "0000023":
                    case "0000200":
                        util.Tipologia = Tipologia.PIP;
                        break;
                }
                // Stato holds the raw pip_addenda_asl text, the same text tested by extract_opt.
                util.Stato = aggiuntivo;
                util.NomePrestazione = nome;
                util.Codice = id;
                res.Add(util);
            }

            return res;
        }
        /// <summary>
        /// Merges three reads in a fixed order: problems of class intolleranze, then the
        /// drug-intolerance table, then problems of class allergie. No duplicates are removed
        /// across the sources. soloEvidenze adds filtro_solo_evidenze to each of the three filters.
        /// </summary>
        private List<Allergia> GetListaAllergieMillepat(IIdMw idPaziente, bool soloEvidenze)
        {
            List<Allergia> res = new List<Allergia>();

            //lettura delle allergie scritte nella tabella di sola allergia
            string[] campiDaRicercare = new string[] { "id_problema_mw", "id_intolleranza_mw", "codice_minsan", "nome_intolleranza", "codice_icd9_cm", "nome_problema", "data_registrazione", "breve_nota_intolleranza", "data_inizio" };
            string filtro = "codice=" + idPaziente.IdEsa + "|filtro_classe_patologia=intolleranze";
            if (soloEvidenze)
            {
                filtro += "|filtro_solo_evidenze";
            }
            DataTable dt = LeggiDataTable("problema", filtro, campiDaRicercare);
            foreach (DataRow riga in dt.Rows)
            {
                //accoda anche l'intolleranza ricavata dalla tabelle dei problemi
                Allergia allergia = CreaAllergiaMillepat(riga, true, true);
                if (allergia != null)
                {
                    res.Add(allergia);
                }
            }
            //lettura delle allergie scritte nella tabella delle intolleranze
            filtro = "codice=" + idPaziente.IdEsa;
            if (soloEvidenze)
            {
                filtro += "|filtro_solo_evidenze";
            }
            string[] campiIntolleranze = new string[] { "id_intolleranza_mw", "codice_minsan", "nome_intolleranza", "data_registrazione", "breve_nota_intolleranza" };
            // The drug table is read with its own shorter column list, which is enough because the
            // MINSAN branch never touches the problem columns.
            dt = LeggiDataTable("intolleranza_da_farmaco", filtro, campiIntolleranze);
            foreach (DataRow riga in dt.Rows)
            {
                //accoda l'intolleranza ricavata dalla tabella delle intolleranze da farmaco
                Allergia allergia = CreaAllergiaMillepat(riga, true, false);
                if (allergia != null)
                {
                    res.Add(allergia);
                }
            }
            //accoda le allergie ricavate dalla tabella dei problemi
            filtro = "codice=" + idPaziente.IdEsa + "|filtro_classe_patologia=allergie";
            if (soloEvidenze)
            {
                filtro += "|filtro_solo_evidenze";
            }
            // Reuses the problem column list for the allergy-class problems, which
            // CreaAllergiaMillepat maps through its allergy branch.
            dt = LeggiDataTable("problema", filtro, campiDaRicercare);
            foreach (DataRow riga in dt.Rows)
            {
                // Only this last loop swallows per-row failures; in the first two a bad row aborts
                // the whole read.
                try
                {
                    Allergia allergia = CreaAllergiaMillepat(riga, false, false);
                    if (allergia == null)
                    {
                        continue;
                    }
                    res.Add(allergia);
                }
                catch
                {
                }
            }
            return res;
        }
        private List<BMI> GetListaBMIMillepat(IIdMw idPaziente)
        {
            List<BMI> res = new List<BMI>();
            string[] campiDaRicercare = new string[] { "id_prescrizione_mw", "data_esecuzione", "risultato_valore_breve" };
            // Requests a single test code with a numeric result, newest first, so the returned
            // list starts with the latest BMI value.
            string filtro = "codice=" + idPaziente.IdEsa + "|filtro_lista_codici_accertamento_spaziati=2609|filtro_con_risultato_numerico|ordinamento=ordine_data_desc";
            DataTable dt = LeggiDataTable("prescrizione_accertamento", filtro, campiDaRicercare);
            foreach (DataRow riga in dt.Rows)
            {
                BMI bmi = new BMI();
                // id_prescrizione_mw and risultato_valore_breve are cast without IsNull checks, so
                // a DBNull in either throws. The date is parsed only when present, and must be
                // exactly yyyy-MM-dd.
                bmi.Id = (string)riga["id_prescrizione_mw"];
                if (!riga.IsNull("data_esecuzione"))
                {
                    bmi.DataEsecuzione = DateTime.ParseExact((string)riga["data_esecuzione"], "yyyy-MM-dd", CultureInfo.InvariantCulture);
                }
                bmi.Valore = (string)riga["risultato_valore_breve"];
                res.Add(bmi);
            }
            return res;
        }
        /// <summary>
        /// Reads only unexpired exemptions, through filtro_esenzioni_non_scadute. Rows without an
        /// id are skipped, and each result carries the caller's patient id object.
        /// </summary>
        private List<Esenzione> GetListaEsenzioniMillepat(IIdMw idPaziente)
        {
            string[] campiDaRicercare = new string[] { "id_esenzione_mw", "data_rilascio", "data_scadenza", "codice_mw_esenzione", "numero_esenzione", "nome_esenzione", "codice_mw_tipo_esenzione", "codice_icd9_cm", "codice_regionale_esenzione" };
            string filtro = "codice=" + idPaziente.IdEsa + "|filtro_esenzioni_non_scadute";
            DataTable dt = LeggiDataTable("Elenco_esenzioni", filtro, campiDaRicercare);

            List<Esenzione> res = new List<Esenzione>();
            foreach (DataRow riga in dt.Rows)
            {
                if (!riga.IsNull("id_esenzione_mw"))
                {
                    Esenzione e = new Esenzione();
                    e.IdPazienteMw = idPaziente;
                    // GetValueFromRow never throws and never returns null, so Id is at worst
                    // empty.
                    e.Id = GetValueFromRow(riga, "id_esenzione_mw");
                    DateTime dataRade;
                    // TryParse uses the current culture; an unparsable or missing issue or expiry
                    // date leaves that property unset instead of failing the row.
                    if (!riga.IsNull("data_rilascio") && DateTime.TryParse(riga["data_rilascio"].ToString(), out dataRade))
                    {
                        e.DataRilascio = dataRade;
                    }
                    DateTime dataScade;
                    if (!riga.IsNull("data_scadenza") && DateTime.TryParse(riga["data_scadenza"].ToString(), out dataScade))
                    {
                        e.DataScadenza = dataScade;
                    }
                    if (!riga.IsNull("codice_mw_esenzione"))
                    {
                        e.Codice = (string)riga["codice_mw_esenzione"];
                    }
                    if (!riga.IsNull("codice_regionale_esenzione"))
                    {
                        e.CodiceEsterno = (string)riga["codice_regionale_esenzione"];
                    }
                    if (!riga.IsNull("numero_esenzione"))
                    {
                        e.Numero = (string)riga["numero_esenzione"];
                    }
                    if (!riga.IsNull("nome_esenzione"))
                    {
                        e.Nome = (string)riga["nome_esenzione"];
                    }
                    if (!riga.IsNull("codice_mw_tipo_esenzione"))
                    {
                        e.Sigla = (string)riga["codice_mw_tipo_esenzione"];
                    }
                    if (!riga.IsNull("codice_icd9_cm"))
                    {
                        e.Icd9 = (string)riga["codice_icd9_cm"];
                    }
                    res.Add(e);
                }
            }
            return res;
        }
        #endregion
    }
}
