using System;
using Npgsql;
using Utility;
using Xunit;

namespace Gate.Tests
{
    public class BLEngineTests
    {
        private static readonly DBConnectionParams BackEnd = new DBConnectionParams { HostName = "127.0.0.1", PortNumber = 5432, DataBaseName = "millewin", UserName = "millewin", UserPassword = "millewin" };

        private static void Sql(string sql)
        {
            using (var cnn = new NpgsqlConnection("Host=127.0.0.1;Port=5432;Database=millewin;Username=millewin;Password=millewin"))
            using (var cmd = new NpgsqlCommand(sql, cnn))
            {
                cnn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        private static void Clean()
        {
            Sql("DELETE FROM app_queue WHERE receiver_id = 'GT00001'; DELETE FROM cart_impegnative WHERE rowid = 'GTI0001';" +
                "DELETE FROM cart_righe_impegnative WHERE rowid = 'GTR0001'; DELETE FROM cart_terap WHERE rowid = 'GTT0001';" +
                "DELETE FROM pazienti WHERE codice = 'GTP0000000000000000001'; DELETE FROM nos_002 WHERE codice = 'GTP0000000000000000001'");
        }

        // The server's list of a doctor's queued prescriptions in a status: each row with its
        // therapy lines and its patient; with update, the rows read move to the new status.
        [Fact]
        public void GetPrescriptions_ReadsQueuedPrescriptionAndMovesIt()
        {
            Clean();
            try
            {
                Sql("INSERT INTO pazienti (codice, cognome, nome, codice_fiscale) VALUES ('GTP0000000000000000001', 'ROSSI', 'ANNA', 'RSSNNA80A41H501X');" +
                    "INSERT INTO nos_002 (codice, email, resid_indi, tel_cell) VALUES ('GTP0000000000000000001', 'anna@example.org', 'VIA ROMA 1', '3330000000');" +
                    "INSERT INTO cart_impegnative (rowid, codice, tipo_operaz, totale_conf, data_open) VALUES ('GTI0001', 'GTP0000000000000000001', 'TER', '2', '2026-03-01');" +
                    "INSERT INTO cart_righe_impegnative (rowid, codice, rowid_imp, rowid_tar) VALUES ('GTR0001', 'GTP0000000000000000001', 'GTI0001', 'GTT0001');" +
                    "INSERT INTO cart_terap (rowid, codice, co_des, te_npezzi, te_tipo_o) VALUES ('GTT0001', 'GTP0000000000000000001', 'TACHIPIRINA 500', '2', 'R');" +
                    "INSERT INTO app_queue (id, patient_id, prescription_id, dataset_version, status, receiver_id, sender_id, data_ext, info, time_last) " +
                    "VALUES ('gt-1', 'GTP0000000000000000001', 'GTI0001', '2.0', 0, 'GT00001', 'GT00002', '', 'da inviare', now())");
                var engine = new NorvatecFrameworkBLEngine.NorvatecFrameworkBLEngine("key");

                var list = engine.GetPrescriptions(BackEnd, "0", "GT00001", 10, 2, "1", true);

                var p = Assert.Single(list);
                Assert.Equal("T", p.Tipo);
                Assert.Equal("TACHIPIRINA 500 2\n", p.Descrizione);
                Assert.Equal("2026-03-01", p.Data);
                Assert.Equal("ROSSI", p.Cognome);
                Assert.Equal("anna@example.org", p.Email);
                Assert.Equal(0, engine.GetPrescriptionCount(BackEnd, "GT00001", "0", 0));
                Assert.Equal(1, engine.GetPrescriptionMultiCount(BackEnd, "GT00001", "0,1", 2)[1]);
            }
            finally
            {
                Clean();
            }
        }

        // A prescription's deletion from the server: the user must be the row's sender or the
        // prescriber the row holds, not merely name himself as its prescriber.
        [Fact]
        public void PrescriptionDeleteLight_DeletesOnlyForTheRowsPrescriber()
        {
            Clean();
            try
            {
                const string id = "6f1c2d3e-0000-4000-8000-000000000001";
                Sql("INSERT INTO app_queue (id, patient_id, prescription_id, dataset_version, status, receiver_id, sender_id, data_ext, info, date_upd, time_last) " +
                    "VALUES ('6f1c2d3e-0000-4000-8000-000000000001', 'GTP0000000000000000001', 'GTI0001', '2.0', 0, 'GT00001', 'GT00002', '', 'da inviare', now(), now())");
                var engine = new NorvatecFrameworkBLEngine.NorvatecFrameworkBLEngine("key");
                string other = Beans.Utils.ConvertToHex("GT00003"), prescriber = Beans.Utils.ConvertToHex("GT00001");

                Assert.False(engine.PrescriptionDeleteLight(BackEnd, other, id, "GTI0001", other, "errata"));
                Assert.Equal(1, engine.GetPrescriptionCount(BackEnd, "GT00001", "0", 0));
                Assert.True(engine.PrescriptionDeleteLight(BackEnd, prescriber, id, "GTI0001", prescriber, "errata"));
                Assert.Equal(0, engine.GetPrescriptionCount(BackEnd, "GT00001", "0", 0));
            }
            finally
            {
                Clean();
            }
        }
    }
}
