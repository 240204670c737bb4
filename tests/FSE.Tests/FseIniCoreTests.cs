using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using FseIniServer;
using Microsoft.Win32;
using Xunit;

namespace FSE.Tests
{
    public class FseIniCoreTests
    {
        private const string Request = "<Request><Parameters><username>mario</username><password>pw</password><pinCode>1234</pinCode><identificativoOrganizzazione>200</identificativoOrganizzazione><tesseraSanitaria>RSSMRA80A01H501U</tesseraSanitaria><codiceSoggettoOperante>X</codiceSoggettoOperante><consensoFse>true</consensoFse><dataConsenso>2026-12-01</dataConsenso><consensoDossier>false</consensoDossier><dataRevocaFse>2026-12-02</dataRevocaFse><consensoApp></consensoApp><dataConsensoDossier></dataConsensoDossier><idInformativa>INF1</idInformativa><proxyUri></proxyUri><proxyUsr></proxyUsr><proxyPwd></proxyPwd><idUtenteMw>31</idUtenteMw><IdentificativoAssistitoGenitoreTutoreObbligatorio></IdentificativoAssistitoGenitoreTutoreObbligatorio></Parameters></Request>";

        [Fact]
        public void ConsentsSent_AreTheConsentStateRead()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/FseInsServicesWeb/services/";
            l.Stop();
            using (new FseIniStub(url))
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\MedicalMedic_Millewin_Config"))
                {
                    key.SetValue("FseComunicazioneConsensi", url + "fseComunicazioneConsensi");
                    key.SetValue("FseStatoConsensi", url + "fseStatoConsensi");
                }
                var core = new FSEINI.Core();

                Assert.Equal("KO", (string)XDocument.Parse(core.StatoConsensi(Request)).Root.Element("Esito"));
                Assert.Equal("OK", (string)XDocument.Parse(core.ComunicazioneConsensi(Request)).Root.Element("Esito"));

                var state = XDocument.Parse(core.StatoConsensi(Request)).Root;
                Assert.Equal("OK", (string)state.Element("Esito"));
                Assert.Equal(new[] { "C1:true", "C2:false" }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(state.Element("listaConsensi").Elements("consenso"), c => (string)c.Element("CodiceConsenso") + ":" + (string)c.Element("ValoreConsenso"))));
            }
        }

        [Fact]
        public void ExpiredPassword_IsRefusedBeforeAnyCall()
        {
            string result = new FSEINI.Core().StatoConsensi(Request.Replace("<password>pw</password>", "<password>password scaduta</password>"));
            Assert.Equal("MWIN", (string)XDocument.Parse(result).Root.Element("Esito"));
        }
    }
}
