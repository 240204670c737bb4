using System;
using System.Text;
using RalreDor;
using RalreDorServer;
using Xunit;

namespace WinForms.Tests
{
    public class RalreDorTests
    {
        [Fact]
        public void SignsADocumentInASessionOpenedWithTheOtp()
        {
            using (var server = new RalreDorServerStub("http://127.0.0.1:18459/", "RSSMRA80A01H501U", "firma"))
            {
                var engine = new RalreDorEngine("http://127.0.0.1:18459/SyncSign");

                Assert.Equal("OK", engine.OTP_request("RSSMRA80A01H501U", "firma").code);
                Assert.Equal("2", engine.OpenSignSession("RSSMRA80A01H501U", "firma", "wrong", null).code);
                var open = engine.OpenSignSession("RSSMRA80A01H501U", "firma", server.Otps["RSSMRA80A01H501U"], null);
                Assert.Equal("OK", open.code);

                var signed = engine.SignDoc(open.session, Convert.ToBase64String(Encoding.ASCII.GetBytes("%PDF-1.4 x")), true, "PDF", "PADES", "P1", null);
                Assert.Equal("OK", signed.code);
                Assert.Contains("PADES session=" + open.session, Encoding.ASCII.GetString(Convert.FromBase64String(signed.base64DocSigned)));

                Assert.Equal("OK", engine.CloseSignSession(open.session).code);
                Assert.Empty(server.Sessions);
            }
        }
    }
}
