using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Win32;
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
                var output = new StringWriter();
                TextWriter console = Console.Out, errors = Console.Error;
                Console.SetOut(output);
                Console.SetError(TextWriter.Null);
                try
                {
                    // As the host calls it (examples/HostCom), on one object. The session is made, then the sign-in page
                    // is opened with the desktop's URL opener, which Mono here cannot do: that call's error is reported
                    // and the host goes on.
                    Type.GetType("HostCom.Program, HostCom").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] {
                        "SISS.SissCom", "Notification", "SISS_LOGIN", "mmg-client|segreto", "", "+", "Notification", "SISS_CONSUME", "", "GetStatus",
                        "+", "Notification", "SISS_CONSUME", "<SOAP-ENV:Envelope xmlns:SOAP-ENV=\"http://schemas.xmlsoap.org/soap/envelope/\"><SOAP-ENV:Body>"
                        + "<m:GCM.invioCertificatoMalattia xmlns:m=\"http://www.crs.norneza.it/schemas/DCSanita/GCM/2010-01/invioCertificatoMalattia/\"><param><invioCertificato>"
                        + "<medico><codiceFiscale>BNCNNA70A41H501X</codiceFiscale></medico><lavoratore><codiceFiscale>RSSMRA80A01H501U</codiceFiscale></lavoratore>"
                        + "<certificato><dataRilascio>20240315</dataRilascio><dataInizio>20240315</dataInizio><dataFine>20240318</dataFine></certificato>"
                        + "</invioCertificato></param></m:GCM.invioCertificatoMalattia></SOAP-ENV:Body></SOAP-ENV:Envelope>", "",
                        "+", "Notification", "SISS_CONSUME", "<richiestaConsultaDocumentiFascicolo><cittadino><idCittadino>RSSMRA80A01H501U</idCittadino></cittadino>"
                        + "<Filtro><DataRefertazione>2024-03-01</DataRefertazione><DataRefertazioneA>2024-03-31</DataRefertazioneA><TipiDocumento>ALL</TipiDocumento></Filtro>"
                        + "</richiestaConsultaDocumentiFascicolo>", "ConsultaDocumentiFascicolo" } });
                    string text = output.ToString();
                    Assert.Contains("completed", text);
                    string id = Regex.Match(text, "<idCertificato>(.+?)</idCertificato>").Groups[1].Value;
                    Assert.Contains("<Doc><uri>" + id + "</uri><data_ora>2024-03-15 00:00</data_ora><tipologia>16</tipologia>", text);
                }
                finally
                {
                    Console.SetOut(console);
                    Console.SetError(errors);
                    gate.DeleteValue("SISS_base_url");
                }
            }
        }
    }
}
