using Microsoft.Win32;
using MilleImporter;
using Xunit;

namespace Programs.Tests
{
    public class MilleImporterTests
    {
        [Theory]
        [InlineData("yes", true)]
        [InlineData("YES", false)]
        public void OnlyTheExactYesTurnsTheImportOn(string value, bool active)
        {
            TestSettings.Init();
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\mw_gate"))
                key.SetValue("MILLE_IMPORTER_attiva_VACCINAZIONE", value);
            Assert.Equal(active, ResourceType.VACCINAZIONE.IsImportActive("090"));
        }
    }
}
