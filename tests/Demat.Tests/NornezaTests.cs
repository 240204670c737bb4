using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Contract;
using Microsoft.Win32;
using Xunit;

namespace Demat.Tests
{
    public class NornezaTests
    {
        // NORNEZA as 137's legacy path loads it (DEMAT_NORNEZA.dll, type by name, Init) and hands it a cancellation
        // with its regional parameters (the host's FlagMessageSendingSistemaPROD "N": the SISS middleware at the
        // AccessToken address). The request stylesheet (DEMAT_ABO_OUT_EXT_LOM) is not in the code, so the gate stops
        // before the middleware: the prescription is printed but not sent, as the client shows it.
        [Fact]
        public void CancellationStopsWithoutItsRequestStylesheet()
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\NORNEZA"))
            {
                key.SetValue("PropertiesParameters", "N");
                try
                {
                    var assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DEMAT_NORNEZA.dll"));
                    var gate = (IDemat)Activator.CreateInstance(assembly.GetType("Elvetia.NORVATEC.Gate.DEMAT_NORNEZA"));
                    gate.Init("NORNEZA", new Dictionary<string, object>());
                    var response = gate.Main(new PrescriptionDemat
                    {
                        PrescriptionMetadata = new PrescriptionMetadata
                        {
                            IsCancellation = true,
                            NreForCancellation = "030A00000001",
                            RegionalParameters = new Dictionary<string, string>
                            {
                                { "PublImpegnativa", Convert.ToBase64String(Encoding.UTF8.GetBytes("<Publ_Impegnativa/>")) },
                                { "AccessToken", TorlatixTests.FreePrefix() },
                            },
                        },
                        Actors = new Actors { UtenteCorrente = new Practitioner { CodiceFiscale = "RSSMRA70A01H501U" } },
                    });
                    Assert.Equal((PrescriptionStatus.DEMO, ServerResponseStatusType.Error), (response.ResponseMetadata.Status, response.ResponseMetadata.ServerResponseStatusType));
                    Assert.StartsWith("INVIO FALLITO: fallita cancellazione impegnativa dematerializzata", response.ResponseMetadata.Info);
                    Assert.Null(response.ResponseMetadata.SentRequestMessage);
                }
                finally
                {
                    key.DeleteValue("PropertiesParameters");
                }
            }
        }

        // A send whose optical-signal parameter has fewer than its five fields cannot be made up: the gate
        // suspends it rather than wrapping and sending it half filled.
        [Fact]
        public void SendWithAShortOpticalSignalIsSuspended()
        {
            var assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DEMAT_NORNEZA.dll"));
            var gate = (IDemat)Activator.CreateInstance(assembly.GetType("Elvetia.NORVATEC.Gate.DEMAT_NORNEZA"));
            gate.Init("NORNEZA", new Dictionary<string, object>());
            var response = gate.Main(new PrescriptionDemat
            {
                PrescriptionMetadata = new PrescriptionMetadata
                {
                    NreForDemat = "030A00000001",
                    DataSetVersion = "17.0.0",
                    RegionalParameters = new Dictionary<string, string>
                    {
                        { "PublImpegnativa", Convert.ToBase64String(Encoding.UTF8.GetBytes("<Publ_Impegnativa><Esercente>ASL</Esercente><PrestazioniRichieste/></Publ_Impegnativa>")) },
                        { "datiSegnalazioneOttica", "NOK" },
                    },
                },
                PrescriptionData = new PrescriptionData { Impegnativa = new ImpegnativaDemat { Concesso_ssn = "S" } },
                Actors = new Actors { UtenteCorrente = new Practitioner { CodiceFiscale = "RSSMRA70A01H501U" } },
            });
            Assert.Equal(PrescriptionStatus.Sospesa, response.ResponseMetadata.Status);
            Assert.Null(response.ResponseMetadata.SentRequestMessage);
        }
    }
}
