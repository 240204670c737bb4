using System;
using System.Collections.Generic;
using System.Linq;
using Beans;
using Npgsql;
using Utility;

namespace MilleBridge
{
    /// <summary>Postal codes (table tab_cap) of the host database.</summary>
    public class CapManager : IDisposable
    {
        private readonly MilleDbStorage _storage;

        public CapManager(DBConnectionParams connectionParams)
        {
            _storage = new MilleDbStorage(connectionParams);
        }

        public bool CapListIsEmpty()
        {
            return Convert.ToInt64(_storage.Scalar("SELECT count(*) FROM tab_cap")) == 0;
        }

        /// <summary>Inserts the codes in one transaction.</summary>
        public void Create(List<Cap> caps)
        {
            using (var cnn = (NpgsqlConnection)_storage.GetDbConnection())
            using (var tx = cnn.BeginTransaction())
            {
                foreach (var cap in caps)
                    using (var cmd = new NpgsqlCommand("INSERT INTO tab_cap (id_cap, capi_cap, comu_cap, prov_cap) VALUES (@i, @c, @m, @p)", cnn, tx))
                    {
                        cmd.Parameters.AddWithValue("i", cap.IdCap);
                        cmd.Parameters.AddWithValue("c", (object)cap.Id ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("m", (object)cap.Comune ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("p", (object)cap.Provincia ?? DBNull.Value);
                        cmd.ExecuteNonQuery();
                    }
                tx.Commit();
            }
        }

        /// <summary>The codes of the comune (as stored, e.g. upper case), by code.</summary>
        public List<Cap> GetCapList(string comune)
        {
            return _storage.Read("SELECT id_cap, capi_cap, comu_cap, prov_cap FROM tab_cap WHERE comu_cap = @m ORDER BY capi_cap, id_cap",
                r => new Cap((int)r[0], r[1] as string, r[2] as string, r[3] as string), MilleDbStorage.P("m", comune));
        }

        /// <summary>Whether the code belongs to the comune (199's check before an address goes to INPS); the query of 127's LACN.CapManager.CapIsValid, on tab_cap here.</summary>
        public bool CapIsValid(string comune, string cap)
        {
            return Convert.ToInt64(_storage.Scalar("SELECT COUNT(*) FROM tab_cap WHERE comu_cap = @m AND capi_cap = @c",
                MilleDbStorage.P("m", comune.ToUpper()), MilleDbStorage.P("c", (object)cap ?? DBNull.Value))) != 0;
        }

        public void Dispose()
        {
            _storage.Dispose();
        }
    }
}
