using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using DematServer;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Contract;
using Eu.Teltaza.MilleDemat.InvioDematServiceReference;
using Microsoft.Win32;
using Xunit;

namespace Demat.Tests
{
    public class NorlebexTests
    {
        private const string Doctor = "VRDMRA70A01H501Z";

        // NORLEBEX as 137 loads it, at the address of the host's DEMAT_NORLEBEX_URL, the doctor logged
        // in by PelleRa with the local certificate: a prescription the service holds is viewed
        // (state 3, inserted) and cancelled through Main.
        [Fact]
        public void Main_CancelsAtRegionalService()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Path.Combine(bin, "CertificatiLocali"));
            Directory.CreateDirectory(Path.Combine(bin, "Fse"));
            File.Copy(Path.Combine(bin, "norlebex.p12"), Path.Combine(bin, @"CertificatiLocali\" + Doctor + ".p12"), true);
            File.WriteAllText(Path.Combine(bin, @"CertificatiLocali\" + Doctor + ".pin"), "prova");
            string prefix = TorlatixTests.FreePrefix();
            using (new DematStub(prefix, true))
            using (RegistryKey fse = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\Fse"))
            using (RegistryKey url = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DaldeVel\TalvaZo_Desktop"))
            {
                fse.SetValue("usaCertificatiLocali", "SI");
                url.SetValue("DEMAT_NORLEBEX_URL", prefix);
                var sent = new demInvioPrescritto { Url = prefix }.invioPrescritto(new InvioPrescrittoRichiesta
                {
                    cfMedico1 = Doctor, codiceAss = "PZNPZN80A01H501X", codRegione = "030",
                    ElencoDettagliPrescrizioni = new[] { new dettaglioPrescrizioneType { codProdPrest = "89.7", quantita = "1" } },
                });
                var assembly = Assembly.LoadFrom(Path.Combine(bin, "DEMAT_NORLEBEX.dll"));
                var gate = (IDemat)Activator.CreateInstance(assembly.GetType("Elvetia.NORVATEC.Gate.DEMAT_NORLEBEX"));
                gate.Init("NORLEBEX", new Dictionary<string, object> { { "CARDDATAXML", "<CardData><SerialNumber>1</SerialNumber><Pin>70726f7661</Pin></CardData>" } });
                var preview = new Dictionary<string, string> { { "CfMedico", Doctor }, { "NRE", sent.nre }, { "CeAsl", "101" } };
                string view = ((Eu.Teltaza.MilleDemat.DEMAT_BASE)gate).DematVisualization(Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.EncodeToParamsXml(preview), null, prefix);
                Assert.Contains(Environment.NewLine + "3\r\nSignificato", view);

                var response = gate.Main(new PrescriptionDemat
                {
                    PrescriptionMetadata = new PrescriptionMetadata
                    {
                        IsCancellation = true,
                        NreForCancellation = sent.nre,
                        RegionalParameters = new Dictionary<string, string>
                        {
                            { "PublImpegnativa", Convert.ToBase64String(Encoding.UTF8.GetBytes("<ricetta><cfMedico>" + Doctor + "</cfMedico><nre>" + sent.nre + "</nre></ricetta>")) },
                        },
                    },
                    Actors = new Actors { UtenteCorrente = new Practitioner { CodiceFiscale = Doctor, CodiceAsl = "101" } },
                });
                Assert.Equal(PrescriptionStatus.DELETED, response.ResponseMetadata.Status);
                url.DeleteValue("DEMAT_NORLEBEX_URL");
            }
        }

        // No card file for the doctor and no card in the session: the card of the regional parameter signs the cancellation.
        [Fact]
        public void Main_TakesTheCardOfTheRegionalParameterWhenTheDoctorHasNoCardFile()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Path.Combine(bin, "CertificatiLocali"));
            Directory.CreateDirectory(Path.Combine(bin, "Fse"));
            File.Copy(Path.Combine(bin, "norlebex.p12"), Path.Combine(bin, @"CertificatiLocali\" + Doctor + ".p12"), true);
            File.WriteAllText(Path.Combine(bin, @"CertificatiLocali\" + Doctor + ".pin"), "prova");
            string prefix = TorlatixTests.FreePrefix();
            using (new DematStub(prefix, true))
            using (RegistryKey fse = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\Fse"))
            using (RegistryKey url = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\DaldeVel\TalvaZo_Desktop"))
            {
                fse.SetValue("usaCertificatiLocali", "SI");
                url.SetValue("DEMAT_NORLEBEX_URL", prefix);
                var sent = new demInvioPrescritto { Url = prefix }.invioPrescritto(new InvioPrescrittoRichiesta
                {
                    cfMedico1 = Doctor, codiceAss = "PZNPZN80A01H501X", codRegione = "030",
                    ElencoDettagliPrescrizioni = new[] { new dettaglioPrescrizioneType { codProdPrest = "89.7", quantita = "1" } },
                });
                var gate = (IDemat)Activator.CreateInstance(Assembly.LoadFrom(Path.Combine(bin, "DEMAT_NORLEBEX.dll")).GetType("Elvetia.NORVATEC.Gate.DEMAT_NORLEBEX"));
                gate.Init("NORLEBEX", new Dictionary<string, object>());

                var response = gate.Main(new PrescriptionDemat
                {
                    PrescriptionMetadata = new PrescriptionMetadata
                    {
                        IsCancellation = true,
                        NreForCancellation = sent.nre,
                        RegionalParameters = new Dictionary<string, string>
                        {
                            { "PublImpegnativa", Convert.ToBase64String(Encoding.UTF8.GetBytes("<ricetta><cfMedico>" + Doctor + "</cfMedico><nre>" + sent.nre + "</nre></ricetta>")) },
                            { "CODICETESSERA", "<CardData><SerialNumber>1</SerialNumber><Pin>prova</Pin></CardData>" },
                        },
                    },
                    Actors = new Actors { UtenteCorrente = new Practitioner { CodiceFiscale = Doctor, CodiceAsl = "101" } },
                });
                url.DeleteValue("DEMAT_NORLEBEX_URL");
                Assert.Equal(PrescriptionStatus.DELETED, response.ResponseMetadata.Status);
            }
        }
    }
}
