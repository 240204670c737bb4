using Elvetia.LottiNre.regionalizzazioni;
using QuavoLio;
using Xunit;

namespace Regional.Tests
{
    [Collection("NRE lot service")]
    public class QuavoLioTests
    {
        [Fact]
        public void TraceExtension_KeepsTheSoapExchangeOfAProxyCall()
        {
            using (var service = ElvetiaLottiNreTests.NewService())
            {
                IGetLotto client = GetLottoFactory.GetLottiClient("050", service.BaseUrl, null, true);
                client.PrendiLotto("VRDLGU60B02F205X", "050", "1", "medico", "segreta");

                Assert.Contains("VRDLGU60B02F205X", TraceExtension.TraceExtension.XmlRequest.InnerXml);
                Assert.Contains("Lotto assegnato", TraceExtension.TraceExtension.XmlResponse.InnerXml);
            }
        }

        [Fact]
        public void SendSMS_WrapsAnyFailureInAnSmsException()
        {
            AbstractSmsMain sms = new WebQuavoLio();
            // No list of regional projects: the attributes cannot be built.
            var ex = Assert.Throws<SmsException>(() => sms.SendSMS("3331234567", "NRE 0501234567000", "VRDLGU60B02F205X", "RSSMRA70A01H501U",
                "050", "", null, "user", "pwd", "ricetta", "<ricetta/>", "2026-12-13", null));
            Assert.Equal("", ex.UserMessage);
        }
    }
}
