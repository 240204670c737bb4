using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using MilleImporter;
using Npgsql;
using Xunit;

namespace Programs.Tests
{
    public class MilleImporterTests
    {
        [Theory]
        [InlineData("yes", true)]
        [InlineData("YES", false)]
        public void OnlyTheExactYesTurnsTheImportOn(string value, bool active)
        {
            TestSettings.Init();
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\mw_gate"))
                key.SetValue("MILLE_IMPORTER_attiva_VACCINAZIONE", value);
            Assert.Equal(active, ResourceType.VACCINAZIONE.IsImportActive("090"));
        }

        [Fact]
        public void StartAcquiresAVaccinationDroppedInTheDoctorsFolder()
        {
            TestSettings.Init();
            // The installation has no region (elenco_tabelle opzioni\regione), so the vaccine table rows are those of the empty region.
            TestSettings.Sql("DELETE FROM users WHERE userid='IM117MD'; DELETE FROM pazienti WHERE codice LIKE 'IM117PAZ%'; DELETE FROM nos_002 WHERE codice LIKE 'IM117PAZ%';" +
                "DELETE FROM cart_vaccini WHERE codice LIKE 'IM117PAZ%'; DELETE FROM imp_vaccinations WHERE codice_fiscale_medico_destinatario='VRDNNA70A41H501Z';" +
                "DELETE FROM imp_4_reports WHERE codice_fiscale_medico_destinatario='VRDNNA70A41H501Z'; DELETE FROM tbl_attributi WHERE codice IN ('IM117VD','IM117'); DELETE FROM mn_v_prodotti WHERE codice_prodotto='926032017'; DELETE FROM tab_vac WHERE co_vaccino='IM117';" +
                "INSERT INTO users(userid,nomeuser,cognomeuser,ut_cf,tipo_utente) VALUES ('IM117MD','Anna','Verdi','VRDNNA70A41H501Z','M');" +
                "INSERT INTO pazienti(codice,rowid,cognome,nome,codice_fiscale,sesso,nascita) VALUES ('IM117PAZ00000000000001','IM117R1','ROSSI','MARIO','RSSMRA50A01H501U','M','1950-01-01'), " +
                "('IM117PAZ00000000000002','IM117R2','NERI','ANNA','NRENNA55A41H501C','F','1955-01-01');" +
                "INSERT INTO nos_002(codice,pa_medi) VALUES ('IM117PAZ00000000000001','IM117MD'), ('IM117PAZ00000000000002','IM117MD');" +
                "INSERT INTO tbl_attributi VALUES ('vaccini_desc','atc','IM117VD','Influenza','J07BB02',''), ('vaccini','vaccini_desc','IM117','IM117VD','','');" +
                "INSERT INTO mn_v_prodotti VALUES ('926032017','J07BB02','VAXIGRIP TETRA'); INSERT INTO tab_vac VALUES ('IM117','Antinfluenzale',1)");
            string folder = Path.Combine(Path.GetTempPath(), "milleimporter_" + Guid.NewGuid().ToString("N"));
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\mw_gate"))
            {
                key.SetValue("MILLE_IMPORTER_attiva_VACCINAZIONE", "yes");
                key.SetValue("MILLE_IMPORTER_path_cartella_download", folder);
                key.SetValue("MILLE_IMPORTER_giorni_prima_di_scartare_VACCINAZIONE", "0");
            }

            new MilleImporter.MilleImporter().Start("IM117MD", "VRDNNA70A41H501Z");
            File.WriteAllText(Path.Combine(folder, "VRDNNA70A41H501Z", "vaccinazioni.xml"),
                "<MILLEWIN><tipo_xml>Vaccinazioni</tipo_xml><PAZIENTE io_id_paziente=\"P1\"><cognome>ROSSI</cognome><nome_persona>MARIO</nome_persona>" +
                "<codice_fiscale>RSSMRA50A01H501U</codice_fiscale></PAZIENTE><VACCINO io_id_paziente=\"P1\"><data_esecuzione>2024-01-10</data_esecuzione>" +
                "<codice_minsan>999999999</codice_minsan><numero_richiamo>1</numero_richiamo><lotto>L2024X</lotto></VACCINO><VACCINO io_id_paziente=\"P1\"><data_esecuzione>2024-02-20</data_esecuzione>" +
                "<codice_minsan>926032017</codice_minsan><numero_richiamo>1</numero_richiamo><lotto>L2024A</lotto></VACCINO></MILLEWIN>");
            File.WriteAllText(Path.Combine(folder, "VRDNNA70A41H501Z", "vaccinazioni2.xml"), "<MILLEWIN><tipo_xml>Vaccinazioni</tipo_xml><PAZIENTE io_id_paziente=\"P2\"><cognome>NERI</cognome>" +
                "<nome_persona>ANNA</nome_persona><codice_fiscale>NRENNA55A41H501C</codice_fiscale></PAZIENTE><VACCINO io_id_paziente=\"P2\"><data_esecuzione>2024-03-05</data_esecuzione>" +
                "<codice_minsan>926032017</codice_minsan><numero_richiamo>2</numero_richiamo><lotto>L2024B</lotto></VACCINO></MILLEWIN>");

            // Two files at once, read by parallel steps that each look up the database settings: both acquired once, written to the chart, reported,
            // and their waiting rows removed. A vaccine unknown to the chart, ahead of a known one, is discarded alone.
            object status = null;
            for (int i = 0; i < 60 && status == null; i++)
            {
                Thread.Sleep(500);
                status = Scalar("SELECT string_agg(status || ' ' || dettaglio, ', ' ORDER BY dettaglio) FROM imp_4_reports r WHERE codice_fiscale_medico_destinatario='VRDNNA70A41H501Z' " +
                    "AND NOT EXISTS (SELECT 1 FROM imp_vaccinations v WHERE v.codice_fiscale_medico_destinatario = r.codice_fiscale_medico_destinatario) HAVING count(*) = 3");
            }
            Assert.Equal("SCARTATO  (dose 1), ACQUISITO  VAXIGRIP TETRA (dose 1), ACQUISITO  VAXIGRIP TETRA (dose 2)", status);
            Assert.Equal("IM117 Antinfluenzale, IM117 Antinfluenzale", Scalar("SELECT string_agg(va_code || ' ' || va_tipo, ', ') FROM cart_vaccini WHERE codice LIKE 'IM117PAZ%' AND co_codifa='926032017'"));
        }

        [Fact]
        public void ShowReportListsWhatWasImportedForTheDoctor()
        {
            TestSettings.Init();
            TestSettings.Sql("DELETE FROM users WHERE userid='IM117MR'; DELETE FROM imp_4_reports WHERE codice_fiscale_medico_destinatario='BNCGNN70A01H501K';" +
                "INSERT INTO users(userid,nomeuser,cognomeuser,ut_cf,tipo_utente) VALUES ('IM117MR','Gianni','Bianchi','BNCGNN70A01H501K','M');" +
                "INSERT INTO imp_4_reports(file_timestamp,import_timestamp,tipo_risorsa,status,archiviato,codice_fiscale_medico_destinatario,cognome,nome_persona,descrizione_risorsa,dettaglio,nota_status) " +
                "VALUES (now(),now(),'VACCINAZIONE','ACQUISITO','false','BNCGNN70A01H501K','NERI','LUCA','Antinfluenzale','VAXIGRIP TETRA (dose 1)','Inserita nuova vaccinazione')");
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\mw_gate"))
                key.SetValue("MILLE_IMPORTER_attiva_VACCINAZIONE", "yes");

            MilleImporter.MilleImporter.ShowReport("BNCGNN70A01H501K");
            var form = Application.OpenForms.Cast<Form>().Single(f => f.Name == "MilleReporter");
            var grid = form.Controls.OfType<DataGridView>().Single();
            for (int i = 0; i < 100 && grid.Rows.Count == 0; i++) { Application.DoEvents(); Thread.Sleep(50); }
            var rows = grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["cognome"].Value + " " + r.Cells["status"].Value).ToList();
            form.Close();

            Assert.Equal(new[] { "NERI ACQUISITO" }, rows);
        }

        private static object Scalar(string sql)
        {
            using (var cnn = new NpgsqlConnection(TestSettings.Cnn))
            using (var cmd = new NpgsqlCommand(sql, cnn))
            {
                cnn.Open();
                return cmd.ExecuteScalar();
            }
        }
    }
}
