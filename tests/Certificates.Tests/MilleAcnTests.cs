using System;
using System.IO;
using System.Linq;
using Beans;
using DAO.Millewin;
using Elvetia.Millewin.Contract;
using IllnessCertificate;
using INPSCertificatiServer;
using LACN;
using Microsoft.Win32;
using MilleACN;
using Xunit;

namespace Certificates.Tests
{
    // 199 (MilleACN) jobs 1-3 against the INPS stand-in: the program's session (signed-in host, DAO's TS credentials,
    // the mw_acn service addresses) as frmMain sets it up, then the certificate manager the forms drive (frmListaInps itself cannot be built here: its
    // image stream is not in the repo).
    public class MilleAcnTests
    {
        private static readonly User Medico = new User { IdMw = new IdMwUser("ACN199M"), CodiceFiscale = "BNCNNA70A41H501X", CodiceRegione = "120", CodiceAsl = "101", Username = "anna", Password = "pw" };

        private static INPSCertificatiStub Session(int port)
        {
            var stub = new INPSCertificatiStub("http://127.0.0.1:" + port + "/");
            using (RegistryKey dsn = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\acn199_tests"))
                foreach (var v in new[] { ("Servername", "127.0.0.1"), ("Port", "5432"), ("Database", "millewin"), ("Username", "millewin"), ("Password", "millewin") })
                    dsn.SetValue(v.Item1, v.Item2);
            using (RegistryKey db = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Database"))
                db.SetValue("Connectstring", "DSN=acn199_tests");
            using (RegistryKey acn = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\mw_acn"))
                foreach (string op in new[] { "", "_rettifica", "_annulla", "_lista", "_ristampa" })
                    acn.SetValue("SOGEI_urltest_certmalattia" + op, stub.BaseUrl);
            using (RegistryKey gate = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\mw_gate"))
            {
                gate.SetValue("CREDENZIALI_sogei_attiva_criptazione", "no");
                gate.SetValue("CREDENZIALI_sogei_attiva_criptazione_in_lettura", "no");
            }
            var millewin = new DAO.Millewin.Millewin();
            millewin.Connetti("TEST", "MilleACN", Medico, IxrivexTests.Db);
            Globals.Millewin = millewin;
            Globals.User = new ACNUser(Medico);
            Globals.Credentials = new DAO.CredenzialiManager(millewin);
            EncryptedCredentialsWrapper.SetCredenziali("sogei", true, string.Empty, Medico, new Credenziali { Username = "medico01", Password = "pwd", Pincode = "1234" });
            return stub;
        }

        private static IllnessCertificateData Certificato()
        {
            var data = new IllnessCertificateData();
            data.Medico.Cognome = "Bianchi"; data.Medico.Nome = "Anna"; data.Medico.CodiceFiscale = Medico.CodiceFiscale;
            data.Medico.CodiceRegione = "120"; data.Medico.CodiceAsl = "101";
            data.Lavoratore.Cognome = "Rossi"; data.Lavoratore.Nome = "Mario"; data.Lavoratore.CodiceFiscale = "RSSMRA80A01H501U";
            data.Lavoratore.ComuneNascita = "Roma"; data.Lavoratore.DataNascita = new DateTime(1980, 1, 1);
            data.Residenza.Via = "Via Appia 12"; data.Residenza.Comune = "Roma"; data.Residenza.Provincia = "RM"; data.Residenza.Cap = "00100";
            data.DataRilascio = DateTime.Today; data.DataInizio = DateTime.Today; data.DataFine = DateTime.Today.AddDays(3);
            data.Reperibilita = new Reperibilita { Cognome = "Rossi", Indirizzo = new Indirizzo_IC { Via = "Via Appia", NCivico = "12", Comune = "Roma", Provincia = "RM", Cap = "00100" } };
            data.CodiceDiagnosi = "487.1"; data.NoteDiagnosi = "influenza";
            data.TipoCertificato = TipoCertificato.Inizio; data.TipoVisita = TipoVisita.Ambulatoriale; data.Ruolo = Ruolo.SSN;
            return data;
        }

        private static IllnessCertificateData Invia(TipoInvio tipo, IllnessCertificateData data, out string file)
        {
            string pin = string.Empty;
            using (var manager = new MedicalCertificateManager(Globals.Millewin))
                file = manager.SendAndSave("P199", data, tipo, false, ref pin);
            Assert.Equal("1234", pin); // the stored TS PIN is taken and handed back for the next send
            return data;
        }

        [Fact]
        public void SendingACertificateGivesTheServiceProtocolAndItsPrintout()
        {
            using (var stub = Session(18195))
            {
                var data = Invia(TipoInvio.Creazione, Certificato(), out string file);

                Assert.False(string.IsNullOrEmpty(data.Receipt.IdCertificato));
                Assert.Equal("medico01", stub.LastUser);
                Assert.Equal(Path.Combine(Path.GetTempPath(), "certificato" + data.Receipt.IdCertificato + ".pdf"), file);
                Assert.Contains("Rossi", File.ReadAllText(file)); // the worker's copy of the certificate
            }
        }

        [Fact]
        public void TheListAndTheCorrectionStartFetchTheWorkersCertificatesFromTheService()
        {
            using (Session(18196))
            {
                var data = Invia(TipoInvio.Creazione, Certificato(), out _);
                string pin = string.Empty;
                using (var manager = new MedicalCertificateManager(Globals.Millewin))
                    Assert.Contains(manager.GetCertificateList("RSSMRA80A01H501U", DateTime.Today, DateTime.Today, ref pin), c => c.Receipt.IdCertificato == data.Receipt.IdCertificato);
                // frmRettificaINPS starts a correction from the certificate the service holds under that protocol
                var held = frmMain.DammiCertificatoDaProtocollo(new Paziente { CodiceFiscale = "RSSMRA80A01H501U" }, data.Receipt.IdCertificato);
                Assert.Equal(("RSSMRA80A01H501U", DateTime.Today.AddDays(3)), (held.Lavoratore.CodiceFiscale, held.DataFine));
            }
        }

        // 199's MEDIR path (INPSMgr when called from the Lanvedor services): started for region 200, frmMain loads
        // Lanvedor.Services.dll, and its LanvedorNORVATEC sends the certificate to INPS with the doctor's credentials (the
        // stand-in's certificate as SOGEI/SanitelCF.cer) and gives back the receipt, printed for the worker; then cancels it.
        [Fact]
        public void TheLanvedorServicesSendAndCancelTheCertificate()
        {
            using (Session(18194))
            {
                frmMain.ImpostaSessione("2000");
                Assert.True(frmMain.CalledFromMedir && !frmMain.SissActive);
                var lanvedor = frmMain.LanvedorInstance;
                var data = Certificato();
                string file = LanvedorUtils.inviaCertificato(lanvedor, Medico.CodiceFiscale, data);
                Assert.False(string.IsNullOrEmpty(data.Receipt.IdCertificato));
                Assert.Contains("Rossi", File.ReadAllText(file));
                LanvedorUtils.annullaCertificato(lanvedor, Medico.CodiceFiscale, data);
                Assert.Equal("A" + data.Receipt.IdCertificato, data.Receipt.IdAnnullamento);
            }
        }

        // 199 jobs 1-2 under SISS (frmCompilaInps, FrmAnnullaInps when frmMain.SissActive, started for region 030): the certificate goes as a GCM
        // request through the host's SISS session (signed in on the host bus) to the SISS middleware, which answers its
        // id; the cancellation answers its cancellation id; a second cancellation is refused with SISS's exceptions.
        [Fact]
        public void UnderSissTheCertificateIsSentAndCancelledThroughTheHostsSession()
        {
            using (Session(18198))
            using (new SissServer.SissStub("http://127.0.0.1:18199/"))
            using (var bus = new HostBus.HostBusStub("http://127.0.0.1:10101/"))
            using (RegistryKey gate = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\mw_gate"))
            {
                gate.SetValue("SISS_base_url", "http://127.0.0.1:18199/");
                global::Utility.HostBusSettings.Url = bus.BaseUrl;
                try
                {
                    // The host signs in; its bus answers 400 once the session is made, as the sign-in page cannot be opened
                    // on a test machine (no desktop URL opener).
                    try { global::Utility.NorvatecNotificationHelper.NotificaEvento("SISS_LOGIN", "mmg-client|segreto", ""); } catch (Exception e) when (e.Message == "Bad Request") { }
                    frmMain.ImpostaSessione("0300");
                    Assert.True(frmMain.SissActive && !frmMain.CalledFromMedir);
                    var data = Certificato();
                    var siss = new MilleACN.SissTranslate.CertificatoMalattia();
                    siss._send_data_to_siss(data, "COMPILE", "P199", Globals.Millewin, out bool inviato);
                    Assert.True(inviato);
                    Assert.StartsWith("SISS", data.Receipt.IdCertificato);
                    siss._send_data_to_siss(data, "DELETE", "P199", Globals.Millewin, out bool annullato);
                    Assert.Equal((true, "A" + data.Receipt.IdCertificato), (annullato, data.Receipt.IdAnnullamento));
                    var rifiuto = Assert.Throws<IllnessCertificateException>(() => siss._send_data_to_siss(data, "DELETE", "P199", Globals.Millewin, out _));
                    Assert.Contains("GCM002 Certificato inesistente o annullato", rifiuto.Message);
                }
                finally
                {
                    gate.DeleteValue("SISS_base_url");
                }
            }
        }

        [Fact]
        public void CancellingACertificateGivesTheCancellationProtocolAndANotice()
        {
            using (Session(18197))
            {
                var data = Invia(TipoInvio.Creazione, Certificato(), out _);
                Invia(TipoInvio.Annullamento, data, out string notice);

                Assert.Equal("A" + data.Receipt.IdCertificato, data.Receipt.IdAnnullamento);
                Assert.Contains("con protocollo A" + data.Receipt.IdCertificato, File.ReadAllText(notice));
            }
        }

        // The worker's copy goes by mail (INPSMgr, when the certificate has an address): the PDF in a zip locked
        // with a new password, which a second mail carries.
        [Fact]
        public void TheCertificateMailedToTheWorkerOpensOnlyWithThePasswordOfTheSecondMail()
        {
            using (Session(18198))
            using (var smtp = new SmtpServer.SmtpServerStub(0))
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza"))
                {
                    key.SetValue("smtpMailServer", "127.0.0.1");
                    key.SetValue("smtpMailFrom", "studio@medico.example");
                }
                ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "smtpMailServerPort", smtp.Port.ToString());
                // The send asks for SSL: the stand-in's own certificate is trusted (as README's cert-sync does).
                System.Net.ServicePointManager.ServerCertificateValidationCallback = (s, c, chain, e) => c.GetCertHashString() == new System.Security.Cryptography.X509Certificates.X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SmtpServer.cer")).GetCertHashString();
                string file = Path.Combine(Path.GetTempPath(), "certificato199.pdf");
                File.WriteAllText(file, "%PDF-1.4 certificato di Rossi");

                typeof(frmMain).Assembly.GetType("MilleACN.AcnUtils").GetMethod("SendMail", new[] { typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(string), typeof(IMillewin), typeof(string) })
                    .Invoke(null, new object[] { "mario@example.org", file, "Anna", "Bianchi", Medico.CodiceFiscale, "120", Globals.Millewin, "Dott." });

                Func<MimeKit.MimeMessage> next = () => { Assert.True(smtp.Messages.TryDequeue(out SmtpServer.SmtpServerStub.Message m)); return MimeKit.MimeMessage.Load(new MemoryStream(System.Text.Encoding.UTF8.GetBytes(m.Data))); };
                MimeKit.MimeMessage certificate = next(), password = next();
                Assert.Equal("\"Dott. Anna Bianchi\" <no-reply@notifiche.example>", certificate.From.ToString());
                var zip = new MemoryStream();
                ((MimeKit.MimePart)certificate.Attachments.Single()).Content.DecodeTo(zip);
                using (var opened = new ICSharpCode.SharpZipLib.Zip.ZipFile(new MemoryStream(zip.ToArray())) { Password = password.TextBody.Split(' ').Last().Trim() })
                using (var reader = new StreamReader(opened.GetInputStream(opened[0])))
                    Assert.Equal("%PDF-1.4 certificato di Rossi", reader.ReadToEnd());
                using (var locked = new ICSharpCode.SharpZipLib.Zip.ZipFile(new MemoryStream(zip.ToArray())) { Password = "altra" })
                    Assert.ThrowsAny<Exception>(() => new StreamReader(locked.GetInputStream(locked[0])).ReadToEnd());
            }
        }

        // A certificate the layout cannot print (no birth province) is an error for the caller, not a cut-off PDF.
        [Fact]
        public void TheInvalidityCertificateThatFailsToLayOutIsNotReturnedAsAPdf()
        {
            var data = new InvaliditaCertificateData { TipoCertificato = "0", PazienteCognome = "Rossi", PazienteNome = "Mario", PazienteProvincianascita = null };

            Assert.Throws<NullReferenceException>(() => new InvaliditaCertificatePrinter().Print(data));
        }
    }
}
