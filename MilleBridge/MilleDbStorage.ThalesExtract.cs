using System.Data;
using System.Data.Common;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MilleBridge
{
    /// <summary>THALES extract (109 Plugin_Invio_DORDENEX): the anonymised patient list and one table's rows, on the caller's connection.</summary>
    public partial class MilleDbStorage
    {
        /// <summary>Creates the temporary patient table and fills it with the doctor's patients (the anonymisation mode fills @tipo1..@tipo3).</summary>
        public void CreaPazientiThalesOffuscati(DbConnection cnn, string createTable, string insertPatients, string titolareId, string tipoAnonim)
        {
            using (var cmd = cnn.CreateCommand())
            {
                cmd.CommandText = createTable;
                cmd.ExecuteNonQuery();
                cmd.CommandText = insertPatients;
                AddParameter(cmd, "titolare_id", DbType.String, titolareId);
                foreach (var name in new[] { "tipo1", "tipo2", "tipo3" })
                    AddParameter(cmd, name, DbType.String, tipoAnonim);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>Rows of one extract query for the doctor changed after the date, as a JSON array of value arrays.</summary>
        public string EsportaSingoloDatoThales(DbConnection cnn, string titolareId, string daData, string sql)
        {
            using (var cmd = cnn.CreateCommand())
            {
                cmd.CommandText = sql;
                AddParameter(cmd, "titolare_id", DbType.String, titolareId);
                AddParameter(cmd, "da_data", DbType.String, daData);
                var rows = new JArray();
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                        rows.Add(new JArray(Enumerable.Range(0, r.FieldCount).Select(i => r.IsDBNull(i) ? null : r.GetValue(i))));
                return rows.ToString(Formatting.None);
            }
        }
    }
}
