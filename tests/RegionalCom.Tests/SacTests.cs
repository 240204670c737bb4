using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CyviniaSacServer;
using Microsoft.Win32;
using Xunit;

namespace RegionalCom.Tests
{
    public class SacTests
    {
        private const string Url = "http://127.0.0.1:18131/";

        private static CyviniaSacStub Start()
        {
            string sends = Path.GetTempFileName();
            File.WriteAllLines(sends, new[] { "2024-01-10;7;ACCOLTO;010000000001", "2024-01-12;105;SCARTATO;010000000002;E12;Esenzione non valida", "2024-03-01;12;ACCOLTO;010000000003" });
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Dedalus\MilleWin"))
            {
                key.SetValue("CyriVanAddress", Url + "nre");
                key.SetValue("SalStatoInviiAddress", Url + "sintetico");
                key.SetValue("SalEsitoRicetteAddress", Url + "analitico");
            }
            return new CyviniaSacStub(Url, sends);
        }

        [Fact]
        public void SalRequestsALotAndListsSendsNewestFirst()
        {
            using (Start())
            {
                var sal = new CyriVan.Sal();

                Assert.Equal("0", XDocument.Parse(sal.RichiestaLottoNRE("RSSMRA80A01H501U", "190", "0", "user", "pwd")).Root.Element(XName.Get("CodEsito", "http://lottoricevuta.xsd.nre.mirsac.sanita.finanze.it")).Value);
                var sintetico = XDocument.Parse(sal.StatoSinteticoInvii("2024-01-01", "2024-01-31", "PIN", "user", "pwd"));
                Assert.Equal(new[] { "105", "7" }, sintetico.Descendants("protocol").Select(e => e.Value));
                var analitico = XDocument.Parse(sal.StatoAnaliticoInvii("2024-01-01", "2024-01-31", "PIN", "user", "pwd"));
                Assert.Equal("E12", analitico.Descendants("code").Single().Value);
            }
        }

        [Fact]
        public void SalRejectsTheSendListWithoutPin()
        {
            using (Start())
            {
                var ex = Assert.Throws<Exception>(() => new CyriVan.Sal().StatoSinteticoInvii("2024-01-01", "2024-01-31", "", "user", "pwd"));
                Assert.Equal("errore pin errato", ex.Message);
            }
        }

        [Fact]
        public void CyviniaSummaryEncryptsThePinAndListsSendsNewestFirst()
        {
            using (Start())
            {
                using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\mw_gate"))
                {
                    key.SetValue("url_regione_elenco_sintetico", Url + "sintetico");
                    key.SetValue("url_regione_elenco_analitico", Url + "analitico");
                }
                // The PIN is encrypted with the SIRPE test certificate that the stand-in's build puts in cert/SIRPE.

                var xml = XDocument.Parse(new BrabeVio.Cyvinia().ElencoSintenticoStatoInvii("", "2024-01-01", "2024-01-31", "user", "pwd", "1234", "", "", ""));

                Assert.Equal(new[] { "105", "7" }, xml.Descendants("protocolloSac").Select(e => e.Value));
                // The detailed list: the outcome of each prescription, with the refused one's error.
                var analitico = XDocument.Parse(new BrabeVio.Cyvinia().ElencoAnaliticoEsitoRicette("", "2024-01-01", "2024-01-31", "user", "pwd", "1234", "", "", ""));
                Assert.Equal("E12", analitico.Descendants("codice").Single().Value);
            }
        }

        [Fact]
        public void SalConsentNotificationAsksThePatientsConsentAndKeepsItForThePrescription()
        {
            TestDatabase.Sql("DELETE FROM users WHERE userid='CV192MD'; DELETE FROM user_opzioni WHERE userid='CV192MD'; DELETE FROM pazienti WHERE codice='CV192PAZ00000000000001';" +
                "DELETE FROM nos_002 WHERE codice='CV192PAZ00000000000001'; DELETE FROM mw_ric_sac_consenso_note WHERE id_paziente='CV192PAZ00000000000001';" +
                "INSERT INTO users(userid,nomeuser,cognomeuser,ut_cf,tipo_utente) VALUES ('CV192MD','Carlo','Neri','NRECRL70A01D969K','M');" +
                "INSERT INTO user_opzioni(userid,opzione,valore) VALUES ('CV192MD','CYRIVAN_uid','sacuser'), ('CV192MD','CYRIVAN_pwd','sacpwd');" +
                "INSERT INTO pazienti(codice,rowid,cognome,nome,codice_fiscale,sesso,nascita) VALUES ('CV192PAZ00000000000001','CV192R1','Bruni','Elena','BRNLNE55A41D969P','F','1955-01-01');" +
                "INSERT INTO nos_002(codice,pa_medi) VALUES ('CV192PAZ00000000000001','CV192MD')");
            string consents = Path.GetTempFileName();
            File.WriteAllLines(consents, new[] { "BRNLNE55A41D969P;NO_NOTES;2024-03-01" });
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Dedalus\MilleWin"))
            {
                key.SetValue("CyriVanConsensoAddress", Url + "consenso/");
                key.SetValue("CyriVanConsensoIdReceiver", "CyviniaSacServer.cer");
            }
            // The host's notification: prescription, counter and patient hex-encoded, the patient on the prescription in Base64.
            string Hex(string s) => string.Concat(s.Select(c => ((int)c).ToString("X2")));
            string xml = "<API><CodiceRegionaleRicetta>" + Hex("070000000123") + "</CodiceRegionaleRicetta><Contatore>" + Hex("1") + "</Contatore><IdPaziente>" + Hex("CV192PAZ00000000000001") +
                "</IdPaziente><TipoPaziente>1</TipoPaziente><DataElaborazione>2024-03-01</DataElaborazione><IdPazienteRicetta>QlJOTE5FNTVBNDFEOTY5UA==</IdPazienteRicetta></API>";

            using (new CyviniaSacStub(Url, Path.GetTempFileName(), consents))
                Assert.Equal("NO_NOTES", new CyriVan.Sal().Notification("CONSENSO", xml, ""));
            // Stored as the consent to pass to the SAC with this prescription: "1" for no notes.
            Assert.Equal("1", TestDatabase.Scalar("SELECT consenso FROM mw_ric_sac_consenso_note WHERE id_paziente='CV192PAZ00000000000001' AND id_ricetta_sac='070000000123' AND contatore='1'"));
        }

        [Fact]
        public void LazioRegistrationNeedsThePatientXml()
        {
            Assert.Throws<ArgumentNullException>(() => new SAR_Lazio.SAR_Lazio_Services().InserimentoAssistito("user", "pwd", ""));
        }
    }
}
