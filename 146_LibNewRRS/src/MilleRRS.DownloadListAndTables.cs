/*
 * Serves three RRS operations over the class's Npgsql connection: exporting a filtered patient
 * list, exporting chosen rows of a table, and comparing uploaded table rows with the local table.
 * Each operation reads its inputs from the Parameters, Codes and Data maps of an incoming Box and
 * runs inside a transaction on that shared connection. Results go into a new Box, with PostgreSQL
 * COPY output read into a ByteString under Data. emit_table checks caller-supplied column and
 * ordering text against the column list from MillewinDB before putting it into the COPY statement.
 * On error each operation rolls back, logs the SQL built so far and rethrows.
 */
using CSharpVitamins;
using Google.Protobuf;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NewRRS;
using Npgsql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO.Compression;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading.Tasks;


public partial class MilleRRS : RRS
{
    /// <summary>
    /// Builds a patient list query from the filters in b.Parameters and returns its rows as a
    /// binary COPY stream in Data["list_patients"], with Parameters["table"] set to
    /// "patients_list". The keys cognome, nome, codice_fiscale, H12 and pa_medi are read with the
    /// indexer, and pa_medi can be filled from CodiceFiscale first. LP is optional and defaults to
    /// "NO". Both query shapes stop at 100000 rows and skip patients with a decesso value.
    /// </summary>
    public async override Task<NewRRS.Box> get_download_patients_list(NewRRS.Box b)
    {
        Box return_value = new Box();
        string table = "";
        string sSql = "";
        // start is passed to LogWarning at the end so the log can report how long the call took.
        DateTime start = DateTime.Now;

        // recupero valori dal box
        if (b.Parameters.ContainsKey("CodiceFiscale"))
        {
            // When CodiceFiscale is present, the id returned by GetMgCode goes back to the caller
            // as userid and also overwrites pa_medi, so every later query filters by that id and
            // not by any pa_medi the caller sent.
            LibNewRRS.Asso a = LibNewRRS.Asso.GetIstance(get_logger());
            return_value.Parameters["userid"] = a.GetMgCode(b.Parameters["CodiceFiscale"]);
            b.Parameters["pa_medi"] = return_value.Parameters["userid"];
        }

        // Recuperare impostazione opzione rete_autorizza_non_registrati DA user_opzioni
        // Se impostato a 1 allora non filtra sulle autorizzazioni
        string rete_autorizza_non_registrati = "1";
        // The flag keeps its default of "1", which means no authorization filter, unless the
        // global setting is something other than "0". A missing user_opzioni row makes
        // ExecuteScalarAsync return null, so the flag becomes "0". COALESCE also turns a NULL
        // valore into '0', and either way the EXISTS filter is added later.
        if (NewRRS.Settings.@global.NEWRRS_RETE_AUTORIZZA_NON_REGISTRATI != "0")
        {
            try
            {
                // This query runs before either transaction below is opened on the connection, so
                // it is not part of them.
                using (NpgsqlCommand cmd = new NpgsqlCommand(
                "SELECT COALESCE(valore, '0') FROM user_opzioni WHERE userid = @userid and opzione = 'rete_autorizza_non_registrati' LIMIT 1", connection))
                {
                    cmd.Parameters.AddWithValue("userid", b.Parameters["pa_medi"]);

                    var value = await cmd.ExecuteScalarAsync();
                    rete_autorizza_non_registrati = value?.ToString() ?? "0";
                }
            }
            catch (Exception ex)
            {
                LogMultiLineError($"get_download_patients_list: retrieve flag rete_autorizza_non_registrati", ex.Message, sSql, ex.StackTrace.ToString());
                throw ex;
            }
        }

        // The presence of users_accessi_pubblici picks the query shape. With it, the doctor's
        // network is every user sharing an accesso_pubblico row with pa_medi. Without it, the else
        // branch matches users on their own accesso_pubblico column.
        table = "users_accessi_pubblici";
        if (Tools.checkTableExists(connection, table))
        {
            // carichiamo le autorizzazioni del mg
            using (NpgsqlTransaction transaction = connection.BeginTransaction())
            {
                try
                {
                    string strCognome = b.Parameters["cognome"];
                    string strNome = b.Parameters["nome"];
                    // Single quotes are doubled because codice_fiscale and pa_medi are placed
                    // inside quoted SQL literals in the strings built below.
                    string strCodice_Fiscale = b.Parameters["codice_fiscale"]?.Replace("'", "''");
                    string strMedico_prescrivente = b.Parameters["pa_medi"]?.Replace("'", "''");

                    string strLP = "NO";
                    if (b.Parameters.ContainsKey("LP"))
                    {
                        strLP = b.Parameters["LP"];
                    }

                    string strH12 = b.Parameters["H12"];
                    string strWhere = "";

                    // When the abilitazione column exists, both the privacy subquery and the
                    // network filter count only those network members whose abilitazione is '0'.
                    // Otherwise every member sharing an accesso_pubblico counts.
                    if (Tools.CheckColumnExists(connection, table, "abilitazione"))
                    {
                        // The privacy column is chosen in order. It is '1' if the consenso_aft row
                        // has attivata '0'. It is '-1' if the network's tipo_rete is '2' and there
                        // is no consenso_aft value. It is '4' if consenso_aft is active. Otherwise
                        // it is the highest active level: titolare '1', collaboratori '2', esterni
                        // '3', or '0' when there is none. Example: active titolare and esterni
                        // rows, no consenso_aft row and tipo_rete '1' give '3'.
                        sSql = $@"SELECT  
                                                                  CASE 
                                                                  WHEN au_aft.attivata = '0' THEN '1' 
                                                                  WHEN ( 
                                                                  SELECT ap.tipo_rete FROM users_accessi_pubblici AS apMiei, users_accessi_pubblici AS apAltri, accessi_pubblici AS ap 
                                                                  WHERE apMiei.userid='{strMedico_prescrivente}' AND 
                                                                  apMiei.accesso_pubblico = apAltri.accesso_pubblico AND 
                                                                  apMiei.accesso_pubblico = ap.accesso_pubblico AND 
                                                                  apAltri.abilitazione = '0' AND
                                                                  apAltri.userid = nos_002.pa_medi LIMIT 1 
                                                                  ) 
                                                                  = '2'AND COALESCE(au_aft.attivata,'') = '' THEN '-1' 
                                                                  WHEN au_aft.attivata = '1' THEN '4' 
                                                                  ELSE COALESCE((SELECT MAX(CASE WHEN au.tipo IS NULL THEN '0' 
                                                                  WHEN au.tipo = 'titolare' THEN '1' 
                                                                  WHEN au.tipo = 'collaboratori' THEN '2' 
                                                                  WHEN au.tipo = 'esterni' THEN '3' END) au_livello 
                                                                  FROM autorizzazioni au 
                                                                  WHERE au.attivata = '1' 
                                                                  AND au.tipo IN ('collaboratori', 'esterni', 'titolare') 
                                                                  AND pazienti.codice = au.codice), '0')END as privacy,          
                                                                  LEFT(pazienti.cognome  || ' ' || pazienti.nome, 50) as nominativo,  to_char(pazienti.nascita, 'dd/mm/yyyy') as nascita, 
                                                                  COALESCE(pazienti.codice_fiscale,''), trim(left( string(altroUser.cognomeuser,' ',altroUser.nomeuser), 25 )) as titolare, pazienti.codice, altroUser.userid, 
                                                                  coalesce ( to_char(nos_002.pa_drevoca  , 'dd/mm/yyyy'), '') as revoca
                                                        FROM 
                                                        users AS altroUser 
                                                        JOIN (nos_002 JOIN pazienti ON nos_002.codice = pazienti.codice) ON nos_002.pa_medi = altroUser.userid 
                                                        LEFT OUTER JOIN autorizzazioni au_aft ON nos_002.codice = au_aft.codice  AND au_aft.tipo = 'consenso_aft'
                                                        WHERE ";
                        // The ANY( subquery is left open on purpose; both H12 branches below
                        // append the closing parenthesis.
                        strWhere = $@" nos_002.pa_medi = ANY( SELECT apAltri.userid FROM users_accessi_pubblici AS apMiei, users_accessi_pubblici AS apAltri WHERE apMiei.userid='{strMedico_prescrivente}' AND apMiei.accesso_pubblico = apAltri.accesso_pubblico AND apAltri.abilitazione = '0'";
                    }
                    else
                    {
                        sSql = $@"SELECT  
                                                  CASE 
                                                  WHEN au_aft.attivata = '0' THEN '1' 
                                                  WHEN ( 
                                                  SELECT ap.tipo_rete FROM users_accessi_pubblici AS apMiei, users_accessi_pubblici AS apAltri, accessi_pubblici AS ap 
                                                  WHERE apMiei.userid='{strMedico_prescrivente}' AND 
                                                  apMiei.accesso_pubblico = apAltri.accesso_pubblico AND 
                                                  apMiei.accesso_pubblico = ap.accesso_pubblico AND 
                                                  apAltri.userid = nos_002.pa_medi LIMIT 1 
                                                  ) 
                                                  = '2'AND COALESCE(au_aft.attivata,'') = '' THEN '-1' 
                                                  WHEN au_aft.attivata = '1' THEN '4' 
                                                  ELSE COALESCE((SELECT MAX(CASE WHEN au.tipo IS NULL THEN '0' 
                                                  WHEN au.tipo = 'titolare' THEN '1' 
                                                  WHEN au.tipo = 'collaboratori' THEN '2' 
                                                  WHEN au.tipo = 'esterni' THEN '3' END) au_livello 
                                                  FROM autorizzazioni au 
                                                  WHERE au.attivata = '1' 
                                                  AND au.tipo IN ('collaboratori', 'esterni', 'titolare') 
                                                  AND pazienti.codice = au.codice), '0')END as privacy,          
                                                  LEFT(pazienti.cognome  || ' ' || pazienti.nome, 50) as nominativo,  to_char(pazienti.nascita, 'dd/mm/yyyy') as nascita, 
                                                  COALESCE(pazienti.codice_fiscale,''), trim(left( string(altroUser.cognomeuser,' ',altroUser.nomeuser), 25 )) as titolare, pazienti.codice, altroUser.userid, 
                                                  coalesce ( to_char(nos_002.pa_drevoca  , 'dd/mm/yyyy'), '') as revoca
                                        FROM 
                                        users AS altroUser 
                                        JOIN (nos_002 JOIN pazienti ON nos_002.codice = pazienti.codice) ON nos_002.pa_medi = altroUser.userid 
                                        LEFT OUTER JOIN autorizzazioni au_aft ON nos_002.codice = au_aft.codice  AND au_aft.tipo = 'consenso_aft'
                                        WHERE ";
                        strWhere = $@" nos_002.pa_medi = ANY( SELECT apAltri.userid FROM users_accessi_pubblici AS apMiei, users_accessi_pubblici AS apAltri WHERE apMiei.userid='{strMedico_prescrivente}' AND apMiei.accesso_pubblico = apAltri.accesso_pubblico";
                    }

                    // Unless H12 is exactly "YES" or "SI" (case-sensitive, unlike LP), patients of
                    // the requesting doctor are excluded. Both branches close the ANY( subquery.
                    if (strH12 != "YES" && strH12 != "SI")
                    {
                        strWhere += $" AND apAltri.userid <> '{strMedico_prescrivente}') ";
                    }
                    else
                    {
                        strWhere += ") ";
                    }

                    // LP is compared after ToUpper, so "si" also counts. Without it, only patients
                    // with pa_convenzione 'S' or 'E' are listed.
                    if (strLP.ToUpper() != "YES" && strLP.ToUpper() != "SI")
                    {
                        strWhere += " AND pazienti.pa_convenzione in ('S', 'E') ";
                    }

                    // Surname and name are prefix matches against the upper-cased column. For
                    // example, "ROS" adds LIKE 'ROS%'.
                    if (!string.IsNullOrEmpty(strCognome))
                    {
                        strCognome = strCognome.Replace("'", "''");
                        strWhere = strWhere + "AND upper(pazienti.cognome) like '" + strCognome + "%' ";
                    }

                    if (!string.IsNullOrEmpty(strNome))
                    {
                        strNome = strNome.Replace("'", "''");
                        strWhere = strWhere + "AND upper(pazienti.nome) like '" + strNome + "%' ";
                    }

                    if (!string.IsNullOrEmpty(strCodice_Fiscale))
                    {
                        // A single codice_fiscale is a prefix match. A comma-separated value
                        // becomes an exact IN list: "AAA,BBB" gives IN( 'AAA','BBB' ). The parts
                        // are not trimmed, so any spaces around them become part of each literal.
                        if (!strCodice_Fiscale.Contains(",")) 
                        {
                            strWhere = strWhere + "AND pazienti.codice_fiscale like '" + strCodice_Fiscale + "%' ";
                        }
                        else
                        {
                            List<string> splittedCodes = strCodice_Fiscale.Split(',').ToList();
                            string newStrCodiceFiscale = string.Join(",", splittedCodes.Select(code => $"'{code}'"));
                            strWhere = strWhere + "AND pazienti.codice_fiscale IN( " + newStrCodiceFiscale + " )";
                        }
                            
                    }

                    // Filtro aggiuntivo: se non si richiedono tutti i pazienti, filtra per record con autorizzazioni
                    if (rete_autorizza_non_registrati != "1")
                    {
                        // Keeps only patients with at least one active authorization of the listed
                        // types, and here consenso_aft also counts.
                        strWhere += @" AND EXISTS (
                                    SELECT 1 
                                    FROM autorizzazioni au_chk
                                    WHERE au_chk.codice = pazienti.codice 
                                    AND au_chk.attivata = '1'
                                    AND au_chk.tipo IN ('titolare', 'collaboratori', 'esterni', 'consenso_aft')
                                 )";
                    }

                    // strWhere starts with the network condition and no leading AND, so it follows
                    // the WHERE that ends sSql directly.
                    sSql = sSql + strWhere + " AND pazienti.decesso IS NULL LIMIT 100000";
                    table = "patients_list";

                    // prepariamo la query di copy
                    var sql_copy = "COPY (" + sSql + ") TO STDOUT BINARY";
                    using (var outStream = await connection.BeginRawBinaryCopyAsync(sql_copy))
                    {
                        return_value.Parameters["table"] = table;
                        // ByteString.FromStream reads the whole copy stream into memory while the
                        // stream is still open, inside the using block.
                        return_value.Data["list_patients"] = ByteString.FromStream(outStream);
                    }

                    // Commit happens only after the copy stream is disposed, because the
                    // connection cannot run another command while a COPY is in progress.
                    await transaction.CommitAsync();
                    LogWarning($"get_list_patients AFT", start, b, return_value);
                }
                catch (Exception ex)
                {
                    // Rollback comes before logging. sSql holds whatever query text had been built
                    // when the failure happened.
                    await transaction.RollbackAsync();
                    LogMultiLineError($"get_list_patients AFT", ex.Message, sSql, ex.StackTrace.ToString());
                    throw ex;
                }
            }
        }
        else  // Chiamata per MilleRRS effettuata su DB sulla rete
        {

            // Same inputs as the branch above, but the network comes from users.accesso_pubblico
            // through a self-join on users.
            using (NpgsqlTransaction transaction = connection.BeginTransaction())
            {
                try
                {
                    string strCognome = b.Parameters["cognome"];
                    string strNome = b.Parameters["nome"];
                    string strCodice_Fiscale = b.Parameters["codice_fiscale"]?.Replace("'", "''");
                    string strMedico_prescrivente = b.Parameters["pa_medi"]?.Replace("'", "''");

                    string strLP = "NO";
                    if (b.Parameters.ContainsKey("LP"))
                    {
                        strLP = b.Parameters["LP"];
                    }

                    string strH12 = b.Parameters["H12"];
                    // u is the patient's doctor and u1 is any user in the same accesso_pubblico
                    // group, where both being NULL also counts as a match. The LEFT JOIN to active
                    // authorizations can repeat a patient, so the later GROUP BY folds those rows
                    // together and MAX keeps the highest level, e.g. '1' and '2' give '2'.
                    sSql = "SELECT MAX(CASE WHEN au.tipo IS NULL THEN '0' WHEN au.tipo = 'titolare' then '1' WHEN au.tipo = 'collaboratori' then '2' when au.tipo = 'esterni' then '3' end) AS privacy, \r\n                        LEFT(p.cognome  || ' ' || p.nome, 50) as nominativo,  to_char(p.nascita, 'dd/mm/yyyy') as nascita, \r\n                        COALESCE(p.codice_fiscale,''), trim(left( string(u.cognomeuser,' ',u.nomeuser), 25 )) as titolare, p.codice, u.userid, \r\n                        coalesce ( to_char(n.pa_drevoca  , 'dd/mm/yyyy'), '') as revoca  \r\n                        FROM nos_002 n\r\n                        JOIN pazienti p USING(codice) \r\n                        JOIN users u on n.pa_medi = u.userid \r\n                        JOIN users u1 on u.accesso_pubblico = u1.accesso_pubblico or (u.accesso_pubblico is null and u1.accesso_pubblico is null) \r\n                        LEFT OUTER JOIN autorizzazioni au on n.codice = au.codice and au.attivata = '1' AND au.tipo in ('collaboratori', 'esterni', 'titolare') ";

                    string strWhere = "";

                    // Without H12 "YES"/"SI", rows where the patient's doctor is the requester (u
                    // equal to u1) are dropped.
                    if (strH12 != "YES" && strH12 != "SI")
                    {
                        strWhere += " AND u.userid <> u1.userid ";
                    }

                    if (strLP.ToUpper() != "YES" && strLP.ToUpper() != "SI")
                    {
                        strWhere += " AND p.pa_convenzione in ('S', 'E') ";
                    }

                    if (!string.IsNullOrEmpty(strCognome))
                    {
                        strCognome = strCognome.Replace("'", "''");
                        strWhere = strWhere + "AND upper(p.cognome) like '" + strCognome + "%' ";
                    }

                    if (!string.IsNullOrEmpty(strNome))
                    {
                        strNome = strNome.Replace("'", "''");
                        strWhere = strWhere + "AND upper(p.nome) like '" + strNome + "%' ";
                    }

                    if (!string.IsNullOrEmpty(strCodice_Fiscale))
                    {
                        if (!strCodice_Fiscale.Contains(","))
                        {
                            strWhere = strWhere + "AND p.codice_fiscale like '" + strCodice_Fiscale + "%' ";
                        }
                        else
                        {
                            List<string> splittedCodes = strCodice_Fiscale.Split(',').ToList();
                            string newStrCodiceFiscale = string.Join(",", splittedCodes.Select(code => $"'{code}'"));
                            strWhere = strWhere + "AND p.codice_fiscale IN( " + newStrCodiceFiscale + " )";
                        }
                    }

                    // The requester is tied to u1 only when pa_medi is non-empty. When it is
                    // empty, u1 ranges over every matching user, and GROUP BY folds the repeated
                    // rows.
                    if (!string.IsNullOrEmpty(strMedico_prescrivente))
                    {
                        strWhere = strWhere + "AND u1.userid = '" + strMedico_prescrivente + "' ";
                    }

                    // Filtro aggiuntivo: se non si richiedono tutti i pazienti, filtra per record con autorizzazioni
                    if (rete_autorizza_non_registrati != "1")
                    {
                        strWhere += @" AND EXISTS (
                                    SELECT 1 
                                    FROM autorizzazioni au_chk
                                    WHERE au_chk.codice = p.codice 
                                    AND au_chk.attivata = '1'
                                    AND au_chk.tipo IN ('titolare', 'collaboratori', 'esterni', 'consenso_aft')
                                 )";
                    }

                    // Each strWhere part begins with AND, so it is placed after WHERE p.decesso IS
                    // NULL. An empty strWhere leaves only the decesso test before GROUP BY.
                    sSql = sSql + $" WHERE p.decesso IS NULL {strWhere}group by p.codice, p.cognome, p.nome, p.codice_fiscale, p.nascita, u.userid, u.nomeuser, u.cognomeuser, u.ut_cf, p.pa_convenzione, n.pa_drevoca, p.decesso LIMIT 100000";

                    table = "patients_list";
                    // prepariamo la query di copy
                    var sql_copy = "COPY (" + sSql + ") TO STDOUT BINARY";
                    using (var outStream = await connection.BeginRawBinaryCopyAsync(sql_copy))
                    {
                        return_value.Parameters["table"] = table;
                        return_value.Data["list_patients"] = ByteString.FromStream(outStream);
                    }

                    await transaction.CommitAsync();
                    LogWarning($"get_list_patients", start, b, return_value);
                }
                catch (Exception ex)
                {
                    await transaction.RollbackAsync();
                    LogMultiLineError($"get_list_patients NETWORK", ex.Message, sSql, ex.StackTrace.ToString());
                    throw ex;
                }
            }
        }

        return return_value;
    }

    /// <summary>
    /// Exports rows of b.Parameters["table"] whose key values come from b.Codes. By default the
    /// rows go out as binary COPY in Data[table]. When a CSV parameter is present, they go out as
    /// text lines in Codes. The transaction is repeatable-read and read-only, so every statement
    /// sees one snapshot.
    /// </summary>
    public async override Task<NewRRS.Box> emit_table(NewRRS.Box b)
    {
        Box return_value = new Box();
        string table = "";
        string sql_copy = "";
        DateTime start = DateTime.Now;

        using (NpgsqlTransaction transaction = await connection.BeginTransactionAsync(IsolationLevel.RepeatableRead))
        {

            try
            {
                using (var cmd = connection.CreateCommand())
                {
                    cmd.Transaction = transaction;
                    // SET TRANSACTION READ ONLY must run before any query in the transaction,
                    // which is why it comes before the COPY.
                    cmd.CommandText = "SET TRANSACTION READ ONLY;";
                    await cmd.ExecuteNonQueryAsync();
                }

                table = b.Parameters["table"];

                string keys = "";
                string order = "";

                MillewinDB DB = MillewinDB.GetIstance();

                // columns is a comma-separated list from MillewinDB. It is both the default select
                // list and the whitelist used to check orderby and columns.
                string columns = DB.get_DDL_Columns(table);
                string[] ListKeys = DB.get_Table_Keys(table);

                // For a single-key table, each Codes key becomes a quoted literal: "A1" and "B'2"
                // give 'A1','B''2'.
                if (ListKeys.Length == 1)
                {
                    keys = string.Join(",", b.Codes.Keys.Select(code => $"'{code.Replace("'", "''")}'")) ?? "";
                }
                else
                {
                    // For a composite key, each Codes value is the first key part and the Codes
                    // key is that value followed by the second part, which Substring cuts off. For
                    // example, Codes["P01R7"]="P01" gives ('P01' ,'R7').
                    keys = string.Join(",", b.Codes.Keys.Select(code => $"('{b.Codes[code].Replace("'", "''")}' ,'{code.Substring(b.Codes[code].Length).Replace("'", "''")}')")) ?? "";
                }

                // orderby is accepted only when every comma-separated term is a listed column,
                // optionally followed by ASC, DESC, NULLS, FIRST or LAST.
                if (b.Parameters.Keys.Contains("orderby"))
                {
                    if (!IsColumnOrdering(b.Parameters["orderby"], columns))
                    {
                        throw new ArgumentException($"emit_table: invalid orderby for table {table}");
                    }
                    order = "ORDER BY " + b.Parameters["orderby"];
                }

                if (b.Parameters.Keys.Contains("columns"))
                {
                    // Every name in the caller's columns list must appear in the table's column
                    // list, ignoring case and surrounding spaces; otherwise the call fails before
                    // any COPY.
                    if (!b.Parameters["columns"].Split(',').All(col => IsListedColumn(col, columns)))
                    {
                        throw new ArgumentException($"emit_table: invalid columns for table {table}");
                    }
                    // The key columns become a row constructor, so a two-key table produces WHERE
                    // (k1,k2) in ( ('P01' ,'R7'),... ).
                    sql_copy = string.Format("COPY (SELECT {0} FROM {1} WHERE ({2}) in ( {3} ) {4} ) TO STDOUT ", b.Parameters["columns"], table, string.Join(",", ListKeys), keys, order);
                }
                else
                {
                    sql_copy = string.Format("COPY (SELECT {0} FROM {1} WHERE ({2}) in ( {3} ) {4}) TO STDOUT ", columns, table, string.Join(",", ListKeys), keys, order);
                }
                // In CSV mode, COPY produces tab-separated text lines. Each line is stored whole
                // under its second field followed by its first. For example, "P01\tR7\t..." is
                // stored under "R7P01". Lines with equal keys overwrite each other, and a line
                // with no tab makes Split(...)[1] throw.
                if (b.Parameters.Keys.Contains("CSV"))
                {
                    string line = "";
                    using var reader = connection.BeginTextExport(sql_copy);
                    while ((line = reader.ReadLine()) != null)
                    {
                        return_value.Codes[line.Split('\t')[1] + line.Split('\t')[0]] = line;
                    }
                }
                else
                {
                    // sql_copy ends with a space, so appending "BINARY" produces TO STDOUT BINARY.
                    using (var outStream = await connection.BeginRawBinaryCopyAsync(sql_copy + "BINARY"))
                    {
                        return_value.Parameters["table"] = table;
                        return_value.Data[table] = ByteString.FromStream(outStream);
                    }
                }


                await transaction.CommitAsync();
                LogWarning($"emit_table " + b.Parameters["table"], start, b, return_value);
            }
            catch (Exception ex)
            {
                await transaction.RollbackAsync();
                LogMultiLineError($"emit_table", ex.Message, sql_copy, ex.StackTrace.ToString());
                throw ex;
            }
        }

        return return_value;
    }

    /// <summary>
    /// Compares trimmed names case-insensitively against the trimmed entries of the list, so "
    /// Codice" matches "codice".
    /// </summary>
    private static bool IsListedColumn(string name, string columns)
    {
        return columns.Split(',').Select(c => c.Trim()).Contains(name.Trim(), StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Splits orderby on commas, then splits each term on whitespace. The first word must be a
    /// listed column and every other word must be a modifier. For example, "cognome DESC NULLS
    /// LAST, nome" passes, while "cognome DESCENDING" fails. The modifiers' order and count are not
    /// checked.
    /// </summary>
    private static bool IsColumnOrdering(string orderby, string columns)
    {
        string[] modifiers = { "ASC", "DESC", "NULLS", "FIRST", "LAST" };
        foreach (string term in orderby.Split(','))
        {
            string[] words = term.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            // An empty term, as in a trailing comma like "nome,", returns false.
            if (words.Length == 0 || !IsListedColumn(words[0], columns))
                return false;
            if (!words.Skip(1).All(w => modifiers.Contains(w, StringComparer.OrdinalIgnoreCase)))
                return false;
        }
        return true;
    }


    /// <summary>
    /// Loads the rows sent in b.Data[table] into {table}_memory and compares them with the local
    /// table by key columns. It logs rows that differ and rows that are missing locally, then
    /// empties {table}_memory. The returned Box is empty, so the outcome exists only in the logs.
    /// </summary>
    public async override Task<NewRRS.Box> check_table(NewRRS.Box b)
    {
        Box return_value = new Box();

        DateTime start = DateTime.Now;
        bool identical_table = true;
        MillewinDB DB = MillewinDB.GetIstance();

        string table = b.Parameters["table"];

        using (NpgsqlTransaction transaction = connection.BeginTransaction())
        {
            try
            {
                // One command object is reused for every statement below by changing its
                // CommandText.
                NpgsqlCommand Command = GetNpgsqlCommand("");

                string sql;

                // The DDL from get_DDL_PostgresTemporary runs first so that {table}_memory exists
                // when the COPY below names it.
                string sql_create = DB.get_DDL_PostgresTemporary(table);
                Command.CommandText = sql_create;
                await Command.ExecuteNonQueryAsync();

                sql = $"COPY {table}_memory({DB.get_DDL_Columns(table)}) from  STDin BINARY";

                Command.CommandText = sql;
                // The upload goes through the raw binary copy stream. It has to be written and
                // disposed before the next command can run on the connection.
                using (NpgsqlRawCopyStream outStream = await connection.BeginRawBinaryCopyAsync(sql))
                {
                    await outStream.WriteAsync(b.Data[table].ToByteArray());
                }

                string columns = DB.get_DDL_Columns(table);

                // data_upd and time_last are left out of the comparison, whether they sit mid-list
                // or at the end. For example, "codice,data_upd,nome" becomes "codice,nome".
                columns = columns.Replace("data_upd,", "");
                columns = columns.Replace("time_last,", "");
                columns = columns.Replace(",data_upd", "");
                columns = columns.Replace(",time_last", "");

                string[] keys = DB.get_Table_Keys(table);
                string[] cols = columns.Split(',');
                // Joins local (c) and uploaded (m) rows on every key column and selects each
                // compared column twice, with m_ and c_ prefixes. IS DISTINCT FROM treats two
                // NULLs as equal, so only real differences are returned.
                Command.CommandText = $@"SELECT {string.Join(",", cols.Where(key => key != null).Select(key => $"m." + key + " AS m_" + key))} , {string.Join(",", cols.Where(key => key != null).Select(key => $"c." + key + " AS c_" + key))} from {table} AS c JOIN {table}_memory m ON   {string.Join(" AND ", keys.Select(key => $"c." + key + " = m." + key))} 
                                                    WHERE  {string.Join(" OR ", cols.Where(key => key != null).Select(key => $"m." + key + " IS DISTINCT FROM c." + key))};";

                using (DbDataReader reader = await Command.ExecuteReaderAsync())
                {
                    while (reader.Read())
                    {
                        identical_table = false;

                        // The key values are read through the m_ aliases, which works only while
                        // every key column is still in cols.
                        LogError($@"Different records on " + table + " key: " + string.Join(",", keys.Where(key => key != null).Select(key => $"{key}: '{reader["m_" + key]}'")));

                        foreach (var key in cols)
                        {
                            var m_value = reader["m_" + key];
                            var c_value = reader["c_" + key];
                            // This test compares text forms, so a NULL and an empty string both
                            // print as '' and are logged as equal, even though SQL reported the
                            // row.
                            if (m_value.ToString() != c_value.ToString())
                            {
                                LogDebug($"differente field {table}_memory, column {key} : '{m_value}'");
                                LogDebug($"differente field {table}       , column {key} : '{c_value}'");
                            }
                            else
                            {
                                LogDebug($"column {key} : '{m_value}'");
                            }
                        }
                    }
                }
                // Finds uploaded rows with no local match on the keys. A NULL in the first key
                // column on the c side shows that the left join found nothing.
                Command.CommandText = $@"select {string.Join(",", cols.Where(col => col != null).Select(col => $"m." + col))}  from {table}_memory m left join {table} as c on {string.Join(" AND ", keys.Where(key => key != null).Select(key => $"m." + key + " = c." + key))}  WHERE c.{keys[0]} IS NULL;";

                using (DbDataReader reader = await Command.ExecuteReaderAsync())
                {
                    while (reader.Read())
                    {
                        identical_table = false;

                        // The columns are selected as m.col without aliases, so the reader exposes
                        // them under the bare column name.
                        LogError($@"New records on " + table + " key: " + string.Join(",", keys.Where(key => key != null).Select(key => $"{key}: '{reader[key]}'")));

                        int i = 0;
                        foreach (var key in cols)
                        {
                            // The ordinal i follows cols in the same order as the select list, so
                            // each value is paired with its column name.
                            var record = reader[i++];
                            LogDebug($"{table}_memory, column {key} : '{record}'");
                        }
                    }
                }

                if (identical_table)
                {
                    LogInformation("Tables:  " + table + " are identicals!");
                }

                // Truncation happens inside the transaction, so after commit {table}_memory no
                // longer holds the uploaded rows.
                if (Tools.checkTableExists(connection, table + "_memory"))
                {
                    Command.CommandText = "TRUNCATE table " + table + "_memory";
                    await Command.ExecuteNonQueryAsync();
                }

                await transaction.CommitAsync();
                LogWarning($"Check_table " + b.Parameters["table"], start, b, return_value);
            }
            catch (Exception ex)
            {
                // The rollback also undoes the load into {table}_memory and any table the DDL
                // created in this transaction.
                await transaction.RollbackAsync();
                LogError($"Check_table:  " + ex.Message + " " + ex.StackTrace.ToString());
                throw ex;
            }
        }

        return return_value;
    }

}
