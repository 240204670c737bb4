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
        }

        // 097 job 5: a drug can be sent only when its AIC code has a vaccine association.
        [Fact]
        public void Jalvebex_VaccineIsSendableOnlyWithAnAssociation()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Database"))
                key.SetValue("Connectstring", "DSN=fse_tests");
            using (RegistryKey dsn = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\fse_tests"))
            {
                dsn.SetValue("Servername", "127.0.0.1"); dsn.SetValue("Port", "5432"); dsn.SetValue("Database", "millewin");
                dsn.SetValue("Username", "millewin"); dsn.SetValue("Password", "millewin");
            }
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
    }
}
