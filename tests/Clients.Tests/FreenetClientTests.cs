using System;
using System.Linq;
using Freenet.Commons;
using FreenetClient;
using FreenetClient.Commons;
using FreenetClient.Net45;
using FreenetClient.Net45.Xml;
using FreenetServer;
using Xunit;

namespace Clients.Tests
{
    public class FreenetClientTests
    {
        [Fact]
        public void GetTokenReturnsTheTokenTheServerIssues()
        {
            using (var server = new FreenetStub(Loopback.NewUrl()))
            {
                IFreenetClient client = new FreenetClientNet45Impl(timeout: 10000);
                string token = client.GetToken(server.TokenUrl, "group-1", "secret", "freenet", "RSSMRA70A01H501U", null);
                Assert.False(string.IsNullOrEmpty(token));
                Assert.NotEqual(token, client.GetToken(server.TokenUrl, "group-1", "secret", "freenet", "RSSMRA70A01H501U", "owner"));
            }
        }

        [Fact]
        public void UpdateThenGetAndSearchTheSharedRecord()
        {
            using (var server = new FreenetStub(Loopback.NewUrl()))
            {
                IFreenetClient client = new FreenetClientNet45Impl(timeout: 10000);
                string token = client.GetToken(server.TokenUrl, "group-1", "secret", "freenet", "RSSMRA70A01H501U", null);
                var update = new FreenetData { Appid = "Patient", Applicant = "RSSMRA70A01H501U", Owner = "VRDLGU60B02F205X", Organizationid = "org", Data = "{\"cf\":\"BNCLRA80C43L219Y\"}" };

                string id = client.Update(server.BaseUrl, token, update).Data;
                FreenetData got = client.Get(server.BaseUrl, token, new FreenetData { Appid = "Patient", Organizationid = "org", Data = id });
                FreenetData found = client.Search(server.BaseUrl, token, new FreenetData { Appid = "Patient", Organizationid = "org", Data = "BNCLRA80C43L219Y" });

                Assert.Equal(update.Data, got.Data);
                Assert.Equal("VRDLGU60B02F205X", got.Owner);
                Assert.Equal("[\"" + id + "\"]", found.Data);
            }
        }

        [Fact]
        public void SendWithAnUnknownTokenFails()
        {
            using (var server = new FreenetStub(Loopback.NewUrl()))
            {
                var ex = Assert.Throws<Exception>(() => new FreenetClientNet45Impl(timeout: 10000).Get(server.BaseUrl, "nope", new FreenetData { Data = "x" }));
                Assert.StartsWith("Invio fallito (Unauthorized)", ex.Message);
            }
        }

        [Fact]
        public void GetGruppoListsTheDoctorsOfTheGroup()
        {
            using (var server = new FreenetStub(Loopback.NewUrl()))
            {
                var client = new FreenetClientNet45Impl(timeout: 10000);
                client.GetToken(server.TokenUrl, "group-1", "secret", "freenet", "VRDLGU60B02F205X", null);
                client.GetToken(server.TokenUrl, "group-2", "secret", "freenet", "BNCLRA80C43L219Y", null);
                string token = client.GetToken(server.TokenUrl, "group-1", "secret", "freenet", "RSSMRA70A01H501U", null);

                var group = ((IFreenetPractitioner)client).GetGruppo(server.BaseUrl, token);

                Assert.Equal(new[] { "RSSMRA70A01H501U", "VRDLGU60B02F205X" }, group.Select(m => m.Codicefiscale).OrderBy(c => c));
                Assert.Equal("group-1", group[0].Groups[0].Id);
            }
        }

        [Fact]
        public void XmlRequestIsReadAndAnswered()
        {
            string request = "<freenet><header><cfrichiedente>RSSMRA70A01H501U</cfrichiedente><metodo>salvapaziente</metodo>" +
                "<parametri><idcartella>BNCLRA80C43L219Y</idcartella></parametri></header><dati><esenzioni><esenzione>" +
                "<codiceesenzione>048</codiceesenzione><descrizioneesenzione>Oncologia</descrizioneesenzione>" +
                "<datadecorrenza>20240315</datadecorrenza><datascadenza>bad</datascadenza></esenzione></esenzioni></dati></freenet>";

            Header header = new XmlManagerHeader().GetHeader(request);
            var bundle = new XmlManagerPatient().ParseSalvaPazienteRequest(request);

            Assert.Equal("salvapaziente", header.Metodo);
            Assert.Equal("BNCLRA80C43L219Y", header.Parametri.IdCartella);
            Assert.Equal("048", bundle.Esenzioni.Single().CodiceNazionale);
            Assert.Equal(new DateTime(2024, 3, 15), bundle.Esenzioni[0].DataDecorrenza);
            Assert.Null(bundle.Esenzioni[0].DataScadenza);
            Assert.Contains("<esito>KO</esito><errorecodice>7</errorecodice><erroredescrizione>IDCartella non valido</erroredescrizione>",
                new XmlManagerBase().GetErrorResponse("caricapaziente", Errore.E007_IDCartella_non_valido, "ignored"));
        }
    }
}
