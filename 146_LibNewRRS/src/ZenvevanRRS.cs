/*
 * Server-side handlers of the partial MilleRRS class answer RRS requests against a PostgreSQL
 * database through Npgsql. Each takes a Box whose string Parameters carry the request, runs SQL on
 * the shared connection through GetNpgsqlCommand, and returns a new Box filled in Parameters or,
 * for network membership, in Codes. They cover the server clock and build version, users and their
 * network links, download rights, doctor removal, doctor lists and the sync id. Schema differences
 * are handled by probing tables and columns with Tools before a query is chosen. set_user_data and
 * delete_doctor run inside a transaction, and every handler logs failures with LogMultiLineError,
 * including the command text, then rethrows.
 */
using static NewRRS.MillewinDB;
using Newtonsoft.Json;
using NewRRS;
using System.Data;

using LibNewRRS;
using Npgsql;
using System.Globalization;
using System.Reflection;
using System.IO.Compression;
using System.Text.Json.Serialization;
using NpgsqlTypes;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Logging;
using System.Text;
using System.Collections.Generic;
using System.Collections.Concurrent;
using CSharpVitamins;
using Google.Protobuf;


#pragma warning disable CS8618
#pragma warning disable CS8600
#pragma warning disable CS8073


public partial class MilleRRS : RRS
{
    /// <summary>
    /// Runs the database function now_ts() and returns its time formatted to milliseconds, together
    /// with the Major and Minor parts of the executing assembly's version, so a caller gets the
    /// server clock and the build in one round trip.
    /// </summary>
    public override async Task<Box> now_ts(Box b)
    {
        Box return_value = new Box();
        NpgsqlCommand? command = null;
        string select = "SELECT now_ts();";

        try
        {
           
            // The using blocks dispose the command and the reader on every exit path. command is
            // declared outside the try so that the catch can still log its text.
            using (command = GetNpgsqlCommand(select))
            {
                using (NpgsqlDataReader reader = await command.ExecuteReaderAsync())
                {
                    // A select of a scalar function yields exactly one row, so a single read
                    // positions the reader on it.
                    await reader.ReadAsync();

                   // ToLocalTime shifts the value into the host's time zone, and the formatted
                   // string carries no offset. InvariantCulture keeps the separators fixed
                   // whatever the thread culture is.
                   DateTime value = reader.GetDateTime(0).ToLocalTime();
                    return_value.Parameters["now_ts"] = value.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                    // Example: assembly version 3.12 gives Major "3" and Minor "12".
                    return_value.Parameters["Major"] = Assembly.GetExecutingAssembly().GetName().Version.Major.ToString();
                    return_value.Parameters["Minor"] = Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString();

                    return return_value;
                }
            }

            

        }
        catch (Exception ex)
        {
            LogMultiLineError(nameof(now_ts), ex.Message, command?.CommandText!, ex.StackTrace!.ToString());
            throw ex;
        }

    }


    /// <summary>
    /// Lists every user that shares a public access network with pa_medi. The result is grouped by
    /// userid in Codes, and each value is a JSON array of UserInfo objects. The query text depends
    /// on which tables and columns exist, so the same method serves older and newer schemas.
    /// </summary>
    public override async Task<Box> get_user_netmed(Box b)
    {
        NpgsqlCommand? command = null;
        string select = string.Empty;

        Box return_value = new Box();
        try
        {
            string pa_medi = b.Parameters["pa_medi"];

            if (Tools.checkTableExists(connection, "users_accessi_pubblici"))
            {
                if (Tools.CheckColumnExists(connection, "users_accessi_pubblici", "abilitazione"))
                {
                    // The joins start from u2, the requested user, and take its memberships uap,
                    // then every membership us of the same accesso_pubblico and the users u behind
                    // them. The network columns and abilitazione come from uap, so they describe
                    // pa_medi's own membership. DISTINCT drops the repeats produced by the double
                    // self-join.
                    select = @"SELECT  DISTINCT  u.userid , uap.accesso_pubblico , ap.nome_rete , ap.tipo_rete , uap.abilitazione    FROM users u
                                                        JOIN users_accessi_pubblici us ON u.userid = us.userid
                                                        JOIN users_accessi_pubblici uap ON uap.accesso_pubblico = us.accesso_pubblico
                                                        JOIN users u2 ON uap.userid = u2.userid
                                                        join accessi_pubblici ap on uap.accesso_pubblico = ap.accesso_pubblico 
                                                        WHERE u2.userid = @pa_medi;";
                }
                else
                {
                    // This is the same join for schemas where users_accessi_pubblici has no
                    // abilitazione column. A constant '0' fills that slot, so the reader sees five
                    // columns in both cases.
                    select = @"SELECT  DISTINCT  u.userid , uap.accesso_pubblico , ap.nome_rete , ap.tipo_rete , '0' AS abilitazione    FROM users u
                                                            JOIN users_accessi_pubblici us ON u.userid = us.userid
                                                            JOIN users_accessi_pubblici uap ON uap.accesso_pubblico = us.accesso_pubblico
                                                            JOIN users u2 ON uap.userid = u2.userid
                                                            join accessi_pubblici ap on uap.accesso_pubblico = ap.accesso_pubblico 
                                                            WHERE u2.userid = @pa_medi;";
                }
            }
            else
            {
                // Without the link table, membership is the single accesso_pubblico column on
                // users. Users match when the values are equal or both NULL. The column is
                // selected twice, so nome_rete mirrors accesso_pubblico, and tipo_rete and
                // abilitazione are the constant '0'.
                select = "SELECT  u.userid , u.accesso_pubblico, u.accesso_pubblico, '0' AS tipo_rete , '0' AS abilitazione FROM users u  JOIN users u1 on u.accesso_pubblico = u1.accesso_pubblico or (u.accesso_pubblico is null and u1.accesso_pubblico is null) where u1.userid = @pa_medi;";
            }


            using (command = GetNpgsqlCommand(select))
            {
                // The user id is bound as a parameter rather than concatenated into the SQL text.
                command.Parameters.AddWithValue("@pa_medi",pa_medi);
                using (NpgsqlDataReader reader = await command.ExecuteReaderAsync())
                {
                    while (await reader.ReadAsync())
                    {
                        MillewinDB.UserInfo user_info = new MillewinDB.UserInfo();

                        // NULL columns become empty strings, so every UserInfo field gets a value.
                        // Column 0, the userid, serves as the grouping key below.
                        user_info.accesso_pubblico = reader.IsDBNull(1) ? "" : reader.GetString(1);
                        user_info.nome_rete = reader.IsDBNull(2) ? "" : reader.GetString(2);
                        user_info.tipo_rete = reader.IsDBNull(3) ? "" : reader.GetString(3);
                        user_info.abilitazione = reader.IsDBNull(4) ? "" : reader.GetString(4);

                        List<MillewinDB.UserInfo> user_List;

                        // Rows for the same userid are merged by deserializing the JSON already
                        // stored, appending the new entry and serializing again. Example: two rows
                        // for user A with networks X and Y end as Codes["A"] holding a two-element
                        // array.
                        if (return_value.Codes.Keys.Contains(reader.GetString(0)))
                        {
                            user_List = JsonConvert.DeserializeObject<List<MillewinDB.UserInfo>>(return_value.Codes[reader.GetString(0)])!;
                        }
                        else
                        {
                            user_List = new List<MillewinDB.UserInfo>();
                        }
                        user_List.Add(user_info!);
                        return_value.Codes[reader.GetString(0)] = JsonConvert.SerializeObject(user_List);

                    }
                    
                }

            }
            // When the query returns nothing, pa_medi still gets an entry holding an empty JSON
            // array, so the caller can rely on at least one key.
            if(return_value.Codes.Count == 0 )
            {
                return_value.Codes[pa_medi] = "[]";
            }

        }
        catch (Exception ex) { LogMultiLineError(nameof(get_user_netmed), ex.Message, command?.CommandText!, ex.StackTrace!.ToString()); throw ex; }


        return return_value;
    }

    /// <summary>
    /// Returns one users row as formatted strings. The row is located by pa_medi or, when
    /// CodiceFiscale is present, by the code that Asso resolves from it. The two lookups are
    /// chained rather than alternatives.
    /// </summary>
    public override async Task<Box> get_user_data(Box b)
    {
        NpgsqlCommand? command = null;
        Box return_value = new Box();

        try
        {
          if(b.Parameters.ContainsKey("CodiceFiscale"))
            {
                 // The resolved code is written into the reply as userid and back into the request
                 // as pa_medi. That is what makes the following pa_medi branch run for a request
                 // that sent only CodiceFiscale; a pa_medi sent alongside it is overwritten.
                 Asso TResyncSrv = Asso.GetIstance(get_logger());
                return_value.Parameters["userid"] = TResyncSrv.GetMgCode(b.Parameters["CodiceFiscale"]);
                b.Parameters["pa_medi"] = return_value.Parameters["userid"];
            }
            if (b.Parameters.ContainsKey("pa_medi"))
            {
                // If the users table is not reported present, the method returns an empty Box
                // without an error.
                if (Tools.checkTableExists(connection, "users"))
                {
                    string pa_medi = b.Parameters["pa_medi"];
                    // Text columns are wrapped in coalesce so that GetString receives '' instead
                    // of NULL. The five timestamp columns come first and are read with
                    // GetDateTime.
                    string select = @"select users.data_upd, users.time_last, users.datalog, users.datapass, users.time_accesso, coalesce(users.tipo_utente,''), users.userid, coalesce(users.nomeuser,''),  coalesce(users.cognomeuser,''), coalesce(users.codice_regionale,''), coalesce(users.indirizzo,''), coalesce(users.citta,''),
                                            coalesce(users.ut_cf, ''), coalesce(users.ut_usl, ''), coalesce(users.distretto_usl, ''), coalesce(users.nomepass, ''), coalesce(users.mw_attivazione, ''), coalesce(users.abilitazione,''), coalesce(users.parola,'')  from users where users.userid = @pa_medi";

                    using (command = GetNpgsqlCommand(select))
                    {
                        command.Parameters.AddWithValue("@pa_medi", pa_medi);
                        using (NpgsqlDataReader reader = await command.ExecuteReaderAsync())
                        {
                            // userid selects a single user, so only the first row is read. HasRows
                            // then tells a found user from a missing one.
                            await reader.ReadAsync();

                            if (reader.HasRows)
                            {
                                // Timestamps are formatted as yyyy-MM-dd HH:mm:ss.fff with
                                // InvariantCulture and without the local-time conversion that
                                // now_ts applies.
                                return_value.Parameters["data_upd"] = reader.GetDateTime(0).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture); ;
                                return_value.Parameters["time_last"] = reader.GetDateTime(1).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture); ;
                                return_value.Parameters["datalog"] = reader.GetDateTime(2).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture); ;
                                return_value.Parameters["datapass"] = reader.GetDateTime(3).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture); ;
                                return_value.Parameters["time_accesso"] = reader.GetDateTime(4).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
                                return_value.Parameters["tipo_utente"] = reader.GetString(5);
                                // The stored userid is returned under the key pa_medi, matching
                                // the request key.
                                return_value.Parameters["pa_medi"] = reader.GetString(6);
                                return_value.Parameters["nomeuser"] = reader.GetString(7);
                                return_value.Parameters["cognomeuser"] = reader.GetString(8);
                                return_value.Parameters["codice_regionale"] = reader.GetString(9);
                                return_value.Parameters["indirizzo"] = reader.GetString(10);
                                return_value.Parameters["citta"] = reader.GetString(11);
                                return_value.Parameters["ut_cf"] = reader.GetString(12);
                                return_value.Parameters["ut_usl"] = reader.GetString(13);
                                return_value.Parameters["distretto_usl"] = reader.GetString(14);
                                return_value.Parameters["nomepass"] = reader.GetString(15);
                                return_value.Parameters["mw_attivazione"] = reader.GetString(16);
                                return_value.Parameters["abilitazione"] = reader.GetString(17);
                                return_value.Parameters["parola"] = reader.GetString(18);
                            }
                            else
                            {
                                // A missing user is reported in the Error parameter rather than
                                // thrown, for example "0000123 not found".
                                return_value.Parameters["Error"] = pa_medi + " not found";
                            }
                        }
                    }
                }
            }
            else
            {
                // Reached only when neither key was supplied, since the CodiceFiscale branch
                // always sets pa_medi.
                throw new Exception("Missing parameters: pa_medi or CodiceFiscale");
            }
        }
        catch (Exception ex) { LogMultiLineError(nameof(get_user_data), ex.Message, command?.CommandText!, ex.StackTrace!.ToString()); throw ex; }


        return return_value;



    }

    /// <summary>
    /// Creates or updates a users row, or only the abilitazione flag of one network membership,
    /// inside one transaction on the shared connection. Every statement reuses one command bound to
    /// that transaction, and any exception rolls all of them back.
    /// </summary>
    public override async Task<Box> set_user_data(Box b)
    {
        Box return_value = new Box();

        // BeginTransaction needs an open connection, so the connection is opened here when it is
        // not already open.
        if(connection.State != ConnectionState.Open)
        {
            connection.Open();
        }

        using NpgsqlTransaction transaction = connection.BeginTransaction();
        using NpgsqlCommand command = GetNpgsqlCommand("", transaction);
        try
        {
            // Without pa_medi none of the branches run. The empty transaction is committed and an
            // empty Box is returned.
            if (b.Parameters.ContainsKey("pa_medi"))
            {
                // When both keys are present, only the membership flag changes and the users row
                // is not touched. rowsAffected is "0" when that userid/accesso_pubblico pair does
                // not exist.
                if (b.Parameters.ContainsKey("accesso_pubblico") && b.Parameters.ContainsKey("abilitazione"))
                {
                    // we must update only an aft
                    ResetCommand(command);
                    command.CommandText = @"UPDATE users_accessi_pubblici 
                                            SET abilitazione = @abilitazione  
                                            WHERE accesso_pubblico = @accesso_pubblico  
                                            AND userid = @userid;";
                    command.Parameters.AddWithValue("abilitazione", b.Parameters["abilitazione"]);
                    // accesso_pubblico is trimmed so that padding sent by the client does not stop
                    // the WHERE from matching. abilitazione and userid are bound as given.
                    command.Parameters.AddWithValue("accesso_pubblico", b.Parameters["accesso_pubblico"].Trim());
                    command.Parameters.AddWithValue("userid", b.Parameters["pa_medi"]);

                    int rowsAffected = await command.ExecuteNonQueryAsync();
                    return_value.Parameters["rowsAffected"] = rowsAffected.ToString();
                    _logger?.LogInformation($"Updated AFT enabled to '{b.Parameters["abilitazione"]}' of user: '{b.Parameters["pa_medi"]}' AFT: '{b.Parameters["accesso_pubblico"]}'");

                }
                else
                {
                    // Existence is tested by userid first. ut_cf is consulted only when no row has
                    // this userid.
                    ResetCommand(command);
                    command.CommandText = "SELECT data_upd FROM users WHERE userid = @userid";
                    command.Parameters.AddWithValue("userid", b.Parameters["pa_medi"]);

                    using NpgsqlDataReader reader = await command.ExecuteReaderAsync();
                    bool hasUserById = await reader.ReadAsync();
                    // The reader is closed before the command runs again, because an Npgsql
                    // connection carries only one open reader at a time.
                    await reader.CloseAsync();


                    if (!hasUserById)
                    {

                        // A row with the same ut_cf under a different userid counts as a conflict,
                        // so one fiscal code cannot be registered under two userids through this
                        // path.
                        ResetCommand(command);
                        command.CommandText = "SELECT userid FROM users WHERE ut_cf = @ut_cf";
                        command.Parameters.AddWithValue("ut_cf", b.Parameters["ut_cf"]);
                        using NpgsqlDataReader cfReader = await command.ExecuteReaderAsync();
                        if (!await cfReader.ReadAsync())
                        {
                            // USER NOT PRESENT
                            // insert the new user
                            
                            await cfReader.CloseAsync();
                            ResetCommand(command);
                            // The INSERT ... SELECT ... WHERE NOT EXISTS form adds the row only if
                            // no user with this userid has appeared since the check above. An
                            // insert that got there first therefore results in zero rows rather
                            // than a duplicate. provvisoria_pwd is always 'N' for new rows.
                            command.CommandText = @"
                                        INSERT INTO users(
                                            data_upd, time_last, datapass, datalog, time_accesso, userid, nomeuser, cognomeuser, 
                                            codice_regionale, indirizzo, citta, ut_cf, ut_usl, distretto_usl, nomepass, tipo_utente, 
                                            parola, provvisoria_pwd, mw_attivazione, abilitazione
                                        )
                                        SELECT @data_upd, @time_last, @datapass, @datalog, @time_accesso, @userid, @nomeuser, @cognomeuser, 
                                               @codice_regionale, @indirizzo, @citta, @ut_cf, @ut_usl, @distretto_usl, @nomepass, @tipo_utente, 
                                               @parola, 'N', @mw_attivazione, @abilitazione
                                        WHERE NOT EXISTS (
                                            SELECT 1 FROM users WHERE userid = @userid
                                        );";
                            // DateTime.Parse uses the current culture, so the five date strings
                            // must be in a form it accepts. A value that fails to parse throws,
                            // and the catch rolls the transaction back.
                            command.Parameters.AddWithValue("datalog", DateTime.Parse(b.Parameters["datalog"]));
                            command.Parameters.AddWithValue("time_accesso", DateTime.Parse(b.Parameters["time_accesso"]));
                            command.Parameters.AddWithValue("datapass", DateTime.Parse(b.Parameters["datapass"]));
                            command.Parameters.AddWithValue("time_last", DateTime.Parse(b.Parameters["time_last"]));
                            command.Parameters.AddWithValue("data_upd", DateTime.Parse(b.Parameters["data_upd"]));
                            command.Parameters.AddWithValue("userid", b.Parameters["pa_medi"]);
                            command.Parameters.AddWithValue("nomeuser", b.Parameters["nomeuser"]);
                            command.Parameters.AddWithValue("cognomeuser", b.Parameters["cognomeuser"]);
                            command.Parameters.AddWithValue("codice_regionale", b.Parameters["codice_regionale"]);
                            command.Parameters.AddWithValue("indirizzo", b.Parameters["indirizzo"]);
                            command.Parameters.AddWithValue("citta", b.Parameters["citta"]);
                            command.Parameters.AddWithValue("ut_cf", b.Parameters["ut_cf"]);
                            command.Parameters.AddWithValue("ut_usl", b.Parameters["ut_usl"]);
                            command.Parameters.AddWithValue("distretto_usl", b.Parameters["distretto_usl"]);
                            command.Parameters.AddWithValue("nomepass", b.Parameters["nomepass"]);
                            command.Parameters.AddWithValue("tipo_utente", b.Parameters["tipo_utente"]);
                            command.Parameters.AddWithValue("mw_attivazione", b.Parameters["mw_attivazione"]);
                            command.Parameters.AddWithValue("abilitazione", b.Parameters["abilitazione"]);
                            command.Parameters.AddWithValue("parola", b.Parameters["parola"]);

                            await command.ExecuteNonQueryAsync();

                        }
                        else
                        {
                            // The existing userid is captured before the reader closes so that it
                            // can go into the message.
                            string userId = cfReader.GetString(0);
                            await cfReader.CloseAsync();

                            // The conflict is logged and then thrown, which reaches the catch
                            // below and rolls back. Nothing has been written in this branch yet.
                            LogError($"set_user_data: Cannot insert a new user because another with the same ut_cf '{b.Parameters["ut_cf"]}' exists but with different local userid:{b.Parameters["pa_medi"]} remote userid:{userId}");
                            throw new Exception( $"set_user_data: Cannot insert a new user because another with the same ut_cf '{b.Parameters["ut_cf"]}' exists but with different local userid:{b.Parameters["pa_medi"]} remote userid:{userId}");


                        }
                    }
                    else
                    {
                        //update the doctor
                        // attivazione only if we have not other infos in db
                        var fieldsNew = new List<string> { "mw_attivazione", "abilitazione", "parola" };

                        ResetCommand(command);
                        // Builds SET mw_attivazione = (CASE WHEN c.mw_attivazione IS NULL THEN
                        // @param0 ELSE c.mw_attivazione END), and the same for abilitazione with
                        // @param1 and parola with @param2. These values are therefore filled only
                        // where the stored one is NULL.
                        command.CommandText = "UPDATE users AS c SET " +
                        string.Join(", ", fieldsNew.Select((key, i) =>
                        $"{key} = (CASE WHEN c.{key} IS NULL THEN @param{i} ELSE c.{key} END)")) +
                        " WHERE userid = @userid";

                        for (int i = 0; i < fieldsNew.Count; i++)
                        {
                            // Parameter names follow list order, so fieldsNew and the generated
                            // SQL stay in step.
                            command.Parameters.AddWithValue($"@param{i}", b.Parameters[fieldsNew[i]]);
                        }
                        command.Parameters.AddWithValue("@userid", b.Parameters["pa_medi"]);

                        await command.ExecuteNonQueryAsync();


                        // update anagrafica if data_upd > old data_upd
                        var fields = new List<string>
                        {
                            "codice_regionale",
                            "ut_usl",
                            "distretto_usl",
                            "ut_cf",
                            "indirizzo",
                            "citta",
                            "mw_attivazione",
                            "abilitazione"
                        };

                        ResetCommand(command);
                        // Builds SET codice_regionale = @col0, ut_usl = @col1 and so on up to
                        // abilitazione = @col7, plus time_last = now_ts(). It applies only when
                        // the stored data_upd is older than the incoming one; an equal or newer
                        // stored value leaves the row unchanged. mw_attivazione and abilitazione
                        // are in this list too, so a newer request overwrites them even after the
                        // NULL-only update above.
                        command.CommandText = "UPDATE users SET " +
                                              string.Join(", ", fields.Select((col, i) => $"{col} = @col{i}")) +
                                              ", time_last = now_ts() WHERE data_upd < @data_upd AND userid = @userid";

                        for (int i = 0; i < fields.Count; i++)
                        {
                            command.Parameters.AddWithValue($"@col{i}", b.Parameters[fields[i]]);
                        }

                        string? dt = b.Parameters["data_upd"]?.ToString();
                        // Unlike the insert path, this path uses TryParse and throws its own
                        // message, which still rolls the transaction back.
                        if (!DateTime.TryParse(dt, out DateTime dataUpd))
                            throw new InvalidOperationException("Valore data_upd non valido: " + dt);

                        // The parameter type is set explicitly to timestamp without time zone, so
                        // the comparison with data_upd uses that type instead of one inferred from
                        // the DateTime.
                        command.Parameters.AddWithValue("@data_upd", NpgsqlDbType.Timestamp, dataUpd);
                        command.Parameters.AddWithValue("@userid", b.Parameters["pa_medi"]);

                        await command.ExecuteNonQueryAsync();
                    }

                }
            }

            // The commit happens only after every statement of the chosen branch has succeeded.
            await transaction.CommitAsync();
        }
        catch (Exception ex) {

            // The rollback runs before logging, and the bare throw rethrows the original exception
            // with its stack trace.
            await transaction.RollbackAsync();
            LogMultiLineError(nameof(set_user_data), ex.Message, command?.CommandText!, ex.StackTrace?.ToString());
            throw; 
        
        }

        return return_value;
    }

    /// <summary>
    /// Decides whether the data of patient_code may be downloaded and returns result "ok",
    /// "privacy" or "unknown_doctor". "ok" is preset, so any path that does not change it grants
    /// the download.
    /// </summary>
    public override async Task<Box> check_doctor_download_rights(Box b)
    {
        NpgsqlCommand? command = null;
        string patient_code = b.Parameters["patient_code"];
        string pa_medi = b.Parameters["pa_medi"];


        Box return_value = new Box();
        return_value.Parameters["result"] = "ok";
        try
        {
            // is the requesting doctor titolare of this patient ?
            string select = @"SELECT MAX(CASE WHEN a.tipo= 'esterni' THEN  '3' ELSE CASE WHEN a.tipo = 'collaboratori' THEN '2' ELSE '1' END END)  from autorizzazioni a WHERE a.tipo IN('titolare','collaboratori','esterni') AND a.attivata = '1' AND a.codice = @patient_code;";

            // The query maps each active authorization of the patient to a code (titolare '1',
            // collaboratori '2', esterni '3') and takes the string MAX; pa_medi plays no part in
            // it. Example: active titolare and collaboratori rows give '2', only titolare rows
            // give '1', and no active rows give NULL.
            using (command = GetNpgsqlCommand(select))
            {
                command.Parameters.AddWithValue("@patient_code", patient_code);
                NpgsqlDataReader reader = await command.ExecuteReaderAsync();
                await reader.ReadAsync();

                // Only a maximum of '1', meaning nothing but titolare authorizations, yields
                // "privacy". A maximum of '2' or '3' leaves "ok".
                if (!reader.IsDBNull(0))
                {
                    if (reader.GetString(0) == "1")
                    {
                        // patient not in privacy
                        return_value.Parameters["result"] = "privacy";
                        return return_value;

                    }

                }
                else
                {

                    // With no active authorization, the first reader is closed and the same
                    // command is reused with cleared parameters to check whether pa_medi is known
                    // in users.
                    reader.Close();
                    command.CommandText = "select rrs_attivazione  from users where pa_medi = @pa_medi;";
                    command.Parameters.Clear();
                    command.Parameters.AddWithValue("@pa_medi", pa_medi);

                    reader = await command.ExecuteReaderAsync();
                    await reader.ReadAsync();

                    // An absent doctor turns the result into "unknown_doctor". A doctor who is
                    // present keeps "ok" whatever rrs_attivazione holds.
                    if (!reader.HasRows)
                    {
                        // the doctor is an external doctor
                        return_value.Parameters["result"] = "unknown_doctor";
                        
                    }
                }
                reader.Close();


            }
            return return_value;

        }
        catch (Exception ex) { LogMultiLineError(nameof(check_doctor_download_rights), ex.Message, command?.CommandText!, ex.StackTrace!.ToString()); throw ex; }

    }

    /// <summary>
    /// Removes a doctor and related rows only when no patient in nos_002 still points to it;
    /// otherwise it logs the patient count and changes nothing. Both outcomes commit and return an
    /// empty Box.
    /// </summary>
    public override async Task<Box> delete_doctor(Box b)
    {
        NpgsqlCommand? command = null;
        Box return_value = new Box();

        using (NpgsqlTransaction transaction = connection.BeginTransaction())
        {
            try
            {
                string select = "SELECT COUNT(*) FROM nos_002 WHERE pa_medi = @userid";


                using (command = GetNpgsqlCommand(select))
                {
                    command.Parameters.AddWithValue("@userid", b.Parameters["userid"]);
                    using (NpgsqlDataReader reader = await command.ExecuteReaderAsync())
                    {
                        await reader.ReadAsync();

                        // A count of zero is the only case that deletes. The reader is closed
                        // first because the same command and connection run the deletes.
                        if (reader.GetInt16(0) == 0)
                        {
                            // USER NOT PRESENT
                            // delete user from table users 
                            reader.Close();


                            // One command text holds six DELETE statements, sent in a single round
                            // trip within the transaction. The FAMIGLIE statement is not limited
                            // to this doctor: it removes every family that has no nos_002 member
                            // left.
                            command.CommandText = @"DELETE FROM USERS          WHERE userid  = @userid;
                                                     DELETE FROM GETTONI        WHERE info_id = @userid;
                                                     DELETE FROM APP_QUEUE      WHERE RECEIVER_ID = @userid;
                                                     DELETE FROM DELSTORY       WHERE CODICE IN (SELECT CODICE FROM nos_002 WHERE pa_medi = @userid);
                                                     DELETE FROM FAMIGLIE       WHERE COD_FAM IN (SELECT F.COD_FAM FROM FAMIGLIE F LEFT OUTER JOIN  NOS_002 N ON N.COD_FAM = F.COD_FAM WHERE N.CODICE IS NULL);
                                                     DELETE FROM USER_OPZIONI   WHERE userid  = @userid;";

                            await command.ExecuteNonQueryAsync();
                            LogDebug("delete_doctor: '" + b.Parameters["userid"] + "'");



                        }
                        else
                        {
                            // USER PRESENT
                            LogDebug($"delete_doctor: Not removed Doctor with userid: '{b.Parameters["userid"]}' because there are n°{reader.GetInt16(0)} patients.");
                        }

                    }
                }
                // The commit also runs when nothing was deleted, which ends the transaction either
                // way.
                await transaction.CommitAsync();


            }
            catch (Exception ex)
            {
                await transaction.RollbackAsync();
                LogMultiLineError(nameof(delete_doctor), ex.Message, command?.CommandText!, ex.StackTrace!.ToString());
                throw ex;
            }
        }

        return return_value;
    }

    /// <summary>
    /// Returns a map in Parameters keyed by userid. With "rete" present, it maps the users sharing
    /// a network with userid to their accesso_pubblico. Otherwise it maps users of type 'T' to
    /// "surname name".
    /// </summary>
    public override async Task<Box> get_list_doctors(Box b)
    {
        NpgsqlCommand? command = null;
        Box return_value = new Box();
        string select;
        // The presence of the sono_ospite key, whatever its value, switches the filter from
        // non-guests to guests. NULL counts as 'N'.
        string where = "coalesce(sono_ospite, 'N') <> 'S'";
        if (b.Parameters.ContainsKey("sono_ospite"))
        {
            where = "coalesce(sono_ospite, 'N') = 'S'";
        }

        try
        {

            if (b.Parameters.ContainsKey("rete"))
            {
                if (Tools.checkTableExists(connection, "users_accessi_pubblici"))
                {
                    // This is the same double self-join on users_accessi_pubblici as in
                    // get_user_netmed, but the value returned is the accesso_pubblico column of
                    // users itself.
                    select = @"SELECT DISTINCT u.accesso_pubblico, u.userid
                                    FROM users u
                                    JOIN users_accessi_pubblici us ON u.userid = us.userid
                                    JOIN users_accessi_pubblici uap ON uap.accesso_pubblico = us.accesso_pubblico
                                    JOIN users u2 ON uap.userid = u2.userid
                                    WHERE u2.userid = @userid;";
                }
                else
                {
                    select = @"SELECT   u.accesso_pubblico, u.userid  FROM users u
                                       JOIN users u1 on u.accesso_pubblico = u1.accesso_pubblico or (u.accesso_pubblico is null and u1.accesso_pubblico is null) where u1.userid = @userid;";
                }


                using (command = GetNpgsqlCommand(select))
                {
                    command.Parameters.AddWithValue("@userid", b.Parameters["userid"]);

                    using (NpgsqlDataReader reader = await command.ExecuteReaderAsync())
                    {
                        while (await reader.ReadAsync())
                        {
                            // Entries are keyed by userid, so a user returned on several rows
                            // keeps only the value from the last row read.
                            return_value.Parameters[reader.GetString(1)] = reader.GetString(0);

                        }

                    }
                }
            }
            else
            {
                if (Tools.checkTableExists(connection, "users"))
                {
                    // The filter is assembled from fixed strings only. The userids 0000009 and
                    // 0000008 are always left out.
                    select = "SELECT coalesce(nomeuser, '') , coalesce(cognomeuser,''), userid FROM users WHERE  " + where + " AND tipo_utente = 'T' and userid <> '0000009' AND userid <> '0000008'";

                    using (command = GetNpgsqlCommand(select))
                    {
                        using (NpgsqlDataReader reader = await command.ExecuteReaderAsync())
                        {
                            while (await reader.ReadAsync())
                            {
                                // The surname comes first: cognomeuser "B" and nomeuser "A" give
                                // "B A". Missing parts are empty strings through coalesce.
                                return_value.Parameters[reader.GetString(2)] = reader.GetString(1) + " " + reader.GetString(0);
                            }
                        }
                    }
                }
            }

        }
        catch (Exception ex) { LogMultiLineError(nameof(get_list_doctors), ex.Message, command?.CommandText!, ex.StackTrace!.ToString()); throw ex; }


        return return_value;
    }

    /// <summary>
    /// Returns the id_sincro of userid, with NULL turned into an empty string by COALESCE. An
    /// unknown userid is not thrown; it is logged and reported through Error, and now_ts is set to
    /// "Error" as well.
    /// </summary>
    public override async Task<Box> get_id_sincro(Box b)
    {
        Box return_value = new Box();
        NpgsqlCommand? command = null;
        string select = "SELECT COALESCE(id_sincro,'') FROM users WHERE userid = @userid";

        try
        {

            using (command = GetNpgsqlCommand(select))
            {
                command.Parameters.AddWithValue("@userid", b.Parameters["userid"]);

                using (NpgsqlDataReader reader = await command.ExecuteReaderAsync())
                {
                    await reader.ReadAsync();

                    if (reader.HasRows)
                    {
                        return_value.Parameters["id_sincro"] = reader.GetString(0);
                    }
                    else
                    {
                        // userid not found
                        LogError("Userid: " + b.Parameters["userid"] + " is not present on users's table.");
                        return_value.Parameters["Error"] = "Userid: " + b.Parameters["userid"] + " is not present on users's table.";
                        return_value.Parameters["now_ts"] = "Error";
                    }



                }
            }

        }
        catch (Exception ex)
        {
            LogMultiLineError(nameof(get_id_sincro), ex.Message, command?.CommandText!, ex.StackTrace!.ToString());
            throw ex;
        }

        return return_value;
    }


    
}
