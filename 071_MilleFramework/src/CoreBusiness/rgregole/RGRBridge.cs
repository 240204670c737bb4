/*
 * Wraps a native rules library through P/Invoke, keeping one native session handle in hRGR that
 * most wrappers pass as their first argument. A Create overload opens the session and must run
 * before the session-based methods. Otherwise they pass handle 0. Destroy closes the session and
 * resets the handle. Native text comes back as sbyte* pointers, and the wrappers copy it into
 * managed strings with new string(sbyte*), which reads up to the terminating zero byte.
 * GetTableFromQuery turns a native result set into a DataTable by walking it with LoadFirstRecord
 * and LoadNextRecord.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Data;
using Utility;
using igcmiWkiWhIf01lohEI;

namespace CoreBusiness.rgregole
{
    /// <summary>
    /// Each instance tracks one native session through hRGR; Create assigns it and Destroy closes
    /// only the handle currently stored there.
    /// </summary>
    public class RGRBridge
    {
        #region Dichiarazioni
        
        /// <summary>
        /// Zero means no open session; Destroy sets it back to zero, and
        /// gruppi_fascicolazione_default returns early when it is zero.
        /// </summary>
        int hRGR=0;
        /// <summary>
        /// Holds the version text read when a session is created, or the exception message if that
        /// read threw; exposed through Versione and empty until a Create runs.
        /// </summary>
        string ReleaseNotes;
        #endregion
        #region Chiamate a DLL esterna

        /// <summary>
        /// Returns the new session handle; both Create overloads treat a zero result as failure and
        /// return Guid.Empty.
        /// </summary>
        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "c_nuova_sessione")]
        static extern int c_nuova_sessione();

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "c_chiudi_sessione")]
        static extern void c_chiudi_sessione(int handle_sessione);

        /// <summary>
        /// Functions declared as returning sbyte* hand back a pointer to zero-terminated ANSI text;
        /// the wrappers copy it with new string(sbyte*) and never release the pointer.
        /// </summary>
        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "get_versione_rgregole_s")]
        static extern unsafe sbyte* get_versione_rgregole_s(int handle_sessione);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "db_init_s")]
        static extern bool db_init_s(int handle_sessione);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "calcolo_esenzioni_esaustivo_s")]
        static extern bool calcolo_esenzioni_esaustivo_s(int handle_sessione);

        /// <summary>
        /// The printers array is marshalled as an array of ANSI string pointers, and SizeParamIndex
        /// = 2 tells the marshaller its length is the third parameter, nPrinters; errore is written
        /// back through ref.
        /// </summary>
        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "inizia_mw_s3")]
        static extern unsafe sbyte* inizia_mw_s3(int handle_sessione, int handle_cb_tipoParam, int nPrinters, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr, SizeParamIndex = 2)] string[] printers, string codice_regione, int module, ref int errore);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "WebEnviroment_set")]
        static extern void WebEnviroment_set(int handle_sessione, bool bWeb);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "QA_Scheduler_Reset")]
        static extern void QA_Scheduler_Reset(int handle_sessione);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "PB_QR_Dispacher")]
        static extern void PB_QR_Dispacher(int handle_sessione);

        /// <summary>
        /// The question functions below form one interactive cycle on the session: count, template,
        /// response, next question, execute.
        /// </summary>
        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "get_VisualQuestionCount")]
        static extern int get_VisualQuestionCount(int handle_sessione);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "get_VisualQuestionTemplate")]
        static extern unsafe sbyte* get_VisualQuestionTemplate(int handle_sessione);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "set_VisualResponse")]
        static extern void set_VisualResponse(int handle_sessione, string value);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "i_get_Next_Question")]
        static extern int i_get_Next_Question(int handle_sessione, int row);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "i_Manage_Execute")]
        static extern int i_Manage_Execute(int handle_sessione, int iQuestionID, int iRowId);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "get_dosi_elevate_s")]
        static extern unsafe sbyte* get_dosi_elevate_s(int handle_sessione);

        /// <summary>
        /// conMarca is passed as a 16-bit short rather than a bool, so callers pass the numeric
        /// flag directly.
        /// </summary>
        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "assegnaUslcodeMarca_s")]
        static extern bool assegnaUslcodeMarca_s(int handle_sessione, [MarshalAs(UnmanagedType.LPStr)] string sigla_esenzione, [MarshalAs(UnmanagedType.LPStr)] string cod_ese_, [MarshalAs(UnmanagedType.LPStr)] string num_ese, short conMarca);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "valorizzaSchemaPerStampa_s")]
        static extern bool valorizzaSchemaPerStampa_s(int handle_sessione);

        /// <summary>
        /// The prescription_* functions act on a row set held inside the native session, addressed
        /// by row numbers and a current-row position.
        /// </summary>
        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "prescription_insertRow")]
        static extern void prescription_insertRow(int handle_sessione);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "prescription_resetRow")]
        static extern void prescription_resetRow(int handle_sessione);
        
        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "prescription_setRow")]
        static extern void prescription_setRow(int handle_sessione, int row);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "prescription_putField")]
        static extern void prescription_putField(int handle_sessione, string field, string value);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "prescription_getField")]
        static extern unsafe sbyte* prescription_getField(int handle_sessione, string field);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "prescription_currentRow")]
        static extern int prescription_currentRow(int handle_sessione);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "prescription_rowCount")]
        static extern int prescription_rowCount(int handle_sessione);

        /// <summary>
        /// Age is passed already split into years, months and days; SettaProfiloPaziente computes
        /// those three numbers from the birth date.
        /// </summary>
        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "setta_profilo_paziente_s2")]
        static extern void setta_profilo_paziente_s2(int handle_sessione, string sesso, int anni, int mesi, int giorni, string codice_fiscale, string codice_sanitario, string lista_classi_di_patologia, string lista_ICD9_estesi, string lista_fincata_cod_ese);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "get_dati_estesi_richiesti_s")]
        static extern unsafe sbyte* get_dati_estesi_richiesti_s(int handle_sessione, string sTer_o_Acc, string codice_minsan_o_catalogo, string codice_principio_attivo_o_nomenclatore, string codice_atc_o_branca, string fa_tipo, string indotto);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "c_setta_esenzioni_s2")]
        static extern void c_setta_esenzioni_s2(int handle_sessione, string tipo_ricetta, string lista_cod_ese, string lista_sigla_esenzione, string lista_numeri_esenzione);

        /// <summary>
        /// livello_gravita_messaggio is written back by the native call through ref, alongside the
        /// returned text.
        /// </summary>
        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "controllo_indicazioni_s")]
        static extern unsafe sbyte* controllo_indicazioni_s(int handle_sessione, ref Int32 livello_gravita_messaggio, string scodifa, string code_atc, string sAttivo, string id_scheda_tecnica, string id_nota, string composizione, string forma);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "gruppi_fascicolazione_default_s")]
        static extern void gruppi_fascicolazione_default_s(int handle_sessione);

        /// <summary>
        /// The two ref Boolean parameters are marshalled as one-byte values (I1), while
        /// fase_solo_richiesta_dati and bool returns elsewhere use the default four-byte Win32 BOOL
        /// marshalling.
        /// </summary>
        [DllImport("rgregole.dll",CharSet=CharSet.Ansi,CallingConvention=CallingConvention.StdCall,EntryPoint="ci_sono_info_da_inserire_s")]
        static extern unsafe sbyte* ci_sono_info_da_inserire_s(int handle_sessione, ref Int32 livello_gravita_messaggio, string sigla_operaz, string evento, bool fase_solo_richiesta_dati, [MarshalAs(UnmanagedType.I1)] ref Boolean richieste_info, [MarshalAs(UnmanagedType.I1)] ref Boolean mostra_per_modifica_insert);

        /// <summary>
        /// The four ref string parameters are marshalled in and out as ANSI strings, so the native
        /// side can hand results back through them.
        /// </summary>
        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "c_get_regole_esenzione_s2")]
        static extern void c_get_regole_esenzione_s2(int handle_sessione, string cod_ese, string icd9, string sigla_esenzione, ref string regola_fascicolazione, ref string regola_dimensionamento_ricetta, ref string regola_priorita, ref string desc_esenzione_nazione);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "c_get_peso_opt_ese_s")]
        static extern int c_get_peso_opt_ese_s(int handle_sessione, string sRegola, string sCodOpt);

        [DllImport("rgregole.dll",CharSet=CharSet.Ansi,CallingConvention=CallingConvention.StdCall,EntryPoint="dammi_lista_attributi_s")]
        static extern unsafe sbyte* dammi_lista_attributi_s(int handle_sessione, string parametro);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "getScript_s")]
        static extern unsafe sbyte* getScript_s(int handle_sessione, string script,int attiva);

        /// <summary>
        /// Takes no session handle, so CalcolaFaTipov can run before Create.
        /// </summary>
        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "FaTipov2")]
        static extern unsafe sbyte* FaTipov2(string codice_tabssn, string tipo_ricetta, string prescrivibilita, int conCessi);

        /// <summary>
        /// numero_voci and max_pezzi are outputs written by the native call; b_concessi is a
        /// numeric flag.
        /// </summary>
        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "c_calcola_pezzi_s")]
        static extern void c_calcola_pezzi_s(int handle_sessione, string cod_ese_, string sigla_esenzione, string numero_esenzione, string tipo_prescrizione, ref Int32 numero_voci, ref Int32 max_pezzi, short b_concessi);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "controlla_gruppi_fascicolazione_s")]
        static extern unsafe sbyte* controlla_gruppi_fascicolazione_s(int handle_sessione, ref Int32 errore);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "rgreg_controllo_finale_pre_s")]
        static extern void rgreg_controllo_finale_pre_s(int handle_sessione, string field_name, string field_value);

        /// <summary>
        /// pValid is written by the native call; ControlloFinale stores a returned value only when
        /// it comes back as 1.
        /// </summary>
        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "rgreg_controllo_finale_s")]
        static extern unsafe sbyte* rgreg_controllo_finale_s(int handle_sessione, string field_name, string field_value, ref short pValid);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "codice_esenzione_mw_to_naz_s")]
        static extern unsafe sbyte* codice_esenzione_mw_to_naz_s(int handle_sessione, [MarshalAs(UnmanagedType.LPStr)] string cod_ese_mw);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "codice_esenzione_mw_to_reg_s")]
        static extern unsafe sbyte* codice_esenzione_mw_to_reg_s(int handle_sessione, [MarshalAs(UnmanagedType.LPStr)] string cod_ese_mw, [MarshalAs(UnmanagedType.LPStr)] string codice_regione, [MarshalAs(UnmanagedType.LPStr)] string codice_asl);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "codice_esenzione_reg_to_mw_s")]
        static extern unsafe sbyte* codice_esenzione_reg_to_mw_s(int handle_sessione, [MarshalAs(UnmanagedType.LPStr)] string cod_ese_reg, [MarshalAs(UnmanagedType.LPStr)] string codice_regione, [MarshalAs(UnmanagedType.LPStr)] string codice_asl, [MarshalAs(UnmanagedType.LPStr)] string codice_esenzione_visualizzabile_altrove);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "codice_esenzione_naz_to_mw_s")]
        static extern unsafe sbyte* codice_esenzione_naz_to_mw_s(int handle_sessione, [MarshalAs(UnmanagedType.LPStr)] string cod_ese_naz);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "rgreg_stampa_ricetta_s")]
        static extern bool rgreg_stampa_ricetta_s(int handle_sessione, [MarshalAs(UnmanagedType.LPStr)] string modello, [MarshalAs(UnmanagedType.LPStr)] string sDevice, [MarshalAs(UnmanagedType.LPStr)] string nomeJob, int margine_sinistro_in_centesimi_di_mm, int margine_superiore_in_centesimi_di_mm);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "rgreg_stampa_ricetta_new_millewin_s")]
        static extern unsafe sbyte* rgreg_stampa_ricetta_new_millewin_s(int handle_sessione, [MarshalAs(UnmanagedType.LPStr)] string modello, [MarshalAs(UnmanagedType.LPStr)] string sDevice, [MarshalAs(UnmanagedType.LPStr)] string nomeJob, int margine_sinistro_in_centesimi_di_mm, int margine_superiore_in_centesimi_di_mm);

        /// <summary>
        /// Neither this function nor the one below takes a session handle, which is why their
        /// wrappers are static.
        /// </summary>
        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "codice_esenzione_libretto_to_mw")]
        static extern unsafe sbyte* codice_esenzione_libretto_to_mw([MarshalAs(UnmanagedType.LPStr)] string cod_ese_libretto, [MarshalAs(UnmanagedType.LPStr)] string codice_regione);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "codice_esenzione_mw_to_libretto")]
        static extern unsafe sbyte* codice_esenzione_mw_to_libretto([MarshalAs(UnmanagedType.LPStr)] string cod_ese_mw, [MarshalAs(UnmanagedType.LPStr)] string icd9_mw, [MarshalAs(UnmanagedType.LPStr)] string codice_regione);

        /// <summary>
        /// Returns false on failure, after which db_get_last_error_s supplies the message text, as
        /// SqlExec and Scalar_get do.
        /// </summary>
        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "db_sql_exec_s")]
        static extern bool db_sql_exec_s(int handle_sessione, string sql);

        [DllImport("rgregole.dll",CharSet=CharSet.Ansi,CallingConvention=CallingConvention.StdCall,EntryPoint="db_sql_into_s")]
        static extern unsafe sbyte* db_sql_into_s(int handle_sessione, string sql, ref int errore);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "db_get_last_error_s")]
        static extern unsafe sbyte* db_get_last_error_s(int handle_sessione);

        /// <summary>
        /// Returns an error code, where zero means success, and delivers the result-set handle
        /// through byref_hRs.
        /// </summary>
        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "db_rs_load_from_select_s")]
        static extern int db_rs_load_from_select_s(int handle_sessione, string table_or_sql_select, ref int byref_hRs);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "db_rs_close_s")]
        static extern bool db_rs_close_s(int handle_sessione, int hRs);
        
        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "db_rs_move_next_s")]
        static extern bool db_rs_move_next_s(int handle_sessione, int hRs);

        /// <summary>
        /// The field functions below take a 1-based field index, matching the loops in
        /// LoadFirstRecord and LoadNextRecord.
        /// </summary>
        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "db_rs_get_fields_count_s")]
        static extern int db_rs_get_fields_count_s(int handle_sessione, int hRs);

        /// <summary>
        /// The returned type code selects the reader: 1 uses the int getter, 2 the double getter,
        /// and 3 or any other code the text getter.
        /// </summary>
        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "db_rs_get_field_type_s")]
        static extern int db_rs_get_field_type_s(int handle_sessione, int hRs, int field);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "db_rs_get_field_name_s")]
        static extern unsafe sbyte* db_rs_get_field_name_s(int handle_sessione, int hRs, int field);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "db_rs_get_field_int_s")]
        static extern int db_rs_get_field_int_s(int handle_sessione, int hRs, int field);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "db_rs_get_field_double_s")]
        static extern double db_rs_get_field_double_s(int handle_sessione, int hRs, int field);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "db_rs_get_field_s")]
        static extern unsafe sbyte* db_rs_get_field_s(int handle_sessione, int hRs, int field);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "c_normalizza_sql_s")]
        static extern unsafe sbyte* c_normalizza_sql_s(int hHandle, string sql, string tipo_database);

        /// <summary>
        /// These two calls take no session handle, so their instance wrappers do not depend on
        /// hRGR.
        /// </summary>
        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "millecab_get_item_string")]
        static extern unsafe sbyte* millecab_get_item_string(string parametro, Int32 ord, string valore);

        [DllImport("rgregole.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "millecab_row_count")]
        static extern Int32 millecab_row_count(string valore);

        #endregion
        #region Metodi Pubblici
        /// <summary>
        /// Runs a query through the native session and returns its rows as a DataTable whose column
        /// names and types come from the first record.
        /// </summary>
        public DataTable GetTableFromQuery(string query)
        {
            DataTable dtGenerale = new DataTable();
            int iErrore = 0;

            // The result-set handle used for all later field reads comes back through handle;
            // the int return value is the load error code.
            int handle = 0;
            // The int return value is the load error code; the handle used for every later field
            // read comes back through handle.
            iErrore = db_rs_load_from_select_s(hRGR, query, ref handle);
            // On a nonzero error code no record is read, and the caller gets the empty DataTable
            // created above, with no columns.
            if (iErrore == 0)
            {
                // LoadFirstRecord replaces dtGenerale through ref, so the returned table is the
                // one it builds, named "tabella". Each call returns whether the cursor moved to a
                // further record, and the loop stops at the first false.
                bool next_record = LoadFirstRecord(handle, ref dtGenerale);
                while (next_record == true)
                {
                    next_record = LoadNextRecord(handle, ref dtGenerale);
                }
            }
            // Runs whether or not the load succeeded, so the native result set is closed on both
            // paths.
            db_rs_close_s(hRGR, handle);
            return dtGenerale;    
        }

        /// <summary>
        /// Builds a new table from the record under the cursor: one column per field, typed by the
        /// native type code, then that record as the first row, then advances the cursor.
        /// </summary>
        unsafe bool LoadFirstRecord(int handle_res, ref DataTable dt)
        {
            // Assigning through ref replaces the caller's table rather than adding to it.
            dt = new DataTable("tabella");

            int fields = db_rs_get_fields_count_s(hRGR, handle_res);
            string field_name = string.Empty;
            int field_type = 0;

            object[] dr = new object[fields];
            // Field indexes are 1-based while array slots are 0-based: with 3 fields, i runs 1 to
            // 3 and fills dr[0] to dr[2].
            for (int i = 1; i <= fields; i++)
            {
                field_name = new string(db_rs_get_field_name_s(hRGR, handle_res, i));
                field_type = db_rs_get_field_type_s(hRGR, handle_res, i);
                // The column's .NET type comes from Type.GetType applied to a string returned by
                // the lookup call, one per type code branch, and the value is read with the getter
                // matching the code.
                switch(field_type)
                {                   
                    case 1:
                        #region int
                        dt.Columns.Add(field_name, Type.GetType(Jgj1sTYO6ndCNK5pAgy.p5JDFpYSgaq0IB2O9oO.yyAY0RLeRj(-1904293545 ^ -1904293607)));
                        dr[i - 1] = db_rs_get_field_int_s(hRGR, handle_res, i);
                        break;
                        #endregion
                    case 2:
                        #region double
                        dt.Columns.Add(field_name, Type.GetType(Jgj1sTYO6ndCNK5pAgy.p5JDFpYSgaq0IB2O9oO.yyAY0RLeRj(-218294773 ^ -218294687)));
                        dr[i - 1] = db_rs_get_field_double_s(hRGR, handle_res, i);
                        break;
                        #endregion
                    case 3:
                        #region string
                        dt.Columns.Add(field_name, Type.GetType(Jgj1sTYO6ndCNK5pAgy.p5JDFpYSgaq0IB2O9oO.yyAY0RLeRj(unchecked(-159037988 + 1337257708) ^ 1178219584)));
                        dr[i - 1] = new string(db_rs_get_field_s(hRGR, handle_res, i));
                        break;
                        #endregion
                    // Codes other than 1, 2 and 3 are read through the text getter, like code 3.
                    default:
                        #region default string
                        dt.Columns.Add(field_name, Type.GetType(Jgj1sTYO6ndCNK5pAgy.p5JDFpYSgaq0IB2O9oO.yyAY0RLeRj(~1933127911 ^ -1933127792)));
                        dr[i - 1] = new string(db_rs_get_field_s(hRGR, handle_res, i));
                        break;
                        #endregion
                }            
            }
            // The values were collected in column order, so they line up with the columns just
            // added.
            dt.Rows.Add(dr);
            // The returned flag tells GetTableFromQuery whether another record is now under the
            // cursor.
            return db_rs_move_next_s(hRGR, handle_res);        
        }

        /// <summary>
        /// Appends the record under the cursor as a new row of an existing table and advances the
        /// cursor. The column set comes from LoadFirstRecord, so this must not be the first read on
        /// a result set.
        /// </summary>
        unsafe bool LoadNextRecord(int handle_res, ref DataTable dt)
        {
            int fields = db_rs_get_fields_count_s(hRGR, handle_res);
            int field_type = 0;
            object[] dr = new object[fields];
            for (int i = 1; i <= fields; i++)
            {
                // The type code is read again for each field of each record, and picks the getter
                // as in LoadFirstRecord.
                field_type = db_rs_get_field_type_s(hRGR, handle_res, i);
                switch (field_type)
                {
                    case 1:
                        #region int
                        dr[i - 1] = db_rs_get_field_int_s(hRGR, handle_res, i);
                        break;
                        #endregion
                    case 2:
                        #region double
                        dr[i - 1] = db_rs_get_field_double_s(hRGR, handle_res, i);
                        break;
                        #endregion
                    case 3:
                        #region string
                        dr[i - 1] = new string(db_rs_get_field_s(hRGR, handle_res, i));
                        break;
                        #endregion
                    default:
                        #region default string
                        dr[i - 1] = new string(db_rs_get_field_s(hRGR, handle_res, i));
                        break;
                        #endregion
                }
            }
            // DataRowCollection.Add converts each value to its column's type and throws if the
            // conversion fails.
            dt.Rows.Add(dr);
            return db_rs_move_next_s(hRGR, handle_res);
        }
        /// <summary>
        /// Returns the version text or error message stored by Create.
        /// </summary>
        public string Versione
        { get { return ReleaseNotes; } }

        /// <summary>
        /// Returns the attribute list text for tabella; any exception is swallowed and yields an
        /// empty string.
        /// </summary>
        public unsafe string dammi_lista_attributi(string tabella)
        {
            string s = string.Empty;
            try
            {
                s = new string(dammi_lista_attributi_s(hRGR, tabella));
            }
            catch { }
            return s;
        }

        /// <summary>
        /// Computes age from the birth date to DateTime.Now with DateDifference, then passes its
        /// Years, Months and Days fields to the native profile call with the other patient data.
        /// </summary>
        public void SettaProfiloPaziente(string sesso, DateTime data_di_nascita, string codice_fiscale, string codice_sanitario, string lista_classi_di_patologia, string lista_ICD9_estesi, string lista_fincata_cod_ese)
        {
            DateDifference rslt = new DateDifference(DateTime.Now, data_di_nascita);
            setta_profilo_paziente_s2(hRGR,sesso.ToString(),rslt.Years, rslt.Months, rslt.Days, codice_fiscale, codice_sanitario, lista_classi_di_patologia, lista_ICD9_estesi, lista_fincata_cod_ese);
        }
        public void SettaEsenzioni(string tipo_ricetta, string lista_cod_ese, string lista_sigla_esenzione, string lista_numeri_esenzione)
        {
            // Passes the prescription type and the exemption lists to the session as given, with
            // no splitting or checking here.
            c_setta_esenzioni_s2(hRGR, tipo_ricetta, lista_cod_ese, lista_sigla_esenzione, lista_numeri_esenzione);
        }

        /// <summary>
        /// The native bool result is discarded, so callers cannot tell here whether the calculation
        /// succeeded.
        /// </summary>
        public void CalcoloEsenzioniEsaustivo()
        {
            calcolo_esenzioni_esaustivo_s(hRGR);
        }

        /// <summary>
        /// Returns the text the native call produces for the query; a nonzero error code makes it
        /// fetch the session's last error text and throw it as an Exception.
        /// </summary>
        public unsafe string Scalar_get(string sql)
        {
            int iErrore = 0;
            string sRet = string.Empty;
            sRet = new string(db_sql_into_s(hRGR, sql, ref iErrore));
            if (iErrore != 0)
            {
                sRet = new string(db_get_last_error_s(hRGR));
                throw new Exception(sRet);
            }
            return sRet;
        }

        /// <summary>
        /// Prefixes the event name with a fixed string from the lookup call and asks the native
        /// session for the matching script with attiva set to 1.
        /// </summary>
        public unsafe string LanciaEvento(string evento)
        {
            evento = Jgj1sTYO6ndCNK5pAgy.p5JDFpYSgaq0IB2O9oO.yyAY0RLeRj(~-832499398 ^ 832499299) + evento;
            string sRet = string.Empty;
            try
            {
                sRet = new string(getScript_s(hRGR, evento, 1));
            }
            catch (Exception e)
            {
                // Rethrows with the message only, so the original exception type and stack trace
                // are lost.
                throw new Exception(e.Message);
            }
            return sRet;
        }

        /// <summary>
        /// Converts the bConcesso flag to 1 or 0 for the native call, which needs no session; an
        /// exception becomes an empty result.
        /// </summary>
        public unsafe string CalcolaFaTipov(string codice_tabssn, string tipo_ricetta, string prescrivibilita, bool bConcesso)
        {
            int iConcesso = bConcesso == true ? 1 : 0;
            string sRet = string.Empty;
            try
            {
                sRet = new string(FaTipov2(codice_tabssn, tipo_ricetta, prescrivibilita, iConcesso));
            }
            catch { }
            return sRet;
        }

        /// <summary>
        /// Returns the native message text, and livello_gravita_messaggio carries the severity
        /// written back by the call. An exception is swallowed and yields an empty string.
        /// </summary>
        public unsafe string ControlloIndicazioni(ref Int32 livello_gravita_messaggio, string scodifa, string code_atc, string sAttivo, string id_scheda_tecnica, string id_nota, string composizione, string forma)
        {
            string sRet = string.Empty;
            try
            {
                sRet = new string(controllo_indicazioni_s(hRGR, ref livello_gravita_messaggio, scodifa, code_atc, sAttivo, id_scheda_tecnica, id_nota, composizione, forma));
            }
            catch { }
            return sRet;
        }

        /// <summary>
        /// Forwards the event data and returns the native message text. livello_gravita_messaggio,
        /// richieste_info and mostra_per_modifica_insert come back through ref, and an exception is
        /// swallowed and yields an empty string.
        /// </summary>
        public unsafe string CiSonoInfoDaInserire(ref Int32 livello_gravita_messaggio, string sigla_operaz, string evento, bool fase_solo_richiesta_dati, ref Boolean richieste_info, ref Boolean mostra_per_modifica_insert)
        {
            string sRet = string.Empty;
            try
            {
                sRet = new string(ci_sono_info_da_inserire_s(hRGR, ref livello_gravita_messaggio, sigla_operaz, evento, fase_solo_richiesta_dati, ref richieste_info, ref mostra_per_modifica_insert));
            }
            catch { }
            return sRet;
        }

        /// <summary>
        /// Returns an empty string when the statement succeeds and the last error text when it
        /// fails. An exception in the call also yields an empty string.
        /// </summary>
        public unsafe string SqlExec(string sql)
        {
            string sRet = string.Empty;
            try
            {
                if (db_sql_exec_s(hRGR, sql) == false)
                {
                    sRet = new string(db_get_last_error_s(hRGR));
                }
            }
            catch{}
            return sRet;
        }

        /// <summary>
        /// Sets the session's default groups only when a session is open; every path returns an
        /// empty string, and an exception in the native call is swallowed.
        /// </summary>
        public string gruppi_fascicolazione_default()
        {
            if (hRGR == 0)
                return string.Empty;

            try
            {
                gruppi_fascicolazione_default_s(hRGR);
            }
            catch { }
            return string.Empty;
        }

        /// <summary>
        /// Returns the group-check text and leaves the numeric code in errore; an exception is
        /// swallowed and yields an empty string.
        /// </summary>
        unsafe string controlla_gruppi_fascicolazione_s2(ref Int32 errore)
        {
            string sRet = string.Empty;
            try
            {
                sRet = new string(controlla_gruppi_fascicolazione_s(hRGR, ref errore));
            }
            catch { }
            return sRet;
        }

        /// <summary>
        /// Packs the numeric code and the message into one string: errore as decimal, then a
        /// separator from the lookup call, then the native text. A code of 0 with message M gives
        /// "0", the separator, then M.
        /// </summary>
        public unsafe string controlla_gruppi_fascicolazione()
        {
            Int32 errore = 0;
            string sRet = string.Empty;
            try
            {
                sRet = new string(controlla_gruppi_fascicolazione_s(hRGR, ref errore));
            }
            catch { }
            return errore.ToString() + Jgj1sTYO6ndCNK5pAgy.p5JDFpYSgaq0IB2O9oO.yyAY0RLeRj(450116759 ^ 450116653) + sRet;
        }

        /// <summary>
        /// Shares the extern's name but not its parameter list, so overload resolution sends the
        /// inner call to the native function with the session handle.
        /// </summary>
        public unsafe string get_dati_estesi_richiesti_s(string sTer_o_Acc, string codice_minsan_o_catalogo, string codice_principio_attivo_o_nomenclatore, string codice_atc_o_branca, string fa_tipo, string indotto)
        {
            string sRet = string.Empty; 
            try
            {
                sRet = new string(get_dati_estesi_richiesti_s(hRGR, sTer_o_Acc, codice_minsan_o_catalogo, codice_principio_attivo_o_nomenclatore, codice_atc_o_branca, fa_tipo, indotto));
            }
            catch { }
            return sRet;
        }

        /// <summary>
        /// Forwards to the native weight lookup for the current session.
        /// </summary>
        int c_get_peso_opt_ese_internal(string sRegola, string sCodOpt)
        {
            return c_get_peso_opt_ese_s(hRGR, sRegola, sCodOpt);            
        }

        /// <summary>
        /// Forwards to the native rule lookup; the four ref strings receive the rule values written
        /// back by the native side.
        /// </summary>
        void myc_get_regole_esenzione_s2(string cod_ese, string icd9, string sigla_esenzione, ref string regola_fascicolazione, ref string regola_dimensionamento_ricetta, ref string regola_priorita, ref string desc_esenzione_nazione)
        {
            c_get_regole_esenzione_s2(hRGR, cod_ese, icd9, sigla_esenzione, ref regola_fascicolazione, ref regola_dimensionamento_ricetta, ref regola_priorita, ref desc_esenzione_nazione);            
        }

        public void QA_Scheduler_Reset()
        {
            QA_Scheduler_Reset(hRGR);
        }

        /// <summary>
        /// Overloads the extern by parameter count, so the inner call reaches the native function;
        /// ControlloFinale uses it for the pre pass.
        /// </summary>
        void rgreg_controllo_finale_pre_s(string field_name, string field_value)
        {
            rgreg_controllo_finale_pre_s(hRGR, field_name, field_value);            
        }

        /// <summary>
        /// None of these code conversion wrappers catches exceptions, so native or marshalling
        /// failures reach the caller.
        /// </summary>
        public unsafe string CodiceEsenzioneMwToNaz(string cod_ese_mw)
        {
            return new string(codice_esenzione_mw_to_naz_s(hRGR, cod_ese_mw));
        }

        public unsafe string CodiceEsenzioneNazToMw(string cod_ese_naz)
        {
            return new string(codice_esenzione_naz_to_mw_s(hRGR, cod_ese_naz));
        }

        public unsafe string CodiceEsenzioneMwToReg(string cod_ese_mw, string codice_regione, string codice_asl)
        {
            return new string(codice_esenzione_mw_to_reg_s(hRGR, cod_ese_mw, codice_regione, codice_asl));
        }

        /// <summary>
        /// The fourth argument is passed by value as an input string, so nothing comes back through
        /// it.
        /// </summary>
        public unsafe string CodiceEsenzioneRegToMw(string cod_ese_reg, string codice_regione, string codice_asl)
        {
            string codice_esenzione_visualizzabile_altrove = string.Empty;
            return new string(codice_esenzione_reg_to_mw_s(hRGR, cod_ese_reg, codice_regione, codice_asl, codice_esenzione_visualizzabile_altrove));
        }

        /// <summary>
        /// Takes row riga of a query result and sends each column's name and text value to the
        /// native final check. With pre true it runs the pre pass. Otherwise each returned value is
        /// written into the prescription when the call marks it valid.
        /// </summary>
        public void ControlloFinale(int riga, bool pre)
        {
            short valid = 0;
            // The query text comes from the lookup call, and using disposes the table once all
            // columns are processed.
            using (DataTable dt = GetTableFromQuery(Jgj1sTYO6ndCNK5pAgy.p5JDFpYSgaq0IB2O9oO.yyAY0RLeRj(-1235375130 ^ -1235375322)))
            {
                // riga is 1-based: riga 1 reads Rows[0], and riga equal to the row count reads the
                // last row. A larger riga leaves the method without any native call.
                if (riga <= dt.Rows.Count)
                {
                    DataColumnCollection c = dt.Columns;
                    DataRow dr = dt.Rows[riga - 1];
                    // The try sits inside the loop, so a column whose check throws is skipped and
                    // the remaining columns are still processed.
                    foreach (DataColumn col in c)
                    {
                        try
                        {
                            if (pre == true)
                                rgreg_controllo_finale_pre_s(col.ColumnName, Convert.ToString(dr[col.ColumnName]));
                            else
                            {
                                string sNewVal = string.Empty;
                                // valid is shared across columns and is reset only by the native
                                // call writing it.
                                sNewVal = rgreg_controllo_finale_s(col.ColumnName, System.Convert.ToString(dr[col.ColumnName]), ref valid);
                                // The value goes to whichever prescription row the native session
                                // treats as current; this method never calls PrescriptionSetRow.
                                if (valid == 1)
                                    PrescriptionPutField(col.ColumnName, sNewVal);
                            }
                        }
                        catch{}//mi aspetto che ci siano sempre verifiche solo su scalari
                    }
                }
            }
        }

        /// <summary>
        /// Forwards the exemption data; bConcessi is passed through unchanged as the native short
        /// flag.
        /// </summary>
        public bool assegnaUslcodeMarca(string sigla_esenzione, string cod_ese_, string num_ese, short bConcessi)
        {
            return assegnaUslcodeMarca_s(hRGR, sigla_esenzione, cod_ese_, num_ese, bConcessi);
        }

        /// <summary>
        /// Returns the value produced by the native final check and sets valid through ref.
        /// </summary>
        unsafe string rgreg_controllo_finale_s(string field_name, string field_value, ref short valid)
        {
            return new string(rgreg_controllo_finale_s(hRGR, field_name, field_value, ref valid));
        }


        /// <summary>
        /// Returns the text the native print call produces for the given model, device, job name
        /// and margins, in hundredths of a millimetre.
        /// </summary>
        public unsafe string Ricetta_getPrintStream(string modello, string sDevice, string nomeJob, int margine_sinistro_in_centesimi_di_mm, int margine_superiore_in_centesimi_di_mm)
        {
            return new string(rgreg_stampa_ricetta_new_millewin_s(hRGR, modello, sDevice, nomeJob, margine_sinistro_in_centesimi_di_mm, margine_superiore_in_centesimi_di_mm));
        }



        /// <summary>
        /// Sends the print request and returns the native success flag.
        /// </summary>
        public bool StampaRicetta(string modello, string sDevice, string nomeJob, int margine_sinistro_in_centesimi_di_mm, int margine_superiore_in_centesimi_di_mm)
        {           
            return rgreg_stampa_ricetta_s(hRGR, modello, sDevice, nomeJob, margine_sinistro_in_centesimi_di_mm, margine_superiore_in_centesimi_di_mm);
        }

        /// <summary>
        /// Returns the native result of filling the print schema; StampaRicetta and
        /// Ricetta_getPrintStream take no step of their own to run it first.
        /// </summary>
        public bool valorizzaSchemaPerStampa()
        {
            return valorizzaSchemaPerStampa_s(hRGR);
        }

        /// <summary>
        /// The Prescription* wrappers below forward directly to the session's row set, with no
        /// argument checks and no exception handling.
        /// </summary>
        public void PrescriptionInsertRow()
        {
            prescription_insertRow(hRGR);
        }

        public void PrescriptionResetRow()
        {
            prescription_resetRow(hRGR);
        }

        public void PrescriptionPutField(string field, string value)
        {
            prescription_putField(hRGR, field, value);
        }

        public void PrescriptionSetRow(int row)
        {
            prescription_setRow(hRGR, row);
        }

        public int PrescriptionCurrentRow()
        {
            return prescription_currentRow(hRGR);
        }

        public int PrescriptionRowCount()
        {
            return prescription_rowCount(hRGR);
        }

        /// <summary>
        /// Overloads the extern by parameter count and forwards row together with the session
        /// handle.
        /// </summary>
        public int i_get_Next_Question(int row)
        {
            return i_get_Next_Question(hRGR, row);
        }

        public int get_VisualQuestionCount()
        {
            return get_VisualQuestionCount(hRGR);
        }

        public void set_VisualResponse(string value)
        {
            set_VisualResponse(hRGR, value);
        }

        public unsafe string get_VisualQuestionTemplate()
        {
            return new string(get_VisualQuestionTemplate(hRGR));
        }

        /// <summary>
        /// Returns the native result for the given question and row ids.
        /// </summary>
        public int i_Manage_Execute(int iQuestionID, int iRowId)
        {
            return i_Manage_Execute(hRGR, iQuestionID, iRowId);            
        }

        /// <summary>
        /// numero_voci and max_pezzi are filled in by the native call through ref.
        /// </summary>
        public void CalcolaPezzi(string cod_ese_, string sigla_esenzione, string numero_esenzione, string tipo_prescrizione, ref Int32 numero_voci, ref Int32 max_pezzi, short b_concessi)
        {
            c_calcola_pezzi_s(hRGR, cod_ese_, sigla_esenzione, numero_esenzione, tipo_prescrizione, ref numero_voci, ref max_pezzi, b_concessi);            
        }

        /// <summary>
        /// The constructor opens no native session, so hRGR stays 0 and ReleaseNotes empty until a
        /// Create call.
        /// </summary>
        public RGRBridge()
        {
            igcmiWkiWhIf01lohEI.oSg2iHk5vUS5hmdwbHv.tsn7R1udnP();
            ReleaseNotes = string.Empty;
        }

        /// <summary>
        /// Opens a native session and stores its handle. On a zero handle it returns Guid.Empty
        /// without touching hRGR. Otherwise it returns a newly generated Guid that is not derived
        /// from the handle.
        /// </summary>
        public unsafe Guid Create(string JsonSerializedStream)
        {
            int newSession = 0;
            try
            {
                newSession = c_nuova_sessione();
                if (newSession == 0)
                {
                    return Guid.Empty;
                }
                // Reads the version text right away, so Versione reflects this session.
                ReleaseNotes = new string(get_versione_rgregole_s(newSession));
            }
            catch (Exception e)
            {
                ReleaseNotes = e.Message;
            }

            hRGR = newSession;

            Guid newObjectGuid = Guid.NewGuid();

            return newObjectGuid;
        }

        /// <summary>
        /// Opens a session like the single-argument overload, then initializes it with the printer
        /// list and region code, sets up its database, and switches it to web mode, in that order.
        /// </summary>
        public unsafe Guid Create(string lprinters, string codice_regione)
        {
            int newSession = 0;
            try
            {
                newSession = c_nuova_sessione();
                if (newSession == 0)
                {
                    return Guid.Empty;
                }
                ReleaseNotes = new string(get_versione_rgregole_s(newSession));
            }
            catch (Exception e)
            {
                ReleaseNotes = e.Message;
            }

            hRGR = newSession;

            Guid newObjectGuid = Guid.NewGuid();

            string sRet = string.Empty;


            // The printer names arrive as one '|'-separated string: "A|B" becomes ["A", "B"] and
            // the count 2 goes to the native call as nPrinters. A null lprinters throws here.
            char[] split = new char[] { '|' };
            string[] sprinters = lprinters.Split(split);
            int errore = 0;
            // Runs after a successful session open; the fixed numeric arguments are passed to the
            // native initializer unchanged.
            sRet = new string(inizia_mw_s3(newSession, 0, sprinters.Length, sprinters, codice_regione, 39, ref errore));
            // Database setup runs after the session initializer and before web mode is set; its
            // bool result is discarded.
            db_init_s(newSession);
            WebEnviroment_set(newSession, true);
            return newObjectGuid;
        }

        /// <summary>
        /// Static because the native conversion needs no session, so it works without Create.
        /// </summary>
        public static unsafe string CodiceEsenzioneLibrettoToMw(string cod_ese_libretto, string codice_regione)
        {
            return new string(codice_esenzione_libretto_to_mw(cod_ese_libretto, codice_regione));
        }

        public static unsafe string CodiceEsenzioneMwToLibretto(string cod_ese_mw, string icd9_mw, string codice_regione)
        {
            return new string(codice_esenzione_mw_to_libretto(cod_ese_mw, icd9_mw, codice_regione));
        }

        /// <summary>
        /// Although an instance method, it does not use hRGR, since the native call takes no
        /// session.
        /// </summary>
        public unsafe string Millecab_get_item_string(string parametro, Int32 ord, string valore)
        {
            return new string(millecab_get_item_string(parametro, ord, valore));
        }

        public Int32 Millecab_row_count(string valore)
        {
            return millecab_row_count(valore);
        }

        /// <summary>
        /// Closes the native session when one is open and resets hRGR to 0, so a second call does
        /// nothing. Any exception is rethrown with its message only.
        /// </summary>
        public void Destroy()
        {
            try
            {
                if (hRGR != 0) 
                {
                    c_chiudi_sessione(hRGR);
                }
                hRGR = 0;
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }
        #endregion
    }
}
