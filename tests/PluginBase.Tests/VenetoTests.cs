using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Beans;
using Beans.Commons;
using DAO.Millewin;
using DogeServer;
using Elvetia.Millewin.Contract;
using Eu.Teltaza.MilleCommons.Beans;
using FhirServer;
using Microsoft.Win32;
using MilleBridge.Queue;
using QueueConsumer;
using Xunit;

namespace PluginBase.Tests
{
    /// <summary>
    /// The Veneto queue plug-in (017 on PluginBASE of 035) as QueueConsumer (100) runs it: loaded from Plugin_VENETO.dll,
    /// given the database and the user, a pass scheduled at once; signed in by a SAML assertion of the DOGE stand-in,
    /// flows to the FHIR stand-in, prescriptions to the DOGE stand-in.
    /// </summary>
    public class VenetoTests : IDisposable
    {
        private const string Project = "VENETO", Cf = "VNTMRC70A01L736K", Region = "050";
        private readonly DogeStub doge = new DogeStub(FreeUrl());
        private readonly FhirStub fhir = new FhirStub(FreeUrl() + "fhir/");

        private static string FreeUrl()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/";
            l.Stop();
            return url;
        }

        public VenetoTests()
        {
            var db = X1V1PluginTests.Db; // the registry and DSN of this test run
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            foreach (var name in new[] { Region, Environment.MachineName, "8D02" })
                File.Copy(Path.Combine(bin, "doge.cer"), Path.Combine(bin, name), true);
            foreach (var project in new[] { "0", "DOGE", "ARSENAL" })
            {
                Directory.CreateDirectory(Path.Combine(bin, @"NORVATEC\" + project));
                File.WriteAllText(Path.Combine(bin, @"NORVATEC\" + project, "_aut.tmp"), "00"); // no client certificate: plain HTTP
            }
            using (RegistryKey gate = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\mw_gate"))
            {
                gate.SetValue("CREDENZIALI_" + Project + "_attiva_criptazione", "no");
                gate.SetValue("CREDENZIALI_" + Project + "_attiva_criptazione_in_lettura", "no");
            }
            var pm = ManagerProxy.getInstance().PropertiesManager;
            pm.setResourceForRegion("mw_gate", "VENETO_url_invia_flussi_ACN", Region, fhir.BaseUrl);
            pm.setResourceForRegion("mw_gate", "VENETO_url_invia_indicatori", Region, fhir.BaseUrl);
            pm.setResourceForRegion("VENETO_FSE_ENVIRONMENT", "FSE_environment", Region, GarroRex.VenetoEnvironment.PRODUCTION);
            pm.setResourceForRegion(@"mw_gate\0", "use_saml_auth", Region, "1");
            pm.setResourceForRegion(@"mw_gate\0", "url", Region, doge.BaseUrl + "idp");
            pm.setResourceForRegion(@"mw_gate\0", "security_url", Region, doge.BaseUrl + "idp");
            pm.setResourceForRegion(@"mw_gate\0", "cert_file", Region, "doge.cer");
            pm.setResourceForRegion(GarroRex.PropertyManager.GENERIC_SERVICE_SECTION, GarroRex.PropertyManager.RESPONSE_SERVICE_URL, Region, doge.BaseUrl + "doge");
        }

        public void Dispose()
        {
            doge.Dispose();
            fhir.Dispose();
        }

        /// <summary>Signs the doctor in as the host does (a user of the database with VENETO credentials) and queues one row.</summary>
        private static QueueEntry QueueRow(string recordType, string data)
        {
            var medico = new User { IdMw = new IdMwUser("V" + MilleBridge.MilleBridgeUtility.getUid(6)), CodiceFiscale = Cf, CodiceRegione = Region, Tipo = TipoUtente.PRESCRIBENTE };
            using (var c = new Npgsql.NpgsqlConnection("Host=127.0.0.1;Database=millewin;Username=millewin;Password=millewin"))
            {
                c.Open();
                using (var cmd = new Npgsql.NpgsqlCommand("DELETE FROM users WHERE ut_cf = @cf; INSERT INTO users (userid, ut_cf, tipo_utente) VALUES (@u, @cf, 'T')", c))
                {
                    cmd.Parameters.AddWithValue("u", medico.IdMw.IdStr);
                    cmd.Parameters.AddWithValue("cf", Cf);
                    cmd.ExecuteNonQuery();
                }
            }
            var millewin = new DAO.Millewin.Millewin();
            millewin.Connetti("TEST", "QueueConsumer", null, null, X1V1PluginTests.Db);
            typeof(DAO.Millewin.Millewin).GetField("user", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(millewin, medico);
            Globals.Millewin = millewin;
            Globals.User = new ACNUser(medico);
            EncryptedCredentialsWrapper.SetCredenziali(Project, false, string.Empty, medico, new Credenziali { Username = "medico", Password = "segreta", Pincode = "1234" }, X1V1PluginTests.Db);

            var parametri = new Dictionary<string, QueueParameter>();
            parametri.AddParameter("dataRiferimento", "15/06/2026");
            parametri.AddParameter("IdTitolareAssistitoMw", medico.IdMw.IdStr);
            var row = new QueueEntry
            {
                Id = Guid.NewGuid().ToString(), ProjectName = Project, Status = "N", UserIdMw = medico.IdMw, RecordType = recordType,
                Data = data, DataSend = parametri.EncodeParameters(), DateIns = DateTime.Now, DateUpd = DateTime.Now,
            };
            using (var dao = new QueueConsumerDao(X1V1PluginTests.Db))
                dao.Create(row);
            return row;
        }

        private static QueueEntry RunPass(string rowId)
        {
            var services = new PluginServices();
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugin_VENETO.dll");
            services.AddPlugin(file);
            var plugin = services.AvailablePlugins.Find(file).Instance;
            plugin.Connection = X1V1PluginTests.Db;
            plugin.User = Globals.User;
            plugin.Start();
            plugin.property_set("schedule_now", string.Empty);
            plugin.Stop();
            using (var dao = new QueueConsumerDao(X1V1PluginTests.Db))
                return dao.Get(rowId);
        }

        private static string Bundle(string resource, string type) =>
            "<Bundle xmlns=\"http://hl7.org/fhir\"><type value=\"transaction\"/><entry><fullUrl value=\"urn:uuid:" + Guid.NewGuid() + "\"/><resource>" + resource +
            "</resource><request><method value=\"POST\"/><url value=\"" + type + "\"/></request></entry></Bundle>";

        // Job 2: the "patti aziendali" indicators bundle goes to the regional FHIR server with the SAML assertion.
        [Fact]
        public void IndicatorsRow_IsSentToTheFhirServer()
        {
            var row = QueueRow("I", Bundle("<Observation><status value=\"final\"/><code><text value=\"indicatore\"/></code><valueInteger value=\"7\"/></Observation>", "Observation"));

            QueueEntry done = RunPass(row.Id);

            Assert.True("S" == done.Status, done.Status + " " + done.Response);
            Assert.Contains(fhir.Resources.Keys, k => k.StartsWith("Observation/"));
            Assert.StartsWith("Bearer ", fhir.LastAuthorization);
        }

        // Job 1: an ACN flow whose care plan has no activity marked to send is closed with nothing sent.
        [Fact]
        public void AcnFlowRow_WithNothingMarkedToSend_IsClosedWithoutSending()
        {
            var row = QueueRow("F", Bundle("<CarePlan><status value=\"active\"/><intent value=\"plan\"/><subject><reference value=\"Patient/1\"/></subject><activity><detail><status value=\"completed\"/></detail></activity></CarePlan>", "CarePlan"));

            QueueEntry done = RunPass(row.Id);

            Assert.True("S" == done.Status, done.Status + " " + done.Response);
            Assert.Equal("Nessun dato da inviare.", done.Response);
            Assert.Empty(fhir.Resources);
        }

        // Job 3: a DEMAT prescription goes to DOGE with the doctor's VENETO credentials.
        [Fact]
        public void PrescriptionRow_IsSentToDoge()
        {
            var row = QueueRow("P", "<RicettaDoge><cfMedico1>" + Cf + "</cfMedico1><codRegione>" + Region + "</codRegione><codiceAss>BNCLRA80A41L736Y</codiceAss>" +
                "<DettaglioPrescrizione><codProdPrest>89.7</codProdPrest><quantita>1</quantita></DettaglioPrescrizione></RicettaDoge>");

            QueueEntry done = RunPass(row.Id);

            Assert.True("S" == done.Status, done.Status + " " + done.Response);
            // The stand-in numbers what it receives from 050A00000000001: DOGE now shows that prescription.
            Assert.Equal("0processed" + Environment.NewLine + "CA - " + GarroRex.VenetoMessage.MSG_SERV_PROCESSING, GarroRex.GarroRex.CallVisualizationService("050A00000000001",
                new Credentials { Username = "medico", Password = "segreta", Pincode = "1234" }, Cf, Cf, Cf, Region, "", null, null, doge.BaseUrl + "doge", null));
        }
    }
}
