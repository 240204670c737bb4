/*
 * Stores lot rows (protocol ranges with counters and an NRE) and a per-CF cache of NRE values in a
 * SQLite database reached through a generic ADO.NET provider factory. Each public method opens its
 * own connection via CreateConnection, builds a parameterised command with CreateParameter, and
 * maps lotto rows back to Lotto objects through DecodeLotto. CheckDb creates the tables that every
 * other method queries, so a fresh database needs it to run first. Update matches rows on the full
 * lotto key (CF, CodLotto, MinProtocollo), while DeleteLotto matches on CF plus the region and lot
 * codes.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Collections.Generic;
using System.Management;
using System.Globalization;
using Elvetia.LottiNre;


namespace Elvetia.LottiNre
{
    public class LottiNreDao
    {
        /// <summary>
        /// Resolved once in the constructor from the provider name; every connection this class
        /// opens is created by it.
        /// </summary>
        private DbProviderFactory providerFactory;
        private string connectionString;

        #region "create scripts for db"
        /// <summary>
        /// The key (CF, CodLotto, MinProtocollo) lets one CF and lot code hold several rows that
        /// differ by starting protocol. MaxProtocollo, TotNRE, N and Protocollo default to 0 when
        /// an insert omits them.
        /// </summary>
        private const string SQL_CREATE_LOTTO = @"CREATE TABLE lotto(CF CHAR(16) NOT NULL, Data DATE, CodRegione CHAR(3),
CodRagLotto CHAR(2), IdentificativoLotto CHAR(1), CodLotto CHAR(7) NOT NULL, MinProtocollo	INTEGER NOT NULL,
MaxProtocollo INTEGER DEFAULT 0, TotNRE INTEGER DEFAULT 0, N INTEGER DEFAULT 0, Protocollo INTEGER DEFAULT 0,
NRE CHAR(15), Data_upd TIMESTAMP, PRIMARY KEY(CF, CodLotto, MinProtocollo) )";

        /// <summary>
        /// Single-column table; CheckDb puts one volume serial number in it when it creates a new
        /// database.
        /// </summary>
        private const string SQL_CREATE_DISPOSITIVO = @"CREATE TABLE dispositivo(numero CHAR(16) NOT NULL, PRIMARY KEY(numero) )";

        /// <summary>
        /// Keyed by the (CF, NRE) pair, so one NRE may be cached under several CFs, but inserting
        /// the same pair twice violates the key.
        /// </summary>
        private const string SQL_CREATE_LOTTO_CACHE = @"CREATE TABLE lotto_cache(CF CHAR(16) NOT NULL, Data DATE, NRE CHAR(15), Data_upd TIMESTAMP, PRIMARY KEY(CF, NRE))";
        #endregion

        #region "Private methods"
        /// <summary>
        /// Returns an already opened connection that the caller owns and disposes with using. Each
        /// DAO call therefore works on its own connection with no transaction shared between calls.
        /// </summary>
        private DbConnection CreateConnection()
        {
            DbConnection con = providerFactory.CreateConnection();
            con.ConnectionString = connectionString;
            con.Open();
            return con;
        }

        /// <summary>
        /// Builds a typed, named parameter without adding it. Callers add it to cmd.Parameters and
        /// later set its Value by looking it up under the same name.
        /// </summary>
        private DbParameter CreateParameter(DbCommand command, string name, DbType type)
        {
            DbParameter par = command.CreateParameter();
            par.DbType = type;
            par.ParameterName = name;
            return par;
        }

        #endregion

        #region "static"

        /// <summary>
        /// Only stores the factory and the connection string; no connection is opened until a
        /// method runs.
        /// </summary>
        public LottiNreDao(string providerName, string connectionString)
        {
            providerFactory = DbProviderFactories.GetFactory(providerName);
            this.connectionString = connectionString;
        }

        /// <summary>
        /// Inserts every lotto column and returns the same object it was given, with DataUpd
        /// overwritten by the current local time.
        /// </summary>
        public Lotto InsertLotto(Lotto lotto)
        {
            using (DbConnection conn = CreateConnection())
            {
                string sql = @"INSERT INTO LOTTO (CF, Data, CodRegione, CodRagLotto, IdentificativoLotto, CodLotto,
MinProtocollo, MaxProtocollo, NRE, TotNRE, N, Protocollo, Data_upd)
VALUES (@cf, @data, @CodRegione, @CodRagLotto, @IdentificativoLotto, @CodLotto,
@MinProtocollo, @MaxProtocollo, @NRE, @TotNRE, @N, @Protocollo, @Data_upd)";
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.Add(CreateParameter(cmd, "@cf", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@data", DbType.Date));
                    cmd.Parameters.Add(CreateParameter(cmd, "@CodRegione", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@CodRagLotto", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@IdentificativoLotto", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@CodLotto", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@MinProtocollo", DbType.Int32));
                    cmd.Parameters.Add(CreateParameter(cmd, "@MaxProtocollo", DbType.Int32));
                    cmd.Parameters.Add(CreateParameter(cmd, "@NRE", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@TotNRE", DbType.Int32));
                    cmd.Parameters.Add(CreateParameter(cmd, "@N", DbType.Int32));
                    cmd.Parameters.Add(CreateParameter(cmd, "@Protocollo", DbType.Int32));
                    cmd.Parameters.Add(CreateParameter(cmd, "@Data_upd", DbType.DateTime));
                    // Set before binding, so the stored Data_upd and the returned object's DataUpd
                    // hold the same value.
                    lotto.DataUpd = DateTime.Now;
                    cmd.Parameters["@cf"].Value = lotto.Cf;
                    cmd.Parameters["@data"].Value = lotto.Data;
                    cmd.Parameters["@CodRegione"].Value = lotto.CodRegione;
                    cmd.Parameters["@CodRagLotto"].Value = lotto.CodRagLotto;
                    cmd.Parameters["@IdentificativoLotto"].Value = lotto.IdentificativoLotto;
                    cmd.Parameters["@CodLotto"].Value = lotto.CodLotto;
                    cmd.Parameters["@MinProtocollo"].Value = lotto.MinProtocollo;
                    cmd.Parameters["@MaxProtocollo"].Value = lotto.MaxProtocollo;
                    cmd.Parameters["@NRE"].Value = lotto.Nre;
                    cmd.Parameters["@TotNRE"].Value = lotto.TotNre;
                    cmd.Parameters["@N"].Value = lotto.N;
                    cmd.Parameters["@Protocollo"].Value = lotto.Protocollo;
                    cmd.Parameters["@Data_upd"].Value = lotto.DataUpd;
                    // A failing insert, such as one repeating an existing (CF, CodLotto,
                    // MinProtocollo) key, is rethrown as a plain Exception. Its message is the SQL
                    // text and the provider error is kept as InnerException.
                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(cmd.CommandText, ex);
                    }
                }
                conn.Close();
            }
            return lotto;
        }

        /// <summary>
        /// Writes only CF, Data, NRE and the update time to lotto_cache; the other Lotto fields are
        /// ignored. DataUpd on the passed object is still overwritten with the current time.
        /// </summary>
        public Lotto InsertLottoToCache(Lotto lotto)
        {
            using (DbConnection conn = CreateConnection())
            {
                string sql = @"INSERT INTO LOTTO_CACHE (CF, Data, NRE, Data_upd) VALUES (@cf, @data, @NRE, @Data_upd)";
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.Add(CreateParameter(cmd, "@cf", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@data", DbType.Date));
                    cmd.Parameters.Add(CreateParameter(cmd, "@NRE", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@Data_upd", DbType.DateTime));
                    lotto.DataUpd = DateTime.Now;
                    cmd.Parameters["@cf"].Value = lotto.Cf;
                    cmd.Parameters["@data"].Value = lotto.Data;
                    cmd.Parameters["@NRE"].Value = lotto.Nre;
                    cmd.Parameters["@Data_upd"].Value = lotto.DataUpd;
                    // Same wrapping as InsertLotto: a duplicate (CF, NRE) pair or other failure is
                    // rethrown with the SQL text as its message.
                    try
                    {
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(cmd.CommandText, ex);
                    }
                }
                conn.Close();
            }
            return lotto;
        }

        /// <summary>
        /// Returns the oldest-dated row for this CF whose Protocollo has not passed MaxProtocollo,
        /// or null when none qualifies. Example: a row dated day 1 with Protocollo 5 and
        /// MaxProtocollo 4 fails the filter, so a row dated day 2 with Protocollo 3 and
        /// MaxProtocollo 10 is returned.
        /// </summary>
        public Lotto GetLotto(string cfMedico)
        {
            Lotto lotto = null;
            using (DbConnection conn = CreateConnection())
            {
                string sql = @"SELECT * FROM lotto WHERE CF = @cf AND protocollo <= MaxProtocollo ORDER BY Data asc";
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.Add(CreateParameter(cmd, "@cf", DbType.String));
                    cmd.Parameters["@cf"].Value = cfMedico;
                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        // Only the first row of the ordered result is decoded; any later rows are
                        // ignored.
                        if (reader.HasRows)
                        {
                            reader.Read();
                            lotto = DecodeLotto(reader);
                        }
                    }
                }
                conn.Close();
            }
            return lotto;
        }

        /// <summary>
        /// Returns the NRE of the first cached row for the CF, in whatever order the database
        /// yields since there is no ORDER BY. Returns an empty string when no row exists or the NRE
        /// is null.
        /// </summary>
        public string GetNreFromCache(string cfMedico)
        {
            var nre = String.Empty;
            using (DbConnection conn = CreateConnection())
            {
                string sql = @"SELECT * FROM lotto_cache WHERE CF = @cf";
                using (DbCommand cmd = conn.CreateCommand())
                {
                    // Any error from building or running the query is swallowed by the empty
                    // catch, leaving nre as the empty string.
                    try
                    {
                        cmd.CommandText = sql;
                        cmd.Parameters.Add(CreateParameter(cmd, "@cf", DbType.String));
                        cmd.Parameters["@cf"].Value = cfMedico;
                        using (DbDataReader reader = cmd.ExecuteReader())
                        {
                            if (reader.HasRows)
                            {
                                reader.Read();
                                if (reader["NRE"] != null && reader["NRE"] != DBNull.Value)
                                {
                                    nre = Convert.ToString(reader["NRE"]);
                                }
                            }
                        }
                    }
                    catch {}
                }
                conn.Close();
            }
            return nre;
        }

        /// <summary>
        /// Collects each distinct CF present in lotto, in the order the database returns them; an
        /// empty table gives an empty list.
        /// </summary>
        public List<string> GetListaCodiciFiscali()
        {
            var lista = new List<string>();
            using (DbConnection conn = CreateConnection())
            {
                string sql = @"SELECT DISTINCT CF FROM lotto";
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            lista.Add(DecodeCF(reader));
                        }
                    }
                }
                conn.Close();
            }
            return lista;
        }

        /// <summary>
        /// Matches CF and the four code columns but not MinProtocollo. When several ranges share
        /// these codes, whichever row the database returns first is decoded. Returns null when
        /// nothing matches.
        /// </summary>
        public Lotto GetLotto(string cfMedico, string codRegione, string codRagLotto, string identificativoLotto, string codLotto)
        {
            Lotto lotto = null;
            using (DbConnection conn = CreateConnection())
            {
                string sql = @"SELECT * FROM lotto WHERE CF = @cf AND CodRegione = @CodRegione AND CodRagLotto = @CodRagLotto
AND IdentificativoLotto = @IdentificativoLotto AND CodLotto = @CodLotto";
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.Add(CreateParameter(cmd, "@cf", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@CodRegione", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@CodRagLotto", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@IdentificativoLotto", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@CodLotto", DbType.String));
                    cmd.Parameters["@cf"].Value = cfMedico;
                    cmd.Parameters["@CodRegione"].Value = codRegione;
                    cmd.Parameters["@CodRagLotto"].Value = codRagLotto;
                    cmd.Parameters["@IdentificativoLotto"].Value = identificativoLotto;
                    cmd.Parameters["@CodLotto"].Value = codLotto;
                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        // Read() is also checked, so a reader that reports rows but yields none
                        // still leaves lotto null.
                        if (reader.HasRows && reader.Read())
                        {
                            lotto = DecodeLotto(reader);
                        }
                    }
                }
                conn.Close();
            }
            return lotto;
        }

        /// <summary>
        /// True when a row matches the five codes and the given MinProtocollo. No column is read;
        /// only whether the reader has any row is used.
        /// </summary>
        public bool EsisteLotto(string cfMedico, string codRegione, string codRagLotto, string identificativoLotto, string codLotto, int minProtocollo)
        {
            var esiste = false;
            using (DbConnection conn = CreateConnection())
            {
                string sql = @"SELECT * FROM lotto WHERE CF = @cf AND CodRegione = @CodRegione AND CodRagLotto = @CodRagLotto
AND IdentificativoLotto = @IdentificativoLotto AND CodLotto = @CodLotto  AND MinProtocollo = @MinProtocollo";
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.Add(CreateParameter(cmd, "@cf", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@CodRegione", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@CodRagLotto", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@IdentificativoLotto", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@CodLotto", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@MinProtocollo", DbType.Int32));
                    cmd.Parameters["@cf"].Value = cfMedico;
                    cmd.Parameters["@CodRegione"].Value = codRegione;
                    cmd.Parameters["@CodRagLotto"].Value = codRagLotto;
                    cmd.Parameters["@IdentificativoLotto"].Value = identificativoLotto;
                    cmd.Parameters["@CodLotto"].Value = codLotto;
                    cmd.Parameters["@MinProtocollo"].Value = minProtocollo;
                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        esiste = reader.HasRows;
                    }
                }

                conn.Close();
            }

            return esiste;
        }

        /// <summary>
        /// True when the cache already holds exactly this CF and NRE pair, the same pair that
        /// lotto_cache's key forbids inserting twice.
        /// </summary>
        public bool EsisteNreIntoCache( string cfMedico, string nre)
        {
            var esiste = false;
            using (DbConnection conn = CreateConnection())
            {
                string sql = @"SELECT * FROM lotto_cache WHERE CF = @cf AND NRE = @nre";
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.Add(CreateParameter(cmd, "@cf", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@nre", DbType.String));
                    cmd.Parameters["@cf"].Value = cfMedico;
                    cmd.Parameters["@nre"].Value = nre;
                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        esiste = reader.HasRows;
                    }
                }
                conn.Close();
            }
            return esiste;
        }


        /// <summary>
        /// Maps the reader's current row to a new Lotto by column name, so it relies on the SELECT
        /// * queries returning every lotto column. cf, CodLotto and MinProtocollo are read without
        /// a DBNull check because the schema declares them NOT NULL. Each other column is copied
        /// only when it is not DBNull; otherwise that property keeps the value a new Lotto starts
        /// with.
        /// </summary>
        private Lotto DecodeLotto(DbDataReader reader)
        {
            Lotto lotto = new Lotto();
            lotto.Cf = Convert.ToString(reader["cf"]);
            if (reader["Data"] != DBNull.Value)
            {
                lotto.Data = Convert.ToDateTime(reader["Data"]);
            }
            if (reader["CodRegione"] != DBNull.Value)
            {
                lotto.CodRegione = Convert.ToString(reader["CodRegione"]);
            }
            if (reader["CodRagLotto"] != DBNull.Value)
            {
                lotto.CodRagLotto = Convert.ToString(reader["CodRagLotto"]);
            }
            if (reader["IdentificativoLotto"] != DBNull.Value)
            {
                lotto.IdentificativoLotto = Convert.ToString(reader["IdentificativoLotto"]);
            }
            lotto.CodLotto = Convert.ToString(reader["CodLotto"]);
            // Convert.ToInt32 cannot take DBNull, so this unchecked read depends on MinProtocollo
            // being NOT NULL in the schema.
            lotto.MinProtocollo = Convert.ToInt32(reader["MinProtocollo"]);
            if (reader["MaxProtocollo"] != DBNull.Value)
            {
                lotto.MaxProtocollo = Convert.ToInt32(reader["MaxProtocollo"]);
            }
            if (reader["TotNRE"] != DBNull.Value)
            {
                lotto.TotNre = Convert.ToInt32(reader["TotNRE"]);
            }
            if (reader["N"] != DBNull.Value) 
            {
                lotto.N = Convert.ToInt32(reader["N"]);
            }
            if (reader["Protocollo"] != DBNull.Value) 
            {
                lotto.Protocollo = Convert.ToInt32(reader["Protocollo"]);
            }
            if (reader["NRE"] != DBNull.Value)
            {
                lotto.Nre = Convert.ToString(reader["NRE"]);
            }
            if (reader["Data_upd"] != DBNull.Value)
            {
                lotto.DataUpd = Convert.ToDateTime(reader["Data_upd"]);
            }            
            return lotto;
        }

        /// <summary>
        /// Reads the cf column as a string; GetListaCodiciFiscali calls it once for each row.
        /// </summary>
        private string DecodeCF(DbDataReader reader)
        {
            return  Convert.ToString(reader["cf"]);
        }

        /// <summary>
        /// Writes only Data_upd, N, Protocollo, TotNRE and NRE to the row matched by the full key
        /// (CF, CodLotto, MinProtocollo). DataUpd on the passed object is set to now. Unlike the
        /// inserts, a database error propagates unwrapped, and when no row matches, nothing is
        /// updated and no error is raised.
        /// </summary>
        public Lotto Update(Lotto lotto)
        {
            using (DbConnection conn = CreateConnection())
            {
                string sql = @"UPDATE lotto SET Data_upd = @Dataupd , N = @N, protocollo = @protocollo, TotNRE = @TotNre, NRE = @Nre
WHERE CF = @Cf AND CodLotto = @CodLotto AND MinProtocollo= @MinProtocollo";
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.Add(CreateParameter(cmd, "@Dataupd", DbType.DateTime));
                    cmd.Parameters.Add(CreateParameter(cmd, "@N", DbType.Int32));
                    cmd.Parameters.Add(CreateParameter(cmd, "@protocollo", DbType.Int32));
                    cmd.Parameters.Add(CreateParameter(cmd, "@TotNre", DbType.Int32));
                    cmd.Parameters.Add(CreateParameter(cmd, "@Nre", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@Cf", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@CodLotto", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@MinProtocollo", DbType.Int32));
                    lotto.DataUpd = DateTime.Now;
                    cmd.Parameters["@Dataupd"].Value = lotto.DataUpd;
                    cmd.Parameters["@N"].Value = lotto.N;
                    cmd.Parameters["@protocollo"].Value = lotto.Protocollo;
                    cmd.Parameters["@TotNre"].Value = lotto.TotNre;
                    cmd.Parameters["@Nre"].Value = lotto.Nre;
                    cmd.Parameters["@Cf"].Value = lotto.Cf;
                    cmd.Parameters["@CodLotto"].Value = lotto.CodLotto;
                    cmd.Parameters["@MinProtocollo"].Value = lotto.MinProtocollo;
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
            return lotto;
        }

        /// <summary>
        /// Filters on CF plus the four code columns but not MinProtocollo, so every range row
        /// sharing those codes is removed in one statement.
        /// </summary>
        public void DeleteLotto(Lotto lotto)
        {
            using (DbConnection conn = CreateConnection())
            {
                string sql = @"DELETE FROM lotto
WHERE CF = @Cf AND CodRegione = @CodRegione AND CodRagLotto = @CodRagLotto AND IdentificativoLotto = @IdentificativoLotto AND CodLotto = @CodLotto";
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.Add(CreateParameter(cmd, "@Cf", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@CodRegione", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@CodRagLotto", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@IdentificativoLotto", DbType.String));
                    cmd.Parameters.Add(CreateParameter(cmd, "@CodLotto", DbType.String));
                    cmd.Parameters["@cf"].Value = lotto.Cf;
                    cmd.Parameters["@CodRegione"].Value = lotto.CodRegione;
                    cmd.Parameters["@CodRagLotto"].Value = lotto.CodRagLotto;
                    cmd.Parameters["@IdentificativoLotto"].Value = lotto.IdentificativoLotto;
                    cmd.Parameters["@CodLotto"].Value = lotto.CodLotto;
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Removes the NRE from the cache under every CF that holds it, since CF is not part of the
        /// filter.
        /// </summary>
        public void DeleteNreFromCache( string nre)
        {
            using (DbConnection conn = CreateConnection())
            {
                string sql = @"DELETE FROM lotto_cache WHERE NRE = @nre";
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.Add(CreateParameter(cmd, "@nre", DbType.String));
                    cmd.Parameters["@nre"].Value = nre;
                    cmd.ExecuteNonQuery();
                }
                conn.Close();
            }
        }

        /// <summary>
        /// Returns the text after the first '=' in the first ';'-separated segment that starts,
        /// ignoring case, with "data source". For example, "Data Source=lotti.db;Version=3" yields
        /// "lotti.db". Nothing is trimmed: "Data Source = lotti.db" yields " lotti.db", and a
        /// segment with leading spaces is not matched. Returns an empty string when no segment
        /// qualifies or the matching one has no '='.
        /// </summary>
        private string getFilePathFromConnectionString(string connectionString)
        {
            var filePath = string.Empty;
            var parameters = connectionString.Split(';');
            if (parameters.Length > 0)
            {
                foreach (var param in parameters)
                {
                    if (param.ToLower().StartsWith("data source"))
                    {
                        var range = param.IndexOf("=");
                        if (range <= 0)
                            break;
                        filePath = param.Substring(range + 1);
                        break;
                    }
                }
            }

            return filePath;
        }

        /// <summary>
        /// Prepares the SQLite database: runs integrity_check, deletes the file when the check
        /// fails, then creates missing tables on a second connection. lotto and dispositivo are
        /// created together only when lotto is absent. lotto_cache is checked separately, so a
        /// database that already has lotto still gains the cache table.
        /// </summary>
        public void CheckDb()
        {
            bool dbOk = false;

            using (DbConnection con = CreateConnection())
            {
                using (DbCommand cmd = con.CreateCommand())
                {
                    // For a sound database, integrity_check returns a single row reading "ok".
                    // ExecuteScalar takes the first value and compares it case-insensitively
                    // through ToUpper.
                    cmd.CommandText = "pragma integrity_check;";
                    dbOk = Convert.ToString(cmd.ExecuteScalar()).ToUpper()  == "OK";
                    
                }
            }
            // Runs after the checking connection's using block has disposed it. A failed delete is
            // ignored, and table creation then proceeds on whatever file is left.
            if (!dbOk)
            {
                string dbfileName = getFilePathFromConnectionString(connectionString);
                try
                {
                    File.Delete(dbfileName);
                }
                catch
                { }
            }
            using (DbConnection conn = CreateConnection())
            {
                string sql = @"SELECT count(*) from sqlite_master where type= 'table' and tbl_name = 'lotto'";
                bool nuovoDb = false;
                // Read before the table check so the value is ready for the dispositivo insert; a
                // failed lookup yields "GENERIC_DEVICE".
                var serNumDisp = GetHDDSerialNumberFromApi(null);
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    // Counts sqlite_master entries of type table named lotto; 0 means lotto is
                    // missing, and the database is treated as new.
                    var tableCount = Convert.ToInt32(cmd.ExecuteScalar());
                    if ( tableCount == 0)
                    {
                        nuovoDb = true;
                        
                        cmd.CommandText = SQL_CREATE_LOTTO;
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = SQL_CREATE_DISPOSITIVO;
                        cmd.ExecuteNonQuery();
                        sql = @"INSERT INTO dispositivo(numero) VALUES(@Numero)";
                        cmd.CommandText = sql;
                        // The same command object is reused for the insert, so its parameter list
                        // is reset before @Numero is added.
                        cmd.Parameters.Clear();
                        cmd.Parameters.Add(CreateParameter(cmd, "@Numero", DbType.String));
                        cmd.Parameters["@Numero"].Value = serNumDisp; 
                        cmd.ExecuteNonQuery();
                    }
                }

                using (DbCommand cmd = conn.CreateCommand())
                {
                    // Checked regardless of nuovoDb, so an existing database that lacks
                    // lotto_cache gets it created here.
                    sql = @"SELECT count(*) from sqlite_master where type= 'table' and tbl_name = 'lotto_cache'";
                    cmd.CommandText = sql;
                    var tableCount = Convert.ToInt32(cmd.ExecuteScalar());
                    if (tableCount == 0)
                    {
                        cmd.CommandText = SQL_CREATE_LOTTO_CACHE;
                        cmd.ExecuteNonQuery();
                    }                
                }
                // On a new database the method returns before the explicit Close, but the using
                // block still disposes the connection.
                if (nuovoDb)
                    return;

                conn.Close();
            }
        }

        private string GetDispositivo()
        {
            string serNum = string.Empty;
            using (DbConnection conn = CreateConnection())
            {
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "select numero from dispositivo";
                    serNum = Convert.ToString(cmd.ExecuteScalar());
                }
                conn.Close();
            }
            return serNum;
        } 

        private string GetHDDSerialNumber(string drive)
        {
            if (string.IsNullOrEmpty(drive))
            {
                drive = "C";
            }
            try
            {

                ManagementObject disk = new ManagementObject(
                    "win32_logicaldisk.deviceid=\"" + drive + ":\"");
                disk.Get();

                return Convert.ToString(Int64.Parse(disk["VolumeSerialNumber"].ToString(),
                NumberStyles.HexNumber));
            }
            catch (Exception)
            {
                return "GENERIC_DEVICE";
            }
        }

        /// <summary>
        /// Returns the drive's volume serial number as a decimal string via DriveUtils, defaulting
        /// to C:\ when drive is null or empty. Returns "GENERIC_DEVICE" when the lookup throws;
        /// CheckDb stores the result in dispositivo.
        /// </summary>
        private string GetHDDSerialNumberFromApi(string drive)
        {
            if (string.IsNullOrEmpty(drive))
            {
                drive = @"C:\";
            }
            try
            {

                var diskInfo = DriveUtils.GetVolumeInformation(drive);

                var serialNumber = diskInfo.serialNumber;

                return serialNumber;
            }
            catch (Exception)
            {
                return "GENERIC_DEVICE";
            }
        }

        /// <summary>
        /// Returns every lot row for the CF with the newest Data first, and for equal Data the
        /// newest Data_upd first. Returns an empty list when the CF has no rows.
        /// </summary>
        public List<Lotto> GetListaLotti(string cfMedico)
        {
            var lista = new List<Lotto>();
            using (DbConnection conn = CreateConnection())
            {
                string sql = @"SELECT * FROM lotto WHERE CF = @cf ORDER BY Data desc, Data_upd desc";
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.Add(CreateParameter(cmd, "@cf", DbType.String));
                    cmd.Parameters["@cf"].Value = cfMedico;
                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            lista.Add(DecodeLotto(reader));
                        }
                    }
                }
                conn.Close();
            }
            return lista;
        }

        /// <summary>
        /// Same ordering as GetListaLotti, but keeps only rows where N is below TotNRE: N 3 with
        /// TotNRE 5 is kept, N 5 with TotNRE 5 is not. A NULL in either column makes the SQL
        /// comparison unknown, so such rows are left out.
        /// </summary>
        public List<Lotto> GetListaLottiValidi(string cfMedico)
        {
            var lista = new List<Lotto>();
            using (DbConnection conn = CreateConnection())
            {
                string sql = @"SELECT * FROM lotto WHERE CF = @cf AND N < TotNRE ORDER BY Data desc, Data_upd desc";
                using (DbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.Add(CreateParameter(cmd, "@cf", DbType.String));
                    cmd.Parameters["@cf"].Value = cfMedico;
                    using (DbDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            lista.Add(DecodeLotto(reader));
                        }
                    }
                }
                conn.Close();
            }
            return lista;
        }
        #endregion
    }
}
