using Xunit;

namespace X1V1.Tests
{
    public class StatusMappingTests
    {
        // The queue status of a gateway-access error is read from the code before "--"; a message without it keeps the default.
        [Fact]
        public void GatewayAccessErrorsMapByTheirCode()
        {
            Assert.Equal("Errore_x1V1", DocumentSender.getStatusFromX1V1GatewayAccessException("WS002--servizio non disponibile"));
            Assert.Equal("Non_Autorizzato", DocumentSender.getStatusFromX1V1GatewayAccessException("WS006--utente non abilitato"));
            Assert.Equal("Non_Autorizzato", DocumentSender.getStatusFromX1V1GatewayAccessException("errore senza codice"));
        }
    }
}
