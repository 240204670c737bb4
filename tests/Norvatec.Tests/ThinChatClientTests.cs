using Elvetia.NORVATEC.ThinChatClient;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Norvatec.Tests
{
    public class ThinChatClientTests
    {
        // The host's libraries (Utility.MW_SessionParams) put and get session parameters through the
        // tray program's Func.do endpoint: ChatController hands them to the main form's router.
        [Fact]
        public void FuncEndpoint_KeepsSessionParameterForLaterGet()
        {
            using (var form = new frmWinBase())
            {
                var controller = new ChatController(form);
                controller.FUNC("{\"FuncName\":\"PUT_SESSION_PARAMS\",\"ParametersByRef\":[\"{\\\"KEY\\\":\\\"STUDIO\\\",\\\"VALUE\\\":\\\"STUDIO_NEW\\\"}\"]}");
                string reply = controller.FUNC("{\"FuncName\":\"GET_SESSION_PARAMS\",\"ParametersByRef\":[\"{\\\"KEY\\\":\\\"STUDIO\\\"}\"]}");

                Assert.Equal("STUDIO_NEW", (string)JObject.Parse(reply)["RetValue"]);
            }
        }
    }
}
