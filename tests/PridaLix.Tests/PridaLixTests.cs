using System;
using System.Threading.Tasks;
using Xunit;

namespace PridaLix.Tests
{
    public class PridaLixTests
    {
        // Job 1 (prescription to SIST): the host's specialty code becomes the regional one, shifted
        // by 200 for day service; numeric codes pass unchanged.
        [Fact]
        public void BrancaSistShiftsDayServiceBy200()
        {
            string code = PridaLix.Transcode.GetBrancaSIST("NEF");
            Assert.False(string.IsNullOrEmpty(code));
            Assert.Equal((int.Parse(code) + 200).ToString(), PridaLix.Transcode.GetBrancaSIST("NEF", true));
            Assert.Equal("42", PridaLix.Transcode.GetBrancaSIST("42", true));
        }

        // SIST replies through the connector: one whose text holds the word "exception" is read as its data; a
        // serialized exception is thrown as its own class.
        [Fact]
        public void ReplyMentioningAnExceptionIsDataAndASerializedExceptionIsThrown()
        {
            var reply = PridaLix.Utility.DeserializeObjectFromJson<PridaLix.ServiceConnector.AAGCServiceNew.updatePianoTerapeuticoDemResponse>(
                "{\"codEsito\":\"0\",\"elencoComunicazioni\":[{\"codice\":\"W1\",\"messaggio\":\"Piano registrato in exception alla nota AIFA\"}]}");
            Assert.Equal("0", reply.codEsito);
            Assert.Throws<InvalidOperationException>(() => PridaLix.Utility.DeserializeObjectFromJson<object>(
                PridaLix.Utility.SerializeObjectToJson(new InvalidOperationException("Sessione scaduta"))));
        }

        // Sender job 2: while one holder has the token, a second caller times out.
        [Fact]
        public void TokenAccessIsExclusiveAcrossThreads()
        {
            using (PridaLix.Prescription.Sender.TokenAccessCoordinator.AcquireTokenAccess(1))
            {
                var other = Task.Run(() => PridaLix.Prescription.Sender.TokenAccessCoordinator.AcquireTokenAccess(1));
                var ex = Assert.ThrowsAny<Exception>(() => other.GetAwaiter().GetResult());
                Assert.IsType<TimeoutException>(ex);
            }
        }
    }
}
