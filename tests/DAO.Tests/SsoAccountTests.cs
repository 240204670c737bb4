using System;
using DAO.Millewin;
using DAO_BASE;
using SsoServer;
using Xunit;

namespace DAO.Tests
{
    /// <summary>DradeVia's single sign-on through SSOAccountManager, against the SSO stand-in at the SSO_URL_REWRITE setting.</summary>
    public class SsoAccountTests : IDisposable
    {
        private readonly SsoServerStub sso = new SsoServerStub("http://127.0.0.1:18103/");
        private readonly string cf = "RSSMRA80A01H501" + (char)('A' + new Random().Next(26));

        public SsoAccountTests()
        {
            ManagerProxy.getInstance().PropertiesManager.setResourceForNation(string.Empty, ManagerProxy.SSO_URL_REWRITE_RESOURCE, sso.BaseUrl + "sso");
        }

        [Fact]
        public void SignedUpAccount_IsFoundByFiscalCodeAndGetsATokenThatIsKept()
        {
            using (var manager = new SSOAccountManager("U" + cf))
            {
                Assert.False(manager.ExistAccountForCF(cf, null));
                manager.CreateUserAccount("Mario", cf, "Rossi", "Segreta1", cf + "@example.org", null);

                Assert.Equal(cf + "@example.org", manager.GetUserAccount(cf, null).Username);
                string token = manager.GetAccessTokenByUserAndPwd(cf + "@example.org", "Segreta1", SSOAccountManager.CachingMode.ReadWrite, out string refresh);
                Assert.False(string.IsNullOrEmpty(refresh));
                // the kept token is used without asking the service again
                Assert.Equal(token, manager.GetAccessTokenByUserAndPwd(cf + "@example.org", "altra", SSOAccountManager.CachingMode.ReadWrite, out _));
                Assert.Throws<Exception>(() => manager.GetAccessTokenByUserAndPwd(cf + "@example.org", "altra", SSOAccountManager.CachingMode.None, out _));
            }
        }

        [Fact]
        public void PasswordReset_NeedsTheMailedCode()
        {
            using (var manager = new SSOAccountManager("U" + cf))
            {
                manager.CreateUserAccount("Mario", cf, "Rossi", "Vecchia1", cf + "@example.org", null);
                manager.SendVerifyMail(cf + "@example.org", null);

                Exception refused = Assert.Throws<Exception>(() => manager.ChangePwd(cf + "@example.org", "Nuova1", "000000" == sso.LastCode ? "111111" : "000000", null));
                Assert.Equal("codice di controllo non valido", refused.Message);
                manager.ChangePwd(cf + "@example.org", "Nuova1", sso.LastCode, null);
                Assert.NotNull(manager.GetAccessTokenByUserAndPwd(cf + "@example.org", "Nuova1", SSOAccountManager.CachingMode.None, out _));
            }
        }

        public void Dispose()
        {
            sso.Dispose();
            ManagerProxy.getInstance().PropertiesManager.setResourceForNation(string.Empty, ManagerProxy.SSO_URL_REWRITE_RESOURCE, string.Empty);
        }
    }
}
