/*
 * Drains a queue of SynchroData items with several concurrent workers. For each item, a worker
 * opens source and target PostgreSQL connections and fills in a missing pa_medi or codice_fiscale
 * from the users table. It then runs the operation chosen by item.type: patient analysis, RRS
 * conversion, showing or fixing duplicates, a templated SQL script or query, or a Synchro_Doctor
 * run. StartSynchroFunction loads the queue from MilleNet, stamps the requested type on every item
 * and starts the workers, which share the queue through TryDequeue. Call set_logger before
 * StartSynchroFunction, because _logger is used at once. Workers add their numeric results to the
 * static countDuplicated under a lock on typeof(TaskSynchro).
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.Runtime.InteropServices;
using System.Collections.Concurrent;

using System.Security.Cryptography;
using System.Text;

using Npgsql;

using Google.Protobuf.Collections;
using System.Threading.Tasks;

using CSharpVitamins;
using NewRRS;
using NewRRS.Settings;
using SynchroNameSpace;

using Microsoft.Extensions.Logging;

using IMVC_Doctor;
using SyncRRS_New;

namespace LibNewRRS
{
   public class TaskSynchro
   {
      /// <summary>
      /// Total across all workers of the current run, reset by StartSynchroFunction. Its meaning
      /// depends on the type. It sums duplicate counts for the duplicate modes, affected rows for
      /// SQL_SCRIPT and the last integer column-0 value per item for SQL_QUERY. Read it only after
      /// the returned tasks have completed.
      /// </summary>
      public static long countDuplicated;
      /// <summary>
      /// Shared by every worker and passed to MilleNet, MillewinDB and MilleRRS. Per-item loggers
      /// from IFactoryLogger are separate.
      /// </summary>
      private static ILogger _logger;

      /// <summary>
      /// Must run before StartSynchroFunction, since that method logs through _logger and hands it
      /// to MilleNet straight away.
      /// </summary>
      public static void set_logger(ILogger logger)
      {
         _logger = logger;
      }

      // Escapes a value placed inside a single-quoted SQL string literal of a script template.
      private static string QuoteLiteralContent(string value)
      {
         // Doubles each single quote so the value can sit inside a '...' literal of the SQL_SCRIPT
         // or SQL_QUERY template. For example, O'B becomes O''B. A null value stays null.
         return value?.Replace("'", "''");
      }
       /// <summary>
       /// Returns tasks that are already running, not tasks waiting to be started, so the caller
       /// only awaits them. For example, with nThreads 4 and 10 queued items, four workers compete
       /// for the 10 items and each item goes to exactly one of them. With nThreads 0 the list is
       /// empty and nothing is processed. Extra workers beyond the item count find the queue empty
       /// and return "Ok" at once.
       /// </summary>
       public static List<Task> StartSynchroFunction(List<String> codici_fiscali,int nThreads, Synchro.synchro_type type, IFactoryView_Doctor Factory, IFactoryLogger factoryLogger)
       {
         // The reset is not locked, so call this only when no workers from a previous run are
         // still adding to the counter.
         countDuplicated = 0;
          // The queue is built once and shared by every worker started below. Its order is the
          // order in which items are handed out.
          ConcurrentQueue<SynchroData> item_queue = MilleNet.GetIstance(_logger).GetSynchroData(codici_fiscali);
          // Enumerating a ConcurrentQueue does not remove anything. Because the loop assigns
          // data.type, SynchroData must be a reference type, so workers that later dequeue these
          // same objects see the stamped type.
          foreach(SynchroData data in item_queue)
          {
               string codice_fiscale = data.codice_fiscale;
               data.type = type;
               _logger.LogInformation($"StartSynchroFunction:, {data.codice_fiscale} {data?.pa_medi} - {data.type}, {data?.source_host}, {data?.source_endpoint}, {data?.source_db_name},\r\n                                                                                                                    {data?.target_host}, {data?.target_endpoint}, {data?.target_db_name}");
            
          }
         
         List<Task> tasks = new List<Task>();

             set_logger(_logger);
             // Each call to the async worker runs synchronously on this thread until its first
             // await that does not complete at once, and only then returns its Task. Workers are
             // therefore concurrent tasks, not dedicated threads.
             for (int i = 0; i < nThreads; i++)
             {
                // The cast only widens Task<string> to Task. The "Ok" result is not used here.
                tasks.Add( (Task)_TaskSynchroFunction(item_queue, Factory, factoryLogger, false));
            }
         return tasks;
      }

      public static async Task<string> _TaskSynchroFunction(ConcurrentQueue<SynchroData> item_queue, IFactoryView_Doctor Factory, IFactoryLogger factoryLogger, bool convert_enable = false)
      {
         // These are declared outside the item loop and reset to null at the end of each item. The
         // null checks and the lookups that follow depend on starting every item without the
         // previous item's objects.
         RRS local = null, remote = null;
         NpgsqlConnection SourceConnection = null, TargetConnection = null;
         string ConnString;
         try
         {
            bool record_found = false;


            // TryDequeue makes the workers take items atomically, so no item is processed twice.
            // The loop ends when the queue is empty, or earlier if an exception escapes to the
            // catch below.
            while (item_queue.TryDequeue(out SynchroData item))
            {
               ///                                 ///
               ///              GUI                ///
               ///                                 ///
               IView_Doctor win = Factory.ViewCreate();

               win.Show();

               // If the parameterless call yields null, the first connection opened for this item
               // is used to initialise MillewinDB through the overload that takes a connection,
               // view and logger. The source connection is tried first, then the target.
               MillewinDB DB = MillewinDB.GetIstance();

               // The title is pa_medi if set, otherwise codice_fiscale, otherwise source_db_name.
               if (string.IsNullOrEmpty(item.pa_medi))
               {
                  if (string.IsNullOrEmpty(item.codice_fiscale))
                  {
                     win.set_title_text(item.source_db_name);
                  }
                  else
                  {
                     win.set_title_text(item.codice_fiscale);
                  }
               }
               else
                  win.set_title_text(item.pa_medi);




               // The source is used only when host, database name and endpoint are all non-blank.
               // Unlike the target checks, these call Trim directly, so each of the three source
               // fields must be non-null.
               if (item.source_host.Trim() != string.Empty
                   && item.source_db_name.Trim() != string.Empty
                   && item.source_endpoint.Trim() != string.Empty)
               {
                  // The endpoint is the port and goes through int.Parse. A non-numeric value
                  // throws FormatException, which reaches the outer catch and ends this worker's
                  // loop. The source gets a CommandTimeout of 3000 seconds, while the target gets
                  // 300.
                  ConnString = new NpgsqlConnectionStringBuilder
                  {
                     Host = item.source_host.Trim(),
                     Database = item.source_db_name.Trim(),
                     Username = "dba",
                     Password = "<db_password>",
                     Port = int.Parse(item.source_endpoint.Trim()),
                     Pooling = true,
                     MinPoolSize = 5,
                     MaxPoolSize = 100,
                     SslMode = SslMode.Prefer,
                     KeepAlive = 300,
                     CommandTimeout = 3000,
                     Timeout = 300,
                     ConnectionIdleLifetime = 300,
                     NoResetOnClose = true,
                     ApplicationName = "NewRRSNpgsqlClient",
                     IncludeErrorDetail = true,
                     ReadBufferSize = 18000,
                     WriteBufferSize = 18000
                  }.ConnectionString;

                  // With Pooling on, connections sharing this exact string come from one Npgsql
                  // pool of 5 to 100 connections, across all workers.
                  SourceConnection = new NpgsqlConnection(ConnString);

                  await SourceConnection.OpenAsync();

                  if (SourceConnection == null)
                  {
                     _logger.LogError("Error open DBMS: " + item.source_host + "/" + item.source_db_name);
                     continue;
                  }

                  if (DB == null)
                  {
                      DB = MillewinDB.GetIstance(SourceConnection, win,_logger);
                  } 

                 // The source is wrapped with false as the second argument and the target with
                 // true, along with each side's db type.
                 local = new MilleRRS(SourceConnection, false,_logger, item.source_db_type);
               }
               // The target is opened only when db name, host and endpoint are all non-blank. The
               // null-conditional Trim lets any of them be null.
               if (!string.IsNullOrEmpty(item.target_db_name?.Trim()))
               {
                  if (!string.IsNullOrEmpty(item.target_host?.Trim()))
                  {
                     if (!string.IsNullOrEmpty(item.target_endpoint?.Trim()))
                     {
                        // The settings match the source connection except for the shorter
                        // CommandTimeout.
                        ConnString = new NpgsqlConnectionStringBuilder
                        {
                           Host = item.target_host.Trim(),
                           Database = item.target_db_name.Trim(),
                           Username = "dba",
                           Password = "<db_password>",
                           Port = int.Parse(item.target_endpoint.Trim()),
                           Pooling = true,
                           MinPoolSize = 5,
                           MaxPoolSize = 100,
                           SslMode = SslMode.Prefer,
                           KeepAlive = 300,
                           CommandTimeout = 300,
                           Timeout = 300,
                           ConnectionIdleLifetime = 300,
                           NoResetOnClose = true,
                           ApplicationName = "NewRRSNpgsqlClient",
                           IncludeErrorDetail = true,
                           ReadBufferSize = 18000,
                           WriteBufferSize = 18000
                        }.ConnectionString;

                        TargetConnection = new NpgsqlConnection(ConnString);
                        await TargetConnection.OpenAsync();

                        if (TargetConnection == null)
                        {
                           _logger.LogError("Error open DBMS: " + item.target_host + "/" + item.target_db_name);
                           return "Error";
                        }

                        if (DB == null)
                        {
                            DB = MillewinDB.GetIstance(TargetConnection, win,_logger);
                        }                      
                        // For AllDB items, remote is given a null logger below, because no target
                        // logger is created for them.
                        remote = new MilleRRS(TargetConnection, true,_logger, item.target_db_type);
                     }
                  }
               }
               /// find pa_medi if codice fiscale is not given
               /// 

               // find pa_medi by cf on source DB
               if (string.IsNullOrEmpty(item.pa_medi)
                   && SourceConnection != null
                   && !string.IsNullOrEmpty(item.codice_fiscale))
               {
                  // The four lookups form one if/else chain, so at most one runs per item. Missing
                  // pa_medi is looked up by ut_cf, on the source first, else on the target.
                  // Otherwise, missing codice_fiscale is looked up by userid, on the target first,
                  // else on the source.
                  using (NpgsqlCommand cmdselect_source = new NpgsqlCommand("", SourceConnection))
                  {
                     cmdselect_source.CommandText = "SELECT userid, parola from users WHERE ut_cf = @cf";
                     cmdselect_source.Parameters.AddWithValue("@cf", item.codice_fiscale);
                     using (NpgsqlDataReader reader_cf = cmdselect_source.ExecuteReader())
                     {
                        // Read moves to the first row if there is one. When several users share
                        // the ut_cf, only the first returned row is used. When there is no row,
                        // the item fields keep their values.
                        reader_cf.Read();

                        if (reader_cf.HasRows)
                        {
                           // GetString throws if the column is SQL NULL, and that exception ends
                           // this worker through the outer catch.
                           item.pa_medi = reader_cf.GetString(0);
                           item.parola = reader_cf.GetString(1);
                        }
                     }
                  }

               }
               // find pa_medi by cf on target DB
               else if (string.IsNullOrEmpty(item.pa_medi)
                   && TargetConnection != null
                   && !string.IsNullOrEmpty(item.codice_fiscale))
               {
                  using (NpgsqlCommand cmdselect_source = new NpgsqlCommand("", TargetConnection))
                  {
                     cmdselect_source.CommandText = "SELECT userid, parola from users WHERE ut_cf = @cf";
                     cmdselect_source.Parameters.AddWithValue("@cf", item.codice_fiscale);
                     using (NpgsqlDataReader reader_cf = cmdselect_source.ExecuteReader())
                     {
                        reader_cf.Read();

                        if (reader_cf.HasRows)
                        {
                           item.pa_medi = reader_cf.GetString(0);
                           item.parola = reader_cf.GetString(1);
                        }
                     }
                  }
               }

               /// find cf  by pa_medi on target DB
               /// 
               else if (string.IsNullOrEmpty(item.codice_fiscale)
                   && TargetConnection != null
                   && !string.IsNullOrEmpty(item.pa_medi))
               {
                  // This reverse lookup runs only when pa_medi is known and codice_fiscale is
                  // empty. It also fills parola, which the RRS_CONVERTER branch needs.
                  using (NpgsqlCommand cmdselect_target = new NpgsqlCommand("", TargetConnection))
                  {
                     cmdselect_target.CommandText = "SELECT ut_cf, parola from users WHERE userid = @userid";
                     cmdselect_target.Parameters.AddWithValue("@userid", item.pa_medi);
                     using (NpgsqlDataReader reader_medi = cmdselect_target.ExecuteReader())
                     {
                        reader_medi.Read();

                        if (reader_medi.HasRows)
                        {
                           item.codice_fiscale = reader_medi.GetString(0);
                           item.parola = reader_medi.GetString(1);
                        }
                     }
                  }
               }
               /// find cf  by pa_medi on source DB
               /// 
               else if (string.IsNullOrEmpty(item.codice_fiscale)
                   && SourceConnection != null
                   && !string.IsNullOrEmpty(item.pa_medi))
               {
                  using (NpgsqlCommand cmdselect_source = new NpgsqlCommand("", SourceConnection))
                  {
                     cmdselect_source.CommandText = "SELECT ut_cf, parola from users WHERE userid = @userid";
                     cmdselect_source.Parameters.AddWithValue("@userid", item.pa_medi);
                     using (NpgsqlDataReader reader_medi = cmdselect_source.ExecuteReader())
                     {
                        reader_medi.Read();

                        if (reader_medi.HasRows)
                        {
                           item.codice_fiscale = reader_medi.GetString(0);
                           item.parola = reader_medi.GetString(1);
                        }
                     }
                  }
               }
               // check errors
               if (item.AllDB == false)
               {
                  // For single-doctor items, an item with no usable connection is skipped. An item
                  // still lacking both pa_medi and codice_fiscale after the lookups is closed and
                  // skipped. AllDB items pass on even without these identifiers.
                  if (local == null && remote == null) continue;
                  if (string.IsNullOrEmpty(item.pa_medi))
                  {
                      if (string.IsNullOrEmpty(item.codice_fiscale))
                      {
                         local?.Close();
                         remote?.Close();
                         local = null;
                         remote = null;
                         SourceConnection = null;
                         TargetConnection = null;
                         win.Close();
                         continue;
                      }
                  }
               }

               //////////////////////
               // define loggers
               //
               DateTime start = DateTime.Now;
               // These are read only when codice_fiscale is known, and they appear only in the
               // duplicate-search log lines.
               bool SyncML=false, NewRRS =false;

               MilleNet MN = MilleNet.GetIstance(_logger);

               string log_source_name = null,log_target_name = null;

               // The log file names are chosen here. For example, pa_medi 7 with no codice_fiscale
               // gives 7_source_ and 7_target_. A non-empty codice_fiscale overrides both names
               // with its own prefix. For an AllDB item, the target name is still never used,
               // because the target logger is created only when AllDB is false.
               if (item.AllDB == false)
               {
                  log_source_name = item.pa_medi + "_source_";
                  log_target_name = item.pa_medi + "_target_";
               }
               else
                  log_source_name = item.source_db_name;

               if (string.IsNullOrEmpty(item.codice_fiscale) == false)
               {
                  log_source_name = item.codice_fiscale + "_source_";
                  log_target_name = item.codice_fiscale + "_target_";

                  // get data for set at the end
                  SyncML = MN.GetSynchroAuthorization(item.codice_fiscale, "SYNCML");
                  // These flags are read before any conversion step can clear them. They are used
                  // for logging only.
                  NewRRS = MN.GetSynchroAuthorization(item.codice_fiscale, "NEW RRS");

               }


               var logger_source = factoryLogger.CreateLogger(log_source_name);
               ILogger logger_target = null;
               if (item.AllDB == false)
               {
                  // AllDB items get no target logger. The null-conditional calls below then do
                  // nothing, and remote receives a null logger.
                  logger_target = factoryLogger.CreateLogger(log_target_name);
               }
               // The entry assembly version is written only to the target log.
               logger_target?.LogInformation("Concentrator release " + Assembly.GetEntryAssembly().GetName().Version?.ToString());
               logger_target?.LogDebug("Debug Log Enabled");


               // From here on, each RRS object writes to its per-item log rather than the shared
               // _logger.
               local?.set_logger(logger_source);
               remote?.set_logger(logger_target);
               //
               // END loggers

               bool SYNCML = false, NEWRRS = false;
               // StartSynchroFunction always passes false, so this block and the matching restore
               // at the end run only for callers that pass true. Both authorizations are cleared
               // and "X" is posted through ApiCaller before the operation runs. For
               // EMIT_ALL_WITH_GETTONI, the previous values are saved first so they can be put
               // back later.
               if (convert_enable == true)
               {

                  if (item.type == Synchro.synchro_type.EMIT_ALL_WITH_GETTONI)
                  {
                     // salva variabili
                     SYNCML = MN.GetSynchroAuthorization(item.codice_fiscale, "SYNCML");
                     // The saved values are restored at the end only for this type. Other types
                     // end with NEW RRS set to true and SYNCML left false.
                     NEWRRS = MN.GetSynchroAuthorization(item.codice_fiscale, "NEW RRS");
                  }
                  // resetta settings
                  MN.SetSynchroAuthorization(item.codice_fiscale, "SYNCML", false);
                  // The flags are cleared in MilleNet before the post. If the post then fails,
                  // they stay cleared.
                  MN.SetSynchroAuthorization(item.codice_fiscale, "NEW RRS", false);
                  var api = new ApiCaller();
                  try
                  {
                     var response = api.ExecutePostRequest(item.codice_fiscale, "X");
                     Console.WriteLine(response);
                  }
                  catch (Exception ex)
                  {
                     // The rethrown exception reaches the outer catch. It logs the message and
                     // stops this worker, leaving the remaining items to the other workers.
                     throw new Exception("Si è verificato un errore: " + ex.Message);
                  }
               }

               long count = 0;

               int numOverSize = 0;
               if (item.type == Synchro.synchro_type.ANALYZE_PATIENTS)
               {


                  // The loop blocks on .Result inside Task.Run, so the waits tie up a pool thread
                  // rather than this async method.
                  await Task.Run(() =>
                  {
                     // increase max message size for this
                     int old_max_message_size = global.MAXMESSAGESIZERGRPC;
                     // item.SQLscript carries a size in megabytes for this mode. For example, "8"
                     // gives 8 * 1024 * 1024 = 8388608 bytes. global.MAXMESSAGESIZERGRPC is
                     // static, so every worker sees the new limit until it is restored after the
                     // loop.
                     global.MAXMESSAGESIZERGRPC = int.Parse(item.SQLscript) * 1024 * 1024;

                     Box box_input = new Box();

                     // The 1800 timestamp asks for every pazienti row of this pa_medi. This mode
                     // needs local, so it requires a source connection.
                     box_input.Parameters["table"] = "pazienti";
                     box_input.Parameters["time_rilascio"] = "1800-01-01 00:00:00-00:00";
                     box_input.Parameters["pa_medi"] = item.pa_medi;
                     Box patients = local.get_rowid_of_records_changed(box_input).Result;

                     Box chiavi = new Box();
                     win.set_label_text("Pazienti totali da analizzare:");
                     win.set_view_name("Analisi dei dati del medico " + item.pa_medi);
                     win.set_label_description("Analisi pazienti in corso...");
                     // The progress bar maximum is set to the patient count, and the value then
                     // runs from 1 up to that count.
                     win.count_records(patients.Codes.Keys.Count);

                     int p = 1;
                     numOverSize = 0;
                     foreach (var key in patients.Codes.Keys)
                     {
                        win.set_value(p++);
                        // Clearing Codes before each call means exactly one patient key is sent
                        // each time, so an oversize reply can be counted per patient.
                        chiavi.Codes.Clear();
                        chiavi.Codes[key] = "";
                        chiavi.Parameters["SyncPrescriptionsEnabled"] = "yes";
                        Box elenco = local.emit_patients(chiavi).Result;
                        // Only an Error parameter equal to MaxSizeExceed is counted. Other errors
                        // are ignored.
                        if (elenco.Parameters.ContainsKey("Error") && elenco.Parameters["Error"] == "MaxSizeExceed")
                        {
                           numOverSize++;
                        }
                     }
                     // restore grpc max message size
                     global.MAXMESSAGESIZERGRPC = old_max_message_size;

                     _logger.LogInformation($"Terminated oversize patients search for {item.pa_medi} detected n°{numOverSize} patients.");

                     // end execution
                     return;

                  });


               }
               else if (item.type == Synchro.synchro_type.RRS_CONVERTER)
               {
                  // ON CONFLICT turns each insert into an update when the (userid, opzione) pair
                  // already exists, so running the conversion again just overwrites valore. The
                  // same command is executed once per option, with only the parameters changing.
                  String query = "INSERT INTO user_opzioni (userid, opzione, valore, data_upd, time_last)   VALUES (@userId, @option, @value, now(), now()) \r\n                                            " +
                      "ON CONFLICT (userid, opzione) DO UPDATE SET valore = EXCLUDED.valore, data_upd = now(), time_last = now();";


                  using (NpgsqlCommand cmd = new NpgsqlCommand(query, SourceConnection))
                  {

                     // AddWithValue appends parameters, so they are cleared before each execution
                     // to avoid duplicate names. Because the parameters are named, the order they
                     // are added in does not matter.
                     cmd.Parameters.Clear();
                     cmd.Parameters.AddWithValue("@userId", item.pa_medi);
                     cmd.Parameters.AddWithValue("@option", "cloudenabled");
                     cmd.Parameters.AddWithValue("@value", "True");

                     await cmd.ExecuteNonQueryAsync();
                     cmd.Parameters.Clear();
                     cmd.Parameters.AddWithValue("@option", "NewRRS_cloud_enabled");
                     cmd.Parameters.AddWithValue("@userId", item.pa_medi);
                     cmd.Parameters.AddWithValue("@value", "True");

                     await cmd.ExecuteNonQueryAsync();

                     cmd.Parameters.Clear();
                     cmd.Parameters.AddWithValue("@option", "sincronizzazione");
                     cmd.Parameters.AddWithValue("@userId", item.pa_medi);
                     cmd.Parameters.AddWithValue("@value", "True");

                     await cmd.ExecuteNonQueryAsync();

                     cmd.Parameters.Clear();
                     string valore;
                     // The encrypted form comes from Norritix32W0.rrs_pwd_crypt and is produced
                     // only on Windows. Elsewhere, a fixed placeholder text is stored between the
                     // separators.
                     if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                        valore = item.username + "|" + Norritix32W0.rrs_pwd_crypt(item.parola) + "|";
                     else
                        valore = item.username + "|NoWindowsVersion|";
                     // valore is split across two options at 60 characters. For example, a
                     // 75-character value stores characters 0 to 59 in PSSP_RRS_9 and the
                     // remaining 15 in PSSP_RRS_9_2. A value of 60 characters or fewer writes only
                     // PSSP_RRS_9 and leaves any existing PSSP_RRS_9_2 row unchanged.
                     if (valore.Length <= 60)
                     {

                        cmd.Parameters.AddWithValue("@userId", item.pa_medi);
                        cmd.Parameters.AddWithValue("@option", "PSSP_RRS_9");
                        cmd.Parameters.AddWithValue("@value", valore);
                        await cmd.ExecuteNonQueryAsync();
                     }
                     else
                     {
                        cmd.Parameters.AddWithValue("@userId", item.pa_medi);
                        cmd.Parameters.AddWithValue("@option", "PSSP_RRS_9");
                        cmd.Parameters.AddWithValue("@value", valore.Substring(0, 60));
                        await cmd.ExecuteNonQueryAsync();

                        cmd.Parameters.Clear();
                        cmd.Parameters.AddWithValue("@userId", item.pa_medi);
                        cmd.Parameters.AddWithValue("@option", "PSSP_RRS_9_2");
                        cmd.Parameters.AddWithValue("@value", valore.Substring(60));
                        await cmd.ExecuteNonQueryAsync();
                     }

                     // The same parola is also passed to MilleNet under codice_fiscale.
                     MN.SetPwd(item.codice_fiscale, item.parola);

                     // CommandText is the upsert template, so this log line shows the statement
                     // but not the parameter values.
                     _logger.LogInformation($"CF: '{item.codice_fiscale}' DB: {item.source_db_name} HOST: {item.source_host} {cmd.CommandText} -" +
                                 $"  Userid: {item.pa_medi}");

                  }
               }
               else if (item.type == Synchro.synchro_type.SHOW_DUPLICATED_PATIENTS
                        || item.type == Synchro.synchro_type.SHOW_DUPLICATED_PATIENTS_ONLY_TARGET
                        || item.type == Synchro.synchro_type.SHOW_DUPLICATED_PATIENTS_ONLY_SOURCE)
               {
                  // The both-sides type runs the source search and then the target search. count
                  // holds the last result, but each result is added to countDuplicated separately.
                  if (item.type == Synchro.synchro_type.SHOW_DUPLICATED_PATIENTS
                           || item.type == Synchro.synchro_type.SHOW_DUPLICATED_PATIENTS_ONLY_SOURCE)
                  {
                     // The source search logs to the source logger and reports progress on this
                     // item's view.
                     Synchro Sync = new Synchro(logger_source, win);

                     count = await Task.Run(() => Sync.Search_Duplicated_Patients(local, item.pa_medi, true, false));

                     _logger.LogInformation($"N°: {count} duplicated patients for {item.pa_medi} on source: {item.source_host} {item.source_endpoint} {item.source_db_name}" +
                                            $", SyncML: {SyncML}, NewRRS: {NewRRS}" +
                                            $", search time: {DateTime.Now - start}");
                     // countDuplicated += count is a read-modify-write on a shared static long, so
                     // concurrent workers must serialise it. Every update in this method locks the
                     // same typeof(TaskSynchro) object.
                     lock (typeof(TaskSynchro))

                        countDuplicated += count;
                  }
                  if (item.type == Synchro.synchro_type.SHOW_DUPLICATED_PATIENTS
                           || item.type == Synchro.synchro_type.SHOW_DUPLICATED_PATIENTS_ONLY_TARGET)
                  {
                     // For AllDB items, logger_target is null here.
                     Synchro Sync = new Synchro(logger_target, win);

                     count = await Task.Run(() => Sync.Search_Duplicated_Patients(remote, item.pa_medi, true, false));

                     _logger.LogInformation($"N°: {count} duplicated patients for {item.pa_medi} on target: {item.target_host} {item.target_endpoint} {item.target_db_name}" +
                                            $",  SyncML: {SyncML}, NewRRS: {NewRRS}" +
                                            $", search time: {DateTime.Now - start}");
                     lock (typeof(TaskSynchro))
                        countDuplicated += count;
                  }

               }
               else if(item.type == Synchro.synchro_type.FIX_DUPLICATED_PATIENTS
                        || item.type == Synchro.synchro_type.FIX_DUPLICATED_PATIENTS_ONLY_TARGET
                        || item.type == Synchro.synchro_type.FIX_DUPLICATED_PATIENTS_ONLY_SOURCE)
               {                  
                  if(item.type == Synchro.synchro_type.FIX_DUPLICATED_PATIENTS
                     || item.type == Synchro.synchro_type.FIX_DUPLICATED_PATIENTS_ONLY_SOURCE)
                  {
                     Synchro Sync = new Synchro(logger_source, win);

                     // The only difference from the show branch is that the last argument is true.
                     count = await Task.Run(() => Sync.Search_Duplicated_Patients(local, item.pa_medi, true, true));

                     _logger.LogInformation($"N°: Fixed {count} duplicated patients for {item.pa_medi} on source: {item.source_host} {item.source_endpoint} {item.source_db_name}" +
                                            $", SyncML: {SyncML}, NewRRS: {NewRRS}" +
                                            $",  search time: {DateTime.Now - start}");
                     lock (typeof(TaskSynchro))
                        countDuplicated += count;
                  }
                  if(item.type == Synchro.synchro_type.FIX_DUPLICATED_PATIENTS
                     || item.type == Synchro.synchro_type.FIX_DUPLICATED_PATIENTS_ONLY_TARGET)
                  {
                     Synchro Sync = new Synchro(logger_target, win);

                     count = await Task.Run(() => Sync.Search_Duplicated_Patients(remote, item.pa_medi, true, true));

                     _logger.LogInformation($"N°: Fixed {count} duplicated patients for {item.pa_medi} on target: {item.target_host} {item.target_endpoint} {item.target_db_name}" +
                                           $", SyncML: {SyncML}, NewRRS: {NewRRS}" +
                                           $",  search time: {DateTime.Now - start}");
                     lock (typeof(TaskSynchro))
                        countDuplicated += count;
                  }
               }
               else if (item.type == Synchro.synchro_type.SQL_SCRIPT)
               {
                  // SQL_SCRIPT runs item.SQLscript once per item on the source connection, so a
                  // source connection is required.
                  using (NpgsqlCommand cmd = new NpgsqlCommand("", SourceConnection))
                  {

                     // SQLscript is a composite format string whose {0} receives the quoted
                     // pa_medi. For example, WHERE userid='{0}' with pa_medi O'B becomes WHERE
                     // userid='O''B'. Any other literal brace in the template must be written as
                     // {{ or }}, or string.Format throws.
                     cmd.CommandText = string.Format(item.SQLscript, QuoteLiteralContent(item.pa_medi));

                     int records = cmd.ExecuteNonQuery();
                     // In this mode, the shared counter totals the rows affected across all items.
                     lock (typeof(TaskSynchro)) countDuplicated += records;

                     _logger.LogInformation($"CF: '{item.codice_fiscale}' DB: {item.source_db_name} HOST: {item.source_host} {cmd.CommandText} - Records affected: {records} - Userid: {item.pa_medi}");
                  }
               }
               else if (item.type == Synchro.synchro_type.SQL_QUERY)
               {
                  // The query's rows are logged one by one. The last integer value found in column
                  // 0 becomes this item's contribution to countDuplicated.
                  using (NpgsqlCommand cmd = new NpgsqlCommand("", SourceConnection))
                  {
                     int rowid = 0;                    
                     cmd.CommandText = string.Format(item.SQLscript, QuoteLiteralContent(item.pa_medi));
                     
                     // The using declaration disposes the reader when the enclosing command block
                     // ends, so the reader is closed before the command is disposed.
                     using var reader = cmd.ExecuteReader();
                     while (reader.Read())
                     {
                        // mostra tutti i campi ritornati dall'sql . Colonna 0 se numerico è la variabile di ritorno                        
                        var columnData = string.Join("\t", Enumerable.Range(0, reader.FieldCount).Select(i => $"{reader.GetName(i)}: '{reader.GetValue(i)}'"));

                        // Each row is logged as tab-separated name: 'value' pairs, prefixed by the
                        // server and database it came from.
                        _logger.LogInformation(SourceConnection.Host + " " + SourceConnection.Database + " " + columnData);


                        // legge colonna 0 se numerica
                        var fieldType = reader.GetFieldType(0);
                        // Each qualifying row overwrites rowid, so the last one wins. For example,
                        // column-0 values 3 then 5 give 5. Rows with a non-integer column 0 leave
                        // rowid unchanged.
                        if (fieldType == typeof(int) || fieldType == typeof(long))
                        {
                           rowid = reader.GetInt32(0);
                        }

                     }
                     lock (typeof(TaskSynchro)) countDuplicated += rowid;
                     // A semicolon-separated line is written only for items whose last counted
                     // value is positive.
                     if (rowid > 0)
                        _logger.LogInformation($"{item.codice_fiscale};{item.pa_medi};" +
                                                                $"{item.source_db_name};{item.source_host};{cmd.CommandText}");
                  }

               }
               else
               {
                  // Every type not matched above goes to Synchro_Doctor with both RRS objects,
                  // either of which may be null.
                  Synchro Sync = new Synchro(logger_source ,win);

                  // An empty string means success. Any other text is logged as an error, and
                  // processing continues with the next item.
                  string ret = await Task.Run(() => Sync.Synchro_Doctor(item.pa_medi, local, remote, item.type, "", ""));
                  if (ret != "")
                     _logger.LogError(ret);               
               }

               // This runs for EMIT_ALL_WITH_GETTONI whether or not convert_enable is set.
               if (item.type == Synchro.synchro_type.EMIT_ALL_WITH_GETTONI)
               {
                  // passa il BE 
                  MN.SetBackEnd(item.codice_fiscale, item.target_db_name);
               }
               //
               // riattiva flags per feature 
               //

               
               if (convert_enable == true)
               {

                  if (item.type == Synchro.synchro_type.EMIT_ALL_WITH_GETTONI)
                  {
                     // ripristina DB attivazioe
                     MN.SetSynchroAuthorization(item.codice_fiscale, "SYNCML", SYNCML);
                     // The flags saved before the copy are restored. "NewRRS" is posted if NEW RRS
                     // was on beforehand, otherwise "X".
                     MN.SetSynchroAuthorization(item.codice_fiscale, "NEW RRS", NEWRRS);
                   
                     var testo = "X";
                     if (NEWRRS)
                        testo = "NewRRS";
                     var api = new ApiCaller();
                     try
                     {
                        var response = api.ExecutePostRequest(item.codice_fiscale, testo);
                        Console.WriteLine(response);
                     }
                     catch (Exception ex)
                     {
                        throw new Exception("Si è verificato un errore: " + ex.Message);
                     }

                     _logger.LogInformation($"TOTAL copy time for {item.codice_fiscale}    {item.pa_medi}: {DateTime.Now - start}");
                  }
                  else
                  {                  
                     // Every other type finishes a conversion with NEW RRS enabled and "NewRRS"
                     // posted, whatever the flag was before.
                     MN.SetSynchroAuthorization(item.codice_fiscale, "NEW RRS", true);
                     var api = new ApiCaller();
                     try
                     {
                        var response = api.ExecutePostRequest(item.codice_fiscale, "NewRRS");
                        Console.WriteLine(response);
                     }
                     catch (Exception ex)
                     {
                        throw new Exception("Si è verificato un errore: " + ex.Message);
                     }

                     _logger.LogInformation($"TOTAL conversion time for {item.codice_fiscale}    {item.pa_medi}: {DateTime.Now - start}");

                  }

               }
               else if (item.type != Synchro.synchro_type.SQL_QUERY)
               {
                  // SQL_QUERY items write no total time line.
                  _logger.LogInformation($"TOTAL synchro time for {item.pa_medi}: {DateTime.Now - start}");
               }

               // Both RRS objects are closed on every normal path. The null-conditional call
               // handles a side that was never opened.
               local?.Close();

               remote?.Close();

               local = null;
               remote = null;
               // Clearing both connection references makes the next item's lookups and null checks
               // ignore this item's connections.
               SourceConnection = null;
               TargetConnection = null;

               win.Close();


               logger_target = null;
            }
         }
         catch (Exception ex)
         {
            // Any exception ends this worker's loop. Only the message is logged, and items still
            // queued are left for the other workers.
            _logger.LogError("ERROR: " + ex.Message);
         }
         // "Ok" is returned both when the queue empties and after a caught exception, so callers
         // cannot tell the two cases apart from the result.
         return "Ok";
      }
   }
}
