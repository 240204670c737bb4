/*
 * Exposes a prescription rule engine that lives behind one RGRBridge instance, and feeds it a
 * patient's data by building SQL text and prescription fields. A constructor creates and
 * configures the bridge. SettaPaziente and the Setta* methods then store the patient, doctors,
 * exemptions, pathologies, therapies and tests, both in fields and as statements sent through
 * EseguiSql. After that the exemption groups can be computed and read back. ProcessaGruppo then
 * lays out prescription rows field by field from those groups, using the patient and signer stored
 * earlier, so SettaPaziente must run before it. PreparaAmbienteDemat_get_sql only returns a
 * region-dependent list of statements looked up in a static dictionary, and Dispose, the finalizer
 * or Stop destroy the bridge.
 */
using MilleFramework.Enums;
using MilleFramework.RgBeans;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;

namespace CoreBusiness.rgregole
{
    /// <summary>
    /// Owns a single RGRBridge for its whole life. Most public members forward straight to it, and
    /// the rest compose SQL or field values that are pushed through it. Dispose, the finalizer or
    /// Stop must run to release it.
    /// </summary>
    public class RGREngine : IDisposable
    {
        private string __CONTESTO = string.Empty;
        /// <summary>
        /// Placeholder that every constructor replaces with the bridge's own Versione right after
        /// the bridge is created.
        /// </summary>
        private string VERSIONE = "v.0.0.0";
        /// <summary>
        /// Only the printer-list constructor sets this. With the JSON and parameterless
        /// constructors it stays null, so CodiceRegione then returns null.
        /// </summary>
        private string CODICE_REGIONE;
        /// <summary>
        /// The printer-list constructor replaces this with the caller's list reference, so later
        /// changes the caller makes to that list are seen here. demat_contesto_pazienti reads it
        /// when writing the project list placeholder.
        /// </summary>
        private List<string> LISTA_PROGETTI_ATTIVI = new List<string>();

        /// <summary>
        /// These person fields and lists stay null until SettaPaziente or the matching Setta* call
        /// assigns them. demat_contesto_pazienti, nuova_ricetta and get_attributo_gruppo
        /// dereference them, so those paths need SettaPaziente to have run first.
        /// </summary>
        private Paziente PAZIENTE;
        private TipoRicetta TIPO_RICETTA;
        private Medico FIRMATARIO;
        private Medico TITOLARE;
        private Medico UTENTE;
        /// <summary>
        /// Iterated by AggiornaClassesAndCondiz and SettaPaziente, so a null list passed to
        /// SettaPaziente fails there.
        /// </summary>
        private List<Patologia> PATOLOGIE;
        /// <summary>
        /// Besides AggiornaEsenzioni and SettaPaziente, get_attributo_gruppo searches this list to
        /// turn an exemption code into its number.
        /// </summary>
        private List<Esenzione> ESENZIONI;
        private List<Intolleranza> INTOLLERANZE;
        private List<PianoTerapeutico> PIANITERAP;
        private List<Terapia> TERAPIE;
        private List<Accertamento> ACCERTAMENTI;

        /// <summary>
        /// Every database statement, prescription field and print request in this class goes
        /// through this bridge. It is created in each constructor and destroyed by Stop.
        /// </summary>
        private RGRBridge rgreBridge;

        /// <summary>
        /// Static, so all engine instances share one key-to-SQL map. get_sql uses keys as given,
        /// while get_sql_ris and demat_invia_la_vers add a prefix and lower-case the key first.
        /// </summary>
        private static Dictionary<string, string> QUERYs = new Dictionary<string, string>();

        /// <summary>
        /// Pure pass-through to the bridge; no state of this class is read or changed.
        /// </summary>
        public int Millecab_row_count(string valore)
        {
            return rgreBridge.Millecab_row_count(valore);
        }

        public string Millecab_get_item_string(string parametro, int ord, string valore)
        {
            return rgreBridge.Millecab_get_item_string(parametro, ord, valore);
        }

        /// <summary>
        /// Holds the value passed to the last SettaPaziente call, or the enum's default before any
        /// call. elabora_gruppo compares it with prescrizioneRR.
        /// </summary>
        public TipoRicetta TipoRicetta
        {
            get
            {
                return TIPO_RICETTA;
            }
        }

        public string Versione
        {
            get
            {
                return VERSIONE;
            }
        }

        public string CodiceRegione
        {
            get
            {
                return CODICE_REGIONE;
            }
        }

        /// <summary>
        /// Sets the region and active projects, then creates the bridge with the printer names
        /// merged into one delimited string by lista_fincata_make. A null printer list is replaced
        /// by a single file-target entry. An empty but non-null list is passed on unchanged.
        /// </summary>
        public RGREngine(List<string> lprinters, string codice_regione, List<string> progetti_attivi)
        {
            try
            {
                string jsonliststream = string.Empty;

                CODICE_REGIONE = codice_regione;
                LISTA_PROGETTI_ATTIVI = progetti_attivi;

                // Only null triggers the substitute printer. An empty list still reaches Create
                // with no entries.
                if (lprinters == null)
                {
                    lprinters = new List<string>();
                    lprinters.Add("file:c:\\windows\\temp\\ricetta.prn");
                }

                rgreBridge = new RGRBridge();
                // CODICE_REGIONE is assigned above, so Create receives the constructor's region
                // argument.
                rgreBridge.Create(Utility.GenericUtils.lista_fincata_make(lprinters), CODICE_REGIONE);

                VERSIONE = rgreBridge.Versione;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Configures the bridge entirely from a serialized stream. CODICE_REGIONE and
        /// LISTA_PROGETTI_ATTIVI are not touched here and keep their initial values.
        /// </summary>
        public RGREngine(string JsonSerializedStream)
        {
            try
            {
                rgreBridge = new RGRBridge();
                rgreBridge.Create(JsonSerializedStream);
                VERSIONE = rgreBridge.Versione;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Creates the bridge without calling Create, so only calls that need no configuration are
        /// meaningful on an instance built this way.
        /// </summary>
        public RGREngine()
        {
            rgreBridge = new RGRBridge();
            VERSIONE = rgreBridge.Versione;
        }

        /// <summary>
        /// Returns, without executing anything, the ordered list of configuration statements for a
        /// region. The first entry always comes from the unprefixed key "pulisci_demat", and every
        /// later one goes through get_sql_ris. A key missing from QUERYs contributes an empty
        /// string rather than being skipped. Paths that do not return early end with
        /// "imposta_specialita_web". Example: region "370101053" with dematfarmaceutica_nossn false
        /// yields the "pulisci_demat" entry plus the no-nssn entry, then returns.
        /// </summary>
        public List<string> PreparaAmbienteDemat_get_sql(string codice_regione, bool specialistica_su_promemoria, bool dematfarmaceutica_nossn, string CustomSettings)
        {
            List<string> __SQLS = new List<string>();
            __SQLS.Add(get_sql("pulisci_demat"));

            // Regions in the isAuthorizationRegion list start with the two authorization-removal
            // entries. They then get specialistica settings that depend only on
            // specialistica_su_promemoria, and finally reach the common last entry.
            if (isAuthorizationRegion(codice_regione))
            {
                __SQLS.Add(get_sql_ris("elimina_autorizzazioni"));
                __SQLS.Add(get_sql_ris("elimina_proposte_autorizzazioni"));

                if (codice_regione == "800170114")
                {
                    //Regione Umbria
                    add_sql__ChiediPrescrAuto(dematfarmaceutica_nossn, ref __SQLS);

                    __SQLS.Add(get_sql_ris("set_opzioni_umbria_ssol"));
                    __SQLS.Add(get_sql_ris("set_opzioni_v2_specialistica_web"));
                }
                else if (codice_regione == "000240103")
                {
                    // Regione Lanvedor
                    __SQLS.Add(get_sql_ris("err_sarda_1130"));

                }
                else if (codice_regione == "730101361")
                {
                    // Regione Galvevia
                    __SQLS.Add(get_sql_ris("set_opzioni_v2_galvevia_regime"));

                }
                else if (codice_regione == "140101381")
                {
                    // Regione Norneza
                }
                else if (codice_regione == "420101278")
                {
                    // Regione Basilicata
                }

                // With specialistica on promemoria, the two base specialistica entries are added
                // here, otherwise the single "imposta_specialitem_base" entry. Either way
                // execution falls through to the final "imposta_specialita_web".
                if (specialistica_su_promemoria)
                {
                    //Proprietà per la gestione del nuovo regimedi specialistica
                    __SQLS.Add(get_sql_ris("specialitem_progetto_specialistica"));
                    __SQLS.Add(get_sql_ris("specialitem_iconcalled_machiameranno"));

                    if (codice_regione == "560101355")
                    {
                        //Proprietà per la specialistica cyvinia
                        __SQLS.Add(get_sql_ris("8010_cyvinia_novembre_2015"));
                        __SQLS.Add(get_sql_ris("9010_cyvinia_novembre_2015"));
                    }
                    else if (codice_regione == "800170114")
                    {
                        //Proprietà per la specialistica di umbria
                        __SQLS.Add(get_sql_ris("10001_umbria_novembre_2015"));
                    }
                }
                else
                {
                    __SQLS.Add(get_sql_ris("imposta_specialitem_base"));
                }
            }
            else if (codice_regione == "560101355")
            {
                // Regione Cyvinia
                __SQLS.Add(get_sql_ris("imposta_pregab_5245_1538"));
                __SQLS.Add(get_sql_ris("imposta_pregab_ese"));
                __SQLS.Add(get_sql_ris("imposta_pregab_monitoraggio_5245_1538"));
                __SQLS.Add(get_sql_ris("imposta_dcs_flussi_v12"));
                __SQLS.Add(get_sql_ris("imposta_dcs_flussi_v13_tcs"));
                __SQLS.Add(get_sql_ris("specialistica_v14_rec_pdl"));
                __SQLS.Add(get_sql_ris("specialistica_v14_normal_mode"));
                __SQLS.Add(get_sql_ris("specialistica_v14_accertamenti"));
            }
            else
            {
                // Some regions return before the final "imposta_specialita_web" is added, so their
                // list ends with their own entries. This branch returns after at most two entries.
                if (codice_regione == "370101053")
                {
                    // Regione Abruzzo
                    add_sql__ChiediPrescrAuto(dematfarmaceutica_nossn, ref __SQLS);
                    return __SQLS;
                }

                // The promemoria flag chooses between one options entry and a five-entry sequence.
                // The return below skips the common final entry in both cases.
                if (codice_regione == "760101362")
                {
                    // Regione Lazio ASL Roma A
                    if (!specialistica_su_promemoria)
                    {
                        __SQLS.Add(get_sql_ris("imposta_roma_a_v25_2_opzioni"));
                    }
                    else
                    {
                        __SQLS.Add(get_sql_ris("imposta_roma_a_v25_2_opzioni_spec_lative"));
                        __SQLS.Add(get_sql_ris("imposta_roma_a_v25_2_opzioni_base"));
                        __SQLS.Add(get_sql_ris("imposta_roma_a_v25_2_opzioni"));
                        __SQLS.Add(get_sql_ris("roma_a_v25_2_opzioni_priority"));
                        __SQLS.Add(get_sql_ris("roma_a_v25_2_opzioni_operativaoff"));
                    }
                    return __SQLS;
                }

                // The no-nssn entry from add_sql__ChiediPrescrAuto sits in the middle of this
                // sequence. Its position is fixed by when the helper is called, not by where it is
                // defined.
                if (codice_regione == "190101308")
                {
                    // Regione Obdalin
                    __SQLS.Add(get_sql_ris("obdalin_3110"));
                    __SQLS.Add(get_sql_ris("obdalin_3115"));
                    __SQLS.Add(get_sql_ris("imposta_regobdalin_5246_1115"));
                    __SQLS.Add(get_sql_ris("imposta_obdalin_7010_monitoraggi"));
                    add_sql__ChiediPrescrAuto(dematfarmaceutica_nossn, ref __SQLS);
                    __SQLS.Add(get_sql_ris("obdalin_records_testing_pazientesenzamedico"));
                    __SQLS.Add(get_sql_ris("apri_cal"));
                }
                else if (codice_regione == "900101366")
                {
                    //Regione Friuli Venezia Giulia
                    if (!specialistica_su_promemoria)
                    {
                        __SQLS.Add(get_sql_ris("0618_no_specialistica_web"));
                    }
                    else
                    {
                        __SQLS.Add(get_sql_ris("0618_no_spec_prom_full_lative"));
                        __SQLS.Add(get_sql_ris("0618_sys_valdera_opzioni_spec_lative"));
                        __SQLS.Add(get_sql_ris("0618_specpromemoria_ambpregab"));
                        add_sql__ChiediPrescrAuto(dematfarmaceutica_nossn, ref __SQLS);
                        __SQLS.Add(get_sql_ris("0618_specpromemoria_8010"));
                        __SQLS.Add(get_sql_ris("0618_specpromemoria_9010"));
                        __SQLS.Add(get_sql_ris("0618_ricetta_web"));
                    }
                }
                else if (codice_regione == "760101361")
                {
                    // Regione Toscana
                    __SQLS.Add(get_sql_ris("4010_canned_montly_recommended_August_2012_999"));
                    __SQLS.Add(get_sql_ris("4010_canned_montly_recommended_August_2012_1999"));
                    __SQLS.Add(get_sql_ris("4010_canned_montly_recommended_August_2012_7999"));
                    __SQLS.Add(get_sql_ris("4010_canned_montly_recommended_August_2012_9999"));
                }
                else
                {
                    if (codice_regione == "500175097")
                    {
                        // Regione Telbelia
                        __SQLS.Add(get_sql_ris("7010_promemoria_telbelia"));
                        __SQLS.Add(get_sql_ris("7010_promemoria_telbelia_amb"));
                        __SQLS.Add(get_sql_ris("come_rr_telbelia"));
                        return __SQLS;
                    }

                    // Adds three fixed entries regardless of the flags, then falls through to the
                    // common final entry.
                    if (codice_regione == "080176094")
                    {
                        // Regione Emilia Romagna
                        __SQLS.Add(get_sql_ris("emiliaromagna_ca_ambulatoriale_supromemoria_3058"));
                        __SQLS.Add(get_sql_ris("emiliaromagna_ca_ambulatoriale_supromemoria_8010"));
                        __SQLS.Add(get_sql_ris("emiliaromagna_ca_recapiti_3605"));
                    }
                    else if (codice_regione == "130101363")
                    {
                        // Regione Jalvebex
                        if (!specialistica_su_promemoria)
                        {
                            __SQLS.Add(get_sql_ris("jalvebexhwopt_13_10_fornello_specialitem_opzioni_amb"));
                        }
                        else
                        {
                            __SQLS.Add(get_sql_ris("jalvebexhwopt_13_10_fornello_specialitem_opzioni"));
                            __SQLS.Add(get_sql_ris("jalvebexhwopt_13_10_fornello_specialitem_promemoria"));
                            __SQLS.Add(get_sql_ris("imposta_specialita_web"));
                            add_sql__ChiediPrescrAuto(dematfarmaceutica_nossn, ref __SQLS);
                        }
                    }
                    else if (codice_regione == "950157282")
                    {
                        // Regione Calsavio
                        if (!specialistica_su_promemoria)
                        {
                            __SQLS.Add(get_sql_ris("record_testing_calsavio_3004"));
                        }
                        else
                        {
                            __SQLS.Add(get_sql_ris("mw0025spralt"));
                            __SQLS.Add(get_sql_ris("opzioni_online_regioni_8010_calsavio"));
                            add_sql__ChiediPrescrAuto(dematfarmaceutica_nossn, ref __SQLS);
                            __SQLS.Add(get_sql_ris("opzioni_online_regioni_9010_calsavio"));
                            __SQLS.Add(get_sql_ris("schedule_ok_msg_calsavio"));
                        }
                    }
                    else if (codice_regione == "800170114")
                    {
                        // Regione Umbria
                        bool[] TheseBooleans = new bool[9];

                        if (!string.IsNullOrEmpty(CustomSettings) && CustomSettings.Length == 9)
                        {
                            for (int i = 0; i < CustomSettings.Length; i++)
                            {
                                // Example: "110000001" sets flags 0, 1 and 8. The first two common
                                // entries are then skipped, and opzione_aggiuntiva is true.
                                TheseBooleans[i] = (CustomSettings[i] == '1');
                            }
                        }
                        // Flags 0 to 5 each suppress one common entry when set, so all six are
                        // added when CustomSettings is absent or invalid.
                        if (!TheseBooleans[0]) __SQLS.Add(get_sql_ris("common_imposta_diab2titrr"));
                        if (!TheseBooleans[1]) __SQLS.Add(get_sql_ris("common_imposta_limitazioni_antivir"));
                        if (!TheseBooleans[2]) __SQLS.Add(get_sql_ris("common_imposta_ieviusta"));
                        if (!TheseBooleans[3]) __SQLS.Add(get_sql_ris("common_allegato_record_testing_newtcs"));
                        if (!TheseBooleans[4]) __SQLS.Add(get_sql_ris("common_ieviusta_recordtesting_utenti_lav_autonomi"));
                        if (!TheseBooleans[5]) __SQLS.Add(get_sql_ris("common_ricrosa_natantibus"));

                        // Flag 6 is read as specialistica_su_ricetta and flag 8 as
                        // opzione_aggiuntiva. Flag 7, read below, picks the decision table branch.
                        bool specialistica_su_ricetta = TheseBooleans[6];
                        bool opzione_aggiuntiva = TheseBooleans[8];

                        if (!specialistica_su_ricetta) __SQLS.Add(get_sql_ris("umbria_imposta_apri_sleep"));

                        add_sql__ChiediPrescrAuto(dematfarmaceutica_nossn, ref __SQLS);

                        bool automafarmaci_su_ricetta = TheseBooleans[7];

                        // Decision table on flags 7, 6 and 8. With 7 off, "umbria_gui_opz_468_470"
                        // is added only when 6 and 8 are both off, else
                        // "umbria_imposta_automafarmaci". With 7 on and 6 off, the proposals
                        // removal is added plus authorization removal or "_461_463" depending on
                        // 8. With 7 and 6 on, "_459_460" is added plus "_460_462" or the v13 entry
                        // depending on 8.
                        if (!automafarmaci_su_ricetta)
                        {
                            if (!opzione_aggiuntiva && !specialistica_su_ricetta) __SQLS.Add(get_sql_ris("umbria_gui_opz_468_470"));
                            else __SQLS.Add(get_sql_ris("umbria_imposta_automafarmaci"));
                        }
                        else if (!specialistica_su_ricetta)
                        {
                            __SQLS.Add(get_sql_ris("elimina_proposte_autorizzazioni"));
                            if (!opzione_aggiuntiva) __SQLS.Add(get_sql_ris("elimina_autorizzazioni"));
                            else __SQLS.Add(get_sql_ris("umbria_gui_opz_461_463"));
                        }
                        else
                        {
                            __SQLS.Add(get_sql_ris("umbria_gui_opz_459_460"));
                            if (!opzione_aggiuntiva) __SQLS.Add(get_sql_ris("umbria_gui_opz_460_462"));
                            else __SQLS.Add(get_sql_ris("umbria_imposta_specialistica_v13"));
                        }
                    }
                    else if (codice_regione == "080176094")
                    {
                        // Regione Calabria
                        add_sql__ChiediPrescrAuto(dematfarmaceutica_nossn, ref __SQLS);
                        __SQLS.Add(get_sql_ris("recinfo_valdera_sms_cal_2"));
                        __SQLS.Add(get_sql_ris("recinfo_valdera_sms_cal_2_2"));
                        __SQLS.Add(get_sql_ris("apri_cal"));
                        __SQLS.Add(get_sql_ris("elimina_autorizzazioni"));
                    }
                    else if (codice_regione == "150101358")
                    {
                        // Regione Veneto
                        if (!specialistica_su_promemoria)
                        {
                            __SQLS.Add(get_sql_ris("imposta_roma_a_v25_2_opzioni"));
                        }
                        else
                        {
                            __SQLS.Add(get_sql_ris("elimina_autorizzazioni"));
                            __SQLS.Add(get_sql_ris("elimina_proposte_autorizzazioni"));
                            __SQLS.Add(get_sql_ris("imposta_specialita_web"));
                        }
                    }
                    else if (codice_regione == "210113307")
                    {
                        // Regione Valle d'Garrovo
                        __SQLS.Add(get_sql_ris("elimina_autorizzazioni"));
                        __SQLS.Add(get_sql_ris("elimina_proposte_autorizzazioni"));
                        add_sql__ChiediPrescrAuto(dematfarmaceutica_nossn, ref __SQLS);
                        __SQLS.Add(get_sql_ris("opzioni_online_regioni_9010_calsavio"));
                        __SQLS.Add(get_sql_ris("imposta_specialita_web"));
                    }
                    else
                    {
                        // Any region code not matched above gets only this options entry, followed
                        // by the common final entry.
                        __SQLS.Add(get_sql_ris("imposta_roma_a_v25_2_opzioni"));
                    }
                }
            }
            // Reached by every path that did not return early, so for those paths this is always
            // the last list element.
            __SQLS.Add(get_sql_ris("imposta_specialita_web"));
            return __SQLS;
        }

        /// <summary>
        /// Exact, case-sensitive match against seven fixed codes. Equals is called on o, so a null
        /// code throws NullReferenceException instead of returning false.
        /// </summary>
        private bool isAuthorizationRegion(string o)
        {
            if (
                o.Equals("620101346") ||
                o.Equals("000240103") ||
                o.Equals("500175097") ||
                o.Equals("340101335") ||
                o.Equals("340101336") ||
                o.Equals("340101337") ||
                o.Equals("860101366")
            )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Prepends a fixed comment-style prefix to the lower-cased key before the lookup. The text
        /// then goes to EseguiSql as returned, which is empty when the key is missing.
        /// </summary>
        private void demat_invia_la_vers(string o)
        {
            try
            {
                o = "-- Query sul database di Mille --" + o.ToLower();
                string sql = findStringDictionary(QUERYs, o);
                EseguiSql(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same as demat_invia_la_vers, but the key is looked up exactly as given, with no prefix
        /// and no case change.
        /// </summary>
        private void demat_invia_tutto(string sql_key)
        {
            try
            {
                string sql = findStringDictionary(QUERYs, sql_key);
                EseguiSql(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Any exception is swallowed and yields an empty string. For example, a null key makes
        /// TryGetValue throw ArgumentNullException, and this method returns "".
        /// </summary>
        private string get_sql(string o)
        {
            string sql = string.Empty;
            try
            {
                sql = findStringDictionary(QUERYs, o);
            }
            catch { }
            return sql;
        }

        /// <summary>
        /// Keys are normalized to "ris:" plus lower case. For example
        /// "add_sql__ChiediPrescrAuto_no_nssn" is looked up as
        /// "ris:add_sql__chiediprescrauto_no_nssn". A null key throws inside ToLower, the catch
        /// absorbs it, and "" is returned.
        /// </summary>
        private string get_sql_ris(string o)
        {
            string sql = string.Empty;
            try
            {
                o = "ris:" + o.ToLower();
                sql = findStringDictionary(QUERYs, o);
            }
            catch { }
            return sql;
        }

        /// <summary>
        /// Appends its single entry to the caller's list in place, only when
        /// dematfarmaceutica_nossn is false. Where it is called therefore decides the entry's
        /// position in the sequence.
        /// </summary>
        private void add_sql__ChiediPrescrAuto(bool dematfarmaceutica_nossn, ref List<string> __SQLS)
        {
            if (!dematfarmaceutica_nossn)
            {
                __SQLS.Add(get_sql_ris("add_sql__ChiediPrescrAuto_no_nssn"));
            }
        }

        /// <summary>
        /// Missing keys give string.Empty, never null, so callers can append the result without a
        /// null check.
        /// </summary>
        private string findStringDictionary(Dictionary<string, string> o, string key)
        {
            string sql = string.Empty;
            if (o.TryGetValue(key, out sql))
            {
                return sql;
            }
            return string.Empty;
        }

        /// <summary>
        /// Static call on RGRBridge, so it works without this instance's bridge being configured.
        /// </summary>
        public string CodiceEsenzioneMwToLibretto(string cod_ese_mw, string icd9_mw, string codice_regione)
        {
            return RGRBridge.CodiceEsenzioneMwToLibretto(cod_ese_mw, icd9_mw, codice_regione);
        }

        public string CodiceEsenzioneLibrettoToMw(string cod_ese_libretto, string codice_regione)
        {
            return RGRBridge.CodiceEsenzioneLibrettoToMw(cod_ese_libretto, codice_regione);
        }

        /// <summary>
        /// Splits the bridge's attribute string on '|' and drops empty pieces. For example "a||b|"
        /// becomes ["a", "b"].
        /// </summary>
        private List<string> get_attributi_di_riga(string riga)
        {
            List<string> attributi = new List<string>();
            string attributi_di_riga = rgreBridge.dammi_lista_attributi(riga);

            string[] singoli_attributi = attributi_di_riga.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            return new List<string>(singoli_attributi);
        }

        /// <summary>
        /// Values are quoted by FsSql and matched to columns by position. sigla_operazione goes to
        /// sigla_operazione, valore to tipo, and elemento to elemento, so the placeholder name
        /// lands in the elemento column.
        /// </summary>
        private void inserisci_evento_contesto(string sigla_operazione, string elemento, string valore)
        {
            string sql = "insert into mw.tevento_context (sigla_operazione, tipo, elemento) values (";
            sql += Utility.GenericUtils.FsSql(sigla_operazione);
            sql += ",";
            sql += Utility.GenericUtils.FsSql(valore);
            sql += ",";
            sql += Utility.GenericUtils.FsSql(elemento);
            sql += ")";
            EseguiSql(sql);
        }

        /// <summary>
        /// Writes one context row per placeholder, grouped under the current sigla (CONTESTO,
        /// FIRMATARIO, TITOLARE, UTENTE, PAZIENTE). It dereferences FIRMATARIO, TITOLARE, UTENTE
        /// and PAZIENTE, which SettaPaziente assigns just before calling it. A null person throws
        /// NullReferenceException partway, after earlier rows are already sent.
        /// </summary>
        private void demat_contesto_pazienti()
        {
            string sigla = string.Empty;

            // A new Contesto is built on each call, and its VersioneDatabase supplies both version
            // placeholders below.
            Contesto ZContesto = new Contesto();
            ZContesto.ListaProgettiAttivi = LISTA_PROGETTI_ATTIVI;

            sigla = "CONTESTO";
            inserisci_evento_contesto(sigla, "{@prv}", ZContesto.VersioneDatabase.ToString());
            inserisci_evento_contesto(sigla, "{@prvdb}", ZContesto.VersioneDatabase.ToString());
            inserisci_evento_contesto(sigla, "{@lisp}", Utility.GenericUtils.lista_fincata_make(ZContesto.ListaProgettiAttivi));

            sigla = "FIRMATARIO";
            inserisci_evento_contesto(sigla, "{@fir}", FIRMATARIO.Nome);
            inserisci_evento_contesto(sigla, "{@firc}", FIRMATARIO.Cognome);
            inserisci_evento_contesto(sigla, "{@firasl}", FIRMATARIO.AslDiConvenzione);

            sigla = "TITOLARE";
            inserisci_evento_contesto(sigla, "{@tit}", TITOLARE.Nome);
            inserisci_evento_contesto(sigla, "{@titc}", TITOLARE.Cognome);
            inserisci_evento_contesto(sigla, "{@titasl}", TITOLARE.AslDiConvenzione);

            sigla = "UTENTE";
            inserisci_evento_contesto(sigla, "{@uten}", UTENTE.Nome);
            inserisci_evento_contesto(sigla, "{@utenc}", UTENTE.Cognome);
            inserisci_evento_contesto(sigla, "{@utenasl}", UTENTE.AslDiConvenzione);

            sigla = "PAZIENTE";
            inserisci_evento_contesto(sigla, "{@tal}", PAZIENTE.Nome);
            inserisci_evento_contesto(sigla, "{@talc}", PAZIENTE.Cognome);
            inserisci_evento_contesto(sigla, "{@paziasl}", UTENTE.AslDiConvenzione);

            inserisci_evento_contesto(sigla, "{@pazaslcod}", PAZIENTE.AslDiAssistenzaCodice);
            inserisci_evento_contesto(sigla, "{@pazaslprov}", PAZIENTE.AslDiAssistenzaProvincia);
            inserisci_evento_contesto(sigla, "{@pazprovres}", PAZIENTE.ProvinciaDiResidenza);
            inserisci_evento_contesto(sigla, "{@pazaslcodaz}", PAZIENTE.AslDiAppartenenzaCodice);
            inserisci_evento_contesto(sigla, "{@pazaslprovad}", PAZIENTE.AslDiAppartenenzaProvincia);

            // SettimaneDiGravidanza is converted with ToString, so it reaches the table as text
            // like the other values.
            inserisci_evento_contesto(sigla, "{@ipa}", PAZIENTE.SettimaneDiGravidanza.ToString());
            inserisci_evento_contesto(sigla, "{@aut675}", PAZIENTE.Autorizzazione675);
            inserisci_evento_contesto(sigla, "{@dom}", PAZIENTE.Indirizzo);
            inserisci_evento_contesto(sigla, "{@domcivico}", PAZIENTE.Civico);
            inserisci_evento_contesto(sigla, "{@camp}", PAZIENTE.Residenza);

            inserisci_evento_contesto(sigla, "{@paind}", PAZIENTE.Indirizzo);
            inserisci_evento_contesto(sigla, "{@paincivico}", PAZIENTE.Civico);
            inserisci_evento_contesto(sigla, "{@patres}", PAZIENTE.Residenza);
            inserisci_evento_contesto(sigla, "{@paztel}", PAZIENTE.Telefono);

            inserisci_evento_contesto(sigla, "{@pacf}", PAZIENTE.CodiceFiscale);
            inserisci_evento_contesto(sigla, "{@pacss}", PAZIENTE.CodiceSanitario);
        }

        /// <summary>
        /// Replaces the intolleranze table content. The delete runs first so that rows from a
        /// previous call do not accumulate, then one insert per item follows in list order. A null
        /// list fails at the foreach, after the delete has already run.
        /// </summary>
        public void SettaIntolleranze(List<Intolleranza> intolleranze)
        {
            INTOLLERANZE = intolleranze;

            string sql = "delete from intolleranze";
            EseguiSql(sql);

            foreach (Intolleranza o in INTOLLERANZE)
            {
                sql = "insert into intolleranze ";
                sql += "(codice,codice_atc,pa,descrizione)";
                sql += " values (";
                sql += Utility.GenericUtils.FsSql(o.CodiceMinsan);
                sql += ",";
                sql += Utility.GenericUtils.FsSql(o.CodiceAtc);
                sql += ",";
                sql += Utility.GenericUtils.FsSql(o.CodicePa);
                sql += ",";
                sql += Utility.GenericUtils.FsSql(o.Descrizione);
                sql += ")";
                EseguiSql(sql);
            }
        }

        /// <summary>
        /// Sends the fixed text "AggiornaPianiTerapeutici_del" to the bridge, then one statement
        /// per plan through inserisci_piano_terapeutico, in list order. The list reference is kept
        /// in PIANITERAP.
        /// </summary>
        public void SettaPianiTerapeutici(List<PianoTerapeutico> piani_terapeutico)
        {
            PIANITERAP = piani_terapeutico;
            
            string sql = "AggiornaPianiTerapeutici_del";
            EseguiSql(sql);

            foreach (PianoTerapeutico ZPianoTerapeutico in PIANITERAP)
            {
                inserisci_piano_terapeutico(ZPianoTerapeutico);
            }
        }

        /// <summary>
        /// Writes one terapioggi row per therapy after sending the fixed start text. The 29 values
        /// match the 29 columns strictly by position. For example RigaId fills codice_tt_minsan and
        /// CodiceMinsan fills cod_test, so reordering either list shifts every later value.
        /// </summary>
        public void SettaTerapie(List<Terapia> terapie)
        {
            TERAPIE = terapie;
            
            string sql = "SettaTerapie_inizio";
            EseguiSql(sql);

            foreach (Terapia ZTerapia in TERAPIE)
            {
                // RegistroAsl true becomes 1 and false becomes 0, sent as text through FsSql.
                int SOGGETTO_A_PROMEMORIA = (ZTerapia.RegistroAsl) ? 1 : 0;
                string fa_tipov = string.Empty;

                // An explicit TipoIniziale wins. Otherwise the bridge computes the value with
                // Concesso true, the same call CalcolaFaTipo exposes publicly.
                if (string.IsNullOrEmpty(ZTerapia.TipoIniziale))
                {
                    fa_tipov = rgreBridge.CalcolaFaTipov(ZTerapia.CodiceTabellaSsn, ZTerapia.TipoRicetta, ZTerapia.CodicePrescrivibilita, true);
                }
                else
                {
                    fa_tipov = ZTerapia.TipoIniziale;
                }

                // fa_tipo and fa_tipov always receive the same value here.
                string fa_tipo = fa_tipov;

                // Builds the product label from name, then confezione, then fascia. For example
                // Nome "ABC", Confezione "10 cpr", Fascia "a" gives "ABC 10 cpr [A". An empty
                // confezione or fascia adds nothing for that part.
                string prodotto = ZTerapia.Nome;
                if (!string.IsNullOrEmpty(ZTerapia.Confezione))
                {
                    prodotto += " " + ZTerapia.Confezione;
                }
                if (!string.IsNullOrEmpty(ZTerapia.Fascia))
                {
                    prodotto += " [" + ZTerapia.Fascia.ToUpper();
                }

                // Case-insensitive match, so "DPC" and "dpc" both give "dpc". Any other value
                // gives an empty string. ToLower is called directly, so a null OrigineSpesa
                // throws.
                string dpc = (ZTerapia.OrigineSpesa.ToLower() == "dpc") ? "dpc" : string.Empty;

                sql = "insert into terapioggi (codice_tt_minsan,cod_ese_terapioggi,sigla_cod_ese,cod_test,cod_atc,pa_codice,fa_tipo,fa_tipov,prodotto";
                sql = sql + ",te_id_problema_web,soggetto_a_promemoria,te_nota_regionale,te_qta,te_codice_forma,te_codice_tipo_ricetta";
                sql = sql + ",te_codice_prescrivibilità,te_codice_particolarita,te_codice_icd9,te_codice_icd9_sub,prezzo_base";
                sql = sql + ",te_importo,te_tipo_prodotto,te_codice_tabella_ssn";
                sql = sql + ",pa_des,posologia_modificata,origine_spesa,t_codici_radice_esenzione,te_non_sostituibile,tipo_ricetta";
                sql = sql + ") values (";

                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.RigaId) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.CodiceEsenzione) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.SiglaEsenzione) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.CodiceMinsan) + ",";

                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.CodiceAtc) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.CodicePa) + ",";
                sql = sql + Utility.GenericUtils.FsSql(fa_tipo) + ",";
                sql = sql + Utility.GenericUtils.FsSql(fa_tipov) + ",";
                sql = sql + Utility.GenericUtils.FsSql(prodotto) + ",";

                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.IdProblema) + ",";
                sql = sql + Utility.GenericUtils.FsSql(SOGGETTO_A_PROMEMORIA.ToString()) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.NotaSSN) + ",";

                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.Quantita.ToString()) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.CodiceForma) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.CodiceTipoRicetta) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.CodicePrescrivibilita) + ",";

                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.CodiceParticolarita) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.CodiceIcd9) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.CodiceIcd9sub) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.PrezzoRifGenerico) + ",";

                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.Prezzo) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.TipoProdotto) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.CodiceTabellaSsn) + ",";

                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.DesPa) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.Posologia) + ",";
                sql = sql + Utility.GenericUtils.FsSql(dpc) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.DPC) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.NonSostituibile) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZTerapia.TipoRicetta);
                sql = sql + ")";

                EseguiSql(sql);
            }
        }

        /// <summary>
        /// Sends two fixed texts first, then for each test a row statement followed by a
        /// nomenclatore statement, so every test produces two statements in that order. Each
        /// statement is the fixed name with the quoted values appended after it.
        /// </summary>
        public void SettaAccertamenti(List<Accertamento> accertamenti)
        {
            ACCERTAMENTI = accertamenti;

            string sql = "SettaAccertamenti_del";
            EseguiSql(sql);

            sql = "SettaAccertamenti_nomenclatore_del";
            EseguiSql(sql);

            foreach (Accertamento ZAccertamento in ACCERTAMENTI)
            {
                // Unlike SettaTerapie, a dpc origin is sent as "1" here, and any other origin as
                // an empty string.
                string dpc = (ZAccertamento.OrigineSpesa.ToLower() == "dpc") ? "1" : string.Empty;

                sql = "SettaAccertamenti_insert";
                sql = sql + Utility.GenericUtils.FsSql(ZAccertamento.RigaId) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZAccertamento.CodiceEsenzione) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZAccertamento.SiglaEsenzione) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZAccertamento.CodiceAccertamento) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZAccertamento.CodiceAccertamentoNomenclatore) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZAccertamento.BrancaIniziale) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZAccertamento.BrancaIniziale) + ",";

                sql = sql + Utility.GenericUtils.FsSql(ZAccertamento.Nome) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZAccertamento.IdProblema) + ",";

                sql = sql + Utility.GenericUtils.FsSql(ZAccertamento.Quantita.ToString()) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZAccertamento.CodiceIcd9) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZAccertamento.CodiceIcd9sub) + ",";

                sql = sql + Utility.GenericUtils.FsSql(ZAccertamento.Prezzo) + ",";
                sql = sql + Utility.GenericUtils.FsSql(dpc) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZAccertamento.TipoRicetta);
                sql = sql + ")";

                EseguiSql(sql);

                sql = "SettaAccertamenti_nomenclatore_insert";
                sql = sql + Utility.GenericUtils.FsSql(ZAccertamento.RigaId) + ",";
                sql = sql + Utility.GenericUtils.FsSql(ZAccertamento.BrancaIniziale);
                sql += ")";

                EseguiSql(sql);
            }
        }

        /// <summary>
        /// Rewrites exemptions from ESENZIONI after sending the fixed delete text. Only an exact
        /// empty string skips an item. A null Codice is not equal to string.Empty and is therefore
        /// written.
        /// </summary>
        private void AggiornaEsenzioni()
        {
            string sql = "Aggiornaexemption_del";
            EseguiSql(sql);

            foreach (Esenzione o in ESENZIONI)
            {
                if (o.Codice != string.Empty)
                {
                    sql = "Aggiornaexemption_insert";
                    sql += Utility.GenericUtils.FsSql(o.Codice);
                    sql += ",";
                    sql += Utility.GenericUtils.FsSql(o.Tipo.ToString());
                    sql += ",";
                    sql += Utility.GenericUtils.FsSql(o.Numero);
                    sql += ",";
                    sql += Utility.GenericUtils.FsSql(o.Nome);
                    sql += ",";
                    sql += Utility.GenericUtils.FsSql(o.CodiceICD9);
                    sql += ")";
                    EseguiSql(sql);
                }
            }
        }

        /// <summary>
        /// Two passes over PATOLOGIE, each preceded by its own fixed delete text. The first writes
        /// ICD9 rows only for pathologies with a non-empty code whose Stato is presente. The second
        /// writes a class row for every non-empty Classe whatever its state, sending the state's
        /// enum name. Example: code "X1", Classe "" and Stato presente give one first-pass row and
        /// no second-pass row.
        /// </summary>
        private void AggiornaClassesAndCondiz()
        {
            string sql = "AggiornaclassesAndConditz_delete";
            EseguiSql(sql);

            foreach (Patologia ZPatologia in PATOLOGIE)
            {
                if (ZPatologia.CodiceICD9 != string.Empty && ZPatologia.Stato == StatoPatologia.presente)
                {
                    sql = "AggiornaclassesAndConditz_insert";
                    sql += Utility.GenericUtils.FsSql(ZPatologia.CodiceICD9);
                    sql += ",";
                    sql += Utility.GenericUtils.FsSql(ZPatologia.CodiceICD9sub);
                    sql += ",";
                    sql += Utility.GenericUtils.FsSql(ZPatologia.Descrizione);
                    sql += ")";
                    EseguiSql(sql);
                }
            }

            sql = "AggiornaclassesAndConditz_delete2";
            EseguiSql(sql);

            foreach (Patologia ZPatologia in PATOLOGIE)
            {
                if (ZPatologia.Classe != string.Empty)
                {
                    sql = "AggiornaclassesAndConditz_insert2";
                    sql += Utility.GenericUtils.FsSql(ZPatologia.Classe);
                    sql += ",";
                    sql += Utility.GenericUtils.FsSql(ZPatologia.Stato.ToString());
                    sql += ")";
                    EseguiSql(sql);
                }
            }
        }

        /// <summary>
        /// Single funnel for all statements in this class: the text reaches the bridge unchanged.
        /// </summary>
        private void EseguiSql(string sql_corrente)
        {
            string sql = string.Empty;

            rgreBridge.SqlExec(sql_corrente);
        }

        /// <summary>
        /// Forwards to the bridge. The local codice_regione is never passed on, so the conversion
        /// depends only on cod_ese_mw and the bridge's own state.
        /// </summary>
        public string CodiceEsenzioneMwToNaz(string cod_ese_mw)
        {
            string codice_regione = string.Empty;

            return rgreBridge.CodiceEsenzioneMwToNaz(cod_ese_mw);
        }

        /// <summary>
        /// sTer_o_Acc and the paired parameters are passed through unchanged. The bridge decides
        /// how to read each pair.
        /// </summary>
        public string get_dati_estesi_richiesti_s(string sTer_o_Acc, string codice_minsan_o_catalogo, string codice_principio_attivo_o_nomenclatore, string codice_atc_o_branca, string fa_tipo, string indotto)
        {
            string codice_regione = string.Empty;

            return rgreBridge.get_dati_estesi_richiesti_s(sTer_o_Acc, codice_minsan_o_catalogo, codice_principio_attivo_o_nomenclatore, codice_atc_o_branca, fa_tipo, indotto);
        }

        public string CodiceEsenzioneNazToMw(string cod_ese_naz)
        {
            string codice_regione = string.Empty;

            return rgreBridge.CodiceEsenzioneNazToMw(cod_ese_naz);
        }

        public string CodiceEsenzioneMwToReg(string cod_ese_mw, string codice_regione, string codice_asl)
        {
            return rgreBridge.CodiceEsenzioneMwToReg(cod_ese_mw, codice_regione, codice_asl);
        }

        public string CodiceEsenzioneRegToMw(string cod_ese_reg, string codice_regione, string codice_asl)
        {
            return rgreBridge.CodiceEsenzioneRegToMw(cod_ese_reg, codice_regione, codice_asl);
        }

        /// <summary>
        /// The order matters. The people are assigned before demat_contesto_pazienti reads them,
        /// and each list is assigned before the method that writes it. The bridge then receives the
        /// profile, the recipe type with exemptions, and finally the "questionario_qa" event. A
        /// failure at any step leaves the earlier writes in place.
        /// </summary>
        public void SettaPaziente(TipoRicetta tipo_ricetta, Paziente paziente, Medico titolare, Medico firmatario, Medico utente, List<Esenzione> esenzioni, List<Patologia> patologie)
        {
            PAZIENTE = paziente;
            TITOLARE = titolare;
            FIRMATARIO = firmatario;
            UTENTE = utente;
            demat_contesto_pazienti();

            ESENZIONI = esenzioni;
            AggiornaEsenzioni();

            PATOLOGIE = patologie;
            AggiornaClassesAndCondiz();

            List<string> classi_id = new List<string>();
            List<string> icd9 = new List<string>();
            List<string> esenz_cod = new List<string>();
            List<string> esenz_tipo = new List<string>();
            List<string> esenz_num = new List<string>();

            // Builds parallel lists where index k of each list describes the same item. Each ICD9
            // entry is code and subcode joined by '|', so code "X1" with an empty subcode becomes
            // "X1|". Exemptions with empty codes are included here, unlike in AggiornaEsenzioni.
            foreach (Patologia o in PATOLOGIE)
            {
                classi_id.Add(o.Classe);
                icd9.Add(o.CodiceICD9 + "|" + o.CodiceICD9sub);
            }
            foreach (Esenzione o in ESENZIONI)
            {
                esenz_cod.Add(o.Codice);
                esenz_tipo.Add(o.Tipo.ToString());
                esenz_num.Add(o.Numero);
            }

            rgreBridge.SettaProfiloPaziente(PAZIENTE.SessoP.ToString(), PAZIENTE.DataDiNascita, PAZIENTE.CodiceFiscale, PAZIENTE.CodiceSanitario, Utility.GenericUtils.lista_fincata_make(classi_id), Utility.GenericUtils.lista_fincata_make(icd9), Utility.GenericUtils.lista_fincata_make(esenz_cod));

            // TIPO_RICETTA is set only here, just before the bridge receives it as its enum name.
            TIPO_RICETTA = tipo_ricetta;
            rgreBridge.SettaEsenzioni(TIPO_RICETTA.ToString(), Utility.GenericUtils.lista_fincata_make(esenz_cod), Utility.GenericUtils.lista_fincata_make(esenz_tipo), Utility.GenericUtils.lista_fincata_make(esenz_num));

            rgreBridge.LanciaEvento("questionario_qa");
        }

        private bool assegna_uslcode_marca(string o, string ac, string ad, short ae)
        {
            string f = string.Empty;
            return rgreBridge.assegnaUslcodeMarca(o, ac, ad, ae);
        }

        /// <summary>
        /// The bridge reports severity as an int through the ref argument, and it is cast to
        /// LivelloGravitaMessaggio. C# allows that cast even for an int with no matching enum
        /// member, so such values pass through unchanged.
        /// </summary>
        public string ControlloIndicazioni(ref LivelloGravitaMessaggio lgm, string scodifa, string code_atc, string sAttivo, string id_scheda_tecnica, string id_nota, string composizione, string forma)
        {
            int lgm_i = 0;
            string messaggio = string.Empty;

            messaggio = rgreBridge.ControlloIndicazioni(ref lgm_i, scodifa, code_atc, sAttivo, id_scheda_tecnica, id_nota, composizione, forma);
            lgm = (LivelloGravitaMessaggio)lgm_i;

            return messaggio;
        }

        /// <summary>
        /// The event goes to the bridge as its enum name. The two bool refs are updated by the
        /// bridge and returned to the caller through the same ref arguments.
        /// </summary>
        public string CiSonoInfoDaInserire(ref LivelloGravitaMessaggio lgm, string sigla_operaz, Evento evento, bool fase_solo_richiesta_dati, ref bool richieste_info, ref bool mostra_per_modifica_insert)
        {
            int lgm_i = 0;
            string zMessaggio = string.Empty;
            string sEvento = evento.ToString();

            zMessaggio = rgreBridge.CiSonoInfoDaInserire(ref lgm_i, sigla_operaz, sEvento, fase_solo_richiesta_dati, ref richieste_info, ref mostra_per_modifica_insert);
            lgm = (LivelloGravitaMessaggio)lgm_i;

            return zMessaggio;
        }

        /// <summary>
        /// With Calcola false, nothing is recomputed and the current table content is simply
        /// reloaded.
        /// </summary>
        public List<GruppiEsenzione> CalcoloEsenzioniEsaustivo(bool Calcola)
        {
            if (Calcola)
            {
                rgreBridge.CalcoloEsenzioniEsaustivo();
            }
            return LoadGruppiEsenzione();
        }

        /// <summary>
        /// Reads the six columns by position, so the SELECT column order must match the constructor
        /// argument order. When GetTableFromQuery returns null after a failure, an empty list is
        /// returned instead of throwing.
        /// </summary>
        public List<GruppiEsenzione> LoadGruppiEsenzione()
        {
            List<GruppiEsenzione> pLista = new List<GruppiEsenzione>();
            using (DataTable dt = GetTableFromQuery("SELECT codice_generale_esenzione,sigla,tipo_esenzione,descrizione,icd9,numero_di_pezzi from mw.tgruppi_esenzioni_ricettabili"))
            {
                if (dt != null)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string ord = Convert.ToString(dt.Rows[i][0]);
                        string codice_prestazione = Convert.ToString(dt.Rows[i][1]);
                        string codice_prestazione_fa_tipo = Convert.ToString(dt.Rows[i][2]);
                        string ce_tipo = Convert.ToString(dt.Rows[i][3]);
                        string branca_o_autorizzazione_finale = Convert.ToString(dt.Rows[i][4]);
                        int numero_pezzi = Convert.ToInt32(dt.Rows[i][5]);

                        GruppiEsenzione item = new GruppiEsenzione(ord, codice_prestazione, codice_prestazione_fa_tipo, ce_tipo, branca_o_autorizzazione_finale, numero_pezzi);
                        pLista.Add(item);
                    }
                }
            }
            return pLista;
        }

        /// <summary>
        /// Rows come back ordered by id_richiesta. Enum.IsDefined matches names exactly and is
        /// case-sensitive, so a tipo differing only in case stays nil even though Parse is told to
        /// ignore case.
        /// </summary>
        public List<RichiestaInfo> LoadRichiesteInfo()
        {
            List<RichiestaInfo> pLista = new List<RichiestaInfo>();
            using (DataTable dt = GetTableFromQuery("SELECT tipo,id_richiesta,label from mw.tgruppi_info order by id_richiesta"))
            {
                if (dt != null)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        string tipo = Convert.ToString(dt.Rows[i][0]);
                        TipoInfoRichiesta optype = TipoInfoRichiesta.nil;
                        if (Enum.IsDefined(typeof(TipoInfoRichiesta), tipo))
                        {
                            optype = (TipoInfoRichiesta)Enum.Parse(typeof(TipoInfoRichiesta), tipo, true);
                        }
                        string id_richiesta = Convert.ToString(dt.Rows[i][1]);
                        string label = Convert.ToString(dt.Rows[i][2]);
                        RichiestaInfo item = new RichiestaInfo(optype, id_richiesta, label);

                        // Each extra-type request gets its own list from a fresh query of the
                        // whole extra table. The rows are not filtered per request, so two extra
                        // requests receive equal but separate lists.
                        if (optype == TipoInfoRichiesta.extra)
                        {
                            item.Extra_Info = LoadExtraInfo();
                        }

                        pLista.Add(item);
                    }
                }
            }
            return pLista;
        }

        /// <summary>
        /// Maps each row of the extra table by column position into an ExtraInfo. The tipo text
        /// goes through the same exact-name check as in LoadRichiesteInfo, and unknown names become
        /// nil.
        /// </summary>
        private List<ExtraInfo> LoadExtraInfo()
        {
            List<ExtraInfo> pLista = new List<ExtraInfo>();
            using (DataTable dt = GetTableFromQuery("SELECT riga,colonna,larghezza_in_caratteri,tipo,completa_dato,label,items,campo_su_ricetta FROM mw.tgruppi_info_extra"))
            {
                if (dt != null)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        ExtraInfo item = new ExtraInfo();
                        item = new ExtraInfo();
                        item.riga = Convert.ToInt32(dt.Rows[i][0]);
                        item.colonna = Convert.ToInt32(dt.Rows[i][1]);
                        item.larghezza = Convert.ToInt32(dt.Rows[i][2]);

                        string tipo = Convert.ToString(dt.Rows[i][3]);
                        ExtraInfoType optype = ExtraInfoType.nil;
                        if (Enum.IsDefined(typeof(ExtraInfoType), tipo))
                        {
                            optype = (ExtraInfoType)Enum.Parse(typeof(ExtraInfoType), tipo, true);
                        }
                        string nazionale = Convert.ToString(dt.Rows[i][4]);
                        item.type = optype;
                        item.label = Convert.ToString(dt.Rows[i][5]);

                        item.listitems = Convert.ToString(dt.Rows[i][6]);

                        item.campo_su_ricetta = Convert.ToString(dt.Rows[i][7]);
                        pLista.Add(item);
                    }
                }
            }
            return pLista;
        }

        /// <summary>
        /// Builds a scalar query for one group attribute. A riga above zero adds "and riga=N",
        /// while zero or negative leaves every row eligible. Any exception is swallowed and the
        /// value obtained so far is returned.
        /// </summary>
        private string get_attributo_gruppo(AttributoGruppoDiFacicolazione attributo, int riga)
        {
            string value = string.Empty;
            string sql = string.Empty;
            string concat = riga > 0 ? " and riga=" + riga.ToString() : string.Empty;
            switch (attributo)
            {
                case AttributoGruppoDiFacicolazione.numero_gruppi_fascicolazione:
                    // Counts distinct group numbers, with a null riga counted as 1. For example,
                    // riga values 1, 1, 2 and null give 2.
                    sql = "SELECT count(distinct isnull(riga,1)) from mw.tgruppi_esenzioni_ricettabili";
                    break;
                case AttributoGruppoDiFacicolazione.num_ese:
                    // top(1) picks a single row, and the try block then maps that row's code to a
                    // number through ESENZIONI.
                    sql = "SELECT top(1) numero_esenzione from mw.tgruppi_esenzioni_ricettabili where 0=0" + concat;
                    break;
                default:
                    // Uses the enum member's name as the column name. For example
                    // te_tipo_o_branca_finale with riga 2 gives "SELECT te_tipo_o_branca_finale
                    // from mw.tgruppi_esenzioni_ricettabili where 0=0 and riga=2".
                    sql = "SELECT " + attributo.ToString() + " from mw.tgruppi_esenzioni_ricettabili where 0=0" + concat;
                    break;
            }
            try
            {
                value = rgreBridge.Scalar_get(sql);

                if (attributo == AttributoGruppoDiFacicolazione.num_ese)
                {
                    // Find returns null when no exemption has that code. Reading Numero then
                    // throws, the catch absorbs it, and value keeps the raw scalar result.
                    Esenzione esenzione = ESENZIONI.Find(es => es.Codice == value);
                    value = esenzione.Numero;
                }
            }
            catch { }
            return value;
        }

        public void PrescriptionInsertRow()
        {
            rgreBridge.PrescriptionInsertRow();
        }

        public void PrescriptionPutField(string field, string value)
        {
            rgreBridge.PrescriptionPutField(field, value);
        }

        /// <summary>
        /// Overload that uses the enum member's name as the field name, so the field is written
        /// under the same text as the member.
        /// </summary>
        public void PrescriptionPutField(lista_campi_singoli field, string value)
        {
            rgreBridge.PrescriptionPutField(field.ToString(), value);
        }

        /// <summary>
        /// Lays out one group onto as many prescriptions as its limits require. CalcolaPezzi
        /// supplies the maximum item slots and pieces per prescription, and the rows are split
        /// across new prescriptions when either limit is hit. Example: limits of 2 slots and 3
        /// pieces, with rows of 2 and 2 pieces. Row one takes slot 1 with 2 pieces. Row two takes
        /// slot 2 with 1 piece, TOT_QTI 3 is written, and its remaining piece goes to slot 1 of a
        /// new prescription, whose TOT_QTI becomes 1.
        /// </summary>
        private void elabora_gruppo(int o)
        {
            DataTable dtpr = GetTableFromQuery("SELECT * from mw.tgruppi_esenzioni_ricettabili where riga = " + o.ToString());

            int max_numero_voci = 0;
            int max_pezzi = 0;
            int cid;
            string cod_ese = get_attributo_gruppo(AttributoGruppoDiFacicolazione.cod_ese, o);
            string cod_fat = get_attributo_gruppo(AttributoGruppoDiFacicolazione.te_tipo_o_branca_finale, o);
            string sigla_ese = get_attributo_gruppo(AttributoGruppoDiFacicolazione.sigla_ese, o);
            string num_ese = get_attributo_gruppo(AttributoGruppoDiFacicolazione.num_ese, o);
            short concesso = 0;

            // concesso becomes 1 when the final type starts with "F" in either case, or when the
            // recipe type is anything but prescrizioneRR. Otherwise it stays 0.
            if (!string.IsNullOrEmpty(cod_fat) && cod_fat.Substring(0, 1).ToUpper() == "F")
            {
                concesso = 1;
            }
            if (TIPO_RICETTA != TipoRicetta.prescrizioneRR)
            {
                concesso = 1;
            }

            CalcolaPezzi(cod_ese, sigla_ese, num_ese, cod_fat, ref max_numero_voci, ref max_pezzi, concesso);

            int n_ricetta = 0;
            int tot_ricetta = 0;

            // If the bridge rejects the first prescription, no row of the group is laid out and no
            // TOT_QTI is written.
            if (nuova_ricetta(sigla_ese, cod_ese, num_ese, concesso))
            {
                for (int i = 0; i <= dtpr.Rows.Count - 1; i++)
                {
                    cid = Convert.ToInt32(dtpr.Rows[i]["numero_di_pezzi"]);

                    // A zero piece count is treated as one piece, so every row occupies at least
                    // one slot.
                    if (cid == 0) cid = 1;

                    n_ricetta = n_ricetta + 1;

                    // When the slot limit is passed, the current prescription's total is written
                    // and a new prescription starts, with this row in slot 1.
                    if (n_ricetta > max_numero_voci)
                    {
                        if (tot_ricetta > 0) PrescriptionPutField(lista_campi_singoli.TOT_QTI, tot_ricetta.ToString());

                        nuova_ricetta(sigla_ese, cod_ese, num_ese, concesso);

                        n_ricetta = 1;
                        tot_ricetta = 0;
                    }

                    while (cid > 0)
                    {
                        // Takes as many pieces as fit in the remaining capacity of the current
                        // prescription. For example, 4 pieces with max_pezzi 3 and 1 already used
                        // gives 2.
                        int curr_pezziricetta = System.Math.Min(cid, max_pezzi - tot_ricetta);

                        // Multi-valued fields are addressed as the enum name plus the slot number.
                        // For example NUMPEZZI in slot 2 is written as "NUMPEZZI2".
                        PrescriptionPutField(lista_campi_multipli.NUMPEZZI.ToString() + (n_ricetta).ToString(), curr_pezziricetta.ToString());

                        if (Convert.ToString(dtpr.Rows[i]["te_tipo_o_branca_finale"]) != "DPC")
                        {

                            PrescriptionPutField(lista_campi_multipli.APEZZI.ToString() + (n_ricetta).ToString(), curr_pezziricetta.ToString());
                        }
                        else
                        {
                            // For DPC rows the count field holds "1" when the items are grouped
                            // together. Otherwise it holds the count in uppercase words with a
                            // leading space, produced by Cifre2Lettere.
                            if (Convert.ToString(dtpr.Rows[i]["agglutino_le_voci"]) == "1")
                            {
                                PrescriptionPutField(lista_campi_multipli.APEZZI.ToString() + (n_ricetta).ToString(), "1");
                            }
                            else
                            {
                                string testolettere = " " + Utility.Cifre2Lettere.GetLettere(curr_pezziricetta).ToUpper();
                                PrescriptionPutField(lista_campi_multipli.APEZZI.ToString() + (n_ricetta).ToString(), testolettere);
                            }
                        }

                        PrescriptionPutField(lista_campi_multipli.ADESCR.ToString() + (n_ricetta).ToString(), Convert.ToString(dtpr.Rows[i]["descrizione_aggiuntiva_prescrizioni"]));
                        PrescriptionPutField(lista_campi_multipli.ROWID.ToString() + (n_ricetta).ToString(), Convert.ToString(dtpr.Rows[i]["te_id_problema_web"]));
                        PrescriptionPutField(lista_campi_multipli.APOSOL.ToString() + (n_ricetta).ToString(), Convert.ToString(dtpr.Rows[i]["posologia_modificata"]));
                        PrescriptionPutField(lista_campi_multipli.ATIPO.ToString() + (n_ricetta).ToString(), Convert.ToString(dtpr.Rows[i]["fa_tipo"]));
                        PrescriptionPutField(lista_campi_multipli.AINDOTTO.ToString() + (n_ricetta).ToString(), Convert.ToString(dtpr.Rows[i]["campob"]));

                        // DPC rows take their codes from id_prestazione and
                        // descrizione_post_elaborazione. All other rows use cod_test and
                        // codice_tt_minsan.
                        if (Convert.ToString(dtpr.Rows[i]["te_tipo_o_branca_finale"]) != "DPC")
                        {
                            PrescriptionPutField(lista_campi_multipli.CODE_MILLE.ToString() + (n_ricetta).ToString(), Convert.ToString(dtpr.Rows[i]["cod_test"]));
                        }
                        else
                        {
                            PrescriptionPutField(lista_campi_multipli.CODE_MILLE.ToString() + (n_ricetta).ToString(), Convert.ToString(dtpr.Rows[i]["id_prestazione"]));
                        }

                        if (Convert.ToString(dtpr.Rows[i]["te_tipo_o_branca_finale"]) == "DPC")
                        {
                            PrescriptionPutField(lista_campi_multipli.CODE_MINSAN.ToString() + (n_ricetta).ToString(), Convert.ToString(dtpr.Rows[i]["descrizione_post_elaborazione"]));
                        }
                        else
                        {
                            PrescriptionPutField(lista_campi_multipli.CODE_MINSAN.ToString() + (n_ricetta).ToString(), Convert.ToString(dtpr.Rows[i]["codice_tt_minsan"]));
                        }

                        if (Convert.ToString(dtpr.Rows[i]["te_tipo_o_branca_finale"]) == "DPC")
                        {
                            int it = 0;
                            // Only a non-zero integer is written to NUM_NOTA_CUF. For example "07"
                            // becomes "7", while text that does not parse, or a zero, gives an
                            // empty field.
                            int.TryParse(Convert.ToString(dtpr.Rows[i]["descrizione_post_elaborazione"]), out it);
                            string fd = string.Empty;
                            if (it != 0) { fd = it.ToString(); }
                            PrescriptionPutField(lista_campi_multipli.NUM_NOTA_CUF.ToString() + (n_ricetta).ToString(), fd);
                        }

                        cid = cid - curr_pezziricetta;
                        tot_ricetta += curr_pezziricetta;

                        // Pieces left over from this row start a new prescription after the
                        // current total is written. The loop then continues this row in slot 1.
                        if (cid > 0)
                        {
                            if (tot_ricetta > 0) PrescriptionPutField(lista_campi_singoli.TOT_QTI, tot_ricetta.ToString());

                            nuova_ricetta(sigla_ese, cod_ese, num_ese, concesso);

                            n_ricetta = 1;
                            tot_ricetta = 0;
                        }
                    }
                }
            }

            // Writes the total of the last open prescription. It is skipped when nothing was
            // placed.
            if (tot_ricetta > 0) PrescriptionPutField(lista_campi_singoli.TOT_QTI, tot_ricetta.ToString());
        }

        /// <summary>
        /// Appends a prescription row, selects it through the bridge's row count, and fills the
        /// patient header, the date and six stamp lines. FIRMATARIO.Timbro must hold at least six
        /// entries, otherwise indexing throws. The bridge's answer from assegna_uslcode_marca is
        /// returned, and elabora_gruppo only checks that answer for the first prescription of a
        /// group.
        /// </summary>
        private bool nuova_ricetta(string cod_prestazione, string cod_esenzione, string codice_ese, short b_concessi)
        {
            PrescriptionInsertRow();

            int irow = PrescriptionRowCount();
            PrescriptionSetRow(irow);
            PrescriptionCurrentRow();

            PrescriptionPutField(lista_campi_singoli.XPA_COGNOME, PAZIENTE.Cognome);
            PrescriptionPutField(lista_campi_singoli.XPA_PRIMONOME, PAZIENTE.Nome);
            PrescriptionPutField(lista_campi_singoli.XPA_NOME, PAZIENTE.Cognome + " " + PAZIENTE.Nome);
            PrescriptionPutField(lista_campi_singoli.XPA_IND, PAZIENTE.Indirizzo + " " + PAZIENTE.Civico);
            PrescriptionPutField(lista_campi_singoli.XPA_SEX, PAZIENTE.SessoP.ToString());
            PrescriptionPutField(lista_campi_singoli.XPA_INDCIT, PAZIENTE.Indirizzo + " " + PAZIENTE.Civico + " " + PAZIENTE.Residenza);
            PrescriptionPutField(lista_campi_singoli.XPA_CODFIS, PAZIENTE.CodiceFiscale);
            // Uses today's short date in the current culture. Each character is followed by a
            // space, so "1/2" is written as "1 / 2 ".
            string data_odierna = DateTime.Now.ToString("d");
            string data_record = string.Empty;
            for (int i = 0; i < data_odierna.Length; i++)
            {
                data_record = data_record + new string(data_odierna[i], 1) + " ";
            }
            data_record.Trim();
            PrescriptionPutField(lista_campi_singoli.VI_DATA, data_record);

            PrescriptionPutField(lista_campi_singoli.TIMBRO_RIGA_1, FIRMATARIO.Timbro[0]);
            PrescriptionPutField(lista_campi_singoli.TIMBRO_RIGA_2, FIRMATARIO.Timbro[1]);
            PrescriptionPutField(lista_campi_singoli.TIMBRO_RIGA_3, FIRMATARIO.Timbro[2]);
            PrescriptionPutField(lista_campi_singoli.TIMBRO_RIGA_4, FIRMATARIO.Timbro[3]);
            PrescriptionPutField(lista_campi_singoli.TIMBRO_RIGA_5, FIRMATARIO.Timbro[4]);
            PrescriptionPutField(lista_campi_singoli.TIMBRO_RIGA_6, FIRMATARIO.Timbro[5]);

            return assegna_uslcode_marca(cod_prestazione, cod_esenzione, codice_ese, b_concessi);
        }

        /// <summary>
        /// Clears the bridge's prescription rows, then processes groups 1 through the
        /// distinct-group count. The groups must therefore be numbered consecutively from 1. If the
        /// count query fails, the empty string makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public void ProcessaGruppo()
        {
            rgreBridge.PrescriptionResetRow();

            for (int gruppo = Convert.ToInt32(get_attributo_gruppo(AttributoGruppoDiFacicolazione.numero_gruppi_fascicolazione, 0)), i = 1; i <= gruppo; i++)
            {
                elabora_gruppo(i);
            }
        }

        /// <summary>
        /// Any failure is swallowed and null is returned, so callers must check for null, as the
        /// Load* methods do.
        /// </summary>
        public DataTable GetTableFromQuery(string sSQL)
        {
            DataTable dt = null;

            try
            {
                dt = rgreBridge.GetTableFromQuery(sSQL);
            }
            catch{}

            return dt;
        }

        /// <summary>
        /// The name must contain only letters, digits, underscore, dot and square brackets. For
        /// example "mw.[tab_1]" is accepted, while "a b" and "t;x" return null without a query.
        /// Results are ordered by the first column.
        /// </summary>
        public DataTable GetTableFromName(string table_name)
        {
            if (string.IsNullOrEmpty(table_name) || !Regex.IsMatch(table_name, @"^[A-Za-z0-9_\.\[\]]+$"))
            {
                return null;
            }
            return GetTableFromQuery("select * from " + table_name + " order by 1");
        }

        /// <summary>
        /// Sends the fixed prefix text followed by seven quoted values and a closing parenthesis.
        /// In a .NET custom format the "/" is the culture's date separator, so the exact date text
        /// depends on the current culture.
        /// </summary>
        private void inserisci_piano_terapeutico(PianoTerapeutico o)
        {
            string sql = "piano_terapeutico_interno";
            sql = sql + Utility.GenericUtils.FsSql(o.DataAutorizzazione.ToString("dd/MM/yyyy"));
            sql = sql + ",";
            sql = sql + Utility.GenericUtils.FsSql(o.DataFineAutorizzazione.ToString("dd/MM/yyyy"));
            sql = sql + ",";
            sql = sql + Utility.GenericUtils.FsSql(o.NumeroAutorizzazione);
            sql = sql + ",";
            sql = sql + Utility.GenericUtils.FsSql(o.Note);
            sql = sql + ",";
            sql = sql + Utility.GenericUtils.FsSql(o.CodiceMinsan);
            sql = sql + ",";
            sql = sql + Utility.GenericUtils.FsSql(o.CodicePa);
            sql = sql + ",";
            sql = sql + Utility.GenericUtils.FsSql(o.Descrizione);
            sql = sql + ")";
            EseguiSql(sql);
        }

        /// <summary>
        /// Updates the value of every row whose opzione equals the given name. An unknown option
        /// changes no rows and raises no error here.
        /// </summary>
        public void OpzioniGenerali_SetValue(string opzione, string value)
        {
            string sql = "update mw.topzioni_ricetta set valore = " + Utility.GenericUtils.FsSql(value) + " where opzione = " + Utility.GenericUtils.FsSql(opzione);
            EseguiSql(sql);
        }

        /// <summary>
        /// Inserts one specialistica_online row. The eight values match the eight columns by
        /// position, and the three dates use the same culture-dependent dd/MM/yyyy formatting as
        /// the therapeutic plans.
        /// </summary>
        private void inserisci_accertamento_info(AccertamentiInfo o)
        {
            string sql = "";
            sql = "insert into specialistica_online ";
            sql = sql + "(";
            sql = sql + "icd9,";
            sql = sql + "data_ultima_richiesta,";
            sql = sql + "data_ultimo_risultato,";
            sql = sql + "labelfacilitata,";
            sql = sql + "risultato_ultimo,";
            sql = sql + "fuori_norma_ultimo,";
            sql = sql + "data_prossimo_esame,";
            sql = sql + "idfrontend";
            sql = sql + ") values (";
            sql = sql + Utility.GenericUtils.FsSql(o.acc_code);
            sql = sql + ",";
            sql = sql + Utility.GenericUtils.FsSql(o.data_ultima_richiesta.ToString("dd/MM/yyyy"));
            sql = sql + ",";
            sql = sql + Utility.GenericUtils.FsSql(o.data_ultimo_risultat.ToString("dd/MM/yyyy"));
            sql = sql + ",";
            sql = sql + Utility.GenericUtils.FsSql(o.nome);
            sql = sql + ",";
            sql = sql + Utility.GenericUtils.FsSql(o.risultato_ultimo);
            sql = sql + ",";
            sql = sql + Utility.GenericUtils.FsSql(o.fuori_norma_ultimo);
            sql = sql + ",";
            sql = sql + Utility.GenericUtils.FsSql(o.data_prossimo_esame.ToString("dd/MM/yyyy"));
            sql = sql + ",";
            sql = sql + Utility.GenericUtils.FsSql(o.id_problema_mw);
            sql = sql + ")";
            EseguiSql(sql);
        }

        /// <summary>
        /// COMMENTO and PRELIEVO are written after every request that has Tipo_Info. The values
        /// left on the prescription are therefore those current after the last one. The
        /// "PRELIEVO:" prefix is placed once, ahead of the latest question.
        /// </summary>
        public void UpdateRichiesteInfo(List<RichiestaInfo> richieste_info)
        {
            string sql = string.Empty;
            string prelievo = string.Empty;

            foreach (RichiestaInfo o in richieste_info)
            {
                // Requests with a null Tipo_Info are skipped entirely, including extra-type
                // requests whose fields are actually read from Extra_Info.
                if (o.Tipo_Info != null)
                {
                    switch (o.TipoInfoRichiesta)
                    {
                        case TipoInfoRichiesta.accertamento:
                            {
                                // Accertamento and autorizzazione_farmaco requests are written
                                // through the same insert helpers used elsewhere, not as
                                // prescription fields.
                                inserisci_accertamento_info(o.Tipo_Info.acc_info);
                            }; break;
                        case TipoInfoRichiesta.autorizzazione_farmaco:
                            {
                                inserisci_piano_terapeutico(o.Tipo_Info.piano_terapeutico);
                            }; break;
                        case TipoInfoRichiesta.extra:
                            {
                                foreach (ExtraInfo zEInfo in o.Extra_Info)
                                {
                                    // Only input-like entries write a value. The target field is
                                    // named by the entry's campo_su_ricetta, and other entry types
                                    // are ignored.
                                    if ((zEInfo.type == ExtraInfoType.checkbox ||
                                            zEInfo.type == ExtraInfoType.edit ||
                                            zEInfo.type == ExtraInfoType.droplist)
                                    )
                                    {
                                        PrescriptionPutField(zEInfo.campo_su_ricetta, zEInfo.text);
                                    }
                                }
                            }; break;
                        case TipoInfoRichiesta.livello_urgenza:
                            {
                                // The urgency code comes from valore and its description from
                                // valore2.
                                PrescriptionPutField(lista_campi_singoli.URG_CODE, o.Tipo_Info.valore);
                                PrescriptionPutField(lista_campi_singoli.URGENZA, o.Tipo_Info.valore2);
                            }; break;
                        case TipoInfoRichiesta.motivo:
                            {
                                PrescriptionPutField(lista_campi_singoli.MOTIVO.ToString(), o.Tipo_Info.valore);
                            }; break;
                        case TipoInfoRichiesta.quesito:
                            {
                                // The question text is kept in the local named sql. It is used
                                // only as the comment body below and never executed.
                                sql = o.Tipo_Info.valore;
                            }; break;
                        case TipoInfoRichiesta.tipo_prelievo:
                            {
                                prelievo = o.Tipo_Info.valore;
                            }; break;
                    }
                    string commento = sql;
                    if (!string.IsNullOrEmpty(prelievo))
                    {
                        // Example: prelievo "venoso" with question "Q" gives the comment
                        // "PRELIEVO: VENOSO<br>Q". PRELIEVO itself keeps the original case.
                        commento = "PRELIEVO: " + prelievo.ToUpper() + "<br>" + sql;
                    }
                    PrescriptionPutField(lista_campi_singoli.COMMENTO, commento);
                    PrescriptionPutField(lista_campi_singoli.PRELIEVO, prelievo);
                }
            }
        }

        public void gruppi_fascicolazione_start()
        {
            rgreBridge.gruppi_fascicolazione_default();
        }

        /// <summary>
        /// The bridge replies "level|message". For example "2|testo" gives severity 2 and message
        /// "testo". Only the second segment is kept, so a message containing '|' is cut there. A
        /// reply with no '|' throws IndexOutOfRangeException, and a non-numeric level throws
        /// FormatException.
        /// </summary>
        public string gruppi_fascicolazione_check(ref LivelloGravitaMessaggio lgm)
        {
            int lgm_i = 0;
            string messaggio = string.Empty;

            messaggio = rgreBridge.controlla_gruppi_fascicolazione();
            string[] ss = messaggio.Split(new char[] { '|' });
            lgm_i = Convert.ToInt32(ss[0]);
            messaggio = ss[1];

            lgm = (LivelloGravitaMessaggio)lgm_i;

            return messaggio;
        }

        /// <summary>
        /// The bridge fills max_numero_voci and max_pezzi through the ref arguments. elabora_gruppo
        /// uses them as the slot and piece limits per prescription.
        /// </summary>
        public void CalcolaPezzi(string cod_ese, string sigla_esenzione, string numero_esenzione, string tipo_prescrizione, ref int max_numero_voci, ref int max_pezzi, short b_concessi)
        {
            string schema_numero_voci = string.Empty;

            rgreBridge.CalcolaPezzi(cod_ese, sigla_esenzione, numero_esenzione, tipo_prescrizione, ref max_numero_voci, ref max_pezzi, b_concessi);
        }

        /// <summary>
        /// Same bridge call that SettaTerapie uses, where Concesso is always passed as true.
        /// </summary>
        public string CalcolaFaTipo(string CodiceTabellaSsn, string TipoRicetta, string CodicePrescrivibilita, bool Concesso)
        {
            string CalcolaFaTipovSchema = string.Empty;

            return rgreBridge.CalcolaFaTipov(CodiceTabellaSsn, TipoRicetta, CodicePrescrivibilita, Concesso);
        }

        public void ControlloFinale(int riga, bool pre)
        {
            rgreBridge.ControlloFinale(riga, pre);
        }

        /// <summary>
        /// These question scheduler calls go straight to the bridge. This class keeps no state of
        /// its own about the scheduler.
        /// </summary>
        public void QA_Scheduler_Reset()
        {
            rgreBridge.QA_Scheduler_Reset();
        }

        public int i_get_Next_Question(int row)
        {
            return rgreBridge.i_get_Next_Question(row);
        }

        public int get_VisualQuestionCount()
        {
            return rgreBridge.get_VisualQuestionCount();
        }

        public void set_VisualResponse(string value)
        {
            rgreBridge.set_VisualResponse(value);
        }

        public string get_VisualQuestionTemplate()
        {
            return rgreBridge.get_VisualQuestionTemplate();
        }

        public int i_Manage_Execute(int iQuestionID, int iRowId)
        {
            return rgreBridge.i_Manage_Execute(iQuestionID, iRowId);
        }

        public bool valorizzaSchemaPerStampa()
        {
            return rgreBridge.valorizzaSchemaPerStampa();
        }

        /// <summary>
        /// The margins are in hundredths of a millimetre, so 500 means 5 mm. The bridge's success
        /// flag is returned unchanged.
        /// </summary>
        public bool StampaRicetta(string modello, string sDevice, string nomeJob, Int32 margine_sinistro_in_centesimi_di_mm, Int32 margine_superiore_in_centesimi_di_mm)
        {
            return rgreBridge.StampaRicetta(modello, sDevice, nomeJob, margine_sinistro_in_centesimi_di_mm, margine_superiore_in_centesimi_di_mm);
        }

        /// <summary>
        /// Takes the same arguments as StampaRicetta but returns the bridge's string result.
        /// </summary>
        public string Ricetta_getPrintStream(string modello, string sDevice, string nomeJob, Int32 margine_sinistro_in_centesimi_di_mm, Int32 margine_superiore_in_centesimi_di_mm)
        {
            string returnstream = string.Empty;

            return rgreBridge.Ricetta_getPrintStream(modello, sDevice, nomeJob, margine_sinistro_in_centesimi_di_mm, margine_superiore_in_centesimi_di_mm);
        }

        /// <summary>
        /// Row selection lives in the bridge. nuova_ricetta uses it to move onto the row it has
        /// just inserted.
        /// </summary>
        public void PrescriptionSetRow(int row)
        {
            rgreBridge.PrescriptionSetRow(row);
        }

        public int PrescriptionCurrentRow()
        {
            return rgreBridge.PrescriptionCurrentRow();
        }

        public int PrescriptionRowCount()
        {
            return rgreBridge.PrescriptionRowCount();
        }

        /// <summary>
        /// Does nothing when the bridge was never created. The bridge reference is left set
        /// afterwards, so only the disposed flag stops Dispose from calling this twice.
        /// </summary>
        public void Stop()
        {
            if (rgreBridge != null) rgreBridge.Destroy();
        }

        #region IDisposable
        /// <summary>
        /// Set after the first Dispose call, so later Dispose calls and the finalizer do not call
        /// Stop again.
        /// </summary>
        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Both disposing paths call Stop, so the bridge is destroyed whether cleanup comes from
        /// Dispose or from the finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
                Stop();
            disposed = true;
        }

        /// <summary>
        /// Runs only if Dispose was never called, since Dispose suppresses finalization.
        /// </summary>
        ~RGREngine()
        {
            Dispose(false);
        }
        #endregion

    }
}
