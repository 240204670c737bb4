using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using DAO.Millewin;
using Elvetia.Selrivo;
using VaccineLotServer;
using Xunit;

namespace Certificates.Tests
{
    public class FlussiAcnTests
    {
        [Fact]
        public void GetLottoAsksTheLotServiceForTheAicAndOrganization()
        {
            // The client certificate "DOGE" the host keeps: its serial beside the program, the certificate in the user's store.
            var cert = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "doge.cer"));
            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            store.Add(cert);
            Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"NORVATEC\DOGE"));
            File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"NORVATEC\DOGE", "_aut.tmp"), cert.SerialNumber);
            var pm = ManagerProxy.getInstance().PropertiesManager;
            pm.setResourceForRegion("mw_gate", "SELRIVO_url_cerca_lotti", "050", "http://127.0.0.1:8131/");
            pm.setResourceForRegion("mw_gate", "SELRIVO_url_cerca_lotti_u", "050", "lotti");
            pm.setResourceForRegion("mw_gate", "SELRIVO_url_cerca_lotti_p", "050", "lottipwd");
            try
            {
                using (var stub = new VaccineLotStub("http://127.0.0.1:8131/", "lotti", "lottipwd"))
                {
                    stub.Lots.Add(new[] { "049283014", "J07BB", "050101", "LOT-A1", "2027-01-31" });
                    stub.Lots.Add(new[] { "049283014", "J07BB", "050102", "LOT-B2", "2027-02-28" });

                    string lotti = new Flussi().GetLotto("049283014", "", "050101", "", "");

                    Assert.Contains("LOT-A1", lotti);
                    Assert.DoesNotContain("LOT-B2", lotti);
                }
            }
            finally
            {
                store.Remove(cert);
                store.Close();
            }
        }
    }
}
