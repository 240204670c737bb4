/*
 * Checks an incoming batch of patient data against the PostgreSQL database, inside a transaction
 * opened here unless the caller says otherwise. Each payload table is bulk-copied into a
 * {table}_memory table and then compared with its live table; this method's own statements write
 * only to the _memory tables. Before that comparison, patients duplicated within the payload are
 * merged into a lower-coded match. Incoming patients that match an existing patient of the same
 * user are renamed to that patient's code, and dependent tables follow both remappings. All SQL
 * runs through one reused NpgsqlCommand, and differences are only logged, while the reply carries
 * the two duplicate counts.
 */
using System;

using System.Collections.Generic;
using System.Data;
using System.Diagnostics.Metrics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Microsoft.Extensions.Logging;
using Npgsql;

using Npgsql.PostgresTypes;
using NpgsqlTypes;

public partial class MilleRRS : RRS
{
     /// <summary>
     /// Returns a reply Box holding CountDupPatOnMem and CountDupPatBetweenDB. The box must carry a
     /// "userid" parameter and Data for pazienti and nos_002. When app_queue is in the sync list,
     /// it must also carry SyncPrescriptionsEnabled. Otherwise the dictionary lookups throw.
     /// </summary>
     public override async Task<NewRRS.Box> check_patients(NewRRS.Box box)
        {
            string username = box.Parameters["userid"];
            // Stays true only while neither duplicate search finds a pair, and it then decides
            // between the existence check and the code renaming further down.
            bool searchdup = true;
            var responsebox = new NewRRS.Box();
            var now = DateTime.Now;
            // Maps an incoming patient code to the existing database code it duplicates (duplicate
            // → kept). It is filled by the between-database search.
            var codesduplicates = new Dictionary<string, string>();
            NewRRS.MillewinDB mw = NewRRS.MillewinDB.GetIstance();
            // Holds deletes queued while reading delstory, keyed by the table they target. Each
            // entry is replayed when that table's turn comes in the sync loop, so only tables
            // listed after delstory receive them.
            var temporaryTables = new Dictionary<string, List<(string Query, string Codice, string? RowId)>>();
            

            Dictionary<string, string> ctempo = new Dictionary<string, string>();

            foreach(var key in box.Codes.Keys){
                ctempo[key] =  box.Codes[key];
            }
            LogDebug($"check_patients n°: {box.Codes.Count}");

            NpgsqlTransaction? trans = null;  
            // Without a BeginTransaction parameter the method opens, commits and rolls back its
            // own transaction. With it, trans stays null, the commands get a null transaction, and
            // commit and rollback are skipped.
            if (!box.Parameters.ContainsKey("BeginTransaction"))
            {
                trans = connection.BeginTransaction();
            }
           
             try
            {
                string q = "";
                string query;
                // One command object is reused for every statement, so each block clears
                // cmd.Parameters before a later statement adds parameters with the same names.
                NpgsqlCommand cmd = GetNpgsqlCommand(q,trans);
                // These two tables are loaded before the sync loop because both duplicate searches
                // join them.
                var Tables = new List<string>(){"pazienti","nos_002"};
                foreach(var TableName in Tables)
                {
                    query = mw.get_DDL_PostgresTemporary(TableName);
                    cmd.CommandText = query;
                    await cmd.ExecuteNonQueryAsync();
                    
                    // box.Data[TableName] is written verbatim through a raw binary COPY. It must
                    // therefore already be a complete PostgreSQL binary COPY stream whose fields
                    // follow the column order from get_DDL_Columns, and a missing key throws
                    // before any COPY.
                    query = $"COPY {TableName}_memory({mw.get_DDL_Columns(TableName)}) from  STDin BINARY";
                    cmd.CommandText = query;
                    // Disposing the writer completes the COPY, which has to finish before the
                    // connection can run the ANALYZE that follows.
                    using (var writer = await connection.BeginRawBinaryCopyAsync(query))
                    {
                        await writer.WriteAsync(box.Data[TableName].ToByteArray()); 
                    }

                    query = $"ANALYZE {TableName}_memory;";
                    cmd.CommandText = query;
                    await cmd.ExecuteNonQueryAsync();

                }
                // _query is the ordered list of sync tables, and its order decides which tables
                // receive the deletes queued from delstory.
                string[] _query = mw.get_List_Sincro_Tables();
                
                // Duplicates within the payload, mapped from duplicate code to kept code, where
                // the kept code is the lower code of the matching pair.
                Dictionary<string,string> codesduplicated = new Dictionary<string, string>();
                
                cmd.CommandText = "SELECT count(*)  from pazienti_memory p";
                using (var reader = await cmd.ExecuteReaderAsync())
                {
                    await reader.ReadAsync();
                    LogDebug($"Received n° : {reader.GetInt32(0)} ");
                    await reader.CloseAsync();
                } 
                // Only patients that have a nos_002 row are listed, because of the inner join on
                // codice.
                cmd.CommandText = @"SELECT p.codice, coalesce(p.codice_fiscale,''), coalesce(p.cognome,''), coalesce(p.nome,''), coalesce(p.nascita,'1800-01-01'), coalesce(n.pa_drevoca,'1800-01-01')  from pazienti_memory p, nos_002_memory n where n.codice = p.codice  order by 1";
                
                using (var reader = await cmd.ExecuteReaderAsync())
                {
                    while (await reader.ReadAsync())
                    {
                        LogDebug($"Received: {reader.GetString(0)}  -   {reader.GetString(1)} {reader.GetString(2)}  -   {reader.GetString(3)} -  data nascita {reader.GetDateTime(4)} data revoca - {reader.GetDateTime(5)}");                        
                    }
                    await reader.CloseAsync();
                } 
                // Pairs incoming patients l < r that count as the same person. Either one fiscal
                // code is blank and convention, surname, name, birth date and birth place match,
                // or convention matches and l's trimmed fiscal code passes the pattern and equals
                // r's. Both also need the same pa_medi and revocation date, with NULL dates read
                // as 1800-01-01. The NOT IN drops pairs whose l is the higher code of another
                // pair, so for matching codes A<B<C only (A,B) and (A,C) remain.
                cmd.CommandText = @"SELECT    COALESCE(l.cognome, 'NULL'),
                                                   COALESCE(l.nome, 'NULL'),
                                                   COALESCE(r.cognome, 'NULL'),
                                                   COALESCE(r.nome, 'NULL'),
                                                   l.codice,
                                                   r.codice,
                                                   COALESCE(l.codice_fiscale, 'NULL'),
                                                   COALESCE(r.codice_fiscale, 'NULL')
                                            FROM   pazienti_memory l,
                                                   pazienti_memory r,
                                                   nos_002_memory  n,
                                                   nos_002_memory  m
                                            WHERE  l.codice < r.codice
                                                   AND ( ( ( COALESCE(l.codice_fiscale, '') = '' OR COALESCE(r.codice_fiscale, '') = '' )
                                                           AND l.pa_convenzione = r.pa_convenzione
                                                           AND l.cognome = r.cognome
                                                           AND l.nome = r.nome
                                                           AND l.nascita = r.nascita
                                                           AND l.comune_di_nascita = r.comune_di_nascita )
                                                          OR ( l.pa_convenzione = r.pa_convenzione
                                                                AND Trim(l.codice_fiscale) ~ '^([A-Z]{6}[0-9LMNPQRSTUV]{2}[ABCDEHLMPRST]{1}[0-9LMNPQRSTUV]{2}[A-Z]{1}[0-9LMNPQRSTUV]{3}[A-Z]{1})$|([0-9]{11})$'
                                                                AND Trim(l.codice_fiscale) = Trim(r.codice_fiscale) ) )
                                                   AND l.codice != r.codice
AND n.pa_medi = m.pa_medi
                                                   AND l.codice = n.codice
                                                   AND r.codice = m.codice
                                                   AND ( COALESCE (n.pa_drevoca, '1800-01-01') = COALESCE (m.pa_drevoca, '1800-01-01'))
                                                   AND l.codice NOT IN (SELECT r.codice
                                                                        FROM   pazienti_memory l,
                                                                               pazienti_memory r,
                                                                               nos_002_memory  n,
                                                                               nos_002_memory  m
                                                                        WHERE  l.codice < r.codice
                                                                               AND ( ( ( COALESCE(l.codice_fiscale, '') = '' OR COALESCE(r.codice_fiscale, '') = '' )
                                                                                       AND l.pa_convenzione =  r.pa_convenzione
                                                                                       AND l.cognome = r.cognome
                                                                                       AND l.nome = r.nome
                                                                                       AND l.nascita = r.nascita
                                                                                       AND l.comune_di_nascita = r.comune_di_nascita )
                                                                                      OR ( l.pa_convenzione =  r.pa_convenzione
                                                                                           AND Trim(l.codice_fiscale) ~ '^([A-Z]{6}[0-9LMNPQRSTUV]{2}[ABCDEHLMPRST]{1}[0-9LMNPQRSTUV]{2}[A-Z]{1}[0-9LMNPQRSTUV]{3}[A-Z]{1})$|([0-9]{11})$'
                                                                                           AND Trim(l.codice_fiscale) = Trim(r.codice_fiscale) ) )
                                                                               AND l.codice != r.codice
AND n.pa_medi = m.pa_medi
                                                                               AND l.codice = n.codice
                                                                               AND r.codice = m.codice
                                                                               AND ( COALESCE (n.pa_drevoca, '1800-01-01') = COALESCE (m.pa_drevoca, '1800-01-01')))
                                            ORDER  BY 5 ";
                
                using (var reader = await cmd.ExecuteReaderAsync())
                {
                    while (await reader.ReadAsync())
                    {    
                        searchdup = false;
                        // Column 5 is r, the higher code, and column 4 is l, so in the example
                        // both B and C map to A. When one r pairs with several allowed l values,
                        // rows arrive in l order and the highest l overwrites the earlier ones.
                        codesduplicated[reader.GetString(5)]  = reader.GetString(4);
                        LogDebug($"Duplicated patients on data received: {reader.GetString(0)} {reader.GetString(1)} | {reader.GetString(2)} {reader.GetString(3)}   {reader.GetString(4)}  -   {reader.GetString(5)} {reader.GetString(6)}  -  {reader.GetString(7)} ");                        
                    }
                    await reader.CloseAsync();
                }

                foreach(var TableName in Tables)
                {
                    var _col = mw.get_DDL_Columns(TableName);                    
                    mw.get_Table_Keys(TableName);
                    // _fcol holds every column of the table, including codice and data_upd, for
                    // the three merge statements.
                    var _fcol = _col.Split(',');
                    foreach(var item in codesduplicated)
                    {   
                        // The parameters are untyped so PostgreSQL infers their type from the
                        // codice column they are compared with. They serve all four statements and
                        // are cleared after the delete.
                        AddUntypedParameter(cmd, "dupcode", item.Key);
                        AddUntypedParameter(cmd, "keptcode", item.Value);
                        // Step one fills each NULL column of the kept row from the duplicate row
                        // and leaves non-NULL values alone. For example, kept {tel NULL, email x,
                        // data_upd 1} and duplicate {tel 5, email y, data_upd 2} give kept {tel 5,
                        // email x, data_upd 1}.
                        query= @$"UPDATE {TableName}_memory as c SET {string.Join(",", _fcol.Select(key => $"{key} = (CASE WHEN c.{key} is NULL THEN m.{key}  else c.{key} end )"))} FROM 
                                    (SELECT {_col} FROM {TableName}_memory x WHERE x.codice = @dupcode ) AS  m WHERE c.codice = @keptcode;";
                        cmd.CommandText = query;
                        await cmd.ExecuteNonQueryAsync();

                        // Step two fills the duplicate row's NULLs from the kept row, so when the
                        // duplicate wins in step three its own NULLs cannot wipe values the kept
                        // row had.
                        query = $@"UPDATE {TableName}_memory as c SET {string.Join(",", _fcol.Select(key => $"{key} = (CASE WHEN c.{key} is NULL THEN m.{key}  else c.{key} end )"))} FROM 
                                    (SELECT {_col} FROM {TableName}_memory x WHERE x.codice = @keptcode ) AS  m WHERE c.codice = @dupcode;";
                        cmd.CommandText = query;
                        await cmd.ExecuteNonQueryAsync(); 
                        // Step three overwrites every non-codice column of the kept row with the
                        // duplicate's values, but only when the duplicate's data_upd is later. In
                        // the example 2 > 1, so kept ends as {tel 5, email y, data_upd 2}. A NULL
                        // data_upd on either side makes the comparison unknown, and the kept row
                        // stays as it is.
                        query = $"UPDATE {TableName}_memory as c SET {string.Join(",", _fcol.Where(key => key != null && key != "codice").Select(key => $"{key} = m.{key}"))} FROM \r\n                                    (SELECT  {string.Join(",", _fcol.Where(key => key != null && key != "codice").Select(key => key ?? ""))} FROM {TableName}_memory x WHERE x.codice = @dupcode ) AS m WHERE c.codice = @keptcode and m.data_upd > c.data_upd;";
                        cmd.CommandText = query;
                        await cmd.ExecuteNonQueryAsync();
                        // Removing the duplicate row leaves one merged row per group, under the
                        // kept code.
                        cmd.CommandText = $"delete from {TableName}_memory where codice =  @dupcode;";
                        await cmd.ExecuteNonQueryAsync();
                        cmd.Parameters.Clear();
                    }
                }    

                // Survivors are logged only when at least one merge took place.
                if (codesduplicated.Count> 0)
                {
                    cmd.CommandText = $"SELECT p.codice, coalesce(p.codice_fiscale,''), coalesce(p.cognome,''), coalesce(p.nome,'')  from pazienti_memory p order by 1";
                    
                    using (var reader = await cmd.ExecuteReaderAsync())
                    {
                        while (await reader.ReadAsync())
                        {
                            LogDebug($"Survivor: {reader.GetString(0)}  -   {reader.GetString(1)} {reader.GetString(2)}  -   {reader.GetString(3)} ");                        
                        }
                        await reader.CloseAsync();
                    } 

                }
                // Finds incoming patients of the requesting user (n.pa_medi = @username) whose
                // code is not yet in the database for that user. Each is matched to an existing
                // patient of the same user by the same identity rules and revocation date. The
                // correlated subquery keeps the lowest matching database code through ORDER BY 1
                // LIMIT 1. The doubled braces are interpolated-string escapes that reach
                // PostgreSQL as single regex quantifier braces.
                cmd.CommandText = $@"SELECT    COALESCE(u.cognome, 'NULL'),
                                                   COALESCE(l.cognome, 'NULL'),
                                                   COALESCE(u.nome, 'NULL'),
                                                   COALESCE(l.nome, 'NULL'),
                                                   u.codice,
                                                   l.codice,
                                                   COALESCE(u.nascita,'1800-01-01'),
                                                   COALESCE(l.nascita,'1800-01-01'),
                                                   COALESCE(u.comune_di_nascita, ''), 
                                                   COALESCE(l.comune_di_nascita, ''), 
                                                   COALESCE(u.pa_convenzione, 'NULL' ),  
                                                   COALESCE(l.pa_convenzione, 'NULL' ),  
                                                   COALESCE(u.codice_fiscale, 'NULL'),
                                                   COALESCE(l.codice_fiscale, 'NULL'),
                                                   COALESCE(o.pa_drevoca, '1800-01-01'), 
                                                   COALESCE(n.pa_drevoca, '1800-01-01')
                                              
                                          FROM   pazienti_memory l,
                                                 nos_002_memory n,
                                                 pazienti u, 
                                                 nos_002 o
                                          WHERE 
                                               n.pa_medi = @username and
                                               l.codice = n.codice and 
                                               u.codice = o.codice
                                               AND NOT EXISTS(SELECT 1   FROM   pazienti AS p, nos_002 m  WHERE m.pa_medi = @username AND p.codice = m.codice AND p.codice = l.codice)
                                               AND u.codice = 
                                               (SELECT p.codice
                                                               FROM   pazienti AS p, nos_002 m
                                                               WHERE
                                                                      p.codice = m.codice     AND
                       		                                          m.pa_medi = @username AND
                                                                      l.codice != p.codice    AND
                                                                      ( 
                                                                        (     ( Coalesce(l.codice_fiscale, '') = '' OR Coalesce(p.codice_fiscale, '') = '' )
                                                                              AND l.pa_convenzione = p.pa_convenzione
                                                                              AND l.cognome = p.cognome
                                                                              AND l.nome = p.nome
                                                                              AND l.nascita = p.nascita
                                                                              AND l.comune_di_nascita = p.comune_di_nascita 
                                                                        )
                                                                        OR 
                                                                        (     l.pa_convenzione = p.pa_convenzione
                                                                              AND Trim(l.codice_fiscale) ~ '^([A-Z]{{6}}[0-9LMNPQRSTUV]{{2}}[ABCDEHLMPRST]{{1}}[0-9LMNPQRSTUV]{{2}}[A-Z]{{1}}[0-9LMNPQRSTUV]{{3}}[A-Z]{{1}})$|([0-9]{{11}})$'
                                                                              AND Trim(l.codice_fiscale) = Trim(p.codice_fiscale)
                                                                       ) 
                                                                     )
                                                                     AND ( Coalesce(n.pa_drevoca, '1800-01-01') = Coalesce(m.pa_drevoca, '1800-01-01') )
                                                               ORDER  BY 1
                                                               LIMIT  1)
                                        ORDER  BY 5";
                // username is bound only for this statement and cleared once the reader closes,
                // because later statements on the same command carry other parameters.
                cmd.Parameters.AddWithValue("username", username);
                
                using (var reader = await cmd.ExecuteReaderAsync())
                {
                    while (await reader.ReadAsync())
                    {
                        searchdup = false;
                        // Column 5 is the incoming code and column 4 the database code, so
                        // codesduplicates maps the incoming duplicate to the existing kept code.
                        codesduplicates[reader.GetString(5)]  = reader.GetString(4);
                        LogDebug($"Duplicated patients between the database: {reader.GetString(0)} {reader.GetString(1)} | {reader.GetString(2)} {reader.GetString(3)}   {reader.GetString(4)}  -   {reader.GetString(5)} {reader.GetString(6)}  -  {reader.GetString(7)} ");  
                        ctempo.Remove(reader.GetString(5));
                        ctempo[reader.GetString(4)] = "";
                        
                    }
                    await reader.CloseAsync();
                }
                cmd.Parameters.Clear();

                // When neither search found a pair, this checks whether any incoming code already
                // exists in pazienti. searchdup becomes true only when none does, which includes
                // an empty code list.
                if (searchdup)
                {
                    cmd.CommandText = "SELECT codice FROM pazienti WHERE codice = ANY(@codes)";
                    cmd.Parameters.AddWithValue("codes", box.Codes.Keys.ToArray());
                    using (var reader = await cmd.ExecuteReaderAsync())
                    {
                        await reader.ReadAsync();
                        searchdup = !reader.HasRows;
                        await reader.CloseAsync();
                    }
                    cmd.Parameters.Clear();
                }
                else
                {
                    // Otherwise the incoming pazienti and nos_002 rows of each between-database
                    // duplicate are renamed to the existing code. This branch also runs when only
                    // in-payload duplicates were found, and then codesduplicates may be empty and
                    // nothing is renamed.
                    foreach(var TableName in Tables)
                    {
                        foreach(var item in codesduplicates.Keys)
                        {  
                            cmd.CommandText = $"update {TableName}_memory set codice = @keptcode where codice = @dupcode;";
                            AddUntypedParameter(cmd, "keptcode", codesduplicates[item]);
                            AddUntypedParameter(cmd, "dupcode", item);
                            await cmd.ExecuteNonQueryAsync();
                            cmd.Parameters.Clear();
                        }
                    }
                }
            
                // Each sync table is loaded, remapped for both kinds of duplicates and compared
                // with its live table, in list order. If listed, pazienti and nos_002 skip loading
                // here, because their memory tables are already filled and merged, but they still
                // reach the comparison.
                foreach(string TableName in _query)
                {
                    var columns        = mw.get_DDL_Columns(TableName);
                    // Drops data_upd, time_last and date_upd wherever they sit, so the comparison
                    // ignores them; for example "codice,data_upd,note" becomes "codice,note". Both
                    // comma forms are needed because the first and last columns have a comma on
                    // one side only.
                    columns = columns.Replace("data_upd,","");
                    columns = columns.Replace("time_last,","");
                    columns = columns.Replace("date_upd,","");
                    columns = columns.Replace(",data_upd","");
                    columns = columns.Replace(",time_last","");
                    columns = columns.Replace(",date_upd","");
                    var coalesclm = columns.Replace(",",",m.");
                    coalesclm = $"m.{coalesclm}";
                    var Keys           = mw.get_Table_Keys(TableName);
                    var _column        = columns.Split(',');
                    // _column is the compared column set. extractcolumn adds time_last for the
                    // copy-over updates and the new-record listing.
                    var extractcolumn  = _column.ToList();
                    extractcolumn.Add("time_last");
                    if (TableName != "nos_002" && TableName != "pazienti")
                    {
                        // app_queue is skipped entirely, comparison included, unless
                        // SyncPrescriptionsEnabled is "yes" in any letter case. Because the
                        // parameter is read only for this table, other payloads need not carry it.
                        if (TableName == "app_queue" && box.Parameters["SyncPrescriptionsEnabled"].ToLower()!="yes")//non sincronizza le precrizioni
                            continue;
                        // The memory table is created for every remaining table, even one absent
                        // from the payload. Such a table stays empty and is then reported
                        // identical.
                        query = mw.get_DDL_PostgresTemporary(TableName);
                        cmd.CommandText = query;
                        await cmd.ExecuteNonQueryAsync();
                        if(box.Data.ContainsKey(TableName))
                        {
                            /// la credazione di una temporanea e trasferimento dati di memory.
                            /// in caso sia nessario trasferiremo i dati.
                            query = $"COPY {TableName}_memory({mw.get_DDL_Columns(TableName)}) from STDin BINARY";
                            cmd.CommandText = query;
                            using (var writer = await connection.BeginRawBinaryCopyAsync(query ))
                            {
                                await writer.WriteAsync(box.Data[TableName].ToByteArray()); 
                            }
                            // famiglie rows are copied but take no part in the duplicate
                            // remapping, the queued deletes or the delstory handling.
                            if(TableName!="famiglie")
                            {
                                foreach(var item in codesduplicated)
                                {
                                    // app_queue matches patients through patient_id compared with
                                    // the StringToHex form of the code instead of codice. date_upd
                                    // is added to extractcolumn for this branch and removed again
                                    // at its end.
                                    if(TableName == "app_queue")
                                    {
                                        extractcolumn.Add("date_upd");
                                        AddUntypedParameter(cmd, "keptpid", item.Value.StringToHex());
                                        AddUntypedParameter(cmd, "duppid", item.Key.StringToHex());
                                        // Duplicate rows whose key tuple finds no kept row,
                                        // through the LEFT JOIN with IS NULL, are re-pointed to
                                        // the kept id. Rows that would collide stay under the
                                        // duplicate id for the next two statements.
                                        query=$@"UPDATE {TableName}_memory as c SET patient_id = @keptpid
                                                     where c.patient_id = @duppid AND ( {string.Join(" , ",Keys.Where(key=> key != null).Select(key=> $"c.{key}"))} )
                                                     IN ( SELECT {string.Join(" , ",Keys.Where(key=> key != null).Select(key=> $"m.{key}"))} FROM {TableName}_memory m LEFT JOIN {TableName}_memory c ON {string.Join(" AND ",Keys.Where(key=> key != null).Select(key=> $"m.{key} = c.{key}"))}
                                                     AND   c.patient_id =@keptpid WHERE c.patient_id is null and m.patient_id = @duppid);";
                                        cmd.CommandText = query;
                                        await cmd.ExecuteNonQueryAsync();
                                        // Colliding rows copy their non-patient_id columns onto
                                        // the matching kept row only when the duplicate's date_upd
                                        // is later. The DELETE then drops whatever is still under
                                        // the duplicate id.
                                        query = $"UPDATE {TableName}_memory as c SET {string.Join(",",extractcolumn.Where(key => key != null && key != "patient_id").Select(key => $"{key} = m.{key}"))} FROM (\r\n                                                     SELECT {string.Join(",", extractcolumn.Where(key=> key != null && key != "patient_id" ).Select(key=> key ?? ""))} FROM {TableName}_memory\r\n                                                     WHERE patient_id =  @duppid ) AS m WHERE {string.Join(" AND ",Keys.Where(key=> key != null).Select(key=> $"m.{key} = c.{key}"))}\r\n                                                     AND c.patient_id = @keptpid AND m.date_upd > c.date_upd;";
                                        cmd.CommandText = query;
                                        await cmd.ExecuteNonQueryAsync();
                                        cmd.CommandText = $"DELETE FROM {TableName}_memory WHERE patient_id =  @duppid;";
                                        await cmd.ExecuteNonQueryAsync();
                                        cmd.Parameters.Clear();
                                        extractcolumn.Remove("date_upd");
                                    }
                                    else if(columns.Contains("codice"))
                                    {
                                        extractcolumn.Remove("date_upd"); 
                                        AddUntypedParameter(cmd, "dupcode", item.Key);
                                        AddUntypedParameter(cmd, "keptcode", item.Value);
                                        // Tables with a multi-column key, and delstory, can hold
                                        // several rows per code, so rows are first moved to the
                                        // kept code where no kept row shares the remaining key
                                        // values. For example, with key (codice, riga), duplicate
                                        // rows (C,1) and (C,2) next to kept (A,1) turn (C,2) into
                                        // (A,2). Then (A,1) takes (C,1)'s values if (C,1) has the
                                        // later data_upd.
                                        if (Keys.Length > 1 || TableName =="delstory")//composite key
                                        {
                                            query= $"UPDATE {TableName}_memory as m SET codice = @keptcode where ( {string.Join(" , ",Keys.Where(key=> key != null).Select(key=> $"m.{key}"))} ) IN \r\n                                                          ( SELECT  {string.Join(" , ",Keys.Where(key=> key != null).Select(key=> $"m2.{key}"))}  FROM {TableName}_memory m2\r\n                                                            LEFT JOIN {TableName}_memory c ON {string.Join(" AND ",Keys.Where(key=> key != null && key != "codice").Select(key=> $"m2.{key} = c.{key}"))} and c.codice = @keptcode \r\n                                                            WHERE  c.codice is NULL and m2.codice =@dupcode);";
                                            cmd.CommandText = query;
                                            await cmd.ExecuteNonQueryAsync();
                                            query = $"UPDATE {TableName}_memory as c SET {string.Join(",",extractcolumn.Where(key=> key != null && key != "codice").Select(key=> $"{key} = m.{key}"))} FROM \r\n                                                            (SELECT  {string.Join(",", extractcolumn.Where(key => key != null && key != "codice" ).Select(key=> key ?? ""))} FROM {TableName}_memory x WHERE \r\n                                                            x.codice = @dupcode ) AS m \r\n                                                            WHERE {string.Join(" AND ",Keys.Where(key=> key != null && key != "codice").Select(key=> $"m.{key} = c.{key}"))} and c.codice = @keptcode and m.data_upd > c.data_upd;";
                                        }
                                        else
                                        {
                                            // With a single-column key, the kept row takes the
                                            // duplicate's non-codice values only when the
                                            // duplicate's data_upd is later.
                                            query = $"UPDATE {TableName}_memory as c SET {string.Join(",",extractcolumn.Where(key=> key != null && key != "codice").Select(key=> $"{key} = m.{key}"))} FROM \r\n                                                             (SELECT  {string.Join(",", extractcolumn.Where(key => key != null && key != "codice" ).Select(key=> key ?? ""))} FROM {TableName}_memory x \r\n                                                             WHERE x.codice = @dupcode ) AS m WHERE c.codice = @keptcode and m.data_upd > c.data_upd;";
                                        }
                                        extractcolumn.Remove("date_upd");
                                        cmd.CommandText = query;
                                        await cmd.ExecuteNonQueryAsync();
                                        cmd.Parameters.Clear();
                                    }
                                    // The duplicate code's leftover rows are removed for every
                                    // table except app_queue, which has already deleted by
                                    // patient_id. Tables without codice are skipped.
                                    if (TableName != "app_queue" && columns.Contains("codice"))
                                    {
                                        cmd.CommandText = $"delete from {TableName}_memory where codice =  @dupcode;";
                                        AddUntypedParameter(cmd, "dupcode", item.Key);
                                        await cmd.ExecuteNonQueryAsync();
                                        cmd.Parameters.Clear();
                                    }
                                }


                                // Deletes queued by an earlier delstory pass for this table run
                                // now, after the merge. They bind the kept code and, for
                                // two-column keys, the row id.
                                if (temporaryTables.ContainsKey(TableName))
                                {
                                    foreach (var pending in temporaryTables[TableName])
                                    {
                                        cmd.CommandText = pending.Query;
                                        AddUntypedParameter(cmd, "codice", pending.Codice);
                                        if (pending.RowId != null)
                                            AddUntypedParameter(cmd, "rowid", pending.RowId);
                                        await cmd.ExecuteNonQueryAsync();
                                        cmd.Parameters.Clear();
                                    }
                                }


                                // survivors
                                foreach(var item in codesduplicates.Keys)
                                {  
                                    if(TableName == "app_queue")
                                    {
                                        query = $"UPDATE {TableName}_memory set patient_id =@keptpid \r\n                                                                 WHERE patient_id =@duppid;";
                                        cmd.CommandText = query;
                                        AddUntypedParameter(cmd, "keptpid", codesduplicates[item].StringToHex());
                                        AddUntypedParameter(cmd, "duppid", item.StringToHex());
                                        await cmd.ExecuteNonQueryAsync();
                                        cmd.Parameters.Clear();
                                    }
                                    else if(columns.Contains("codice"))
                                    {
                                        query = $"update {TableName}_memory set codice = @keptcode where codice = @dupcode;";
                                        cmd.CommandText = query;
                                        AddUntypedParameter(cmd, "keptcode", codesduplicates[item]);
                                        AddUntypedParameter(cmd, "dupcode", item);
                                        await cmd.ExecuteNonQueryAsync();
                                        cmd.CommandText = $"delete from {TableName}_memory where codice = @dupcode;";
                                        await cmd.ExecuteNonQueryAsync();
                                        cmd.Parameters.Clear();
                                    }
                                }

                                // delstory rows are read into a list first because further
                                // statements run on the same connection while they are handled,
                                // and those cannot overlap an open reader.
                                if (TableName == "delstory") // tabella di servizio delle operazioni di accorpamento
                                {
                                    List<Dictionary<string,string>> listelements=new List<Dictionary<string, string>>();
                                    cmd.CommandText= @"select tabella, codice, riga_id as rowid, coalesce(accorpato_su,'') as accorpato_su, userid  from delstory_memory;";
                                    using (var readerd = await cmd.ExecuteReaderAsync())
                                    {
                                        while (await readerd.ReadAsync())
                                        {                                        
                                            listelements.Add(new Dictionary<string, string>(){{"tabella",readerd.GetString(0)},{"codice",readerd.GetString(1)},{"rowid",readerd.GetString(2)},{"accorpato_su",readerd.GetString(3)},{"userid",readerd.GetString(4)}});
                                        }
                                        await readerd.CloseAsync();
                                    }
                                    foreach(var element in listelements)
                                    {
                                        // accorpa_pb entries apply only when their codice is an
                                        // in-payload duplicate code. In each listed cart_*_memory
                                        // table that currently exists, pb_code equal to rowid is
                                        // re-pointed to accorpato_su, and data_upd and time_last
                                        // are stamped with the current Europe/Rome local time.
                                        if (element["tabella"] == "accorpa_pb")
                                        {
                                            if(!codesduplicated.ContainsKey(element["codice"]))
                                                continue;
                                            // CommandText is reset so the checks below can append
                                            // statements. If no table exists it stays empty, and
                                            // the entry is skipped.
                                            cmd.CommandText = "";
                                            if(connection.checkTableExists("cart_terap_memory")){
                                                cmd.CommandText=$@"UPDATE cart_terap_memory    SET pb_code = @accorpato_su, data_upd = now()::timestamptz AT TIME ZONE 'Europe/Rome', time_last = now()::timestamptz AT TIME ZONE 'Europe/Rome' WHERE codice = @codice AND pb_code = @rowid;";
                                            }
                                            if(connection.checkTableExists("cart_accert_memory")){
                                                cmd.CommandText+=$@"UPDATE cart_accert_memory   SET pb_code = @accorpato_su, data_upd = now()::timestamptz AT TIME ZONE 'Europe/Rome', time_last = now()::timestamptz AT TIME ZONE 'Europe/Rome' WHERE codice = @codice AND pb_code = @rowid;";
                                            }
                                            if(connection.checkTableExists("cart_certif_memory")){
                                                cmd.CommandText+=$@"UPDATE cart_certif_memory   SET pb_code = @accorpato_su, data_upd = now()::timestamptz AT TIME ZONE 'Europe/Rome', time_last = now()::timestamptz AT TIME ZONE 'Europe/Rome' WHERE codice = @codice AND pb_code = @rowid;";
                                            }
                                            if(connection.checkTableExists("cart_riabil_memory")){
                                                cmd.CommandText+=$@"UPDATE cart_riabil_memory   SET pb_code = @accorpato_su, data_upd = now()::timestamptz AT TIME ZONE 'Europe/Rome', time_last = now()::timestamptz AT TIME ZONE 'Europe/Rome' WHERE codice = @codice AND pb_code = @rowid;";
                                            }
                                            if(connection.checkTableExists("cart_consig_memory")){
                                                cmd.CommandText+=$@"UPDATE cart_consig_memory   SET pb_code = @accorpato_su, data_upd = now()::timestamptz AT TIME ZONE 'Europe/Rome', time_last = now()::timestamptz AT TIME ZONE 'Europe/Rome' WHERE codice = @codice AND pb_code = @rowid;";
                                            }
                                            if(connection.checkTableExists("cart_descriz_memory")){
                                                cmd.CommandText+=$@"UPDATE cart_descriz_memory  SET pb_code = @accorpato_su, data_upd = now()::timestamptz AT TIME ZONE 'Europe/Rome', time_last = now()::timestamptz AT TIME ZONE 'Europe/Rome' WHERE codice = @codice AND pb_code = @rowid;";
                                            }
                                            if(connection.checkTableExists("cart_problemi_memory")){
                                                cmd.CommandText+=$@"UPDATE cart_problemi_memory SET pb_code = @accorpato_su, data_upd = now()::timestamptz AT TIME ZONE 'Europe/Rome', time_last = now()::timestamptz AT TIME ZONE 'Europe/Rome' WHERE codice = @codice AND pb_code = @rowid;";
                                            }
                                            if(string.IsNullOrWhiteSpace(cmd.CommandText))
                                                continue;
                                            // One parameter set serves all the appended UPDATE
                                            // statements, which run in a single call.
                                            AddUntypedParameter(cmd, "accorpato_su", element["accorpato_su"]);
                                            AddUntypedParameter(cmd, "codice", element["codice"]);
                                            AddUntypedParameter(cmd, "rowid", element["rowid"]);
                                            await cmd.ExecuteNonQueryAsync();
                                            cmd.Parameters.Clear();
                                            continue;

                                        }
                                        // Entries other than accorpa_pazienti queue a delete when
                                        // their codice is a kept code of an in-payload merge and
                                        // their table is in the sync list. For example, entry
                                        // (cart_terap, A, 17) with table keys [k0, k1] queues a
                                        // delete from cart_terap_memory where k0 = A and k1 = 17.
                                        if (element["tabella"] != "accorpa_pazienti")
                                        {
                                            var tableKeys = mw.get_Table_Keys(element["tabella"]);
                                            if (codesduplicated.ContainsValue(element["codice"]) && _query.Contains(element["tabella"]))
                                            {
                                                if(!temporaryTables.ContainsKey(element["tabella"]))
                                                    temporaryTables[element["tabella"]] = new List<(string Query, string Codice, string? RowId)>();
                                                var _cqry = $"delete from {element["tabella"]}_memory t where  {tableKeys[0]} = @codice";
                                                string? _rowid = null;
                                                // With a single-column key, only the first key is
                                                // matched and RowId stays null, so no rowid
                                                // parameter is bound on replay.
                                                if (tableKeys.Length >= 2)
                                                {
                                                    _cqry += $" and {tableKeys[1]} = @rowid;";
                                                    _rowid = element["rowid"];
                                                }
                                                else
                                                    _cqry += ";";
                                                temporaryTables[element["tabella"]].Add((_cqry, element["codice"], _rowid));
                                            }

                                        }
                                        
                                    }
                                }
                            }
                        }
                    }

                    // _res turns false on any differing or new row, so the table is reported
                    // identical only when both queries return nothing.
                    var _res = true;
                    // Joins the live table with the memory table on every key column and returns
                    // the pairs in which any compared column differs, aliased m_ and c_ so both
                    // sides can be read by name. A column that is NULL on either side makes its !=
                    // unknown, so that column alone does not select a row.
                    var diffFields = $"SELECT {string.Join(",", _column.Where(key=> key != null).Select(key=> $"m.{key} AS m_{key}"))} , {string.Join(",", _column.Where(key=> key != null).Select(key=> $"c.{key} AS c_{key}"))}  from {TableName} AS c JOIN {TableName}_memory m ON   {string.Join(" AND ",Keys.Select(key=> $"c.{key} = m.{key}"))} \r\n                                         WHERE  {string.Join(" OR ",_column.Where(key=> key != null).Select(key=> $"m.{key} != c.{key}"))};";
                    // Lists memory rows with no live counterpart on the keys, detected through the
                    // first key column being NULL after the LEFT JOIN.
                    var missing = $"select {string.Join(",",extractcolumn.Where(key=> key != null).Select(key=> $"m.{key}"))}  from {TableName}_memory m left join {TableName} as c on {string.Join(" AND ",Keys.Where(key => key != null).Select(key=> $"m.{key} = c.{key}"))}  WHERE c.{Keys[0]} IS NULL;";
                    cmd.CommandText= diffFields;
                    using (var reader = await cmd.ExecuteReaderAsync())
                    {
                        while(reader.Read())
                        {
                            _res = false;
                            LogError($"Different records on {TableName} key: {string.Join(",",Keys.Where(key => key != null).Select(key=> reader[$"m_{key}"].ToString()))}");
                            // Every column of a reported pair is logged, compared by ToString
                            // text: differing ones show both values, and equal ones show a single
                            // value.
                            foreach(var c in _column)
                            {
                                var m = reader[$"m_{c}"];
                                var cm = reader[$"c_{c}"];
                                if(m.ToString() != cm.ToString())
                                {
                                    LogDebug($"differente field {TableName}_memory, column {c} : '{m}'");
                                    LogDebug($"differente field {TableName}       , column {c} : '{cm}'");
                                }
                                else
                                    LogDebug($"column {c} : '{m}'");
                            }
                        }
                        reader.Close();
                    }
                    cmd.CommandText = missing;
                    using (var reader = await cmd.ExecuteReaderAsync())
                    {
                        while(reader.Read())
                        {
                            _res = false;
                            // Values are read by position, in the same order as extractcolumn,
                            // which built the SELECT list.
                            var i = 0;
                            LogError($"New records on {TableName} key: {string.Join(",",Keys.Where(key => key != null).Select(key=> reader[key].ToString()))}");
                            foreach(var c in extractcolumn)
                            {
                                var m = reader[i++];
                                LogDebug($"{TableName}_memory, column {c} : '{m}'");
                            }
                        }
                        reader.Close();
                    }
                    // The memory copy is truncated after its comparison, and this covers pazienti
                    // and nos_002 only when they appear in the sync list.
                    cmd.CommandText = $"truncate table {TableName}_memory";
                    await cmd.ExecuteNonQueryAsync();
                    if(_res)
                        LogDebug($"Tables: {TableName} identicals");
                }
                // Commits only when the transaction was opened by this method.
                if(trans!=null)
                    await trans.CommitAsync();

                // CountDupPatOnMem counts in-payload duplicate codes, and CountDupPatBetweenDB
                // counts incoming codes matched to existing patients.
                responsebox.Parameters["CountDupPatOnMem"] = codesduplicated.Count.ToString();
                responsebox.Parameters["CountDupPatBetweenDB"]     = codesduplicates.Count.ToString();
                
                LogWarning("Check_patients", now, box, responsebox);

            }
            catch (Exception e)
            {
                LogMultiLineError("check_patients", e.Message, "", string.Concat(e.StackTrace.ToString(), e.Data?.ToString(), e.ToString()));
                
                // Rolls back only a transaction opened here, and only while its connection is
                // still open. Each requested code is then logged before the exception is rethrown.
                if (trans != null && trans.Connection.State == ConnectionState.Open)
                    await trans.RollbackAsync();
                foreach (var code in box.Codes.Keys)
                {
                    LogError($"Error checking patient: {code}");
                }
                
                
                throw e;
            }

            return responsebox;
        }

        /// <summary>
        /// Sends the string with NpgsqlDbType.Unknown, that is as text without a declared type, so
        /// PostgreSQL resolves the type from the column or expression it is compared with.
        /// </summary>
        private static void AddUntypedParameter(NpgsqlCommand cmd, string name, string value)
        {
            cmd.Parameters.Add(new NpgsqlParameter(name, NpgsqlDbType.Unknown) { Value = value });
        }
}
