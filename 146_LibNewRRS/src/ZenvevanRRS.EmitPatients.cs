/*
 * Exports, for a set of patient codes, every synchronisable table's matching rows as PostgreSQL
 * binary COPY streams and packs them into a reply Box keyed by table name. Each code can carry a
 * last-sync timestamp. If any code has one, each table query returns only rows changed after it,
 * and codes without one get all their rows; otherwise plain filtered copies are used. All copies
 * run inside one repeatable-read, read-only transaction unless the caller says it already manages
 * one. The reply can also list attachment addresses, log per-table sizes for a single oversized
 * patient, and is emptied with an error flag when it exceeds the configured gRPC message limit.
 */
using System;
using System.Text.Json;
using System.Collections.Generic;
using NewRRS;
using System.Text;
using System.Threading.Tasks;
using System.Security.Cryptography;
using System.IO.Compression;
using System.Linq;
using CSharpVitamins;
using Npgsql;
using Npgsql.PostgresTypes;
using NpgsqlTypes;


/*****************************************************************
 * Miller methods
 ******************/

/// <summary>
/// Emit patient
/// </summary>
public partial class MilleRRS
{
    /// <summary>
    /// Reads patient codes from b.Codes, where each value is an optional timestamp, and options
    /// from b.Parameters; returns a Box whose Data maps table names to raw binary COPY bytes. An
    /// empty code set returns an empty Box. Any exception is logged with the last SQL and rethrown
    /// after rolling back.
    /// </summary>
    public override async Task<Box> emit_patients(Box b)
    {
        // Stays true only when no code carries a timestamp; it then selects the simpler full-copy
        // queries and the "CopyTo direct" wording in the logs.
        bool flag_all_data = true;
        Box return_value = new Box(); 
        string sql_copy = "";
        // Start time passed to LogWarning at the end, so the whole emission is timed and not a
        // single table.
        DateTime start = DateTime.Now;
        MillewinDB DB = MillewinDB.GetIstance();
        // Stays null when the caller passes "BeginTransaction", so every later rollback or commit
        // is guarded by a null check.
        NpgsqlTransaction transaction = null;
        NpgsqlCommand command = null;
        // Only the presence of the key matters; its value is not read.
        if (b.Parameters.ContainsKey("BeginTransaction") == false)
        {
            // Repeatable read gives every per-table COPY the same snapshot, so rows exported from
            // related tables such as pazienti, nos_002 and famiglie stay consistent with one
            // another.
            transaction = await connection.BeginTransactionAsync(System.Data.IsolationLevel.RepeatableRead);

            using (var cmd = connection.CreateCommand())
            {
                cmd.Transaction = transaction;
                // Marks the transaction read only, so nothing in the export can write to the
                // database.
                cmd.CommandText = $@"SET TRANSACTION READ ONLY;";

                await cmd.ExecuteNonQueryAsync();
            }
        }

        try
        {
            // With no codes there is nothing to filter on, so the snapshot is released and the
            // empty Box is returned at once.
            if (b.Codes.Keys.Count == 0)
            {
                if (transaction != null)
                {
                    await transaction.RollbackAsync();
                }
                return return_value;
            }

            // Example: codes {A:"", B:"<timestamp>"} give Any(non-empty) = true, so the flag
            // becomes false and the time_last-filtered queries are used for both codes. A is still
            // fully exported through the IS NULL half of each union.
            flag_all_data = !b.Codes.Any(code => !String.IsNullOrEmpty(code.Value));

            // ToList yields a separate list, so removing delstory below does not change what DB
            // returns.
            List<string> tables = DB.get_List_Sincro_Tables().ToList();

            if (b.Parameters.ContainsKey("NoDelStory"))
            {
                // The value is compared case-insensitively and accepts either "yes" or "si"; any
                // other value keeps delstory in the export.
                if (b.Parameters["NoDelStory"].ToLower() == "yes" || b.Parameters["NoDelStory"].ToLower() == "si")
                {
                    tables.Remove("delstory");
                }
            }

            // Each table yields at most one COPY stream stored under its own name in
            // return_value.Data.
            foreach (var i in tables)
            {
                string table = i;
                // A comma-separated column list. An empty result skips the table entirely, so it
                // gets no entry in Data.
                string columns = DB.get_DDL_Columns(table);

                if (!string.IsNullOrEmpty(columns))
                {
                    string select = "";
                    // Incremental mode: the codice_filtri CTE pairs each code with its timestamp
                    // or SQL null. Each query unions rows changed after that timestamp with all
                    // rows of codes whose timestamp is null.
                    if (!flag_all_data)
                    {
                        select = "";
                        if (table == "famiglie")
                        {
                            // le famiglie sono sempre aggiunte all'inizio
                            string columns_with_prefix = columns.Replace(",", ",f.");
                            // Every column replaced here is emitted as the current Europe/Rome
                            // time rather than the stored time_last, so the receiver sees the
                            // extraction moment.
                            columns_with_prefix = columns_with_prefix.Replace("f.time_last", " now()::timestamptz AT TIME ZONE 'Europe/Rome'");
                            // Example: "cod_fam,nome,time_last" becomes
                            // "cod_fam,f.nome,f.time_last" at the comma step. After the time_last
                            // swap it is "cod_fam,f.nome, now()…", and this line yields
                            // "f.cod_fam,f.nome, now()…".
                            columns_with_prefix = "f." + columns_with_prefix;
                            // Families are reached through nos_002.cod_fam. DISTINCT removes the
                            // repeats that appear when several requested patients share one
                            // family. Each code becomes ('code', null::timestamptz) or ('code',
                            // 'value'::timestamptz), with quotes doubled by EscapeSqlLiteral.
                            select = $@"WITH codice_filtri (codice_filtrato, time_last) AS (VALUES {string.Join(",", b.Codes.Select(code => $"('{EscapeSqlLiteral(code.Key)}', {(string.IsNullOrEmpty(code.Value) ? "null::timestamptz" : "'" + EscapeSqlLiteral(code.Value) + "'::timestamptz")})"))}) 
                                                                SELECT DISTINCT {columns_with_prefix}
                                                                FROM 
                                                                    {table} f
                                                                JOIN nos_002 n ON n.cod_fam = f.cod_fam
                                                                JOIN codice_filtri cf ON n.codice = cf.codice_filtrato
                                                                WHERE cf.time_last IS NULL  
                                                                UNION ALL
                                                                SELECT DISTINCT {columns_with_prefix}
                                                                FROM 
                                                                    {table} f
                                                                JOIN nos_002 n ON n.cod_fam = f.cod_fam
                                                                JOIN codice_filtri cf ON n.codice = cf.codice_filtrato
                                                                WHERE  f.time_last > cf.time_last";
                        }
                        else if (table == "app_queue" && b.Parameters["SyncPrescriptionsEnabled"].ToLower() == "yes")
                        {
                            // il campo patient_id è il codice criptato
                            string columns_filtered = columns;
                            // The unprefixed column list is edited directly, so every occurrence
                            // of the text time_last is replaced.
                            columns_filtered = columns_filtered.Replace("time_last", " now()::timestamptz AT TIME ZONE 'Europe/Rome'");
                            // The setting's text is inserted verbatim as a SQL predicate in both
                            // halves of the query, so it must be a valid boolean expression over
                            // app_queue columns.
                            string app_queue_status = Settings.global.NEWRRS_APPQUEUE_STATUS;
                            // Keys are matched against patient_id in their StringToHex form and
                            // are not quote-escaped. Both halves also keep only rows whose
                            // date_upd falls within the last 30 days.
                            select = $@"WITH codice_filtri (codice_filtrato, time_last) AS (VALUES {string.Join(",", b.Codes.Select(code => $"('{code.Key.StringToHex()}', {(string.IsNullOrEmpty(code.Value) ? "null::timestamptz" : "'" + EscapeSqlLiteral(code.Value) + "'::timestamptz")})"))}) 
                                                                SELECT {columns_filtered}
                                                                FROM 
                                                                    {table} t
                                                                JOIN 
                                                                    codice_filtri cf ON t.patient_id = cf.codice_filtrato
                                                                WHERE  t.time_last > cf.time_last  AND {app_queue_status} AND date_upd >= now()::timestamptz AT TIME ZONE 'Europe/Rome' -  INTERVAL '30 DAYS' 
                                                                UNION ALL
                                                                SELECT {columns_filtered}
                                                                FROM 
                                                                    {table} t
                                                                JOIN 
                                                                    codice_filtri cf ON t.patient_id = cf.codice_filtrato
                                                                WHERE cf.time_last IS NULL AND {app_queue_status} AND date_upd >= now()::timestamptz AT TIME ZONE 'Europe/Rome' -  INTERVAL '30 DAYS' ";
                        }
                        else if (table != "app_queue")
                        {
                            // This branch is reached for app_queue only when sync is disabled,
                            // which leaves select empty so the table is skipped below.
                            if (table == "delstory")
                            {
                                // il campo codice è il testo in chiaro

                                string columns_filtered = columns;
                                columns_filtered = columns_filtered.Replace("time_last", " now()::timestamptz AT TIME ZONE 'Europe/Rome'");
                                // Rows whose tabella is 'accorpa_pazienti' are left out in both
                                // halves.
                                select = $@"WITH codice_filtri  (codice_filtrato, time_last) AS (VALUES {string.Join(",", b.Codes.Select(code => $"('{EscapeSqlLiteral(code.Key)}', {(string.IsNullOrEmpty(code.Value) ? "null::timestamptz" : "'" + EscapeSqlLiteral(code.Value) + "'::timestamptz")})"))})
                                                                SELECT {columns_filtered}
                                                                FROM 
                                                                    {table} t
                                                                JOIN 
                                                                    codice_filtri cf (codice_filtrato, time_last) ON t.codice = cf.codice_filtrato
                                                                WHERE cf.time_last IS NULL   AND tabella != 'accorpa_pazienti'
                                                                UNION ALL
                                                                SELECT {columns_filtered}
                                                                FROM 
                                                                    {table} t
                                                                JOIN 
                                                                    codice_filtri cf (codice_filtrato, time_last) ON t.codice = cf.codice_filtrato
                                                                WHERE t.time_last > cf.time_last AND tabella != 'accorpa_pazienti'";
                            }
                            else if (table == "nos_002")
                            {

                                // il campo codice è il testo in chiaro
                                // controllo anche p.time_last
                                string columns_with_prefix = columns.Replace(",", ",n.");
                                columns_with_prefix = columns_with_prefix.Replace("n.time_last", " now()::timestamptz AT TIME ZONE 'Europe/Rome'");
                                columns_with_prefix = "n." + columns_with_prefix;
                                // The second half also returns a nos_002 row when only its
                                // pazienti row changed, because either time_last is compared with
                                // the code's timestamp.
                                select = $@"WITH codice_filtri  (codice_filtrato, time_last) AS (VALUES {string.Join(",", b.Codes.Select(code => $"('{EscapeSqlLiteral(code.Key)}', {(string.IsNullOrEmpty(code.Value) ? "null::timestamptz" : "'" + EscapeSqlLiteral(code.Value) + "'::timestamptz")})"))}) 
                                                                SELECT {columns_with_prefix}
                                                                FROM 
                                                                    {table} n
                                                                JOIN pazienti p ON p.codice = n.codice
                                                                JOIN codice_filtri cf ON n.codice = cf.codice_filtrato
                                                                WHERE cf.time_last IS NULL 
                                                                UNION ALL
                                                                SELECT {columns_with_prefix}
                                                                FROM 
                                                                    {table} n
                                                                JOIN pazienti p ON p.codice = n.codice
                                                                JOIN codice_filtri cf ON n.codice = cf.codice_filtrato
                                                                WHERE p.time_last > cf.time_last or n.time_last > cf.time_last ";

                            }
                            else if (table == "pazienti")
                            {
                                // il campo codice è il testo in chiaro
                                // controllo anche nos_002.time_last

                                string columns_with_prefix = columns.Replace(",", ",p.");
                                columns_with_prefix = columns_with_prefix.Replace("p.time_last", " now()::timestamptz AT TIME ZONE 'Europe/Rome'");
                                columns_with_prefix = "p." + columns_with_prefix;
                                // Mirrors the nos_002 query: a pazienti row is re-sent when either
                                // its own time_last or its nos_002 row's time_last is newer than
                                // the code's timestamp.
                                select = $@"WITH codice_filtri  (codice_filtrato, time_last) AS (VALUES {string.Join(",", b.Codes.Select(code => $"('{EscapeSqlLiteral(code.Key)}', {(string.IsNullOrEmpty(code.Value) ? "null::timestamptz" : "'" + EscapeSqlLiteral(code.Value) + "'::timestamptz")})"))}) 
                                                                SELECT {columns_with_prefix}
                                                                FROM 
                                                                    {table} p
                                                                JOIN nos_002 n ON p.codice = n.codice
                                                                JOIN codice_filtri cf ON p.codice = cf.codice_filtrato
                                                                WHERE cf.time_last IS NULL
                                                                UNION ALL
                                                                SELECT {columns_with_prefix}
                                                                FROM 
                                                                    {table} p
                                                                JOIN nos_002 n ON p.codice = n.codice
                                                                JOIN codice_filtri cf ON p.codice = cf.codice_filtrato
                                                                WHERE  p.time_last > cf.time_last or n.time_last > cf.time_last";
                            }
                            else if (table == "cart_immagini")
                            {
                                // The prefix is added before the time_last swap, so
                                // "cart_immagini.time_last" matches wherever the column sits in
                                // the list, the first position included.
                                string columns_with_prefix = "cart_immagini." + columns.Replace(",", ",cart_immagini.");
                                columns_with_prefix = columns_with_prefix.Replace("cart_immagini.time_last", " now()::timestamptz AT TIME ZONE 'Europe/Rome'");

                                // A row is dropped only when all three hold: it references
                                // cart_certif, its tipo is 'X', and a cart_certif row for the same
                                // codice exists with rowid equal to the row's note, numero >= 0
                                // and the given ce_des value. Every other row passes the
                                // parenthesised test.
                                select = $@"WITH codice_filtri  (codice_filtrato, time_last) AS (VALUES {string.Join(",", b.Codes.Select(code => $"('{EscapeSqlLiteral(code.Key)}', {(string.IsNullOrEmpty(code.Value) ? "null::timestamptz" : "'" + EscapeSqlLiteral(code.Value) + "'::timestamptz")})"))}) 
                                                SELECT {columns_with_prefix}
                                                  FROM 
                                                    cart_immagini 
                                                JOIN 
                                                    codice_filtri cf ON cart_immagini.codice = cf.codice_filtrato
                                                WHERE
                                                    (
                                                    cart_immagini.tabella <> 'cart_certif'
                                                    OR cart_immagini.tipo <> 'X'
                                                    OR NOT EXISTS ( SELECT 1 
                                                                    FROM cart_certif cc
                                                                    WHERE 
                                                                        cc.codice = cart_immagini.codice 
                                                                        AND (cc.rowid = cart_immagini.note AND cart_immagini.numero >= 0) 
                                                                        AND cc.ce_des = 'Adimed'
                                                                   )
                                                    )
                                                    AND cart_immagini.time_last > cf.time_last
                                                UNION ALL
                                                SELECT {columns_with_prefix}
                                                  FROM 
                                                    cart_immagini 
                                                JOIN 
                                                    codice_filtri cf ON cart_immagini.codice = cf.codice_filtrato
                                                WHERE
                                                    (
                                                    cart_immagini.tabella <> 'cart_certif'
                                                    OR cart_immagini.tipo <> 'X'
                                                    OR NOT EXISTS ( SELECT 1 
                                                                    FROM cart_certif cc
                                                                    WHERE 
                                                                        cc.codice = cart_immagini.codice 
                                                                        AND (cc.rowid = cart_immagini.note AND cart_immagini.numero >= 0) 
                                                                        AND cc.ce_des = 'Adimed'
                                                                   )
                                                    )
                                                    AND cf.time_last IS NULL";
                            }
                            else
                            {
                                // il campo codice è il testo in chiaro
                                string columns_filtered = columns;
                                columns_filtered = columns_filtered.Replace("time_last", " now()::timestamptz AT TIME ZONE 'Europe/Rome'");
                                // Default for tables keyed by codice: the same time_last union
                                // without extra joins.
                                select = $@"WITH codice_filtri  (codice_filtrato, time_last) AS (VALUES {string.Join(",", b.Codes.Select(code => $"('{EscapeSqlLiteral(code.Key)}', {(string.IsNullOrEmpty(code.Value) ? "null::timestamptz" : "'" + EscapeSqlLiteral(code.Value) + "'::timestamptz")})"))}) 
                                                                SELECT {columns_filtered}
                                                                FROM 
                                                                    {table} t
                                                                JOIN 
                                                                    codice_filtri cf   ON t.codice = cf.codice_filtrato
                                                                WHERE t.time_last > cf.time_last
                                                                UNION ALL
                                                                SELECT {columns_filtered}
                                                                FROM 
                                                                    {table} t
                                                                JOIN 
                                                                    codice_filtri cf   ON t.codice = cf.codice_filtrato
                                                                WHERE cf.time_last IS NULL";
                            }
                        }
                    }
                    else
                    {
                        // Full mode: the CTE carries only codes and no time_last, so every row of
                        // each requested code is exported.
                        select = "";
                        if (table == "famiglie")
                        {
                            // le famiglie sono sempre aggiunte all'inizio
                            string columns_with_prefix = columns.Replace(",", ",f.");
                            columns_with_prefix = columns_with_prefix.Replace("f.time_last", " now()::timestamptz AT TIME ZONE 'Europe/Rome'");
                            columns_with_prefix = "f." + columns_with_prefix;

                            // Same family join as in incremental mode, without any time filter.
                            select = $@"WITH codice_filtri (codice_filtrato) AS (VALUES {string.Join(",", b.Codes.Select(code => $"('{EscapeSqlLiteral(code.Key)}')"))})
                                                                SELECT DISTINCT {columns_with_prefix}
                                                                FROM 
                                                                    {table} f
                                                                JOIN nos_002 n ON n.cod_fam = f.cod_fam
                                                                JOIN codice_filtri cf ON n.codice = cf.codice_filtrato";
                        }
                        else if (table == "app_queue" && b.Parameters["SyncPrescriptionsEnabled"].ToLower() == "yes")
                        {
                            // il campo patient_id è il codice criptato
                            string columns_filtered = columns;
                            columns_filtered = columns_filtered.Replace("time_last", " now()::timestamptz AT TIME ZONE 'Europe/Rome'");
                            string app_queue_status = Settings.global.NEWRRS_APPQUEUE_STATUS;
                            // Even without timestamps, app_queue rows stay limited by the status
                            // setting and the 30-day window on date_upd.
                            select = $@"WITH codice_filtri (codice_filtrato) AS (VALUES {string.Join(",", b.Codes.Select(code => $"('{code.Key.StringToHex()}')"))}) 
                                                                SELECT {columns_filtered}
                                                                FROM 
                                                                    {table} t
                                                                JOIN 
                                                                    codice_filtri cf  ON t.patient_id = cf.codice_filtrato
                                                                WHERE  {app_queue_status} AND date_upd >= now()::timestamptz AT TIME ZONE 'Europe/Rome' -  INTERVAL '30 DAYS' ";
                        }
                        else if (table != "app_queue")
                        {
                            if (table == "delstory")
                            {
                                // il campo codice è il testo in chiaro
                                string columns_filtered = columns;
                                columns_filtered = columns_filtered.Replace("time_last", " now()::timestamptz AT TIME ZONE 'Europe/Rome'");
                                // Only the 'accorpa_pazienti' exclusion applies here.
                                select = $@"WITH codice_filtri (codice_filtrato) AS (VALUES {string.Join(",", b.Codes.Select(code => $"('{EscapeSqlLiteral(code.Key)}')"))}) 
                                                                SELECT {columns_filtered}
                                                                FROM 
                                                                    {table} t
                                                                JOIN 
                                                                    codice_filtri cf  ON t.codice = cf.codice_filtrato
                                                                WHERE tabella != 'accorpa_pazienti'";
                            }
                            else if (table == "cart_immagini")
                            {
                                // il campo codice è il testo in chiaro
                                string columns_with_prefix = "cart_immagini." + columns.Replace(",", ",cart_immagini.");
                                columns_with_prefix = columns_with_prefix.Replace("cart_immagini.time_last", " now()::timestamptz AT TIME ZONE 'Europe/Rome'");
                                
                                // The WHERE holds only the three OR terms, while the code join
                                // sits in the ON clause. The certificate exclusion therefore
                                // matches the incremental version.
                                select = $@"WITH codice_filtri (codice_filtrato) AS (VALUES {string.Join(",", b.Codes.Select(code => $"('{EscapeSqlLiteral(code.Key)}')"))}) 
                                                SELECT {columns_with_prefix}
                                                   FROM 
                                                    cart_immagini 
                                                JOIN 
                                                    codice_filtri cf ON cart_immagini.codice = cf.codice_filtrato
                                                WHERE
                                                    cart_immagini.tabella <> 'cart_certif'
                                                    OR cart_immagini.tipo <> 'X'
                                                    OR NOT EXISTS ( SELECT 1 
                                                                    FROM cart_certif cc
                                                                    WHERE 
                                                                        cc.codice = cart_immagini.codice 
                                                                        AND (cc.rowid = cart_immagini.note AND cart_immagini.numero >= 0) 
                                                                        AND cc.ce_des = 'Adimed'
                                                                   )";
                            }
                            else
                            {
                                // il campo codice è il testo in chiaro
                                string columns_filtered = columns;
                                columns_filtered = columns_filtered.Replace("time_last", " now()::timestamptz AT TIME ZONE 'Europe/Rome'");
                                // Plain join on codice: every row belonging to the requested
                                // codes.
                                select = $@"WITH codice_filtri (codice_filtrato) AS (VALUES {string.Join(",", b.Codes.Select(code => $"('{EscapeSqlLiteral(code.Key)}')"))}) 
                                                                SELECT {columns_filtered}
                                                                FROM 
                                                                    {table} t
                                                                JOIN 
                                                                    codice_filtri cf  ON t.codice = cf.codice_filtrato";
                            }
                        }
                    }

                    // An empty select means the table was skipped, which happens for app_queue
                    // when sync is disabled.
                    if (select != "")
                    {

                        // Wraps the query in COPY … TO STDOUT BINARY, so the stored bytes are in
                        // PostgreSQL's binary copy format and can be loaded back with COPY FROM
                        // STDIN BINARY.
                        sql_copy = "COPY ( " + select + " ) to STDout  BINARY";

                        DateTime s = DateTime.Now;

                        // The existence check runs only for app_queue, because the ||
                        // short-circuits for every other table.
                        if (table != "app_queue" || Tools.checkTableExists(connection, table) == true)
                        {
                            // The raw copy stream returns the server's COPY output unparsed,
                            // including the binary header and trailer.
                            using (var outStream = await connection.BeginRawBinaryCopyAsync(sql_copy))
                            {
                                // FromStream reads the whole stream into memory, so each table's
                                // full export is held in the reply at once.
                                Google.Protobuf.ByteString buffer = Google.Protobuf.ByteString.FromStream(outStream);
                                return_value.Data[table] = buffer;
                            }
                        }

                        TimeSpan duration = DateTime.Now - s;

                        // A query slower than ten seconds is logged with its full SQL for later
                        // tuning. The export itself continues.
                        if (duration.TotalSeconds > 10)
                        {
                            LogMultiLineError(methodName: "Emit_Patients", table + " attention this query take more than 10 seconds Total execution time: " + (DateTime.Now - s).TotalSeconds.ToString(), sql: select);
                        }
                    }

                }
            }

            // Only the key's presence matters. The distinct indirizzo values of attachment-type
            // cart_immagini rows are returned in the reply's Codes, each with an empty value.
            if (b.Parameters.ContainsKey("attachments"))
            {
                string selectPatientsAttachments = @"WITH codice_filtri  (codice_filtrato, time_last)  AS (VALUES " + string.Join(",", b.Codes.Select(code => $"('{EscapeSqlLiteral(code.Key)}', {(string.IsNullOrEmpty(code.Value) ? "null::timestamptz" : "'" + EscapeSqlLiteral(code.Value) + "'::timestamptz")})")) + @") 
                                                SELECT DISTINCT indirizzo
                                                FROM  cart_immagini 
                                                JOIN  codice_filtri cf ON cart_immagini.codice = cf.codice_filtrato
                                                WHERE (cart_immagini.tabella = 'cart_immagini' or cart_immagini.tabella = 'cart_accert' or cart_immagini.tabella = 'cart_descriz' )                                   
                                                      AND  cart_immagini.time_last > cf.time_last
                                                UNION ALL   
                                                SELECT DISTINCT indirizzo
                                                FROM  cart_immagini 
                                                JOIN  codice_filtri cf ON cart_immagini.codice = cf.codice_filtrato
                                                WHERE (cart_immagini.tabella = 'cart_immagini' or cart_immagini.tabella = 'cart_accert' or cart_immagini.tabella = 'cart_descriz' )                                   
                                                      AND cf.time_last IS NULL";
                sql_copy = selectPatientsAttachments;
                // The command is also kept in the outer variable, so the catch block can log its
                // text if reading fails.
                using (var cmd = command = GetNpgsqlCommand(selectPatientsAttachments))
                using (NpgsqlDataReader reader = await command.ExecuteReaderAsync())
                {
                    while (await reader.ReadAsync())
                    {
                        // Indexer assignment, so an address repeated across the two halves of the
                        // union is stored only once.
                        return_value.Codes[reader.GetString(0)] = "";
                    }
                }
            }

            // Runs only for a single-patient request whose reply already reaches the size limit.
            // It reloads each table's bytes into a temporary table and logs the row count and
            // size, to show which table makes the patient too large.
            if (b.Codes.Count == 1 && return_value.CalculateSize() >= Settings.global.MAXMESSAGESIZERGRPC)
            {
                // se il messaggio di ritorno è maggiore della dimensione massima 

                await transaction.RollbackAsync();
                // The read-only snapshot is rolled back first. The new transaction skips SET
                // TRANSACTION READ ONLY, since the steps below create, load and truncate tables.
                transaction = await connection.BeginTransactionAsync(System.Data.IsolationLevel.RepeatableRead);

                using (var cmd = command = GetNpgsqlCommand(""))
                {
                    foreach (var l in tables)
                    {
                        string table = l;

                        // The DDL must create a table named {table}_memory, because the following
                        // statements copy into, measure and truncate that name.
                        var sqlCreate = DB.get_DDL_PostgresTemporary(table);
                        command.CommandText = sqlCreate;
                        await command.ExecuteNonQueryAsync();

                        // The column list matches the one used when exporting, so the binary rows
                        // line up with the temporary table's columns.
                        var sqlCopyIn = $"COPY {table}_memory({DB.get_DDL_Columns(table)}) from  STDin BINARY";
                        command.CommandText = sqlCopyIn;
                        // Prepara il comando per la copia dei dati
                        using (var outStream = await connection.BeginRawBinaryCopyAsync(sqlCopyIn))
                        {
                            // Writes back the exact bytes captured earlier, so the measured size
                            // reflects what the reply carries for that table.
                            await outStream.WriteAsync(return_value.Data[table].ToByteArray());
                        }

                        // pg_total_relation_size counts the table together with its indexes and
                        // TOAST data.
                        command.CommandText = "SELECT pg_total_relation_size('" + table + "_memory')";
                        object result = command.ExecuteScalar();
                        if (result != null)
                        {
                            Int64 sizeInBytes = Convert.ToInt64(result);

                            command.CommandText = $"SELECT count(*) FROM {table}_memory";
                            result = command.ExecuteScalar();
                            int records = 0; 

                            if (result != null)
                            {
                                records = Convert.ToInt32(result);
                            }

                            // Uses the first key because this block is reached only when exactly
                            // one code was requested.
                            LogError($"patient code: '{b.Codes.Keys.First()}', {table}: {records} records, size: {sizeInBytes} bytes");
                        }
                        else
                        {
                            LogDebug($"{command.CommandText} no result.");
                        }

                        // Emptied after measuring, so the temporary table holds no data once the
                        // loop moves on.
                        command.CommandText = $"TRUNCATE TABLE {table}_memory";
                        await command.ExecuteNonQueryAsync();
                    }
                }
            }

            // Unless the caller passes NotCheckMaxSizeExceed = "true", any reply at or above the
            // gRPC limit is discarded rather than sent.
            if (!(b.Parameters.ContainsKey("NotCheckMaxSizeExceed") && b.Parameters["NotCheckMaxSizeExceed"].ToLower() == "true") && return_value.CalculateSize() >= Settings.global.MAXMESSAGESIZERGRPC)
            {
                string messageTxt = $"Emit_Patients, n°{b.Codes.Keys.Count} patients emitted in " + $"{(flag_all_data == true ? "CopyTo direct" : "Union with select filtered on time_last")} mode sizing: " + return_value.CalculateSize()+ " >=  "+ Settings.global.MAXMESSAGESIZERGRPC;

                // se il sistema è fuori dai limiti del grpc non lo manda indietro
                // questo può succedere per famiglie con un numero di pazienti elevato
                // e va interrotto per evitare una esplosione di memoria
                LogError(messageTxt);
                // The connection state is checked because rolling back over a closed connection
                // would throw inside the try block.
                if (transaction != null && transaction.Connection.State == System.Data.ConnectionState.Open)
                {
                    await transaction.RollbackAsync();
                }
                // Both Data and Codes are cleared, so the caller gets only the Error parameter and
                // no partial export.
                return_value.Data.Clear();
                return_value.Codes.Clear();
                return_value.Parameters["Error"] = "MaxSizeExceed";
            }
            else if (transaction != null)
            {
                // The transaction only read data, so committing simply ends it and releases the
                // snapshot.
                await transaction.CommitAsync();
            }

            // Logged for successful and oversized replies alike, with the start time, the request
            // and the reply.
            LogWarning($"Emit_Patients, n°{b.Codes.Keys.Count} patients emitted in " + $"{(flag_all_data == true ? "CopyTo direct" : "Union with select filtered on time_last")} mode,", start, b, return_value);

        }
        catch (Exception ex)
        {
            // Rolls back only a transaction this method opened and only while its connection is
            // still open, then logs and rethrows.
            if (transaction != null && transaction.Connection.State == System.Data.ConnectionState.Open)
            {
                await transaction.RollbackAsync();
            }
            // sql_copy holds the most recent COPY or attachment query, and command holds the last
            // command text, so the log points at the statement that was running.
            LogMultiLineError(methodName: "Emit_patients", ex.Message, "sql_copy:" + sql_copy + " Command: " + command?.CommandText, ex.StackTrace.ToString() + ex.Data?.ToString());
            throw ex;
        }

        return return_value;
    }

    /// <summary>
    /// Doubles every single quote so a value can sit inside a '…' SQL literal; for example A'B
    /// becomes A''B. A null input returns null, which string interpolation then renders as empty
    /// text.
    /// </summary>
    private static string EscapeSqlLiteral(string value)
    {
        return value?.Replace("'", "''");
    }
}
