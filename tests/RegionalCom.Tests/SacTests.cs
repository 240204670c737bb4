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
                    key.SetValue("url_regione_elenco_sintetico", Url + "sintetico");
                // The PIN is encrypted with the SIRPE test certificate that the stand-in's build puts in cert/SIRPE.

                var xml = XDocument.Parse(new BrabeVio.Cyvinia().ElencoSintenticoStatoInvii("", "2024-01-01", "2024-01-31", "user", "pwd", "1234", "", "", ""));

                Assert.Equal(new[] { "105", "7" }, xml.Descendants("protocolloSac").Select(e => e.Value));
            }
        }

        [Fact]
        public void LazioRegistrationNeedsThePatientXml()
        {
            Assert.Throws<ArgumentNullException>(() => new SAR_Lazio.SAR_Lazio_Services().InserimentoAssistito("user", "pwd", ""));
        }
    }
}
