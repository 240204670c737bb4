using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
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
            string url = NewUrl();
            using (new FseIniStub(url))
            {
                Configure(url);
                var core = new FSEINI.Core();

                Assert.Equal("KO", (string)XDocument.Parse(core.StatoConsensi(Request)).Root.Element("Esito"));
                Assert.Equal("OK", (string)XDocument.Parse(core.ComunicazioneConsensi(Request)).Root.Element("Esito"));

                var state = XDocument.Parse(core.StatoConsensi(Request)).Root;
                Assert.Equal("OK", (string)state.Element("Esito"));
                Assert.Equal(new[] { "C1:true", "C2:false" }, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(state.Element("listaConsensi").Elements("consenso"), c => (string)c.Element("CodiceConsenso") + ":" + (string)c.Element("ValoreConsenso"))));
            }
        }

        [Fact]
        public void PrivacyNotice_IsTheNewestTheServiceKeeps()
        {
            string notices = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "fseini_notices"), url = NewUrl();
            foreach (string id in new[] { "INF1", "INF2" })
            {
                Directory.CreateDirectory(Path.Combine(notices, id));
                File.WriteAllText(Path.Combine(notices, id, "informativa.pdf"), "%PDF " + id);
                File.WriteAllText(Path.Combine(notices, id, "modulistica.pdf"), "%PDF moduli " + id);
                Directory.SetLastWriteTime(Path.Combine(notices, id), DateTime.Now.AddDays(id == "INF1" ? -2 : -1));
            }
            using (new FseIniStub(url, notices))
            {
                Configure(url);
                string file = Path.Combine(notices, "letta.pdf"), forms = Path.Combine(notices, "moduli.pdf");
                var result = XDocument.Parse(new FSEINI.Core().RecuperoInformativa(Request.Replace("<idInformativa>INF1</idInformativa>", "<idInformativa></idInformativa><nomeInformativa>" + file + "</nomeInformativa><nomeModulistica>" + forms + "</nomeModulistica>"))).Root;

                Assert.Equal("INF2", (string)result.Element("idInformativa"));
                Assert.Equal("%PDF INF2", File.ReadAllText(file));
                Assert.Equal("%PDF moduli INF2", File.ReadAllText(forms));

                var refused = XDocument.Parse(new FSEINI.Core().RecuperoInformativa(Request.Replace("<idInformativa>INF1</idInformativa>", "<idInformativa>INF9</idInformativa><nomeInformativa>" + file + "</nomeInformativa><nomeModulistica>" + forms + "</nomeModulistica>"))).Root;
                Assert.Equal("informativa INF9 non disponibile<br>Cod. E01<br>", (string)refused.Element("erroreOp"));
            }
        }

        [Fact]
        public void MetadataSent_IsFoundAndFetched()
        {
            string url = NewUrl();
            using (new FseIniStub(url))
            {
                Configure(url);
                Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XmlFileFseIni"));
                var core = new FSEINI.Core();
                string metadata = "<SubmitObjectsRequest><ExtrinsicObject mimeType=\"text/xml\"/></SubmitObjectsRequest>";

                var sent = XDocument.Parse(core.ComunicazioneMetadati(Request.Replace("</Parameters>", "<metadatoBase64>" + Convert.ToBase64String(Encoding.UTF8.GetBytes(metadata)) + "</metadatoBase64></Parameters>"))).Root;
                Assert.Equal("OK", (string)sent.Element("Esito"));
                string id = (string)sent.Element("idDocumento");

                var found = XDocument.Parse(core.RicercaDocumenti(Request)).Root;
                Assert.Equal(id, (string)found.Element("documentList").Element("documento").Element("IdentificativoDocumento"));

                var fetched = XDocument.Parse(core.RecuperoDocumento(Request.Replace("</Parameters>", "<idDocumento>" + id + "</idDocumento><idRepository>REPO</idRepository><idStruttura>200</idStruttura></Parameters>"))).Root;
                Assert.Equal(metadata, Encoding.UTF8.GetString(Convert.FromBase64String((string)fetched.Element("AttachmentDocument"))));
                var refused = XDocument.Parse(core.RecuperoDocumento(Request.Replace("</Parameters>", "<idDocumento>D9</idDocumento><idRepository>REPO</idRepository><idStruttura>200</idStruttura></Parameters>"))).Root;
                Assert.Equal("documento D9 non trovato<br>Cod. E01<br>", (string)refused.Element("erroreOp"));
            }
        }

        private static string NewUrl()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/FseInsServicesWeb/services/";
            l.Stop();
            return url;
        }

        /// <summary>The services' addresses, as the host keeps them (HKLM\SOFTWARE\MedicalMedic_Millewin_Config).</summary>
        private static void Configure(string url)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\MedicalMedic_Millewin_Config"))
                foreach (string service in new[] { "ComunicazioneConsensi", "StatoConsensi", "RecuperoInformativa", "RicercaDocumenti", "RecuperoDocumento", "ComunicazioneMetadati" })
                    key.SetValue(service == "RecuperoDocumento" ? "FseRecuperoDocumenti" : "Fse" + service, url + "fse" + service);
        }

        [Fact]
        public void ExpiredPassword_IsRefusedBeforeAnyCall()
        {
            string result = new FSEINI.Core().StatoConsensi(Request.Replace("<password>pw</password>", "<password>password scaduta</password>"));
            Assert.Equal("MWIN", (string)XDocument.Parse(result).Root.Element("Esito"));
        }
    }
}
