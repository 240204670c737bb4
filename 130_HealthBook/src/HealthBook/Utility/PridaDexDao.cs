using System;
using System.Collections.Generic;
using System.Data.Common;
using MilleBridge;

namespace HealthBook.Utility
{
    /// <summary>
    /// What was last sent to the patient app per doctor and patient (table pridadex_data): the
    /// fingerprint (MD5) of the sent JSON, kept apart for full ("F") and light ("L") sends.
    /// </summary>
    public class PridaDexDao : IDisposable
    {
        private readonly MilleDbStorage _storage;

        public PridaDexDao(global::Utility.DBConnectionParams connectionParams)
        {
            _storage = new MilleDbStorage(connectionParams);
        }

        /// <summary>The fingerprint stored for that send, or null when none is.</summary>
        public string GetPatientMD5Data(string userId, string patientId, string type)
        {
            return Db.Scalar(_storage, "SELECT md5 FROM pridadex_data WHERE userid = @u AND codice = @c AND tipo = @t",
                Db.Args("u", userId, "c", patientId, "t", type)) as string;
        }

        /// <summary>Keeps the sent JSON and its fingerprint, replacing the previous one of that kind.</summary>
        public void StoreData(string userId, string patientId, string json, string type)
        {
            var args = Db.Args("u", userId, "c", patientId, "t", type, "d", json, "m", global::Utility.GenericUtils.GetMD5HashFromString(json));
            if (Db.Execute(_storage, "UPDATE pridadex_data SET dati = @d, md5 = @m, data_upd = now() WHERE userid = @u AND codice = @c AND tipo = @t", args) == 0)
                Db.Execute(_storage, "INSERT INTO pridadex_data (userid, codice, tipo, dati, md5, data_upd) VALUES (@u, @c, @t, @d, @m, now())", args);
        }

        /// <summary>Forgets every send of that patient by that doctor.</summary>
        public void Delete(string userId, string patientId)
        {
            Db.Execute(_storage, "DELETE FROM pridadex_data WHERE userid = @u AND codice = @c", Db.Args("u", userId, "c", patientId));
        }

        public void Dispose()
        {
            _storage.Dispose();
        }
    }

    /// <summary>Parameterised commands on the host database connection of a MilleDbStorage.</summary>
    internal static class Db
    {
        internal static Dictionary<string, object> Args(params object[] nameValue)
        {
            var d = new Dictionary<string, object>();
            for (int i = 0; i + 1 < nameValue.Length; i += 2)
                d[(string)nameValue[i]] = nameValue[i + 1];
            return d;
        }

        private static T Run<T>(MilleDbStorage storage, string sql, Dictionary<string, object> args, Func<DbCommand, T> action)
        {
            using (DbConnection cnn = storage.GetDbConnection())
            using (DbCommand cmd = cnn.CreateCommand())
            {
                cmd.CommandText = sql;
                foreach (var a in args)
                {
                    DbParameter p = cmd.CreateParameter();
                    p.ParameterName = a.Key;
                    p.Value = a.Value ?? DBNull.Value;
                    cmd.Parameters.Add(p);
                }
                return action(cmd);
            }
        }

        internal static int Execute(MilleDbStorage storage, string sql, Dictionary<string, object> args) => Run(storage, sql, args, c => c.ExecuteNonQuery());

        internal static object Scalar(MilleDbStorage storage, string sql, Dictionary<string, object> args) =>
            Run(storage, sql, args, c => { object v = c.ExecuteScalar(); return v == DBNull.Value ? null : v; });

        internal static List<string> Strings(MilleDbStorage storage, string sql, Dictionary<string, object> args) =>
            Run(storage, sql, args, c =>
            {
                var list = new List<string>();
                using (DbDataReader r = c.ExecuteReader())
                    while (r.Read())
                        list.Add(r.IsDBNull(0) ? null : r.GetString(0));
                return list;
            });
    }
}
