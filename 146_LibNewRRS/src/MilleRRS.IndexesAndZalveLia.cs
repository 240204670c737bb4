/*
 * Links patient data to a separate patients index, a delete-history table and a second database
 * reached through NEWRRS_MILLEWINDB_CONNECTIONSTRING. DebugCheckTable and get_table_primaryKeys
 * work on "_memory" staging tables; the second creates one, bulk-loads a Box table's binary data
 * into it, reads the key columns back and empties it. Each index method builds a
 * MillePatientsIndexPgSQL from the configured connection string and returns quietly when that
 * string is unset. get_code_cloned_patients finds pairs of likely duplicate patients for one
 * doctor. The two ZalveLia methods move a doctor and one patient between this instance and a
 * MilleRRS on the second database, in opposite directions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.Mail;
using Newtonsoft.Json;
using Npgsql;
using NewRRS;
using System.Net.NetworkInformation;
using System.Linq;
using Microsoft.Extensions.Logging;
using CSharpVitamins;
using System.Diagnostics;
using System.Text;
using static RRS;
using System.Runtime.InteropServices.ComTypes;

using System.Threading.Tasks;

public partial class MilleRRS : RRS
{
	/// <summary>
	/// Logs, for debugging only, the row count of cart_immagini_memory for one codice; other tables
	/// are ignored. The count is selected as an extra column after the DDL columns, so its ordinal
	/// equals the number of comma-separated DDL columns: with 5 columns it sits at ordinal 5. Each
	/// matching row logs the same count, and no rows logs 0. countDebugCheckTable numbers each
	/// message.
	/// </summary>
	private void DebugCheckTable(string table, string codice, string sMsg)
	{
		if (table == "cart_immagini")
		{
			string sql = $"select {MillewinDB.GetIstance().get_DDL_Columns(table)}, " +
				$"(select count(*) from {table}_memory where codice = @codice) " +
				$"from {table}_memory where codice = @codice;";

			NpgsqlCommand command = new NpgsqlCommand(sql, connection);
			// A null codice is sent as an empty string.
			command.Parameters.AddWithValue("@codice", codice ?? "");
			using (NpgsqlDataReader reader = command.ExecuteReader(CommandBehavior.Default))
			{
				if (!reader.HasRows)
				{
					LogDebug($"{countDebugCheckTable++} {sMsg} Count(*): 0");
				}
				while (reader.Read())
				{
					LogDebug($"{countDebugCheckTable++} {sMsg} Count(*): {reader[MillewinDB.GetIstance().get_DDL_Columns(table).Split(',').Length]}");
				}
			}
		}
	}

	/// <summary>
	/// Returns one string array per row of b.Data[tableName], holding that row's key values in
	/// get_Table_Keys order. The steps run in sequence on the same connection: create the _memory
	/// table from its DDL, COPY the binary payload in, select the keys, then truncate.
	/// </summary>
	private async Task<List<string[]>> get_table_primaryKeys(Box b, string tableName)
	{
		List<string[]> ret = new List<string[]>();
		NpgsqlCommand command = connection.CreateCommand();
		MillewinDB DB = MillewinDB.GetIstance();
		string sql = DB.get_DDL_PostgresTemporary(tableName);
		command.CommandText = sql;
		await command.ExecuteNonQueryAsync();
		// COPY BINARY maps fields by position, so this column list must match the layout of the
		// payload bytes.
		sql = $"COPY {tableName}_memory({DB.get_DDL_Columns(tableName)}) from  STDin BINARY";
		command.CommandText = sql;
		// The raw copy passes the bytes through unchanged, so the payload must already be in
		// PostgreSQL binary COPY format. Disposing the stream at the end of the using finishes the
		// copy before the select runs.
		using (var outStream = await connection.BeginRawBinaryCopyAsync($"{sql}"))
		{
			await outStream.WriteAsync(b.Data[tableName].ToByteArray());
		};
		string[] xKeys = DB.get_Table_Keys(tableName);
		// Keys are read from the _memory table just loaded.
		sql = $"select {string.Join(",", xKeys)} from {tableName}_memory;";
		command.CommandText = sql;
		using (NpgsqlDataReader reader = await command.ExecuteReaderAsync())
		{
			while (await reader.ReadAsync())
			{
				// A new array is appended and filled through ret.Count - 1. Database NULLs become
				// empty strings, since DBNull.ToString returns an empty string.
				ret.Add(new string[reader.FieldCount]);
				for (int i = 0; i < reader.FieldCount; i++)
				{
					ret[ret.Count - 1][i] = reader[i].ToString();
				}
			}
			reader.Close();
		}
		// Empties the staging table so this call's rows are not read by a later call on the same
		// table.
		command.CommandText = "TRUNCATE TABLE " + tableName + "_memory;";
		await command.ExecuteNonQueryAsync();
		return ret;
	}

	/// <summary>
	/// Removes one patient from the patients index. An unset connection string or an empty codice
	/// returns without doing anything. Errors are logged and rethrown so the caller still sees the
	/// failure.
	/// </summary>
	public async Task DeletePatientIndexAsync(string codice, string userid)
	{
		if (string.IsNullOrEmpty(Settings.global.NEWRRS_PATIENTSINDEX_CONNECTIONSTRING))
		{
			_logger?.LogDebug("DeletePatientIndexAsync: NEWRRS_PATIENTSINDEX_CONNECTIONSTRING is not set.");
			return;
		}
		if (string.IsNullOrEmpty(codice))
		{
			return;
		}
		try
		{
			var index = new MillePatientsIndexPgSQL(Settings.global.NEWRRS_PATIENTSINDEX_CONNECTIONSTRING, _logger);
			await index.DeletePatientTaskAsync(codice, userid);
			_logger?.LogDebug($"DeletePatientIndexAsync: UserID '{userid}' Codice paziente: '{codice}'");
		}
		catch (Exception ex)
		{
			_logger?.LogError(ex, $"Error on {nameof(DeletePatientIndexAsync)}");
			throw;
		}
	}

	/// <summary>
	/// Upserts a batch of patients into the index for userid and logs how many rows were inserted
	/// and how many updated. A null or empty list does nothing.
	/// </summary>
	public async Task MergePatiensIndexAsync(List<PatientData> patientsList, string userid)
	{
		if (string.IsNullOrEmpty(Settings.global.NEWRRS_PATIENTSINDEX_CONNECTIONSTRING))
		{
			_logger?.LogDebug("MergePatiensIndexAsync: NEWRRS_PATIENTSINDEX_CONNECTIONSTRING is not set.");
			return;
		}
		if (patientsList == null || patientsList.Count == 0)
		{
			return;
		}
		try
		{
			var makeIndex = new MillePatientsIndexPgSQL(Settings.global.NEWRRS_PATIENTSINDEX_CONNECTIONSTRING, _logger);
			UpsertResult res = await makeIndex.UpsertPatientsAsync(patientsList, userid);
			_logger?.LogDebug($"{userid} " +
				$"Processed batch, patients indexed: {patientsList.Count}. "
				+ $"Inserted: {res.InsertedCount}, "
				+ $"Updated: {res.UpdatedCount}.");
		}
		catch (Exception ex)
		{
			_logger?.LogError(ex, "Error on ExecuteMigrationAsync");
			throw;
		}
	}

	/// <summary>
	/// Unlike the other index methods, the configuration check sits inside the try, and codice and
	/// tipo are passed on without an emptiness check.
	/// </summary>
	public async Task DeleteAuthorizationAsync(string codice, string tipo)
	{
		try
		{
			if (string.IsNullOrEmpty(Settings.global.NEWRRS_PATIENTSINDEX_CONNECTIONSTRING))
			{
				_logger?.LogDebug("DeleteAuthorizationAsync: NEWRRS_PATIENTSINDEX_CONNECTIONSTRING is not set.");
				return;
			}
			var index = new MillePatientsIndexPgSQL(Settings.global.NEWRRS_PATIENTSINDEX_CONNECTIONSTRING, _logger);
			await index.DeleteAuthorizationAsync(codice, tipo);
			_logger?.LogDebug($"Delete authorizationIndex: Codice='{codice}' Tipo='{tipo}' ");
		}
		catch (Exception ex)
		{
			_logger?.LogError(ex, $"Error on {nameof(DeleteAuthorizationAsync)}");
			throw;
		}
	}

	/// <summary>
	/// Follows the same pattern as MergePatiensIndexAsync, for privacy authorizations and with no
	/// user id.
	/// </summary>
	public async Task MergeAuthorizationsIndexAsync(List<PrivacyData> authorizationsList)
	{
		if (string.IsNullOrEmpty(Settings.global.NEWRRS_PATIENTSINDEX_CONNECTIONSTRING))
		{
			_logger?.LogDebug("MergeAuthorizationsIndexAsync: NEWRRS_PATIENTSINDEX_CONNECTIONSTRING is not set.");
			return;
		}
		if (authorizationsList == null || authorizationsList.Count == 0)
		{
			return;
		}
		try
		{
			var makeIndex = new MillePatientsIndexPgSQL(Settings.global.NEWRRS_PATIENTSINDEX_CONNECTIONSTRING, _logger);
			UpsertResult res = await makeIndex.UpsertAuthorizationAsync(authorizationsList);
			_logger?.LogDebug($"Processed batch, authorizations indexed: {authorizationsList.Count}. " +
				$"Inserted: {res.InsertedCount}, " +
				$"Updated: {res.UpdatedCount}.");
		}
		catch (Exception ex)
		{
			_logger?.LogError(ex, "Error on ExecuteMigrationAsync");
			throw;
		}
	}

	/// <summary>
	/// Records in delstory that patient code was merged into accorpato_su for doctor pa_medi, with
	/// tabella fixed to accorpa_pazienti. If a matching row exists, only its two timestamps are
	/// refreshed. Otherwise a new row is inserted with a ShortGuid id and an empty riga_id. The
	/// reader is closed before the same command is reused, because the connection cannot run
	/// another command while a reader is open.
	/// </summary>
	private async Task UpdateOrInsertDelstoryAsync(NpgsqlCommand command, string code, string accorpato_su, string pa_medi)
	{
		ResetCommand(command);
		command.CommandText =
			"SELECT del.ds_id " +
			"FROM delstory del " +
			"WHERE del.tabella = @tabella AND del.codice = @codice " +
			"AND del.accorpato_su = @accorpato_su AND del.userid = @userid";
		command.Parameters.AddWithValue("@tabella", "accorpa_pazienti");
		command.Parameters.AddWithValue("@codice", code);
		command.Parameters.AddWithValue("@accorpato_su", accorpato_su);
		command.Parameters.AddWithValue("@userid", pa_medi);
		using (NpgsqlDataReader reader = await command.ExecuteReaderAsync())
		{
			if (await reader.ReadAsync())
			{
				string ds_id = reader.GetString(0);
				await reader.CloseAsync();
				ResetCommand(command);
				command.CommandText =
					$"UPDATE delstory " +
					$"SET data_upd = now() AT TIME ZONE 'Europe/Rome', time_last = now() AT TIME ZONE 'Europe/Rome' " +
					$"WHERE ds_id = @ds_id";
				command.Parameters.AddWithValue("@ds_id", ds_id);
				await command.ExecuteNonQueryAsync();
				LogDebug($"Update accorpato_su received patients memory on delstory {command.CommandText}");
			}
			else
			{
				await reader.CloseAsync();
				ShortGuid shortguid = System.Guid.NewGuid();
				ResetCommand(command);
				command.CommandText =
					$"INSERT INTO delstory (ds_id, riga_id, tabella, codice, userid, data_upd, time_last, accorpato_su) " +
					$"VALUES (@ds_id, '', @tabella, @codice, @userid, now() AT TIME ZONE 'Europe/Rome', now() AT TIME ZONE 'Europe/Rome', @accorpato_su)";
				command.Parameters.AddWithValue("@ds_id", shortguid.ToString());
				command.Parameters.AddWithValue("@tabella", "accorpa_pazienti");
				command.Parameters.AddWithValue("@codice", code);
				command.Parameters.AddWithValue("@userid", pa_medi);
				command.Parameters.AddWithValue("@accorpato_su", accorpato_su);
				await command.ExecuteNonQueryAsync();
				LogDebug($"Insert accorpato_su received_patients on delstory table: {command.CommandText}");
			}
		}
	}

	/// <summary>
	/// Returns pairs of patients of doctor pa_medi that look like the same person, as Codes[higher
	/// codice] = lower codice. Two patients match when they share pa_convenzione and either one of
	/// them has no fiscal code while surname, name, birth date and birth comune are equal, or l's
	/// trimmed fiscal code matches the pattern and equals r's. Their nos_002 revocation dates must
	/// also be equal; COALESCE turns NULL into the same fixed date, so two NULLs count as equal.
	/// </summary>
	public override async Task<Box> get_code_cloned_patients(Box b)
	{
		Box return_value = new Box();
		string sqlFilter = "";
		NpgsqlCommand command = null;
		try
		{
			string pa_medi = b.Parameters["pa_medi"];
			// Filtering applies only when the filtered_selection key is present and Codes is not
			// empty. A pair is then kept if either code is a key of b.Codes.
			bool filtered = b.Parameters.ContainsKey("filtered_selection") && b.Codes.Count > 0;

			if (filtered)
			{
				sqlFilter = "AND (r.codice = ANY(@codes) OR l.codice = ANY(@codes))";
			}

			// l.codice < r.codice yields each pair once, with the lower code on the left. The NOT
			// IN subquery repeats the match without sqlFilter and drops any l that is the right
			// side of another pair. For example, if codes A<B<C all match, the pairs (A,B), (A,C),
			// (B,C) become (A,B), (A,C), so each duplicate points to the lowest code A.
			string sql =
				$@"SELECT   l.codice,
                               r.codice,
                               l.codice_fiscale,
                               r.codice_fiscale
                        FROM   pazienti l,
                               pazienti r,
                               nos_002 n,
                               nos_002 m
                        WHERE  n.pa_medi = @pa_medi
                               AND m.pa_medi = @pa_medi
                               AND l.codice < r.codice
                               AND(((COALESCE(l.codice_fiscale, '') = ''   OR COALESCE(r.codice_fiscale, '') = '')
                               AND l.pa_convenzione = r.pa_convenzione
                               AND l.cognome = r.cognome
                               AND l.nome = r.nome
                               AND l.nascita = r.nascita
                               AND l.comune_di_nascita = r.comune_di_nascita )
                               OR(l.pa_convenzione = r.pa_convenzione
                                           AND Trim(l.codice_fiscale) ~ '^([A-Z]{{6}}[0-9LMNPQRSTUV]{{2}}[ABCDEHLMPRST]{{1}}[0-9LMNPQRSTUV]{{2}}[A-Z]{{1}}[0-9LMNPQRSTUV]{{3}}[A-Z]{{1}})$|([0-9]{{11}})$'
                                           AND Trim(l.codice_fiscale) = Trim(r.codice_fiscale) ) )
                               AND l.codice != r.codice
                               AND l.codice = n.codice
                               AND r.codice = m.codice
                               {sqlFilter}
                               AND(COALESCE(n.pa_drevoca, '1800-01-01') = COALESCE(m.pa_drevoca, '1800-01-01') )
                               AND l.codice NOT IN(SELECT r.codice
                                                    FROM   pazienti l,
                                                           pazienti r,
                                                           nos_002 n,
                                                           nos_002 m
                                                    WHERE  n.pa_medi = @pa_medi
                                                           AND m.pa_medi = @pa_medi
                                                           AND l.codice < r.codice
                                                           AND(((COALESCE(l.codice_fiscale, '') = '' OR COALESCE(r.codice_fiscale, '') = '')
                                                           AND l.pa_convenzione =   r.pa_convenzione
                                                           AND l.cognome = r.cognome
                                                           AND l.nome = r.nome
                                                           AND l.nascita = r.nascita
                                                           AND l.comune_di_nascita = r.comune_di_nascita)
                                                           OR(l.pa_convenzione = r.pa_convenzione
                                                                  AND Trim(l.codice_fiscale) ~ '^([A-Z]{{6}}[0-9LMNPQRSTUV]{{2}}[ABCDEHLMPRST]{{1}}[0-9LMNPQRSTUV]{{2}}[A-Z]{{1}}[0-9LMNPQRSTUV]{{3}}[A-Z]{{1}})$|([0-9]{{11}})$'
                                                                  AND Trim(l.codice_fiscale) = Trim(r.codice_fiscale) ) )
                                                           AND l.codice != r.codice
                                                           AND l.codice = n.codice
                                                           AND r.codice = m.codice
                                                           AND(COALESCE(n.pa_drevoca, '1800-01-01') = COALESCE(m.pa_drevoca, '1800-01-01'))
                                                   )
                        ORDER BY 1";

			command = GetNpgsqlCommand(sql, null);
			command.Parameters.AddWithValue("@pa_medi", pa_medi ?? "");
			if (filtered)
			{
				command.Parameters.AddWithValue("@codes", b.Codes.Select(key => key.Key ?? "").ToArray());
			}
			NpgsqlDataReader rs = await command.ExecuteReaderAsync();
			while (await rs.ReadAsync())
			{
				// The key is the right (higher) code. If that code is the right side of several
				// rows, the last row read wins, and rows are sorted by the left code.
				return_value.Codes[rs.GetString(1)] = rs.GetString(0);
			}
			await rs.CloseAsync();
		}
		catch (Exception e) { LogMultiLineError("get_code_cloned_patients", e.Message, command?.CommandText, e.StackTrace.ToString()); throw e; }
		LogWarning("get_code_cloned_patients");
		return return_value;
	}

	/// <summary>
	/// Writes a caller-supplied message to the logger, tagged with UserId and IP. Without
	/// parameters it logs a fixed text at Information. LogLevel is parsed by name with Enum.Parse,
	/// which throws on an unknown value. The returned Box is always empty.
	/// </summary>
	public override async Task<Box> write_on_log(Box request)
	{
		Box return_value = new Box();
		LogLevel level = LogLevel.Information;
		string message = "No partner message";
		if (request.Parameters.ContainsKey("message"))
		{
			message = request.Parameters["message"];
		}
		if (request.Parameters.ContainsKey("LogLevel"))
		{
			level = (LogLevel)Enum.Parse(typeof(LogLevel), request.Parameters["LogLevel"]);
		}
		_logger.Log(level, default(EventId), $"[NewRRS] Partner Message [{UserId}] [{IP}] {message}", null, (state, exception) => state.ToString());
		return return_value;
	}

	/// <summary>
	/// Copies a doctor and one patient from this instance into the second database. Order matters:
	/// the user data is read here by fiscal code and written there first, so the doctor exists
	/// under userid pa_medi before emit_patients and received_patients move the patient. Returns an
	/// empty Box, and errors are logged and rethrown.
	/// </summary>
	public override async Task<Box> DownloadUserDataAndPatientsForZalveLia(Box b)
	{
		Box return_value = new Box();
		string pa_medi = "";
		string codice = "";
		try
		{
			using (NpgsqlConnection SourceConnection = new NpgsqlConnection(Settings.global.NEWRRS_MILLEWINDB_CONNECTIONSTRING))
			{
				SourceConnection.Open();
				// ClassRRS wraps the second connection and is closed before the using block
				// disposes that connection.
				MilleRRS ClassRRS = new MilleRRS(SourceConnection, false, this._logger, RRS.type.LOCAL);

				_logger.LogDebug("get_user_data");
				Box box = new Box();

				box.Parameters["CodiceFiscale"] = b.Parameters["ut_cf"];
				box.Parameters["Codice"] = codice = b.Parameters["Codice"];
				Box r1 = await this.get_user_data(box);
				_logger.LogDebug("set_user_data");
				r1.Parameters["pa_medi"] = pa_medi = r1.Parameters["userid"];
				r1.Parameters["ut_cf"] = box.Parameters["CodiceFiscale"];
				await ClassRRS.set_user_data(r1);

				_logger.LogDebug("emit_patients");
				// Codes selects the single patient to emit; SyncPrescriptionsEnabled and
				// NoDelStory are passed as "yes".
				box.Codes[b.Parameters["Codice"]] = "";
				box.Parameters["SyncPrescriptionsEnabled"] = "yes";
				box.Parameters["NoDelStory"] = "yes";
				r1 = await this.emit_patients(box);

				_logger.LogDebug("received_patients");
				r1.Parameters["SyncPrescriptionsEnabled"] = "yes";
				r1.Parameters["id_sincro"] = "";
				r1.Parameters["userid"] = pa_medi;
				// The box handed to received_patients carries the patient code mapped to itself,
				// an empty id_sincro, and userid set to the doctor read above.
				r1.Codes[b.Parameters["Codice"]] = b.Parameters["Codice"];
				box = await ClassRRS.received_patients(r1);

				ClassRRS.Close();
			}
		}
		catch (Exception ex)
		{
			_logger?.LogError(ex, $"DownloadUserDataAndPatientsForZalveLia: An error occurred during user data {pa_medi} and patient '{codice}' downloading.");
			throw;
		}
		return return_value;
	}

	/// <summary>
	/// Reverses the download: it reads the doctor and the patient from the second database and
	/// writes them here. It then deletes the patient and the doctor from the second database, each
	/// call with BeginTransaction set. The deletes run only after received_patients returns without
	/// throwing, so a failed transfer leaves the source rows in place.
	/// </summary>
	public override async Task<Box> UploadPatientsForZalveLia(Box b)
	{
		Box return_value = new Box();
		string pa_medi = "";
		string codice = "";
		try
		{
			using (NpgsqlConnection SourceConnection = new NpgsqlConnection(Settings.global.NEWRRS_MILLEWINDB_CONNECTIONSTRING))
			{
				SourceConnection.Open();
				MilleRRS ClassRRS = new MilleRRS(SourceConnection, false, this._logger, RRS.type.LOCAL);

				_logger.LogDebug("get_user_data");
				Box box = new Box();

				box.Parameters["CodiceFiscale"] = b.Parameters["ut_cf"];
				box.Parameters["Codice"] = codice = b.Parameters["Codice"];
				Box r1 = await ClassRRS.get_user_data(box);
				r1.Parameters["pa_medi"] = pa_medi = r1.Parameters["userid"];
				await this.set_user_data(r1);

				_logger.LogDebug("emit_patients");
				box.Codes[b.Parameters["Codice"]] = "";
				box.Parameters["SyncPrescriptionsEnabled"] = "yes";
				box.Parameters["NoDelStory"] = "yes";
				r1 = await ClassRRS.emit_patients(box);

				_logger.LogDebug("received_patients");
				r1.Parameters["SyncPrescriptionsEnabled"] = "yes";
				r1.Parameters["id_sincro"] = "";
				r1.Parameters["userid"] = pa_medi;
				r1.Codes[b.Parameters["Codice"]] = b.Parameters["Codice"];
				box = await this.received_patients(r1);

				// box now holds the result of received_patients, re-keyed with the patient code
				// for the delete calls that follow.
				box.Codes[b.Parameters["Codice"]] = b.Parameters["Codice"];
				box.Parameters["BeginTransaction"] = "true";
				await ClassRRS.delete_patients(box);

				box.Parameters["userid"] = pa_medi;
				box.Parameters["BeginTransaction"] = "true";
				await ClassRRS.delete_doctor(box);
				ClassRRS.Close();
			}
		}
		catch (Exception ex)
		{
			_logger?.LogError(ex, $"DownloadUserDataAndPatientsForZalveLia: An error occurred during user data {pa_medi} and patient '{codice}' downloading.");
			throw;
		}
		return return_value;
	}
}
