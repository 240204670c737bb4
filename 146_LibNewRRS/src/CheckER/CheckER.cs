/*
 * Reads the structure of a PostgreSQL database's public schema into a DatabaseSchema, stores it as
 * gzip-compressed JSON, loads it back, and compares a live schema against a designed one.
 * GetDatabaseSchema runs bulk catalog queries for tables, primary keys, foreign keys and indexes,
 * attaches the matching rows to each table by name, then runs two per-table queries that produce
 * CREATE statements, and finally reads functions. CompareSchemas walks the designed schema and
 * reports each difference through Logging. Logging sends each message to an RRS connection when
 * one is given, and also to the static logger set by SetLogger. When that logger is unset,
 * SaveSchema and LoadSchema write their errors to the console instead.
 */
using System.Data;
using System.IO.Compression;
using System.Text.Json;
using Google.Protobuf;
using Npgsql;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using IMVC_Doctor;
using LibNewRRS;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Channels;
using NewRRS;
using System.Runtime.CompilerServices;
using System.Transactions;
using static System.Collections.Specialized.BitVector32;

namespace CheckER;

public class CheckER
{
    /// <summary>
    /// Shared by every static method and null until SetLogger is called; while null, calls made
    /// through ?. log nothing, and only SaveSchema and LoadSchema fall back to the console.
    /// </summary>
    private static ILogger? _logger = null;

    /// <summary>
    /// Set the logger to be used by the CheckER class.
    /// </summary>
    /// <param name="logger">Logger instance to be used for logging.</param>
    public static void SetLogger(ILogger logger)
    {
        _logger = logger;
    }

    /// <summary>
    /// Save schema
    /// </summary>
    /// <param name="schema">Database schema to be saved</param>
    /// <param name="filePath">file/path</param>
    /// <returns></returns>
    public static bool SaveSchema(DatabaseSchema schema, String filePath)
    {
        bool ret = true;
        try
        {
            // Create directory if it doesn't exist
            string? directoryPath = Path.GetDirectoryName(filePath);
            // GetDirectoryName gives an empty string for a bare file name such as "schema.gz", so
            // no directory is created and the file is written to the working directory.
            if (!string.IsNullOrEmpty(directoryPath))
            {
                Directory.CreateDirectory(directoryPath);
            }
            JsonSerializerOptions options = new()
            {
                WriteIndented = true,
            };
            // The whole schema is serialized to an indented string in memory first and then
            // written through the gzip stream; FileMode.Create creates the file or truncates an
            // existing one.
            string jsonString = JsonSerializer.Serialize(schema, options);
            // Compress the json: create file (open and write)
            using FileStream fileStream = new(filePath, FileMode.Create, FileAccess.Write);
            // Compess with standard gzip
            using GZipStream gzipStream = new(fileStream, CompressionLevel.Optimal);
            using StreamWriter writer = new(gzipStream);
            writer.Write(jsonString);
            // Closing the writer flushes the text into the gzip stream, and closing the gzip
            // stream writes its trailer before the file closes; the using declarations dispose
            // them again when the method leaves the block.
            writer.Close();
            gzipStream.Close();
            fileStream.Close();
        }
        catch (Exception ex)
        {
            if (_logger == null)
            {
                Console.WriteLine("An error occurred while saving the schema: " + ex.Message);
            }
            else
            {
                _logger?.LogError("An error occurred while saving the schema: " + ex.Message);
            }
            ret = false;
            // The exception is rethrown after logging, so callers must handle it themselves.
            throw;
        }
        return ret;
    }

    /// <summary>
    /// Load schema
    /// </summary>
    /// <param name="filePath">file/path</param>
    /// <returns>Database schema</returns>
    public static DatabaseSchema LoadSchema(String filePath)
    {
        try
        {
            using FileStream fileStream = new(filePath, FileMode.Open, FileAccess.Read);
            using GZipStream gzipStream = new(fileStream, CompressionMode.Decompress);
            using StreamReader reader = new(gzipStream);
            // Mirrors SaveSchema: the file is gzip-decompressed and read whole as text before
            // deserializing, so a file not written in that format fails inside the try and is
            // logged and rethrown.
            var jsonString = reader.ReadToEnd();
            reader.Close();
            gzipStream.Close();
            fileStream.Close();
            // JsonSerializer.Deserialize returns null when the stored JSON is the literal null.
            return JsonSerializer.Deserialize<DatabaseSchema>(jsonString);

        }
        catch (Exception ex)
        {
            if (_logger == null)
            {
                Console.WriteLine("An error occurred while loading the schema: " + ex.Message);
            }
            else
            {
                _logger?.LogError("An error occurred while loading the schema: " + ex.Message);
            }
            throw;
        }
    }

    /// <summary>
    ///  Load Schema as ByteString
    /// </summary>
    /// <param name="filePath">file path</param>
    /// <returns>byte array with schema content</returns>
    public static ByteString LoadSchemaAsByteString(String filePath)
    {
        try
        {
            using FileStream fileStream = new(filePath, FileMode.Open, FileAccess.Read);
            // Returns the raw file bytes, still gzip-compressed as SaveSchema wrote them, with
            // nothing decompressed; unlike the other loaders, errors are logged only when a logger
            // is set.
            return ByteString.FromStream(fileStream);
        }
        catch (Exception ex)
        {
            _logger?.LogError("An error occurred while loading the schema: " + ex.Message);
            throw;
        }
    }

    /// <summary>
    /// Get Current Schema from PG Server
    /// </summary>
    /// <param name="connection">PostgreSQL Connection</param>
    /// <param name="_view">View</param>
    /// <returns>Database Schema</returns>
    public static DatabaseSchema GetDatabaseSchema(NpgsqlConnection connection, IView_Doctor _view = null)
    {
        // The four bulk catalog queries run first, so their results can be filtered in memory for
        // each table instead of querying keys and indexes table by table.
        var Tables = GetTables(connection);
        var primaryKeys = GetPrimaryKeys(connection);
        var foreignKeys = GetForeignKeys(connection);
        var Indexes = GetIndexes(connection);
        if (_view != null)
        {
            // Progress goes to the optional view: the total count is set here, and the loop
            // advances one step per table.
            _view.count_records(Tables.Count);
        }
        foreach (var table in Tables)
        {
            if (_view != null)
            {
                _view.set_label_text("Acquisizione schema, tabella: " + table.Value.TableName);
            }
            // Rows are attached by plain table-name equality; a table with no matching rows gets
            // empty lists.
            table.Value.PrimaryKeys = primaryKeys.Where(pk => pk.TableName == table.Value.TableName).Select(pk => pk.ColumnName).ToList();
            table.Value.ForeignKeys = foreignKeys.Where(fk => fk.TableName == table.Value.TableName).ToList();
            table.Value.Indexes = Indexes.Where(idx => idx.TableName == table.Value.TableName).ToList();
            // Generate and store the total SQL query for creating the table
            table.Value.CreateTempTableSql = GenerateCreateTempTableSql(connection, table.Value.TableName);
            // Two more queries run per table on the same connection, so a schema with N tables
            // costs 2N extra round trips; both methods rethrow on failure, which aborts the whole
            // acquisition.
            table.Value.CreateTableSql = GenerateCreateTableSql(connection, table.Value.TableName);
            if (_view != null)
            {
                _view.next_record();
            }
        }
        // Functions are read only after all tables are done, and the result carries only the
        // tables and functions.
        var Functions = GetFunctions(connection);
        return new DatabaseSchema
        {
            Tables = Tables,
            Functions = Functions
        };
    }

    /// <summary>
    /// Get functions from PG Server
    /// </summary>
    /// <param name="connection">PG Server Connection</param>
    /// <returns>Dictionary of functions</returns>
    public static Dictionary<string, FunctionSchema> GetFunctions(NpgsqlConnection connection)
    {
        // The filter selects only the function named now_ts in the public schema;
        // pg_get_functiondef returns its full CREATE OR REPLACE FUNCTION text.
        var query = @"SELECT proname, pg_get_functiondef(f.oid) FROM pg_catalog.pg_proc f INNER JOIN pg_catalog.pg_namespace n ON (f.pronamespace = n.oid) WHERE n.nspname = 'public' AND f.proname = 'now_ts';";
        var functions = new Dictionary<string, FunctionSchema>();
        using var command = new NpgsqlCommand(query, connection);
        using var reader = command.ExecuteReader();
        while (reader.Read())
        {
            // Entries are keyed by name, so overloads that share a name overwrite each other and
            // the last row read wins.
            functions[reader.GetString(0)] = new FunctionSchema
            {
                FunctionName = reader.GetString(0),
                FunctionDefinition = reader.GetString(1)
            };
        }
        return functions;
    }

    /// <summary>
    /// Generate the SQL create table query by reading the table metadata  
    /// </summary>
    /// <param name="connection">PG connection</param>
    /// <param name="tableName">Table name</param>
    /// <returns>create table query string</returns>
    private static string GenerateCreateTableSql(NpgsqlConnection connection, string tableName)
    {
        // Builds one CREATE TABLE IF NOT EXISTS statement from pg_attribute. It takes the live
        // user columns (attnum > 0, not dropped) of an ordinary table (relkind 'r') and joins each
        // name plus format_type with commas. For a table foo with id integer and name text, the
        // result is CREATE TABLE IF NOT EXISTS foo(id integer,name text);, with no constraints or
        // defaults. The table is matched on its regclass text, so the name must be spelled as
        // PostgreSQL prints it for the current search path.
        string queryString = @"select 'CREATE TABLE IF NOT EXISTS ' || a.attrelid::regclass::text || '(' ||string_agg(a.attname || ' ' || pg_catalog.format_type(a.atttypid,a.atttypmod), E',') || ');'
                                                                                             FROM pg_catalog.pg_attribute a join pg_class on a.attrelid = pg_class.oid WHERE a.attrelid::regclass::varchar = @tableName
                                                                                             AND a.attnum > 0 AND NOT a.attisdropped  and pg_class.relkind = 'r'  group by a.attrelid;
                                ";
        var createTableSql = "";
        try
        {
            using var command = new NpgsqlCommand(queryString, connection);
            command.Parameters.AddWithValue("@tableName", (object?)tableName ?? DBNull.Value);
            // ExecuteScalar yields null when no row matches, for example for a view, and the as
            // cast keeps that null as the return value.
            createTableSql = command.ExecuteScalar() as string;
        }
        catch (Exception ex)
        {
            // The error is logged at information level and then rethrown to the caller.
            _logger?.LogInformation("An error occurred while generating the CREATE  SQL for " + tableName + ": " + ex.Message);
            throw;
        }
        return createTableSql;
    }


    /// <summary>
    /// Generate the SQL create  temp table query by reading the table metadata  
    /// </summary>
    /// <param name="connection">PG connection</param>
    /// <param name="tableName">Table name</param>
    /// <returns></returns>
    private static string GenerateCreateTempTableSql(NpgsqlConnection connection, string tableName)
    {
        // Builds a statement pair for an in-memory copy named <table>_memory in the public schema.
        // Each column gets its type, its default expression if it has one, and NOT NULL or NULL,
        // followed by a PRIMARY KEY clause whose columns come from information_schema, then ON
        // COMMIT PRESERVE ROWS and a TRUNCATE. For a table t with key id integer NOT NULL, the
        // result is roughly CREATE TEMPORARY TABLE IF NOT EXISTS t_memory (\nid integer NOT NULL
        // ,PRIMARY KEY(id)) ON COMMIT PRESERVE ROWS;TRUNCATE TABLE t_memory;.
        var queryString = @"
            SELECT 'CREATE TEMPORARY TABLE IF NOT EXISTS ' || pc.relname || E'_memory (\n' ||
                string_agg(pa.attname || ' ' || pg_catalog.format_type(pa.atttypid, pa.atttypmod) || coalesce(' DEFAULT ' || (
                    SELECT pg_catalog.pg_get_expr(d.adbin, d.adrelid)
                    FROM pg_catalog.pg_attrdef d
                    WHERE d.adrelid = pa.attrelid
                        AND d.adnum = pa.attnum
                        AND pa.atthasdef
                ), '') || ' ' ||
                CASE pa.attnotnull
                    WHEN TRUE THEN 'NOT NULL'
                    ELSE 'NULL'
                END, E',\n') ||' ,PRIMARY KEY(' ||
                coalesce((SELECT  string_agg( c.column_name, ',' )  
                          FROM information_schema.table_constraints tc 
                          JOIN information_schema.constraint_column_usage AS ccu USING (constraint_schema, constraint_name) 
                          JOIN information_schema.columns AS c ON c.table_schema = tc.constraint_schema  
                          AND tc.table_name = c.table_name 
                          AND ccu.column_name = c.column_name 
                          WHERE constraint_type = 'PRIMARY KEY' and tc.table_name = @tableName), '') ||
                E')) ON COMMIT PRESERVE ROWS;' || 'TRUNCATE TABLE ' || pc.relname || E'_memory;'
            FROM pg_catalog.pg_attribute pa
            JOIN pg_catalog.pg_class pc
                ON pc.oid = pa.attrelid
                AND pc.relname = @tableName
            JOIN pg_catalog.pg_namespace pn
                ON pn.oid = pc.relnamespace
                AND pn.nspname = 'public'
            WHERE pa.attnum > 0
                AND NOT pa.attisdropped
            GROUP BY pn.nspname, pc.relname, pa.attrelid";

        var createTempTableSql = "";
        try
        {
            using var command = new NpgsqlCommand(queryString, connection);
            command.Parameters.AddWithValue("@tableName", (object?)tableName ?? DBNull.Value);
            // As with the CREATE TABLE query, no matching row gives a null result.
            createTempTableSql = command.ExecuteScalar() as string;
        }
        catch (Exception ex)
        {
            _logger?.LogInformation("An error occurred while generating the temp table SQL for " + tableName + ": " + ex.Message);
            throw;
        }

        return createTempTableSql;
    }

    /// <summary>
    /// Get tables from PG server
    /// </summary>
    /// <param name="connection">PG Connection</param>
    /// <returns></returns>
    public static Dictionary<string, TableSchema> GetTables(NpgsqlConnection connection)
    {
        // Ordering by table name keeps all columns of a table in consecutive rows, which the
        // grouping loop below depends on; the columns come out in alphabetical order, not in their
        // order within the table.
        var query = @"
            SELECT table_name, column_name, data_type
            FROM information_schema.columns
            WHERE table_schema = 'public'
            ORDER BY table_name, column_name;";

        var tables = new Dictionary<string, TableSchema>();
        using var command = new NpgsqlCommand(query, connection);
        using var reader = command.ExecuteReader();
        TableSchema currentTable = null;

        while (reader.Read())
        {
            var tableName = reader.GetString(0);
            var columnName = reader.GetString(1);
            var dataType = reader.GetString(2);

            // A new TableSchema starts whenever the table name changes, so rows (a,id), (a,name),
            // (b,id) give table a with two columns and table b with one. The data_type value is
            // the information_schema type name, such as integer or character varying, without a
            // length.
            if (currentTable == null || currentTable.TableName != tableName)
            {
                currentTable = new TableSchema { TableName = tableName };
                tables[tableName] = currentTable;
            }
            // Create column in the current table
            currentTable.Columns.Add(new ColumnSchema { ColumnName = columnName, DataType = dataType });

        }

        return tables;
    }


    public static List<PrimaryKeySchema> GetPrimaryKeys(NpgsqlConnection connection)
    {
        // Each row is one column of one primary key in the public schema, so a composite key
        // yields several rows for the same table; the join is on constraint name only.
        var query = @"
            SELECT tc.table_name, kcu.column_name
            FROM information_schema.table_constraints AS tc
            JOIN information_schema.key_column_usage AS kcu
            ON tc.constraint_name = kcu.constraint_name
            WHERE tc.constraint_type = 'PRIMARY KEY'
            AND tc.table_schema = 'public';";

        var primaryKeys = new List<PrimaryKeySchema>();
        using var command = new NpgsqlCommand(query, connection);
        using var reader = command.ExecuteReader();

        while (reader.Read())
        {
            var tableName = reader.GetString(0);
            var columnName = reader.GetString(1);

            primaryKeys.Add(new PrimaryKeySchema { TableName = tableName, ColumnName = columnName });
        }

        return primaryKeys;
    }

    public static List<ForeignKeySchema> GetForeignKeys(NpgsqlConnection connection)
    {
        // Joins key_column_usage for the referencing column and constraint_column_usage for the
        // referenced table and column, both on constraint name, limited to foreign keys in the
        // public schema.
        var query = @"
            SELECT tc.table_name, kcu.column_name, ccu.table_name AS foreign_table_name, ccu.column_name AS foreign_column_name
            FROM information_schema.table_constraints AS tc
            JOIN information_schema.key_column_usage AS kcu
            ON tc.constraint_name = kcu.constraint_name
            JOIN information_schema.constraint_column_usage AS ccu
            ON ccu.constraint_name = tc.constraint_name
            WHERE tc.constraint_type = 'FOREIGN KEY'
            AND tc.table_schema = 'public';";

        var foreignKeys = new List<ForeignKeySchema>();
        using var command = new NpgsqlCommand(query, connection);
        using var reader = command.ExecuteReader();

        while (reader.Read())
        {
            foreignKeys.Add(new ForeignKeySchema
            {
                TableName = reader.GetString(0),
                ColumnName = reader.GetString(1),
                ForeignTableName = reader.GetString(2),
                ForeignColumnName = reader.GetString(3)
            });
        }

        return foreignKeys;
    }

    public static List<IndexSchema> GetIndexes(NpgsqlConnection connection)
    {
        // Returns one row per indexed column per index, for every ordinary table whose name does
        // not match 'pg_%'; pg_get_indexdef supplies the full CREATE INDEX text.
        var query = @"
            SELECT t.relname AS table_name, i.relname AS index_name, a.attname AS column_name,  pg_get_indexdef(ix.indexrelid) AS index_query
            FROM pg_class t, pg_class i, pg_index ix, pg_attribute a
            WHERE t.oid = ix.indrelid
            AND i.oid = ix.indexrelid
            AND a.attrelid = t.oid
            AND a.attnum = ANY(ix.indkey)
            AND t.relkind = 'r'
            AND t.relname NOT LIKE 'pg_%'
            ORDER BY t.relname, i.relname;";

        var indexes = new List<IndexSchema>();
        using var command = new NpgsqlCommand(query, connection);
        using var reader = command.ExecuteReader();

        while (reader.Read())
        {
            var tableName = reader.GetString(0);
            var indexName = reader.GetString(1);
            var columnName = reader.GetString(2);
            var createIndexQuery = reader.GetString(3);
            // Rows of the same index are merged into one IndexSchema by index and table name, so a
            // two-column index arrives as two rows and ends as one entry with both names in
            // ColumnNames.
            var index = indexes.FirstOrDefault(idx => idx.IndexName == indexName && idx.TableName == tableName);
            if (index == null)
            {
                // CreateIndex keeps the pg_get_indexdef text from the first row, which is the same
                // for every row of that index.
                index = new IndexSchema { TableName = tableName, IndexName = indexName, CreateIndex = createIndexQuery };
                indexes.Add(index);
            }

            // Add the column to the index
            index.ColumnNames.Add(columnName);
        }

        return indexes;
    }

    /// <summary>
    /// Sends an error-level message to the RRS log through write_on_log and blocks on .Result until
    /// it completes, then also writes it to the static logger; with no conn, only the static logger
    /// is used.
    /// </summary>
    private static void Logging(RRS? conn, string message)
    {
        if (conn is not null)
        {
            Box param = new();
            param.Parameters["LogLevel"] = Microsoft.Extensions.Logging.LogLevel.Error.ToString();
            param.Parameters["message"] = message;
            _ = conn?.write_on_log(param).Result;
        }
        _logger?.LogError(message);



    }

    /// <summary>
    /// Checks every designed table against the extracted one: missing tables, missing or retyped
    /// columns, missing primary key columns, foreign keys matched on column, referenced table and
    /// referenced column, and indexes matched by name and then by column set. With checkDesigned
    /// the reverse checks also run and report columns, keys, indexes and tables found only locally.
    /// Each difference is logged and clears the result, but checking continues so that every
    /// difference gets reported.
    /// </summary>
    public static bool CompareSchemas(DatabaseSchema extractedSchema, DatabaseSchema designedSchema, RRS? conn, bool checkDesigned = false)
    {
        bool schemasMatch = true;

        try
        {


            foreach (var designedTable in designedSchema.Tables)
            {
                if (!extractedSchema.Tables.ContainsKey(designedTable.Value.TableName))
                {
                    schemasMatch = false;
                    // A missing table skips all further checks for that table.
                    Logging(conn, $"Table {designedTable.Value.TableName} is missing in the local database.");
                    continue;
                }

                var extractedTable = extractedSchema.Tables[designedTable.Value.TableName];

                foreach (var designedColumn in designedTable.Value.Columns)
                {
                    // Columns are matched by exact, case-sensitive name.
                    var extractedColumn = extractedTable.Columns.Find(c => c.ColumnName == designedColumn.ColumnName);
                    if (extractedColumn == null)
                    {
                        schemasMatch = false;
                        Logging(conn, $"Column {designedColumn.ColumnName} in table {designedTable.Value.TableName} is missing in the local database.");
                    }
                    else if (extractedColumn.DataType != designedColumn.DataType)
                    {
                        schemasMatch = false;
                        // Types are compared as exact strings, as stored in each schema.
                        Logging(conn, $"Column {designedColumn.ColumnName} in table {designedTable.Value.TableName} has different data type. Expected: {designedColumn.DataType}, Found: {extractedColumn.DataType}");
                    }
                }

                if (checkDesigned)
                {
                    // Check if there are extra columns in the local table that are not in the designed table
                    foreach (var extractedColumn in extractedTable.Columns)
                    {
                        var designedColumn = designedTable.Value.Columns.Find(c => c.ColumnName == extractedColumn.ColumnName);
                        if (designedColumn == null)
                        {
                            schemasMatch = false;
                            Logging(conn, $"Column {extractedColumn.ColumnName} in table {extractedTable.TableName} is missing in the design.");
                        }
                    }
                }

                foreach (var designedPrimaryKey in designedTable.Value.PrimaryKeys)
                {
                    // Primary keys are lists of column names, so only membership is checked; the
                    // column order inside a composite key is not compared.
                    if (!extractedTable.PrimaryKeys.Contains(designedPrimaryKey))
                    {
                        schemasMatch = false;
                        Logging(conn, $"Primary key {designedPrimaryKey} in table {designedTable.Value.TableName} is missing in the local database.");
                    }
                }

                if (checkDesigned)
                {
                    // Check if there are extra primary keys in the local table that are not in the designed table
                    foreach (var extractedPrimaryKey in extractedTable.PrimaryKeys)
                    {
                        if (!designedTable.Value.PrimaryKeys.Contains(extractedPrimaryKey))
                        {
                            schemasMatch = false;
                            Logging(conn, $"Primary key {extractedPrimaryKey} in table {extractedTable.TableName} is missing in the design.");
                        }
                    }
                }

                foreach (var designedForeignKey in designedTable.Value.ForeignKeys)
                {
                    var extractedForeignKey = extractedTable.ForeignKeys.Find(fk => fk.ColumnName == designedForeignKey.ColumnName && fk.ForeignTableName == designedForeignKey.ForeignTableName && fk.ForeignColumnName == designedForeignKey.ForeignColumnName);
                    if (extractedForeignKey == null)
                    {
                        schemasMatch = false;
                        Logging(conn, $"Foreign key {designedForeignKey.ColumnName} in table {designedTable.Value.TableName} referencing {designedForeignKey.ForeignTableName}.{designedForeignKey.ForeignColumnName} is missing in the local database.");
                    }
                }

                if (checkDesigned)
                {
                    // Check if there are extra foreign keys in the local table that are not in the designed table
                    foreach (var extractedForeignKey in extractedTable.ForeignKeys)
                    {
                        var designedForeignKey = designedTable.Value.ForeignKeys.Find(fk => fk.ColumnName == extractedForeignKey.ColumnName && fk.ForeignTableName == extractedForeignKey.ForeignTableName && fk.ForeignColumnName == extractedForeignKey.ForeignColumnName);
                        if (designedForeignKey == null)
                        {
                            schemasMatch = false;
                            Logging(conn, $"Foreign key {extractedForeignKey.ColumnName} in table {extractedTable.TableName} referencing {extractedForeignKey.ForeignTableName}.{extractedForeignKey.ForeignColumnName} is missing in the design.");
                        }
                    }
                }
                foreach (var designedIndex in designedTable.Value.Indexes)
                {
                    // Indexes are matched by name within the same table.
                    var index = extractedTable.Indexes.Find(idx => idx.IndexName == designedIndex.IndexName);
                    if (index == null)
                    {
                        schemasMatch = false;
                        Logging(conn, $"Index {designedIndex.IndexName} in table {designedTable.Value.TableName} is missing in the local database.");
                    }
                    else
                    {
                        // Except compares as sets, so order and duplicates are ignored: designed
                        // (a,b) against extracted (b,a) passes, while designed (a,b) against
                        // extracted (a,c) reports b missing and c extra.
                        var missingColumns = designedIndex.ColumnNames.Except(index.ColumnNames).ToList();
                        if (missingColumns.Any())
                        {
                            schemasMatch = false;
                            Logging(conn, $"Index {designedIndex.IndexName} in table {designedTable.Value.TableName} is missing columns: {string.Join(", ", missingColumns)}");
                        }

                        var extraColumns = index.ColumnNames.Except(designedIndex.ColumnNames).ToList();
                        if (extraColumns.Any())
                        {
                            schemasMatch = false;
                            Logging(conn, $"Index {designedIndex.IndexName} in table {designedTable.Value.TableName} has extra columns: {string.Join(", ", extraColumns)}");
                        }
                    }
                }

                if (checkDesigned)
                {
                    // Check if there are extra indexes in the local table that are not in the designed table
                    foreach (var extractedIndex in extractedTable.Indexes)
                    {
                        var designedIndex = designedTable.Value.Indexes.Find(idx => idx.IndexName == extractedIndex.IndexName);
                        if (designedIndex == null)
                        {
                            schemasMatch = false;
                            Logging(conn, $"Index {extractedIndex.IndexName} in table {extractedTable.TableName} is missing in the design.");
                        }
                    }
                }
            }

            if (checkDesigned)
            {
                // Check if there are extra tables in the local database that are not in the designed database
                var extraTables = extractedSchema.Tables.Keys.Except(designedSchema.Tables.Keys).ToList();
                if (extraTables.Any())
                {
                    schemasMatch = false;
                    Logging(conn, $"Local database has extra tables: {string.Join(", ", extraTables)}");
                }
            }
            // The success message also goes through Logging, so it is recorded at error level.
            if (schemasMatch)
                Logging(conn, $"DBSchema is correct");
        }
        catch (Exception ex)
        {
            // Any exception is logged and swallowed; the method then returns whatever schemasMatch
            // held, which is true if no difference had been found before the failure.
            Logging(conn, ex.Message);

        }

        return schemasMatch;
    }




}
