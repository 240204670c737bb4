using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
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

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PluginBase.Tests
{
    /// <summary>
    /// The X1V1 queue plug-ins (PluginBaseX1V1 of 003 on PluginBASE of 035) as QueueConsumer (100) runs them: loaded from
    /// their Plugin_*.dll, given the database and the user, started, then a pass scheduled at once; against the X1V1
    /// gateway stand-in and the queue of the database that db/ creates.
    /// </summary>
    public class X1V1PluginTests : IDisposable
    {
        internal static readonly DBConnectionParams Db = new DBConnectionParams
        {
            HostName = "127.0.0.1", PortNumber = 5432, DataBaseName = "millewin", UserName = "millewin", UserPassword = "millewin",
        };

        private const string Project = "JALVEBEX";
        private const string Cf = "RSSMRA80A01H501U";
        private readonly string url;
        private readonly X1V1GatewayStub gateway;

        static X1V1PluginTests()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "pluginbase-tests-" + Guid.NewGuid().ToString("N")));
            using (RegistryKey dsn = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\pb_tests"))
            {
                dsn.SetValue("Driver", "PostgreSQL Unicode");
                dsn.SetValue("Servername", Db.HostName);
                dsn.SetValue("Port", "5432");
                dsn.SetValue("Database", Db.DataBaseName);
                dsn.SetValue("Username", Db.UserName);
                dsn.SetValue("Password", Db.UserPassword);
            }
            using (RegistryKey db = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Database"))
                db.SetValue("Connectstring", "DSN=pb_tests");
            using (RegistryKey gate = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\mw_gate"))
            {
                gate.SetValue("CREDENZIALI_" + Project + "_attiva_criptazione", "no");
                gate.SetValue("CREDENZIALI_" + Project + "_attiva_criptazione_in_lettura", "no");
            }
        }

        public X1V1PluginTests()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            url = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/";
            l.Stop();
            gateway = new X1V1GatewayStub(url, new Dictionary<string, string> { { Cf, "secret" } });
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\WsImpl_" + Project))
            {
                key.SetValue("Ws_EndpointBase_Security", url);
                key.SetValue("Ws_Endpoint_DOREQUESTSECURITYTOKEN", url);
                key.SetValue("Ws_Endpoint_DOLOGIN", url);
                key.SetValue("Ws_SAMLVersion_DOREQUESTSECURITYTOKEN", "SAML20");
                key.SetValue("Ws_SOAPVersion_DOREQUESTSECURITYTOKEN", "SOAP12");
                key.SetValue("Ws_SAMLVersion_DOLOGIN", "SAML20");
                key.SetValue("Ws_Timeout_DOREQUESTSECURITYTOKEN", "10000");
                key.SetValue("SSL_ForceSsl3Protocol", "false");
                key.SetValue("Ws_Endpoint_SAAAC", url);
                key.SetValue("Ws_SOAPVersion_SAAAC", "SOAP12");
                key.SetValue("Ws_Timeout_SAAAC", "10000");
            }
        }

        public void Dispose() { gateway.Dispose(); }

        /// <summary>Logs the doctor in as the host does and queues one row of the project for them.</summary>
        private static QueueEntry QueueRow(string password, string document)
        {
            var medico = new User { IdMw = new IdMwUser("P" + MilleBridgeUtility.getUid(6)), CodiceFiscale = Cf, CodiceRegione = "190", Tipo = TipoUtente.PRESCRIBENTE };
            var millewin = new DAO.Millewin.Millewin();
            millewin.Connetti("TEST", "QueueConsumer", null, null, Db);
            // The host's sign-in (DradeVia) stops at its hidden strings here, so the session's user is set as it leaves it.
            typeof(DAO.Millewin.Millewin).GetField("user", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(millewin, medico);
            Globals.Millewin = millewin;
            Globals.User = new ACNUser(medico);
            EncryptedCredentialsWrapper.SetCredenziali(Project, false, string.Empty, medico, new Credenziali { Username = Cf, Password = password }, Db);

            var parametri = new Dictionary<string, QueueParameter>();
            parametri.AddParameter(QueueParameter.TIPO_DP, "SAAAC");
            parametri.AddParameter(QueueParameter.XML_TYPE, "XML");
            parametri.AddParameter(QueueParameter.XML_FILENAME, "richiesta.xml");
            parametri.AddParameter(QueueParameter.MODO_INS, QueueParameter.MODO_INS_AUTO);
            parametri.AddParameter(QueueParameter.RICETTA_ELETTRONICA, "SAAAC");
            var row = new QueueEntry
            {
                Id = Guid.NewGuid().ToString(), ProjectName = Project, Status = "N", UserIdMw = medico.IdMw, RecordType = "C",
                Data = document, DataSend = parametri.EncodeParameters(), DateIns = DateTime.Now, DateUpd = DateTime.Now,
            };
            using (var dao = new QueueConsumerDao(Db))
                dao.Create(row);
            return row;
        }

        private static QueueEntry RunPass(string rowId)
        {
            var services = new PluginServices();
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Plugin_X1V1_JALVEBEX.dll");
            services.AddPlugin(file);
            var plugin = services.AvailablePlugins.Find(file).Instance;
            plugin.Connection = Db;
            plugin.User = Globals.User;
            plugin.Start();
            plugin.property_set("schedule_now", string.Empty);
            plugin.Stop();
            using (var dao = new QueueConsumerDao(Db))
                return dao.Get(rowId);
        }

        [Fact]
        public void APassWhoseLoginTheGatewayRefusesLeavesTheRowToBeRetried()
        {
            var row = QueueRow("wrong", "<?xml version=\"1.0\"?><PRPA_IN201305UV02 xmlns=\"urn:hl7-org:v3\"><id>VRDLGU70B02F205X</id></PRPA_IN201305UV02>");

            QueueEntry done = RunPass(row.Id);

            Assert.Contains(gateway.Requests, r => r.Contains(Cf));
            Assert.True("E" == done.Status, done.Status + " " + done.Response);
        }
    }
}
