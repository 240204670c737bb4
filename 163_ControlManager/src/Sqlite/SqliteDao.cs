/*
 * Runs the patient queries against a database reached through an ADO.NET provider factory, which
 * the constructor resolves once by invariant name and keeps with the connection string for every
 * later call. Each public method opens its own connection, runs one command and closes the
 * connection before returning, so no connection is held between calls. GetHeaderPatientList passes
 * its reader to the private overload, which reads the CODICE column of every row of pazienti and
 * turns NULL into an empty string. UpdatePatientId turns on SQLite foreign-key enforcement on that
 * same connection, then runs a parameterized update and returns the number of rows it changed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace ControlManager.Sqlite
{
    public class SqliteDao : IDisposable
    {
        private System.Data.Common.DbProviderFactory providerFactory;
        private string connectionString;

        /// <summary>
        /// Every call returns a new connection that is already open; the caller owns it and
        /// disposes of it through a using block.
        /// </summary>
        private DbConnection CreateConnection()
        {
            System.Data.Common.DbConnection result = providerFactory.CreateConnection();
            result.ConnectionString = this.connectionString;
            result.Open();
            return result;
        }

        /// <summary>
        /// Sets only the type and the name; the caller must assign Value and add the parameter to
        /// command.Parameters itself.
        /// </summary>
        private DbParameter CreateParameter(DbCommand command, string name, System.Data.DbType type)
        {
            System.Data.Common.DbParameter result = command.CreateParameter();
            result.DbType = type;
            result.ParameterName = name;
            return result;
        }

        public SqliteDao(string providerName, string connectionString)
        {
            // DbProviderFactories.GetFactory throws if no provider is registered under this name,
            // so a bad name fails here rather than on the first query.
            this.providerFactory = System.Data.Common.DbProviderFactories.GetFactory(providerName);
            this.connectionString = connectionString;
        }

        public void Dispose()
        {
        }

        public List<string> GetHeaderPatientList()
        {
            System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
            using (DbConnection conni = this.CreateConnection())
            {
                string commandText = "SELECT * FROM pazienti";
                using (DbCommand command = conni.CreateCommand())
                {
                    command.CommandText = commandText;
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        // When the query returns no rows, the empty list created above is returned
                        // unchanged.
                        if (reader.HasRows == true)
                        {
                            result = GetHeaderPatientList(reader);
                        }
                    }
                }
                conni.Close();
            }
            return result;
        }

        public int UpdatePatientId(string codice, string nuovo_codice)
        {
            int result = 0;
            using (DbConnection connectionString = this.CreateConnection())
            {
                string commandText = "update pazienti set codice = @nuovo_codice where codice = @codice";
                using (DbCommand command = connectionString.CreateCommand())
                {
                    command.CommandText = "PRAGMA foreign_keys=ON";
                    command.ExecuteNonQuery();
                    command.CommandText = commandText;
                    DbParameter nuovoCodiceParameter = CreateParameter(command, "@nuovo_codice", DbType.String);
                    nuovoCodiceParameter.Value = (object)nuovo_codice ?? DBNull.Value;
                    command.Parameters.Add(nuovoCodiceParameter);
                    DbParameter codiceParameter = CreateParameter(command, "@codice", DbType.String);
                    // A null codice is sent as NULL, and because "= NULL" is never true in SQL,
                    // the update then changes no rows.
                    codiceParameter.Value = (object)codice ?? DBNull.Value;
                    command.Parameters.Add(codiceParameter);
                    // Gives 0 when no row has the old codice and more than 1 if several rows share
                    // it.
                    result = command.ExecuteNonQuery();
                }
                connectionString.Close();
            }
            return result;
        }

        private List<string> GetHeaderPatientList(DbDataReader reader)
        {
            try
            {
                System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
                if (reader.HasRows == true)
                {
                    // Produces one string per row, in the order the query returns the rows.
                    while (reader.Read())
                    {
                        string codice = DecodeHeaderPatient(reader);
                        result.Add(codice);
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        protected string Quote(string Value)
        {
            // Doubles every embedded single quote and wraps the result in quotes: O'Neil becomes
            // 'O''Neil'.
            return "'" + Value.Replace("'", "''") + "'";
        }

        private string DecodeHeaderPatient(DbDataReader reader)
        {
            string result = string.Empty;
            return Reader_getValue_s(reader, "CODICE");
        }

        private string Reader_getValue_s(DbDataReader reader, string fieldName)
        {
            string result = string.Empty;
            // A NULL field gives an empty string instead of a null reference.
            if (reader[fieldName] != System.DBNull.Value)
            {
                result = Convert.ToString(reader[fieldName]);
            }
            return result;
        }

        private int Reader_getValue_i(DbDataReader reader, string fieldName)
        {
            int value = 0;
            // A NULL field gives 0; a value that Convert.ToInt32 cannot convert throws instead.
            if (reader[fieldName] != System.DBNull.Value)
            {
                value = Convert.ToInt32(reader[fieldName]);
            }
            return value;
        }

        private string getFilePathFromConnectionString(string connectionString)
        {
            string directory = string.Empty;
            // Example: "Data Source=c.db;Version=3;" splits into "Data Source=c.db", "Version=3"
            // and "". The first part starts with "data source" when lowercased, its "=" is at
            // index 11, and the method returns "c.db". If no part matches, the result is an empty
            // string.
            string[] values = connectionString.Split(';');
            if (values.Length > 0)
            {
                foreach (string it in values)
                {
                    if (it.ToLower().StartsWith("data source"))
                    {
                        int index = it.IndexOf("=");
                        if (index <= 0)
                            break;
                        directory = it.Substring(index + 1);
                        break;
                    }
                }
            }
            return directory;
        }
    }
}
