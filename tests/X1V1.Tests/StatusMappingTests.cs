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

        // A registry failure in the standard form (ebRS 3.0 namespace, status ...:Failure) is thrown as its IHE error.
        [Fact]
        public void ARegistryFailureIsThrownAsItsIheError()
        {
            string reply = "<rs:RegistryResponse xmlns:rs=\"urn:oasis:names:tc:ebxml-regrep:xsd:rs:3.0\" status=\"urn:oasis:names:tc:ebxml-regrep:ResponseStatusType:Failure\">" +
                "<rs:RegistryErrorList><rs:RegistryError errorCode=\"XDSPatientNotKnown\" codeContext=\"paziente sconosciuto\"/></rs:RegistryErrorList></rs:RegistryResponse>";
            var check = typeof(DocumentSender).GetMethod("CheckResponse", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

            var thrown = Assert.Throws<System.Reflection.TargetInvocationException>(() => check.Invoke(new DocumentSender(), new object[] { reply }));

            Assert.IsType<X1V1IHEException>(thrown.InnerException);
            Assert.Equal("XDSPatientNotKnown", thrown.InnerException.Message);
        }
    }
}
