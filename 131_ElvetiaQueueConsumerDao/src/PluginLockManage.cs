/*
 * Reads and writes a per-user lock flag held in a SQLite file, plugin.db3, in the application's
 * base directory. The constructor fixes the provider and connection string and checks once whether
 * the file exists. If the file was missing at construction, isLocked reports false and Update does
 * nothing. Each call opens its own connection and disposes it before returning, so no connection
 * outlives a call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;

namespace Elvetia.Queue.Consumer.Dao
{
    public class PluginLockManage : BaseDao, IDisposable
    {
        private Boolean _bDbIsPresent = false;

        public PluginLockManage()
        {
            // GetFactory throws if no provider is registered under this invariant name.
            _providerFactory = System.Data.Common.DbProviderFactories.GetFactory("System.Data.SQLite");
            _connectionString = "Data Source=" + Path.Combine( AppDomain.CurrentDomain.BaseDirectory , "plugin.db3")  +";Version=3;";
            // The file is checked only here, so a file created after construction is not seen by
            // this instance.
            _bDbIsPresent = File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plugin.db3"));
        }

        /// <summary>
        /// Returns false for a missing database, an empty code, or no matching row. Otherwise the
        /// first row's flag is converted, so a stored 1 gives true and 0 gives false.
        /// </summary>
        public bool isLocked(String codice_fiscale)
        {
            if (_bDbIsPresent == false)
                return false;
            if (String.IsNullOrEmpty(codice_fiscale))
                return false;
            Boolean retval = false;
            using (System.Data.Common.DbConnection lcCon = CreateConnection())
            {
                String lcSQL = "SELECT users.SendePrescriptionLocked FROM users WHERE users.cf = @cf";
                using (DbCommand lcCom = lcCon.CreateCommand())
                {
                    lcCom.CommandText = lcSQL;
                    DbParameter loCf = CreateParameter(lcCom, "@cf", DbType.String);
                    loCf.Value = codice_fiscale;
                    lcCom.Parameters.Add(loCf);
                    using (DbDataReader rl = lcCom.ExecuteReader())
                    {
                        if (rl.HasRows == false) return false;
                        // If several rows share the code, only the first one decides the result.
                        if (rl.Read())
                        {
                            retval = Convert.ToBoolean(rl["SendePrescriptionLocked"]);                            
                        }
                    }
                }
            }
            return retval;
        }

        public void Update(String codice_fiscale, String username, int Lock)
        {
            if (_bDbIsPresent == false)
                return;
            if (String.IsNullOrEmpty(codice_fiscale))
                return;
            // Update counts the matching rows and then issues an INSERT when the count is zero, or
            // an UPDATE otherwise.
            Int32 iNumRecords = 0;
            using (System.Data.Common.DbConnection lcCon = CreateConnection())
            {
                String lcSQL = "SELECT count(*) FROM users WHERE users.cf = @cf";
                String lcInsert = "INSERT INTO users (CF,NAME,SendePrescriptionLocked) VALUES (@cf,@name," + Lock.ToString() + ")";
                // Lock is written into the SQL text as a number. Lock = 1 yields "UPDATE users SET
                // SendePrescriptionLocked = 1 WHERE CF = @cf".
                String lcUpdate = "UPDATE users SET SendePrescriptionLocked = " + Lock.ToString();
                lcUpdate = lcUpdate + " WHERE CF = @cf";

                using (DbCommand lcCom = lcCon.CreateCommand())
                {
                    try
                    {
                        DbParameter loCf = CreateParameter(lcCom, "@cf", DbType.String);
                        loCf.Value = codice_fiscale;
                        lcCom.Parameters.Add(loCf);
                        lcCom.CommandText = lcSQL;
                        iNumRecords = Convert.ToInt32(lcCom.ExecuteScalar());
                        // @name is added only for the INSERT, because the UPDATE text does not
                        // reference it.
                        if (iNumRecords == 0)
                        {
                            DbParameter loName = CreateParameter(lcCom, "@name", DbType.String);
                            // A null username is stored as a database NULL.
                            loName.Value = (object)username ?? DBNull.Value;
                            lcCom.Parameters.Add(loName);
                        }
                        // The same command is reused, so @cf stays bound for the second statement.
                        lcCom.CommandText = iNumRecords==0 ? lcInsert : lcUpdate;
                        lcCom.ExecuteNonQuery() ;
                    }
                    catch { }

                }
            }


        }


        /// <summary>
        /// Nothing needs releasing, since connections are never kept between calls.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
