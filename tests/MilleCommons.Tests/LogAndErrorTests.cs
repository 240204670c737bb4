using System;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Xunit;

namespace MilleCommons.Tests
{
    public class LogAndErrorTests
    {
        [Fact]
        public void DelegateLogHelper_HandsLevelCallerAndExceptionToTheHostDelegate()
        {
            string logged = null; LogLevel level = LogLevel.INFO; string logger = null; Exception error = null;
            DelegateLogHelper helper = new DelegateLogHelper((s, l, n, e) => { logged = s; level = l; logger = n; error = e; }, null);
            Exception ex = new InvalidOperationException("x");

            helper.LogError("invio fallito", ex);

            Assert.Equal("invio fallito", logged);
            Assert.Equal(LogLevel.ERROR, level);
            Assert.Equal(nameof(DelegateLogHelper_HandsLevelCallerAndExceptionToTheHostDelegate), logger);
            Assert.Same(ex, error);
        }

        [Fact]
        public void ManageExceptionMessage_TurnsAnExpiredPasswordFaultIntoASecurityError()
        {
            MelsarixException thrown = Assert.Throws<MelsarixException>(() =>
                MelsarixErrorMessage.ManageExceptionMessage(new Exception("Errore 7: Password scaduta")));

            Assert.Equal(MelsarixErrorType.Security, thrown.ErrorType);
            Assert.Equal(MelsarixErrorMessage.MSG_SERV_PASSW_EXPIRED, thrown.Message);
        }
    }
}
