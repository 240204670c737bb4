using System;
using System.IO;
using System.Linq;
using System.Xml;
using Beans;
using DAO.Millewin;
using Microsoft.Win32;
using MilleBridge;
using PianiTerapeuticiServer;
using Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TherapyPlans.Tests
{
    /// <summary>
    /// The regional therapy-plan plug-ins as PianiTerapeuticiCom (030) calls them, against the
    /// stand-in plan services. The settings they read (service addresses, database DSN) go into a
    /// registry of this test run only.
    /// </summary>
    public class TherapyPlansTests
    {
        private const string Url = "http://127.0.0.1:18931/";
        private static readonly PianiTerapeuticiStub Server;
        private static readonly User Medico = new User { IdMw = new IdMwUser("PTTEST1"), CodiceFiscale = "VRDMRA70A01H501Z", CodiceRegione = "090", CodiceAsl = "101" };
        private static readonly Paziente Assistito = new Paziente { CodiceFiscale = "NRELCU80A41H501Y" };

        static TherapyPlansTests()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "therapyplans-tests-" + Guid.NewGuid().ToString("N")));
            using (RegistryKey dsn = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\pt_tests"))
            {
                dsn.SetValue("Driver", "PostgreSQL Unicode");
                dsn.SetValue("Servername", "127.0.0.1");
                dsn.SetValue("Port", "5432");
                dsn.SetValue("Database", "millewin");
                dsn.SetValue("Username", "millewin");
                dsn.SetValue("Password", "millewin");
            }
            using (RegistryKey db = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Database"))
                db.SetValue("Connectstring", "DSN=pt_tests");
            using (RegistryKey gate = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\mw_gate"))
            {
                gate.SetValue("PT_invia", Url + "trasmissionePianoTerapeuticoAifa");
                gate.SetValue("PT_elenco", Url + "elencoProtocolliPianiTerapeutici");
                gate.SetValue("PT_visualizza", Url + "visualizzazionePianoTerapeuticoAifa");
                gate.SetValue("PT_annulla", Url + "annullamentoPianoTerapeuticoAifa");
                gate.SetValue("CREDENZIALI_sogei_attiva_criptazione", "no");
                gate.SetValue("CREDENZIALI_sogei_attiva_criptazione_in_lettura", "no");
            }
            using (RegistryKey evralia = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\mw_gate\X1V1_EVRALIA"))
            {
                evralia.SetValue("client_certificate_sap", "sapbz.sabes.pfx");
                evralia.SetValue("client_certificate_password_sap", "prova");
            }
            Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SOGEI"));
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

            EncryptedCredentialsWrapper.SetCredenziali("sogei", true, string.Empty, Medico, new Credenziali { Username = "verdi", Password = "segreta", Pincode = "1234" });
            using (var storage = new MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn("pt_tests")))
            {
                storage.SetUserOpzioni("PTTEST1", "verdi.bz", "EVRALIA_uid_1");
                storage.SetUserOpzioni("PTTEST1", "segr", "EVRALIA_pwd_1");
                storage.SetUserOpzioni("PTTEST1", "eta", "EVRALIA_pwd_2");
            }
            Server = new PianiTerapeuticiStub(Url);
            // Under Mono the first SOAP call hands the configuration to System.Web, which no longer
            // reads this assembly's .config: the provider list (Npgsql) is read before that.
            System.Data.Common.DbProviderFactories.GetFactory("Npgsql");
        }

        private static XmlDocument Root()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<ElencoPianiTerapeutici />");
            return doc;
        }

        private static string Plan => "<PianoTerapeutico><cfAssistito>" + Assistito.CodiceFiscale + "</cfAssistito><farmaco>" + Guid.NewGuid().ToString("N") + "</farmaco></PianoTerapeutico>";

        private static string Send(dynamic plugin, string tipoPiano, string plan)
        {
            bool lockCredenziali;
            XmlDocument sent = plugin.InviaPiano(Root(), Medico, Assistito, tipoPiano, "", "V", plan, "<DatiAggiuntivi />", out lockCredenziali);
            return sent.SelectSingleNode("/ElencoPianiTerapeutici/numProtocollo").InnerText;
        }

        [Fact]
        public void Melsarix_SendsAPlanAndListsIt()
        {
            var plugin = new PianiTerapeutici_MELSARIX.PTServiceManager();
            string protocollo = Send(plugin, "AB12", Plan);

            XmlDocument list = plugin.ElencoPT(Root(), Medico, Assistito, "AB12", "T", null, null, out bool lockCredenziali);

            XmlNode piano = list.SelectSingleNode("//ElencoProtocolli/PianoTerapeutico[numProtocollo='" + protocollo + "']");
            Assert.Equal("ATTIVO", piano["stato"].InnerText);
            Assert.Equal("AB12", piano["argomento"].InnerText);
            Assert.False(lockCredenziali);
        }

        [Fact]
        public void Melsarix_ShowsTheSentPlan()
        {
            var plugin = new PianiTerapeutici_MELSARIX.PTServiceManager();
            string plan = Plan;
            string protocollo = Send(plugin, "AB12", plan);

            XmlDocument view = plugin.VisualizzaPT(Root(), Medico, Assistito, protocollo, out bool lockCredenziali);

            Assert.Contains(plan, System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(view.SelectSingleNode("//xmlPianoTerapeutico").InnerText)));
        }

        [Fact]
        public void Melsarix_CancelsAPlanOnceAndInterruptsAnother()
        {
            var plugin = new PianiTerapeutici_MELSARIX.PTServiceManager();
            string annullato = Send(plugin, "AB12", Plan), interrotto = Send(plugin, "AB12", Plan);

            XmlDocument first = plugin.AnnullaPT(Root(), Medico, Assistito, annullato, out bool lockCredenziali);
            XmlDocument again = plugin.AnnullaPT(Root(), Medico, Assistito, annullato, out lockCredenziali);
            XmlDocument stop = plugin.InterrompiPT(Root(), Medico, Assistito, interrotto, out lockCredenziali);

            Assert.Equal("Piano " + annullato + " annullato", first.SelectSingleNode("//Comunicazione/messaggio").InnerText);
            Assert.Equal("0003", again.SelectSingleNode("//ElencoErrori/ErroreSac/codEsito").InnerText);
            Assert.Equal("Piano " + interrotto + " interrotto", stop.SelectSingleNode("//Comunicazione/messaggio").InnerText);
        }

        [Fact]
        public void Evralia_SendsAndShowsAPlanThroughMtom()
        {
            var plugin = new PianiTerapeutici_EVRALIA.PianiTerapeutici_EVRALIA();
            string plan = Plan;
            string protocollo = Send(plugin, "AB12", plan);

            XmlDocument view = plugin.VisualizzaPT(Root(), Medico, Assistito, protocollo, out bool lockCredenziali);

            Assert.Equal("verdi.bz", Server.LastUser);
            Assert.Contains(plan, System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(view.SelectSingleNode("//xmlPianoTerapeutico").InnerText)));
        }

        [Fact]
        public void Galvevia_SendsANota97FormListsShowsRefusesToInterruptAndCancelsIt()
        {
            var plugin = new PianiTerapeutici_Galvevia.PianiTerapeutici_Galvevia();
            string nota97 = "<PianoTerapeuticoNota97><schedaValutazioneNota97><cfAssistito>" + Assistito.CodiceFiscale + "</cfAssistito>" +
                            "<fattRischioEmorr>1|4</fattRischioEmorr><specifNaoDoac>APIXABAN</specifNaoDoac></schedaValutazioneNota97></PianoTerapeuticoNota97>";
            string protocollo = Send(plugin, "97", nota97);

            XmlDocument list = plugin.ElencoPT(Root(), Medico, Assistito, "97", "T", null, null, out bool lockCredenziali);
            XmlDocument view = plugin.VisualizzaPT(Root(), Medico, Assistito, protocollo, out lockCredenziali);
            // The regional service has no interruption: refused, and the plan stays active for the cancellation.
            XmlDocument stop = plugin.InterrompiPT(Root(), Medico, Assistito, protocollo, out lockCredenziali);
            plugin.AnnullaPT(Root(), Medico, Assistito, protocollo, out lockCredenziali);

            Assert.Contains("interruzione", stop.SelectSingleNode("/ElencoPianiTerapeutici/ElencoErrori/ErroreSac/esito").InnerText);
            Assert.Equal("FANV", list.SelectSingleNode("//PianoTerapeutico[numProtocollo='" + protocollo + "']/argomento").InnerText);
            Assert.Equal("APIXABAN", view.SelectSingleNode("//PianoTerapeutico/specifNaoDoac").InnerText);
            Assert.Equal("[\"1\",\"4\"]", view.SelectSingleNode("//PianoTerapeutico/fattRischioEmorr").InnerText);
            var again = Assert.Throws<Exception>(() => plugin.AnnullaPT(Root(), Medico, Assistito, protocollo, out lockCredenziali));
            Assert.Contains("non attivo", again.Message);
        }

        // 119: send, list, view and cancel a plan through PridaLix's SIST events on the host bus (stand-in).
        [Fact]
        public void Telbelia_SendsListsShowsAndCancelsAPlan()
        {
            using (RegistryKey gate = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\mw_gate"))
                gate.SetValue("SIST_self_signed_certificate", "1");
            using (new HostBus.HostBusStub("http://127.0.0.1:10101/"))
            {
                var medico = new User { IdMw = new IdMwUser("PTTEST1"), CodiceFiscale = "VRDMRA70A01H501Z", CodiceRegionale = "123456", CodiceRegione = "160", CodiceAsl = "114" };
                var plugin = new PianiTerapeutici_TELBELIA.PianiTerapeutici_TELBELIA();
                string plan = Plan;
                XmlDocument sent = plugin.InviaPiano(Root(), medico, Assistito, "AB12", "", "V", plan, "", out bool lockCredenziali);
                string protocollo = sent.SelectSingleNode("/ElencoPianiTerapeutici/numProtocollo").InnerText;

                XmlDocument list = plugin.ElencoPT(Root(), medico, Assistito, "AB12", "T", DateTime.Today, DateTime.Today, out lockCredenziali);
                XmlDocument view = plugin.VisualizzaPT(Root(), medico, Assistito, protocollo, out lockCredenziali);
                plugin.AnnullaPT(Root(), medico, Assistito, protocollo, out lockCredenziali);
                XmlDocument again = plugin.AnnullaPT(Root(), medico, Assistito, protocollo, out lockCredenziali);

                Assert.NotNull(list.SelectSingleNode("//PianoTerapeutico[numProtocollo='" + protocollo + "']"));
                Assert.Contains(plan, System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(view.SelectSingleNode("//xmlPianoTerapeutico").InnerText)));
                Assert.Equal("0003", again.SelectSingleNode("//ElencoErrori/ErroreSac/codEsito").InnerText);
            }
        }

        // 108: the Veneto plug-in sends and cancels a plan, signed in by a SAML assertion of the Veneto identity provider (DOGE stand-in).
        // (List and view encrypt with the certificate embedded in 009's resources, which the repository lacks.)
        [Fact]
        public void Veneto_SendsAndCancelsAPlan()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            foreach (var project in new[] { "0", "DOGE" })
            {
                Directory.CreateDirectory(Path.Combine(bin, @"NORVATEC\" + project));
                File.WriteAllText(Path.Combine(bin, @"NORVATEC\" + project, "_aut.tmp"), "00"); // no client certificate: plain HTTP
            }
            File.Copy(Path.Combine(bin, "doge.cer"), Path.Combine(bin, @"SOGEI\Veneto_CF_Demat_No_SSN.cer"), true);
            using (var idp = new DogeServer.DogeStub("http://127.0.0.1:18932/"))
            {
                using (RegistryKey saml = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\mw_gate\0"))
                {
                    saml.SetValue("use_saml_auth", "1");
                    saml.SetValue("url", idp.BaseUrl + "idp");
                    saml.SetValue("security_url", idp.BaseUrl + "idp");
                    saml.SetValue("cert_file", "doge.cer");
                }
                EncryptedCredentialsWrapper.SetCredenziali("VENETO", false, string.Empty, Medico, new Credenziali { Username = "verdi.ve", Password = "segreta" });
                var plugin = new PianiTerapeutici_VENETO.PianiTerapeutici_VENETO();
                string protocollo = Send(plugin, "AB12", Plan);
                Assert.Equal(Medico.CodiceFiscale, Server.LastUser);

                XmlDocument cancel = plugin.AnnullaPT(Root(), Medico, Assistito, protocollo, out bool lockCredenziali);
                XmlDocument again = plugin.AnnullaPT(Root(), Medico, Assistito, protocollo, out lockCredenziali);

                Assert.Null(cancel.SelectSingleNode("//ElencoErrori"));
                Assert.Contains("non attivo", again.SelectSingleNode("//ElencoErrori/ErroreSac/esito").InnerText);
            }
        }

        // 032 job 2: the plan's unique code takes the doctor's next counter, kept even when the send to SOLE fails.
        [Fact]
        public void Sole_SendConsumesTheNextPlanCounterEvenWhenItFails()
        {
            using (var storage = new MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn("pt_tests")))
                storage.SetUserOpzioni("PTTEST1", "0041", "SOLE_PT_progressivo");

            Assert.ThrowsAny<Exception>(() => new PianiTerapeutici_SOLE.PianiTerapeutici_SOLE().InviaPiano(Root(), Medico, Assistito, "AB12", "", "V", Plan, "<DatiAggiuntivi />", out bool lockCredenziali));

            using (var storage = new MilleDbStorage(GenericUtils.GetParamsFromMillePs_dsn("pt_tests")))
                Assert.Equal("0042", storage.GetGenericUserOpzioni("PTTEST1", " opzione = 'SOLE_PT_progressivo'").Single().valore);
        }

        [Fact]
        public void ElencoPtRules_GiveOneElementPerFieldOfEachPlan()
        {
            var ricevuta = new PianiTerapeutici_MELSARIX.ElencoProtocolliPTReference.ElencoProtocolliPianiTerapeuticiRicevuta
            {
                listaProtocolliPT = new[] { new PianiTerapeutici_MELSARIX.ElencoProtocolliPTReference.listaProtocolliPTType { numProtocollo = "P1", stato = null } },
                elencoErrori = new PianiTerapeutici_MELSARIX.ElencoProtocolliPTReference.erroreType[0],
            };

            XmlDocument doc = PianiTerapeuticiCom.PianiTerapeutici.ElencoPT_Melsarix_Rules(Root(), ricevuta);

            Assert.Equal("P1", doc.SelectSingleNode("//PianoTerapeutico/numProtocollo").InnerText);
            Assert.Equal(string.Empty, doc.SelectSingleNode("//PianoTerapeutico/stato").InnerText);
            Assert.Null(doc.SelectSingleNode("//ElencoErrori"));
        }

        [Fact]
        public void EncodeBase64_RoundTripsThroughDecodeBase64ToFile()
        {
            var com = new PianiTerapeuticiCom.PianiTerapeutici();
            string file = Path.GetTempFileName();

            com.DecodeBase64ToFile(com.EncodeBase64("piano è"), file);

            Assert.Equal("piano è", File.ReadAllText(file));
        }

        [Fact]
        public void ElencoPT_AsksForThePeriodBeforeAnyLookup()
        {
            string xml = new PianiTerapeuticiCom.PianiTerapeutici().ElencoPT("NESSUNO", "NESSUNO", "97", "P", DateTime.Today, null);

            Assert.Equal("<ElencoPianiTerapeutici><ElencoErrori><Errore>Indicare il periodo in cui ricercare i piani terapeutici</Errore></ElencoErrori></ElencoPianiTerapeutici>", xml);
        }
    }
}
