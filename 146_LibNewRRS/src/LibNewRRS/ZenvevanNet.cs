/*
 * Reads and updates a PostgreSQL database that maps fiscal codes to RRS servers, passwords and
 * per-service authorizations, and can also look up users on a given server's own database.
 * GetIstance creates the single instance and has Initialize open one static connection. Every
 * method except GetRete runs its commands on that shared connection, so GetIstance must come
 * first, and Close ends its use. Rows from GetUsers feed ProcessServerDoctorData, which groups
 * users by database, and GetUniqueSrvHostPort, which reduces them to distinct endpoints.
 * GetSynchroData turns server rows into SynchroData items held in a ConcurrentQueue.
 */
using Npgsql;
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Extensions.Logging;
using System.Linq;
using System.Collections.Concurrent;
using System.Transactions;
using System.Security.Cryptography.X509Certificates;



namespace LibNewRRS
{
    public class ZenvevanNet
    {
        /// <summary>
        /// Shared by every instance method except GetRete; opened in Initialize and closed only by
        /// Close.
        /// </summary>
        static private NpgsqlConnection ZenvevanDbConnection;
        /// <summary>
        /// Serialises creation and initialisation inside GetIstance.
        /// </summary>
        static readonly object _lockObject = new object();
        /// <summary>
        /// Every log call uses ?., so logging is skipped while this is null.
        /// </summary>
        static private ILogger _iLogger = null;
        static private ZenvevanNet instance = null;

        // [ACCESSO UNICO AL SISTEMA] //
        public static ZenvevanNet GetIstance(ILogger log)
        {
            // Once instance is set, later calls return it at once, without the lock, and leave the
            // logger and connection as they are.
            if (instance == null)
            {
                lock (_lockObject)
                {
                    // The logger is replaced only by a caller that got past the outer null check.
                    _iLogger = log;
                    if (instance == null)
                    {
                        instance = new ZenvevanNet();
                    }
                    // The connection is opened here, so the returned instance is ready for
                    // queries.
                    instance.Initialize();
                }
            }
            return instance;
        }

        /// <summary>
        /// Builds pooled settings, with 5 to 10 connections and 300-second timeouts, and replaces
        /// them whole with the global setting when that is non-null. It then opens the shared
        /// connection; Open throws if the server cannot be reached.
        /// </summary>
        public void Initialize()
        {
            /* ****** VALIDAZIONE CONNESSIONE MILLENET ****** */
            string connectionStringZenvevanNet = new NpgsqlConnectionStringBuilder
            {
                Host = "10.11.61.194",                      //10.11.61.194
                Database = "milledb",
                Username = "millenet",
                Password = "<DB_PASSWORD>",
                Port = 5432,
                Pooling = true,                             // Connection pooling
                MinPoolSize = 5,                           // Connessioni minime da mantenere aperte
                MaxPoolSize = 10,                           // Numero massimo di connessioni nel pool
                SslMode = SslMode.Prefer,                   // Connessione sicura
                KeepAlive = 300,
                CommandTimeout = 300,               // Timeout 300s per le query
                Timeout = 300,                      // Timeout connessione 300s
                ConnectionIdleLifetime = 300,   // Chiude connessioni inattive dopo 5 min
                NoResetOnClose = true,              // Riutilizza connessioni
                ApplicationName = "NewRRSNpgsqlClient",
                IncludeErrorDetail = true,
                ReadBufferSize = 18000,            // Dimensione buffer di lettura 
                WriteBufferSize = 18000            // Dimensione buffer di scrittura 
            }.ConnectionString;
            /* *******   ******** */

            if (NewRRS.Settings.@global.NEWRRS_MILLENET_CONNECTIONSTRING != null)
            {
                connectionStringZenvevanNet = NewRRS.Settings.@global.NEWRRS_MILLENET_CONNECTIONSTRING;
            }

            ZenvevanDbConnection = new NpgsqlConnection(connectionStringZenvevanNet);
            ZenvevanDbConnection.Open();

            // This copy has Password cleared, so the text written to the log holds no password.
            string connectionStringLog = new NpgsqlConnectionStringBuilder(connectionStringZenvevanNet) { Password = null }.ConnectionString;

            if (ZenvevanDbConnection == null)
            {
                _iLogger?.LogError("Error open DBMS: " + connectionStringLog);
            }
            _iLogger?.LogDebug("Millenet connection string: " + connectionStringLog);
        }

        /// <summary>
        /// Works against the server named by the caller on a short-lived connection of its own, not
        /// the shared one, and returns the surname, name, fiscal code, public-access value and id
        /// of the users linked to the given fiscal code.
        /// </summary>
        public DataTable GetRete(string codice_fiscale, string host, string port, string dbName)
        {
            DataTable dt = null;

            // int.Parse throws a FormatException for a port such as "" or "abc" before any
            // connection is tried.
            using (NpgsqlConnection dbConnection = new NpgsqlConnection(new NpgsqlConnectionStringBuilder
            {
                Host = host,
                Database = dbName,
                Username = "dba",
                Password = "<DBA_PASSWORD>",
                Port = int.Parse(port),
                SslMode = SslMode.Prefer,                   // Connessione sicura
                KeepAlive = 300,
                CommandTimeout = 300,               // Timeout 300s per le query
                Timeout = 300,                      // Timeout connessione 300s
                ConnectionIdleLifetime = 300,   // Chiude connessioni inattive dopo 5 min
                NoResetOnClose = true,              // Riutilizza connessioni
                ApplicationName = "NewRRSNpgsqlClient",
                IncludeErrorDetail = true,
                ReadBufferSize = 18000,            // Dimensione buffer di lettura 
                WriteBufferSize = 18000            // Dimensione buffer di scrittura 
            }.ConnectionString))
            {
                dbConnection.Open();
                if (dbConnection != null)
                {
                    // When the link table exists, users are related through the public-access
                    // entries they share.
                    if (Tools.checkTableExists(dbConnection, "users_accessi_pubblici"))
                    {
                        using (NpgsqlCommand cmd = new NpgsqlCommand("", dbConnection))
                        {
                            // The query starts from u2, the user with the fiscal code, collects
                            // its access values through uap, and returns every user us linked to
                            // any of them. DISTINCT drops a user reached through several shared
                            // accesses, and the order is by surname and then name.
                            cmd.CommandText = @"
                        SELECT DISTINCT u.cognomeuser, u.nomeuser, u.ut_cf, u.accesso_pubblico, u.userid
                        FROM users u
                        JOIN users_accessi_pubblici us ON u.userid = us.userid
                        JOIN users_accessi_pubblici uap ON uap.accesso_pubblico = us.accesso_pubblico
                        JOIN users u2 ON uap.userid = u2.userid
                        WHERE u2.ut_cf = @codice_fiscale
                        ORDER BY 1, 2;";
                            cmd.Parameters.AddWithValue("@codice_fiscale", codice_fiscale);
                            NpgsqlDataAdapter da = new NpgsqlDataAdapter(cmd);
                            dt = new DataTable();
                            da.Fill(dt);

                            // This fallback runs when the link-table query finds nobody, for
                            // example when the user has no rows there.
                            if (dt.Rows.Count == 0) // utendi di studio 
                            {
                                // The same command is reused, so @codice_fiscale is still bound
                                // and only the text changes. Users match on an equal
                                // accesso_pubblico, and the extra IS NULL test makes users with no
                                // value match each other, which = alone never does.
                                cmd.CommandText = @"
                            SELECT u.cognomeuser, u.nomeuser, u.ut_cf, u.accesso_pubblico, u.userid
                            FROM users u
                            JOIN users u1 ON u.accesso_pubblico = u1.accesso_pubblico OR (u.accesso_pubblico IS NULL AND u1.accesso_pubblico IS NULL)
                            WHERE u1.ut_cf = @codice_fiscale
                            ORDER BY 1, 2;";
                                NpgsqlDataAdapter da2 = new NpgsqlDataAdapter(cmd);
                                dt.Clear();
                                // A fresh table is needed because the first fill already created
                                // its columns.
                                dt = new DataTable();
                                da2.Fill(dt);
                            }
                        }
                    }
                    else
                    {
                        // Without the link table, the column-based match is the only query run.
                        using (NpgsqlCommand cmd = new NpgsqlCommand("", dbConnection))
                        {
                            cmd.CommandText = @"
                        SELECT u.cognomeuser, u.nomeuser, u.ut_cf, u.accesso_pubblico, u.userid
                        FROM users u
                        JOIN users u1 ON u.accesso_pubblico = u1.accesso_pubblico OR (u.accesso_pubblico IS NULL AND u1.accesso_pubblico IS NULL)
                        WHERE u1.ut_cf = @codice_fiscale
                        ORDER BY 1, 2;";
                            cmd.Parameters.AddWithValue("@codice_fiscale", codice_fiscale);
                            NpgsqlDataAdapter da = new NpgsqlDataAdapter(cmd);
                            dt = new DataTable();
                            da.Fill(dt);
                        }
                    }
                }
            }
            // dt has been assigned on every path that reaches this point without an exception.
            return dt;
        }


        /// <summary>
        /// Returns the server name assigned to the fiscal code, or null when it has none.
        /// </summary>
        public string GetBackEnd(string codice_fiscale)
        {

            string backend = null;

            using (NpgsqlCommand cmd = new NpgsqlCommand("", ZenvevanDbConnection))
            {
                cmd.CommandText = @"SELECT srr_nome 
                                FROM server_rrs 
                                JOIN soggetto_server_rrs ON srr_id = ssr_srr_id
                                WHERE ssr_sog_codice = @codice_fiscale;";

                cmd.Parameters.AddWithValue("@codice_fiscale", codice_fiscale);
                using (NpgsqlDataReader dr = cmd.ExecuteReader(CommandBehavior.Default))
                {
                   
                    // Only the first row read is used.
                    if (dr.Read())
                    {
                        backend = dr.GetString(0);
                    }
                }
            }
            
            return backend;
        }

        /// <summary>
        /// Points the fiscal code's record at the server with the given name and returns the number
        /// of records updated, which is 0 for an unknown fiscal code.
        /// </summary>
        public int SetBackEnd(string codice_fiscale, string dbName)
        {
            Int32 i = 0;

            using (NpgsqlCommand cmd = new NpgsqlCommand("", ZenvevanDbConnection))
            {
                // If no server has that name, the subquery yields NULL and PostgreSQL writes NULL,
                // or rejects the write if the column forbids it. If more than one server has the
                // name, the statement fails.
                cmd.CommandText = @"UPDATE soggetto_server_rrs  SET ssr_srr_id = (
                                            SELECT srr_id 
                                            FROM server_rrs 
                                            WHERE server_rrs.srr_nome = @dbName ) 
                                        WHERE ssr_sog_codice = @codice_fiscale;";

                cmd.Parameters.AddWithValue("@dbName", dbName);
                cmd.Parameters.AddWithValue("@codice_fiscale", codice_fiscale);
                i = cmd.ExecuteNonQuery();
            }
            
            return i;// il numero di righe modificate dall'ultima istruzione
        }

        /// <summary>
        /// Stores pwd exactly as given and returns the number of records updated.
        /// </summary>
        public int SetPwd(string codice_fiscale, string pwd)
        {
            Int32 i = 0;
            using (NpgsqlCommand cmd = new NpgsqlCommand("", ZenvevanDbConnection))
            {
                // Marks the password as not provisional, stamps the change time, clears the
                // failed-login count and sets the attempt limit to 10.
                cmd.CommandText = @"UPDATE soggetto_server_rrs  SET ssr_password = @pwd, pwd_provvisoria = 'N', pwd_last_upd = now(), nerrori_login = 0, nmax_tentativi = 10  WHERE ssr_sog_codice = @codice_fiscale;";
                cmd.Parameters.AddWithValue("@pwd", pwd);
                cmd.Parameters.AddWithValue("@codice_fiscale", codice_fiscale);
                i = cmd.ExecuteNonQuery();
            }
            return i;// il numero di righe modificate dall'ultima istruzione
        }

        /// <summary>
        /// Groups GetUsers rows by database name, keeping each server's host, port and service
        /// together with the list of its users.
        /// </summary>
        public Dictionary<string, (string host, string port, string srv, List<(string cognome, string nome, string codice, string username)> dottori)>
            ProcessServerDoctorData(DataTable dt)
        {
            var serverDoctorMap = new Dictionary<string, (string host, string port, string srv, List<(string cognome, string nome, string codice, string username)>dottori)>();

            // Null or empty input gives an empty map rather than an error.
            if (dt == null || dt.Rows.Count == 0)
            {
                return serverDoctorMap;
            }

            foreach (DataRow row in dt.Rows)
            {
                // PostgreSQL returns these unquoted aliases in lower case, and DataRow lookup
                // still finds them because column names match without regard to case.
                string dbName = row["DB"].ToString();
                string host = row["HOST"].ToString();
                string port = row["PORT"].ToString();
                string srv_name = row["SRV"].ToString();
                string cognome = row["COGNOME"].ToString();
                string nome = row["NOME"].ToString();
                string codice = row["CODICE"].ToString();
                string username = row["USERNAME"].ToString();

                // Se il dbName non è presente, si crea una nuova voce
                if (!serverDoctorMap.TryGetValue(dbName, out var serverInfo))
                {
                    // Host, port and service come from the first row seen for a database. For rows
                    // A, A, B the map gets keys A, with two users, and B, with one.
                    serverInfo = (host, port, srv_name, new List<(string, string, string, string)>());
                    // The tuple is a value copy, but its list is shared by reference, so adding
                    // through the map's entry fills the stored list.
                    serverDoctorMap[dbName] = serverInfo;
                }

                // Aggiunge il dottore alla lista esistente
                serverDoctorMap[dbName].dottori.Add((cognome, nome, codice, username));
            }
          return serverDoctorMap;
        }

        /// <summary>
        /// Returns users with their server details; the query used depends on the service name.
        /// </summary>
        public DataTable GetUsers(string srv_name)
        {
            string query = string.Empty;
            DataTable dt = new DataTable();

            if (srv_name != "RRS")
            {
                // Returns users on every server except 'Fake' whose username has an enabled
                // authorization for the named service, ordered by server, surname and name.
                query = @"SELECT s.sog_cognome AS COGNOME, s.sog_nome AS NOME, b.ssr_sog_codice AS CODICE, b.ssr_username AS USERNAME, 
                       a1.nome AS DB, a1.backend AS HOST, a1.se_porta AS PORT, sa.srv_name AS SRV
                FROM server_rrs AS a
                JOIN server_rrs_ext AS a1 ON a.srr_nome = a1.nome
                JOIN soggetto_server_rrs AS b ON a.srr_id = b.ssr_srr_id
                JOIN soggetto AS s ON s.sog_codice = b.ssr_sog_codice
                JOIN autorizzazioni AS a2 ON a2.aut_username = b.ssr_username
                JOIN servizi_autorizzabili AS sa ON a2.aut_id = sa.srv_id
                WHERE a.srr_nome != 'Fake' 
                AND sa.srv_name = @srv_name 
                AND a2.aut_flag = true
                ORDER BY a.srr_nome, s.sog_cognome, s.sog_nome";
            }
            else
            {
                // For "RRS", returns users on every server except 'Fake' whose username has no
                // enabled 'NEW RRS' or 'SYNCML' authorization, and labels each row with the
                // service "RRS".
                query = @"SELECT s.sog_cognome AS COGNOME, s.sog_nome AS NOME, b.ssr_sog_codice AS CODICE, b.ssr_username AS USERNAME, 
                       a1.nome AS DB, a1.backend AS HOST, a1.se_porta AS PORT, 'RRS' AS SRV
                FROM server_rrs AS a
                JOIN server_rrs_ext AS a1 ON a.srr_nome = a1.nome
                JOIN soggetto_server_rrs AS b ON a.srr_id = b.ssr_srr_id
                JOIN soggetto AS s ON s.sog_codice = b.ssr_sog_codice
                WHERE a.srr_nome != 'Fake' 
                AND b.ssr_username NOT IN (
                    SELECT a.aut_username
                    FROM autorizzazioni a
                    JOIN servizi_autorizzabili sa ON a.aut_id = sa.srv_id
                    JOIN autorizzazioni b ON a.aut_username = b.aut_username
                    JOIN servizi_autorizzabili sb ON b.aut_id = sb.srv_id
                    WHERE (sa.srv_name = 'NEW RRS' AND a.aut_flag = true)
                    OR (sb.srv_name = 'SYNCML' AND b.aut_flag = true)
                    GROUP BY a.aut_username
                    HAVING COUNT(*) >= 1
                )";
            }
            
            using (NpgsqlCommand cmd = new NpgsqlCommand(query, ZenvevanDbConnection))
            {
                // This query has no @srv_name placeholder, so the parameter is bound but not used.
                cmd.Parameters.AddWithValue("@srv_name", srv_name);
                using (NpgsqlDataAdapter da = new NpgsqlDataAdapter(cmd))
                {
                    da.Fill(dt);
                }
            }

            return dt;
        }

        /// <summary>
        /// Reduces the users of a service to distinct database, host and port triples.
        /// </summary>
        public List<(string dbName, string host, string port)> GetUniqueSrvHostPort(string srv_name)
        {
            DataTable rows = GetUsers(srv_name);
            // The set keeps one triple when many users share a server. The same database with two
            // different ports stays as two entries.
            var uniqueEntries = new HashSet<(string, string, string)>();

            foreach (DataRow row in rows.Rows)
            {
                string dbName = row["DB"].ToString();
                string host   = row["HOST"].ToString();
                string port   = row["PORT"].ToString();
                uniqueEntries.Add((dbName, host, port));
            }
            // Sorted by database name.
            return uniqueEntries.OrderBy(item => item.Item1).ToList();
        }

        /// <summary>
        /// Returns the stored flag for the fiscal code and service, or false when no authorization
        /// row exists; only the first row read is used.
        /// </summary>
        public bool GetSynchroAuthorization(string CodFisDoctor, string SynchroType)
        {
            bool b = false;

            using (NpgsqlCommand cmd = new NpgsqlCommand("", ZenvevanDbConnection))
            {
                cmd.CommandText = @"SELECT a.aut_flag 
                                        FROM autorizzazioni a  
                                        JOIN soggetto_server_rrs ssr ON a.aut_username = ssr.ssr_username  
                                        JOIN servizi_autorizzabili sa ON a.aut_id = sa.srv_id 
                                        WHERE ssr.ssr_sog_codice = @CodFisDoctor 
                                        AND sa.srv_name = @SynchroType";

                cmd.Parameters.AddWithValue("@CodFisDoctor", CodFisDoctor);
                cmd.Parameters.AddWithValue("@SynchroType", SynchroType);
                using (NpgsqlDataReader dr = cmd.ExecuteReader(CommandBehavior.Default))
                {
                    if (dr.Read() && dr.HasRows)
                    {
                        b = dr.GetBoolean(0);
                    }
                }
            }
            
            return b;
        }
        /// <summary>
        /// Inserts an authorization row, or updates the flag of an existing one, for every username
        /// the fiscal code maps to.
        /// </summary>
        public bool SetSynchroAuthorization(string CodFisDoctor, string SynchroType, bool value)
        {
            int i = 0;

            using (NpgsqlCommand cmd = new NpgsqlCommand("", ZenvevanDbConnection))
            {
                // ON CONFLICT needs a unique constraint on (aut_username, aut_id) and turns a
                // repeat insert into an update of aut_flag. The SELECT yields no rows when the
                // fiscal code or the service name is unknown.
                cmd.CommandText = @"INSERT INTO autorizzazioni (aut_username, aut_id, aut_flag) 
                                        SELECT ssr.ssr_username, sa.srv_id, @value 
                                        FROM soggetto_server_rrs ssr 
                                        JOIN servizi_autorizzabili sa ON sa.srv_name = @SynchroType
                                        WHERE ssr.ssr_sog_codice = @CodFisDoctor 
                                        ON CONFLICT (aut_username, aut_id) DO
                                        UPDATE SET aut_flag = @value";

                cmd.Parameters.AddWithValue("@value", value);
                cmd.Parameters.AddWithValue("@SynchroType", SynchroType);
                cmd.Parameters.AddWithValue("@CodFisDoctor", CodFisDoctor);

                i = cmd.ExecuteNonQuery();
            }

            // False means no row was written, because the fiscal code or the service was not
            // found.
            return i != 0;
        }
        /// <summary>
        /// Builds one SynchroData for each server row found for the given fiscal codes. Only the
        /// code, database name, host and port fields are filled.
        /// </summary>
        public ConcurrentQueue<SynchroData> GetSynchroData( List<string> CodFisDoctors )
        {
            var synchroQueue = new ConcurrentQueue<SynchroData>();

            using (NpgsqlCommand cmd = new NpgsqlCommand("", ZenvevanDbConnection))
            {
                // A fiscal code with no server row adds no item, and listing a code twice does not
                // duplicate its rows.
                cmd.CommandText = @"SELECT b.ssr_sog_codice, a.srr_nome, a.srr_host, se_porta
                                        FROM server_rrs AS a
                                        JOIN soggetto_server_rrs AS b ON a.srr_id = b.ssr_srr_id
                                        JOIN server_rrs_ext AS c ON c.nome = a.srr_nome
                                        WHERE b.ssr_sog_codice = ANY(@CodFisDoctors)";

                // The array is sent as one PostgreSQL array parameter, which ANY then matches
                // against each row.
                cmd.Parameters.AddWithValue("@CodFisDoctors", CodFisDoctors.ToArray());
                using (NpgsqlDataReader dr = cmd.ExecuteReader(CommandBehavior.Default))
                {
                    while (dr.Read())
                    {
                        // The port from se_porta is stored in source_endpoint.
                        SynchroData sd = new SynchroData
                        {
                            codice_fiscale = dr.GetString(0),
                            source_db_name = dr.GetString(1),
                            source_host = dr.GetString(2),
                            source_endpoint = dr.GetString(3)
                        };

                        synchroQueue.Enqueue(sd);
                    }
                }
            }
            
            return synchroQueue;
        }

        /// <summary>
        /// Closes the shared connection that the other instance methods use, except GetRete.
        /// </summary>
        public void Close()
        {
            ZenvevanDbConnection?.Close();
        }
    }
}
