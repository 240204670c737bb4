using HostBus;
using Utility;
using Xunit;

namespace DAO.Tests
{
    /// <summary>The session parameters the DAO reads from the host program (the SC_PIN of the smart card), over the host bus setting.</summary>
    public class HostBusTests
    {
        [Fact]
        public void SessionParams_TravelOverTheHostBusAtItsSettingAddress()
        {
            using (var bus = new HostBusStub("http://127.0.0.1:18102/"))
            {
                HostBusSettings.Url = bus.BaseUrl;
                MW_SessionParams.Put(MW_SessionParams.mwSessionParamsKey.SC_PIN, "4321");

                Assert.Equal("4321", MW_SessionParams.Get("SC_PIN"));
                Assert.Equal(string.Empty, MW_SessionParams.Get("SC_SERIAL_NUMBER"));
            }
        }
    }
}
