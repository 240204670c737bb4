using DRASARIO;
using Xunit;

namespace Sole.Tests
{
    public class RpcEnvelopeTests
    {
        // 111: the SOLE RPC envelope carries the return value and the by-ref parameters across the IPC call.
        [Fact]
        public void EnvelopeKeepsResultAndByRefParametersThroughJson()
        {
            var sent = new RGRegoleFuncProt { RetValue = "OK" };
            sent.AddParamByRef(200);
            sent.AddParamByRef("<risposta/>");

            var received = RGRegoleFuncProt.Deserialize(sent.Serialize());

            Assert.Equal("OK", received.RetValue);
            Assert.Equal(200L, received.GetParamByRef(0));
            Assert.Equal("<risposta/>", received.GetParamByRef(1));
        }
    }
}
