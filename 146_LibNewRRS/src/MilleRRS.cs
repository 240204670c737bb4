/*
 * Records a sync id and time on a users row, and maintains rows of the PostgreSQL gettoni table.
 * For gettoni it can insert rows without duplicates, delete them by tipo and info_id or by a list
 * of ids, export them as a binary COPY payload, and reconcile a received payload against the rows
 * with origine 'R'. Each method reads its input from the Parameters, Codes and Data dictionaries
 * of a Box and returns a new Box filled the same way. The export writes the columns gettone_id and
 * time_rilascio in the same order the reconciliation copies into its temporary table. Every
 * gettoni method runs in a transaction on the shared connection, and on any exception it rolls
 * back, logs the command text and rethrows.
 */
using Google.Protobuf;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Npgsql;
using NpgsqlTypes;
using NewRRS;
using static NewRRS.MillewinDB;


using Newtonsoft.Json;
using CSharpVitamins;
using static NewRRS.Settings;
public partial class MilleRRS : RRS
{
    /// <summary>
    /// Picks the id to store. When both set_id_sincro and id_sincro are given, the caller's id is
    /// reused; otherwise a fresh Guid is generated. It then updates the users row for userid, but
    /// never a row whose current id_sincro starts with NoSync. If the caller sent no id_sincro, the
    /// generated id is returned under id_sincro; otherwise the update only happens when the stored
    /// id differs from the one sent. The call writes a default time_sincro into the caller's Box,
    /// so the caller sees the value used. No explicit transaction is opened here.
    /// </summary>
    override public async Task<Box> write_id_sincro(Box b)
    {

        Box return_value = new();
        NpgsqlCommand?  command = null;
        try
        {
            // The command starts with empty text because the UPDATE statement depends on which
            // branch below is taken.
            using (command = GetNpgsqlCommand(""))
            {
                    ShortGuid id_sincro;
                    if (b.Parameters.ContainsKey("set_id_sincro") && b.Parameters.ContainsKey("id_sincro"))
                    {
                        // The string parameter is turned into a ShortGuid by that type's explicit
                        // conversion; any exception it raises is logged and rethrown by the catch
                        // block below.
                        id_sincro = (ShortGuid)b.Parameters["id_sincro"];
                    }
                    else
                    {
                        // Guid converts implicitly to ShortGuid, and its ToString gives the short
                        // text form that is written to the table and returned.
                        id_sincro = Guid.NewGuid();
                    }
                    // A missing, null or empty time_sincro becomes the local time to the
                    // millisecond in invariant format; it is stored back into b.Parameters before
                    // being bound.
                    if (!b.Parameters.ContainsKey("time_sincro") || b.Parameters["time_sincro"] == null || b.Parameters["time_sincro"] == "")
                    {
                        b.Parameters["time_sincro"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                    }
                    // The branch depends only on whether id_sincro is present, not on
                    // set_id_sincro. A bare id_sincro therefore still gets a freshly generated id
                    // written, guarded by the old-id check below.
                    if (!b.Parameters.ContainsKey("id_sincro"))
                    {
                        return_value.Parameters["id_sincro"] = id_sincro.ToString();
                        // COALESCE turns a NULL id_sincro into an empty string, so users that have
                        // never synced still match the NOT LIKE guard and get updated.
                        command.CommandText = "UPDATE users SET id_sincro = @id_sincro , time_sincro = @time_sincro  WHERE userid = @userid AND COALESCE( id_sincro, '') NOT LIKE 'NoSync%'";
                    }
                    else
                    {
                        // When set_id_sincro reuses the caller's id, new and old values are equal,
                        // so a row already holding that id is not rewritten and one holding
                        // another id takes it.
                        command.CommandText = "UPDATE users SET id_sincro = @id_sincro , time_sincro = @time_sincro WHERE userid = @userid AND COALESCE ( id_sincro, '' ) <> @old_id_sincro AND COALESCE( id_sincro, '') NOT LIKE 'NoSync%'";
                        command.Parameters.AddWithValue("@old_id_sincro", NpgsqlDbType.Unknown, b.Parameters["id_sincro"]);
                    }
                    // NpgsqlDbType.Unknown sends the values as untyped text and lets the server
                    // infer the column type; userid must be present or the lookup throws before
                    // execution.
                    command.Parameters.AddWithValue("@id_sincro", NpgsqlDbType.Unknown, id_sincro.ToString());
                    command.Parameters.AddWithValue("@time_sincro", NpgsqlDbType.Unknown, b.Parameters["time_sincro"]);
                    command.Parameters.AddWithValue("@userid", NpgsqlDbType.Unknown, b.Parameters["userid"]);
                    // The affected-row count is discarded, so a user that matches no row, or is
                    // blocked by the guards, is not reported as an error.
                    await command.ExecuteNonQueryAsync();
            }
        }
        catch (Exception e)
        {
            LogMultiLineError("write_id_sincro", e.Message, command?.CommandText, e.StackTrace.ToString());
            throw (e);
        }
        return return_value;
    }
    /// <summary>
    /// Inserts one gettoni row per entry of b.Codes, where the key is the info_id and the value is
    /// the gettone_id. origine, tipo and time_rilascio are shared and come from b.Parameters.
    /// Everything runs in one transaction, so a failure on any entry undoes all inserts. An empty
    /// Codes commits with nRecordsInsert 0.
    /// </summary>
    override public async Task<Box> insert_tokens(Box b)
    {
        NpgsqlCommand? command = null;
        Box return_value = new();

        int nRecordsInsert = 0;
        DateTime start = DateTime.Now;

        using (NpgsqlTransaction transaction = connection.BeginTransaction())
        {

            try
            {

                using (command = GetNpgsqlCommand("", transaction))
                {
                    // The NOT EXISTS guard makes the insert skip a gettone_id that is already
                    // stored, so rerunning the same Box adds nothing. For example, three codes of
                    // which one already exists give nRecordsInsert 2.
                    string sql = "INSERT INTO gettoni(gettone_id, origine, tipo, info_id, time_rilascio ) " +
                        "SELECT  @gettone_id, @origine, @tipo, @info_id, @time_rilascio " +
                        "WHERE NOT EXISTS ( SELECT 1 FROM gettoni " +
                        " WHERE gettone_id = @gettone_id);";

                    command.CommandText = sql;

                    // The parameters are declared once with fixed types and then only their values
                    // change on each iteration, so the single prepared command is reused for every
                    // code.
                    command.Parameters.Add("@time_rilascio", NpgsqlDbType.Timestamp);
                    command.Parameters.Add("@gettone_id", NpgsqlDbType.Varchar);
                    command.Parameters.Add("@origine", NpgsqlDbType.Varchar);
                    command.Parameters.Add("@tipo", NpgsqlDbType.Varchar);
                    command.Parameters.Add("@info_id", NpgsqlDbType.Varchar);

                    foreach (string info_id in b.Codes.Keys)
                    {

                        // DateTime.Parse uses the current culture and runs on every iteration. A
                        // missing or unparsable time_rilascio fails on the first code, and the
                        // rollback below runs.
                        command.Parameters["@time_rilascio"].Value = DateTime.Parse(b.Parameters["time_rilascio"]);
                        command.Parameters["@gettone_id"].Value = b.Codes[info_id];
                        command.Parameters["@origine"].Value = b.Parameters["origine"];
                        command.Parameters["@tipo"].Value = b.Parameters["tipo"];
                        command.Parameters["@info_id"].Value = info_id;
                        // ExecuteNonQueryAsync returns 1 for an inserted row and 0 when the guard
                        // skipped it, so the sum counts only new rows.
                        nRecordsInsert += await command.ExecuteNonQueryAsync();
                    }
                }

                await transaction.CommitAsync();

                LogWarning("insert_tokens", start, b, return_value);
            }
            catch (Exception ex)
            {
                await transaction.RollbackAsync();
 
                LogMultiLineError("insert_tokens", ex.Message, command?.CommandText, ex.StackTrace.ToString());
                throw ex;
            }
            // END TRANSACTION
        }
        // The count is attached only after a successful commit; the LogWarning call above
        // therefore logs the Box before nRecordsInsert is set.
        return_value.Parameters["nRecordsInsert"] = nRecordsInsert.ToString();
        return return_value;
    }
    /// <summary>
    /// Deletes gettoni rows in one of two modes and returns the affected count as RecordsDeleted.
    /// The first mode applies when tipo is 9, 4, 2 or 1, info_id is present and removed_tokens is
    /// absent; it deletes by info_id and tipo. Every other request uses the second mode, which
    /// deletes the ids listed in removed_tokens for one origine.
    /// </summary>
    override public async Task<Box> delete_tokens(Box b)
    {
        Box return_value = new();
        DateTime start = DateTime.Now;
        NpgsqlCommand? command = null;
        using (NpgsqlTransaction transaction = connection.BeginTransaction())
        {
            try
            {
                string sql;
                List<NpgsqlParameter> sqlParameters = new();
                if (b.Parameters.ContainsKey("tipo") &&
                    (b.Parameters["tipo"] == "9" ||
                    b.Parameters["tipo"] == "4" ||
                    b.Parameters["tipo"] == "2" ||
                    b.Parameters["tipo"] == "1") &&
                    b.Parameters.ContainsKey("info_id") && !b.Parameters.ContainsKey("removed_tokens"))
                {
                    string tipo = b.Parameters["tipo"];
                    string info_id = b.Parameters["info_id"];
                    int minuti = 0;
                    // int.Parse throws on a non-numeric minuti. The value 0, or an absent key,
                    // means no age filter; for example, minuti 30 appends "time_rilascio <= NOW()
                    // - INTERVAL '30 minutes'". Only an int's digits and sign reach the SQL text.
                    if (b.Parameters.ContainsKey("minuti")) minuti = int.Parse(b.Parameters["minuti"]);
                    if (tipo == "2")
                    {
                        // For tipo 2 the given info_id is matched against nos_002.pa_medi. The
                        // rows deleted are those whose info_id is any codice listed under that
                        // pa_medi, not rows with info_id equal to the parameter.
                        sql = "DELETE  FROM GETTONI WHERE info_id IN (SELECT codice FROM nos_002 WHERE pa_medi = @info_id)  AND tipo = @tipo" +
                            (minuti != 0 ? "  AND time_rilascio <= NOW() - INTERVAL '" + minuti.ToString() + " minutes'" : "");
                    }
                    else
                    {
                        sql = "DELETE FROM GETTONI WHERE  info_id = @info_id AND tipo = @tipo" +
                            (minuti != 0 ? "  AND time_rilascio <= NOW() - INTERVAL '" + minuti.ToString() + " minutes'" : "");
                    }
                    sqlParameters.Add(new NpgsqlParameter("@info_id", NpgsqlDbType.Unknown) { Value = info_id });
                    sqlParameters.Add(new NpgsqlParameter("@tipo", NpgsqlDbType.Unknown) { Value = tipo });
                }
                else
                {
                    // In this mode removed_tokens is required, and its absence throws and rolls
                    // back. The origine string is then bound directly.
                    string origine = "E"; // E is default
                    if (b.Parameters.ContainsKey("origine")) origine = b.Parameters["origine"];
                    // Accepts the quoted comma list that check_received_tokens returns. For
                    // example, "'a', 'b'" splits, trims spaces and strips single quotes to the
                    // array [a, b].
                    string[] tokens = b.Parameters["removed_tokens"].Split(',').Select(token => token.Trim().Trim('\'')).ToArray();
                    sql = "delete from gettoni where origine = @origine and gettone_id = ANY(@tokens)";
                    sqlParameters.Add(new NpgsqlParameter("@origine", NpgsqlDbType.Unknown) { Value = origine });
                    // Bound as a varchar array so that "= ANY(@tokens)" matches any listed id in
                    // one statement, whatever the list length.
                    sqlParameters.Add(new NpgsqlParameter("@tokens", NpgsqlDbType.Array | NpgsqlDbType.Varchar) { Value = tokens });
                    LogDebug("delete_tokens tokens: " + b.Parameters["removed_tokens"]);
                }
                using (command = GetNpgsqlCommand(sql, transaction))
                {
                    command.Parameters.AddRange(sqlParameters.ToArray());
                    int count = await command.ExecuteNonQueryAsync();
                    return_value.Parameters["RecordsDeleted"] = count.ToString();
                }
                await transaction.CommitAsync();

                LogWarning("delete_tokens", start, b, return_value);
            }
            catch (Exception ex)
            {
                await transaction.RollbackAsync();
        
                LogMultiLineError("delete_tokens", ex.Message, command?.CommandText, ex.StackTrace.ToString());
                throw ex;
            }
        }
        return return_value;
    }

    /// <summary>
    /// Exports gettoni rows with origine 'E' for one tipo inside a repeatable-read, read-only
    /// transaction. The result is the raw PostgreSQL binary COPY output in Data["gettoni"], with
    /// tipo and info_id echoed back. Both tipo and info_id must be present in b.Parameters. For
    /// tipo 9 it instead returns only the release time of the stored row under Time_rilascio, and
    /// Data is left empty.
    /// </summary>
    override public async Task<Box> get_emit_tokens(Box b)
    {

        NpgsqlCommand? command = null;
        Box return_value = new();
        DateTime start = DateTime.Now;
        string sql;
        using (NpgsqlTransaction transaction = await connection.BeginTransactionAsync(IsolationLevel.RepeatableRead))
        {

            try
            {
                using (NpgsqlCommand cmd = connection.CreateCommand())
                {
                    cmd.Transaction = transaction;
                    // PostgreSQL accepts SET TRANSACTION only before the first query of a
                    // transaction, so this statement has to be sent before any SELECT or COPY.
                    cmd.CommandText = "SET TRANSACTION READ ONLY;";
                    await cmd.ExecuteNonQueryAsync();
                }
                string token_type = b.Parameters["tipo"];
                string info_id = b.Parameters["info_id"];
                // Single quotes are doubled because these values are placed inside quoted SQL
                // literals in the COPY text, which is not parameterised. For example, O'B becomes
                // O''B.
                string? token_type_sql = token_type?.Replace("'", "''");
                string? info_id_sql = info_id?.Replace("'", "''");
                if (token_type == "2")
                {
                    if (b.Parameters.ContainsKey("filtered_codes") && (b.Parameters["filtered_codes"].ToLower() == "yes"))
                    {
                        // When filtered_codes is "yes", in any letter case, the result is limited
                        // to patients whose codice is a key of b.Codes. For example, keys A and
                        // O'B produce 'A','O''B'.
                        string filtro = String.Join(",", b.Codes.Select(code => "'" + code.Key.Replace("'", "''") + "'"));
                        sql = $@"COPY( SELECT g.gettone_id, g.time_rilascio 
                                                    FROM gettoni g
                                                    JOIN pazienti p ON g.info_id = p.codice
                                                    JOIN nos_002 n ON p.codice = n.codice
                                                    WHERE g.tipo = '{token_type_sql}'
                                                      AND g.origine = 'E'
                                                      AND n.pa_medi = '{info_id_sql}'
                                                      AND p.codice IN ({filtro})
                                                ) TO STDOUT BINARY;";
                    }
                    else
                    {
                        sql = $@"COPY( SELECT g.gettone_id, g.time_rilascio
                                                    FROM gettoni g
                                                    JOIN pazienti p ON g.info_id = p.codice
                                                    JOIN nos_002 n ON p.codice = n.codice
                                                    WHERE g.tipo = '{token_type_sql}'
                                                      AND g.origine = 'E'
                                                      AND n.pa_medi = '{info_id_sql}'
                                                ) TO STDOUT BINARY;";
                    }
                }
                else
                {
                    // Per i gettoni 09 devo restituire time_rilascio altrimenti verra' emesso un nuovo gettone 09 anche se il 09 precedente è ancora valido.
                    if (token_type == "9")
                    {
                        // The tipo value is a constant, and only info_id is bound as a parameter.
                        string sql2 = $"SELECT coalesce( time_rilascio, '1800-01-01' ) FROM gettoni WHERE tipo = '{"9"}' AND info_id = @info_id AND origine = 'E'";

                        DateTime time_rilascio = new DateTime(1800, 01, 01);
                        using (command = GetNpgsqlCommand(sql2))
                        {
                            command.Parameters.AddWithValue("@info_id", NpgsqlDbType.Unknown, info_id);
                            using (NpgsqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.Default))
                            {
                                // Only the first row is read. When no row exists, Time_rilascio is
                                // left out of the result, and the 1800-01-01 default of the local
                                // variable is never returned.
                                reader.Read();
                                if (reader.HasRows)
                                {
                                    time_rilascio = reader.GetDateTime(0);
                                    return_value.Parameters["Time_rilascio"] = time_rilascio.ToString("yyyy-MM-dd HH:mm:ss");
                                }
                            }
                        }

                        // Returns before the commit and before the COPY below, so a tipo 9 result
                        // carries no Data entry. Leaving the using block disposes the transaction.
                        return return_value;
                    }
                    string info = "";
                    // An empty info_id drops the info_id filter and exports every row of that
                    // tipo. For example, info_id P1 yields "info_id = 'P1'  and ", and the rows
                    // are ordered newest first.
                    if (info_id.Length != 0) info = "info_id = '" + info_id_sql + "'  and ";
                    else info = " ";
                    sql = $"COPY(select gettone_id, time_rilascio from gettoni where {info} tipo =  '{token_type_sql}'  and origine = 'E'  order by time_rilascio DESC )  to STDout  BINARY;";
                }
                // The raw copy stream yields the server's binary COPY format, including its
                // header. FromStreamAsync reads the whole stream into an immutable protobuf
                // ByteString.
                using (NpgsqlRawCopyStream inStream = await connection.BeginRawBinaryCopyAsync(sql))
                {
                    return_value.Parameters["tipo"] = token_type;
                    return_value.Parameters["info_id"] = info_id;
                    return_value.Data["gettoni"] = await ByteString.FromStreamAsync(inStream);
                }

                await transaction.CommitAsync();
                // The log line looks up the name of tipo in token.TokeName; this happens after the
                // commit has already succeeded.
                LogWarning($"get_emit_tokens token_type: '{b.Parameters["tipo"].ToString()}' '{token.TokeName[b.Parameters["tipo"]]}'", start, b, return_value);
            }
            catch (Exception ex)
            {
                await transaction.RollbackAsync();

                LogMultiLineError("get_emit_tokens", ex.Message, command?.CommandText, ex.StackTrace.ToString());
                throw ex;
            }
        }
        return return_value;
    }


    /// <summary>
    /// Reconciles a binary COPY payload of gettone_id and time_rilascio pairs received in
    /// Data["gettoni"] against gettoni rows with origine 'R'. The result carries ids to remove,
    /// shared-token details and the latest release times. The payload is loaded into a session
    /// temporary table, and a series of statements on one reused command then filter it, delete
    /// stale R rows and read the results. The table is truncated at the end.
    /// </summary>
    override public async Task<Box> check_received_tokens(Box b)
    {

        Box return_value = new();
        NpgsqlCommand? command = null;
        DateTime start = DateTime.Now;

        // The set deduplicates, so an id found by both the age check and a later step is listed
        // once in removed_tokens.
        HashSet<string> remove_tokens = [];

        NpgsqlDataReader reader;
        using (NpgsqlTransaction transaction = connection.BeginTransaction())
        {
            try
            {
                MillewinDB.GetIstance();

                // A temporary table lasts for the session, so IF NOT EXISTS reuses it across calls
                // on the same connection and TRUNCATE clears any rows left from a previous call.
                string sql = "CREATE TEMPORARY TABLE IF NOT EXISTS gettoni_memory ( gettone_id varchar(22) NOT NULL, time_rilascio timestamp NULL DEFAULT now_ts(), PRIMARY KEY(gettone_id)); TRUNCATE TABLE gettoni_memory;";
                using (command = GetNpgsqlCommand(sql, transaction))
                {
                    await command.ExecuteNonQueryAsync();
                    string token_type = b.Parameters["tipo"];

                    // The same command object is reused for every statement; ResetCommand is
                    // called before each new text and parameter set.
                    ResetCommand(command);

                    sql = "COPY gettoni_memory( gettone_id, time_rilascio  ) from  STDin BINARY";
                    // The COPY runs through the connection, not this command. Setting the text
                    // here only lets the catch block log it if the copy fails.
                    command.CommandText = sql;
                    using (NpgsqlRawCopyStream outStream = await connection.BeginRawBinaryCopyAsync(sql))
                    {
                        // The bytes must be PostgreSQL binary COPY data with exactly these two
                        // columns, in this order. A duplicate gettone_id breaks the primary key,
                        // and the whole call rolls back.
                        await outStream.WriteAsync(b.Data["gettoni"].ToByteArray());
                    }
                    // The age check runs only when whoami() reports GrpcServiceNewRRS and the
                    // setting is non-empty. A setting that is not an integer falls back to 180
                    // days.
                    if (whoami() == "GrpcServiceNewRRS" && !string.IsNullOrEmpty(global.NEWRRS_MAX_DAYS_OLD_TOKENS))
                    {
                        ResetCommand(command); // collect tokens older than NEWRRS_MAX_DAYS_OLD_TOKENS
                        int day_old;
                        if (!int.TryParse(global.NEWRRS_MAX_DAYS_OLD_TOKENS, out day_old))
                        {
                            day_old = 180;
                        }
                        // make_interval builds a day interval from the bound integer. For example,
                        // with 180, any entry released more than 180 days before now is collected.
                        // This runs before the origine filter below, so these ids need not exist
                        // in gettoni.
                        command.CommandText = "SELECT g.gettone_id, g.time_rilascio FROM gettoni_memory g WHERE g.time_rilascio < NOW() - make_interval(days => @days);";
                        command.Parameters.AddWithValue("@days", NpgsqlDbType.Integer, day_old);

                        reader = await command.ExecuteReaderAsync(CancellationToken.None);
                        while (await reader.ReadAsync())
                        {
                            remove_tokens.Add(reader.GetString(0));
                            LogDebug("check_received_tokens OLD tokens founded: info_id: " + reader.GetString(0) + " time_rilascio: " + reader.GetDateTime(1).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
                        }
                        await reader.CloseAsync();

                    }

                    ResetCommand(command);// DELETE gettoni_memory token that doesn't exist in table gettoni with origine 'R'
                    // After this delete, every remaining entry matches a gettoni row with origine
                    // 'R'. The later steps rely on this.
                    sql = "DELETE FROM gettoni_memory g WHERE   NOT EXISTS (SELECT gettone_id FROM gettoni a WHERE a.gettone_id = g.gettone_id and a.origine = 'R');";
                    command.CommandText = sql;
                    await command.ExecuteNonQueryAsync();


                    if (token_type == "2")  // DELETE gettoni 2 settimanali scartati dalla SW distributrice
                    {
                        ResetCommand(command);
                        if (!string.IsNullOrEmpty(global.NEWRRS_INTERVAL_TOKENS_DELETE))
                        {
                            // The interval setting is cast by the server, for example "7 days".
                            // Only received R ids at least that old are deleted, and the newest id
                            // per info_id is always kept.
                            command.CommandText = "delete from gettoni where origine = 'R' and gettone_id in (select gettone_id from gettoni_memory  where  time_rilascio <= NOW() - CAST(@interval AS interval)" +
                                                       " AND\r\n                                                            gettone_id not in( select distinct on (g.info_id) g.gettone_id  from gettoni g " +
                                                       "\r\n                                                                                      inner join gettoni_memory gm on gm.gettone_id = g.gettone_id join pazienti p on p.codice = g.info_id\r\n                                                                                      where g.tipo = '2' and  g.origine = 'R'          \r\n                                                                                      order by g.info_id, g.time_rilascio desc))";
                            command.Parameters.AddWithValue("@interval", global.NEWRRS_INTERVAL_TOKENS_DELETE);
                         }

                         else
                         {
                            // DISTINCT ON (info_id) with ORDER BY info_id, time_rilascio DESC
                            // keeps the newest received tipo 2 id per info_id, and every other
                            // received R id is deleted. For example, with ids a and b for one
                            // patient, a older, a is deleted and b kept. Ids whose info_id has no
                            // pazienti row are never protected.
                            command.CommandText = "DELETE FROM gettoni WHERE origine = 'R' AND gettone_id IN (SELECT gettone_id FROM gettoni_memory  WHERE gettone_id NOT IN( \r\n" +
                                                         "                                                     SELECT DISTINCT ON (g.info_id) g.gettone_id  FROM gettoni g\r\n" +
                                                         "                                                     INNER JOIN gettoni_memory gm ON gm.gettone_id = g.gettone_id \r\n" +
                                                         "                                                     JOIN pazienti p ON p.codice = g.info_id WHERE g.tipo = '2' and  g.origine = 'R'   ORDER BY g.info_id, g.time_rilascio desc))";
                        }
                        int  count  = await command.ExecuteNonQueryAsync();
                        LogDebug($"check_received_tokens: rows deleted:{count} Sql: {command.CommandText}");
                        ResetCommand(command);
                        // Because every remaining entry had an R row, the entries that now have no
                        // gettoni row are exactly those just deleted; they are added to the
                        // removal list.
                        command.CommandText = "SELECT gm.gettone_id FROM gettoni_memory gm LEFT JOIN gettoni g on gm.gettone_id = g.gettone_id WHERE g.gettone_id IS NULL";
                        reader = await command.ExecuteReaderAsync(CancellationToken.None);
                        while (await reader.ReadAsync())
                        {
                            remove_tokens.Add(reader.GetString(0));
                        }
                        await reader.CloseAsync();

                        if (remove_tokens.Count > 0)
                        {
                            // Each id is wrapped in single quotes and joined with commas, the
                            // format that delete_tokens strips back apart.
                            return_value.Parameters["removed_tokens"] = string.Join(",", remove_tokens.Select(token => "'" + token + "'"));
                        }
                    }


                    ResetCommand(command); // update gettoni_memory time_rilascio maggiore di quello emesso file R prima della loro eliminazione.
                    // Where the received time is later than the stored R time, the stored one is
                    // taken. For example, received 10:05 and stored 10:00 gives 10:00, while an
                    // earlier received time stays unchanged.
                    command.CommandText = @"UPDATE gettoni_memory as m SET  time_rilascio = c.time_rilascio FROM(
                                                  SELECT gettone_id, time_rilascio, origine FROM gettoni WHERE origine = 'R' 
                                                  ) AS c WHERE c.gettone_id = m.gettone_id AND m.time_rilascio > c.time_rilascio; ";

                    await command.ExecuteNonQueryAsync();

                    if (b.Parameters.ContainsKey("SharedTokens"))
                    {
                        ResetCommand(command);
                        command.CommandText = "Select gm.gettone_id, gm.time_rilascio, g.info_id FROM gettoni_memory gm join gettoni g on g.gettone_id = gm.gettone_id;";
                        reader = await command.ExecuteReaderAsync(CancellationToken.None);
                        // Newtonsoft serializes a value tuple by its Item1 and Item2 fields
                        // because element names are not kept at runtime, so the JSON object maps
                        // each gettone_id to Item1 (time) and Item2 (info_id). An empty result is
                        // sent as "[]" rather than an object.
                        Dictionary<string, (string token_time, string info_id)> sharedTokens = new ();
                        while (await reader.ReadAsync())
                        {
                            string token = reader.GetString(0);
                            string time = reader.GetDateTime(1).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                            string info_id = reader.GetString(2);
                            sharedTokens[token] = (time, info_id);
                            LogDebug("check_received_tokens: gettoni_memory: gettone_id: " + token + " time_rilascio: " + time);
                        }
                        await reader.CloseAsync();
                        if (sharedTokens.Count > 0)
                            return_value.Parameters["SharedTokens"] = JsonConvert.SerializeObject(sharedTokens);
                        else
                            return_value.Parameters["SharedTokens"] = "[]";
                    }

                    if (token_type == "2") // fill Codes Dictionary with info_id and time_rilascio for 2 tokens
                    {
                        ResetCommand(command);
                        // For each info_id, the inner query finds its greatest stored release time
                        // among the received ids. The outer query returns the adjusted received
                        // time of the id matching it, which is stored in Codes keyed by info_id.
                        command.CommandText = @"SELECT g.info_id, gm.time_rilascio
                                                FROM gettoni_memory gm
                                                JOIN gettoni g ON gm.gettone_id = g.gettone_id
                                                JOIN (   SELECT g2.info_id, MAX(g2.time_rilascio) AS max_rilascio  FROM gettoni g2  JOIN gettoni_memory gm2 ON gm2.gettone_id = g2.gettone_id GROUP BY g2.info_id) 
                                                latest ON latest.info_id = g.info_id AND latest.max_rilascio = g.time_rilascio;";
                        reader = await command.ExecuteReaderAsync(CancellationToken.None);
                        while (await reader.ReadAsync())
                        {
                            return_value.Codes[reader.GetString(0)] = reader.GetDateTime(1).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                            LogDebug("check_received_tokens tokens founded: info_id: " + reader.GetString(0) + " time_rilascio: " + reader.GetDateTime(1).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
                        }
                        await reader.CloseAsync();
                    }
                    else  // fill last  token emitter received date
                    {
                        ResetCommand(command);
                        // Returns the newest received entry. When the table is empty, fixed
                        // placeholders are returned instead, so callers always get both keys.
                        command.CommandText = "SELECT  gettone_id, time_rilascio  FROM gettoni_memory ORDER BY time_rilascio DESC limit 1";
                        reader = await command.ExecuteReaderAsync(CancellationToken.None);
                        if (!await reader.ReadAsync())
                        {
                            return_value.Parameters["time_rilascio"] = "1800-01-01 00:00:00-00:00";
                            return_value.Parameters["gettone_id"] = "Never synchro";
                        }
                        else
                        {
                            return_value.Parameters["time_rilascio"] = reader.GetDateTime(1).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                            return_value.Parameters["gettone_id"] = reader.GetString(0);
                        }
                        await reader.CloseAsync();

                        ResetCommand(command); // fill token to be removed

                        // Both queries use OFFSET 1, which skips the newest matching entry. For
                        // example, with entries at t1 > t2 > t3, all older than the interval, t2
                        // and t3 are returned. Tipo 3, or an empty setting, ignores the age limit
                        // and returns every entry except the newest.
                        if (token_type != "3" && !string.IsNullOrEmpty(global.NEWRRS_INTERVAL_TOKENS_DELETE))
                        {
                            command.CommandText = "SELECT gettone_id FROM gettoni_memory WHERE time_rilascio <= NOW() - CAST(@interval AS interval) ORDER BY time_rilascio DESC OFFSET 1 ROW;";
                            command.Parameters.AddWithValue("@interval", global.NEWRRS_INTERVAL_TOKENS_DELETE);
                        }
                        else
                        {
                            command.CommandText = "SELECT  gettone_id FROM gettoni_memory ORDER BY time_rilascio DESC offset 1 row";
                        }
                        LogDebug($"check_received_tokens: Select: {command.CommandText} ");
                        reader = await command.ExecuteReaderAsync(CancellationToken.None);
                        while (await reader.ReadAsync())
                        {
                            LogDebug($"check_received_tokens: To be removed: {reader.GetString(0)} ");
                            remove_tokens.Add(reader.GetString(0));
                        }
                        await reader.CloseAsync();

                        // With NoDeleteGettoni present, nothing is deleted and removed_tokens is
                        // not returned at all, even though ids were collected.
                        if ((remove_tokens.Count > 0) && !b.Parameters.ContainsKey("NoDeleteGettoni"))
                        {
                            return_value.Parameters["removed_tokens"] = string.Join(",", remove_tokens.Select(token => "'" + token + "'"));
                            // DELETE Gettoni (R) others then latest one
                            ResetCommand(command);
                            string[] tokenArray = [.. remove_tokens];
                            command.CommandText = "DELETE FROM gettoni WHERE origine = 'R' AND gettone_id = ANY(@tokens)";
                            // The varchar array parameter lets one DELETE remove every collected
                            // id, including any added by the age check.
                            command.Parameters.AddWithValue("tokens", NpgsqlDbType.Array | NpgsqlDbType.Varchar, tokenArray);
                            await command.ExecuteNonQueryAsync();
                        }
                    }
                    ResetCommand(command);
                    // The temporary table is left empty so the next call on the same connection
                    // starts from no rows; the truncate inside the transaction is undone if
                    // anything fails.
                    command.CommandText = "truncate table gettoni_memory";
                    await command.ExecuteNonQueryAsync(); // empty temporary table gettoni_memory
                }

                await transaction.CommitAsync();
                // Logged only after the commit has succeeded, using what the return Box already
                // holds.
                if (return_value.Parameters.ContainsKey("removed_tokens"))
                {
                    LogDebug("check_received_tokens tokens to be deleted: " + return_value.Parameters["removed_tokens"]);
                }
                else
                {
                    LogDebug("check_received_tokens NO tokens to be deleted.");
                }

                LogWarning($"check_received_tokens token_type: '{b.Parameters["tipo"].ToString()}' '{token.TokeName[b.Parameters["tipo"]]}'", start, b, return_value);
            }
            catch (Exception ex)
            {
                await transaction.RollbackAsync();
                
                LogMultiLineError("check_received_tokens", ex.Message, command?.CommandText, ex.StackTrace.ToString());
                throw ex;
            }
        }
        return return_value;
    }
}
