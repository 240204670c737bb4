/*
 * Looks up postal codes for a town in a SQLite file, cap.db, in the application's base directory.
 * The constructor sets the provider and connection string and records whether the file exists.
 * GetCapList and CapIsValid each open their own connection per call, and return an empty list or
 * false when the file was missing at construction. RetrieveEntry turns one reader row into a Cap.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Collections.Generic;
using System.Security.Cryptography;
using Beans;
using Elvetia.Queue.Consumer.Dao;

namespace LACN
{
    public class CapManager : BaseDao, IDisposable
    {
        /// <summary>
        /// Set once in the constructor, so a file created later is not seen by this instance.
        /// </summary>
        private bool _bDbIsPresent = false;

        public CapManager()
            : base()
        {
            _providerFactory = DbProviderFactories.GetFactory("System.Data.SQLite");
            this._connectionString = "Data Source=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cap.db") + ";Version=3;";
            _bDbIsPresent = File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "cap.db"));
        }

        public List<Cap> GetCapList(string comune)
        {
            List<Cap> list = new List<Cap>();
            if (!_bDbIsPresent) return list;

            using (DbConnection conn = this.CreateConnection())
            {
                // A town matches on either comu_cap or com2_cap, and DISTINCT collapses rows that
                // share all three selected values.
                string SQLQuery = "SELECT DISTINCT capi_cap, comu_cap, prov_cap FROM tab_cap  WHERE comu_cap = @comune OR com2_cap = @comune";

                using (DbCommand command = conn.CreateCommand())
                {
                    command.CommandText = SQLQuery;
                    DbParameter parComune = command.CreateParameter();
                    parComune.ParameterName = "@comune";
                    // The town is upper-cased before comparison, and a null comune throws
                    // NullReferenceException here.
                    parComune.Value = comune.ToUpper();
                    command.Parameters.Add(parComune);
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            Cap c = RetrieveEntry(reader);
                            list.Add(c);
                        }
                    }
                }
            }
            // Sorting by each Cap's Id happens only after every row has been read.
            list.Sort(delegate(Cap p1, Cap p2)
            {
                return p1.Id.CompareTo(p2.Id);
            });

            return list;
        }

        private Cap RetrieveEntry(DbDataReader reader)
        {
            // Convert.ToString turns a DBNull cell into an empty string, so a null column gives ""
            // rather than null.
            Cap c = new Cap(                
                Convert.ToString(reader["capi_cap"]),
                Convert.ToString(reader["comu_cap"]),
                Convert.ToString(reader["prov_cap"])
            );
            return c;
        }

        public bool CapIsValid(string Comune, string Ncap)
        {
            if (!_bDbIsPresent) return false;

            using (DbConnection conn = this.CreateConnection())
            {
                // Only comu_cap is checked here, so a town matched only through com2_cap in
                // GetCapList counts as invalid.
                string SQLQuery = "SELECT COUNT(*) FROM tab_cap WHERE comu_cap = @comune AND capi_cap = @cap";

                using (DbCommand command = conn.CreateCommand())
                {
                    command.CommandText = SQLQuery;
                    DbParameter parComune = command.CreateParameter();
                    parComune.ParameterName = "@comune";
                    parComune.Value = Comune.ToUpper();
                    command.Parameters.Add(parComune);
                    DbParameter parCap = command.CreateParameter();
                    parCap.ParameterName = "@cap";
                    // A null Ncap is sent as DBNull, and in SQL a comparison with NULL is never
                    // true, so the count is 0 and the result is false.
                    parCap.Value = (object)Ncap ?? DBNull.Value;
                    command.Parameters.Add(parCap);
                    int res=Convert.ToInt32(command.ExecuteScalar());

                    return (res==0)?false:true;
                }
            }
        }
        #region IDisposable Members

        /// <summary>
        /// There is nothing to release, because every connection, command and reader is disposed in
        /// its own using block.
        /// </summary>
        public void Dispose()
        {
        }

        #endregion
    }
}
