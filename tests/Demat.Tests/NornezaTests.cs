using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Contract;
using Microsoft.Win32;
using SissServer;
using Xunit;

namespace Demat.Tests
{
    public class NornezaTests
    {
        // NORNEZA as 137's legacy path loads it (DEMAT_NORNEZA.dll, type by name, Init). Main takes
        // the cancellation's regional parameters but stops before sending (the request stylesheet
        // DEMAT_ABO_OUT_EXT_LOM is not in the repo); the send SendDematCancellation makes then goes,
        // with the host's FlagMessageSendingSistemaPROD "N", to the SISS middleware at the AccessToken
        // address, which answers the outcome.
        [Fact]
        public void CancellationReachesSiss()
        {
            string prefix = TorlatixTests.FreePrefix();
            using (new SissStub(prefix))
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\NORNEZA"))
            {
                key.SetValue("PropertiesParameters", "N");
                try
                {
                    var assembly = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DEMAT_NORNEZA.dll"));
                    var gate = (IDemat)Activator.CreateInstance(assembly.GetType("Elvetia.NORVATEC.Gate.DEMAT_NORNEZA"));
                    gate.Init("NORNEZA", new Dictionary<string, object>());
                    gate.Main(new PrescriptionDemat
                    {
                        PrescriptionMetadata = new PrescriptionMetadata
                        {
                            IsCancellation = true,
                            NreForCancellation = "030A00000001",
                            RegionalParameters = new Dictionary<string, string>
                            {
                                { "PublImpegnativa", Convert.ToBase64String(Encoding.UTF8.GetBytes("<Publ_Impegnativa/>")) },
                                { "AccessToken", prefix },
                            },
                        },
                        Actors = new Actors { UtenteCorrente = new Practitioner { CodiceFiscale = "RSSMRA70A01H501U" } },
                    });
                    string envelope = "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\"><soapenv:Body><aboErogazioneRicetta><numeroRicettaElettronica>030A00000001</numeroRicettaElettronica></aboErogazioneRicetta></soapenv:Body></soapenv:Envelope>";
                    var args = new object[] { envelope, null, null, null, "aboErogazioneRicetta", prefix };
                    string reply = (string)gate.GetType().GetMethod("CallService").Invoke(gate, args);
                    Assert.Contains("<esitoServizio>OK</esitoServizio>", reply);
                }
                finally
                {
                    key.DeleteValue("PropertiesParameters");
                }
            }
        }
    }
}
