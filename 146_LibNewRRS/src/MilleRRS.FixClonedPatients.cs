/*
 * Merges cloned patients into master patients for one doctor, taking each clone-to-master code
 * pair from the request's Codes and the doctor code from the pa_medi parameter. For each pair it
 * looks up the clone and then the master's doctor, and the result picks a path. If the master
 * belongs to the same doctor, the clone's data is emitted and received again under the master
 * code, and the clone is hidden. Otherwise, if the master has no doctor assigned or is hidden, the
 * clone row is renamed to the master code. Each pair is handled on its own, and any exception is
 * logged with the last command text and rethrown.
 */
using System.Data.Common;
using CSharpVitamins;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;
using NewRRS;
using Npgsql;


public partial class MilleRRS : RRS
{
    /// <summary>
    /// Returns a new empty Box. Its effects are database updates and log lines. Pairs that fail a
    /// check are skipped with a log line or silently, and the loop moves on to the next pair.
    /// </summary>
    public override async Task<Box> fix_cloned_patients(Box b)
    {
        var return_value = new Box();
        var start = DateTime.Now;
        // Declared outside the loop so the catch block can log the text of the last command
        // assigned by one of the using blocks below. It is null if none of them has run yet.
        NpgsqlCommand command = null;
        try{
            // Checked once, before the loop, so the rrs_log cleanup in the rename path runs only
            // when that table exists.
            bool rrs_log_exist = Tools.checkTableExists(connection, "rrs_log");
            foreach (var code in b.Codes)
            {
                // Skips self-mappings and empty codes, so a pair such as "A" to "A", or "A" to "",
                // is ignored.
                if(code.Key != code.Value && !string.IsNullOrEmpty(code.Value) && !string.IsNullOrEmpty(code.Key)){
                    string Codice = null;
                    string pa_medi_clone = null;
                    var cmd = GetNpgsqlCommand();
                    // A clone whose nos_002 pa_medi is already '0000008' is not found here. That
                    // is the value the merge path writes to hide a clone, so a clone that is
                    // already merged is skipped.
                    cmd.CommandText = "SELECT p.codice, n.pa_medi FROM pazienti p, nos_002 n WHERE p.codice = n.codice and n.pa_medi != '0000008' and  p.codice = @key";
                    cmd.Parameters.AddWithValue("key", code.Key);
                    using (var reader = await cmd.ExecuteReaderAsync())
                    {
                        if (await reader.ReadAsync())
                        {
                            Codice = reader.GetString(0);
                            pa_medi_clone = reader.GetString(1);
                        }
                    }
                    if(Codice == null || pa_medi_clone == null){
                        cmd.Dispose();
                        continue;
                    }
                    else if(pa_medi_clone != b.Parameters["pa_medi"]){
                        LogInformation($"Cannot fix the patient with code:  {code.Key }  because is assigned to {pa_medi_clone} doctor and not to {b.Parameters["pa_medi"]}.");
                        cmd.Dispose();
                        continue;
                    }
                    string pa_medi = null;
                    // Reuses the same command, so the parameters are cleared first. ExecuteScalar
                    // gives null when the master has no nos_002 row and DBNull when its pa_medi is
                    // null. Only DBNull skips the pair. A missing row leaves pa_medi null, and the
                    // pair then takes the rename path.
                    cmd.CommandText = "SELECT n.pa_medi FROM nos_002 n WHERE n.codice = @value";
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("value", code.Value);
                    var tmp = cmd.ExecuteScalar();
                    if(tmp == DBNull.Value)
                    {
                        cmd.Dispose();
                        continue;
                    }
                    if(tmp != null)
                        pa_medi = (string) tmp;
                    cmd.Dispose();
                    // Same doctor on both sides, so the clone's data is copied onto the master.
                    if(pa_medi != null && pa_medi == b.Parameters["pa_medi"])
                    {
                        // The clone alone is emitted, and the returned box is then fed to
                        // received_patients with the master code mapped to the clone code and the
                        // doctor as userid. Duplicate checking is turned off because the clone
                        // still exists at that point.
                        var request = new Box();
                        request.Codes[code.Key] = "";
                        request.Parameters["SyncPrescriptionsEnabled"] = "yes"; 
                        request.Parameters["BeginTransaction"] = "no"; 
                        request.Parameters["NotCheckMaxSizeExceed"] = "true";
                        var box = await emit_patients(request);
                        box.Parameters["userid"] = pa_medi;                        
                        box.Codes[code.Value] = code.Key;
                        box.Parameters["NoToken"] = "true";
                        box.Parameters["SyncPrescriptionsEnabled"] = "yes";
                        box.Parameters["BeginTransaction"] = "no"; 
                        box.Parameters["NotCheckDuplicated"] = "true"; // non controllo che non esista un paziente con lo stesso codice
                        box = await received_patients(box);
                        var sqlcheck = "SELECT p.codice FROM pazienti p, nos_002 n WHERE p.codice = n.codice and n.pa_medi != '0000008' and  p.codice = @key";
                        // The SELECT text given here is replaced before anything runs. The three
                        // parameters added below are shared by both statements that follow.
                        using (command = GetNpgsqlCommand(sqlcheck))
                        {
                            command.Parameters.AddWithValue("key", code.Key);
                            command.Parameters.AddWithValue("value", code.Value);
                            command.Parameters.AddWithValue("pa_medi", pa_medi);
                            // The clone's nos_002 row is kept but hidden: pa_medi is set to
                            // '0000008', userid to the doctor, and both timestamps to 1800-01-01.
                            // Its agenda and family-head references move to the master, its family
                            // link is cleared, and its gettoni rows and its delstory rows other
                            // than merge records are deleted.
                            command.CommandText= @"UPDATE nos_002 set  userid = @pa_medi, pa_medi = '0000008', data_upd = '1800-01-01', time_last = '1800-01-01' where codice = @key;
                                                    UPDATE agenda set codice = @value where codice = @key;
                                                    UPDATE famiglie set code_capo = @value where code_capo = @key;
                                                    UPDATE nos_002 set cod_fam = null where codice = @key;
                                                    DELETE from delstory  WHERE codice = @key and tabella != 'accorpa_pazienti';
                                                    DELETE FROM gettoni where info_id = @key;";
                            var duplicated_hide = await command.ExecuteNonQueryAsync();
                            LogInformation($"hide the duplicated patient with code: {code.Key} setting pa_medi 0000008 and removed gettoni records. {duplicated_hide}° records affected.");
                            // Writes an ACCPAZI marker that links the clone to the master, with
                            // times in Europe/Rome. The NOT EXISTS guard keeps it to one row per
                            // clone, so a repeat run affects 0 rows.
                            sqlcheck = @"INSERT INTO CART_VIRTUAL ( codice,data_open,data_upd,time_last,rowid,userid,virtual_id,virtual_sub_id,item_id,valore ) 
                                                SELECT  @key, now()::timestamptz AT TIME ZONE 'Europe/Rome', now()::timestamptz AT TIME ZONE 'Europe/Rome', now()::timestamptz AT TIME ZONE 'Europe/Rome', 'ACCPAZI', @pa_medi, 'sys_option', 'sys', 'accorpato', @value 
                                                WHERE NOT EXISTS ( select 1 from cart_virtual c where c.codice = @key and c.rowid = 'ACCPAZI')";
                            command.CommandText = sqlcheck;
                            int cart_virtual_dup = await command.ExecuteNonQueryAsync();
                            LogInformation($"Duplicated patient info saved in cart_virtual.{cart_virtual_dup}° records affected");
                        }
                    }
                    else
                    {
                        // A master that is already hidden is deleted first, and the code then
                        // falls through to give its code to the clone.
                        if(pa_medi == "0000008")
                        {
                            var box = new Box();
                            box.Codes[code.Value] = "";
                            await delete_patients(box);
                            LogInformation("Delete the patient with code:  " + code.Value + " assigned to 0000008 doctor.");
                        }
                        else if(pa_medi != null){
                            // Cannot delete or modify
                            LogInformation($"Cannot fix the patient with code:  {code.Key }  because  master patient {code.Value}  is assigned to {pa_medi} doctor and not to {b.Parameters["pa_medi"]}.");
                            // The master belongs to another doctor, so nothing is changed and no
                            // delstory record is written.
                            continue;
                        }
                        // Renames the clone to the master code in pazienti and moves its agenda
                        // and family-head references. It then clears the family link and deletes
                        // the clone's gettoni rows and its delstory rows that are not merge
                        // records.
                        var sql = @"UPDATE pazienti set codice = @value where codice = @key;
                                        UPDATE agenda set codice = @value where codice = @key; 
                                        UPDATE famiglie set code_capo = @value where code_capo = @key;
                                        UPDATE nos_002 set cod_fam = null where codice = @key;
                                        DELETE from delstory  WHERE codice = @key and tabella != 'accorpa_pazienti';
                                        DELETE from gettoni  WHERE info_id = @key;";
                        using (command = GetNpgsqlCommand(sql))
                        {
                            command.Parameters.AddWithValue("key", code.Key);
                            command.Parameters.AddWithValue("value", code.Value);
                            await command.ExecuteNonQueryAsync();
                            LogInformation($"Duplicated patient updated master '{code.Value + "'"} clone '{code.Key + "'"}");
                            if(rrs_log_exist)
                            {
                                // Reuses the same command and its key parameter to drop rrs_log
                                // rows whose conn_id is the clone code.
                                command.CommandText = "DELETE from rrs_log  WHERE conn_id = @key";
                                await command.ExecuteNonQueryAsync();
                            }
                            LogInformation("fix the duplicated patient setting the old patient code: " + code.Key + " with the new code: " + code.Value);
                        }
                    }
                    // Only the presence of the key matters, not its value. The record is written
                    // for both the merge and rename paths, but never for skipped pairs.
                    if(b.Parameters.ContainsKey("insert_del_story"))
                    {
                        // The ShortGuid conversion gives a compact string form of a new Guid, used
                        // as the delstory id.
                        ShortGuid shortId = Guid.NewGuid();
                        var sql_del_story = "insert into delstory( ds_id, riga_id, tabella, codice, userid, data_upd, time_last, accorpato_su ) values ( @ds_id , '', 'accorpa_pazienti', @key, @userid, now()::timestamptz AT TIME ZONE 'Europe/Rome', now()::timestamptz AT TIME ZONE 'Europe/Rome', @value )";
                        using (command = GetNpgsqlCommand(sql_del_story))
                        {
                            command.Parameters.AddWithValue("ds_id", shortId.ToString());
                            command.Parameters.AddWithValue("key", code.Key);
                            command.Parameters.AddWithValue("userid", b.Parameters["pa_medi"]);
                            command.Parameters.AddWithValue("value", code.Value);
                            await command.ExecuteNonQueryAsync();
                            LogInformation("save accorpato_su on delstory");
                        }
                    }
                }
            }
        }
        catch(Exception ex)
        {
            // The command text logged may belong to an earlier pair, because the first lookups use
            // separate commands that are not stored in this field.
            LogMultiLineError("fix_cloned_patients", ex.Message, command?.CommandText, ex.StackTrace.ToString() +ex.Data?.ToString() + ex.ToString());
            throw ex;
        }
        // Reached only on success, and logs the elapsed time since start together with the request
        // and the result.
        LogWarning("fix_cloned_patients", start, b, return_value);
        return return_value;
    }
    /// <summary>
    /// Property holder for patient fields. The date properties are non-nullable DateTime, so an
    /// absent date must be given as a concrete value such as default.
    /// </summary>
    public class PatientData
    {
        public string Codice { get; set; }
        public string CodiceFiscale { get; set; }
        public string Cognome { get; set; }
        public string Nome { get; set; }
        public DateTime Nascita { get; set; }
        public DateTime Decesso { get; set; }
        public string PaConvenzione { get; set; }
        public DateTime PaDrevoca { get; set; }
        public DateTime DataUpd { get; set; }

    }

    /// <summary>
    /// Property holder for a patient's privacy setting, with its type, activation flag and update
    /// date.
    /// </summary>
    public class PrivacyData
    {
        public string Codice { get; set; }
        public string Tipo { get; set; }
        public string Attivata { get; set; }
        public DateTime DataUpd { get; set; }
    }
}
