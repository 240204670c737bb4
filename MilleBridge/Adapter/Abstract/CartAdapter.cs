using System;
using System.Collections.Generic;
using System.Linq;
using Beans;
using MilleBridge.DBModel;
using Npgsql;
using Utility;

namespace MilleBridge.Adapter.Abstract
{
    /// <summary>
    /// Clinical rows of one cart_* table (TRow, keyed by rowid, patient in codice) read as beans of
    /// type TBean; Delete removes them and, when asked, records each removal in delstory.
    /// </summary>
    public abstract class CartAdapter<TRow, TBean> : AbstractAdapter
    {
        protected CartAdapter(DBConnectionParams connectionParams) : base(connectionParams)
        {
        }

        private static string Table => typeof(TRow).Name;

        protected abstract TBean ToBean(TRow row);

        /// <summary>The bean's row: (rowid, patient codice).</summary>
        protected abstract Tuple<string, string> Key(TBean bean);

        protected TBean GetById(string rowid, string codice)
        {
            return Storage.Query<TRow>("SELECT * FROM " + Table + " WHERE rowid = @r AND codice = @c", MilleDbStorage.P("r", rowid), MilleDbStorage.P("c", codice))
                .Select(ToBean).FirstOrDefault();
        }

        /// <summary>Removes the beans' rows in one transaction; with <paramref name="writeStory"/> each removal is logged in delstory under the user. Returns the rows removed.</summary>
        public int Delete(List<TBean> beans, IdMwUser user, bool writeStory)
        {
            using (var cnn = (NpgsqlConnection)Storage.GetDbConnection())
            using (var tx = cnn.BeginTransaction())
            {
                var deleted = 0;
                foreach (var key in beans.Select(Key))
                {
                    using (var cmd = new NpgsqlCommand("DELETE FROM " + Table + " WHERE rowid = @r AND codice = @c", cnn, tx))
                    {
                        cmd.Parameters.AddWithValue("r", key.Item1);
                        cmd.Parameters.AddWithValue("c", key.Item2);
                        if (cmd.ExecuteNonQuery() == 0)
                            continue;
                    }
                    deleted++;
                    if (writeStory)
                        using (var cmd = new NpgsqlCommand("INSERT INTO delstory (ds_id, tabella, codice, riga_id, userid, data_upd, time_last) VALUES (@id, @t, @c, @r, @u, now(), now())", cnn, tx))
                        {
                            cmd.Parameters.AddWithValue("id", MilleBridgeUtility.getGUid());
                            cmd.Parameters.AddWithValue("t", Table);
                            cmd.Parameters.AddWithValue("c", key.Item2);
                            cmd.Parameters.AddWithValue("r", key.Item1);
                            cmd.Parameters.AddWithValue("u", (object)user?.IdStr ?? DBNull.Value);
                            cmd.ExecuteNonQuery();
                        }
                }
                tx.Commit();
                return deleted;
            }
        }

        protected static IdMwPatient PatientId(string codice)
        {
            return string.IsNullOrEmpty(codice) ? null : new IdMwPatient(codice);
        }

        protected static IdMwUser UserId(string userid)
        {
            return string.IsNullOrEmpty(userid) ? null : new IdMwUser(userid);
        }
    }
}
