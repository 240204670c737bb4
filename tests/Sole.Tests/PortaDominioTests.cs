using System;
using System.IO;
using DAO.Millewin;
using Xunit;

namespace Sole.Tests
{
    public class PortaDominioTests
    {
        static PortaDominioTests()
        {
            // The host's settings in a registry of this process only.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "sole_tests_" + Guid.NewGuid().ToString("N")));
            var props = ManagerProxy.getInstance().PropertiesManager;
            props.setResourceForNation("mw_gate", "SOLE_attiva_rpc_server", "no");
            props.setResourceForNation("mw_gate", "SOLE_WS_SendMessage_url_forced", "");
            props.setResourceForNation("mw_gate", "SOLE_WS_SendMessage_url_forced_per_asl_105", "http://127.0.0.1:18490/ws105");
        }

        // 064 job 4: the SOLE address per ASL, where the per-ASL setting overrides the built-in one.
        [Fact]
        public void WebServiceUrlTakesTheAslSettingOverTheBuiltInAddress()
        {
            var porta = new DRASARIO.DRASARIO();
            Assert.True(porta.PD_Init("SOLE"));

            Assert.Equal("http://127.0.0.1:18490/ws105", porta.PD_GetWebServiceUrl("080", "AUSL105"));
            Assert.Equal("https://ws.modena.progetto-sole.it/sole/wscert", porta.PD_GetWebServiceUrl("080", "AUSL104"));
        }

        // 064/113 job: the SOLE request code, 3 ASL digits, a consonant and 12 base-34 digits.
        [Fact]
        public void SoleRequestCodeTakesTheAslDigitsAndBase34Digits()
        {
            var porta = new DRASARIO.DRASARIO();
            Assert.True(porta.PD_Init("SOLE"));

            for (int i = 0; i < 50; i++)
            {
                string code = porta.PD_GetCodiceSOLE("080105");
                Assert.Matches("^105[BCDFGHJKLMNPQRSTVWXYZ][0-9A-HJ-NP-Z]{12}$", code);
            }
        }
    }
}
