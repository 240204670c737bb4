using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;
using Google.Protobuf;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using NewRRS;
using Npgsql;



/// <summary>
/// Static helpers for the client: registry settings, PostgreSQL checks, licence-code checks, local
/// network queries and UI-thread dispatch. It holds no instance state; the only shared state is the
/// static table-existence cache.
/// </summary>
public static class Tools
{


    /// <summary>
    /// Callback signature for EnumWindows. Returning false stops the enumeration early.
    /// </summary>
    private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

    [DllImport("user32.dll", SetLastError = true)]
    static extern bool EnumWindows(EnumWindowsProc lpEnumFunc, IntPtr lParam);

    [DllImport("user32.dll", SetLastError = true)]
    static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);


    /// <summary>
    /// Runs the action on the thread that owns target. Invoke blocks the caller until the action
    /// has finished on that thread.
    /// </summary>
    public static void SafeInvoke(System.ComponentModel.ISynchronizeInvoke target, Action action)
    {
        if (target == null)
            throw new ArgumentNullException(nameof(target));
        if (action == null)
            throw new ArgumentNullException(nameof(action));

        if (target.InvokeRequired)
            target.Invoke(action, null);  // invoke su thread giusto
        else
            action();                     // già sul thread UI
    }



    /// <summary>
    /// Returns the first top-level window found for any process with this name, or IntPtr.Zero when
    /// none is found or the OS is not Windows. The first window EnumWindows reports for the process
    /// is taken, which need not be the one Process.MainWindowHandle would give.
    /// </summary>
    public static IntPtr GetMainWindowHandle(string processName)
    {
        // user32 exists only on Windows, so the P/Invoke calls below must not run on other
        // platforms.
        if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            return IntPtr.Zero;

        Process[] processes = Process.GetProcessesByName(processName);

        foreach (var process in processes)
        {
            IntPtr mainHandle = IntPtr.Zero;

            // EnumWindows runs the callback synchronously, so mainHandle has been set by the time
            // the call returns.
            EnumWindows((hWnd, lParam) =>
            {
                uint pid;
                GetWindowThreadProcessId(hWnd, out pid);

                if (pid == (uint)process.Id)
                {
                    mainHandle = hWnd;
                    return false; // trovato, interrompe enumerazione
                }
                return true; // continua enumerazione
            }, IntPtr.Zero);

            if (mainHandle != IntPtr.Zero)
                return mainHandle;
        }

        return IntPtr.Zero;
    }  

    /// <summary>
    /// Unzips a GZip-compressed protobuf payload and reads it as text. StreamReader detects a BOM
    /// and otherwise assumes UTF-8. Data that is not valid GZip throws.
    /// </summary>
    public static string convertByteStringToStringN(ByteString data)
        {
            string s_risposta;
            using (var input = new MemoryStream(data.ToByteArray()))
            using (var decompressedStream = new GZipStream(input, CompressionMode.Decompress))
            using (var reader = new StreamReader(decompressedStream))
            {
                s_risposta = reader.ReadToEnd();
                reader.Close();
                decompressedStream.Close();
            }

            return s_risposta;
       
        }
    
        /// <summary>
        /// Removes a registry key value.
        /// <para>Example: RemoveValueFromReg(@"\OPZIONI", "WEBCS_URL")</para>
        /// <para>Tries to remove the "WEBCS_URL" registry value from the logged user's key or,
        /// if this fails, from the root key.</para>
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="val">Value</param>
        public static void RemoveValueFromReg(string key, string val)
        {
            // The 32-bit registry view is opened explicitly, so a 64-bit process reads the same
            // keys a 32-bit installer wrote, under WOW6432Node.
            RegistryKey Chiave = (RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32));
            if (Chiave != null)
                Chiave = Chiave.OpenSubKey(@"SOFTWARE\ElsaVel" + key, true);
            if (Chiave != null)
            {
                // throwOnMissingValue is false, so a missing value is not an error.
                Chiave.DeleteValue(val, false);
                Chiave.Close();
            }
        }

        /// <summary>
        /// Returns a registry key value
        /// <para>Example: getValueFromReg(@"\OPZIONI", "WEBCS_URL").</para>
        /// <para>Tries to retrieve the "WEBCS_URL" registry value from the logged user's key or,
        /// if this fails, from the root key.</para>
        /// <para>Returns an empty string (or a supplied default value) in case of any errors</para>
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="val">Value</param>
        /// <param name="defaultValue">The value to return, when</param>
        public static string getValueFromReg(string key, string val, string defaultValue = "")
        {
            string valore = "";
            // Same 32-bit view as RemoveValueFromReg, so reads and deletes address the same key.
            RegistryKey? Chiave = (RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32));
            if (Chiave != null)
                Chiave = Chiave.OpenSubKey(@"SOFTWARE\ElsaVel" + key);
            if (Chiave != null)
            {
                // The cast throws if the value is stored as a non-string type, for example a
                // DWORD. A missing value gives null, which falls back to defaultValue below.
                valore = (string)Chiave.GetValue(val);
            }

            // Both null and an empty stored string return defaultValue.
            return string.IsNullOrEmpty(valore) ? defaultValue : valore;
        }

        public static string SanitizeFileName(string fileName)
        {
            // Get a regex escaped string of all the invalid file name chars
            string invalidFileNameChars =
                Regex.Escape(new string(Path.GetInvalidFileNameChars()));
            // Sanitize a file name
            return Regex.Replace(fileName, "[" + invalidFileNameChars + "]", "_");
        }


        /// <summary>
        /// Removes only the first occurrence, with a culture-sensitive IndexOf. For example,
        /// RemoveString("C:\\MW\\MILLEPAT.EXE", "MILLEPAT.EXE") gives "C:\\MW\\".
        /// </summary>
        public static string RemoveString(string source, string toRemove)
        {
            var index = source.IndexOf(toRemove);
            if (index == -1) return source;
            return source.Remove(index, toRemove.Length);
        }

        /// <summary>
        /// Resolves the install folder in two hops. The ProgID's CLSID default value gives a class
        /// id, and that class's LocalServer32 default value gives the exe path. The file name is
        /// then stripped off.
        /// </summary>
        public static string getMillewinPath()
        {

            string MillewinPath = "";
            RegistryKey? Chiave = (RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32));
            if (Chiave != null)
                Chiave = Chiave.OpenSubKey(@"SOFTWARE\Classes\Millewin.Server\CLSID");
            if (Chiave != null)
            {
                // The default (unnamed) value of the CLSID key holds the class id in braces, which
                // is used as a key name in the next hop.
                MillewinPath = (string)Chiave.GetValue("");
            }

            if (MillewinPath != null)
            {
                // If the second key is missing, MillewinPath still holds the class id from the
                // first hop, and that is what is returned.
                Chiave = (RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32));
                if (Chiave != null)
                    Chiave = Chiave.OpenSubKey(@"SOFTWARE\Classes\CLSID\" + MillewinPath + @"\LocalServer32");
                if (Chiave != null)
                {
                    MillewinPath = (string)Chiave.GetValue("");
                }
            }

            // The match is case-sensitive. A lowercase exe name in the registry is left in place.
            MillewinPath = RemoveString(MillewinPath, "MILLEPAT.EXE");

            return MillewinPath;

        }


         /// <summary>
         /// True only when exactly one table with this name exists across all schemas. A name
         /// present in two schemas counts 2 and returns false. A null tablename is sent as an empty
         /// string.
         /// </summary>
         public static bool checkTableExists(this NpgsqlConnection connection, string tablename)
     {
         bool found = false;
         
         // Clean SQL, no concatenation
         using var command = new NpgsqlCommand(
             "SELECT COUNT(*) FROM information_schema.tables  WHERE table_name = @tablename", 
             connection);
         command.Parameters.AddWithValue("tablename", tablename ?? string.Empty);
         using (NpgsqlDataReader reader = command.ExecuteReader(System.Data.CommandBehavior.Default))
         {
             // COUNT(*) always returns one row, so a single Read is enough.
             reader.Read();
             if (reader.GetInt32(0) == 1)
             {
                 found = true;
             }
         }

         return found;
     }

         /// <summary>
         /// Check if certain column is present or not in table
         /// </summary>
         /// <param name="conn">connessione aperta</param>
         /// <param name="tableName"></param>
         /// <param name="columnName"></param>
         /// <returns></returns>
         public static bool CheckColumnExists(NpgsqlConnection conn, string tableName, string columnName)
         {
             const string sql = @"SELECT 1 
                   FROM information_schema.columns 
                   WHERE table_schema = 'public' 
                     AND table_name = @table 
                     AND column_name = @column
                   LIMIT 1;";

             using (var cmd = new NpgsqlCommand(sql, conn))
             {
                 cmd.Parameters.AddWithValue("table", tableName);
                 cmd.Parameters.AddWithValue("column", columnName);

                 // With LIMIT 1 and SELECT 1, ExecuteScalar returns 1 for a match and null for no
                 // row.
                 var result = cmd.ExecuteScalar();
                 return result != null;
             }
         }

         /// <summary>
         /// Checks for locks that might be blocking database operations and logs the blocking relationships.
         /// This method executes a query on the PostgreSQL system catalogs (pg_locks, pg_stat_activity) to identify when one process is waiting for a lock held by another process.
         /// </summary>
         /// <param name="command">The NpgsqlCommand to execute the lock query. This should have an active connection.</param>
         /// <param name="log">The logger instance to write informational messages to when locks are detected.</param>
         /// <remarks>
         /// **Method Purpose:**
         /// This diagnostic method helps identify deadlocks or long-running transactions that might be blocking other database operations.
         /// It specifically targets scenarios where:
         /// - One transaction is waiting for a lock held by another transaction
         /// - Long-running queries are blocking other operations
         /// - Application deadlocks are occurring
         /// 
         /// **Query Details:**
         /// The SQL query joins three critical system tables:
         /// - `pg_catalog.pg_locks`: Contains information about all granted and pending locks
         /// - `pg_catalog.pg_stat_activity`: Shows details about each backend process/session
         /// - Self-join on pg_locks: Finds locks that are blocking other locks
         /// 
         /// **Output Format:**
         /// When locks are found, it logs:
         /// 1. One-line blocking relationship summary
         /// 2. The exact query that is being blocked
         /// 
         /// **Performance Considerations:**
         /// - This is a lightweight diagnostic query with minimal overhead
         /// - Should be used sparingly in production environments
         /// - Most effective during debugging or troubleshooting lock issues
         /// - Results are limited to current blocking situations (snapshot in time)
         /// 
         /// **Typical Usage Scenarios:**
         /// - Debugging application hangs or slow performance
         /// - Investigating deadlock situations
         /// - Monitoring database health during high-load operations
         /// - Troubleshooting transaction serialization issues
         /// 
         /// **Example Output:**
         /// ```
         /// BLOCK: PID12345(user1/appA) ← PID67890(user2/appB) | Table:users | Mode:RowExclusiveLock
         /// Blocked query: UPDATE users SET last_login = NOW() WHERE id = 100;
         /// ```
         /// </remarks>
         public static async Task CheckForLocksCompact(NpgsqlCommand command,     global::Microsoft.Extensions.Logging.ILogger log)
         {
             string lockQuery = @"
        SELECT 
            -- Blocked process identification
            blocked_locks.pid AS blocked_pid,
            blocked_activity.usename AS blocked_user,
            blocked_activity.application_name AS blocked_app,
            
            -- Blocking process identification  
            blocking_locks.pid AS blocking_pid, 
            blocking_activity.usename AS blocking_user,
            blocking_activity.application_name AS blocking_app,
            
            -- Lock information
            blocked_locks.relation::regclass AS locked_table,
            blocked_locks.mode AS lock_mode,
            
            -- The query that is being blocked
            blocked_activity.query AS blocked_query
            
        -- Source: pg_locks contains current lock information for all processes
        FROM pg_catalog.pg_locks blocked_locks
        
        -- Join with pg_stat_activity to get session details for blocked process
        JOIN pg_catalog.pg_stat_activity blocked_activity 
            ON blocked_activity.pid = blocked_locks.pid
            
        -- Find corresponding locks that are blocking the blocked_locks
        -- A process is blocked if it's waiting for a lock that another process holds
        JOIN pg_catalog.pg_locks blocking_locks 
            ON blocking_locks.locktype = blocked_locks.locktype
            -- Match on the same database object (relation)
            AND blocking_locks.relation IS NOT DISTINCT FROM blocked_locks.relation
            -- Ensure we're looking at different processes (one blocking another)
            AND blocking_locks.pid != blocked_locks.pid
            
        -- Join with pg_stat_activity to get session details for blocking process
        JOIN pg_catalog.pg_stat_activity blocking_activity 
            ON blocking_activity.pid = blocking_locks.pid
            
        -- Only show locks that are not granted (i.e., the process is waiting for them)
        WHERE NOT blocked_locks.GRANTED;";

             // Columns are read by position below, so the SELECT order must stay in step with the
             // reader indexes 0 to 8.
             command.CommandText = lockQuery;
             using (NpgsqlDataReader reader = await command.ExecuteReaderAsync())
             {
                 while (await reader.ReadAsync())
                 {
                     
                     // Structured log templates are not used here; values are interpolated into
                     // the message string.
                     log.LogInformation(
                         $"BLOCK: PID{reader[0]}({reader[1]}/{reader[2]}) ← PID{reader[3]}({reader[4]}/{reader[5]}) | Table:{reader[6]} | Mode:{reader[7]}");
                     
                     log.LogInformation($"Blocked query: {reader[8]}");
                 }
             }
         }


        /// <summary>
       /// Checks if a table exists in PostgreSQL database with caching support for optimal performance.
       /// This method first checks an in-memory cache before performing a database query, significantly reducing database load for repeated table existence checks.
       /// </summary>
       /// <param name="connection">An open NpgsqlConnection to the PostgreSQL database. The connection object is used to query the information schema.</param>
       /// <param name="tablename">The name of the table to check for existence. The check is case-sensitive and should match the exact PostgreSQL table name.</param>
       /// <returns>True if the table exists in any non-system schema; otherwise, false.</returns>
       /// <exception cref="ArgumentNullException">Thrown when connection parameter is null.</exception>
       /// <exception cref="ArgumentException">Thrown when tablename is null, empty, or consists only of whitespace.</exception>
       /// <remarks>
       /// **Caching Strategy:**
       /// This method implements a two-tier caching system to minimize database queries:
       /// 1. **In-memory cache**: Uses a static Dictionary&lt;string, HashSet&lt;string&gt;&gt; where:
       ///    - Key: Connection string (unique database identifier)
       ///    - Value: HashSet of table names known to exist in that database
       /// 
       /// 2. **Cache lookup order**:
       ///    - First checks if connection string exists in cache
       ///    - Then checks if table name exists in the corresponding HashSet
       ///    - Returns immediately if found (zero database round-trip)
       /// 
       /// **Database Query:**
       /// If not found in cache, executes an optimized PostgreSQL query:
       /// - Uses `information_schema.tables` system catalog view
       /// - Excludes system schemas ('information_schema', 'pg_catalog')
       /// - Employs parameterized queries to prevent SQL injection
       /// - Returns existence as a boolean using the SELECT EXISTS pattern
       /// 
       /// **Cache Management:**
       /// - Positive results (table exists) are automatically cached for future   requests
       /// - Negative results are NOT cached to allow for tables created after the first check
       /// - Thread-safe operations using lock mechanism
       /// - Case-insensitive table name comparison using StringComparer.OrdinalIgnoreCase
       /// 
       /// **Performance Benefits:**
       /// - Eliminates redundant database queries in application lifecycle
       /// - Reduces database load and connection overhead
       /// 
       /// **Use Cases:**
       /// - Application initialization: Check all required tables at startup
       /// - Dynamic table operations: Verify table existence before queries
       /// - ORM operations: Pre-check tables before insert/update operations
       /// - Multi-tenant applications     : Cache table structures per tenant
       /// </remarks>
       // Cache per stato/database
       public static bool CheckTableExistsWithCache(NpgsqlConnection connection, string tablename)
       {
           if (connection == null)
               throw new ArgumentNullException(nameof(connection));
           if (string.IsNullOrWhiteSpace(tablename))
               throw new ArgumentException("Table name cannot be null or whitespace.", nameof(tablename));

           var connectionString = connection.ConnectionString;

           // The lock is released before the database query, so two threads can query the same
           // table at once. Both may add it, and the HashSet keeps one copy.
           lock (_tableExistenceCache)
           {
               // Cached names compare ignoring case, but the catalog query matches exactly. Once
               // "Pazienti" is cached, "pazienti" also returns true without a query.
               if (_tableExistenceCache.TryGetValue(connectionString, out var cachedTables) &&
                   cachedTables.Contains(tablename))
               {
                   return true;
               }
           }

           // Se non in cache, verifica nel database
           const string sql = @"SELECT EXISTS (
                        SELECT 1 
                        FROM information_schema.tables 
                        WHERE table_schema NOT IN ('information_schema', 'pg_catalog')
                          AND table_name = @tableName
                    );";

           bool exists = false;
           using (var command = new NpgsqlCommand(sql, connection))
           {
               command.Parameters.AddWithValue("tableName", tablename);
               // SELECT EXISTS always returns one boolean row, so the unboxing cast does not meet
               // DBNull.
               exists = (bool)command.ExecuteScalar();
           }

           // Aggiorna la cache se la tabella esiste
           if (exists)
           {
               lock (_tableExistenceCache)
               {
                   if (!_tableExistenceCache.TryGetValue(connectionString, out var cachedTables))
                   {
                       // CASE INSENSITIVE FIX: Aggiungi StringComparer.OrdinalIgnoreCase
                       cachedTables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                       _tableExistenceCache[connectionString] = cachedTables;
                   }

                   cachedTables.Add(tablename);
               }
           }

           return exists;
       }

       // Cache statica per memorizzare i risultati
       private static readonly Dictionary<string, HashSet<string>> _tableExistenceCache = 
           new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);



        /// <summary>
        /// Returns PostgreSQL server version as (Major, Minor)
        /// </summary>
        public static async Task<(int Major, int Minor)> GetPostgresMajorMinor(NpgsqlConnection connection)
        {
            string[]? parts;
            using var cmd = new NpgsqlCommand("SHOW server_version;", connection);
            // server_version can carry a suffix. For example, "16.4 (Debian 16.4-1)" gives (16,
            // 4), and "10beta1" gives (10, 0) because only leading digits are parsed.
            parts = ((await cmd.ExecuteScalarAsync() as string) ?? "").Split('.');

            // Missing or non-numeric parts give 0 rather than throwing.
            int major = parts.Length >= 1 && int.TryParse(Regex.Match(parts[0], @"^\d+").Value, out var parsedMajor) ? parsedMajor : 0;
            int minor = parts.Length >= 2 && int.TryParse(Regex.Match(parts[1], @"^\d+").Value, out var parsedMinor) ? parsedMinor : 0;

            return (major, minor);
        }




        /// <summary>
        /// Tabella caratteri per calcolo chiaviprivate_key
        /// </summary>
        private static string Caratteri = "1A2B3C4D5E6F7G8H9MXNJPKQYRWSTUVZ";


        /// <summary>
        /// Restituisce IMG_DIR
        /// </summary>
        /// <returns>IMG_JDR</returns>
        public static string getMillewinImgdir()
        {


            // The ImgDir setting takes precedence. Otherwise IMMAGINI under the install folder is
            // used, which relies on getMillewinPath ending with a backslash.
            string sImgdir = getValueFromReg("\\OPZIONI", "ImgDir");
            if (sImgdir == String.Empty)
            {
                sImgdir = getMillewinPath() + @"IMMAGINI";
            }

            // The result always ends with a backslash, so callers can append file names directly.
            if (!sImgdir.EndsWith(@"\"))
            {
                sImgdir += @"\";
            }

            return sImgdir;

        }


        /// <summary>
        /// Returns true in Modality Portable
        /// </summary>
        /// <returns></returns>
        public static bool checkMPA()

         {
            // An empty key reads the ElsaVel root key. A missing value defaults to "no", and only
            // an exact "yes" (case-sensitive) enables the mode.
            return getValueFromReg(string.Empty, "PRC_modalità_portatile", "no") == "yes";
        }

        /// <summary>
        /// Calcolo del prefisso per la chiave MilleWin
        /// </summary>
        /// <param name="CodiceMille"></param>
        /// <param name="sPrefisso"></param>
        public static void cc_prefisso(string CodiceMille, ref string sPrefisso)
        {
            string codiceEspanso = null!;
            string carattereTemp = null!;
            int i;
            int percorso;
            int lunghezza = Tools.Caratteri.Length;

            if (CodiceMille.ToUpper() == "DEMO_WIN")
            {
                sPrefisso = "DEMO_";
                return;
            }

            codiceEspanso = CodiceMille.Substring(0, 5);

            // Cerca se il codice è tratteggiato es. ABCD-
            // Succede nel caso che il codice iniziale è inferiore a 5 caratteri
            //    ES. ABCD-1234567890


            int pos;
            pos = codiceEspanso.IndexOf('-');
            // pos > 0 excludes a dash in first position, which is left in the code.
            if (pos > 0)
            {
                codiceEspanso = codiceEspanso.Substring(0, pos);
            }

            //  Rendo il codice sempre lungo 5
            codiceEspanso = codiceEspanso.PadRight(5, ' ');



            sPrefisso = "";  // Pulisco la variabile prefisso per sicurezza


            for (i = 1; i <= 5; i++)
            {
                // Position i is taken from the right end. For i=1 on "ABCD ", the space (32) gives
                // (32+1)%32+1 = 2 and selects Caratteri[1]. For i=2, 'D' (68) gives (68+2)%32+1 =
                // 7 and selects Caratteri[6].
                percorso = (codiceEspanso.Substring(5 - i, 1)[0] + i) % lunghezza + 1;
                carattereTemp = Caratteri[percorso - 1].ToString();

                sPrefisso = sPrefisso + carattereTemp;


            }

        }



        /// <summary>
        ///  Calcolo Checksum per chiave
        /// </summary>
        /// <param name="sPrefisso6"></param>
        /// <param name="sCk"></param>
        public static void cc_ckSum(string sPrefisso6, ref string sCk)
        {
            int Ck = 0;
            int lunghezza = Tools.Caratteri.Length;

            for (int i = 0; i < 6; i++)
            {
                Ck = Ck + (int)sPrefisso6[i];
            }

            Ck = Ck % lunghezza + 1;
            sCk = Tools.Caratteri[Ck - 1].ToString();
        }



        /// <summary>
        /// Calcolo Chiave e comparazione con AuthCode per verifica millewin valido
        /// </summary>
        /// <param name="codiceMille"></param>
        /// <param name="codeConcentratore"></param>
        /// <returns></returns>
        public static bool cc_valido(string codiceMille, string codeConcentratore)
        {
            bool confrontato = false;

            string codiceDaComparare = null!;

            const string codiciEsclusi =
            "QPJSYQ5|KS8WY4W|4RJY5VJ|HGPWR5U|88UHY4W|HYW6R1M|NWSQTUX|P7NQD61|7KHWWYM|RB3XRMV|XPQ7WDF|ANQQHRF|XER7VT9|JM9HR61|S4SR41M|28H6WZR|2QJ44PC|HNGNY3Q|Y78WDBC|K7D4UHQ|KXTCR7B|JYTPVUX|XER7VT9|AYRH45U|RDF9TE8|RRGNQ61|AERUMWM";

            cc_prefisso(codiceMille, ref codiceDaComparare);

            string subCode = codeConcentratore.Substring(0, 5);

            // Contains is a substring test on the '|'-joined list, not a match against whole
            // entries.
            if (codiceDaComparare == subCode || codiciEsclusi.Contains(codeConcentratore))
            {
                confrontato = true;
            }

            return confrontato;

        }

        /// <summary>
        /// Ottiene tutti gli indirizzi IP locali
        /// </summary>
        /// <returns></returns>
        public static List<string> GetAllLocalIpAddresses(ILogger _logger = null!)
        {
            List<string> result = new List<string>();

            try
            {
                NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();

                foreach (NetworkInterface networkInterface in networkInterfaces)
                {
                    // Controlla solo le interfacce attive
                    if (networkInterface.OperationalStatus == OperationalStatus.Up)
                    {
                        // Evita loopback e interfacce virtuali
                        if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                        {
                            foreach (UnicastIPAddressInformation unicastAddress in networkInterface
                                         .GetIPProperties()
                                         .UnicastAddresses)
                            {
                                // Filtra gli indirizzi IPv4
                                if (unicastAddress.Address.AddressFamily == AddressFamily.InterNetwork)
                                {
                                    result.Add(unicastAddress.Address.ToString());
                                }
                            }
                        }
                    }
                }
            }

            catch (NetworkInformationException ex)
            {
                if (_logger == null)
                {
                    Console.WriteLine($"Error accessing network information: {ex.Message}");
                }
                else
                {
                    _logger.LogError("Error accessing network information: " + ex.Message);
                }
            }

            catch (UnauthorizedAccessException ex)
            {
                if (_logger == null)
                {
                    Console.WriteLine("Insufficient permissions to access network information: " + ex.Message);
                }
                else
                {
                    _logger.LogError("Insufficient permissions to access network information: " + ex.Message);
                }
            }

            catch (Exception ex)
            {
                // Fallback generico per qualsiasi altra eccezione
                if (_logger == null)
                {
                    Console.WriteLine("Unexpected error: " + ex.Message);
                }
                else
                {
                    _logger.LogError("Unexpected error: " + ex.Message);
                }
            }

            // Callers always get at least one element. When nothing was found it is the text "No
            // IP found", not an address.
            if (result.Count == 0)
            {
                result.Add("No IP found");
            }

            return result;
        }


        /// <summary>
        /// Restituisci interfacce di rete
        /// </summary>
        /// <param name="localIPAddresses"></param>
        /// <returns></returns>
        public static List<string> GetLocalSubnets(out List<string> localIPAddresses)
        {
            localIPAddresses = new List<string>();
            List<string> subnets = new List<string>();

            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.OperationalStatus == OperationalStatus.Up)
                {
                    if (ni.NetworkInterfaceType == NetworkInterfaceType.Ethernet ||
                        ni.NetworkInterfaceType == NetworkInterfaceType.Wireless80211)
                    {
                        // The description match ignores case.
                        if (!ni.Description.ToLower().Contains("vpn") &&
                            !ni.Description.ToLower().Contains("virtual") &&
                            !ni.Description.ToLower().Contains("loopback"))
                        {
                            foreach (UnicastIPAddressInformation addrInfo in ni.GetIPProperties().UnicastAddresses)
                            {
                                if (addrInfo.Address.AddressFamily == AddressFamily.InterNetwork &&
                                    !addrInfo.Address.ToString().StartsWith("169.254."))
                                {
                                    string ipAddress = addrInfo.Address.ToString();
                                    if (!localIPAddresses.Contains(ipAddress))
                                    {
                                        localIPAddresses.Add(ipAddress);
                                    }

                                    // The subnet string has the form "a.b.c.", so two addresses on
                                    // different /16 ranges sharing the first three octets collapse
                                    // into one entry.
                                    string subnet = GetSubnetFromIPAddress(ipAddress, addrInfo.IPv4Mask.ToString());
                                    if (!subnets.Contains(subnet))
                                    {
                                        subnets.Add(subnet);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return subnets;
        }


        /// <summary>
        /// Calcola la subnetmask dall'indirizzo ip
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="subnetMask"></param>
        /// <returns></returns>
        public static string GetSubnetFromIPAddress(string ip, string subnetMask)
        {
            string[] ipParts = ip.Split('.');
            string[] maskParts = subnetMask.Split('.');
            string[] subnetParts = new string[4];

            for (int i = 0; i < 4; i++)
            {
                subnetParts[i] = (int.Parse(ipParts[i]) & int.Parse(maskParts[i])).ToString();
            }

            return $"{subnetParts[0]}.{subnetParts[1]}.{subnetParts[2]}.";
        }


        /// <summary>
        /// Verifica apertura porta di rete
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static bool IsPortOpen(string ip, int port, int timeout)
        {
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    var result = client.BeginConnect(ip, port, null, null);
                    bool success = result.AsyncWaitHandle.WaitOne(timeout);
                    if (!success)
                    {
                        // Leaving the using disposes the client, which abandons the pending
                        // connect attempt.
                        return false;
                    }

                    // EndConnect rethrows a refused or failed connection. The catch turns that
                    // into false.
                    client.EndConnect(result);
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }


    }

    public static class StringExtensions
    {
        /// <summary>
        /// Takes in a string which can have dot seperated values then returns based on the index passed
        /// </summary>
        /// <param name="input">1.2.3.4.5.6</param>
        /// <param name="index">2</param>
        /// <returns></returns>
        public static string GetNumberByIndex(string input, int index)
        {
            string[] numArray = input.Split('.');
            return (numArray.Length >= index && index > 0) ? numArray[index - 1] : null;
        }


        /// <summary>
        /// Encodes a string to its hexadecimal representation.
        /// </summary>
        /// <param name="asciiString">The string to be encoded in hexadecimal representation.</param>
        /// <returns>The hexadecimal representation of the input string.</returns>
        public static string StringToHex(this string asciiString)
        {
            string hex = "";
            string spits = asciiString;
            try
            {
                foreach (var c in spits)
                {
                    int tmp = c;
                    hex += String.Format("{0:x2}", (Convert.ToUInt32(tmp.ToString())));
                }
            }
            catch
            {
                return string.Empty;

            }

            return hex.ToUpper();
        }

        /// <summary>
        /// Decodes a string from its hexadecimal representation.
        /// </summary>
        /// <param name="hexString">The hexadecimal representation to be decoded.</param>
        /// <returns>The decoded string.</returns>
        public static string HexToString(this string hexString)
        {
            string ascii = "";

            while (hexString.Length > 0)
            {
                //Convert the number expressed in base-16 to an integer.
                ascii += Convert.ToChar(Convert.ToUInt32(hexString.Substring(0, 2), 16));

                hexString = hexString.Substring(2, hexString.Length - 2);
            }

            return ascii;
        }

        public class RC4
        {
            /// <summary>
            /// The same call encrypts and decrypts, because the output is data XOR a keystream
            /// fixed by the key. An empty key throws on the modulo by key.Length.
            /// </summary>
            public static byte[] EncryptDecrypt(byte[] key, byte[] data)
            {
                byte[] S = new byte[256];
                byte[] T = new byte[256];

                for (int i = 0; i < 256; i++)
                {
                    S[i] = (byte)i;
                    T[i] = key[i % key.Length];
                }

                int j = 0;
                // Key scheduling must run in full before any data byte is processed. Changing the
                // order changes every output byte.
                for (int i = 0; i < 256; i++)
                {
                    j = (j + S[i] + T[i]) % 256;
                    Swap(ref S[i], ref S[j]);
                }

                byte[] output = new byte[data.Length];
                int x = 0, y = 0;

                for (int i = 0; i < data.Length; i++)
                {
                    // x, y and S carry state across bytes, so each byte depends on all earlier
                    // ones. Output length equals input length.
                    x = (x + 1) % 256;
                    y = (y + S[x]) % 256;
                    Swap(ref S[x], ref S[y]);
                    byte keyStream = S[(S[x] + S[y]) % 256];
                    output[i] = (byte)(data[i] ^ keyStream);
                }

                return output;
            }

            private static void Swap(ref byte a, ref byte b)
            {
                byte temp = a;
                a = b;
                b = temp;
            }

            public static void Main()
            {
                byte[] key = Encoding.UTF8.GetBytes("SecretKey");
                string plainText = "This is a secret message!";
                byte[] data = Encoding.UTF8.GetBytes(plainText);

                Console.WriteLine("Original Data: " + plainText);

                byte[] encryptedData = EncryptDecrypt(key, data);
                Console.WriteLine("Encrypted Data: " + BitConverter.ToString(encryptedData));

                byte[] decryptedData = EncryptDecrypt(key, encryptedData);
                string decryptedText = Encoding.UTF8.GetString(decryptedData);
                Console.WriteLine("Decrypted Message: " + decryptedText);
            }
        }


    }

    /// <summary>
    /// Derives a deterministic identifier from patient fields. The same inputs, compared ignoring
    /// case, always give the same id.
    /// </summary>
    public static class PatientIdGenerator
{
    /// <summary>
    /// Generates a unique patient identifier based on various patient demographic data.
    /// This method creates a SHA256-based hash to ensure consistent, unique identification
    /// while maintaining data privacy and security.
    /// </summary>
    /// <param name="pa_medi">Patient's primary medical identifier or system ID</param>
    /// <param name="codiceFiscale">Patient's Italian fiscal code (Codice Fiscale)</param>
    /// <param name="cognome">Patient's surname (last name)</param>
    /// <param name="nome">Patient's first name</param>
    /// <param name="nascita">Patient's date of birth</param>
    /// <param name="comuneDiNascita">Patient's birthplace city/municipality</param>
    /// <param name="paConvenzione">Medical insurance/convention code</param>
    /// <param name="paDrevoca">Date of insurance convention revocation</param>
    /// <returns>A unique 22-character patient identifier string</returns>
    public static string GeneratePatientId(
        string pa_medi,
        string codiceFiscale,
        string cognome,
        string nome,
        DateTime nascita,
        string comuneDiNascita,
        string paConvenzione,
        DateTime paDrevoca)
    {
        // Prepara la stringa di input per la generazione dell'ID
        // Utilizzo dell'operatore di interpolazione per una sintassi chiara e leggibile
        var inputData = $"{HandleNullValue(pa_medi)}|" +
                        $"{HandleNullValue(codiceFiscale)}|" +
                        $"{HandleNullValue(cognome)}|" +
                        $"{HandleNullValue(nome)}|" +
                        $"{nascita:yyyyMMdd}|" +
                        $"{HandleNullValue(comuneDiNascita)}|" +
                        $"{HandleNullValue(paConvenzione)}|" +
                        $"{paDrevoca:yyyyMMdd}|";

        return GenerateSha256HashId(inputData);
    }

    /// <summary>
    /// Handles potential null or empty input values by providing a consistent placeholder.
    /// This method ensures robustness when dealing with incomplete patient data.
    /// </summary>
    /// <param name="value">The input string to be processed</param>
    /// <returns>The original value or a default "NULL" if input is null/empty</returns>
    private static string HandleNullValue(string value) =>
        !string.IsNullOrEmpty(value) ? value.ToUpper() : "NULL";

    /// <summary>
    /// Generates a SHA256-based hash ID with additional security measures.
    /// Ensures the ID is unique, consistent, and irreversible.
    /// </summary>
    /// <param name="inputData">The preprocessed input string containing patient data</param>
    /// <returns>A 22-character SHA256 hash-based unique identifier</returns>
    private static string GenerateSha256HashId(string inputData)
    {
        // Crea un oggetto SHA256 per un hashing sicuro e consistente
        using (var sha256Hash = SHA256.Create())
        {
            // Calcola l'hash a partire dalla stringa di input
            byte[] hashBytes = sha256Hash.ComputeHash(Encoding.UTF8.GetBytes(inputData));

            // Converti l'array di byte in una stringa Base64
            // Questo garantisce:
            // 1. Representazione univoca
            // 2. Facilità di utilizzo in database e sistemi software
            // 3. Lunghezza compatta (22 caratteri)
            return Convert.ToBase64String(hashBytes).Substring(0, 22);
        }
    }

    /// <summary>
    /// Additional utility method to generate a patient ID using object-oriented approach.
    /// Useful when working with dynamic or ORM-mapped objects.
    /// </summary>
    /// <param name="pa_medi">Patient's medical identifier</param>
    /// <param name="codiceFiscale">Patient's Italian fiscal code</param>
    /// <param name="cognome">Patient's surname</param>
    /// <param name="nome">Patient's first name</param>
    /// <param name="nascita">Patient's date of birth</param>
    /// <param name="comuneDiNascita">Patient's birthplace</param>
    /// <param name="paConvenzione">Medical insurance code</param>
    /// <param name="paDrevoca">Insurance convention revocation date</param>
    /// <returns>A unique patient identifier</returns>
    public static string GenerateFromObjects(
        object pa_medi,
        object codiceFiscale,
        object cognome,
        object nome,
        object nascita,
        object comuneDiNascita,
        object paConvenzione,
        object paDrevoca)
    {
        // Convert.ToString of a null object returns an empty string, which HandleNullValue maps to
        // "NULL". Convert.ToDateTime(null) gives DateTime.MinValue, but DBNull or an unparsable
        // string throws.
        return GeneratePatientId(
            Convert.ToString(pa_medi) ?? "NULL",
            Convert.ToString(codiceFiscale) ?? "NULL",
            Convert.ToString(cognome) ?? "NULL",
            Convert.ToString(nome) ?? "NULL",
            Convert.ToDateTime(nascita),
            Convert.ToString(comuneDiNascita) ?? "NULL",
            Convert.ToString(paConvenzione) ?? "NULL",
            Convert.ToDateTime(paDrevoca)
        );
    }
}

/// <summary>
/// Same behaviour as Tools.SafeInvoke, offered as its own static class.
/// </summary>
public static class UiThreadHelper
    {
        /// <summary>
        /// Esegue l'azione fornita assicurandosi che venga eseguita
        /// sul thread della UI in modo sicuro.
        /// </summary>
        /// <param name="target">L'oggetto ISynchronizeInvoke dell'oggetto da aggiornare</param>
        /// <param name="action">L'azione da eseguire</param>
        public static void SafeInvoke(System.ComponentModel.ISynchronizeInvoke target, Action action)
        {
            if (target == null)
                throw new ArgumentNullException(nameof(target));
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            if (target.InvokeRequired)
                target.Invoke(action, null);  // invoke su thread giusto
            else
                action();                     // già sul thread UI
        }
    }
