using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using DAO.Millewin;
using SistemaTSServer;
using Xunit;
using Esenzione = SistemaTS_Esenzione.SistemaTS_Esenzione;
using Guarigione = SistemaTS_Guarigione.SistemaTS_Guarigione;

namespace SistemaTS.Tests
{
    /// <summary>
    /// The exemption and recovery certificate jobs against the Sistema TS stand-in, whose
    /// addresses are set where the clients read them (HKLM\SOFTWARE\Elvetia-Dedalus\...).
    /// </summary>
    public class SistemaTSTests : IDisposable
    {
        private const string Medico = "RSSMRA70A01H501U", Titolare = "VRDLGI65B02F205X", Assistito = "BNCNNA80C43L219Y";
        private readonly SistemaTSStub stub;

        static SistemaTSTests()
        {
            // The service addresses go in a registry of this process only (MONO_REGISTRY_PATH).
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", System.IO.Path.Combine(System.IO.Path.GetTempPath(), "sistemats_tests_registry_" + Guid.NewGuid().ToString("N")));
        }

        public SistemaTSTests()
        {
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/";
            port.Stop();
            stub = new SistemaTSStub(url);
            var settings = ManagerProxy.getInstance().PropertiesManager;
            foreach (var op in new[] { "ElencoCG", "Inserimento", "Revoca", "Annulla" })
                settings.setResourceForNation("SistemaTS_Esenzione", "SistemaTS_Esenzione_" + op, url + op);
            foreach (var key in new[] { "UriServiziSoleRV", "UriInserimentoCG", "UriAnnullamentoCG" })
                settings.setResourceForNation("RESOURCE_SECTION", key, url + key);
        }

        public void Dispose() => stub.Dispose();

        private static Esenzione NewEsenzione() => new Esenzione("utente", "segreta", "1234", null);

        private string InserisciEsenzione(Esenzione ts)
        {
            var rt = ts.InserimentoCertificatoDiEsenzione(Medico, Titolare, "01-03-2026", "28-02-2027", "3331234567", "anna@example.org", Assistito, false, "E02");
            Assert.Equal(SistemaTSStub.Ok, rt.esito);
            return rt.protocolloTransazione;
        }

        [Fact]
        public void Esenzione_InsertedCertificate_IsListedForThePatient()
        {
            var ts = NewEsenzione();
            string protocollo = InserisciEsenzione(ts);
            // The PIN and the patient travel RSA-encrypted; the stand-in reads them with its key.
            Assert.Equal("1234", stub.LastPin);
            Assert.Equal("utente", stub.LastUser);

            var elenco = ts.ElencoCertificatiDiEsenzione(Medico, Titolare, "01-01-2026", "31-12-2026");
            var ct = Assert.Single(elenco.listaCertificatiEsenzione);
            Assert.Equal(new[] { Assistito, protocollo, "E02", "VALIDO" }, new[] { ct.cfAssistito, ct.protocolloTransazione, ct.causale, ct.stato });
        }

        [Fact]
        public void Esenzione_Revoke_EndsTheCertificate()
        {
            var ts = NewEsenzione();
            string protocollo = InserisciEsenzione(ts);

            var rt = ts.RevocaCertificatoDiEsenzione(Medico, Titolare, "30-06-2026", "", Assistito, protocollo, "Reddito superiore");

            Assert.Equal(SistemaTSStub.Ok, rt.esito);
            var ct = stub.Certificati.Single();
            Assert.Equal(new[] { "REVOCATO", "30-06-2026", "Reddito superiore" }, new[] { ct.Stato, ct.Al, ct.Motivo });
        }

        [Fact]
        public void Esenzione_Cancel_RemovesTheCertificate_OnlyOnce()
        {
            var ts = NewEsenzione();
            string protocollo = InserisciEsenzione(ts);

            Assert.Equal(SistemaTSStub.Ok, ts.AnnullaCertificatoDiEsenzione(Medico, Titolare, Assistito, protocollo).esito);
            Assert.Empty(ts.ElencoCertificatiDiEsenzione(Medico, Titolare, "01-01-2026", "31-12-2027").listaCertificatiEsenzione);
            Assert.Equal(SistemaTSStub.NotFound, ts.AnnullaCertificatoDiEsenzione(Medico, Titolare, Assistito, protocollo).esito);
        }

        [Fact]
        public void Esenzione_PasswordEqualToTheDoctorsFiscalCode_IsRefusedBeforeTheCall()
        {
            var ts = new Esenzione("utente", Medico, "1234", null);
            var ex = Assert.Throws<Exception>(() => ts.ElencoCertificatiDiEsenzione(Medico, Titolare, "01-01-2026", "31-12-2026"));
            Assert.Contains("Password non può essere uguale", ex.Message);
            Assert.Null(stub.LastUser);
        }

        [Fact]
        public void Guarigione_InsertListCancel()
        {
            var ts = new Guarigione("utente", "segreta", "1234", null);
            var ins = ts.InserimentoCertificatoDiGuarigione(Medico, Titolare, "10-01-2026", "09-07-2026", "", "anna@example.org", "05-01-2026", Assistito, false);
            Assert.Equal(SistemaTSStub.Ok, ins.esito);
            Assert.Contains(ins.protocolloTransazione, Encoding.ASCII.GetString(ins.pdfCertificato));

            var ct = Assert.Single(ts.ElencoCertificatiDiGuarigione(Medico, Titolare, "01-01-2026", "31-01-2026").listaCertificatiGuarigione);
            Assert.Equal(new[] { Assistito, "05-01-2026", ins.protocolloTransazione }, new[] { ct.cfAssistito, ct.dataOraPrimoTestPositivo, ct.protocolloTransazione });

            Assert.Equal(SistemaTSStub.Ok, ts.AnnullaCertificatoDiGuarigione(Medico, Titolare, Assistito, ins.protocolloTransazione).esito);
            Assert.Empty(ts.ElencoCertificatiDiGuarigione(Medico, Titolare, "01-01-2026", "31-01-2026").listaCertificatiGuarigione);
        }

        [Fact]
        public void Guarigione_TrashPasswordAfterASecurityError_StopsLaterCalls()
        {
            var ts = new Guarigione("utente", "SSCPassword", "1234", null);
            Assert.Throws<Exception>(() => ts.ElencoCertificatiDiGuarigione(Medico, Titolare, "01-01-2026", "31-01-2026"));
            Assert.Null(stub.LastUser);
        }

        // A fault that is no security error (here the service unreachable) reaches the caller as it is,
        // so the window shows it and keeps the password.
        [Fact]
        public void Esenzione_UnreachableService_ReachesTheCallerAsItIs()
        {
            ManagerProxy.getInstance().PropertiesManager.setResourceForNation("SistemaTS_Esenzione", "SistemaTS_Esenzione_ElencoCG", "http://127.0.0.1:9/ElencoCG");
            Assert.IsType<WebException>(Record.Exception(() => NewEsenzione().ElencoCertificatiDiEsenzione(Medico, Titolare, "01-01-2026", "31-12-2026")));
        }

        // 069 "Condividi": the recovery certificate goes by mail to the patient, sent from the configured
        // address in the name of the doctor, to the mail server of the settings.
        [Fact]
        public void Guarigione_SharedCertificate_IsMailedInTheDoctorsName()
        {
            using (var smtp = new SmtpServer.SmtpServerStub(0))
            {
                using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza"))
                {
                    key.SetValue("smtpMailServer", "127.0.0.1");
                    key.SetValue("smtpMailFrom", "studio@medico.example");
                }
                ManagerProxy.getInstance().PropertiesManager.setResourceForNation("", "smtpMailServerPort", smtp.Port.ToString());
                var medico = new Beans.User { CodiceFiscale = Medico, Qualifica = "Dott.", Nome = "Mario", Cognome = "Rossi" };
                var paziente = new Beans.Paziente { CodiceFiscale = Assistito, CFTitolare = Titolare };

                using (var form = new SistemaTS_Guarigione.frmCertificati("utente", "segreta", medico, paziente, "1234", null))
                {
                    // The send asks for SSL: the stand-in's own certificate is trusted (as README's cert-sync
                    // does), after the form's client has set its own check.
                    ServicePointManager.ServerCertificateValidationCallback = (s, c, chain, e) => c.GetCertHashString() == new System.Security.Cryptography.X509Certificates.X509Certificate2(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SmtpServer.cer")).GetCertHashString();
                    Assert.Equal(0, form.SendMail("anna@example.org", "Certificato di Guarigione", "In allegato il certificato", Medico, ""));
                }

                Assert.True(smtp.Messages.TryDequeue(out SmtpServer.SmtpServerStub.Message sent));
                Assert.Equal("studio@medico.example", sent.From);
                Assert.True(sent.Secure);
                Assert.Equal(new[] { "anna@example.org" }, sent.To);
                Assert.Contains("Dott. Mario Rossi per conto di", sent.Data);
            }
        }

        [Fact]
        public void Esenzione_AddDialog_ConfirmsOnlyWithAPastStartDate()
        {
            using (var add = new SistemaTS_Esenzione.gui.frmAdd())
            {
                add.Show();
                var conferma = (System.Windows.Forms.Button)add.Controls.Find("btnConferma", true).Single();
                add.cmbCausale.SelectedIndex = 0;
                add.Controls.Find("txtReddito", true).Single().Text = "25000";
                // The start date is still today: refused (with a warning box, dismissed below).
                var timer = new System.Windows.Forms.Timer { Interval = 500 };
                timer.Tick += (s, e) => { foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList()) if (f != add) f.Close(); };
                timer.Start();
                conferma.PerformClick();
                timer.Stop();
                Assert.Equal(System.Windows.Forms.DialogResult.None, add.DialogResult);

                ((System.Windows.Forms.DateTimePicker)add.Controls.Find("dttImp", true).Single()).Value = DateTime.Now.AddMonths(-1);
                conferma.PerformClick();
                Assert.Equal(System.Windows.Forms.DialogResult.OK, add.DialogResult);
            }
        }

        [Fact]
        public void Esenzione_AddDialog_LabelsTheIncomeAndPathologyBoxes()
        {
            using (var add = new SistemaTS_Esenzione.gui.frmAdd())
            {
                foreach (var field in new[] { new[] { "txtReddito", "Reddito" }, new[] { "txtPatologia", "Patologia" } })
                {
                    var box = add.Controls.Find(field[0], true).Single();
                    // the label on the box's row, to its left, as the user reads it
                    var label = box.Parent.Controls.OfType<System.Windows.Forms.Label>().Single(l => l.Left < box.Left && Math.Abs(l.Top - box.Top) < box.Height);
                    Assert.Equal(field[1], label.Text);
                }
            }
        }

        [Fact]
        public void SistemaTS_MenuItems_NameTheEntryMethods()
        {
            Assert.Equal("COVID-19->Invio Test Rapidi per emergenza COVID-19#SendTestRapidiCOVID|COVID-19->Certificati di guarigione#SendCertificatoGuarigione|COVID-19->Certificati di esenzione#SendCertificatoEsenzione",
                new global::SistemaTS.SistemaTS().GetMenuItems());
        }

        [Fact]
        public void SistemaTS_ExecFunc_RefusesAnUnknownRole_AndIgnoresAnUnknownFunction()
        {
            var com = new global::SistemaTS.SistemaTS();
            Assert.Throws<Exception>(() => com.ExecFunc("", "Z", "", "", "", "SendCertificatoEsenzione", ""));
            Assert.Equal(-1, com.ExecFunc("", "T", "", "", "", "GetCovidDGC", ""));
        }

        // The host may start in another folder (HostCom from the repository root): the certificate
        // windows' libraries are found in the component's folder, where they are loaded from.
        [Fact]
        public void SistemaTS_ExecFunc_FindsTheCertificateLibraries_FromAnotherWorkingDirectory()
        {
            string cwd = Environment.CurrentDirectory;
            var timer = new System.Windows.Forms.Timer { Interval = 500 };
            timer.Tick += (s, e) => { foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList()) f.Close(); };
            try
            {
                Environment.CurrentDirectory = System.IO.Path.GetTempPath();
                timer.Start();
                var com = new global::SistemaTS.SistemaTS();
                // No patient: each window's launcher only warns (the box is closed by the timer).
                Assert.Equal(-1, com.ExecFunc("", "T", "", "", "", "SendCertificatoGuarigione", ""));
                Assert.Equal(-1, com.ExecFunc("", "T", "", "", "", "SendCertificatoEsenzione", ""));
            }
            finally
            {
                timer.Stop();
                Environment.CurrentDirectory = cwd;
            }
        }
    }
}
