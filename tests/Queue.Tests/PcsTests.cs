using System;
using Npgsql;
using PCS;
using Xunit;

namespace Queue.Tests
{
    /// <summary>
    /// 210 job 5: the PAI and PCS ids the gates (137, 170) and the PAI plug-in (209) read through CorePCS, from the
    /// host database that QueueJobsTests' registry DSN names.
    /// </summary>
    public class PcsTests
    {
        readonly string patient = "PCS" + Guid.NewGuid().ToString("N").Substring(0, 19);
        const string Doctor = "MEDICOPCS0000000000001";

        static PcsTests()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(QueueJobsTests).TypeHandle);
        }

        static void Sql(string sql, params (string, object)[] values)
        {
            using (var c = new NpgsqlConnection(QueueJobsTests.Db.ConnectionString()))
            using (var cmd = new NpgsqlCommand(sql, c))
            {
                c.Open();
                foreach (var (name, value) in values)
                    cmd.Parameters.AddWithValue(name, value);
                cmd.ExecuteNonQuery();
            }
        }

        [Fact]
        public void GetPaiIdReturnsThePatientsStoredPaiOption()
        {
            Sql("INSERT INTO paz_opzioni (codice, opzione, valore) VALUES (@c, 'PAI', 'PAI-7')", ("c", patient));

            Assert.Equal("PAI-7", new CorePCS().GetPaiId(patient, Doctor));
        }

        // With no option yet, the context id of the patient's "pcs" attachment is returned and kept as the option.
        [Fact]
        public void GetPcsIdCopiesTheAttachmentsContextIdIntoTheOption()
        {
            Sql("INSERT INTO cart_immagini (codice, rowid, numero, tabella, tipo, dati) VALUES (@c, 'pcs', 0, 'pcs', 'testo', @d)",
                ("c", patient), ("d", "{\"ContextID\":\"CTX-9\"}"));

            Assert.Equal("CTX-9", new CorePCS().GetPcsId(patient, Doctor));
            Sql("DELETE FROM cart_immagini WHERE codice = @c", ("c", patient));
            Assert.Equal("CTX-9", new CorePCS().GetPcsId(patient, Doctor));
        }
    }
}
