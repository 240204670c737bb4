using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Beans;
using Beans.Commons;
using DAO.Millewin;
using Elvetia.Millewin.Contract;
using Eu.Teltaza.MilleCommons.Beans;
using Microsoft.Win32;
using MilleBridge;
using MilleBridge.Queue;
using QueueConsumer;
using Utility;
using X1V1GatewayServer;
using Xunit;

namespace PluginBase.Tests
{
    /// <summary>
    /// The GARROVO FSE queue plug-in (132, on PluginBaseX1V1) as QueueConsumer runs it, against the X1V1 gateway stand-in:
    /// a non-legacy row (Base64 document, request_xml naming the patient's TS code and fiscal code) is checked against
    /// the stored patient after the gateway login.
    /// </summary>
    public class GarroVoFseTests : IDisposable
    {
        private const string Project = "1802932358";
        private const string Cf = "RSSMRA80A01H501U";
        private readonly X1V1GatewayStub gateway;

        public GarroVoFseTests()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/";
            l.Stop();
            gateway = new X1V1GatewayStub(url, new Dictionary<string, string> { { Cf, "secret" } });
            // X1V1PluginTests' static set-up gives this process its registry and the database DSN.
            var db = X1V1PluginTests.Db;
            using (RegistryKey gate = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\mw_gate"))
            {
                gate.SetValue("CREDENZIALI_" + Project + "_attiva_criptazione", "no");
                gate.SetValue("CREDENZIALI_" + Project + "_attiva_criptazione_in_lettura", "no");
            }
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\WsImpl_" + Project))
            {
                foreach (var k in new[] { "Ws_EndpointBase_Security", "Ws_Endpoint_DOREQUESTSECURITYTOKEN", "Ws_Endpoint_DOLOGIN", "Ws_Endpoint_SAAAC" })
                    key.SetValue(k, url);
                key.SetValue("Ws_SAMLVersion_DOREQUESTSECURITYTOKEN", "SAML20");
                key.SetValue("Ws_SOAPVersion_DOREQUESTSECURITYTOKEN", "SOAP12");
                key.SetValue("Ws_SAMLVersion_DOLOGIN", "SAML20");
                key.SetValue("Ws_Timeout_DOREQUESTSECURITYTOKEN", "10000");
                key.SetValue("SSL_ForceSsl3Protocol", "false");
                key.SetValue("Ws_SOAPVersion_SAAAC", "SOAP12");
                key.SetValue("Ws_Timeout_SAAAC", "10000");
            }
        }

        public void Dispose() { gateway.Dispose(); }

        [Fact]
        public void ARowForAPatientTheDatabaseDoesNotHoldIsClosedUnsentAfterTheLogin()
        {
            var db = X1V1PluginTests.Db;
            var medico = new User { IdMw = new IdMwUser("P" + MilleBridgeUtility.getUid(6)), CodiceFiscale = Cf, CodiceRegione = "190", Tipo = TipoUtente.PRESCRIBENTE };
            var millewin = new DAO.Millewin.Millewin();
            millewin.Connetti("TEST", "QueueConsumer", null, null, db);
            typeof(DAO.Millewin.Millewin).GetField("user", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(millewin, medico);
            Globals.Millewin = millewin;
            Globals.User = new ACNUser(medico);
            EncryptedCredentialsWrapper.SetCredenziali(Project, false, string.Empty, medico, new Credenziali { Username = Cf, Password = "secret" }, db);

            var parametri = new Dictionary<string, QueueParameter>();
            parametri.AddParameter(QueueParameter.TIPO_DP, "SAAAC");
            parametri.AddParameter(QueueParameter.XML_TYPE, "XML");
            parametri.AddParameter(QueueParameter.XML_FILENAME, "richiesta.xml");
            parametri.AddParameter(QueueParameter.MODO_INS, QueueParameter.MODO_INS_AUTO);
            parametri.AddParameter("legacy", "false");
            parametri.AddParameter("json_request", "true");
            parametri.AddParameter("external_code", Guid.NewGuid().ToString("N").Substring(0, IdMwPatient.IdLength));
            parametri.AddParameter("request_xml", "<gs1:XDW.WorkflowDocument xmlns:gs1=\"urn:ihe:iti:xdw:2011\" xmlns:hl7=\"urn:hl7-org:v3\"><gs1:recipients><gs1:intendedRecipient><gs1:addr>"
                + "<hl7:streetAddressLine>TS_PATIENT_CODE=T=123^x</hl7:streetAddressLine><hl7:streetAddressLine>TaxID=a|NI$" + Cf + "^x</hl7:streetAddressLine>"
                + "</gs1:addr></gs1:intendedRecipient></gs1:recipients></gs1:XDW.WorkflowDocument>");
            var row = new QueueEntry
            {
                Id = Guid.NewGuid().ToString(), ProjectName = Project, Status = "N", UserIdMw = medico.IdMw, RecordType = "C",
                Data = Convert.ToBase64String(Encoding.UTF8.GetBytes("<?xml version=\"1.0\"?><referto/>")), DataSend = parametri.EncodeParameters(), DateIns = DateTime.Now, DateUpd = DateTime.Now,
            };
            using (var dao = new QueueConsumerDao(db))
                dao.Create(row);

            var services = new PluginServices();
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugin_X1V1_GARROVO_FSE.dll");
            services.AddPlugin(file);
            var plugin = services.AvailablePlugins.Find(file).Instance;
            plugin.Connection = db;
            plugin.User = Globals.User;
            plugin.Start();
            plugin.property_set("schedule_now", string.Empty);
            plugin.Stop();
            QueueEntry done;
            using (var dao = new QueueConsumerDao(db))
                done = dao.Get(row.Id);

            Assert.True("7" == done.Status && done.Response.StartsWith("Errore in verifica dati assistito"), done.Status + " " + done.Response);
            Assert.Equal(string.Empty, done.Data ?? string.Empty);
            Assert.Contains(gateway.Requests, r => r.Contains(Cf));
            Assert.Single(gateway.Requests);
        }
    }
}
