/*
 * Gives per-file access to a SQLite database through SqliteDao, building a System.Data.SQLite
 * connection string from Path on every call, so a new Path takes effect on the next call. The read
 * operation passes on any exception it gets, while the update catches every exception and reports
 * it only as false.
 */
using System;
using System.Collections.Generic;

namespace ControlManager.Sqlite
{
    public class SqliteManager : IDisposable
    {
        private const int SQLITE_ERR_SQL = -1;
        private const int SQLITE_ERR_DATI_KO = -2;
        private const int SQLITE_ERR_INIT_DB_FAIL = -5;
        private const string PROVIDER_NAME = "System.Data.SQLite";
        private string GetConnection()
        {
            // Example: Path "c.db" gives "Data Source=c.db;Version=3;".
            return "Data Source=" + Path + ";Version=3;";
        }
        public string Path { get; set; }

        public SqliteManager(string path)
        {
            this.Path = path;
        }

        public void Dispose()
        {
        }

        public List<string> GetHeaderPatientList()
        {
            System.Collections.Generic.List<string> result = new System.Collections.Generic.List<string>();
            try
            {
                using (SqliteDao connError = new SqliteDao(PROVIDER_NAME, GetConnection()))
                {
                    result = connError.GetHeaderPatientList();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        public bool UpdatePatientId(string codice, string nuovo_codice)
        {
            bool result = false;
            try
            {
                using (SqliteDao connError = new SqliteDao(PROVIDER_NAME, GetConnection()))
                {
                    // True only when at least one row changed; a missing codice gives false.
                    result = (connError.UpdatePatientId(codice, nuovo_codice) > 0);
                }
            }
            catch (Exception)
            {
            }
            return result;
        }
    }
}
