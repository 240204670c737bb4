using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Xml;
using Beans;
using Microsoft.Win32;
using Xunit;

namespace TherapyPlans.Tests
{
    /// <summary>
    /// 057 PianiTerapeutici_NORLEBEX as PianiTerapeuticiCom calls it: it logs in through 122 PelleRa.Main with the
    /// doctor's local certificate and talks to the stand-in plan services (started, with the settings, by TherapyPlansTests).
    /// </summary>
    public class NorlebexTests
    {
        private static readonly User Medico = new User { IdMw = new IdMwUser("PTTEST1"), CodiceFiscale = "VRDMRA70A01H501Z", CodiceRegione = "060", CodiceAsl = "101" };
        private static readonly Paziente Assistito = new Paziente { CodiceFiscale = "NRELCU80A41H501Y" };

        static NorlebexTests()
        {
            RuntimeHelpers.RunClassConstructor(typeof(TherapyPlansTests).TypeHandle);
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Path.Combine(bin, "CertificatiLocali"));
            Directory.CreateDirectory(Path.Combine(bin, "SOGEI", "norlebex"));
            using (RegistryKey fse = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\Fse"))
                fse.SetValue("usaCertificatiLocali", "SI");
            File.Copy(Path.Combine(bin, @"cert/BZ/sapbz.sabes.pfx"), Path.Combine(bin, @"CertificatiLocali\" + Medico.CodiceFiscale + ".p12"), true);
            File.WriteAllText(Path.Combine(bin, @"CertificatiLocali\" + Medico.CodiceFiscale + ".pin"), "prova");
            File.Copy(Path.Combine(bin, "doge.cer"), Path.Combine(bin, @"SOGEI\norlebex\mmgclient.cer"), true);
            Directory.CreateDirectory("Fse");
        }

        private static XmlDocument Root()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<ElencoPianiTerapeutici />");
            return doc;
        }

        // Jobs 1-2: send a plan, view it and cancel it; a second cancel is refused by the service.
        [Fact]
        public void Norlebex_SendsShowsAndCancelsAPlan()
        {
            var plugin = new PianiTerapeutici_NORLEBEX.PianiTerapeutici_NORLEBEX();
            string farmaco = Guid.NewGuid().ToString("N");
            XmlDocument sent = plugin.InviaPiano(Root(), Medico, Assistito, "AB12", "", "V", "<PianoTerapeutico><cfAssistito>" + Assistito.CodiceFiscale + "</cfAssistito><farmaco>" + farmaco + "</farmaco></PianoTerapeutico>", "<DatiAggiuntivi />", out bool lockCredenziali);
            string protocollo = sent.SelectSingleNode("/ElencoPianiTerapeutici/numProtocollo").InnerText;

            XmlDocument view = plugin.VisualizzaPT(Root(), Medico, Assistito, protocollo, out lockCredenziali);
            XmlDocument first = plugin.AnnullaPT(Root(), Medico, Assistito, protocollo, out lockCredenziali);
            XmlDocument again = plugin.AnnullaPT(Root(), Medico, Assistito, protocollo, out lockCredenziali);

            Assert.Contains(farmaco, System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(view.SelectSingleNode("//xmlPianoTerapeutico").InnerText)));
            Assert.Equal("Piano " + protocollo + " annullato", first.SelectSingleNode("//Comunicazione/messaggio").InnerText);
            Assert.Equal("0003", again.SelectSingleNode("//ElencoErrori/ErroreSac/codEsito").InnerText);
            Assert.Throws<NotSupportedException>(() => plugin.InterrompiPT(Root(), Medico, Assistito, protocollo, out lockCredenziali));
        }
    }
}
