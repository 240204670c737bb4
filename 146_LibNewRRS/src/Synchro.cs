/*
 * Moves one doctor's records between two RRS endpoints, called local or source and remote or
 * target. It also finds and merges cloned patients, backs a doctor up to .BKP files and restores
 * those files. The public entry points call updating_data, backuping_data or restoring_data, which
 * split record keys into batches and overlap the send of one batch with the receive of the
 * previous one. Watermarks are kept as tokens: get_time_rilascio reads the last emit time of a
 * token kind and insert_token writes the matching emit/receive pair once a table has gone across.
 * write_id_sincro and get_id_sincro share an id_sincro value between the two sides, so a receive
 * can tell whether the other side changed it in the meantime. The logger, the optional view and
 * the NewRRS.Settings.@global flags (CHECK, TIME_RILASCIO and the batch sizes) are shared by all
 * the steps.
 */
using System.Collections.Generic;
using System.Globalization;
using NewRRS  ;
using IMVC_Doctor  ;
using Google  .Protobuf  ;
using System;
using System.Threading.Tasks;
using CSharpVitamins;
using Microsoft.Extensions.Logging;
using System.IO;
using System.Linq;
#pragma warning disable IDE0130  //Lo spazio dei nomi non corrisponde alla struttura della cartella

/// <summary>
/// Holds no synchronization state between calls; each public method builds its own Box requests and
/// reports progress through the view.
/// </summary>
public class Synchro
{
    /// <summary>
    /// Dereferenced without null checks throughout, so a null logger throws on the first log call.
    /// </summary>
    private Microsoft.Extensions.Logging.ILogger logger=null;
    /// <summary>
    /// Optional progress sink: every use goes through ?., so passing null runs the same logic with
    /// no UI updates.
    /// </summary>
    private IView_Doctor view = null;

    public Synchro(Microsoft.Extensions.Logging.ILogger _logger, IView_Doctor _view) {

        logger    = _logger;
        view = _view;
    }
    /// <summary>
    /// Asks local for cloned-patient pairs of pa_medi. If fix is set, it takes the kind-9 SYNCHRO
    /// token and sends each pair to fix_cloned_patients. If show is set, it lists every code in
    /// those pairs through emit_table and logs the rows. It returns the number of distinct codes
    /// listed, 0 for the two reserved doctor codes or when show is false, and -1 when another run
    /// holds the token.
    /// </summary>
    public async Task<long> Search_Duplicated_Patients(RRS local, string pa_medi, bool show = true, bool fix = false)
    {

        // Two progress steps, matched by the two next_record calls before the per-pair phase
        // resets the counter.
        view?.count_records(2);
        view?.set_label_text(string.Empty);
        view?.set_label_description("Ricerca duplicati in corso...");
        NewRRS.Box b = new();
        long count = 0;

        if (fix)
        {
            // eseguo l'inserimento/aggiornamento del medico per forzare l'aggiornamento della versione del client.
            // questo perché se aggiorno un paziente e il medico rimane alla versione precedente
            // controllerà pazienti 'clonati' quando magari non dovrebbe perché è modificato il codice del
            // paziente inserendo il plugin.
            b.Parameters["data_upd"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            b.Parameters["time_last"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            b.Parameters["time_accesso"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            b.Parameters["datalog"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            b.Parameters["datapass"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            b.Parameters["pa_medi"] = "0000008";
            b.Parameters["nomeuser"] = "DEVELOP";
            b.Parameters["cognomeuser"] = "Develop-Millewin";
            b.Parameters["codice_regionale"] = "";
            b.Parameters["indirizzo"] = "";
            b.Parameters["citta"] = "Firenze";
            b.Parameters["ut_cf"] = "";
            b.Parameters["ut_usl"] = "";
            b.Parameters["distretto_usl"] = "";
            b.Parameters["nomepass"] = "develop";
            b.Parameters["tipo_utente"] = "D";
            b.Parameters["mw_attivazione"] = "";
            b.Parameters["abilitazione"] = "";
            b.Parameters["parola"] = "<password>";
            await local.set_user_data(b);
        }

        view?.next_record();
        // The early return comes after the fixed user write above but before any lookup. The
        // record written above uses one of these codes, so that record is never searched itself.
        if (pa_medi=="0000008" || pa_medi=="0000009")
            return 0;

        logger.LogInformation("Doctor: " + pa_medi);
        NewRRS.Box return_value= new();
        NewRRS.Box return_value_lis_patients = new();

        // b is reused, so when fix is set the request to get_code_cloned_patients still carries
        // every user field set above, with pa_medi overwritten by the searched doctor.
        b.Parameters["pa_medi"] = pa_medi;
        // Codes maps one patient code to another; the show block below treats both keys and values
        // as patient codes.
        return_value = await local.get_code_cloned_patients( b);

        view?.next_record();
        if (fix)
        {

            // RIMUOVI TOKENS SYNCHRO
            var tokens_local = new NewRRS.Box();
            tokens_local.Parameters["info_id"] = pa_medi;
            tokens_local.Parameters["tipo"] = "9";
            // This first delete carries minuti; the delete after the loop removes that parameter,
            // so the two calls differ only by the age limit.
            tokens_local.Parameters["minuti"] = NewRRS.Settings.@global.MAX_SYNCHRO_TIMING_MINUTES.ToString();
            await local.delete_tokens(tokens_local); //NOTA: NON RIMUOVO MAI - SE RIMANGONO TOKENS TEMPO SCADUTO SARANNO ELIMINATI GIA' IN QUELLA FUNZIONE.
            logger.LogDebug("Remove MillewinDB.token.SYNCHRONIZE  of the user that aren't valid anymore, userid: " + pa_medi);


            //CONTROLLO CHE NON ESISTANO ALTRE SINCRO IN ESECUZIONE PER IL MEDICO
             tokens_local.Codes[pa_medi] = "SYNCHRO-" + pa_medi + "-9";
            tokens_local.Parameters["tipo"] = "9";
            tokens_local.Parameters["origine"] = "E";
            // Unlike Synchro_Doctor, this token time comes from the local clock in the current
            // culture's format, not from the endpoint's now_ts.
            tokens_local.Parameters["time_rilascio"] =  DateTime.Now.ToString();
            NewRRS.Box insert = await local.insert_tokens(tokens_local);

            try
            {
                // Only an explicit "0" counts as a concurrent run; a reply with no nRecordsInsert
                // key is treated as a successful insert.
                if (insert.Parameters.ContainsKey("nRecordsInsert") && insert.Parameters["nRecordsInsert"] == "0")
                {
                    logger.LogInformation("Concurrent synchronization, skip on this machine synchronization for userid: " + pa_medi);
                    // A plain return does not enter the catch, so the token belonging to the other
                    // run is left untouched.
                    return -1;
                }

                // Progress restarts with one step per cloned pair.
                view?.count_records(return_value.Codes.Count);
                view?.set_label_text("Pazienti duplicati:");
                view?.set_label_description("Fix dei duplicati in corso...");

                // Each pair goes in its own request, so a failure stops at that pair and the catch
                // below releases the token.
                foreach (var Patient in return_value.Codes)
                {
                    var have = new NewRRS.Box();
                    have.Parameters["pa_medi"] = pa_medi;
                    // insert_del_story is sent as "true" for every pair.
                    have.Parameters["insert_del_story"] = "true";

                    have.Codes[Patient.Key] = Patient.Value;
                    await local.fix_cloned_patients(have);
                    view?.next_record();
                }

                // RIMUOVI TOKENS SYNCHRO
                tokens_local.Parameters["info_id"] = pa_medi;
                tokens_local.Parameters["tipo"] = "9";
                // Dropping minuti makes this delete unlimited by age, so this run's own token is
                // released after all pairs are done.
                tokens_local.Parameters.Remove("minuti");
                await local.delete_tokens(tokens_local);
                logger.LogDebug("Remove MillewinDB.token.SYNCHRONIZE for userid: " + pa_medi);


            }
            catch
            {
                // RIMUOVI TOKENS SYNCHRO
                tokens_local.Parameters.Clear();
                tokens_local.Parameters["info_id"] = pa_medi;
                tokens_local.Parameters["tipo"] = "9";
                await local.delete_tokens(tokens_local);
                logger.LogError("Search_Duplicated_Patients: while fixing cloned patients, error so now delete MillewinDB.token.SYNCHRONIZE for userid: " + pa_medi);
                // Rethrows the original exception after the token is released, so callers still
                // see the failure.
                throw;
            }

        }
        // return_value still holds the pairs found before merging, so with both flags set the
        // listing shows the codes as they were before fix_cloned_patients ran.
        if (show)
        {
            if (return_value.Codes.Keys.Count > 0)
            {
                // Both members of each pair become keys with empty values, and duplicate codes
                // collapse. Example: pairs A→B and C→B give keys B, A, C, so the count is 3, not
                // 2.
                return_value_lis_patients.Codes.Clear();
                foreach (var k in return_value.Codes.Keys.OrderBy(key => key))
                {
                    return_value_lis_patients.Codes[return_value.Codes[k]] = "";
                    return_value_lis_patients.Codes[k] = "";
                }
                // count is the number of distinct codes, while the log also prints the number of
                // pairs.
                count += return_value_lis_patients.Codes.Keys.Count;
                logger.LogInformation($"Duplicated patients for {pa_medi} n.° {return_value_lis_patients.Codes.Keys.Count} cloned are: {return_value.Codes.Keys.Count}");

                // Asks emit_table for the pazienti rows of those codes as CSV with the listed
                // columns, ordered by cognome and nome; the reply replaces return_value.
                return_value_lis_patients.Parameters["CSV"] = "true";
                return_value_lis_patients.Parameters["orderby"] = "cognome, nome";
                return_value_lis_patients.Parameters["columns"] = "codice, cognome, nome, nascita, comune_di_nascita, codice_fiscale, pa_convenzione";
                return_value_lis_patients.Parameters["table"] = "pazienti";
                return_value = await local.emit_table(return_value_lis_patients);
                // Each returned row is logged once, ordered by key, with tabs turned into spaces.
                foreach (var k in return_value.Codes.Keys.OrderBy(key => key))
                    logger.LogInformation(return_value.Codes[k].Replace('\t', ' '));
            }
        }
        // Stays 0 when show is false or no pairs were found.
        return count;
    }

    /// <summary>
    /// Sends only userid to local.delete_doctor, ignores the reply and always returns an empty
    /// string.
    /// </summary>
    public async Task<string> Delete_Doctor(string pa_medi, RRS local)
    {
        var b = new NewRRS.Box();
        b.Parameters["userid"] = pa_medi;
        await local.delete_doctor(b);
        return "";

    }
    /// <summary>
    /// Within this class only FULL, EMIT_ALL_WITH_GETTONI and EMIT_ALL_WITH_DUPLICATED change
    /// behaviour; any other value takes the emit-only paths. The numeric values are explicit, so
    /// changing them changes what callers pass.
    /// </summary>
    public enum synchro_type
    {
        FULL = 0,
        EMIT_NO_UT_STORY = 1,
        EMIT_ALL_WITH_GETTONI = 2,
        SHOW_DUPLICATED_PATIENTS = 3,
        SHOW_DUPLICATED_PATIENTS_ONLY_TARGET = 4,
        SHOW_DUPLICATED_PATIENTS_ONLY_SOURCE = 5,
        FIX_DUPLICATED_PATIENTS = 6,
        FIX_DUPLICATED_PATIENTS_ONLY_TARGET = 7,
        FIX_DUPLICATED_PATIENTS_ONLY_SOURCE = 8,
        EMIT_ALL_WITH_DUPLICATED = 9,
        SQL_SCRIPT = 10,
        SQL_QUERY = 11,
        ANALYZE_PATIENTS = 12,
        RRS_CONVERTER = 13,
        // passed by the sync component (112): a cloud run, a multi-guest download, a first download
        NOT_DEFINED = 14,
        Guest_Multi = 15,
        Primo_Download = 16
    }

    
   

    /// <summary>
    /// Emits the guest doctor's patients from local to remote since the last kind-1 watermark and,
    /// for FULL, pulls back the patients it had emitted before. It then deletes local patients: all
    /// of them when delete_patients is set, or, for FULL, those emitted earlier and not changed in
    /// the last day. Either error branch cancels both deletions. Always returns an empty string.
    /// </summary>
    public async Task<string> Synchro_Guest_Doctor(string pa_medi, RRS local, RRS remote, synchro_type type = synchro_type.FULL, bool delete_patients = false)
    {

        view?.set_view_name("Millecloud RRS.net: sincronizzazione cloud dei pazienti del medico ospite: " + pa_medi);
       

        NewRRS.Box b = new();
        // The remote time is read before any transfer and used for both kind-1 tokens below, so
        // the next run starts from before this transfer began.
        var now_ts = await remote.now_ts(b);

        
        // Kind-2 per-patient tokens: keys are the patient codes previously emitted for this doctor
        // and values are their token values. The same map is the send list for the receive step
        // and the candidate list for deletion.
        var patients_time_rilascio_emitted = await get_time_rilascio( type ,"2",pa_medi,local, remote );

        string time_rilascio = "1800-01-01 00:00:00-00:00";

        // CALCOLO L'ULTIMO TIME_LAST INVIATO DA MEDICO
        var tokens = await get_time_rilascio(type, "1", pa_medi, local, remote);
        logger.LogInformation("last time_last Doctor sending ( time_rilascio di " + pa_medi + " ultimo invio ): " + tokens["time_rilascio"]);

        time_rilascio = tokens["time_rilascio"];
        logger.LogInformation("Emit guest patients of " + pa_medi);
        // Emits with per-patient tokens taken from the map above. id_sincro is only the current
        // local time string here, not a value from write_id_sincro.
        if (!await updating_data(type, pa_medi, "pazienti", time_rilascio, local, remote, NewRRS.Settings.@global.TOTAL_CONCURRENT_PATIENTS_EMIT, DateTime.Now.ToString(), null, patients_time_rilascio_emitted))
        {
            // Passes FULL whatever type was requested, so the kind-1 token is written even for
            // EMIT_ALL_WITH_GETTONI, which insert_token otherwise skips; CHECK mode still skips
            // it.
            await insert_token( synchro_type.FULL , pa_medi, "1", now_ts.Parameters["now_ts"], local, remote);

       
            if (type == synchro_type.FULL)
            {
                // INVIO AL MEDICO I DATI DELL' UTENTE CLOUD
                logger.LogInformation("Receive guest patients of " + pa_medi);
                // The receive watermark is the kind-1 token that remote emitted toward local, so
                // emit and receive progress are tracked separately.
                var tokens_local = await get_time_rilascio(type, "1", pa_medi, remote, local);
                logger.LogInformation("last time_last Doctor receiving ( time_rilascio di " + pa_medi + " ultima ricezione ): " + tokens_local["time_rilascio"]);

                // This uses the receive token (tokens_local) as the start time for
                // receiving.
                time_rilascio = tokens_local["time_rilascio"];
                // The emitted-patients map is passed as list_codes, so only patients emitted
                // before are pulled back, and NoDelStory is sent as Yes.
                if (!await updating_data(type, pa_medi, "pazienti", time_rilascio, remote, local, NewRRS.Settings.@global.TOTAL_CONCURRENT_PATIENTS_EMIT, DateTime.Now.ToString(), patients_time_rilascio_emitted, null, true))
                {
                    await insert_token( synchro_type.FULL, pa_medi, "1", now_ts.Parameters["now_ts"], remote, local);
                }
                else
                {
                    // Resetting both values makes neither deletion block below run after a failed
                    // receive.
                    delete_patients = false;
                    type = synchro_type.EMIT_NO_UT_STORY;
                    logger.LogError("Synchro_Guest_Doctor: Receive patients with errors, not insert_token");
                }
            }
        }
        else
        {
            delete_patients = false;
            type = synchro_type.EMIT_NO_UT_STORY;
            logger.LogError("Synchro_Guest_Doctor: Emit patients with errors, not insert_token");
        }
        // Lists every local pazienti row of this doctor changed since the sentinel time, which is
        // all of them, and deletes them in one transaction.
        if (delete_patients)
        {
            // ELIMINAZIONE DEI PAZIENTI DAL CLOUD
            b.Parameters["time_rilascio"] = "1800-01-01 00:00:00-00:00";
            b.Parameters["pa_medi"] = pa_medi;
            b.Parameters["table"] = "pazienti";
            b.Parameters["SyncPrescriptionsEnabled"] = "No";
            NewRRS.Box ws_emit_patients =  await local.get_rowid_of_records_changed(b);
            ws_emit_patients.Parameters["BeginTransaction"] = "true";
            await local.delete_patients(ws_emit_patients);
  
        }
        else if (type == synchro_type.FULL)
        {
            // ELIMINAZIONE DEI PAZIENTI SOLO QUELLI INVIATI SUL CLOUD
            b.Parameters["pa_medi"] = pa_medi; 
            // The cut-off is one day before the local clock, written in the current culture's
            // format.
            b.Parameters["time_rilascio"] = DateTime.Now.AddDays(-1).ToString();
            b.Parameters["table"] = "pazienti";
            b.Parameters["SyncPrescriptionsEnabled"] = "No";
            NewRRS.Box ws_emit_patients = await local.get_rowid_of_records_changed(b);
            // Patients changed locally in the last day are kept. Example: emitted {P1,P2,P3} with
            // P2 changed today leaves P1 and P3 to delete. This edits the map from the token
            // lookup in place.
            foreach (var k in ws_emit_patients.Codes.Keys)
            {
                patients_time_rilascio_emitted.Remove(k);
            }

            if (patients_time_rilascio_emitted.Count >0)
            {
                b.Codes.Clear();
                // The token values travel as the Codes values of the delete request.
                b.Codes.Add(patients_time_rilascio_emitted);
                b.Parameters["BeginTransaction"] = "true";
                await local.delete_patients(b);
                // Without the set flag this only stamps a new time_sincro for the doctor on local;
                // the returned id is ignored.
                await write_id_sincro(local, pa_medi);
            }

            // Both maps are cleared so delete_doctor receives only userid. This runs for FULL even
            // when no patient was deleted.
            b.Codes.Clear();
            b.Parameters.Clear();
            b.Parameters["userid"] = pa_medi;
            await local.delete_doctor(b);

        }

        return "";
    }

    /// <summary>
    /// Synchronizes one doctor table by table. The order is: concurrency token, clock and version
    /// checks, doctor record, users, gettoni, ut_story, delstory, the agenda group, phone,
    /// user_opzioni, the id_sincro exchange, then patient emit and, for FULL, receive. Returns an
    /// empty string on success, a message when a step reports an error, or
    /// "concurrent_synchronization". Exceptions are rethrown after the token is released.
    /// </summary>
    public async Task<string> Synchro_Doctor(string pa_medi, RRS local, RRS remote ,synchro_type type = synchro_type.FULL, string WindowName = "", string logged_pa_medi = "")
    {
        var b = new NewRRS.Box();
        var return_value = new NewRRS.Box();

        try
        {

            // The token is taken only when one side is ClientNewRRS, and always on the other side;
            // if both are, it goes on remote.
            if (local.whoami() == "ClientNewRRS" || remote.whoami() == "ClientNewRRS")
            {
                RRS connection =null;
                if (local.whoami() == "ClientNewRRS")
                    connection = remote;
                else
                    connection = local;
                // RIMUOVI TOKENS SYNCHRO
                b.Parameters["info_id"] = pa_medi;
                b.Parameters["tipo"] = "9";
                b.Parameters["minuti"] = NewRRS.Settings.@global.MAX_SYNCHRO_TIMING_MINUTES.ToString();
                await connection.delete_tokens(b); //NOTA: NON RIMUOVO MAI - SE RIMANGONO TOKENS TEMPO SCADUTO SARANNO ELIMINATI GIA' IN QUELLA FUNZIONE.
                logger.LogDebug("Remove MillewinDB.token.SYNCHRONIZE  of the user that aren't valid anymore, userid: " + pa_medi);


                //CONTROLLO CHE NON ESISTANO ALTRE SINCRO IN ESECUZIONE PER IL MEDICO
                b.Codes[pa_medi] = "SYNCHRO-" + pa_medi + "-9";
                b.Parameters["tipo"] = "9";
                b.Parameters["origine"] = "E";
                // The token time comes from that endpoint's now_ts, read by blocking on the task,
                // and the request sent is b itself with the token fields already set.
                b.Parameters["time_rilascio"] = connection.now_ts(b).Result.Parameters["now_ts"];
                return_value = await connection.insert_tokens(b);
                // Only an explicit "0" means another run holds the token; returning here does not
                // run the catch, so that token stays.
                if (return_value.Parameters.ContainsKey("nRecordsInsert") && return_value.Parameters["nRecordsInsert"] == "0")
                {
                    logger.LogInformation("Concurrent synchronization, skip on this machine synchronization for userid: " + pa_medi);
                    return "concurrent_synchronization";
                }

            }


            string SyncPrescriptionsEnabled = NewRRS.Settings.@global.TIME_RILASCIO;

            logger.LogDebug("Debug Enabled");
            logger.LogInformation("source: " + local.whoami());
            logger.LogInformation("target: " + remote.whoami());

            // now_ts returns the endpoint's Major, Minor and now_ts; a missing key throws from the
            // MapField indexer.
            var version_source = await local.now_ts(b);

            string Major = version_source.Parameters["Major"];
            string Minor = version_source.Parameters["Minor"];
            
            // If parsing fails the date stays DateTime.MinValue. Both failing gives a zero
            // difference and passes; only one failing gives a huge difference and throws.
            DateTime.TryParseExact(version_source.Parameters["now_ts"], "yyyy-MM-dd HH:mm:ss.fff",
                                 CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime SourceDate);
                                 
            var version_target = await remote.now_ts(b);
            DateTime.TryParseExact(version_target.Parameters["now_ts"], "yyyy-MM-dd HH:mm:ss.fff",
                                 CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime TargetDate);
                                 
            // Example: source 10:00:00.000 and target 10:00:45.500 give 45.5 s, which throws if
            // MAX_ALLOWED_DB_TIME_DIFF_SECONDS is 45 or less.
            TimeSpan difference = TargetDate - SourceDate;
            if (Math.Abs(difference.TotalSeconds) >= NewRRS.Settings.@global.MAX_ALLOWED_DB_TIME_DIFF_SECONDS)
                throw new Exception($"Superato il massimo scarto temporale consentito. Orario source {SourceDate}, orario target {TargetDate} differenza in minuti: {Math.Abs(difference.TotalMinutes)}");
            
            // Both checks throw into the catch below, which releases the token before rethrowing.
            if (Major != version_target.Parameters["Major"] || Minor != version_target.Parameters["Minor"])
                throw new Exception($"Versioni Client/Server differenti: {Major}.{Minor}  -  {version_target.Parameters["Major"]}.{version_target.Parameters["Minor"]}");

            // leggo le opzioni dell'utente dal registro
            bool abilita_postazione_H12 = Tools.getValueFromReg(string.Empty, "abilita_postazione_H12", "NO").ToUpper() == "SI"; // ABILITA LA POSTAZIONE H12 OSPEDALIERA
         
            // Read once here for the patient-list query below; updating_data reads the same
            // registry value again for its own requests.
            SyncPrescriptionsEnabled = Tools.getValueFromReg(string.Empty, "SyncPrescriptionsEnabled", NewRRS.Settings.@global.DEFAULTSYNCPRESCRIPTIONSENABLED);
            logger.LogInformation("SyncPrescriptionsEnabled = " + SyncPrescriptionsEnabled);

            // Stays null unless a FULL run outside H12 mode captures it below; null makes
            // updating_data query the changed rows itself.
            Google.Protobuf.Collections.MapField<string, string> list_codes_patients_to_receive = null;

            // Only outside CHECK and H12 modes is the doctor record read from source and written
            // to target; an Error key in either reply ends the run with a message.
            if (!NewRRS.Settings.@global.CHECK && !abilita_postazione_H12)
            {
                view?.set_view_name(WindowName + pa_medi);
                view?.set_label_description("Inoltro dei dati del medico locale al target.");
                b.Parameters["pa_medi"] = pa_medi;
                var user_data = await local.get_user_data(b);
                if (user_data.Parameters.ContainsKey("Error"))
                {
                    logger.LogError(pa_medi + " not found on source database.");
                    return pa_medi + " not found on source database.";
                }
                view?.set_view_name(WindowName + "Dott. " + user_data.Parameters["nomeuser"] + " " + user_data.Parameters["cognomeuser"]);

                // Inserisco sempre il medico...
                var check_data = await remote.set_user_data(user_data);
                if (check_data.Parameters.ContainsKey("Error"))
                {
                    logger.LogError(pa_medi + " error setting user data on target database.");
                    return pa_medi + " error setting user data on target database.";
                }

                b.Parameters["data_upd"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                b.Parameters["time_last"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                b.Parameters["time_accesso"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                b.Parameters["datalog"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                b.Parameters["datapass"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                b.Parameters["pa_medi"] = "0000008";
                b.Parameters["nomeuser"] = "DEVELOP";
                b.Parameters["cognomeuser"] = "Develop-Millewin";
                b.Parameters["codice_regionale"] = "";
                b.Parameters["indirizzo"] = "";
                b.Parameters["citta"] = "Firenze";
                b.Parameters["ut_cf"] = "";
                b.Parameters["ut_usl"] = "";
                b.Parameters["distretto_usl"] = "";
                b.Parameters["nomepass"] = "develop";
                b.Parameters["tipo_utente"] = "D";
                b.Parameters["mw_attivazione"] = "";
                b.Parameters["abilitazione"] = "";
                b.Parameters["parola"] = "<password>";
                await remote.set_user_data(b);

                // The fixed user record goes to target in every mode and to source only for FULL.
                if (type == synchro_type.FULL)
                {
                    await local.set_user_data(b);
                }
            }
            else if (abilita_postazione_H12)
            {
                view?.set_view_name(WindowName + pa_medi + " postazione H12");
            }
            else
            {
                view?.set_view_name(WindowName + pa_medi + " CHECK " );
            }

            // A one-key list limits the users transfer to this doctor's row. Because list_codes is
            // given, the null time_rilascio is never used.
            NewRRS.Box user = new NewRRS.Box();
            user.Codes[pa_medi] = "";

            if (await updating_data(type, pa_medi, "users", null, local, remote, NewRRS.Settings.@global.TOTAL_CONCURRENT_RECORDS_EMIT, null, user.Codes))
                return pa_medi + " updating_data local,remote.";
            if (type == synchro_type.FULL)
            {
                // Only FULL copies the users row back from target to source.
                if (await updating_data(type, pa_medi, "users", null, remote, local, NewRRS.Settings.@global.TOTAL_CONCURRENT_RECORDS_EMIT, null, user.Codes))
                    return pa_medi + " updating_data remote,local.";
            }

            // Every token this run writes uses this source time, read before any table moves,
            // until it is re-read after the patient receive.
            var time_sincro_ = await local.now_ts(b);
            string time_sincro = time_sincro_.Parameters["now_ts"];

            view?.set_label_description("Emissione dei dati verso il target.");
            // Gettoni are sent whole: get_time_rilascio returns the sentinel for this type and
            // insert_token writes nothing for it.
            if (type == synchro_type.EMIT_ALL_WITH_GETTONI)
            {
                logger.LogInformation("Emit gettoni");
                if (await updating_data(type, pa_medi, "gettoni", "1800-01-01 00:00:00-00:00", local, remote, NewRRS.Settings.@global.TOTAL_CONCURRENT_RECORDS_EMIT))
                    return pa_medi + " updating_data gettoni.";
            }

            if (!abilita_postazione_H12) //IN POSTAZIONE H12 NON EMETTO PRESCRIZIONILABASE,NOTE,TRIAGE,ANAMNESI;
            {
                
                // ut_story tokens are keyed by the literal "ut_story" instead of the doctor code;
                // emit runs for FULL and EMIT_ALL_WITH_GETTONI, receive only for FULL.
                if (type == synchro_type.FULL || type == synchro_type.EMIT_ALL_WITH_GETTONI)
                {



                    logger.LogInformation("Emit ut_story");

                    var time_rilascio = await get_time_rilascio(type, "3", "ut_story", local, remote);
                    logger.LogInformation($"Emit ut_story, token detected: {time_rilascio}");

                    if (await updating_data(type, pa_medi, "ut_story", time_rilascio["time_rilascio"], local, remote, NewRRS.Settings.@global.TOTAL_CONCURRENT_RECORDS_EMIT))
                        return pa_medi + " ut_story local,remote.";

                    // The emit token is written only after updating_data reports no error; an
                    // error returns first, so the same window is sent again next time.
                    await insert_token(type, "ut_story", "3", time_sincro, local, remote);

                    if (!abilita_postazione_H12 && type == synchro_type.FULL)
                    {
                        view?.set_label_description("Ricezione dei dati dal target.");
                        time_rilascio = await get_time_rilascio(type, "3", "ut_story", remote, local);
                        logger.LogInformation($"Receive ut_story by {time_rilascio}");
                        if (await updating_data(type, pa_medi, "ut_story", time_rilascio["time_rilascio"], remote, local, NewRRS.Settings.@global.TOTAL_CONCURRENT_RECORDS_EMIT))
                            return pa_medi + "  ut_story remote,local.";

                        await insert_token(type, "ut_story", "3", time_sincro, remote, local);
                    }
                }


                // For FULL, delstory is received from target before source emits its own.
                if (type == synchro_type.FULL)
                {
                    view?.set_label_description("Ricezione dei dati dal target.");


                    var time_rilascio = await get_time_rilascio(type, "0", pa_medi, remote, local);
                    logger.LogInformation($"Receive delstory, token detected: {time_rilascio}");
                    if (await updating_data(type, pa_medi, "delstory", time_rilascio["time_rilascio"], remote, local, NewRRS.Settings.@global.TOTAL_CONCURRENT_RECORDS_EMIT))
                        return pa_medi + " delstory remote, local.";

                    await insert_token(type, pa_medi, "0", time_sincro, remote, local);
                }

                view?.set_label_description("Emissione dei dati verso il target.");


                // Emit watermark for delstory, kind 0, read with local as sender.
                var time_rilascio_ = await get_time_rilascio(type, "0", pa_medi, local, remote);
                logger.LogInformation($"Emit delstory, token detected:{time_rilascio_}");
                if (await updating_data(type, pa_medi, "delstory", time_rilascio_["time_rilascio"], local, remote, NewRRS.Settings.@global.TOTAL_CONCURRENT_RECORDS_EMIT))
                    return pa_medi + " delstory local,remote.";

                await insert_token(type, pa_medi, "0", time_sincro, local, remote);


            }

            view?.set_label_description("Emissione dei dati verso il target.");
            // One kind-4 watermark covers agendae, crossage and agenda. The single token after
            // them is written only when all three succeed, otherwise all three are re-sent from
            // the same time.
            var time_rilascio_1 = await get_time_rilascio(type, "4", pa_medi, local, remote);
            logger.LogInformation($"Emit agendae, token detected::{time_rilascio_1}");
            if (await updating_data(type, pa_medi, "agendae", time_rilascio_1["time_rilascio"], local, remote, NewRRS.Settings.@global.TOTAL_CONCURRENT_RECORDS_EMIT))
                return pa_medi + " agendae local,remote.";

            logger.LogInformation($"Emit crossage, token detected: {time_rilascio_1}");
            if (await updating_data(type, pa_medi, "crossage", time_rilascio_1["time_rilascio"], local, remote, NewRRS.Settings.@global.TOTAL_CONCURRENT_RECORDS_EMIT))
                return pa_medi + " crossage local, remote.";

            logger.LogInformation($"Emit agenda, token detected:{time_rilascio_1}");
            if (await updating_data(type, pa_medi, "agenda", time_rilascio_1["time_rilascio"], local, remote, NewRRS.Settings.@global.TOTAL_CONCURRENT_RECORDS_EMIT))
                return pa_medi + " agenda local,remote.";

            await insert_token(type, pa_medi, "4", time_sincro, local, remote);

            // phone uses its own kind-5 watermark.
            var time_rilascio_2 = await get_time_rilascio(type, "5", pa_medi, local, remote);
            logger.LogInformation($"Emit addressbook, token detected:{time_rilascio_2}");

            if (await updating_data(type, pa_medi, "phone", time_rilascio_2["time_rilascio"], local, remote, NewRRS.Settings.@global.TOTAL_CONCURRENT_RECORDS_EMIT))
                return pa_medi + " phone local,remote.";

            await insert_token(type, pa_medi, "5", time_sincro, local, remote);


            // user_opzioni goes through the updating_data branch that keeps the values from
            // list_codes instead of blanking them.
            var time_rilascio_3 = await get_time_rilascio(type, "6", pa_medi, local, remote);
            logger.LogInformation($"Emit user_opzioni, token detected:{time_rilascio_3}");
            if (await updating_data(type, pa_medi, "user_opzioni", time_rilascio_3["time_rilascio"], local, remote, NewRRS.Settings.@global.TOTAL_CONCURRENT_RECORDS_EMIT))
                return pa_medi + " user_opzioni local,remote.";

            await insert_token(type, pa_medi, "6", time_sincro, local, remote);

            string id_sincro;


            // Without the set flag the endpoint decides the id and returns it; the call below then
            // stores the same id on target.
            id_sincro = await write_id_sincro(local, pa_medi); // id_sincro dal medico
            string id_sincro_emit_target = id_sincro;
            // id_sincro_emit_target starts equal to this shared value and changes only if target
            // gets a new id during the receive.
            await write_id_sincro(remote, pa_medi, true, id_sincro);


            // f is the local-to-remote patient watermark and e the remote-to-local one; both are
            // read before any patient moves.
            var f = await get_time_rilascio(type, "1", pa_medi, local, remote);
            logger.LogInformation("last time_last Doctor emit ( token detected: ): " + f["time_rilascio"]);
            var e = await get_time_rilascio(type, "1", pa_medi, remote, local);
            logger.LogInformation("last time time_last Doctor received ( token detected: ): " + e["time_rilascio"]);

            // SALVO LE CHIAVI DI TUTTI I PAZIENTI CHE DOVRO' RICEVERE OPPURE AGGIORNARE SE MODIFICATI
            if (!abilita_postazione_H12 && type == synchro_type.FULL)
            {
                b.Parameters.Clear();
                b.Parameters["table"] = "pazienti";
                b.Parameters["time_rilascio"] = e["time_rilascio"];
                b.Parameters["pa_medi"] = pa_medi;
                b.Parameters["SyncPrescriptionsEnabled"] = SyncPrescriptionsEnabled;
                // Sends the registry SyncPrescriptionsEnabled value unchanged, while updating_data
                // sends it lower-cased.
                return_value = await remote.get_rowid_of_records_changed(b);
                list_codes_patients_to_receive = return_value.Codes;
            }

            logger.LogInformation("Emit patients");

            // The kind-1 emit token is written only on a false result; a true result is logged and
            // the run continues to the receive.
            bool updating_data_error = await updating_data(type, pa_medi, "pazienti", f["time_rilascio"], local, remote, NewRRS.Settings.@global.TOTAL_CONCURRENT_PATIENTS_EMIT, id_sincro);
            if (!updating_data_error)
            {
                await insert_token(type, pa_medi, "1", time_sincro, local, remote);
            }
            else
            {
                logger.LogError("Emit patients with errors, not insert_token");
            }
            // The receive mirrors the emit with remote as sender. phone and user_opzioni results
            // are ignored, so their tokens are written even after an error.
            if (type == synchro_type.FULL)
            {
                view?.set_label_description("Ricezione dei dati dal target.");
                var g = await get_time_rilascio(type, "4", pa_medi, remote, local);
                logger.LogInformation($"Receive Agenda,token detected:{g}");
                if (await updating_data(type, pa_medi, "agendae", g["time_rilascio"], remote, local, NewRRS.Settings.@global.TOTAL_CONCURRENT_RECORDS_EMIT))
                    return pa_medi + " agendae remote,local.";

                if (await updating_data(type, pa_medi, "crossage", g["time_rilascio"], remote, local, NewRRS.Settings.@global.TOTAL_CONCURRENT_RECORDS_EMIT))
                    return pa_medi + " crossage remote,local.";

                if (await updating_data(type, pa_medi, "agenda", g["time_rilascio"], remote, local, NewRRS.Settings.@global.TOTAL_CONCURRENT_RECORDS_EMIT))
                    return pa_medi + " agenda remote, local.";

                await insert_token(type, pa_medi, "4", time_sincro, remote, local);


                var g1 = await get_time_rilascio(type, "5", pa_medi, remote, local);
                logger.LogInformation($"Receive addressbook,token detected:{g1}");
                await updating_data(type, pa_medi, "phone", g1["time_rilascio"], remote, local, NewRRS.Settings.@global.TOTAL_CONCURRENT_RECORDS_EMIT);

                await insert_token(type, pa_medi, "5", time_sincro, remote, local);


                var g2 = await get_time_rilascio(type, "6", pa_medi, remote, local);
                logger.LogInformation($"Receive user_opzioni,token detected:{g2}");
                await updating_data(type, pa_medi, "user_opzioni", g2["time_rilascio"], remote, local, NewRRS.Settings.@global.TOTAL_CONCURRENT_RECORDS_EMIT);

                await insert_token(type, pa_medi, "6", time_sincro, remote, local);


                if (!abilita_postazione_H12)
                {

                    logger.LogInformation($"Receiving patients");
                    logger.LogInformation("id_sincro emitting: " + id_sincro);
                    // Compares the id on target with the one this run wrote there. A match means
                    // it is unchanged since the emit, so the change list captured earlier is still
                    // used.
                    string id_sincro_emit_source = await get_id_sincro(remote, pa_medi);
                    logger.LogInformation("id_sincro receiving: " + id_sincro_emit_source);
                    if (id_sincro == id_sincro_emit_source)
                    {
                        updating_data_error = await updating_data(type, pa_medi, "pazienti", e["time_rilascio"], remote, local, NewRRS.Settings.@global.TOTAL_CONCURRENT_PATIENTS_EMIT, id_sincro, list_codes_patients_to_receive);
                    }
                    else
                    {
                        logger.LogInformation("source ended issuing phase and id_sincro has changed, so target emit all modify patients, included the received by the partner.");
                        // A changed id gets a fresh one on target, copied to source. The receive
                        // then re-queries all remote changes since e, since list_codes is not
                        // passed.
                        id_sincro_emit_target = await write_id_sincro(remote, pa_medi);
                        logger.LogInformation("set a new id_sincro: " + id_sincro);
                        await write_id_sincro(local, pa_medi, true,id_sincro_emit_target);

                        updating_data_error = await updating_data(type, pa_medi, "pazienti", e["time_rilascio"], remote, local, NewRRS.Settings.@global.TOTAL_CONCURRENT_PATIENTS_EMIT, id_sincro);
                    }
                    // After a clean receive the kind-1 receive token is written, then extra kind-1
                    // tokens with a new time. Each side gets one only if its id still equals the
                    // value this run set or read.
                    if (!updating_data_error)
                    {
                        await insert_token(type, pa_medi, "1", time_sincro, remote, local);
                        logger.LogInformation("patients emitted without errors");

                        // CONTROLLO CHE LA SINCRONIZZAZIONE DEI PAZIENTI SIA COMPLETATA SUI DUE  LATI
                        var tsc = await local.now_ts(b);
                        time_sincro = tsc.Parameters["now_ts"];
                        logger.LogInformation("id_sincro : " + id_sincro);
                        string id_sincro_emit = await get_id_sincro(local, pa_medi);
                        logger.LogInformation("id_sincro receiving ( source ) : " + id_sincro_emit);
                        if (id_sincro == id_sincro_emit)
                        {
                            await insert_token(type, pa_medi, "1", time_sincro, local, remote);
                        }

                        string id_sincro_receiving = await get_id_sincro(remote, pa_medi);
                        logger.LogInformation("id_sincro emitting ( target ) : " + id_sincro_receiving);
                        if (id_sincro_emit_target == id_sincro_receiving)
                        {
                            await insert_token(type, pa_medi, "1", time_sincro, remote, local);

                        }



                    }
                    else
                    {
                        logger.LogError("Receiving patients with errors, not insert_token");
                    }

                }
            }

            // RIMUOVI TOKENS SYNCHRO
            if (local.whoami() == "ClientNewRRS" || remote.whoami() == "ClientNewRRS")
            {
                RRS connection = null;
                if (local.whoami() == "ClientNewRRS")
                    connection = remote;
                else
                    connection = local;

                // RIMUOVI TOKENS SYNCHRO
                b.Parameters.Clear();
                b.Parameters["info_id"] = pa_medi;
                b.Parameters["tipo"] = "9";
                await connection.delete_tokens(b);
                logger.LogDebug("Remove MillewinDB.token.SYNCHRONIZE for userid: " + pa_medi);

            }

        }
        catch
        {
            if (local.whoami() == "ClientNewRRS" || remote.whoami() == "ClientNewRRS")
            {
                RRS connection = null;
                if (local.whoami() == "ClientNewRRS")
                    connection = remote;
                else
                    connection = local;
                // RIMUOVI TOKENS SYNCHRO
                b.Parameters.Clear();
                b.Parameters["info_id"] = pa_medi;
                b.Parameters["tipo"] = "9";
                await connection.delete_tokens(b);
                logger.LogError("Error so now delete MillewinDB.token.SYNCHRONIZE for userid: " + pa_medi);

            }
            throw;
        }
        // Reached only after all steps, including those whose results were ignored.
        return "";
    }
    /// <summary>
    /// Writes this doctor's users row and all their patients from remote to a new time-stamped
    /// folder as protobuf .BKP files. Returns the folder path on success or a message when a step
    /// reports an error.
    /// </summary>
    public async Task<string> Backup_Doctor_DB(string pa_medi, RRS remote,  string WindowName = "", string path = null)
    {

        view?.set_view_name(WindowName + pa_medi);

        view?.set_label_description("Backup dei dati del medico dal cloud su disco.");



        try
        {

            var b = new NewRRS.Box();

            b.Codes[pa_medi] = "";

            /* CREO CARTELLA DOVE INSERIRO I BACKUP MILLEWIN */
            if (string.IsNullOrEmpty(path))
                path = Tools.getMillewinPath();

            // creo sottocartella del medico
            path = path + (path.EndsWith("\\") ? "" : "\\") + "BKP_" + (DateTime.Now).ToString().Replace(" ", "_").Replace("/", "_").Replace(":", "_") + "\\";

            if (!System.IO.Directory.Exists(path))
            {
                System.IO.Directory.CreateDirectory(path);
            }

            // The time argument does not select rows: backuping_data queries from the sentinel
            // time or uses the given key list, here just pa_medi.
            if (await backuping_data(pa_medi, "users", System.DateTime.Now.ToString(), remote, NewRRS.Settings.@global.TOTAL_CONCURRENT_RECORDS_EMIT, path, b.Codes))
                return "Err" + pa_medi + " backuping_data local,remote.";
            // All of this doctor's patients, in batches of TOTAL_CONCURRENT_PATIENTS_EMIT.
            if (await backuping_data(pa_medi, "pazienti", System.DateTime.Now.ToString(), remote, NewRRS.Settings.@global.TOTAL_CONCURRENT_PATIENTS_EMIT, path))
                return pa_medi + " backuping_data local,remote.";

        }
        catch
        {
            throw;
        }
        return path;
    }
    /// <summary>
    /// Replays a backup folder into local: first every users file, then every pazienti file, each
    /// through the receive calls a synchronization uses.
    /// </summary>
    public async Task<string> Restore_Doctor_DB(RRS local, string sPath, string WindowName = "")
    {

        view?.set_view_name(WindowName);

        view?.set_label_description("Restore dei dati del medico da disco.");

        try
        {
            // N.B. NECESSARIO PER INSERIRE UT PRIMA DEGLI ALTRI PAZIENTI
            MillewinDB.GetIstance().get_DDL_PostgresTemporary("users");

            // A missing folder returns a message instead of throwing.
            if (!System.IO.Directory.Exists(sPath))
            {
                return "La cartella " + sPath + " non esiste";
            }
            if (await restoring_data( "users", System.DateTime.Now.ToString(), local, NewRRS.Settings.@global.TOTAL_CONCURRENT_RECORDS_EMIT, sPath))
                return "Error restoring_data local,remote.";
            if (await restoring_data("pazienti", System.DateTime.Now.ToString(), local, NewRRS.Settings.@global.TOTAL_CONCURRENT_PATIENTS_EMIT, sPath))
                return "Error restoring_data local,remote.";

        }
        catch
        {
            throw;
        }

        return "";
    }

    /// <summary>
    /// Returns the endpoint's id_sincro for the doctor, or the literal CHECK in CHECK mode without
    /// any call. A reply without id_sincro throws from the MapField indexer.
    /// </summary>
    async Task<string> get_id_sincro(RRS actor, string pa_medi)
    {

        // In CHECK mode write_id_sincro returns "CHECK Enable", so Synchro_Doctor's id comparisons
        // never match there.
        string time_sincro= "CHECK";
        if (!NewRRS.Settings.@global.CHECK)
        {
            // VERIFICO L'ID_SINCRO
            NewRRS.Box b = new NewRRS.Box();
            b.Parameters["userid"] = pa_medi;
            var return_value = await actor.get_id_sincro(b);
            time_sincro = return_value.Parameters["id_sincro"];


        }
        return time_sincro;
    }
    /// <summary>
    /// Stamps time_sincro for the doctor on the endpoint using that endpoint's clock and, with the
    /// set flag, stores an id_sincro. It returns the id the endpoint reports, otherwise the one
    /// sent.
    /// </summary>
    async Task<string> write_id_sincro(RRS actor, string pa_medi, bool set_id_sincro = false, string id_sincro=null)
    {
        // CHECK mode returns a marker string without touching the endpoint.
        if (NewRRS.Settings.@global.CHECK)
            return "CHECK Enable";
        
        NewRRS.Box b = new NewRRS.Box();
        var tsc = await actor.now_ts(b);
        string time_sincro = tsc.Parameters["now_ts"];

        b.Parameters["userid"] = pa_medi;
        b.Parameters["time_sincro"] = time_sincro;
        // Only with the set flag does the request carry an id; a null id becomes a new GUID, so
        // the same value can be pushed to both sides.
        if (set_id_sincro)
        {
            b.Parameters["set_id_sincro"] = "yes";
            if(id_sincro==null)
                id_sincro = System.Guid.NewGuid().ToString();
            b.Parameters["id_sincro"] = id_sincro;
        }
        // If the reply has no id_sincro and nothing was set, the result is null.
        var result = await actor.write_id_sincro(b);
        if (result.Parameters.ContainsKey("id_sincro"))
            id_sincro = result.Parameters["id_sincro"];
        logger.LogInformation("id_sincro: "+id_sincro);

        return id_sincro;
    }

    /// <summary>
    /// Returns a map whose time_rilascio key holds the watermark. For kind "2" the map instead
    /// holds one token value per patient code. The sender lists its emit tokens, the receiver
    /// checks them, and any tokens the receiver reports as removed are deleted on the sender.
    /// </summary>
    async Task<Google .Protobuf .Collections .MapField<string, string> > get_time_rilascio(synchro_type type, string tipo, string pa_medi, RRS sender ,RRS receiver, Google.Protobuf.Collections.MapField<string, string>  codes =null)
    {

        // EMIT_ALL_WITH_GETTONI and CHECK mode always start from the sentinel, so those runs send
        // everything.
        if (type == synchro_type.EMIT_ALL_WITH_GETTONI || NewRRS.Settings.@global.CHECK)
        {
            var ret = new NewRRS.Box();
            ret.Codes.Clear();
            ret.Codes["time_rilascio"] = "1800-01-01 00:00:00-00:00";
            return ret.Codes;
        }

        // A configured TIME_RILASCIO overrides every kind. For kind "2" this returns a map whose
        // only key is time_rilascio, so no patient key matches and updating_data sends every
        // patient with an empty token.
        if(NewRRS.Settings.@global.TIME_RILASCIO != null)
        {
            var ret = new NewRRS.Box();
            ret.Codes.Clear();
            ret.Codes["time_rilascio"] = NewRRS.Settings.@global.TIME_RILASCIO;
            return ret.Codes;
        }
        // CALCOLO L'ULTIMO TIME_LAST INVIATO DA UTENTE
        NewRRS.Box b = new NewRRS.Box();
        b.Parameters["tipo"] = tipo;

        b.Parameters["info_id"] = pa_medi;
        // The code filter is used only for 150 codes or fewer. Example: 200 patients send no
        // filter and get all kind-2 tokens of the doctor.
        if (tipo == "2" && codes != null && codes.Count <= 150)
        {
            b.Parameters["filtered_codes"] = "yes";

            foreach (var k in codes)
            {
                b.Codes[k.Key]=k.Value;
            }
        }
        // The request sent to the sender carries tipo, info_id and the optional filter; the
        // receiver then checks that reply.
        var a =  await sender.get_emit_tokens(b);

        var return_value = await receiver.check_received_tokens(a); // RIMUOVE TOKENS SCADUTI DAL DB CHE OSPITATA I TOKENS PRESENTI IN RETURN_VALUE.codes

        // A blank removed_tokens skips the delete. Otherwise the receiver's reply, tagged with
        // tipo, becomes the delete request on the sender.
        if (return_value.Parameters.ContainsKey("removed_tokens") && return_value.Parameters["removed_tokens"].Trim() != "")
        {
            return_value.Parameters["tipo"] = tipo;
            await sender.delete_tokens(return_value);
        }

        // Kind "2" returns the receiver's code map as is.
        if (tipo == "2")
            return return_value.Codes;

        // A reply without gettone_id throws from the MapField indexer. "Never synchro" maps to the
        // sentinel so the whole table is sent.
        if (return_value.Parameters["gettone_id"] == "Never synchro") // NON SINCRONIZZATO MAI
        {
            return_value.Codes.Clear();
            return_value.Codes["time_rilascio"] = "1800-01-01 00:00:00-00:00";
        }
        else
        {
            return_value.Codes.Clear();
            return_value.Codes["time_rilascio"] = return_value.Parameters["time_rilascio"];
        }

        return return_value.Codes;
    }
    /// <summary>
    /// inserisco il token di emissione su sender e il token di ricezione su receiver
    /// </summary>
    /// <param name="type"></param>
    /// <param name="info_id"></param>
    /// <param name="tipo"></param>
    /// <param name="time_rilascio"></param>
    /// <param name="sender"></param>
    /// <param name="receiver"></param>
    /// <returns>result of the insert on receiver</returns>
    async Task<NewRRS  .Box> insert_token(synchro_type type, string info_id, string tipo, string time_rilascio, RRS sender, RRS receiver)
    {
        NewRRS.Box return_value = new();
        // Neither token is written for EMIT_ALL_WITH_GETTONI or in CHECK mode; callers then get an
        // empty Box.
        if (type == synchro_type.EMIT_ALL_WITH_GETTONI || NewRRS.Settings.@global.CHECK)
            return return_value;

        NewRRS.Box b = new();


        // One fresh ShortGuid per call, converted to its string form, is the token code on both
        // sides, so the emit and receive records share a key.
        ShortGuid time_sincro = System.Guid.NewGuid();
        b.Codes[info_id] = time_sincro;
        b.Parameters["tipo"] = tipo;
        b.Parameters["origine"] = "E";
        b.Parameters["time_rilascio"] = time_rilascio;
        // The sender's reply is ignored; only the receiver's result is returned.
        await sender.insert_tokens(b);
        // The same Box is sent again with only origine changed, so both records carry identical
        // tipo, time_rilascio and code.
        b.Parameters["origine"] = "R";
        return_value = await receiver.insert_tokens(b);

        return return_value;
    }
    /// <summary>
    /// inserice e update in local le immagini richieste dalla synchro
    /// </summary>
    /// <param name="b"></param>
    public void VerifyLocalAttachments(NewRRS.Box b)
    {
        // Both paths start empty so the catch can log whatever was resolved before the failure.
        string sPathImgLocal = "";
        string sPathImgServer = "";
        try
        {
            // A missing ImgDir_Local value stops the method after logging, before any file is
            // touched.
            sPathImgLocal = Tools.getValueFromReg("\\OPZIONI", "ImgDir_Local", "");
            if (string.IsNullOrEmpty(sPathImgLocal))
            {
                logger.LogError("Cannot find register key: ImgDir_Local in OPZIONI.");
                return;
            }
            // A trailing backslash is appended so the local path can be joined to the key by plain
            // concatenation.
            if (!sPathImgLocal.EndsWith("\\"))
                sPathImgLocal += "\\";

            // The server folder is used as returned; a trailing separator is not added here.
            sPathImgServer = Tools.getMillewinImgdir();

            foreach (var k in b.Codes)
            {
                var filename = k.Key.ToString();
                // Each Codes key is a file name relative to both folders; any key that
                // IsInsideFolder rejects for either folder is logged and skipped.
                if (!IsInsideFolder(sPathImgLocal, filename) || !IsInsideFolder(sPathImgServer, filename))
                {
                    logger.LogError($"VerifyLocalAttachments: attachment name {filename} resolves outside the image folders, skipped.");
                    continue;
                }
                // A file that exists only on the server is copied across; a file missing on the
                // server is left alone.
                if (!System.IO.File.Exists(sPathImgLocal + filename) && System.IO.File.Exists(sPathImgServer + filename))
                    // Copia file immagini da server a local
                    System.IO.File.Copy(sPathImgServer + filename, sPathImgLocal + filename);
                else if (System.IO.File.Exists(sPathImgServer + filename))
                {
                    System.IO.FileInfo f1 = new System.IO.FileInfo(sPathImgLocal + filename);
                    System.IO.FileInfo f2 = new System.IO.FileInfo(sPathImgServer + filename);
                    // Any difference in size, creation time or last write time counts as changed.
                    if (f1.Length != f2.Length || f1.CreationTime != f2.CreationTime || f1.LastWriteTime != f2.LastWriteTime)
                    {
                        // After overwriting, the server times are copied onto the local file so
                        // the next comparison finds them equal.
                        System.IO.File.Copy(sPathImgServer + filename, sPathImgLocal + filename, true);
                        System.IO.File.SetCreationTime(sPathImgLocal + filename, f2.CreationTime);
                        System.IO.File.SetLastWriteTime(sPathImgLocal + filename, f2.LastWriteTime);
                    }
                }
                

            }
        }
        catch(Exception ex)
        {
            // The first exception ends the loop, so later files in the Box are not processed in
            // this call.
            logger.LogError($"VerifyLocalAttachments: {ex.Message}  ImgDir_Local:{sPathImgLocal} sPathImgServer:{sPathImgServer}",ex.StackTrace);
        }
    }

    /// <summary>
    /// True only when folder joined to filename by plain concatenation resolves to a longer path
    /// starting with the folder's full path, ignoring case. Example: folder C:\img\ with ..\x
    /// resolves to C:\x and is rejected.
    /// </summary>
    private static bool IsInsideFolder(string folder, string filename)
    {
        // Empty or rooted names are rejected before any path is built.
        if (string.IsNullOrEmpty(filename) || Path.IsPathRooted(filename))
            return false;
        // A null folder is treated as empty, which makes the current directory the base.
        folder ??= string.Empty;
        string baseFull = Path.GetFullPath(folder.Length == 0 ? "." : folder);
        // No separator is inserted, so the result depends on the folder already ending with one.
        string full = Path.GetFullPath(folder.Length == 0 ? filename : folder + filename);
        // A name resolving to the folder itself fails the length test.
        if (!full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase) || full.Length <= baseFull.Length)
            return false;
        // The result is true when the base ends with a separator, or when the folder is non-empty
        // without a trailing backslash (the prefix test alone then decides), or when the next
        // character after the base is a separator.
        return baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()) || baseFull.EndsWith(Path.AltDirectorySeparatorChar.ToString())
            || !folder.EndsWith("\\") && folder.Length > 0
            || full[baseFull.Length] == Path.DirectorySeparatorChar || full[baseFull.Length] == Path.AltDirectorySeparatorChar;
    }

    /// <summary>
    /// Moves records of one table from sender to receiver in batches of num_records_emit keys. The
    /// keys come from list_codes, or from the sender's changes since time_rilascio when it is null.
    /// A batch is emitted while the previous receive is still running, then that receive is awaited
    /// before the next starts. For pazienti, each finished batch is followed by kind-2 tokens on
    /// the sender.
    /// </summary>
    public async Task<bool> updating_data(synchro_type type, string pa_medi, string table, string time_rilascio, RRS sender, RRS receiver, int num_records_emit, string id_sincro = null, Google.Protobuf.Collections.MapField<string, string>  list_codes = null, Google.Protobuf.Collections.MapField<string, string> patients_time_rilascio = null, bool NoDelStory = false )
    {
        var b = new NewRRS.Box();

        view?.set_label_text(table);
        // Only pazienti requests carry this flag, lower-cased; the default yes is never sent.
        string SyncPrescriptionsEnabled = "yes";
        if (table == "pazienti")
            SyncPrescriptionsEnabled = Tools.getValueFromReg(string.Empty, "SyncPrescriptionsEnabled", NewRRS.Settings.@global.DEFAULTSYNCPRESCRIPTIONSENABLED);
        List<string> updating_data_with_error = new List<string>();
        NewRRS.Box return_value;

        // A given list skips the change query, and its values are kept for user_opzioni and
        // gettoni.
        if (list_codes == null)
        {
            b.Parameters["table"] = table;
            b.Parameters["time_rilascio"] = time_rilascio;
            b.Parameters["pa_medi"] = pa_medi;
            if (table == "pazienti")
                b.Parameters["SyncPrescriptionsEnabled"] = SyncPrescriptionsEnabled.ToLower();

            var a =  await sender.get_rowid_of_records_changed(b);
            return_value = a;
            list_codes = return_value.Codes;
        }

        logger.LogInformation($"{table} = {list_codes.Count} records to synchronize.");
        int count = 0;
        int CountDupPatBetweenDB = 0;
        int CountDupPatOnMem = 0;
        int count_total = list_codes.Count;
        view?.count_records(count_total);

        // An empty list returns before any per-patient token lookup, so callers treat it as
        // success and write their table token.
        if (count_total == 0)
            return false;

        // Per-patient tokens are fetched only for pazienti when the caller gave none, filtered by
        // list_codes when there are 150 keys or fewer.
        if (patients_time_rilascio == null)
            if (table == "pazienti")
                patients_time_rilascio = await get_time_rilascio(type, "2", pa_medi, sender, receiver, list_codes);

        var list_rowid = new List<string>();
        Task<NewRRS.Box> task_receiving_data = null;
        var array_rowid = list_codes.Keys.ToArray();
        // count advances as keys are added, so it is also the number of keys taken so far.
        for (count = 0; count < array_rowid.Length;)
        {
            list_rowid.Add(array_rowid[count++]);

            // A batch is flushed when count is a multiple of num_records_emit or at the last key.
            // Example: 5 keys with size 2 flush at 2, 4 and 5. num_records_emit must be positive
            // or the modulo throws.
            if ( count % num_records_emit == 0 || count >= count_total  )
            {


                b.Codes.Clear();
                b.Data.Clear();
                if (table == "pazienti")
                {

                    foreach (var rowid in list_rowid)
                    {

                        // Patients with no token are sent an empty value.
                        if (patients_time_rilascio.ContainsKey(rowid))
                            b.Codes[rowid] = patients_time_rilascio[rowid];
                        else
                            b.Codes[rowid] = "";
                    }


                    // time_rilascio is overwritten per batch: the previous batch's tokens get the
                    // time read before this batch's emit, and the last batch's tokens get the time
                    // read before its own emit.
                    var now_ts_ = await sender.now_ts(new NewRRS.Box());
                    time_rilascio = now_ts_.Parameters["now_ts"];

                    b.Parameters["SyncPrescriptionsEnabled"] = SyncPrescriptionsEnabled.ToLower();
                    b.Parameters["NoDelStory"] = NoDelStory ? "Yes" : "No";
                    b.Parameters["NEWRRS_APPQUEUE_STATUS"] = NewRRS.Settings.@global.NEWRRS_APPQUEUE_STATUS;

                    // Attachments are requested only when the setting is yes, Tools.checkMPA()
                    // agrees and neither side is ClientNewRRS.
                    if (NewRRS.Settings.@global.NEWRRS_ENABLED_SYNCHRO_ATT_MPA.ToLower() == "yes" && Tools.checkMPA() && sender.whoami()!= "ClientNewRRS" && receiver.whoami() != "ClientNewRRS")
                        b.Parameters["attachments"] = "";
                    return_value = await sender.emit_patients(b);
                    // An explicit MaxSizeExceed error always triggers the retry; the computed size
                    // is checked against MAXMESSAGESIZERGRPC only when the receiver is
                    // ClientNewRRS.
                    if ( (return_value.Parameters.ContainsKey("Error") && return_value.Parameters["Error"] == "MaxSizeExceed" ) || return_value.CalculateSize() >= NewRRS.Settings.@global.MAXMESSAGESIZERGRPC && receiver.whoami() == "ClientNewRRS" )
                    {
                        // A single oversized patient cannot be split, so it is logged and sent
                        // anyway.
                        if (b.Codes.Count == 1)  
                            logger.LogError($"One single patient {b.Codes} exceed maxsize {NewRRS.Settings.@global.MAXMESSAGESIZERGRPC} size is {return_value.CalculateSize() } Sender: {sender.whoami()} Receiver: {receiver.whoami()}");
                        else
                        {
                            logger.LogInformation($"Sender: {sender.whoami()} Receiver: {receiver.whoami()} too many patients n° {num_records_emit}, set: { (num_records_emit /2)} and try again.");
                            // The batch size halves and count rewinds so the same keys are
                            // re-added. Example: size 4 failing at count 8 gives size 2 and count
                            // 4, so keys 5 and 6 flush at 6.
                            num_records_emit= b.Codes.Count / 2;
                            count -= b.Codes.Count;
                            list_rowid.Clear();
                            continue;
                        }
                    }
                    // VERIFICO SE SINCRONIZZO GLI ATTACHMENTS
                    if (NewRRS.Settings.@global.NEWRRS_ENABLED_SYNCHRO_ATT_MPA.ToLower() == "yes")
                    {
                        // copio su server i file di immagini
                        if (return_value.Codes.Count > 0 && sender.whoami() != "ClientNewRRS" && receiver.whoami() != "ClientNewRRS")
                        {
                            VerifyLocalAttachments(return_value);
                        }

                    }


                    // NO DATI DA INVIARE
                    bool no_data = true;
                    MillewinDB mdb = MillewinDB.GetIstance();
                    foreach (var r in return_value.Data)
                    {
                        if (!mdb.check_empty_table_copy_to_binary_result(r.Value.Length))
                        {
                            no_data = false;
                            break;
                        }
                    }
                    if (no_data)
                    {
                        list_rowid.Clear();
                        logger.LogInformation($"{count} / {count_total} records, no data to emit for these patients");
                        view?.set_value(count);
                        continue;
                    }

                    // The emit reply becomes the receive request: its Codes are replaced by this
                    // batch's keys with their token values, plus id_sincro and userid.
                    return_value.Parameters["SyncPrescriptionsEnabled"] = SyncPrescriptionsEnabled.ToLower() ;
                    return_value.Parameters["id_sincro"] = id_sincro;
                    return_value.Parameters["userid"] = pa_medi;
                    return_value.Codes.Clear();
                    foreach (var r in b.Codes.Keys)
                    {
                        return_value.Codes[r] = b.Codes[r];
                    }
                    // Awaiting the previous receive here keeps at most one receiver call in flight
                    // while the sender works on the next batch.
                    if (task_receiving_data != null)
                    {
                        var prev_rv = await task_receiving_data;
                        // These counters are read without a presence check, so each receiver reply
                        // must carry both keys; the final batch below defaults them to 0.
                        CountDupPatOnMem += Convert.ToInt32(prev_rv.Parameters["CountDupPatOnMem"]);
                        CountDupPatBetweenDB += Convert.ToInt32(prev_rv.Parameters["CountDupPatBetweenDB"]);
                        prev_rv.Parameters.Clear();
                        // The receiver's reply, with its own Codes, becomes the kind-2 emit token
                        // request on the sender for that batch.
                        prev_rv.Parameters["tipo"] = "2";
                        prev_rv.Parameters["origine"] = "E";
                        prev_rv.Parameters["time_rilascio"] =  time_rilascio;

                        if (type != synchro_type.EMIT_ALL_WITH_GETTONI && !NewRRS.Settings.@global.CHECK)
                            await sender.insert_tokens(prev_rv);
                    }
                    // CHECK mode calls check_patients instead of received_patients and writes no
                    // tokens.
                    if(NewRRS.Settings.@global.CHECK )
                        task_receiving_data = receiver.check_patients(return_value);
                    else
                    {
                        // NoToken is set for EMIT_ALL_WITH_GETTONI and NotCheckDuplicated for
                        // EMIT_ALL_WITH_DUPLICATED.
                        if(type == synchro_type.EMIT_ALL_WITH_GETTONI )
                            return_value.Parameters["NoToken"] = "true";
                        if(type == synchro_type.EMIT_ALL_WITH_DUPLICATED)
                            return_value.Parameters["NotCheckDuplicated"] = "true";
                        task_receiving_data = receiver.received_patients(return_value);
                    }



                }
                else if(table != "user_opzioni" && table != "gettoni" )
                {
                    foreach (var rowid in list_rowid)
                    {

                        b.Codes[rowid] = "";
                    }
                    b.Parameters["table"] = table;
                    return_value = await sender.emit_table(b);
                    if (task_receiving_data != null)
                    {
                        var prev_rv = await task_receiving_data;
                    }
                    return_value.Parameters["pa_medi"] = pa_medi;
                    if(NewRRS.Settings.@global.CHECK )
                        task_receiving_data = receiver.check_table(return_value);
                    else
                    {

                        task_receiving_data = receiver.received_table(return_value);
                    }
                }
                else
                {
                   
                    foreach (var rowid in list_rowid)
                    {

                        b.Codes[rowid] = list_codes[rowid];
                    }
                    b.Parameters["table"] = table;
                    return_value = await sender.emit_table(b);
                    if (task_receiving_data != null)
                    {
                        var prev_rv = await task_receiving_data;
                    }
                    return_value.Parameters["pa_medi"] = pa_medi;
                    if(NewRRS.Settings.@global.CHECK )
                        task_receiving_data = receiver.check_table(return_value);
                    else
                     task_receiving_data = receiver.received_table(return_value);

                }



                // Logged and shown only for batches actually sent; dropped batches log their own
                // line above.
                logger.LogInformation($"{count} / {count_total} records");
                list_rowid.Clear();
                view?.set_value(count);
            }

        }

        // The last receive is always awaited here, so its exception, if any, surfaces from this
        // method.
        if (task_receiving_data != null)
        {
            return_value = await task_receiving_data;
            if (table == "pazienti")
            {
                if (!NewRRS.Settings.@global.CHECK)
                {
                    // The last batch's counters default to 0 when missing, and its tokens are
                    // skipped only for EMIT_ALL_WITH_GETTONI; the CHECK test above covers check
                    // mode.
                    CountDupPatOnMem += Convert.ToInt32(return_value.Parameters.ContainsKey("CountDupPatOnMem") ? return_value.Parameters["CountDupPatOnMem"] : "0");
                    CountDupPatBetweenDB += Convert.ToInt32(return_value.Parameters.ContainsKey("CountDupPatBetweenDB") ? return_value.Parameters["CountDupPatBetweenDB"] : "0");
                    return_value.Parameters["tipo"] = "2";
                    return_value.Parameters["origine"] = "E";
                    return_value.Parameters["time_rilascio"] =  time_rilascio;

                    if (type != synchro_type.EMIT_ALL_WITH_GETTONI)
                        await sender.insert_tokens(return_value);
                }
            }

        }

        // Totals go to the endpoints' own loggers unless the sender is ClientNewRRS; count
        // includes the keys of dropped batches.
        if (table == "pazienti")
        {

            if (!NewRRS.Settings.@global.CHECK)
            {
                if (sender.whoami() != "ClientNewRRS")
                {
                    sender.get_logger().LogInformation($"Total emit patients:{count}. Duplicated patients between databases: {CountDupPatBetweenDB}.  Duplicated patients emitted: {CountDupPatOnMem}");
                    if (receiver.whoami() != "ClientNewRRS")
                        receiver.get_logger().LogInformation($"Total received patients:{count}. Duplicated patients between databases: { CountDupPatBetweenDB}.  Duplicated patients emitted: { CountDupPatOnMem}");

                }
                else
                {
                    logger.LogInformation($"Total emit patients:{count}. Duplicated patients between databases: {CountDupPatBetweenDB}.  Duplicated patients emitted: {CountDupPatOnMem}");
                }

            }
        }


        return updating_data_with_error.Count > 0;
    }
    /// <summary>
    /// Backup counterpart of updating_data with no receiver: each batch from the sender is written
    /// to a .BKP file named table plus the running count. Writes run on a background task, one at a
    /// time, and the method awaits the last before returning.
    /// </summary>
    public async Task<bool> backuping_data(string pa_medi, string table, string time_rilascio, RRS sender, int num_records_emit, string sPath, Google.Protobuf.Collections.MapField<string, string> list_codes = null)
    {
        NewRRS.Box return_value;
        var b = new NewRRS.Box();

        view?.set_label_text(table);
        List<string> updating_data_with_error = new List<string>();

        if (list_codes == null)
        {
            b.Parameters["table"] = table;
            // The sentinel time selects every row of the doctor whatever time_rilascio the caller
            // passed.
            b.Parameters["time_rilascio"] = "1800-01-01 00:00:00-00:00";
            b.Parameters["pa_medi"] = pa_medi;
            if (table == "pazienti")
                b.Parameters["SyncPrescriptionsEnabled"] = "yes";
            

            var x = await sender.get_rowid_of_records_changed(b);
            return_value = x;
            list_codes = return_value.Codes;
        }

        logger.LogInformation($"{table} = {list_codes.Count} records to backup.");
        int count = 0;
        int count_total = list_codes.Count;
        view?.count_records(count_total);

        if (count_total == 0)
            return false;


        var list_rowid = new List<string>();
        Task task_receiving_data = null;
        var array_rowid = list_codes.Keys.ToArray();
        for (count = 0; count < array_rowid.Length;)
        {
            list_rowid.Add(array_rowid[count++]);

            if (count % num_records_emit == 0 || count >= count_total )
            {

                b.Codes.Clear();
                b.Data.Clear();
                if (table == "pazienti")
                {

                    foreach (var rowid in list_rowid)
                    {

                        b.Codes[rowid] = "";
                    }

                     var tsc = await sender.now_ts(new NewRRS.Box());
                    time_rilascio = tsc.Parameters["now_ts"];
                    
                    b.Parameters["SyncPrescriptionsEnabled"] = "yes";
                    b.Parameters["NoDelStory"] = "No";
                    b.Parameters["NEWRRS_APPQUEUE_STATUS"] = NewRRS.Settings.@global.NEWRRS_APPQUEUE_STATUS;

                    var return_value_ = await sender.emit_patients(b);
                    return_value = return_value_;
                    // The batch keys are stored with empty values so restoring_data hands
                    // received_patients the same codes.
                    foreach (var rowid in list_rowid)
                    {
                        return_value.Codes[rowid] = "";
                    }
                    return_value.Parameters["SyncPrescriptionsEnabled"] = "yes";
                    // Unlike updating_data, the computed size limit applies whatever the
                    // destination. A single oversized patient is logged and written anyway.
                    if (return_value.Parameters.ContainsKey("Error") && return_value.Parameters["Error"] == "MaxSizeExceed" || return_value.CalculateSize() >= NewRRS.Settings.@global.MAXMESSAGESIZERGRPC)
                    {
                        if (b.Codes.Count == 1) //un solo paziente esagerato in termini di dati quindi max message exceed
                            logger.LogError($"One single patient {b.Codes} exceed maxsize {NewRRS.Settings.@global.MAXMESSAGESIZERGRPC} size is {return_value.CalculateSize() } Sender: {sender.whoami()}");
                        else
                        {
                            logger.LogInformation($"Sender: {sender.whoami()} too many patients n° {num_records_emit}, set: { (num_records_emit / 2)} and try again.");
                            num_records_emit = b.Codes.Count / 2;
                            count -= b.Codes.Count;
                            list_rowid.Clear();
                            continue;
                        }
                    }
                    // NO DATI DA INVIARE
                    bool no_data = true;
                     // A batch counts as empty when every Data entry is 21 bytes or shorter, or
                     // when there are none; no file is written for it.
                     foreach(var r in return_value.Data)
                     {
                         if (r.Value.Length > 21)
                         {
                             no_data = false;
                             break;
                         }
                     }
                     if (no_data)
                     {
                        list_rowid.Clear();
                        logger.LogInformation($"{count} / {count_total} records, no data to emit for these patients");
                        view?.set_value(count);
                        continue;
                     }

                    // The previous file must finish before the next write starts, so files appear
                    // in count order.
                    if (task_receiving_data != null)
                        await task_receiving_data;

                    // The pazienti Box is cloned so the background write cannot see later changes
                    // to return_value.
                    var ret = return_value.Clone();
                    // sPath must end with a separator. Example: pazienti batches of 50 give
                    // pazienti50.BKP, pazienti100.BKP and so on, and the users backup gives
                    // users1.BKP.
                    var file_name = sPath + table + count.ToString() + ".BKP";
                    task_receiving_data = Task.Run(() =>
                    {
                        using (FileStream output = System.IO.File.Create(file_name))
                        {
                            ret.Parameters["userid"] = pa_medi;
                            ret.WriteTo(output);
                        }
                        return;
                    });

                }
                else
                {

                    if (table != "user_opzioni" && table != "gettoni")
                    {
                        foreach (var rowid in list_rowid)
                        {

                            b.Codes[rowid] = "";
                        }
                    }
                    else
                    {
                        foreach (var rowid in list_rowid)
                        {

                            b.Codes[rowid] = list_codes[rowid];
                        }
                    }
                    b.Parameters["table"] = table;
                    var return_value_ = await sender.emit_table(b);
                    return_value = return_value_;
                    // Non-patient tables use the same one-write-at-a-time rule; the write also
                    // adds userid to the Box it serializes.
                    if (task_receiving_data != null)
                        await task_receiving_data;
                    var ret = return_value;
                    var file_name = sPath + table + count.ToString() + ".BKP";
                    task_receiving_data = Task.Run(() =>
                    {
                        using (FileStream output = System.IO.File.Create(file_name))
                        {
                            ret.Parameters["userid"] = pa_medi;
                            ret.WriteTo(output);
                        }
                        return;
                    });
                    
                    

                }


                logger.LogInformation($"{count} / {count_total} records");
                list_rowid.Clear();
                view?.set_value(count);
            }

        }

        // A failed write surfaces here, or at the await of the next batch.
        if (task_receiving_data != null)
            await task_receiving_data;

        return updating_data_with_error.Count > 0;
    }
    /// <summary>
    /// Replays every file whose name starts with table into the receiver, in creation-time order.
    /// Patient receives overlap with reading the next file, and duplicate counters are summed.
    /// Always returns false.
    /// </summary>
    public async Task<bool> restoring_data(string table, string time_rilascio, RRS receiver, int num_records_emit, string sPath)
    {
        Task<NewRRS.Box> task_receiving_data = null;
        var b = new NewRRS.Box();

        view?.set_label_text(table);
        if (table == "pazienti")
            Tools.getValueFromReg(string.Empty, "SyncPrescriptionsEnabled", NewRRS.Settings.@global.DEFAULTSYNCPRESCRIPTIONSENABLED);

        int count = 0;
        int CountDupPatBetweenDB = 0;
        int CountDupPatOnMem = 0;
        DirectoryInfo di = new DirectoryInfo(sPath);
        var rv=new NewRRS.Box();
        // StartsWith is a plain prefix match, so any other file in the folder whose name begins
        // with the table name is also replayed.
        var files = di.GetFiles().Where(file => file.Name.StartsWith(table)).OrderBy(file => file.CreationTime).ToList();
        view?.count_records(files.Count);
        foreach (var file in files)
        {
            using (var f = file.Open(FileMode.Open, FileAccess.Read))
            {
                // Each file must hold one serialized Box; a parse failure throws out of the
                // restore.
                b = NewRRS.Box.Parser.ParseFrom(f);
            }

            // count is incremented only for pazienti, so other tables log and show 0 throughout.
            if (table == "pazienti")
            {
                count++;
                // The previous patient receive is awaited before the next starts, so at most one
                // is in flight; a reply missing either counter key throws here.
                if (task_receiving_data != null)
                {
                    var rv2 = await task_receiving_data;
                    CountDupPatOnMem += Convert.ToInt32(rv2.Parameters["CountDupPatOnMem"]);
                    CountDupPatBetweenDB += Convert.ToInt32(rv2.Parameters["CountDupPatBetweenDB"]);
                }
                // The parsed Box is sent as is, with the Codes and userid written at backup time.
                task_receiving_data = receiver.received_patients(b);

            }
            else
            {
                // Non-patient files are received one at a time, and their results are discarded.
                if (task_receiving_data != null)
                    await task_receiving_data;
                task_receiving_data = receiver.received_table(b);

            }
            logger.LogInformation($"{count} records");
            view?.set_value(count);

        }

        // Awaits the final receive so the restore is complete, or its exception is raised, before
        // returning.
        if (task_receiving_data != null)
            rv = await task_receiving_data;

        return false;
    }
}
