/*
 * Merges a table received as binary COPY data into the PostgreSQL database, and deletes patients
 * with their related rows. received_table works inside a transaction on the shared connection. It
 * reads the server time, runs the DDL for the table, and streams the payload into a
 * "<table>_memory" staging table. Unless on_memory is set, it then stamps and cleans the staged
 * rows, updates matching live rows and inserts missing ones, with separate paths for users,
 * gettoni, agenda and the rest. Staged delstory records then drive deletes and patient merges,
 * after which the staging table is truncated and the work committed; any failure rolls back, is
 * logged and is rethrown. delete_patients removes a batch of patient codes from several tables in
 * one command.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

using Google.Protobuf;
using CSharpVitamins;

using Microsoft.Extensions.Logging;

using Npgsql;
using NpgsqlTypes;



using Newtonsoft.Json;




public partial class MilleRRS : RRS
{
 
    /// <summary>
    /// Shared by both methods: transactions, the COPY stream and the table-existence checks all use
    /// it, so it must be open before either method is called.
    /// </summary>
    private NpgsqlConnection connection;

    /// <summary>
    /// Payload contract: Parameters["table"] names the table and Data[table] holds its binary COPY
    /// bytes. A missing key throws inside the try, so the transaction is rolled back.
    /// </summary>
    public override async Task<NewRRS.Box> received_table(NewRRS.Box b)
    {

        NewRRS.Box return_value = new NewRRS.Box();
        // Holds the last patient or row code taken from a delstory record in the loop below.
        string rowid = "";
        DateTime start = DateTime.Now;
        NewRRS.MillewinDB DB = NewRRS.MillewinDB.GetIstance();
        string table = b.Parameters["table"];
        // Only the presence of the key matters; its value is never read.
        bool on_memory = b.Parameters.ContainsKey("on_memory");
        NpgsqlCommand command = null;
        // The transaction starts before the try, so a failure to begin it does not reach the catch
        // block below.
        NpgsqlTransaction transaction = (NpgsqlTransaction)connection.BeginTransaction();
        try
        {
            string copy_command, drop_command, iCmd, time_last;

            // The table name is spliced into every SQL string below, so it is checked before any
            // command runs.
            if (!IsPlainIdentifier(table))
            {
                throw new ArgumentException($"Invalid table name '{table}'", nameof(b));
            }

            // The timestamp comes from the database server, not the local clock. The
            // invariant-culture format with milliseconds keeps the later SQL literal independent
            // of the machine's locale.
            iCmd = "SELECT NOW_TS();";
            command = GetNpgsqlCommand(iCmd);
            NpgsqlDataReader reader = await command.ExecuteReaderAsync();
            await reader.ReadAsync();
            DateTime i = reader.GetDateTime(0);
            time_last = i.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            await reader.CloseAsync();

            drop_command = DB.get_DDL_PostgresTemporary(table);
            // Called before each reuse of the same command object so that it can take new text.
            ResetCommand(command);
            command.CommandText = drop_command;
            await command.ExecuteNonQueryAsync();

            // The column order here must match the field order inside the binary payload, because
            // COPY maps the fields by position.
            copy_command = $"COPY {table}_memory({DB.get_DDL_Columns(table)}) from  STDin BINARY";
            ResetCommand(command);
            command.CommandText = copy_command;

            // The bytes are sent unchanged, so they must already be in PostgreSQL's binary COPY
            // format, header included.
            NpgsqlRawCopyStream outStream = await connection.BeginRawBinaryCopyAsync(copy_command);
            // Disposing the raw copy stream completes the import; this has to happen before the
            // connection can run the next command.
            try { await outStream.WriteAsync(b.Data[table].ToByteArray()); }
            finally { if (outStream != null) outStream.Dispose(); }
           

            // The staged rows stay committed in the _memory table, and the merge, delstory
            // handling and truncate are all skipped.
            if (on_memory == true)
            {

                await transaction.CommitAsync();
                return return_value;
            }
           

            string columns = DB.get_DDL_Columns(table);
            // Prefixes each column with the staging alias, e.g. "a,b,c" becomes "m.a,m.b,m.c" once
            // "m." is added in front.
            string m_columns = columns.Replace(",", ",m.");
            m_columns = "m." + m_columns;
            // Null entries are filtered out of every join, but keys[0] is used as the "no match"
            // test, so the first key must be non-null.
            string[] keys = DB.get_Table_Keys(table);
            string[] cols = columns.Split(',');


            // gettoni rows keep the time_last they arrived with; every other table is stamped with
            // the server time read above.
            if (table != "gettoni")
            {
                ResetCommand(command);
          

                command.CommandText = $"update {table}_memory set time_last = '{time_last}'";
              
                await command.ExecuteNonQueryAsync();
               
                // Staged codes that delstory records as merged ('accorpa_pazienti') are rewritten
                // to their accorpato_su target. This happens only when the existence condition on
                // pazienti and nos_002 holds for that code.
                if (table == "agenda" || table == "delstory")
                {
                   
                    iCmd = "UPDATE " + table + "_memory as m SET codice = d.accorpato_su FROM delstory d WHERE m.codice = d.codice AND d.tabella = 'accorpa_pazienti'\r\n" +
                            "                                and exists (select 1 from pazienti p join nos_002 n on p.codice =n.codice where pa_medi = '0000008' and p.codice = d.codice)";
                    if (table == "delstory")
                    {
                        // For delstory, the merge and pazienti records themselves keep their
                        // original codes, because the loop further down acts on them.
                        iCmd = iCmd + " and m.tabella != 'accorpa_pazienti' and m.tabella != 'pazienti'";
                    }
                    ResetCommand (command);
                    command.CommandText = iCmd;

                    await command.ExecuteNonQueryAsync();
                  
                }
            
            }

            // For the other tables, delstory entries that point at staged rows not yet present in
            // the live table are removed, so that re-sent rows are no longer marked as deleted.
            if (!(new[] { "delstory", "gettoni", "ut_story", "crossage", "agendae", "user_opzioni", "users" }.Contains(table)))
            {
                ResetCommand(command);

                if (table == "agenda")
                {
                    // The join runs before the update and insert, so only rows that are still
                    // missing are selected here.
                    command.CommandText = $"delete from delstory  where tabella  = '{table}' and codice in ( select m.rowid from {table}_memory m left  join {table} as c on {string.Join(" AND ", keys.Where(key =>  key != null).Select(key => "m." + key + " = c." + key))} WHERE c.{keys[0]} IS  NULL );";
                }
                else
                {
                    // Other tables match the staged rowid against riga_id, while agenda matches it
                    // against codice.
                    command.CommandText = $"delete from delstory  where tabella  = '{table}' and riga_id in ( select m.rowid from {table}_memory m left  join {table} as c on {string.Join(" AND ", keys.Where(key =>  key != null).Select(key => "m." + key + " = c." + key))} WHERE c.{keys[0]} IS  NULL );";
                }
                await command.ExecuteNonQueryAsync();
            }

            // users rows are only inserted when missing; existing users are not updated here.
            if (table == "users")
            {
                string sColumnFigure = DB.get_DDL_Columns("figure");
                string scommandFigure;

                if (b.Parameters.ContainsKey("ut_code"))
                {
                    ResetCommand(command);
                    command.CommandText = "UPDATE " + table + "_memory as m SET sono_ospite = 'S';";
                    await command.ExecuteNonQueryAsync();
                    // Single quotes are doubled so the value can sit inside a SQL string literal.
                    string ut_code = b.Parameters["ut_code"].Replace("'", "''");
                    // With ut_code present, all staged users are flagged sono_ospite = 'S'. Each
                    // staged user with tipo_utente 'T' gets a figure row under ut_code with
                    // fi_funz 'S', unless such a row already exists.
                    scommandFigure = $" INSERT INTO figure(ut_code, fi_medi, fi_funz)  SELECT '{ut_code}', userid, 'S' FROM users_memory u WHERE u.tipo_utente = 'T' AND not EXISTS (SELECT fi_medi FROM figure f2 WHERE f2.ut_code = '{ut_code}' AND f2.fi_medi = U.userid);";
                }
                else
                {
                    // Without ut_code, each staged user with tipo_utente 'T' gets a
                    // self-referencing figure row (ut_code = fi_medi = userid) with fi_funz 'T',
                    // unless one already exists.
                    scommandFigure = " INSERT INTO figure(ut_code, fi_medi, fi_funz)  SELECT userid, userid, 'T' FROM users_memory u WHERE u.tipo_utente = 'T' AND not EXISTS (SELECT ut_code FROM figure f2 WHERE f2.ut_code = f2.fi_medi AND  f2.ut_code = U.userid);";
                }
                cols = cols.Where(o => o != "parola" && o != "durata_pwd" && o != "provvisoria_pwd" && o != "time_accesso" && o != "datapass").ToArray();

                ResetCommand(command);
                command.CommandText = $"INSERT INTO {table}  ({columns}) ( select {m_columns} from {table}_memory m left  join {table} as c on {string.Join(" AND ", keys.Where(key => key != null).Select(key => "m." + key + " = c." + key))} WHERE c.{keys[0]} IS NULL );";
                await command.ExecuteNonQueryAsync();

                ResetCommand(command);
                // Runs after the users insert, so the figure rows are written once the new users
                // are in place.
                command.CommandText = scommandFigure;
                await command.ExecuteNonQueryAsync();
            }
            else if (table == "gettoni")
            {
                // gettoni overwrites every matched row without comparing data_upd.
                ResetCommand(command);
                command.CommandText = $"UPDATE {table} as c SET  {string.Join(",", cols.Select(key => key + " = m." + key))}  FROM  (SELECT  {columns}  FROM {table}_memory ) AS m " +
                                                $"WHERE  {string.Join(" AND ", keys.Where(key => key != null).Select(key => "m." + key + " = c." + key))};";

                await command.ExecuteNonQueryAsync();

                ResetCommand(command);
                command.CommandText = $"INSERT INTO {table}  ({columns}) ( select {m_columns} from {table}_memory m left  join {table} as c on {string.Join(" AND ", keys.Where(key => key != null).Select(key => "m." + key + " = c." + key))} WHERE c.{keys[0]} IS NULL );";
                await command.ExecuteNonQueryAsync();

            }
            else if (table == "agenda")
            {
                ResetCommand(command);
                // A row is updated only when the staged data_upd is newer. The update runs before
                // the insert, so newly inserted rows are not touched twice.
                command.CommandText = $"UPDATE {table} as c SET  {string.Join(",", cols.Select(key => key + " = m." + key))}  FROM  (SELECT  {columns}  FROM {table}_memory ) AS m " +
                                                $"WHERE  {string.Join(" AND ", keys.Where(key =>  key != null).Select(key => "m." + key + " = c." + key))}  and m.data_upd > c.data_upd;";
                await command.ExecuteNonQueryAsync();

                ResetCommand(command);
                // A missing agenda row is inserted only if AGENDAE already has a row whose rowid
                // equals its agenda_id.
                command.CommandText = $"INSERT INTO {table}  ({columns}) ( select {m_columns} from {table}_memory m left  join {table} as c on {string.Join(" AND ", keys.Where(key =>  key != null).Select(key => "m." + key + " = c." + key))} " +
                                      $"WHERE c.{keys[0]} IS NULL AND "+
                                      $"EXISTS( SELECT 1 FROM AGENDAE WHERE rowid = m.agenda_id));";
                await command.ExecuteNonQueryAsync();

            }
            else
            {
                ResetCommand(command);
                // Default path: update matched rows when the staged data_upd is newer, then insert
                // rows whose keys are absent.
                command.CommandText = $"UPDATE {table} as c SET  {string.Join(",", cols.Select(key => key + " = m." + key))}  FROM  (SELECT  {columns}  FROM {table}_memory ) AS m " +
                                                $"WHERE  {string.Join(" AND ", keys.Where(key => key != null).Select(key => "m." + key + " = c." + key))}  and m.data_upd > c.data_upd;";
                await command.ExecuteNonQueryAsync();

                ResetCommand(command);
                command.CommandText = $"INSERT INTO {table}  ({columns}) ( select {m_columns} from {table}_memory m left  join {table} as c on {string.Join(" AND ", keys.Where(key => key != null).Select(key => "m." + key + " = c." + key))} WHERE c.{keys[0]} IS NULL );";
                await command.ExecuteNonQueryAsync();
            }


            if(table == "delstory")
            {
                // The records are buffered and the reader is closed first, because the same
                // connection and command run the deletes inside the loop.
                List<string[]> resultset = new();
                ResetCommand(command);
                // GetString throws on a NULL column, so a NULL in any of these five fields aborts
                // the whole call and triggers a rollback.
                command.CommandText = "select tabella, codice, riga_id as rowid, accorpato_su, userid  from delstory_memory;";
                reader = await command.ExecuteReaderAsync();
                while (await reader.ReadAsync())
                { resultset.Add(new string[] { reader.GetString(0), reader.GetString(1), reader.GetString(2), reader.GetString(3), reader.GetString(4) }); };
                await reader.CloseAsync();

                // Checked once before the loop and reused for every pazienti record.
                bool rrs_log_exist = Tools.checkTableExists(connection, "rrs_log");
                string table_name = "";
                foreach (string[] record in resultset)
                {
                    table_name = record[0];
  
                    if (table_name == "agenda" || table_name == "phone")
                    {
                        string[] Keys = DB.get_Table_Keys(table_name);
                        rowid = record[1];
                        string escaped_rowid = rowid.Replace("'", "''");
                        ResetCommand(command);
                        // Every non-null key column is compared with the same codice value from
                        // the record.
                        command.CommandText ="delete from " + table_name + " t where "+ string.Join(" AND ", Keys.Where(key => key != null).Select(key => $"t.{key} = '{escaped_rowid}'"));
                        await command.ExecuteNonQueryAsync();
                    }
                    
                    else if (table_name == "pazienti")
                    {
                        rowid = record[1];
                        string escaped_rowid = rowid.Replace("'", "''");
                        ResetCommand(command);

                        string sCommand = "";

                        // When pa_medi is given, each delete is guarded by a nos_002 row for that
                        // userid and patient code.
                        if (b.Parameters.ContainsKey("pa_medi"))
                        {
                            sCommand = b.Parameters["pa_medi"];
                            string escaped_medi = sCommand.Replace("'", "''");
                            // With pa_medi present, the deletes run only when nos_002 holds a row
                            // with that userid for this patient code.
                            command.CommandText = $"DELETE FROM delstory WHERE codice  = '{escaped_rowid}' AND tabella != 'pazienti'AND EXISTS (SELECT codice FROM nos_002 p WHERE p.codice = '{escaped_rowid}' AND userid= '{escaped_medi}');\r\n" +
                                                 $"DELETE FROM gettoni  WHERE info_id = '{escaped_rowid}' AND EXISTS (SELECT codice FROM nos_002 p WHERE p.codice = '{escaped_rowid}' AND userid= '{escaped_medi}');\r\n" +
                                                 $"DELETE FROM APP_QUEUE WHERE patient_id = '{rowid.StringToHex()}' AND EXISTS (SELECT codice FROM nos_002 WHERE codice = '{escaped_rowid}' AND userid= '{escaped_medi}');\r\n" +
                                                 $"DELETE FROM pazienti WHERE codice  = '{escaped_rowid}' AND EXISTS (SELECT codice FROM nos_002 p WHERE p.codice = '{escaped_rowid}' AND userid= '{escaped_medi}');";
                        }
                        else
                        {
                           // Without pa_medi, the patient and its delstory, gettoni and APP_QUEUE
                           // rows are deleted with no ownership check.
                           command.CommandText =$"DELETE FROM pazienti WHERE codice  = '{escaped_rowid}';\r\n" +
                                                 $"DELETE FROM delstory WHERE codice  = '{escaped_rowid}' AND tabella != 'pazienti';\r\n" +
                                                 $"DELETE FROM gettoni  WHERE info_id = '{escaped_rowid}';\r\n" +
                                                 $"DELETE FROM APP_QUEUE WHERE patient_id = '{rowid.StringToHex()}';";
                        }
                        // All the statements are sent as one multi-statement command.
                        await command.ExecuteNonQueryAsync();

                        // grpc usa indice par aggiornare index documentale
                        if (whoami() == "GrpcServiceNewRRS")
                        {
                            // sCommand holds the pa_medi value, or an empty string when none was
                            // given.
                            await DeletePatientIndexAsync(rowid, sCommand);
                        }

                        // cancella check platform
                        if (rrs_log_exist == true)
                        {
                            ResetCommand(command);
                            // rrs_log rows are matched by conn_id against the same patient code.
                            command.CommandText = "DELETE from rrs_log  WHERE conn_id = '" + escaped_rowid + "'";
                            await command.ExecuteNonQueryAsync();
                        }
                    }
                    else if (table_name == "accorpa_pazienti")
                    {
                       
                        // The work done so far is committed and a new transaction begun before the
                        // merge runs. Earlier changes therefore survive a later failure, and the
                        // catch and final commit act on the new transaction.
                        await transaction.CommitAsync();
                        transaction.Dispose();
                        transaction = (NpgsqlTransaction)connection.BeginTransaction();
                        LogInformation($"Received accorpa_pazienti: '{record[1]}' , '{record[3]}' , '{record[4]}'");

                        NewRRS.Box pk = new()
                        {
                             Parameters = { ["pa_medi"] = record[4]}
                        };
                        // Codes maps the merged patient code (codice) to its target
                        // (accorpato_su); pa_medi is taken from the record's userid.
                        pk.Codes.Add(record[1], record[3]);

                        pk = await fix_cloned_patients(pk);

                    }
                }
            }



            // The existence check keeps TRUNCATE from failing when the staging table is not there.
            if (Tools.checkTableExists(connection, table + "_memory"))
            {
                ResetCommand(command);
                command.CommandText = "TRUNCATE table " + table + "_memory";
                await command.ExecuteNonQueryAsync();
            }

            await transaction.CommitAsync();

            LogWarning($@"Received_table {b.Parameters["table"]}", start, b, return_value);

        }
        catch (Exception ex)
        {
            await transaction.RollbackAsync();
            // At most the first 300 characters of the failing SQL are logged. If the failure
            // happened before a command was created, command is null and the length is 0.
            int len = command?.CommandText.Length ?? 0;
            if (len > 300) len = 300;
            LogError($"Received_table:{ex.Message} SQL: {command?.CommandText.Substring(0, len)}  {ex.StackTrace.ToString()} {ex.Data} {ex.ToString()}  ");
            throw ex;
        }

        return return_value;

    }

    /// <summary>
    /// Accepts only ASCII letters, digits and underscores, and rejects a leading digit or an empty
    /// string. For example, "user_opzioni" passes, while "2tab", "a-b" and "tàb" fail.
    /// </summary>
    private static bool IsPlainIdentifier(string name)
    {
        return !string.IsNullOrEmpty(name)
            && !(name[0] >= '0' && name[0] <= '9')
            && name.All(c => (c < 128 && char.IsLetterOrDigit(c)) || c == '_');
    }

    /// <summary>
    /// Deletes the patients listed as keys of b.Codes, together with their delstory, gettoni,
    /// APP_QUEUE and, when present, rrs_log rows.
    /// </summary>
    public override async Task<NewRRS.Box> delete_patients(NewRRS.Box b)
    {
        DateTime start = DateTime.Now;
        NpgsqlCommand command = null;
        string sCmd = "";

        NewRRS.Box return_value = new NewRRS.Box();
        string listpatients = "no patients to delete";
        string listencoded = "no patients to delete";

        // With no codes, nothing is executed and the log line reports "no patients to delete".
        if (b.Codes.Count > 0)
        {
            NewRRS.MillewinDB DB = NewRRS.MillewinDB.GetIstance();
            NpgsqlTransaction transaction = null;

            // An explicit transaction is used only when the caller passes this key; otherwise the
            // batch runs without one.
            if (b.Parameters.ContainsKey("BeginTransaction"))
            {
                transaction = (NpgsqlTransaction)connection.BeginTransaction();
            }

            try
            {

                
                // Each code is quoted with its quotes doubled, e.g. O'X becomes 'O''X'.
                listpatients = string.Join(",", b.Codes.Select(s => "'"+s.Key.ToString().Replace("'", "''")+"'"));
                // APP_QUEUE stores patient_id in StringToHex form, the same encoding
                // received_table uses for its deletes.
                listencoded =  string.Join(",", b.Codes.Select(s => "'"+s.Key.ToString().StringToHex()+"'"));

                sCmd = $@"       DELETE FROM delstory  WHERE codice     IN ({listpatients});
                                 DELETE FROM gettoni   WHERE info_id    IN ({listpatients});
                                 DELETE FROM APP_QUEUE WHERE patient_id IN ({listencoded});
                                 DELETE FROM pazienti  WHERE codice     IN ({listpatients}); ";

                // rrs_log is appended only when that table exists, so the batch does not fail on
                // databases without it.
                if (Tools.checkTableExists(connection, "rrs_log"))
                {
                    sCmd = sCmd + "DELETE FROM rrs_log  WHERE conn_id IN (" + listpatients + ")";
                }
                // The command is disposed after running, but the variable still points to it, so
                // its text can be logged at the end.
                using (command = GetNpgsqlCommand(sCmd))
                {
                    await command.ExecuteNonQueryAsync();
                }

                if (transaction != null)
                {
                    
                    await transaction.CommitAsync();
                }
            }
            catch (Exception ex)
            {

                // Rollback is attempted only while the connection is still open.
                if (transaction != null && (transaction.Connection.State == System.Data.ConnectionState.Open))
                    await transaction.RollbackAsync();

                LogMultiLineError("Delete_patients", ex.Message, sCmd, ex.StackTrace.ToString());
                throw ex;
            }
        }

        // Runs only when the deletes succeed, or when there were none; command is null in the
        // no-codes case.
        LogWarning($@"Delete_patients: {listpatients} SQL: {command?.CommandText}", start, b, return_value);
        return return_value;
    }



}
