using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Eu.Teltaza.MilleCommons.FhirManager;
using FhirServer;
using Hl7.Fhir.Model;
using Xunit;

namespace Regional.Tests
{
    public class ElvetiaFhirManagerTests
    {
        private static FhirStub NewServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return new FhirStub("http://127.0.0.1:" + port + "/fhir/");
        }

        private static Bundle Transaction(params Resource[] resources)
        {
            var bundle = new Bundle { Type = Bundle.BundleType.Transaction };
            foreach (var r in resources)
                bundle.Entry.Add(new Bundle.EntryComponent { Resource = r, Request = new Bundle.RequestComponent { Method = Bundle.HTTPVerb.POST, Url = r.TypeName } });
            return bundle;
        }

        [Fact]
        public void SendBundle_ThenSearch_FindsThePatientWithTheSamlBearerAndLogsTheExchange()
        {
            using (var server = NewServer())
            {
                var files = new List<string>();
                var manager = new FhirManager(server.BaseUrl, (m, l, n) => { }, (text, file, overwrite) => files.Add(file));
                var patient = new Patient { Identifier = { new Identifier("http://hl7.it/sid/codiceFiscale", "RSSMRA70A01H501U") } };

                var sent = (Bundle)manager.SendBundle(Transaction(patient));
                Assert.Equal("201 Created", sent.Entry.Single().Response.Status);

                string json = FhirManager.FhirServiceSearch(server.BaseUrl, "Hl7.Fhir.Model.Patient", new[] { "identifier=RSSMRA70A01H501U" },
                    "<saml:Assertion/>", null, 0, (m, l, n) => { }, (t, f, o) => { });
                Assert.Contains("RSSMRA70A01H501U", json);
                Assert.Equal("Bearer PHNhbWw6QXNzZXJ0aW9uLz4=", server.LastAuthorization);
                Assert.Equal(2, files.Count);
            }
        }

        [Fact]
        public void FhirServiceSearch_SearchesTheResourceTypeItIsGiven()
        {
            using (var server = NewServer())
            {
                server.Resources["CarePlan/1"] = new CarePlan { Id = "1", Status = RequestStatus.Active, Intent = CarePlan.CarePlanIntent.Plan,
                    Identifier = { new Identifier("urn:oid:2.16.840.1.113883.2.9.4.3.2", "PT-0001") } };

                string json = FhirManager.FhirServiceSearch(server.BaseUrl, "Hl7.Fhir.Model.CarePlan", new[] { "identifier=PT-0001" },
                    "<saml:Assertion/>", null, 0, (m, l, n) => { }, (t, f, o) => { });

                Assert.Contains("\"resourceType\":\"CarePlan\"", json);
                Assert.Contains("PT-0001", json);
            }
        }

        [Fact]
        public void DeleteCarePlan_SendsThePlanRevoked()
        {
            using (var server = NewServer())
            {
                var manager = new FhirManager(server.BaseUrl, (m, l, n) => { }, (t, f, o) => { });
                manager.DeleteCarePlan(Transaction(new CarePlan { Status = RequestStatus.Active, Intent = CarePlan.CarePlanIntent.Plan }));

                Assert.Equal(RequestStatus.Revoked, ((CarePlan)server.Resources.Values.Single()).Status);
            }
        }
    }
}
