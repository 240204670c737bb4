using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using LicenseManager;
using LicenseManager.Services;
using LicenseManager.Services.License;
using LicenseServer;
using Xunit;

namespace Scheduler.Tests
{
    public class LicenseManagerTests
    {
        static string FreeUrl()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return "http://127.0.0.1:" + port + "/";
        }

        static User Titolare(params ProjectInfo[] projects)
        {
            var u = new User { Username = "rossi", CodiceFiscale = "RSSMRA70A01H501U", Tipo = TipoUtente_LM.Titolare };
            u.ProgettiInfo.AddRange(projects);
            return u;
        }

        [Fact]
        public void RenewalOfExpiredLicenceIsRefused()
        {
            using (var server = new LicenseServerStub(FreeUrl()))
            {
                var api = new LicenseManagerApi { Url = server.BaseUrl };
                var expired = new ProjectInfo("Millewin", "007", "", DateTime.Today.AddDays(-3), -3);
                var ex = Assert.Throws<Exception>(() => api.Update(new List<User> { Titolare(expired) }, out _));
                Assert.Contains("Millewin, errore: licenza non rilasciata per RSSMRA70A01H501U, progetto 007", ex.Message);
                Assert.Equal(ProjectStatus.Expired, expired.Status);

                // A project only due is left as it is, without an error.
                Assert.False(api.Update(new List<User> { Titolare(new ProjectInfo("Mille2", "012", "", DateTime.Today.AddDays(5), 5)) }, out string msg));
                Assert.Null(api.getLicenseKey("RSSMRA70A01H501U", "007", DateTime.Today));
            }
        }

        [Fact]
        public void AppConfigIsRefused()
        {
            using (var server = new LicenseServerStub(FreeUrl()))
            {
                var cfg = new LicenseManagerService { Url = server.BaseUrl }.getAppConfig();
                Assert.Equal(status.FAILURE, cfg.status);
                Assert.Null(cfg.parametri);
            }
        }

        [Fact]
        public void UnreachableServerGivesFailure()
        {
            var lic = new LicenseManagerService { Url = FreeUrl() }.getLicenza("RSSMRA70A01H501U", "007");
            Assert.Equal(status.FAILURE, lic.status);
            Assert.Equal("server_error", lic.errorMessage);
        }

        [Fact]
        public void ProjectListIsEmptyWithoutTheProjectsComponent()
        {
            Assert.Empty(GestoreProgetti.GetListaProgettiInScadenza("RSSMRA70A01H501U", 30, 14, 30));
        }

        [Fact]
        public void ProjectStatusFollowsDaysToExpiry()
        {
            Assert.Equal(ProjectStatus.Expired, new ProjectInfo("a", "1", "", DateTime.Today, -1).Status);
            Assert.Equal(ProjectStatus.Due, new ProjectInfo("a", "1", "", DateTime.Today, 14).Status);
            Assert.Equal(ProjectStatus.Active, new ProjectInfo("a", "1", "", DateTime.Today, 15).Status);
            Assert.Equal(ProjectStatus.Due, new ProjectInfo("a", "1", "", DateTime.Today, 20, 30).Status);
        }
    }
}
