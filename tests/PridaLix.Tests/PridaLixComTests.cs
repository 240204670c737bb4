using System;
using Microsoft.Win32;
using Xunit;

namespace PridaLix.Tests
{
    public class PridaLixComTests
    {
        // 128 job 1: Login tells the host bus of the SIST session, sets up the SIST library for the doctor's ASL and
        // fails where the workstation has no smart-card reader.
        [Fact]
        public void LoginWithoutCardReaderFails()
        {
            // SistHelper notifies the host's bus on its fixed loopback port.
            using (var bus = new HostBus.HostBusStub("http://127.0.0.1:10101/"))
            {
                global::Utility.HostBusSettings.Url = bus.BaseUrl;
                var ex = Assert.ThrowsAny<Exception>(() => new PridaLixCom().Login("RSSMRA80A01H501U", "160", "114"));
                Assert.Equal("SmartCardReader_Not_Found", ex.Message);
            }
        }

        // 128 job 3: after Login (signing with the self-signed certificate, the host's mw_gate setting) a prescription
        // is cancelled on SIST through the host bus; cancelling it again returns SIST's anomaly.
        [Fact]
        public void PrescriptionIsCancelledOnceOnSist()
        {
            using (var bus = new HostBus.HostBusStub("http://127.0.0.1:10101/"))
            using (RegistryKey gate = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\mw_gate"))
            {
                global::Utility.HostBusSettings.Url = bus.BaseUrl;
                gate.SetValue("SIST_self_signed_certificate", "1");
                try
                {
                    var com = new PridaLixCom();
                    Assert.True(com.Login("RSSMRA80A01H501U", "160", "114"));
                    Assert.Equal("True", com.SetAnnullaPrescrizione("1600A4000777"));
                    Assert.Contains("gia' annullata", com.SetAnnullaPrescrizione("1600A4000777"));
                }
                finally
                {
                    gate.DeleteValue("SIST_self_signed_certificate");
                }
            }
        }
    }
}
