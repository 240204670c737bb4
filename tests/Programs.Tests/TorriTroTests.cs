using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Programs.Tests
{
    public class TorriTroTests
    {
        private static void Data()
        {
            TestSettings.Init();
            TestSettings.Sql(
                "DELETE FROM pazienti WHERE codice='TT058PAZ00000000000001'; DELETE FROM nos_002 WHERE codice='TT058PAZ00000000000001';" +
                "DELETE FROM users WHERE userid='TT058MD'; DELETE FROM cart_pazpbl WHERE codice='TT058PAZ00000000000001';" +
                "INSERT INTO pazienti(codice,rowid,cognome,nome,codice_fiscale,sesso,nascita) VALUES ('TT058PAZ00000000000001','TT058R1','Neri','Luca','NRELCU50A01H501X','M','1950-01-01');" +
                "INSERT INTO nos_002(codice,pa_medi) VALUES ('TT058PAZ00000000000001','TT058MD');" +
                "INSERT INTO users(userid,nomeuser,cognomeuser,ut_cf) VALUES ('TT058MD','Marco','Bianchi','BNCMRC60A01H501Y');" +
                "INSERT INTO cart_pazpbl(rowid,codice,userid,cp_code,nome_pbl,data_open) VALUES " +
                "('TT058P1','TT058PAZ00000000000001','TT058MD','428.0','Scompenso cardiaco','2024-01-10')," +
                "('TT058P2','TT058PAZ00000000000001','TT058MD',NULL,'Senza codice','2024-01-11')," +
                "('TT058P3','TT058PAZ00000000000001','TT058MD','250.00','Diabete mellito','2024-02-10')");
        }

        [Fact]
        public void AttivaPercorsoSendsThePathwayAndOpensItsContext()
        {
            Data();
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\mw_gate"))
            {
                key.SetValue("TORRITRO_attiva_percorso_url", "http://127.0.0.1:18458/MILLEWIN");
                key.SetValue("TORRITRO_attiva_percorso_user", "cot");
                key.SetValue("TORRITRO_attiva_percorso_password", "cotpwd");
                key.SetValue("TORRITRO_apertura_contesto_url", "http://127.0.0.1:18458/external/loginContextUrl/");
            }
            EventHandler close = null;
            close = (s, e) =>
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible);
                if (box == null) return;
                Application.Idle -= close;
                box.Close(); // "PRAD inviato con successo!"
            };
            Application.Idle += close;

            using (var cot = new CotServer.CotServerStub("http://127.0.0.1:18458/", "cot", "cotpwd"))
            {
                new TorriTro.TorriTro().AttivaPercorso("TT058MD", "TT058PAZ00000000000001", "AUR0001", "e30=");

                var bundle = cot.Careplans["CP-1"];
                Assert.Equal("Neri", (string)bundle.SelectToken("entry[0].resource.name[0].family"));
                Assert.Equal("CP-1", (string)cot.Contexts.Single()["careplanId"]);
                Assert.Equal("AUR0001", (string)cot.Contexts.Single()["patient"]);
            }
        }

        [Fact]
        public void SchedaPradReturnsTheSheetPickedInTheForm()
        {
            Data();

            EventHandler fill = null;
            fill = (s, e) =>
            {
                var form = Application.OpenForms.OfType<TorriTro.PradForm>().FirstOrDefault();
                if (form == null || !form.Visible) return;
                Application.Idle -= fill;
                var combos = form.Controls.OfType<ComboBox>().ToList();
                Assert.Equal(2, combos[0].Items.Count); // the problem without ICD9 is not offered
                combos[0].SelectedIndex = 1;
                combos[1].SelectedIndex = 1;
                foreach (var c in combos.Skip(2)) c.SelectedIndex = 1;
                ((Button)form.AcceptButton).PerformClick();
            };
            Application.Idle += fill;

            string b64 = new TorriTro.TorriTro().SchedaPrad("TT058PAZ00000000000001", "TT058MD");

            var json = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(b64)));
            Assert.Equal("250.00", (string)json["pat_prev"]["codice"]);
            Assert.Equal("Scompenso cardiaco", (string)json["pat_conc"]["descrizione"]);
            Assert.Equal("Opzione B", (string)json["autonomia"]["descrizione"]);
            Assert.Equal("O1", (string)json["UCPDOM_PSK"]["codice"]);
        }
    }
}
