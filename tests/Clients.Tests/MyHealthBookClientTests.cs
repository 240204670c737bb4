using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MyHealthBook.Client;
using MyHealthBook.Web.Api.Dto;
using MyHealthBookApi;
using Newtonsoft.Json;
using Xunit;

namespace Clients.Tests
{
    public class MyHealthBookClientTests
    {
        const string Doctor = "RSSMRA70A01H501U", Patient = "BNCLRA80C43L219Y";

        /// <summary>A stand-in with one doctor registered through the service key; returns the doctor's token.</summary>
        static string Start(HealthBookApiStub server)
        {
            var service = new HealthBookClient(server.BaseUrl, 10000);
            service.SetDoctor(new DoctorDto2 { CodiceFiscale = Doctor, Username = "mario", Password = "pw1", EMAIL = "m@x.it" }, "key", "secret");
            return new HealthBookClient(server.BaseUrl, "mario", "pw1", 10000).JwtLogin("mario", "pw1", "T");
        }

        static void AppSends(HealthBookApiStub server, object request)
        {
            using (var web = new System.Net.WebClient())
            {
                web.Headers[System.Net.HttpRequestHeader.ContentType] = "application/json";
                web.UploadString(server.BaseUrl + "api/app/request", JsonConvert.SerializeObject(request));
            }
        }

        [Fact]
        public void LoginAuthorizeAndPasswordChange()
        {
            using (var server = new HealthBookApiStub(Loopback.NewUrl()))
            {
                var client = new HealthBookClient(server.BaseUrl, 10000);
                string token = Start(server);
                string cns = Convert.ToBase64String(Encoding.UTF8.GetBytes(Doctor + "card-token"));

                Assert.Equal(Doctor, client.GetDoctor(token).CodiceFiscale);
                Assert.Equal(Doctor, client.GetDoctor(client.Authorize(cns, Doctor)).CodiceFiscale);
                client.UpdatePassword(new UsernamePasswordDto { Username = "mario", OldPassword = "pw1", NewPassword = "pw2" }, "key", "secret");
                Assert.Throws<NotAuthorizedException>(() => new HealthBookClient(server.BaseUrl, "mario", "pw1", 10000).JwtLogin("mario", "pw1", "T"));
                Assert.NotEmpty(new HealthBookClient(server.BaseUrl, "mario", "pw2", 10000).JwtLogin("mario", "pw2", "T"));
            }
        }

        [Fact]
        public void PatientsAreSavedListedDeactivatedAndRemoved()
        {
            using (var server = new HealthBookApiStub(Loopback.NewUrl()))
            {
                var client = new HealthBookClient(server.BaseUrl, 10000);
                string token = Start(server);

                client.SetPatient(token, new PatientDto3 { CodiceFiscale = Patient, Cognome = "Bianchi", Nome = "Laura" });
                client.SetPatient(token, new PatientDto3 { CodiceFiscale = Patient, Cognome = "Changed" }, false);
                client.DeactivatePatient(token, Patient);

                PatientDto4 saved = client.GetPatientList(token).Single();
                Assert.Equal("Bianchi", saved.Cognome);
                Assert.True(saved.Disabilitato);
                client.ZapPatient(token, Patient);
                var ex = Assert.Throws<ClientException>(() => client.GetPatient(token, Patient));
                Assert.Contains(Patient, ex.Message);
            }
        }

        [Fact]
        public void PatientRequestsAndMeasuresAreAnswered()
        {
            using (var server = new HealthBookApiStub(Loopback.NewUrl()))
            {
                var client = new HealthBookClient(server.BaseUrl, 10000);
                string token = Start(server);
                var misure = new MisuraDto { PAS = new List<PA> { new PA { GUID = "m1", DataRilevazione = DateTime.Today } } };
                client.SetPatient(token, new PatientDto3 { CodiceFiscale = Patient, Misure = misure });
                AppSends(server, new { Paziente = Patient, TipoRisposta = 1, Messaggio = "Buongiorno" });

                var summary = client.CheckPendingRequests(token).Single();
                Message message = client.GetPendingRequests(token, Patient).Messaggi.Single();
                client.SetPatientResponse(token, new ResponseDto { MessaggioID = message.MessaggioID, TipoRisposta = 1, Risposta = "Salve" });
                client.SetMeasureAcceptance(token, new MeasureAcceptanceDto { MisuraId = "m1", Accettata = true });

                Assert.Equal(new[] { 1, 1 }, new[] { summary.Messaggi, summary.Misure });
                Assert.Equal("Salve", client.GetRequests(token, Patient, 1, 7).Messaggi.Single().Risposta);
                Assert.Empty(client.GetPendingRequests(token, Patient).Messaggi);
                Assert.Equal("m1", client.GetMeasures(token, Patient, true, false).PAS.Single().GUID);
                Assert.Empty(client.GetMeasures(token, Patient, true, true).PAS);
            }
        }

        [Fact]
        public void NotificationsConsentsAndOrganization()
        {
            using (var server = new HealthBookApiStub(Loopback.NewUrl()))
            {
                var client = new HealthBookClient(server.BaseUrl, 10000);
                string token = Start(server);
                client.SetNotification(token, new NotificationDto2 { Message = "Studio chiuso", StartDate = DateTime.Today.AddDays(-1), EndDate = DateTime.Today.AddDays(1) });
                client.SetNotification(token, new NotificationDto2 { Message = "Vecchia", StartDate = DateTime.Today.AddDays(-9), EndDate = DateTime.Today.AddDays(-8) });
                client.SetConsent(Doctor, new List<ConsensoRegistratoDetailDto> { new ConsensoRegistratoDetailDto { Id = "S1", Label = "Privacy", Valore = true } }, "key", "secret");

                NotificationDto2 active = client.GetNotifications(token, true).Single();
                client.DeleteNotification(token, active.Id);

                Assert.Equal("Studio chiuso", active.Message);
                Assert.Equal("Vecchia", client.GetNotifications(token, null).Single().Message);
                Assert.True(client.GetConsent(Doctor, "key", "secret").Single().Detail.Single().Valore);
                Assert.Equal("Privacy", client.GetConsensiAttivi("S").Single().Detail.Single().Label);
                Assert.False(string.IsNullOrEmpty(client.SetOrganization(new OrganizationDto { Name = "Studio" }, "key", "secret").Id));
                Assert.Throws<ClientException>(() => client.SetDocument(token, new DocumentDto { Paziente = Patient, Filename = "c.pdf" }));
            }
        }
    }
}
