/*
 * Builds ADO.NET connections from either the "norvatec" entry in the application configuration or
 * a connection string and provider passed in, and binds command parameters. For file-based strings
 * the path in the first segment is made absolute under the application base directory. Read-only
 * requests rewrite that string through set_read_only_connection. The parameterized overload opens
 * the connection and retries once for one specific error code, while the parameterless overload
 * returns it unopened. AddParameter is the helper the DAOs share to bind input values.
 */
using System;
using System.Configuration;
using System.Data.Common;
using System.Data;
namespace Elvetia.NORVATEC.Dao
{
    public class DbManager
    {

        /// <summary>
        /// Keeps the first segment containing "Data Source" (a case-sensitive match), drops every
        /// other segment and appends Version=3 and Read Only=True. For example, "Data
        /// Source=C:\app\n.db;Pooling=True" becomes "Data Source=C:\app\n.db;Version=3; Read
        /// Only=True;". A null or empty input is returned unchanged, and a string with no such
        /// segment yields an empty string.
        /// </summary>
        public static string set_read_only_connection(string connection_string)
        {
            if (string.IsNullOrEmpty(connection_string))
            {
                return connection_string;
            }

            string[] params_array = connection_string.Split(';');

            string data_source_par = string.Empty;
            foreach (string el in params_array)
            {
                if (el.Contains("Data Source"))
                {
                    data_source_par = el;
                    break;
                }
            }
            if (!string.IsNullOrEmpty(data_source_par))
                data_source_par += ";Version=3; Read Only=True;";

            return data_source_par;

        }

        /// <summary>
        /// Returns the connection unopened, so the caller must open and dispose it. A missing
        /// "norvatec" entry raises ConnectionStringException before any factory is looked up.
        /// </summary>
        public static DbConnection GetDatabaseConnection()
        {
            string db_nome_file = string.Empty;
            string db_file_path = string.Empty;
            ConnectionStringSettings connectionData = ConfigurationManager.ConnectionStrings["norvatec"];
            if (connectionData == null)
            {
                throw new ConnectionStringException("ConnectionString non configurata");
            }

            DbConnection connection = null;
            try
            {
                DbProviderFactory factory = DbProviderFactories.GetFactory(connectionData.ProviderName);
                connection = factory.CreateConnection();


                string connNew = connectionData.ConnectionString;
                // Takes the first segment as a file name and makes it absolute under the
                // application base folder, e.g. "Data Source=norvatec.db" points to
                // BaseDirectory\norvatec.db.
                db_nome_file = connNew.Split(';')[0].Replace("Data Source=", "").Trim();
                db_file_path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, db_nome_file);
                connNew = connNew.Replace(db_nome_file, db_file_path);

                connection.ConnectionString = connNew;
            }
            catch (Exception e)
            {
                // Closes the partly built connection before rethrowing, so a failed setup does not
                // leave it to the caller.
                if (connection != null)
                {
                    connection.Close();
                }
                throw e;
            }

            return connection;
        }

        /// <summary>
        /// The passed string and provider are used only when both are non-empty. Otherwise both
        /// come from the "norvatec" configuration entry, and a missing entry throws before any
        /// attempt is made.
        /// </summary>
        public static DbConnection GetDatabaseConnection(bool read_only, string connection_string, string provider_name)
        {

            string db_nome_file = string.Empty;
            string db_file_path = string.Empty;

            ConnectionStringSettings connectionData = null;
            if (string.IsNullOrEmpty(connection_string) || string.IsNullOrEmpty(provider_name))
            {
                connectionData = ConfigurationManager.ConnectionStrings["norvatec"];
                if (connectionData == null)
                {
                    throw new ConnectionStringException("ConnectionString non configurata");
                }

            }

            DbConnection connection = null;

            int iRetry = 0;
            DbException dbException = null;

            // Makes at most two attempts, and only a DbException with this exact ErrorCode counts
            // as retryable. Any other exception is rethrown at once. Trace: the first open fails
            // with that code, so iRetry becomes 1; the second fails too, so iRetry becomes 2, the
            // loop ends and the last DbException is thrown.
            while (iRetry < 2)
            {
                try
                {
                    // Every provider except "npgsql" (compared in lower case), including the
                    // configuration fallback, takes this file-path branch. The "npgsql" branch
                    // uses connection_string exactly as given and ignores read_only.
                    if (string.IsNullOrEmpty(provider_name) || provider_name.ToLower() != "npgsql")
                    {
                        DbProviderFactory factory = string.IsNullOrEmpty(connection_string) || string.IsNullOrEmpty(provider_name) ? DbProviderFactories.GetFactory(connectionData.ProviderName) : DbProviderFactories.GetFactory(provider_name);

                        string connNew = string.IsNullOrEmpty(connection_string) || string.IsNullOrEmpty(provider_name) ? connectionData.ConnectionString : connection_string;
                        // Only the first ';' segment is treated as the file name. Replace then
                        // swaps every occurrence of that text in the string for the absolute path.
                        db_nome_file = connNew.Split(';')[0].Replace("Data Source=", "").Trim();
                        db_file_path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, db_nome_file);
                        connNew = connNew.Replace(db_nome_file, db_file_path);

                        connection = factory.CreateConnection();
                        // With read_only set, only the rewritten Data Source plus the read-only
                        // options reach the connection.
                        connection.ConnectionString = !read_only ? connNew : set_read_only_connection(connNew);
                        connection.Open();

                    }
                    else
                    {
                        DbProviderFactory factory = DbProviderFactories.GetFactory(provider_name);

                        connection = factory.CreateConnection();
                        connection.ConnectionString = connection_string;
                        connection.Open();
                    }
                    return connection;
                }
                catch (DbException eDb)
                {
                    dbException = eDb;
                    if (eDb.ErrorCode == -2147467259)
                        iRetry++;
                    else
                        throw eDb;

                }
                catch (Exception e)
                {
                    throw e;
                }
            }

            // se arrivo qui ho fine Retry, esco con errore

            throw dbException;

        }

        /// <summary>
        /// Adds an input parameter; a null value is stored as NULL (Npgsql refuses a parameter left unset).
        /// </summary>
        public static void AddParameter(DbCommand command, string name, DbType type, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.DbType = type;
            parameter.Direction = ParameterDirection.Input;
            parameter.ParameterName = name;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }
    }
}
