using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using OAuthTokenServer;
using WelvaVio;
using Xunit;

namespace RegionalCom.Tests
{
    public class WelvaVioTests
    {
        [Fact]
        public void TheDiabeticSuppliesFormOpensWithItsListsAndSendsThePlan()
        {
            TestDatabase.Sql("DELETE FROM users WHERE userid='WV173MD'; DELETE FROM pazienti WHERE codice='WV173PAZ00000000000001'; DELETE FROM nos_002 WHERE codice='WV173PAZ00000000000001';" +
                "INSERT INTO users(userid,nomeuser,cognomeuser,ut_cf,email,tipo_utente) VALUES ('WV173MD','Paola','Gialli','GLLPLA70A41L424X','paola.gialli@example.org','M');" +
                "INSERT INTO pazienti(codice,rowid,cognome,nome,codice_fiscale,sesso,nascita) VALUES ('WV173PAZ00000000000001','WV173R1','Rossi','Maria','RSSMRA60A41L424Y','F','1960-01-01');" +
                "INSERT INTO nos_002(codice,pa_medi,email) VALUES ('WV173PAZ00000000000001','WV173MD','maria.rossi@example.org')");
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\PRESCRIZIONE_GALVEVIA_STREAS_REST_URL_AUTENTICAZIONE"))
                key.SetValue("SvilA|SvilB", "http://127.0.0.1:18123/connect/token");
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\WelvaVio"))
            {
                key.SetValue("SSG_PIANO_DIABETICI_ENDPOINT", "http://127.0.0.1:18123/fhir/rest/$absan-insert-presidi-piano-terapeutico-diabetici");
                // The name is joined to the base directory as it is; the test host's has no final separator.
                key.SetValue("SSG_HEALTHFACILITY_CERT", "/solradex-test.pfx");
            }

            string title = null, reply = null;
            List<string> glicemia = null;
            EventHandler send = null, dismiss = null;
            dismiss = (s, e) => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == "SANIARP")?.Close();
            send = (s, e) =>
            {
                var form = Application.OpenForms.OfType<frmPresidiDiabeticiExtra>().FirstOrDefault();
                if (form == null || !form.Visible) return;
                Application.Idle -= send;
                title = form.Text;
                var items = ((ComboBox)form.Controls.Find("cmbAusilio2", true).Single()).Items.Cast<ComboBoxItem>().ToList();
                glicemia = items.Select(i => i.Text).ToList();
                // The plan as the send button builds it, with the first glycaemia supply.
                reply = form.InviaPianoTerapeutico(new InsertPtDiabeteRequestDTO
                {
                    ptDiabete = new PtDiabeteRequestDTO { codFiscalePaziente = "RSSMRA60A41L424Y", mailAssistito = "maria.rossi@example.org", dataInizio = "01/03/2024", codAnagDurataPrescrizione = 12 },
                    ptDiabeteAusilioList = new List<PtDiabeteAusilioRequestDTO> { new PtDiabeteAusilioRequestDTO { codAnagAusilio = int.Parse(items[0].Value.ToString()), codAnagForma = 7, quantitaTotalePrescritta = 100 } }
                });
                form.Close();
            };
            Application.Idle += send;
            Application.Idle += dismiss;
            try
            {
                using (var region = new OAuthTokenServerStub("http://127.0.0.1:18123/", "<CLIENT_SECRET>"))
                {
                    new WelvaVio.WelvaVio().PresidiDiabeticiExtra("WV173PAZ00000000000001", "WV173MD");

                    Assert.Equal("Maria Rossi RSSMRA60A41L424Y maria.rossi@example.org", title);
                    Assert.Equal(new[] { "Lancette pungidito", "Soluzione di controllo per glucometro", "Strisce reattive per glicemia" }, glicemia);
                    Assert.Contains("\"idPiano\": 1", reply);
                    Assert.Equal(202, (int)region.Piani.Single()["ptDiabeteAusilioList"][0]["codAnagAusilio"]);
                }
            }
            finally
            {
                Application.Idle -= dismiss;
            }
        }
    }
}
