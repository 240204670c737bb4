using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Elvetia.LottiNre;
using NreLottiServer;
using Xunit;

namespace Regional.Tests
{
    // The SOAP captures are process-wide: the classes that call the lot service run one at a time.
    [Collection("NRE lot service")]
    public class ElvetiaLottiNreTests
    {
        private const string Medico = "RSSMRA70A01H501U";

        private static LottiNreManager NewStore()
        {
            string dir = Path.Combine(Path.GetTempPath(), "lotti-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return new LottiNreManager(null, dir);
        }

        internal static NreLottiStub NewService()
        {
            // Under Mono the first SOAP call hands the configuration to System.Web, which no longer
            // reads this assembly's .config: the provider list (SQLite) is read before that.
            System.Data.Common.DbProviderFactories.GetFactory("System.Data.SQLite");
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return new NreLottiStub("http://127.0.0.1:" + port + "/");
        }

        [Fact]
        public void PrendiLotto_StoresTheLotTheServiceAssignsAndHandsOutItsNres()
        {
            using (var service = NewService())
            {
                var manager = NewStore();
                // Veneto NRC: the lot service is the one at the given address.
                manager.PrendiLottoSAC(Medico, "050", "1", service.BaseUrl + "nreRichiestaLottoPort", "medico", "segreta", null, true);

                string[] lot = Assert.Single(service.Lotti);
                Assert.Equal("medico", lot[0]);
                Assert.Equal("050" + lot[3] + "1" + lot[5] + "000", manager.DammiNre(Medico));
                Assert.Equal("050" + lot[3] + "1" + lot[5] + "001", manager.DammiNre(Medico));
            }
        }

        [Fact]
        public void StoredLot_HandsOutCachedNumbersFirstThenConsecutiveNres()
        {
            var manager = NewStore();
            manager.AggiungiLotto(Medico, DateTime.Now, "120", "A1", "0", "1234567", 0, 0);
            manager.AggiungiNreToCache(Medico, DateTime.Now, "CACHED000000001");

            Assert.Equal("CACHED000000001", manager.DammiNre(Medico));
            Assert.Equal("120A10123456700", manager.DammiNre(Medico));
            Assert.Equal("120A10123456701", manager.DammiNre(Medico));
        }

        [Fact]
        public void LotWithCodeOfTheWrongLength_IsRefused()
        {
            var ex = Assert.Throws<LottiNreException>(() =>
                NewStore().AggiungiLotto(Medico, DateTime.Now, "120", "A1", "0", "123456", 0, 0));
            Assert.Equal(LottiNreManager.LOTTI_ERR_DATI_KO, ex.ErrorCode);
        }

        [Fact]
        public void BlockedCredentials_AreRefusedBeforeAnyCall()
        {
            var ex = Assert.Throws<LottiNreException>(() =>
                NewStore().PrendiLottoSAC(Medico, "050", "1", "http://127.0.0.1:1/", "medico", "_BLOCKED", null, true));
            Assert.Equal(LottiNreManager.LOTTI_ERR_BLOCK_CRED, ex.ErrorCode);
        }
    }
}
