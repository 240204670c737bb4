/*
 * Keeps one shared object that holds a cached description of a PostgreSQL database (tables, key
 * columns, functions, indexes) and answers DDL and key lookups from it. The first GetIstance call
 * builds it under a lock, stores the view and logger in static fields and runs Initialize.
 * Initialize loads the schema file from the shared path and keeps it only if its version matches
 * and every table in ListTables is present; otherwise it rebuilds the schema from the connection
 * and saves it. The schema can also be exported as gzip-compressed JSON in a ByteString, or
 * replaced from a ByteString. The get_DDL_* methods need DBSchema to be set by one of these paths,
 * while the table-list getters read fixed arrays.
 */
using CheckER;
using Google.Protobuf;
using IMVC_Doctor;
using Microsoft.Extensions.Logging;
using Npgsql;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using static NewRRS.Settings;
using LibNewRRS;

namespace NewRRS
{
    // Implementa il pattern Singleton
    public sealed class MillewinDB : IDB
    {
        #region SINGLETON
        /// <summary>
        /// Compared for exact string equality with the "DBVersion" parameter of the cached schema
        /// file. For example, a file whose parameter is "1.9" fails the test and is marked for
        /// regeneration.
        /// </summary>
        private const string DBVersion = "2.0";  // Importante, aggiornare la versione del database per ogni modifica
        
        /// <summary>
        /// Set only by the first GetIstance call and used just for progress messages during
        /// Initialize; when null, no progress is reported.
        /// </summary>
        private static IView_Doctor view = null;
        private static MillewinDB instance = null;
        /// <summary>
        /// Null until Initialize loads or builds a schema, or SetSchemaAsByteString replaces it.
        /// Every DDL getter and CeckColumnInPrimaryKeys dereference it.
        /// </summary>
        private CheckER.DatabaseSchema DBSchema;

        /// <summary>
        /// Guards both the one-time creation of instance and the replacement of DBSchema in
        /// SetSchemaAsByteString.
        /// </summary>
        private static readonly object padlock = new object();
        private static ILogger _iLogger = null;

        /// <summary>
        /// Double-checked locking: the outer test skips the lock once the instance exists, and the
        /// inner test stops two threads that both passed the outer test from creating two
        /// instances. The arguments only matter on the first call; later calls ignore them.
        /// </summary>
        public static MillewinDB GetIstance(NpgsqlConnection connection = null, IView_Doctor _view = null, ILogger l = null)
        {
            if (instance == null)
            {
                lock (padlock)
                {
                    if (instance == null)
                    {
                        // The new object is built in a local and published to instance only after
                        // Initialize returns, so no other thread can see a half-loaded schema.
                        // Initialize catches its own exceptions, so the instance is published even
                        // when loading fails.
                        var created = new MillewinDB();
                        view = _view;
                        _iLogger = l;
                        created.Initialize(connection);
                        instance = created;
                    }
                }
            }
            return instance;
        }

        /// <summary>
        /// Returns null if the overload that creates the instance has not run yet.
        /// </summary>
        public static MillewinDB GetIstance()
        {
            return instance;
        }

        MillewinDB()
        {
        }

        void Initialize(NpgsqlConnection connection = null) //"Popola tutte le informazioni sulle tabelle, comprese le primarykeys e le foreignkeys... lo fa solamente quando è null lo schema"
        {
            var RegenerateDBSchema = false;
            try
            {

                if (view != null) view.set_view_name("Carico in memoria lo schema del Millewin");



                // The path is a plain concatenation, so NEWRRS_SHAREDPATH must already end with a
                // directory separator.
                if (!File.Exists(global.NEWRRS_SHAREDPATH + "obj/DBSchema.dat"))
                {
                    RegenerateDBSchema = true;
                }
                else
                {
                    DBSchema = CheckER.CheckER.LoadSchema(global.NEWRRS_SHAREDPATH + "obj/DBSchema.dat");
                    // The progress total equals the number of ListTables entries, matching the one
                    // next_record call per table in the loop below.
                    if (view != null) view.count_records(ListTables.Count);

                    if (DBSchema.Parameters.ContainsKey("DBVersion") && DBSchema.Parameters["DBVersion"] == DBVersion)
                    {

                        // The loop does not stop at the first missing table, so progress still
                        // reaches its total. For example, if the cached schema lacks "figure", the
                        // flag is set and the whole schema is rebuilt.
                        foreach (var t in ListTables.Keys)
                        {
                            if (view != null) view.set_label_text("Acquisizione schema: " + t);

                            if (!DBSchema.Tables.ContainsKey(t))
                            {
                                RegenerateDBSchema = true;
                            }
                            if (view != null) view.next_record();
                        }
                    }
                    else //"Importante" va rigenerato se il DBVersion è differente da quello attuale
                    {
                        RegenerateDBSchema = true;
                    }

                }


                // Regeneration needs a connection. Without one, DBSchema keeps whatever was
                // loaded: an outdated schema if the version or table check failed, or null if the
                // file was absent.
                if (RegenerateDBSchema && connection != null)
                {
                    if (view != null) view.set_view_name("Genero lo schema del database del Millewin");
                    DBSchema = CheckER.CheckER.GetDatabaseSchema(connection, view);
                    CheckER.CheckER.SaveSchema(DBSchema, global.NEWRRS_SHAREDPATH + "obj/DBSchema.dat");
                    _iLogger.LogInformation("Saved Schema on: " + global.NEWRRS_SHAREDPATH + "obj/DBSchema.dat");
                }
                else if (RegenerateDBSchema && connection == null)
                {
                    // Attenzione attenzione, questo è un problema, non posso generare lo schema se non ho la connessione
                    _iLogger.LogError("Cannot initialize MillewinDB singleton: ");
                }
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown, so GetIstance still returns an
                // instance, possibly with DBSchema null.
                if (_iLogger != null) _iLogger.LogError("Error initialize MillewinDB singleton: " + e.Message + "  " + e.StackTrace.ToString());
            }

        }
        #endregion

        #region SCHEMA
        public CheckER.DatabaseSchema GetSchema()
        {
            return DBSchema;
        }

        /// <summary>
        /// Serializes DBSchema to indented JSON, gzips it in memory and returns the compressed
        /// bytes. Errors are logged and then rethrown to the caller.
        /// </summary>
        public async Task<ByteString> GetSchemaAsByteStringAsync()
        {
            try
            {
                ByteString x = null;
                var options = new JsonSerializerOptions
                {
                    WriteIndented = true
                };
                string jsonString = System.Text.Json.JsonSerializer.Serialize(DBSchema, options);

                using var outputStream = new MemoryStream();
                // leaveOpen keeps outputStream usable after the gzip stream closes. Closing
                // gzipStream before reading writes the gzip trailer, so the returned bytes form a
                // complete gzip stream.
                using (var gzipStream = new GZipStream(outputStream, CompressionLevel.Optimal, leaveOpen: true))
                using (var writer = new StreamWriter(gzipStream))
                {
                    await writer.WriteAsync(jsonString);
                    await writer.FlushAsync();
                    writer.Close();
                    gzipStream.Close();
                    outputStream.Position = 0; // Torna all'inizio dello stream per la letturatro
                    x = Google.Protobuf.ByteString.FromStream(outputStream);
                }
                return x;

            }
            catch (Exception x)
            {
                if (_iLogger != null) _iLogger.LogError("An error occurred while getting the schema stream: " + x.Message);
                throw;
            }

        }

        /// <summary>
        /// Turns the bytes into text with Tools.convertByteStringToStringN and parses it as JSON.
        /// DBSchema is replaced under padlock only when parsing yields an object; a JSON null
        /// leaves the current schema in place and returns null.
        /// </summary>
        public DatabaseSchema SetSchemaAsByteString(Google.Protobuf.ByteString Schema)
        {
            try
            {
                DatabaseSchema x = JsonSerializer.Deserialize<DatabaseSchema>(Tools.convertByteStringToStringN(Schema));
                if (x != null) lock (padlock) { DBSchema = x; };
                return x;
            }
            catch (Exception x)
            {
                if (_iLogger != null) _iLogger.LogError("An error occurred while getting the schema stream: " + x.Message);
                throw;
            }
        }


        #endregion


        #region TOOLS

        /// <summary>
        /// A result of at most 21 is treated as an empty table: for example, 21 gives true and 22
        /// gives false.
        /// </summary>
        public override bool check_empty_table_copy_to_binary_result(int lenght)
        {
            return lenght <= 21;
        }


        /// <summary>
        /// Looks the table up directly, without the ContainsKey test the get_DDL_* methods use, so
        /// tableName must already be in the schema.
        /// </summary>
        public override bool CeckColumnInPrimaryKeys(string tableName, string columnName)
        {
            bool Check = false;

            if (DBSchema.Tables[tableName].PrimaryKeys.Contains((columnName)))
            {
                Check = true;
            }

            return Check;
        }


        #endregion


        #region DDL

        Dictionary<string, List<string>> DDL = new()
        {
        };

        /// <summary>
        /// Maps each table name to its key columns; for example, "gettoni" is keyed by gettone_id
        /// and origine. Initialize requires every key here to appear in the cached schema, and
        /// get_Table_Keys answers from this map, not from the schema.
        /// </summary>
        Dictionary<string, string[]> ListTables = new()
    {
        { "users", new string[] { "userid" } },
        { "delstory", new string[] { "ds_id" } },
        { "gettoni", new string[] { "gettone_id", "origine" } },
        { "phone", new string[] { "rowid" } },
        { "agendae", new string[] { "rowid" } },
        { "crossage", new string[] { "rowid" } },
        { "agenda", new string[] {"rowid"} },
        { "ut_story", new string[] { "userid" } },
        { "user_opzioni", new string[] { "userid", "opzione" } },
        { "pazienti", new string[] { "codice" } },
        { "famiglie", new string[] { "cod_fam" } },
        { "nos_002", new string[] { "codice" } },
        { "autorizzazioni", new string[] { "codice", "tipo" } },
        { "cart_pazpbl", new string[] { "codice", "pb_code" } },
        { "cart_profilo", new string[] { "codice" } },
        { "cart_accert", new string[] { "codice", "rowid" } },
        { "cart_certif", new string[] { "codice", "rowid" } },
        { "cart_consig", new string[] { "codice", "rowid" } },
        { "cart_descriz", new string[] { "codice", "rowid" } },
        { "cart_gero_camp", new string[] { "codice", "rowid" } },
        { "cart_incent", new string[] { "codice", "rowid" } },
        { "cart_intoll", new string[] { "codice", "rowid" } },
        { "cart_mlocal", new string[] { "codice", "rowid" } },
        { "cart_paz_ese", new string[] { "codice", "rowid" } },
        { "cart_press", new string[] { "codice", "rowid" } },
        { "cart_problemi", new string[] { "codice", "rowid" } },
        { "cart_riabil", new string[] { "codice", "rowid" } },
        { "cart_scadenze", new string[] { "codice", "rowid", "tabella" } },
        { "cart_terap", new string[] { "codice", "rowid" } },
        { "cart_vaccini", new string[] { "codice", "rowid" } },
        { "cart_immagini", new string[] { "codice", "rowid", "numero", "tipo" } },
        { "cart_virtual", new string[] { "codice", "rowid" } },
        { "cart_visite", new string[] { "codice", "rowid" } },
        { "cart_registri", new string[] { "codice", "rowid" } },
        { "cart_impegnative", new string[] { "codice", "rowid" } },
        { "cart_righe_impegnative", new string[] { "codice", "rowid" } },
        { "cart_concessioni_pip", new string[] { "codice", "rowid" } },
        { "cart_origine_accert", new string[] { "codice", "rowid" } },
        { "app_queue", new string[] { "id" } },
        { "figure", new string[] { "ut_code", "fi_medi" } },
    };

        /// <summary>
        /// Every name here is also a key of ListTables. Users, gettoni, phone, the agenda tables,
        /// ut_story, user_opzioni and figure are left out.
        /// </summary>
        string[] ListSincroTables = new string[]
        {
        "delstory",
        "pazienti",
        "famiglie",
        "nos_002",
        "autorizzazioni",
        "cart_pazpbl",
        "cart_profilo",
        "cart_accert",
        "cart_certif",
        "cart_consig",
        "cart_descriz",
        "cart_gero_camp",
        "cart_incent",
        "cart_intoll",
        "cart_mlocal",
        "cart_paz_ese",
        "cart_press",
        "cart_problemi",
        "cart_riabil",
        "cart_scadenze",
        "cart_terap",
        "cart_vaccini",
        "cart_immagini",
        "cart_virtual",
        "cart_visite",
        "cart_registri",
        "cart_impegnative",
        "cart_righe_impegnative",
        "cart_concessioni_pip",
        "cart_origine_accert",
        "app_queue",

        };



        /// <summary>
        /// Restituisce le utenze del Db
        /// </summary>
        public class UserInfo
        {
            public string accesso_pubblico { get; set; }
            public string nome_rete { get; set; }
            public string tipo_rete { get; set; }
            public string abilitazione { get; set; }
        }

        /// <summary>
        /// Token kinds are string codes "0" to "6" plus "9", and TokeName maps each code to a
        /// readable Italian label.
        /// </summary>
        public static class token
        {
            public const string DELETED_PATIENT = "0";
            public const string OWNER = "1";
            public const string PATIENT = "2";
            public const string FULL_TABLE = "3";
            public const string AGENDA = "4";        // tabella token per caricamento agende (appuntamenti)
            public const string ADDRESSBOOK = "5";    // tabella token per caricamento rubriche
            public const string OPTIONS_USER = "6";    // tabella token per caricamento options degli utenti
            public const string SYNCHRONIZE = "9"; // inizio sincronizzazzione con backend

            public static readonly Dictionary<string, string> TokeName = new()
        {
            { DELETED_PATIENT, "pazienti cancellati" },
            { OWNER, "utente" },
            { PATIENT, "paziente" },
            { FULL_TABLE, "tabella intera" },
            { AGENDA, "agenda" },
            { ADDRESSBOOK , "rubrica" },
            { OPTIONS_USER, "opzioni utente" },
            { SYNCHRONIZE, "Sincro in corso" }
        };
        }

        #endregion

        #region DDL_TOOLS
        /// <summary>
        /// Concatenates every FunctionDefinition in enumeration order with no separator added. It
        /// returns "" when Functions is empty, and logs and returns null when Functions is null.
        /// </summary>
        public override string get_DDL_Functions()
        {
            if (DBSchema.Functions != null)
            {
                string Functions = "";
                foreach (var item in DBSchema.Functions)
                {
                    Functions += item.Value.FunctionDefinition;
                }
                return Functions;
            }
            else
            {
                _iLogger.LogError("Functions not presents in get_DDL_Functions()");
                return null;
            }

        }

        /// <summary>
        /// Returns the temporary-table variant of the table's DDL; get_DDL_Postgres below returns
        /// the permanent one. An unknown table is logged and gives null.
        /// </summary>
        public override string get_DDL_PostgresTemporary(string table)
        {
            if (DBSchema.Tables.ContainsKey(table))
            {
                return DBSchema.Tables[table].CreateTempTableSql;
            }
            else
            {
                _iLogger.LogError("Table " + table + " not in get_DDL_PostgresTemporary() list");
                return null;
            }
        }

        public override string get_DDL_Postgres(string table)
        {
            if (DBSchema.Tables.ContainsKey(table))
            {
                return DBSchema.Tables[table].CreateTableSql;
            }
            else
            {
                _iLogger.LogError("Table " + table + " not in get_DDL_Postgres() list");
                return null;
            }
        }

        /// <summary>
        /// Columns are joined by commas in schema order; for example, columns codice and rowid give
        /// "codice,rowid".
        /// </summary>
        public override string get_DDL_Columns(string table)
        {
            if (DBSchema.Tables.ContainsKey(table))
            {
                return String.Join(",", DBSchema.Tables[table].Columns.Select(x => x.ColumnName));
            }
            else
            {
                _iLogger.LogError("Table " + table + " not in get_DDL_Columns() list");
                return null;
            }
        }

        /// <summary>
        /// Index statements are joined with ";" and no trailing separator: two statements A and B
        /// give "A;B", and a table with no indexes gives "".
        /// </summary>
        public override string get_DDL_Indexes(string table)
        {
            if (DBSchema.Tables.ContainsKey(table))
            {
                return String.Join(";", DBSchema.Tables[table].Indexes.Select(x => x.CreateIndex));
            }
            else
            {
                _iLogger.LogError("Table " + table + " not in get_DDL_Indexes() list");
                return null;
            }
        }

        /// <summary>
        /// Reads ListTables, so a table present in the schema but absent from ListTables still gets
        /// null.
        /// </summary>
        public override string[] get_Table_Keys(string table)
        {
            if (ListTables.ContainsKey(table))
            {
                return ListTables[table];
            }
            else
            {
                _iLogger.LogError("Table " + table + " not in get_Table_Keys() list");
                return null;
            }
        }

        /// <summary>
        /// Returns the internal array itself, not a copy, so changes made by a caller affect this
        /// instance.
        /// </summary>
        public override string[] get_List_Sincro_Tables()
        {
            return ListSincroTables;
        }

        /// <summary>
        /// Returns the internal dictionary itself, not a copy, so changes made by a caller affect
        /// this instance.
        /// </summary>
        public override Dictionary<string, string[]> get_List_Tables()
        {
            return ListTables;
        }

        #endregion

    }
}
