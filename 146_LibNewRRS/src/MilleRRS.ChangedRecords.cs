/*
 * Two routines run SQL against a shared PostgreSQL connection, each inside its own transaction
 * that commits on success, or rolls back, logs the failing command text and rethrows on error. The
 * first loads a binary-encoded batch of tokens into a temporary table and compares it with the
 * gettoni table. It deletes superseded local tokens and returns either per-record release times or
 * the newest token together with the ids to drop. The second collects the keys of records in a
 * requested table, mostly filtered by the pa_medi parameter and, when a release time is given,
 * limited to rows changed after it. QuoteTableName quotes the table names that are spliced into
 * that SQL text.
 */
using CSharpVitamins;
using Google.Protobuf;
using Npgsql;
using NpgsqlTypes;
using NewRRS;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

using Task = System.Threading.Tasks.Task;



#pragma warning disable CA1416 // Validate platform compatibility

public partial class MilleRRS : RRS
{


    /// <summary>
    /// Reads b.Parameters["tipo"] and the COPY payload in b.Data["gettoni"]. With tipo "2" it
    /// returns info_id to release-time pairs in Codes; otherwise it returns the newest token in
    /// Parameters. In both cases, ids to discard go in Parameters["removed_tokens"].
    /// </summary>
    public async Task<Box> old_check_received_tokens(Box b)
    {
        Box return_value = new Box();
        NpgsqlCommand command = null;
        // Passed to LogWarning together with the request and the result once the transaction has
        // committed.
        DateTime start = System.DateTime.Now;
        // Filled by only one of the two tipo branches in a call, so its contents always come from
        // a single query path.
        var remove_tokens = new List<string>();
        NpgsqlDataReader reader;
        using (var transaction = connection.BeginTransaction())
        {
            try
            {
                MillewinDB.GetIstance();
                // Temporary tables live as long as the session, so on a reused connection the
                // table may already exist with old rows; TRUNCATE empties it first. The primary
                // key makes a payload with a repeated gettone_id fail the COPY, which rolls back
                // the whole call.
                string query_sql = "CREATE TEMPORARY TABLE IF NOT EXISTS gettoni_memory ( gettone_id varchar(22) NOT NULL, " +
                                                                             "time_rilascio timestamp NULL DEFAULT now_ts(), " +
                                                                             "PRIMARY KEY(gettone_id));" +
                                    "TRUNCATE TABLE gettoni_memory;";
                using (command = GetNpgsqlCommand(query_sql, transaction))
                {
                    await command.ExecuteNonQueryAsync();
                    string token_type = b.Parameters["tipo"];
                    // The payload must already be in PostgreSQL binary COPY format with exactly
                    // the two listed columns in this order. Disposing the stream at the end of the
                    // using block completes the COPY before the next command runs.
                    query_sql = @"COPY gettoni_memory( gettone_id, time_rilascio  ) from  STDin BINARY";
                    using (NpgsqlRawCopyStream outStream = await connection.BeginRawBinaryCopyAsync(query_sql))
                    {
                        await outStream.WriteAsync((b.Data["gettoni"].ToByteArray()));
                    }
                    // Keeps in memory only tokens that also exist locally with origine 'R'. For
                    // tipo "2" an unknown token older than six months by its incoming time is
                    // kept, so a token released eight months ago and absent locally survives this
                    // step and is reported as removed further down.
                    if (token_type == "2")
                    {
                        command.CommandText = "DELETE FROM gettoni_memory g WHERE g.time_rilascio >= NOW() -INTERVAL '6 months' " +
                            "AND NOT EXISTS (SELECT gettone_id FROM gettoni a WHERE a.gettone_id = g.gettone_id and a.origine = 'R');";
                        await command.ExecuteNonQueryAsync();
                    }
                    else
                    {
                        command.CommandText = "DELETE FROM gettoni_memory g WHERE   NOT EXISTS (SELECT gettone_id FROM gettoni a WHERE a.gettone_id = g.gettone_id and a.origine = 'R');";
                        await command.ExecuteNonQueryAsync();
                    }

                    if (token_type == "2")
                    {
                        // DISTINCT ON with ORDER BY time_rilascio DESC picks the newest received
                        // type '2' token per patient, and every other received 'R' token is
                        // deleted locally. If patient P has received tokens A and B, with B later,
                        // A is deleted and B kept.
                        command.CommandText = "delete from gettoni where origine = 'R' and gettone_id in (select gettone_id from gettoni_memory  where gettone_id not in( \r\n                                                 select distinct on (g.info_id) g.gettone_id  from gettoni g inner join gettoni_memory gm on gm.gettone_id = g.gettone_id join pazienti p on p.codice = g.info_id where g.tipo = '2' and  g.origine = 'R'   order by g.info_id, g.time_rilascio desc))";
                        await command.ExecuteNonQueryAsync();
                        // Received ids with no local row left: those just deleted plus the old
                        // unknown ones kept by the six-month rule.
                        command.CommandText = "SELECT gm.gettone_id FROM gettoni_memory gm LEFT JOIN gettoni g on gm.gettone_id = g.gettone_id WHERE g.gettone_id IS NULL";
                        reader = await command.ExecuteReaderAsync();
                        while (await reader.ReadAsync())
                        {
                            remove_tokens.Add(reader.GetString(0));
                        }
                        await reader.CloseAsync();
                        if (remove_tokens.Count > 0)
                        {
                            // Each id is wrapped in single quotes and joined with commas, giving
                            // for example 'A','B'.
                            return_value.Parameters["removed_tokens"] = string.Join(",", remove_tokens.Select(token => $"'{token}'"));
                        }
                    }
                    // Lowers each memory time to the local time when the local 'R' row is earlier,
                    // so every remaining time equals the smaller of the received and local values.
                    command.CommandText = "UPDATE gettoni_memory as m SET  time_rilascio = c.time_rilascio " +
                                                 "FROM(SELECT gettone_id, time_rilascio, origine  FROM gettoni ) AS c " +
                                                 "WHERE c.gettone_id = m.gettone_id and c.origine = 'R' and m.time_rilascio > c.time_rilascio; ";
                    await command.ExecuteNonQueryAsync();
                    if (token_type == "2")
                    {
                        // The query has no ORDER BY, so if one info_id comes back on several rows,
                        // the last one read sets its Codes entry.
                        command.CommandText = "SELECT  g.info_id, gm.time_rilascio " +
                                                 " FROM gettoni_memory gm inner join gettoni g on gm.gettone_id = g.gettone_id";
                        reader = await command.ExecuteReaderAsync();
                        while (await reader.ReadAsync())
                        {
                            return_value.Codes[reader.GetString(0)] = reader.GetDateTime(1).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                        }
                        await reader.CloseAsync();
                    }
                    else
                    {
                        // Only the single newest token is reported; an empty table falls through
                        // to the fixed values below.
                        command.CommandText = "SELECT  gettone_id, time_rilascio " +
                                                 "FROM gettoni_memory ORDER BY time_rilascio DESC limit 1";
                        reader = await command.ExecuteReaderAsync();
                        if (!await reader.ReadAsync())
                        {
                            // This same time string is what get_rowid_of_records_changed checks to
                            // choose a full listing instead of an incremental one.
                            return_value.Parameters["time_rilascio"] = "1800-01-01 00:00:00-00:00";
                            return_value.Parameters["gettone_id"] = "Never synchro";
                        }
                        else
                        {
                            return_value.Parameters["time_rilascio"] = reader.GetDateTime(1).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                            return_value.Parameters["gettone_id"] = reader.GetString(0);
                        }
                        await reader.CloseAsync();
                        if (!String.IsNullOrEmpty(Settings.global.NEWRRS_INTERVAL_TOKENS_DELETE) && token_type != "2")
                        {
                            // OFFSET 1 always spares the newest token. With an interval setting of
                            // '30 days' and tokens received now, one day ago and forty days ago,
                            // only the forty-day one is listed; without the setting both older
                            // ones are listed.
                            command.CommandText = "SELECT gettone_id FROM (SELECT gettone_id, time_rilascio FROM gettoni_memory ORDER BY time_rilascio DESC OFFSET 1 ROW) s WHERE time_rilascio <= NOW() - INTERVAL '" + Settings.global.NEWRRS_INTERVAL_TOKENS_DELETE + "' ORDER BY time_rilascio DESC;";
                        }
                        else
                        {
                            command.CommandText = "SELECT  gettone_id FROM gettoni_memory ORDER BY time_rilascio DESC offset 1 row";
                        }
                        reader = await command.ExecuteReaderAsync();
                        while (await reader.ReadAsync())
                        {
                            remove_tokens.Add(reader.GetString(0));
                        }
                        await reader.CloseAsync();
                        if (remove_tokens.Count > 0)
                        {
                            return_value.Parameters["removed_tokens"] = string.Join(",", remove_tokens.Select(token => $"'{token}'"));
                            if (!String.IsNullOrEmpty(Settings.global.NEWRRS_INTERVAL_TOKENS_DELETE) && token_type != "2")
                            {
                                // Mirrors the selection above, but the interval test here is on
                                // the time_rilascio stored in gettoni, not on the adjusted time in
                                // the temporary table.
                                command.CommandText = "delete from gettoni where origine = 'R' and gettone_id in (SELECT  gettone_id  FROM gettoni_memory ORDER BY time_rilascio DESC offset 1 row) AND time_rilascio <= NOW() - INTERVAL '" + Settings.global.NEWRRS_INTERVAL_TOKENS_DELETE + "'";
                            }
                            else
                            {
                                command.CommandText = "delete from gettoni where origine = 'R' and gettone_id in (SELECT  gettone_id  FROM gettoni_memory ORDER BY time_rilascio DESC offset 1 row)";
                            }
                            await command.ExecuteNonQueryAsync();
                        }
                    }
                    // Empties the table so that no rows stay on the connection's session after
                    // commit.
                    command.CommandText = "truncate table gettoni_memory";
                    await command.ExecuteNonQueryAsync();
                }
                await transaction.CommitAsync();
                LogWarning($"check_received_tokens token_type: '{b.Parameters["tipo"].ToString()}' '{MillewinDB.token.TokeName[b.Parameters["tipo"]]}'", start, b, return_value);
            }
            catch (Exception ex)
            {
                // The stack trace is logged before the exception is rethrown to the caller.
                await transaction.RollbackAsync();
                LogMultiLineError("check_received_tokens", ex.Message, command?.CommandText, ex.StackTrace.ToString());
                throw ex;
            }
        }
        return return_value;
    }

    /// <summary>
    /// Returns keys in Codes for b.Parameters["table"]. When that table is pazienti and
    /// time_rilascio differs from the fixed initial string, it lists only patients changed since
    /// that time; every other case lists records by table through the chain of branches below.
    /// </summary>
    public override async Task<Box> get_rowid_of_records_changed(Box b)
    {
        Box return_value = new Box();
        String command_sql = "";
        DateTime start = System.DateTime.Now;
        NpgsqlCommand command = null;
        NpgsqlDataReader reader;
        using (var transaction = connection.BeginTransaction())
        {
            try
            {
                using (command = GetNpgsqlCommand("", transaction))
                {
                    string table = b.Parameters["table"];
                    string time_rilascio = b.Parameters["time_rilascio"];
                    var pa_medi = b.Parameters["pa_medi"];
                    // Bound as Unknown so the server infers the type from context, letting the
                    // text time compare against timestamp columns. The same parameters serve every
                    // query run on this command.
                    command.Parameters.Add(new NpgsqlParameter("pa_medi", NpgsqlDbType.Unknown) { Value = pa_medi });
                    command.Parameters.Add(new NpgsqlParameter("time_rilascio", NpgsqlDbType.Unknown) { Value = time_rilascio });
                    string command_sql2 = "";
                    if ((table == "pazienti") && (time_rilascio != "1800-01-01 00:00:00-00:00"))
                    {
                        // On a LOCAL database, a patient counts as changed when any sync table has
                        // a row for one of pa_medi's patients newer than the given time. Codes
                        // from all of those tables are merged.
                        if (db_type == RRS.type.LOCAL)
                        {
                            //controlla sui dati delle varie tabelle
                            //e controlla i cambiamenti su time
                            String[] tabelle = MillewinDB.GetIstance().get_List_Sincro_Tables();
                            foreach (String tabella in tabelle)
                            {
                                if (tabella != "famiglie" )
                                {
                                    command.CommandText = "";
                                    if (tabella == "nos_002")
                                    {
                                        
                                        command.CommandText = $"SELECT distinct a.codice  FROM nos_002 a WHERE a.pa_medi =  @pa_medi AND a.time_last > @time_rilascio;";
                                    }
                                    else
                                    {
                                        // The b.Parameters["SyncPrescriptionsEnabled"] lookup is
                                        // reached only for app_queue, because the table-name test
                                        // runs first in the && expression.
                                        if (tabella == "app_queue" && b.Parameters["SyncPrescriptionsEnabled"].ToLower() == "yes")
                                        {
                                            // patient_id is decoded from hex only when every
                                            // character is a hex digit; any other value becomes an
                                            // empty string and then matches no patient whose
                                            // codice is non-empty. Rows are also restricted by the
                                            // configured status condition and by date_upd within
                                            // the last 30 days in Rome time.
                                            command.CommandText = $"SELECT DISTINCT    CASE WHEN translate(a.patient_id , '0123456789abcdefABCDEF', '') = '' THEN  convert_from( decode(a.patient_id , 'hex'), 'latin1') ELSE '' END FROM {tabella} a " +
                                                                    $"JOIN nos_002 n ON  CASE WHEN translate(a.patient_id , '0123456789abcdefABCDEF', '') = '' THEN  convert_from( decode(a.patient_id , 'hex'), 'latin1') ELSE '' end = n.codice " +
                                                                    $"WHERE n.pa_medi = @pa_medi AND  {NewRRS.Settings.global.NEWRRS_APPQUEUE_STATUS} AND ( a.date_upd >= now()::timestamptz AT TIME ZONE 'Europe/Rome' -  INTERVAL '30 DAYS' )" +
                                                                    $"AND a.time_last > @time_rilascio";
                                        }
                                        else if (tabella != "app_queue")
                                        {
                                            command.CommandText = $"select DISTINCT  t.codice FROM {tabella} t, nos_002 n  WHERE  n.codice = t.codice AND n.pa_medi = @pa_medi AND t.time_last > @time_rilascio";
                                        }
                                    }
                                    // Stays blank for app_queue when prescription sync is off, so
                                    // that table is skipped.
                                    if (command.CommandText != "")
                                    {
                                        reader = await command.ExecuteReaderAsync();
                                        while (await reader.ReadAsync())
                                        {
                                            // The same patient can come back from several tables;
                                            // the check keeps the first entry, and every value is
                                            // empty.
                                            if (!return_value.Codes.ContainsKey(reader.GetString(0)))
                                            {
                                                return_value.Codes[reader.GetString(0)] = "";
                                            }
                                        }
                                        await reader.CloseAsync();
                                    }

                                }
                            }

                        }
                        else
                        {
                            // Outside LOCAL, change is judged only by 'R' tokens released after
                            // the given time.
                            command.CommandText = $@"SELECT DISTINCT n.codice
                                                            FROM nos_002 n
                                                            JOIN gettoni a ON a.info_id = n.codice
                                                            WHERE n.pa_medi = @pa_medi
                                                                  AND a.time_rilascio > @time_rilascio
                                                                  AND a.origine = 'R';";
                            reader = await command.ExecuteReaderAsync();
                            while (await reader.ReadAsync())
                            {
                                return_value.Codes[reader.GetString(0)] = "";
                            }
                            await reader.CloseAsync();
                            

                        }

                    }
                    else
                    {

                        if (time_rilascio != "1800-01-01 00:00:00-00:00")
                        {
                            // This filter is appended to the query of whichever branch below
                            // leaves command_sql2 set: pazienti uses it inline, while agendae,
                            // agenda, crossage, ut_story, phone and user_opzioni get it tacked on
                            // the end, each using the alias a. The other branches clear it, so
                            // they always return the full set.
                            command_sql2 = " and a.time_last >= @time_rilascio";
                        }
                        if (table == "pazienti")
                        {
                            command_sql = $"select a.codice FROM pazienti a, nos_002 n  WHERE  a.codice = n.codice AND n.pa_medi = @pa_medi {command_sql2} order by a.cognome, a.nome, a.nascita, a.codice";
                            command_sql2 = "";
                        }
                        else if (table == "agendae")
                        {
                            command_sql = "SELECT a.rowid FROM agendae a, crossage c WHERE a.rowid = c.agenda_id AND c.userid = @pa_medi";

                        }
                        else if (table == "agenda")
                        {
                            command_sql = "SELECT a.rowid FROM agenda a, crossage c WHERE a.agenda_id = c.agenda_id AND c.userid = @pa_medi";

                        }
                        else if (table == "crossage")
                        {
                            command_sql = "SELECT a.rowid FROM crossage a WHERE a.userid = @pa_medi";

                        }
                        else if (table == "ut_story")
                        {
                            command_sql = "SELECT userid FROM ut_story a where 1 = 1 AND LENGTH(userid) = 7"; // elimina i valori admin e tutti_MP che non servono sul client
                        }
                        else if (table == "phone")
                        {
                            command_sql = "SELECT a.rowid FROM phone a WHERE a.utente = @pa_medi";

                        }
                        else if (table == "user_opzioni")
                        {
                            // In LIKE, '_' matches any single character, so 'PRF_%' excludes every
                            // option starting with PRF followed by at least one more character.
                            // Two columns are returned, which selects the compound key form below.
                            command_sql = "SELECT a.userid, a.opzione FROM user_opzioni a WHERE a.userid = @pa_medi AND NOT a.opzione like 'PRF_%' AND NOT a.opzione like 'PROT%'";
                        }
                        else if (table == "active_patients")
                        {
                            command_sql = "SELECT l.codice from pazienti l, nos_002 n where l.codice = n.codice and n.pa_drevoca is null and n.pa_medi = @pa_medi";
                            command_sql2 = "";

                        }
                        else if (table == "delstory")
                        {
                            // UNION removes duplicate ds_id values. Patient deletions are split by
                            // accorpato_su: a blank value counts as a plain deletion, a non-blank
                            // one as a merge.
                            command_sql = @$"select ds_id from delstory where tabella = 'agenda'   and riga_id  = @pa_medi and  data_upd > @time_rilascio UNION
                                            select ds_id from delstory where tabella = 'phone'    and userid   = @pa_medi and  data_upd > @time_rilascio UNION
                                            select ds_id from delstory where tabella = 'pazienti' and data_upd > @time_rilascio and userid = @pa_medi and trim(accorpato_su) = '' UNION
                                            select ds_id from delstory where tabella = 'accorpa_pazienti' and data_upd > @time_rilascio and userid = @pa_medi and trim(accorpato_su) != '';";
                            command_sql2 = "";

                        }
                        else if (table == "gettoni")
                        {
                            // Collects tokens attached directly to pa_medi together with those
                            // attached to its patients.
                            command_sql = @$"select gettone_id, origine from gettoni where info_id = @pa_medi  UNION
                                            select gettone_id, origine  from gettoni g, nos_002 n where g.info_id = n.codice and n.pa_medi = @pa_medi;";
                            command_sql2 = "";
                        }
                        else
                        {
                            // Tables keyed by codice are limited to pa_medi's patients; any other
                            // table returns all rows of its key columns with no filter.
                            // command_sql2 is cleared because nothing may follow the trailing
                            // semicolon.
                            String[] tabelle_keys = MillewinDB.GetIstance().get_Table_Keys(table);
                            if (tabelle_keys.Contains("codice"))
                            {
                                command_sql = $"select codice, rowid from {QuoteTableName(table)} c, nos_002 n  where c.codice = n.codice and n.pa_medi = @pa_medi;";
                                command_sql2 = "";
                            }
                            else
                            {

                                command_sql = $"select {string.Join(",",tabelle_keys)} from {QuoteTableName(table)};";
                                command_sql2 = "";
                            }

                        }
                        command.CommandText = command_sql + command_sql2;
                        reader = await command.ExecuteReaderAsync();
                        while (await reader.ReadAsync())
                        {
                            // Two-column rows are keyed by both values joined, with single quotes
                            // in the second doubled, and map to the first. For example codice X1
                            // and rowid O'B give key X1O''B with value X1. Rows of one column, or
                            // of three or more, are keyed by the first column only.
                            if (reader.FieldCount == 2)
                            {
                                return_value.Codes[reader.GetString(0) + reader.GetString(1).Replace("'", "''")] = reader.GetString(0);
                            }
                            else
                            {
                                return_value.Codes[reader.GetString(0)] = "";
                            }
                        }
                        await reader.CloseAsync();
                        
                    }
                }
                await transaction.CommitAsync();
                LogWarning("get_rowid_of_records_changed table: " + b.Parameters["table"], start, b, return_value);

            }
            catch (Exception ex)
            {

                await transaction.RollbackAsync();
                LogMultiLineError("get_rowid_of_records_changed", ex.Message, command?.CommandText, ex.StackTrace.ToString());
                throw ex;
            }
        }
        return return_value;
    }

    private static string QuoteTableName(string name)
    {
        // Each dot-separated part is lowercased, has embedded double quotes doubled, and is
        // wrapped in double quotes, so Sch.My"Tab becomes "sch"."my""tab". Lowercasing matches the
        // way PostgreSQL folds unquoted names.
        return string.Join(".", name.Split('.').Select(part => "\"" + part.ToLowerInvariant().Replace("\"", "\"\"") + "\""));
    }

}





#pragma warning restore CA1416 // Validate platform compatibility
