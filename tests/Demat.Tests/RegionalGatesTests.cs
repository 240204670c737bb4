using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using DematServer;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Contract;
using Elvetia.NORVATEC.Gate.InvioDematServiceReference;
using Microsoft.Win32;
using Xunit;

namespace Demat.Tests
{
    public class RegionalGatesTests
    {
        private const string Doctor = "RSSMRA70A01H501U";

        // A gate as 137's client loads it: DEMAT_<REGION>.dll from the program's folder, the type by name, as IDemat.
        private static IDemat LoadGate(string region, out Assembly assembly, Dictionary<string, object> session = null)
        {
            assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DEMAT_" + region + ".dll"));
            var gate = (IDemat)Activator.CreateInstance(assembly.GetType("Elvetia.NORVATEC.Gate.DEMAT_" + region));
            gate.Init(region, session ?? new Dictionary<string, object>());
            return gate;
        }

        // The gate's addresses, as the host's configuration gives them.
        private static void SetSetting(Assembly gate, string name, string value)
        {
            var settings = (ApplicationSettingsBase)gate.GetType("Elvetia.NORVATEC.Gate.Properties.Settings").GetProperty("Default").GetValue(null);
            settings[name] = value;
        }

        private static PrescriptionDemat Cancellation(string nre, string publImpegnativa = "<Publ_Impegnativa/>") => new PrescriptionDemat
        {
            PrescriptionMetadata = new PrescriptionMetadata
            {
                IsCancellation = true,
                NreForCancellation = nre,
                RegionalParameters = new Dictionary<string, string>
                {
                    { "PublImpegnativa", Convert.ToBase64String(Encoding.UTF8.GetBytes(publImpegnativa)) },
                    { "CertificatoDemat", TorlatixTests.DematCertificate() },
                },
            },
            Actors = new Actors
            {
                IntestatarioRicetta = new Practitioner { CodiceFiscale = Doctor },
                UtenteCorrente = new Practitioner { CodiceFiscale = Doctor, CodiceRegionale = "160", CodiceAsl = "114", CodiceRegione = "080" },
                CredenzialiPerDemat = new Credentials { Username = "medico", Password = "secret", Pincode = "1234" },
            },
        };

        // EVRALIA: a prescription sent with the region's send client is viewed, then cancelled
        // through Main at the region's addresses; the view then shows it cancelled (state 4).
        [Fact]
        public void Evralia_SendViewCancel()
        {
            string prefix = TorlatixTests.FreePrefix();
            using (new DematStub(prefix))
            {
                Assembly assembly;
                var gate = LoadGate("EVRALIA", out assembly);
                SetSetting(assembly, "DEMAT_EVRALIA_AnnullaDematServiceRefernce_demAnnullaPrescritto", prefix);
                SetSetting(assembly, "DEMAT_EVRALIA_VisualizzaDematServiceReference_demVisualizzaPrescritto", prefix);
                SetSetting(typeof(InvioPrescrittoService).Assembly, "DEMAT_EVRALIA_InvioDematServiceReference_InvioPrescrittoService", prefix);
                var sent = new InvioPrescrittoService().invioPrescritto(new InvioPrescrittoRichiesta
                {
                    cfMedico1 = Doctor, codiceAss = "PZNPZN80A01H501X", codRegione = "080",
                    ElencoDettagliPrescrizioni = new[] { new dettaglioPrescrizioneType { codProdPrest = "89.7", quantita = "1" } },
                });
                Assert.Equal("0000", sent.codEsitoInserimento);
                var cert = new X509Certificate2(Convert.FromBase64String(TorlatixTests.DematCertificate()));
                var cred = new Credentials { Username = "medico", Password = "secret", Pincode = "1234" };
                Func<string> view = () => (string)gate.GetType().GetMethod("CallVisualizationService").Invoke(gate, new object[] { sent.nre, cred, Doctor, cert });
                Assert.EndsWith("3", view());

                var response = gate.Main(Cancellation(sent.nre));

                Assert.Equal(PrescriptionStatus.DELETED, response.ResponseMetadata.Status);
                Assert.EndsWith("4", view());
            }
        }
    
        // TELBELIA: a prescription registered on SIST as the sender (169) does it is cancelled through the regional
        // SIST component the host hands in (PridaLix, here on the host bus stand-in); cancelling it there deletes
        // the row. (A refused cancellation asks the doctor whether to retry, a modal question.)
        [Fact]
        public void Telbelia_CancelsThroughSist()
        {
            using (var bus = new HostBus.HostBusStub("http://127.0.0.1:10101/"))
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\mw_gate"))
            {
                global::Utility.HostBusSettings.Url = bus.BaseUrl;
                key.SetValue("SIST_self_signed_certificate", "1");
                try
                {
                    var main = new PridaLix.Main();
                    main.InizializzaPridaLix(Doctor, "160", "114", false, null, null, true);
                    string cda = "<ClinicalDocument xmlns=\"urn:hl7-org:v3\"><id root=\"2.16.840.1.113883.2.9.2.160.4.4\" extension=\"1600A4000888\"/></ClinicalDocument>";
                    Assert.Equal("OK", main.Servizi.New_SetRegistraPrescrizione(Convert.ToBase64String(PridaLix.Main.SignCda(cda)), false, false));
                    Assembly assembly;
                    var gate = LoadGate("TELBELIA", out assembly, new Dictionary<string, object> { { "pdssist", new PridaLix.SistNorvatec() } });
                    var response = gate.Main(Cancellation("1600A4000888"));
                    Assert.Equal(PrescriptionStatus.DELETED, response.ResponseMetadata.Status);
                }
                finally
                {
                    key.DeleteValue("SIST_self_signed_certificate");
                }
            }
        }
    
        // TELBELIA: the region refuses a send as a duplicate (its business duplicate outcome): the gate answers RedundantPrescription.
        [Fact]
        public void Telbelia_ADuplicateSendIsRedundant()
        {
            Assembly assembly;
            var gate = LoadGate("TELBELIA", out assembly, new Dictionary<string, object> { { "pdssist", new DuplicateSist() } });
            var send = Cancellation("1600A4000999");
            send.PrescriptionMetadata.IsCancellation = false;

            var response = gate.Main(send);

            Assert.Equal(ServerResponseStatusType.RedundantPrescription, response.ResponseMetadata.ServerResponseStatusType);
        }

        // The regional SIST component as it answers a prescription it already holds.
        private class DuplicateSist : Elvetia.NORVATEC.Contract.INorvatecSist
        {
            public void CheckAndSetPrescription(out bool isDemat, out string codAutenticazione, out string codIup, out string anomalie, out string nomeMedico, out string cognomeMedico,
                out string regionalInformation, out string comunicationForMemo, string publImpegnativa, string idMedicoPrescrittore, string codiceFiscaleOperatore,
                string codiceRegionaleOperatore, string codiceAsl, bool offline, bool iupDaCollaboratore, string xmlParams)
            {
                isDemat = false; codAutenticazione = codIup = nomeMedico = cognomeMedico = regionalInformation = comunicationForMemo = string.Empty;
                anomalie = "BUSINESS_ERROR_DESDUPLICATION";
            }
            public void CheckAndSetPrescriptionNSSN(out bool isDemat, out string codAutenticazione, out string codIup, out string anomalie, out string nomeMedico, out string cognomeMedico,
                out string regionalInformation, out string comunicationForMemo, out string nrbe, out string pinNrbe, out string dateTimeOfTransaction, out byte[] printStream,
                string publImpegnativa, string idMedicoPrescrittore, string codiceFiscaleOperatore, string codiceRegionaleOperatore, string codiceAsl, bool offline,
                bool iupDaCollaboratore, string xmlParams) => throw new NotSupportedException();
            public bool SmartCardAssente() => false;
            public string GetIupFromSist(string publImpegnativa, string idMedicoPrescrittore, string codiceFiscaleOperatore, string codiceRegionaleOperatore, string codiceAsl, bool offline, bool iupDaCollaboratore) => string.Empty;
            public string GetPublImpegnativa(string idPaziente, string idImpegnativa, object millewin) => string.Empty;
            public string GeneraIupOffline(string codicePrescrittore) => string.Empty;
            public bool SetAnnullaPrescrizione(string iup, string codiceFiscaleOperatore, string codiceRegionaleOperatore, string codiceAsl, out string anomalie) => throw new NotSupportedException();
            public bool setAnnullaPrescrizioneNSSN(string cfPaziente, string codiceFiscaleOperatore, string codiceRegionaleOperatore, string CodiceAsl, string nre, out string anomalie) => throw new NotSupportedException();
            public void Dispose() { }
        }
    
        // OBDALIN: a prescription sent with the region's send client is viewed through the gate's
        // DematVisualization, then cancelled through Main at the region's address (the host's
        // OBDALIN.UrlWebService option); the view then shows it cancelled (state 4).
        [Fact]
        public void Obdalin_SendViewCancel()
        {
            string prefix = TorlatixTests.FreePrefix();
            using (new DematStub(prefix, true))
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\OBDALIN.UrlWebService"))
            {
                key.SetValue("DEMAT", prefix);
                Assembly assembly;
                var gate = LoadGate("OBDALIN", out assembly);
                var sent = new Elvetia.NORVATEC.Gate.SalInvioDematWebReference.demInvioPrescritto { Url = prefix }.invioPrescritto(new Elvetia.NORVATEC.Gate.SalInvioDematWebReference.InvioPrescrittoRichiesta
                {
                    cfMedico1 = Doctor, codiceAss = "PZNPZN80A01H501X", codRegione = "080",
                    ElencoDettagliPrescrizioni = new[] { new Elvetia.NORVATEC.Gate.SalInvioDematWebReference.dettaglioPrescrizioneType { codProdPrest = "89.7", quantita = "1" } },
                });
                Assert.Equal("0", sent.codEsitoInserimento);
                var cert = new X509Certificate2(Convert.FromBase64String(TorlatixTests.DematCertificate()));
                var preview = new Dictionary<string, string> { { "USERNAME", "medico" }, { "PASSWORD", "secret" }, { "PINCODE", "1234" }, { "NRE", sent.nre }, { "ISB3ENABLED", "B3NJTGM_MF" } };
                Func<string> view = () => ((Eu.Teltaza.MilleDemat.DEMAT_BASE)gate).DematVisualization(Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.EncodeToParamsXml(preview), cert, prefix);
                Assert.EndsWith("3", view());

                var response = gate.Main(Cancellation(sent.nre, "<elencoRicette><cfMedico1>" + Doctor + "</cfMedico1><nre>" + sent.nre + "</nre></elencoRicette>"));

                Assert.Equal(PrescriptionStatus.DELETED, response.ResponseMetadata.Status);
                Assert.EndsWith("4", view());
                Registry.LocalMachine.DeleteSubKey(@"SOFTWARE\Elvetia-Dedalus\OBDALIN.UrlWebService");
            }
        }
    }
}
