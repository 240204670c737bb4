using System;
using PridaLix.ServiceConnector;
using Xunit;

namespace PridaLix.Tests
{
    public class ServiceConnectorTests
    {
        // Job 9 (SIST_FIRMA): with no smart card the signing fails and the COM router answers
        // with an empty string instead of throwing to the host.
        [Fact]
        public void FirmaWithoutSmartCardAnswersEmpty()
        {
            using (var bus = new HostBus.HostBusStub("http://127.0.0.1:18118/"))
            {
                global::Utility.HostBusSettings.Url = bus.BaseUrl;
                var com = new ServiceCom();
                Assert.Equal(string.Empty, com.GetSerializedResult("SIST_FIRMA", Convert.ToBase64String(new byte[] { 1, 2, 3 })));
            }
        }

        // Job 1: an event the router does not know gives an empty answer.
        [Fact]
        public void UnknownEventAnswersEmpty()
        {
            using (var bus = new HostBus.HostBusStub("http://127.0.0.1:18118/"))
            {
                global::Utility.HostBusSettings.Url = bus.BaseUrl;
                Assert.Equal(string.Empty, new ServiceCom().GetSerializedResult("SIST_NON_ESISTE", "{}"));
            }
        }
    }
}
