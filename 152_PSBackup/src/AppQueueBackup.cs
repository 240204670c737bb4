/*
 * Moves old rows of the app_queue table out of the main database, reached through the Npgsql
 * (PostgreSQL) provider, into one SQLite file per calendar year, then zips each file and deletes
 * the copied rows from the source. ExecuteAppQueueBackupAndClean drives the run. It checks a
 * configuration flag, prepares the folder and log, and finds the oldest date_upd. If that is older
 * than about 18 months, it walks year by year up to the cut-off date. For each year it restores or
 * creates the year file, has InsertRows copy the rows, writes the zip, and passes the copied ids
 * to DeleteRows. The static log writer is shared state: InsertRows and
 * GetOldestDateTimeFromAppQueue write to it without checking it, so they need it opened first by
 * ExecuteAppQueueBackupAndClean.
 */
using DAO;
using DAO.Millewin;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;
using Utility;


namespace PSBackup
{
	/**
	 * Backup automatico per la tabella app_queue
	 */
	class AppQueueBackup
	{
		/// <summary>
		/// Read once when the class is first used; every source connection uses this connection
		/// string.
		/// </summary>
		private static DBConnectionParams _connectionParams = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());
		/// <summary>
		/// Open only while ExecuteAppQueueBackupAndClean runs; it is set back to null when the run
		/// ends or fails.
		/// </summary>
		private static StreamWriter log = null;

		/// <summary>
		/// An empty backupFolder selects the default "dati" folder under the application base
		/// directory.
		/// </summary>
		internal static void ExecuteAppQueueBackupAndClean(String backupFolder = "")
		{
			// Controllo se l'utente si sia dichiarato disponibile per attuare l’export
			String metodoBackup = (String)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("backup", "esporta_appqueue");
			// Only the exact, case-sensitive value "yes" enables the export; null, empty or any
			// other value returns before any file or database work.
			if (string.IsNullOrEmpty(metodoBackup) || !metodoBackup.Equals("yes"))
				return;// se non è selezionato nessun metodo di backup non viene fatto nulla 
			try
			{
				if (backupFolder == string.Empty)
				{
					backupFolder = AppDomain.CurrentDomain.BaseDirectory + "\\dati\\";
				}

				// Each year's archive lives in the app_queue subfolder, as year.db3 and
				// year.db3.zip.
				if (!Directory.Exists(Path.Combine(backupFolder, "app_queue")))
				{
					Directory.CreateDirectory(Path.Combine(backupFolder, "app_queue"));
				}

				// The path-only StreamWriter constructor overwrites any earlier log, so the log
				// holds only the latest run.
				log = new StreamWriter(Path.Combine(backupFolder, "backup_app_queue.log"));
				// The "hh" pattern gives a 12-hour clock hour with no AM/PM marker.
				log.WriteLine(DateTime.Now.ToString("dd-MM-yyyy hh:mm:ss") + " BACKUP APP_QUEUE INIZIO");

				// On an empty table or a failed query this is the current time, so the age test
				// below fails and nothing is exported.
				DateTime maxDate = GetOldestDateTimeFromAppQueue();

				// Rows whose date_upd falls on or before this date's calendar day are copied; it
				// also fixes the last year processed.
				var dataSogliaEsportazione = DateTime.Now.AddMonths(-18);
				// Example: the oldest row is 2021-03-10 and today is 2023-01-15. That is 676 days,
				// which is more than 548, and the cut-off is 2021-07-15. The loop runs for 2021
				// only, and rows from 2021-01-01 to 2021-07-15 are copied.
				if ((DateTime.Now - maxDate).TotalDays > 365 + 183)// 18 mesi
				{
					// Every year before the cut-off year is exported in full; the cut-off year is
					// exported only up to the cut-off date.
					for (int tmpAnnoDb = maxDate.Year; tmpAnnoDb <= dataSogliaEsportazione.Year; tmpAnnoDb++)
					{
						var pathDatabaseDaCreareSeNonEsiste = Path.Combine(backupFolder, "app_queue", tmpAnnoDb + ".db3");

						// An existing zip for this year is unpacked first, so its rows are kept.
						if (!File.Exists(pathDatabaseDaCreareSeNonEsiste) && File.Exists(pathDatabaseDaCreareSeNonEsiste + ".zip"))
						{
							// If the zip has no entry named year.db3, GetEntry returns null and
							// the call throws. That ends the whole run through the outer catch.
							using (ZipArchive archivioAnno = ZipFile.OpenRead(pathDatabaseDaCreareSeNonEsiste + ".zip"))
							{
								archivioAnno.GetEntry(tmpAnnoDb + ".db3").ExtractToFile(pathDatabaseDaCreareSeNonEsiste);
							}
						}

						// With neither file nor zip present, the year file is created as a copy of
						// the template database embedded in the assembly, so the app_queue table
						// exists before inserting.
						if (!File.Exists(pathDatabaseDaCreareSeNonEsiste))
						{
							var resourceName = @"template_app_queue.db3";
							String fileLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
							// Embedded resource names carry the project's default namespace as a
							// prefix, hence "PSBackup.".
							using (Stream resFilestream = Assembly.GetExecutingAssembly().GetManifestResourceStream("PSBackup." + resourceName))
							{
								using (var stream = File.Create(pathDatabaseDaCreareSeNonEsiste))
								{
									resFilestream.CopyTo(stream);
								}
							};
						}

						List<Guid> idRigheEsportate;
						// A true result does not mean every row was copied; only ids whose insert
						// succeeded are returned, and the others stay in the source table.
						if (InsertRows(tmpAnnoDb, dataSogliaEsportazione, out idRigheEsportate, pathDatabaseDaCreareSeNonEsiste))
						{
							// FileMode.Create replaces any earlier zip. Because the db3 was first
							// unpacked from that zip, the new archive holds both the earlier rows
							// and this run's rows.
							using (FileStream zipToOpen = new FileStream(pathDatabaseDaCreareSeNonEsiste + ".zip", FileMode.Create))
							{
								using (ZipArchive archive = new ZipArchive(zipToOpen, ZipArchiveMode.Create))
								{
									archive.CreateEntryFromFile(pathDatabaseDaCreareSeNonEsiste, tmpAnnoDb + ".db3");
								}
							}

							// Deletion happens only after the zip is written, so source rows are
							// removed only once an archived copy exists.
							DeleteRows(idRigheEsportate);

							// The uncompressed file is removed once it is zipped. A later run for
							// the same year starts again from the zipped copy.
							File.Delete(pathDatabaseDaCreareSeNonEsiste);
						}
					}
				}

				// Reached only when no exception escaped; otherwise the catch below closes the
				// log.
				log.WriteLine(DateTime.Now.ToString("dd-MM-yyyy hh:mm:ss") + " BACKUP APP_QUEUE FINE");

				if (log != null)
					log.Close();

				log = null;
			}
			catch (Exception e)
			{
				// The error goes only to the log, and the exception is swallowed, so callers never
				// learn that the run failed.
				if (log != null)
				{
					log.WriteLine(DateTime.Now.ToString("dd-MM-yyyy hh:mm:ss") + " ERRORE: " + e.Message);
					log.Close();
					log = null;
				}
			}

		}

		/// <summary>
		/// Issues one DELETE per id on a single connection, with no transaction; a null or empty
		/// list opens no connection at all.
		/// </summary>
		private static void DeleteRows(List<Guid> idRigheEsportate)
		{
			if (idRigheEsportate != null && idRigheEsportate.Count > 0)
			{
				using (DbConnection conn = CreateConnection(_connectionParams.ConnectionString()))
				{
					string deleteCmdText = "DELETE FROM app_queue WHERE id = @id";
					foreach (Guid idRigaEsportata in idRigheEsportate)
					{
						using (DbCommand deleteCommand = conn.CreateCommand())
						{
							deleteCommand.CommandText = deleteCmdText;

							DbParameter IdParam = deleteCommand.CreateParameter();
							IdParam.ParameterName = "@id";
							IdParam.Value = idRigaEsportata;
							// The id is bound as a Guid here, while InsertRows stores the same
							// value as text in SQLite.
							IdParam.DbType = DbType.Guid;
							deleteCommand.Parameters.Add(IdParam);

							deleteCommand.ExecuteNonQuery();
						}
					}
				}
			}
		}

		/// <summary>
		/// Copies one year's rows from the source into the SQLite file at dbPath. It returns false
		/// only when the query, a connection or the reader fails; a failed single insert is logged
		/// and skipped. exportedIdRows is never null, even on failure.
		/// </summary>
		internal static bool InsertRows(int year, DateTime maxDate, out List<Guid> exportedIdRows, string dbPath)
		{
			bool bSuccess = true;

			DateTime dateFrom = new DateTime(year, 1, 1);
			// In the cut-off year the range ends at maxDate, which ExecuteAppQueueBackupAndClean
			// passes as the cut-off date; any other year ends on 31 December.
			DateTime dateTo = year == maxDate.Year ? maxDate : new DateTime(year, 12, 31);

			exportedIdRows = new List<Guid>();

			try
			{
				using (DbConnection conn = CreateConnection(_connectionParams.ConnectionString()))
				{
					using (DbCommand cmd = conn.CreateCommand())
					{
						string cmdText = string.Empty;

						cmdText = " SELECT * FROM app_queue WHERE";
						if (dateFrom.Equals(dateTo))
						{
							if (cmdText.EndsWith("WHERE"))
							{
								// DATE() strips the time on both sides, so the bounds compare
								// whole days and include both ends.
								cmdText += " (DATE(date_upd) = DATE('" + dateFrom.ToString("yyyy-MM-dd") + "'))";
							}
							else
							{
								cmdText += " AND (DATE(date_upd) = DATE('" + dateFrom.ToString("yyyy-MM-dd") + "'))";
							}
						}
						else if (cmdText.EndsWith("WHERE"))
						{
							// Example: year 2021 with cut-off 2021-07-15 gives DATE(date_upd) >=
							// DATE('2021-01-01') AND DATE(date_upd) <= DATE('2021-07-15').
							cmdText += " (DATE(date_upd) >= DATE('" + dateFrom.ToString("yyyy-MM-dd") + "')) AND (DATE(date_upd) <= DATE('" + dateTo.ToString("yyyy-MM-dd") + "'))";
						}
						else
						{
							cmdText += " AND (DATE(date_upd) >= DATE('" + dateFrom.ToString("yyyy-MM-dd") + "')) AND (DATE(date_upd) <= DATE('" + dateTo.ToString("yyyy-MM-dd") + "'))";
						}

						// The ordering only sets the insert order into the year file; it does not
						// affect which rows are selected.
						cmdText += " ORDER BY status ASC, date_upd DESC";

						cmd.CommandType = CommandType.Text;
						cmd.CommandText = cmdText;
						cmd.Prepare();

						using (DbDataReader reader = cmd.ExecuteReader())
						{

							log.WriteLine(DateTime.Now.ToString("dd-MM-yyyy hh:mm:ss") + " EXPORT ANNO " + year.ToString() + " DAL " + dateFrom.ToShortDateString() + " AL " + dateTo.ToShortDateString() + " INIZIO");
							// The SQLite connection is opened while the source reader is still
							// open, and each row is inserted as its own statement.
							using (DbConnection conn2 = CreateConnectionLite(year, dbPath))
							{
								while (reader.Read())
								{
									using (DbCommand cmd2 = conn2.CreateCommand())
									{
										// A new command with a fresh parameter set is built for
										// every row, and its text comes from GetInserTemplate.
										string cmdText2 = GetInserTemplate();
										cmd2.CommandText = cmdText2;

										DbParameter idParam = cmd2.CreateParameter();
										idParam.DbType = DbType.String;
										object id = reader["id"];
										// The cast assumes the source id column yields a Guid; any
										// other type throws and ends the method with false.
										idParam.Value = ((Guid)id).ToString();
										idParam.ParameterName = "@id";
										cmd2.Parameters.Add(idParam);

										DbParameter data_extParam = cmd2.CreateParameter();
										data_extParam.DbType = DbType.String;
										data_extParam.Value = reader["data_ext"];
										data_extParam.ParameterName = "@data_ext";
										cmd2.Parameters.Add(data_extParam);

										DbParameter data_intParam = cmd2.CreateParameter();
										data_intParam.DbType = DbType.String;
										data_intParam.Value = reader["data_int"];
										data_intParam.ParameterName = "@data_int";
										cmd2.Parameters.Add(data_intParam);

										DbParameter print_bufferParam = cmd2.CreateParameter();
										print_bufferParam.DbType = DbType.String;
										print_bufferParam.Value = reader["print_buffer"];
										print_bufferParam.ParameterName = "@print_buffer";
										cmd2.Parameters.Add(print_bufferParam);

										DbParameter patient_idParam = cmd2.CreateParameter();
										patient_idParam.DbType = DbType.String;
										patient_idParam.Value = reader["patient_id"];
										patient_idParam.ParameterName = "@patient_id";
										cmd2.Parameters.Add(patient_idParam);

										DbParameter prescription_idParam = cmd2.CreateParameter();
										prescription_idParam.DbType = DbType.String;
										prescription_idParam.Value = reader["prescription_id"];
										prescription_idParam.ParameterName = "@prescription_id";
										cmd2.Parameters.Add(prescription_idParam);

										DbParameter statusParam = cmd2.CreateParameter();
										// status is the only parameter bound as a number; every
										// other column is bound as a string.
										statusParam.DbType = DbType.Int16;
										statusParam.Value = reader["status"];
										statusParam.ParameterName = "@status";
										cmd2.Parameters.Add(statusParam);

										DbParameter iupParam = cmd2.CreateParameter();
										iupParam.DbType = DbType.String;
										iupParam.Value = reader["iup"];
										iupParam.ParameterName = "@iup";
										cmd2.Parameters.Add(iupParam);

										DbParameter nreParam = cmd2.CreateParameter();
										nreParam.DbType = DbType.String;
										nreParam.Value = reader["nre"];
										nreParam.ParameterName = "@nre";
										cmd2.Parameters.Add(nreParam);

										DbParameter noteParam = cmd2.CreateParameter();
										noteParam.DbType = DbType.String;
										noteParam.Value = reader["note"];
										noteParam.ParameterName = "@note";
										cmd2.Parameters.Add(noteParam);

										DbParameter dataset_versionParam = cmd2.CreateParameter();
										dataset_versionParam.DbType = DbType.String;
										dataset_versionParam.Value = reader["dataset_version"];
										dataset_versionParam.ParameterName = "@dataset_version";
										cmd2.Parameters.Add(dataset_versionParam);

										DbParameter project_nameParam = cmd2.CreateParameter();
										project_nameParam.DbType = DbType.String;
										project_nameParam.Value = reader["project_name"];
										project_nameParam.ParameterName = "@project_name";
										cmd2.Parameters.Add(project_nameParam);

										DbParameter date_updParam = cmd2.CreateParameter();
										date_updParam.DbType = DbType.String;
										date_updParam.Value = reader["date_upd"];
										date_updParam.ParameterName = "@date_upd";
										cmd2.Parameters.Add(date_updParam);

										DbParameter time_lastParam = cmd2.CreateParameter();
										time_lastParam.DbType = DbType.String;
										time_lastParam.Value = reader["time_last"];
										time_lastParam.ParameterName = "@time_last";
										cmd2.Parameters.Add(time_lastParam);

										DbParameter concessossnParam = cmd2.CreateParameter();
										concessossnParam.DbType = DbType.String;
										concessossnParam.Value = reader["concessossn"];
										concessossnParam.ParameterName = "@concessossn";
										cmd2.Parameters.Add(concessossnParam);

										DbParameter titolarecfParam = cmd2.CreateParameter();
										titolarecfParam.DbType = DbType.String;
										titolarecfParam.Value = reader["titolarecf"];
										titolarecfParam.ParameterName = "@titolarecf";
										cmd2.Parameters.Add(titolarecfParam);

										DbParameter titolarenomeParam = cmd2.CreateParameter();
										titolarenomeParam.DbType = DbType.String;
										titolarenomeParam.Value = reader["titolarenome"];
										titolarenomeParam.ParameterName = "@titolarenome";
										cmd2.Parameters.Add(titolarenomeParam);

										DbParameter printedParam = cmd2.CreateParameter();
										printedParam.DbType = DbType.String;
										printedParam.Value = reader["printed"];
										printedParam.ParameterName = "@printed";
										cmd2.Parameters.Add(printedParam);

										DbParameter printed_by_senderParam = cmd2.CreateParameter();
										printed_by_senderParam.DbType = DbType.String;
										printed_by_senderParam.Value = reader["printed_by_sender"];
										printed_by_senderParam.ParameterName = "@printed_by_sender";
										cmd2.Parameters.Add(printed_by_senderParam);

										DbParameter sender_idParam = cmd2.CreateParameter();
										sender_idParam.DbType = DbType.String;
										sender_idParam.Value = reader["sender_id"];
										sender_idParam.ParameterName = "@sender_id";
										cmd2.Parameters.Add(sender_idParam);

										DbParameter receiver_idParam = cmd2.CreateParameter();
										receiver_idParam.DbType = DbType.String;
										receiver_idParam.Value = reader["receiver_id"];
										receiver_idParam.ParameterName = "@receiver_id";
										cmd2.Parameters.Add(receiver_idParam);

										DbParameter infoParam = cmd2.CreateParameter();
										infoParam.DbType = DbType.String;
										infoParam.Value = reader["info"];
										infoParam.ParameterName = "@info";
										cmd2.Parameters.Add(infoParam);
										try
										{
											cmd2.ExecuteNonQuery();
											// An id is recorded only after its insert succeeds, so
											// DeleteRows never removes a row that was not copied.
											exportedIdRows.Add((Guid)id);//* righe esportate
										}
										catch (Exception e)
										{
											// A failed insert is logged with its id and skipped,
											// and the loop goes on with the next row.
											log.WriteLine(DateTime.Now.ToString("dd-MM-yyyy hh:mm:ss") + " ID: " + ((Guid)id).ToString() + " ERROR " + e.Message + " ");
										}
									}
								}
							}

							// Closing the reader here ends the read before the end-of-year message
							// is logged.
							reader.Close();

							log.WriteLine(DateTime.Now.ToString("dd-MM-yyyy hh:mm:ss") + " EXPORT ANNO " + year.ToString() + " DAL " + dateFrom.ToShortDateString() + " AL " + dateTo.ToShortDateString() + " FINE");
						}
					}
				}
			}
			catch (Exception e)
			{
				// Rows inserted before the failure stay in the year file. The caller then skips
				// zipping and deleting for this year, so the unzipped db3 is left on disk.
				log.WriteLine(DateTime.Now.ToString("dd-MM-yyyy hh:mm:ss") + " ERRORE: " + e.Message);
				bSuccess = false;
			}

			return bSuccess;
		}

		private static string GetInserTemplate()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("INSERT INTO app_queue ");
			sb.AppendLine("            (id,");
			sb.AppendLine("             data_ext,");
			sb.AppendLine("             data_int,");
			sb.AppendLine("             print_buffer,");
			sb.AppendLine("             patient_id,");
			sb.AppendLine("             prescription_id,");
			sb.AppendLine("             status,");
			sb.AppendLine("             iup,");
			sb.AppendLine("             nre,");
			sb.AppendLine("             note,");
			sb.AppendLine("             dataset_version,");
			sb.AppendLine("             project_name,");
			sb.AppendLine("             date_upd,");
			sb.AppendLine("             time_last,");
			sb.AppendLine("             concessossn,");
			sb.AppendLine("             titolarecf,");
			sb.AppendLine("             titolarenome,");
			sb.AppendLine("             printed,");
			sb.AppendLine("             printed_by_sender,");
			sb.AppendLine("             sender_id,");
			sb.AppendLine("             receiver_id,");
			sb.AppendLine("             info)");
			sb.AppendLine("VALUES      (@id,");
			sb.AppendLine("             @data_ext,");
			sb.AppendLine("             @data_int,");
			sb.AppendLine("             @print_buffer,");
			sb.AppendLine("             @patient_id,");
			sb.AppendLine("             @prescription_id,");
			sb.AppendLine("             @status,");
			sb.AppendLine("             @iup,");
			sb.AppendLine("             @nre,");
			sb.AppendLine("             @note,");
			sb.AppendLine("             @dataset_version,");
			sb.AppendLine("             @project_name,");
			sb.AppendLine("             @date_upd,");
			sb.AppendLine("             @time_last,");
			sb.AppendLine("             @concessossn,");
			sb.AppendLine("             @titolarecf,");
			sb.AppendLine("             @titolarenome,");
			sb.AppendLine("             @printed,");
			sb.AppendLine("             @printed_by_sender,");
			sb.AppendLine("             @sender_id,");
			sb.AppendLine("             @receiver_id,");
			sb.AppendLine("             @info");
			sb.AppendLine("); ");
			return sb.ToString();
		}

		/// <summary>
		/// Gets the earliest date_upd from the first row of an ascending sort. It returns the
		/// current time when the table is empty, the value is null, or any error occurs, because
		/// the catch discards the exception.
		/// </summary>
		internal static DateTime GetOldestDateTimeFromAppQueue()
		{
			DateTime data = DateTime.Now;

			object lastInsertId;

			string dateCommandText = "select date_upd from app_queue order by date_upd limit 1";
			try
			{
				using (DbConnection conn = CreateConnection(_connectionParams.ConnectionString()))
				{
					using (DbCommand dateCommand = conn.CreateCommand())
					{
						dateCommand.CommandText = dateCommandText;
						lastInsertId = dateCommand.ExecuteScalar();
					}
				}

				if (lastInsertId != null && lastInsertId != DBNull.Value)
				{
					data = Convert.ToDateTime(lastInsertId);
				}
			}
			catch
			{ }

			// Writes to the shared log without a null check, so it needs
			// ExecuteAppQueueBackupAndClean to have opened the log first.
			log.WriteLine("DATA PRESCRIZIONE PIU' VECCHIA: " + data.ToString());
			return data;
		}

		/// <summary>
		/// Returns a connection that is already open, and the caller must dispose of it. The
		/// "Npgsql" provider has to be registered with DbProviderFactories, or GetFactory throws.
		/// </summary>
		private static DbConnection CreateConnection(string _connectionString)
		{
			DbProviderFactory factory =
				DbProviderFactories.GetFactory("Npgsql");
			DbConnection connection = factory.CreateConnection();
			connection.ConnectionString = _connectionString;
			connection.Open();
			return connection;
		}

		/// <summary>
		/// Opens, or creates if missing, the SQLite version 3 file at dbPath through the registered
		/// System.Data.SQLite provider. The caller owns and disposes of the connection.
		/// </summary>
		private static System.Data.Common.DbConnection CreateConnectionLite(int year, string dbPath)
		{
			DbProviderFactory factory = DbProviderFactories.GetFactory("System.Data.SQLite");
			string connectionString = "Data Source=" + dbPath + ";Version=3;";
			DbConnection conn = factory.CreateConnection();
			conn.ConnectionString = connectionString;
			conn.Open();
			return conn;
		}
	}
}
