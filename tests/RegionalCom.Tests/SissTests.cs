using System.ComponentModel;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using SISS;
using SissServer;
using Xunit;

namespace RegionalCom.Tests
{
    public class SissTests
    {
        private const string Url = "http://127.0.0.1:18132/";

        // 189 jobs 1-4 as the host drives SissCom: it signs in to SISS (SISS_LOGIN with the client's key and secret,
        // at mw_gate SISS_base_url), consumes a message on the middleware (an illness certificate for the GCM
        // service, as the host's layer hands it) and lists the citizen's FSE documents, where the certificate shows.
        [Fact]
        public void SignInConsumeAndFseList()
        {
            using (new SissStub(Url))
            using (RegistryKey gate = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\mw_gate"))
            {
                gate.SetValue("SISS_base_url", Url);
                try
                {
                    var com = new SissCom();
                    // The session is made, then the sign-in page is opened with the desktop's URL opener, which a
                    // test machine lacks.
                    try { com.Notification("SISS_LOGIN", "mmg-client|segreto", ""); } catch (Win32Exception) { }
                    Assert.Equal("completed", com.Notification("SISS_CONSUME", "", "GetStatus"));

                    string ricevuta = com.Notification("SISS_CONSUME", "<SOAP-ENV:Envelope xmlns:SOAP-ENV=\"http://schemas.xmlsoap.org/soap/envelope/\"><SOAP-ENV:Body>"
                        + "<m:GCM.invioCertificatoMalattia xmlns:m=\"http://www.crs.norneza.it/schemas/DCSanita/GCM/2010-01/invioCertificatoMalattia/\"><param><invioCertificato>"
                        + "<medico><codiceFiscale>BNCNNA70A41H501X</codiceFiscale></medico><lavoratore><codiceFiscale>RSSMRA80A01H501U</codiceFiscale></lavoratore>"
                        + "<certificato><dataRilascio>20240315</dataRilascio><dataInizio>20240315</dataInizio><dataFine>20240318</dataFine></certificato>"
                        + "</invioCertificato></param></m:GCM.invioCertificatoMalattia></SOAP-ENV:Body></SOAP-ENV:Envelope>", "");
                    string id = XDocument.Parse(ricevuta).Descendants("idCertificato").Single().Value;

                    string elenco = com.Notification("SISS_CONSUME", "<richiestaConsultaDocumentiFascicolo><cittadino><idCittadino>RSSMRA80A01H501U</idCittadino></cittadino>"
                        + "<Filtro><DataRefertazione>2024-03-01</DataRefertazione><DataRefertazioneA>2024-03-31</DataRefertazioneA><TipiDocumento>ALL</TipiDocumento></Filtro>"
                        + "</richiestaConsultaDocumentiFascicolo>", "ConsultaDocumentiFascicolo");
                    Assert.Contains("<Doc><uri>" + id + "</uri><data_ora>2024-03-15 00:00</data_ora><tipologia>16</tipologia>", elenco);
                }
                finally
                {
                    gate.DeleteValue("SISS_base_url");
                }
            }
        }
    }
}
