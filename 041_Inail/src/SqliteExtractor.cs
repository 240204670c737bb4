using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using log4net;


namespace Inail
{
    /// <summary>
    /// Reads lookup tables from the bundled SQLite file. Every public method opens its own
    /// connection, logs any exception through log4net and returns whatever it collected up to the
    /// failure, so callers get an empty or partial result rather than an exception.
    /// </summary>
    public class SqliteExtractor
    {
       private readonly ILog _log;
        /// <summary>
        /// Returns an unopened connection; each caller opens it and disposes it in its own using
        /// block.
        /// </summary>
        private System.Data.Common.DbConnection GetSqlConnection()
        {
            // The provider must be registered under this invariant name in the application
            // configuration, or GetFactory throws and every lookup falls into its catch block.
            var factory = DbProviderFactories.GetFactory("System.Data.SQLite");
            // Both branches give the same file name, and the combine below uses an empty
            // directory, so the path stays relative and resolves against the process working
            // directory, not the executable folder.
            var dbPath = string.IsNullOrEmpty("inail.db") ? "inail.db" : "inail.db";
            dbPath =  string.IsNullOrEmpty("")? dbPath: Path.Combine("", dbPath);
                

            // Version=3 selects the SQLite 3 file format.
            var connString = @"Data Source=" + dbPath + ";Version=3;";


             
          var conn  = factory.CreateConnection();
           conn.ConnectionString = connString;
            return conn;

        }

        /// <summary>
        /// The logger is typed to this class, so the log configuration can filter these lookup
        /// errors by logger name.
        /// </summary>
        public SqliteExtractor()
        {
            _log = LogManager.GetLogger(typeof(SqliteExtractor));
        }

        #region GETTER

        /// <summary>
        /// Get all nazionalita table
        /// </summary>
        /// <returns></returns>
        public List<Resources.NazioneCittadinanza> GetListNazioni()
        {
            // Stays empty when the table has no rows or the query fails.
            var listReturn = new List<Resources.NazioneCittadinanza>();
            try
            {
                // 1.	Specify the connection string [this tells the provider what type of database we are trying to connect to and where it is located].
                using (System.Data.Common.DbConnection sqliteConnection = GetSqlConnection())
                {


                    // 2.	Open the connection.
                    sqliteConnection.Open();
                    //3.	Specify a command to submit.
                    using (DbCommand sqlQuery = sqliteConnection.CreateCommand())
                    {
                        sqlQuery.CommandText = "SELECT * FROM STATI_ESTERI";
                        sqlQuery.CommandType = CommandType.Text;

                        //4.	Execute the command. This returns a data reader that provides forward only navigation of the data.
                        DbDataReader dr = sqlQuery.ExecuteReader();

                        //5.	Iterate through the contents of the database.
                        while (dr.Read())
                        {
                            // This value is built and never used; GetString still throws on a NULL
                            // in INAIL or DESCRIZIONE, which ends the loop and returns only the
                            // rows read so far.
                            var temp = dr.GetString(dr.GetOrdinal("INAIL")) + " " + dr.GetString(dr.GetOrdinal("DESCRIZIONE")) + " ";
                            // Column names are matched without regard to case, so "Descrizione"
                            // reads DESCRIZIONE. ToString turns a NULL into an empty string
                            // instead of throwing.
                            listReturn.Add(new Resources.NazioneCittadinanza(dr["Codice"].ToString(), dr["Descrizione"].ToString(), dr["UE"].ToString(), dr["codice_belfiore"].ToString()));
                        }
                    }
                    // Dispose at the end of the using block would also close the connection; this
                    // call only makes the close explicit.
                    sqliteConnection.Close();
                }
            }
            catch (Exception ex)
            {
                // Logged and swallowed; the caller cannot tell a failure from a table with no
                // matching rows.
                _log.Error(this, ex);
            }
            return listReturn;
        }


        /// <summary>
        /// Return the nations with the given belfiore code
        /// </summary>
        /// <param name="codiceBelfiore"></param>
        /// <returns></returns>
        public List<Resources.NazioneCittadinanza> GetNazioneFromBelfiore(string codiceBelfiore)
        {
            // Empty when nothing matches or the query fails.
            var listReturn = new List<Resources.NazioneCittadinanza>();
            try
            {
                // 1.	Specify the connection string [this tells the provider what type of database we are trying to connect to and where it is located].
                using (System.Data.Common.DbConnection sqliteConnection = GetSqlConnection())
                {
                    // 2.	Open the connection.
                    sqliteConnection.Open();
                    //3.	Specify a command to submit.
                    using (DbCommand sqlQuery = sqliteConnection.CreateCommand())
                    {
                        // The value is bound as a parameter rather than pasted into the SQL text,
                        // so quotes in the code cannot change the statement.
                        sqlQuery.CommandText = "SELECT * FROM STATI_ESTERI WHERE codice_belfiore=@codice_belfiore";
                        sqlQuery.CommandType = CommandType.Text;
                        DbParameter dbParam = sqlQuery.CreateParameter();
                        dbParam.ParameterName = "@codice_belfiore";
                        // A null code binds as NULL, and "= NULL" matches no row in SQL, so the
                        // result is an empty list.
                        dbParam.Value = codiceBelfiore;
                        sqlQuery.Parameters.Add(dbParam);
                        //4.	Execute the command. This returns a data reader that provides forward only navigation of the data.
                        using (DbDataReader dr = sqlQuery.ExecuteReader())
                        {

                            //5.	Iterate through the contents of the database.
                            bool? primo = null;
                            // Every matching row is added; primo counts rows but does not affect
                            // the result here.
                            while (dr.Read())
                            {
                                // primo is null before the first row, true after exactly one row,
                                // and false after two or more.
                                if (primo is null) primo = true;
                                else if (primo == true) primo = false;
                                
                                // Columns are looked up by the names of NazioneCittadinanza
                                // members, so renaming one of those members changes the column
                                // being read.
                                listReturn.Add(new Resources.NazioneCittadinanza(dr[nameof(Resources.NazioneCittadinanza.Codino_INAIL)].ToString(), dr[nameof(Resources.NazioneCittadinanza.Codice_Descrizione)].ToString(), dr[nameof(Resources.NazioneCittadinanza.Codice_ISO166)].ToString(), dr["codice_iso3166_3"].ToString()));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors give an empty or partial list with no exception.
                _log.Error(this, ex);
            }
            return listReturn;
        }

        /// <summary>
        /// Returns (INAIL code, code) for a single match. It returns the default pair, with both
        /// strings null, when no row or more than one row matches, or on error.
        /// </summary>
        public KeyValuePair<string, string> GetNazioneFromDescrizione(string nomeNazione)
        {
            KeyValuePair<string, string> keyValuePair = new KeyValuePair<string, string>();
            // Throws NullReferenceException on a null name before the try, so that case is not
            // logged. Upper-casing with invariant culture makes the match independent of the
            // machine locale, assuming the table stores upper-case descriptions.
            nomeNazione = nomeNazione.ToUpperInvariant();
            try
            {
                // 1.	Specify the connection string [this tells the provider what type of database we are trying to connect to and where it is located].
                using (System.Data.Common.DbConnection sqliteConnection = GetSqlConnection())
                {
                    // 2.	Open the connection.
                    sqliteConnection.Open();
                    //3.	Specify a command to submit.
                    using (System.Data.Common.DbCommand sqlQuery = sqliteConnection.CreateCommand())
                    {
                        // The trailing space in the SQL is harmless.
                        sqlQuery.CommandText = "SELECT * FROM STATI_ESTERI WHERE DESCRIZIONE=@nomeNazione ";
                        sqlQuery.CommandType = System.Data.CommandType.Text;
                        System.Data.Common.DbParameter dbParam = sqlQuery.CreateParameter();
                        dbParam.ParameterName = "@nomeNazione";
                        dbParam.Value = nomeNazione;
                        sqlQuery.Parameters.Add(dbParam);
                        //4.	Execute the command. This returns a data reader that provides forward only navigation of the data.
                        using (System.Data.Common.DbDataReader dr = sqlQuery.ExecuteReader())
                        {
                            bool? primo = null;
                            while (dr.Read())
                            {
                                // null means no row, true means exactly one row, false means
                                // duplicates.
                                if (primo is null) primo = true;
                                else if (primo == true) primo = false;

                                var codBelfiore = dr[nameof(Resources.NazioneCittadinanza.Codice_ISO166)].ToString();
                                keyValuePair = new KeyValuePair<string, string>(dr[nameof(Resources.NazioneCittadinanza.Codino_INAIL)].ToString(), codBelfiore);
                            }
                            // When the description matches more than once, the pair filled from
                            // the last row is dropped, so the result is never an arbitrary pick.
                            if (primo == false)
                                keyValuePair = new KeyValuePair<string, string>();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error(this, ex);
            }
            // Callers should test Key for null, not for an empty string, to detect "not found".
            return keyValuePair;
        }


        /// <summary>
        /// Ritorna la lista delle asl per il comune
        /// </summary>
        /// <param name="Istat"></param>
        /// <returns></returns>
        public List<string> GetAslFromIstat(string Istat)
        {
            // Despite its name, this holds the list of codes for the municipality. One ISTAT code
            // can map to several rows, and each is returned.
            List<string> keyValuePair = new List<string>();
            try
            {
                // 1.	Specify the connection string [this tells the provider what type of database we are trying to connect to and where it is located].
                using (System.Data.Common.DbConnection sqliteConnection = GetSqlConnection())
                {
                    // 2.	Open the connection.
                  
                    sqliteConnection.Open();
                    //3.	Specify a command to submit.
                    using (System.Data.Common.DbCommand sqlQuery = sqliteConnection.CreateCommand())
                    {
                        // Matching compares strings exactly, so the ISTAT code must be given in
                        // the same form as stored, including any leading zeros.
                        sqlQuery.CommandText = "SELECT codice FROM asl WHERE istatcomune=@istat";
                        sqlQuery.CommandType = System.Data.CommandType.Text;
                        System.Data.Common.DbParameter dbParam = sqlQuery.CreateParameter();
                        dbParam.ParameterName = "@istat";
                        dbParam.Value = Istat;
                        sqlQuery.Parameters.Add(dbParam);
                        //4.	Execute the command. This returns a data reader that provides forward only navigation of the data.
                        using (System.Data.Common.DbDataReader dr = sqlQuery.ExecuteReader())
                        {
                            bool? primo = null;
                            while (dr.Read())
                            {
                                // Row counter kept for symmetry with the other lookups; all rows
                                // are returned regardless.
                                if (primo is null) primo = true;
                                else if (primo == true) primo = false;

                                keyValuePair.Add(dr["codice"].ToString());

                            }
                        }

                    }
                }
                // Returning inside the try and after the catch gives the same list; on error it
                // holds the rows read before the failure.
                return keyValuePair;
            }
            catch (Exception ex)
            {
                _log.Error(this, ex);
            }
            return keyValuePair;
        }

        /// <summary>
        /// Return the citizenship of the nations
        /// </summary>
        /// <param name="nomeNazione"></param>
        /// <returns></returns>
        public string GetCittadinanzaFromDescrizione(string nomeNazione)
        {
            // Empty string is the "not found" value here, unlike the default pair in
            // GetNazioneFromDescrizione.
            string cittadinanza = string.Empty;
            // A null name throws before the try, so the caller sees the exception.
            nomeNazione = nomeNazione.ToUpperInvariant();
            try
            {
                // 1.	Specify the connection string [this tells the provider what type of database we are trying to connect to and where it is located].
                using (System.Data.Common.DbConnection sqliteConnection = GetSqlConnection())
                {
                    // 2.	Open the connection.
                    sqliteConnection.Open();
                    //3.	Specify a command to submit.
                    using (System.Data.Common.DbCommand sqlQuery = sqliteConnection.CreateCommand())
                    {
                        sqlQuery.CommandText = "SELECT * FROM STATI_ESTERI WHERE DESCRIZIONE=@nomeNazione ";
                        sqlQuery.CommandType = System.Data.CommandType.Text;
                        System.Data.Common.DbParameter dbParam = sqlQuery.CreateParameter();
                        dbParam.ParameterName = "@nomeNazione";
                        dbParam.Value = nomeNazione;
                        sqlQuery.Parameters.Add(dbParam);
                        //4.	Execute the command. This returns a data reader that provides forward only navigation of the data.
                        using (System.Data.Common.DbDataReader dr = sqlQuery.ExecuteReader())
                        {
                            bool? primo = null;
                            while (dr.Read())
                            {
                                if (primo is null) primo = true;
                                else if (primo == true) primo = false;

                                // The citizenship value comes from the INAIL column of the
                                // matching country row.
                                cittadinanza = dr["INAIL"].ToString();
                            }

                            // Ambiguous description with more than one row: the result is reset to
                            // empty instead of using the last row.
                            if (primo == false)
                                cittadinanza = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.Error(this, ex);
            }
            return cittadinanza;
        }
        #endregion


    }


}
