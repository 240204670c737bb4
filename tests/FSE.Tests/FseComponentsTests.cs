using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Npgsql;
using Xunit;

namespace FSE.Tests
{
    /// <summary>The FSE COM components 055 (download window) and 097 (Jalvebex vaccinations) as the host calls them.</summary>
    public class FseComponentsTests
    {
        // 055 jobs 1-3: the host opens the window and loads the documents, the user ticks one and asks
        // for the download, the host reads the request and pushes the new status.
        [Fact]
        public void Downloader_TickedDocumentIsRequestedAndItsStatusShown()
        {
            var com = new MilleFSEDownloader.MilleFSEDownloader();
            com.Show("PAZ1", "{\"tipiDocumento\":[\"Referto\"]}");
            com.LoadDocumentList("[{\"id\":\"D1\",\"tipo\":\"Referto\",\"stato\":0},{\"id\":\"D2\",\"tipo\":\"Referto\",\"stato\":0}]", "2 documenti");
            // the window runs on its own thread: it is listed once that thread has shown it
            System.Threading.SpinWait.SpinUntil(() => Application.OpenForms.OfType<MilleFSEDownloader.MilleFSEDownloaderSingleton>().Any(), 5000);
            var form = Application.OpenForms.OfType<MilleFSEDownloader.MilleFSEDownloaderSingleton>().Single();
            Func<string, DataGridViewRow> row = id => form.Controls.OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells["id"].Value == id);
            form.Invoke((Action)(() =>
            {
                row("D2").Cells["sel"].Value = true;
                form.Controls.OfType<Button>().Single(b => b.Text == "Scarica").PerformClick();
            }));

            Assert.Equal("SCARICA", com.RequiredAction);
            Assert.Equal("[\"D2\"]", com.ActionData);

            com.UpdateDocumentStatus("[{\"id\":\"D2\",\"stato\":1}]", "scaricato");
            Assert.Null(com.RequiredAction);
            Assert.Equal("VISUALIZZATO", form.Invoke((Func<object>)(() => row("D2").Cells["stato"].Value)));
            Assert.Equal("RICEVUTO", form.Invoke((Func<object>)(() => row("D1").Cells["stato"].Value)));
            com.Close();
            // once closed, the host's later calls find no window and do nothing
            com.UpdateDocumentStatus("[{\"id\":\"D1\",\"stato\":1}]", "scaricato");
            com.Close();
        }

        /// <summary>The host database as the components find it (registry DSN).</summary>
        private static void UseTestDatabase()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Database"))
                key.SetValue("Connectstring", "DSN=fse_tests");
            using (RegistryKey dsn = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\fse_tests"))
            {
                dsn.SetValue("Servername", "127.0.0.1"); dsn.SetValue("Port", "5432"); dsn.SetValue("Database", "millewin");
                dsn.SetValue("Username", "millewin"); dsn.SetValue("Password", "millewin");
            }
        }

        // 097 job 5: a drug can be sent only when its AIC code has a vaccine association.
        [Fact]
        public void Jalvebex_VaccineIsSendableOnlyWithAnAssociation()
        {
            UseTestDatabase();
            string aic = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var cnn = new NpgsqlConnection("Host=127.0.0.1;Database=millewin;Username=millewin;Password=millewin"))
            {
                cnn.Open();
                new NpgsqlCommand("INSERT INTO marcheassvaccinale (assvacfarmaco, assvaccinalemw) VALUES (@a, 'ASS1')", cnn) { Parameters = { new NpgsqlParameter("a", aic) } }.ExecuteNonQuery();
                try
                {
                    var com = new Jalvebex.FSE.JalvebexVaccinazioni();
                    Assert.True(com.IsVaccinoInviabile(aic));
                    Assert.False(com.IsVaccinoInviabile(aic + "X"));
                }
                finally
                {
                    new NpgsqlCommand("DELETE FROM marcheassvaccinale WHERE assvacfarmaco = @a", cnn) { Parameters = { new NpgsqlParameter("a", aic) } }.ExecuteNonQuery();
                }
            }
        }

        // 097 jobs 1-2: the send, the update and the cancellation reach the regional immunization services
        // (mw_gate FSE_SERVER_endpoint_immunization*, the stand-in) through the FSE wrapper.
        [Fact]
        public void Jalvebex_SendUpdateAndCancelReachTheRegionalRegistry()
        {
            const string url = "http://127.0.0.1:18152/immunization/api/immunization/", paziente = "VACCJ00000000000000001", cf = "RSSLCU80A41H501Y";
            using (RegistryKey gate = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\mw_gate"))
                foreach (string op in new[] { "Dispatch", "Update", "Delete" })
                    gate.SetValue("FSE_SERVER_endpoint_immunization" + op, url + "immunization" + op);
            UseTestDatabase();
            string clean = "DELETE FROM cart_vaccini WHERE codice = @p0; DELETE FROM cart_virtual WHERE codice = @p0; DELETE FROM cart_immagini WHERE codice = @p0;" +
                "DELETE FROM users WHERE userid = 'VACCJ01'; DELETE FROM marcheassvaccinale WHERE assvacfarmaco = 'AICJ0001';";
            Func<string, string> hex = s => string.Concat(System.Text.Encoding.ASCII.GetBytes(s).Select(b => b.ToString("x2")));
            string xml = $"<Root><Paziente><id>{hex(paziente)}</id><CF>{cf}</CF></Paziente><Vaccinazione><id>{hex("VACCJV1")}</id><IdInoculante>VACCJ01</IdInoculante>" +
                $"<IdTitolare>{hex("VACCJ01")}</IdTitolare><AIC>AICJ0001</AIC><Esecuzione>2026/01/10</Esecuzione><ComuneSomministrazione>082053</ComuneSomministrazione>" +
                "<LuogoSomministrazione>1</LuogoSomministrazione><ViaSomministrazione>IM</ViaSomministrazione><SitoInoculo>LD</SitoInoculo><Lotto>L123</Lotto>" +
                "<ScadenzaLotto>2026/12/31</ScadenzaLotto></Vaccinazione></Root>";
            using (var cnn = new NpgsqlConnection("Host=127.0.0.1;Database=millewin;Username=millewin;Password=millewin"))
            using (var stub = new VaccinazioniServer.VaccinazioniStub(url))
            {
                cnn.Open();
                void sql(string text, params object[] values)
                {
                    var cmd = new NpgsqlCommand(text, cnn);
                    for (int i = 0; i < values.Length; i++)
                        cmd.Parameters.AddWithValue("p" + i, values[i]);
                    cmd.ExecuteNonQuery();
                }
                sql(clean + "INSERT INTO users (userid, ut_cf, nomeuser, cognomeuser) VALUES ('VACCJ01', 'VRDMRA70A01H501Z', 'MARIO', 'VERDI');" +
                    "INSERT INTO cart_vaccini (rowid, codice, userid, co_codifa, va_data) VALUES ('VACCJV1', @p0, 'VACCJ01', 'AICJ0001', '2026-01-10'), ('VACCJV2', @p0, 'VACCJ01', 'AICJ0001', '2026-01-10'), ('VACCJV3', @p0, 'VACCJ01', 'AICJ0001', '2026-01-10');" +
                    "INSERT INTO marcheassvaccinale (assvacfarmaco, assvaccinalemw) VALUES ('AICJ0001', 'ASSFLU');", paziente);
                try
                {
                    var com = new Jalvebex.FSE.JalvebexVaccinazioni();
                    com.InvioVaccinazione(xml, "medico", "pw");
                    var sent = Assert.Single(stub.Vaccinazioni, v => v.CodiceFiscale == cf);
                    Assert.Equal("L123", (string)sent.Dati["CodiceLotto"]);

                    // The host keeps the registry's id on the vaccination: the next send updates it.
                    sql("INSERT INTO cart_virtual (rowid, codice, virtual_id, virtual_sub_id, item_id, valore, data_open) VALUES ('VACCJX1', @p0, 'vaccino', 'VACCJV1', 'id_vaccino_esterno', @p1, now())", paziente, sent.Id);
                    com.InvioVaccinazione(xml.Replace("L123", "L456"), "medico", "pw");
                    Assert.Equal("L456", (string)sent.Dati["CodiceLotto"]);

                    com.CancellaVaccinazione(xml, "medico", "pw");
                    Assert.Empty(stub.Vaccinazioni);

                    // Sends the registry refuses (no lot) keep one entry each in the patient's list of those sent.
                    com.InvioVaccinazione(xml.Replace(hex("VACCJV1"), hex("VACCJV2")).Replace("L123", ""), "medico", "pw");
                    com.InvioVaccinazione(xml.Replace(hex("VACCJV1"), hex("VACCJV3")).Replace("L123", ""), "medico", "pw");
                    string inviate = new NpgsqlCommand("SELECT dati FROM cart_immagini WHERE codice = @p0 AND rowid = 'RFMQXL'", cnn) { Parameters = { new NpgsqlParameter("p0", paziente) } }.ExecuteScalar() as string;
                    Assert.Contains("\"MwId\":\"VACCJV2\"", inviate);
                    Assert.Contains("\"MwId\":\"VACCJV3\"", inviate);
                }
                finally
                {
                    sql(clean, paziente);
                }
            }
        }
    }
}
