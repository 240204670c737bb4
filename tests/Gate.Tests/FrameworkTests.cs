using System.IO;
using Elvetia.NORVATEC.Framework;
using Elvetia.NORVATEC.Gate;
using Xunit;

namespace Gate.Tests
{
    public class FrameworkTests
    {
        // The framework sends each row through the gate of its project: DEMAT rows through the
        // demat gate (the gate client), any project without a gate of its own through the generic one.
        [Fact]
        public void ProjectsFactory_PicksGateByProject()
        {
            Assert.Equal("DEMAT", ProjectsFactory.GetProject("demat").GetType().Name);
            Assert.Equal("GenericProjectNew", ProjectsFactory.GetProject("VENETO").GetType().Name);
        }

        // The desktop preferences are kept in NorvatecPreferences.bin beside the program and read
        // back through the binder that admits only the framework's own types.
        [Fact]
        public void Preferences_SavedAndReadBack()
        {
            string file = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "NorvatecPreferences.bin");
            try
            {
                var preferences = NorvatecPreferences.LoadPreferences();
                preferences.StampaDiretta = true;
                preferences.Save();

                Assert.True(NorvatecPreferences.LoadPreferences().StampaDiretta);
            }
            finally
            {
                File.Delete(file);
            }
        }

        // A drug of class C in the prescription makes it a class C prescription whatever the
        // ConcessoSsn parameter says.
        [Fact]
        public void IsFasciaC_DrugClassInPrescriptionWins()
        {
            string publ = "<Publ_Impegnativa><Elenco_prescrizioni_farmaci><PRESCRIZIONE_FARMACO><farmaco_fascia>C</farmaco_fascia></PRESCRIZIONE_FARMACO></Elenco_prescrizioni_farmaci></Publ_Impegnativa>";

            Assert.True(StaticApi.isFasciaC(publ, string.Empty));
        }

        // The viewer asked for a file that is not there shows nothing and hands back an empty answer.
        [Fact]
        public void NorvatecPreview_MissingFileClosesTheViewer()
        {
            Assert.Equal(string.Empty, new NorvatecViewer().NorvatecPreview(Path.Combine(Path.GetTempPath(), "manca.pdf"), "B64"));
        }
    }
}
