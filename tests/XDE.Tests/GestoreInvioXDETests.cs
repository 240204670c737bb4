using GestoreInvioXDE;
using Xunit;

namespace XDE.Tests
{
    public class GestoreInvioXDETests
    {
        // Job 5: the host notifies the last extraction time of a project and reads it back.
        [Fact]
        public void LastExtractionIsKeptPerProject()
        {
            var main = new cMain();
            main.Notify_last_extraction("9054", "2026-12-13 10:00");
            Assert.Equal("2026-12-13 10:00", main.get_last_extraction(9054));
        }

        [Fact]
        public void OnlyXdeNeedsNoLicenceKey()
        {
            var main = new cMain();
            Assert.False(main.check_license_Key(1));
            Assert.True(main.check_license_Key(2));
        }
    }
}
