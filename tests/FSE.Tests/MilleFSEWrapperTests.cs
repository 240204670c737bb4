using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml.Linq;
using Eu.Teltaza.MilleCommons.Utility;
using FseIniServer;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FSE.Tests
{
    public class MilleFSEWrapperTests
    {
        private const string Cda = "<ClinicalDocument><title>Referto</title><patient>RSSMRA80A01H501U</patient></ClinicalDocument>";

        [Fact]
        public void GetPdf_RendersTheCdaAndCarriesItEmbedded()
        {
            string xsl = Path.Combine(Path.GetTempPath(), "fse_cda_test.xsl");
            File.WriteAllText(xsl, "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"><xsl:template match=\"/\"><html><body><p><xsl:value-of select=\"//title\"/></p><p><xsl:value-of select=\"//patient\"/></p></body></html></xsl:template></xsl:stylesheet>");

            byte[] pdf = new MilleFSEWrapper.MilleFSEWrapper().GetPdf(Cda, xsl);

            Assert.Equal("%PDF", Encoding.ASCII.GetString(pdf, 0, 4));
            string[] embedded = PdfUtils.PdfA3_ExtractEmbeddedFiles(pdf);
            Assert.Equal(Cda, Encoding.UTF8.GetString(Convert.FromBase64String(Assert.Single(embedded))));
        }

        [Fact]
        public void RegionalFse_PublishedDocumentIsFoundAndRetrieved()
        {
            using (var stub = new FseIniStub(NewUrl()))
            {
                Configure(stub.BaseUrl);
                var wrapper = new MilleFSEWrapper.MilleFSEWrapper("LANVEDOR", "MDCFSC70A01H501X", "200", "201", "Rossi", "Mario");
                var credentials = new Dictionary<string, object> { { "username", "mario" }, { "password", "pw" }, { "pincode", "1234" } };
                string pdf = Convert.ToBase64String(Encoding.UTF8.GetBytes("%PDF-referto"));

                var published = XDocument.Parse(wrapper.MetadataReport("MDCFSC70A01H501X", "RSSMRA80A01H501U", credentials, pdf, null, "REF", "N", "protocollo", "42"));
                Assert.Equal("OK", (string)published.Root.Element("Code"));
                string id = (string)published.Root.Element("Message");

                var found = XDocument.Parse(wrapper.DocumentsSearch("MDCFSC70A01H501X", "RSSMRA80A01H501U", null, null, null, "REF", credentials));
                Assert.Contains(id, found.ToString());

                var retrieved = XDocument.Parse(wrapper.DocumentRetrieval("MDCFSC70A01H501X", "RSSMRA80A01H501U", id, "REPO", "", "REF", credentials));
                Assert.Equal(pdf, (string)retrieved.Root.Element("Content"));
            }
        }

        // 047 GartaVo.GetStatoFSE asks the status with no credentials (the wrapper's own Dao(null)) for the doctor
        // of that tax code, in his region (the installation's, opzioni\regione) and ASL (users.ut_usl).
        [Fact]
        public void RegionalFse_StatusNamesThePatientSummary()
        {
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Database"))
                key.SetValue("Connectstring", "DSN=fse_tests");
            using (var dsn = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\fse_tests"))
                foreach (var (name, value) in new[] { ("Servername", "127.0.0.1"), ("Port", "5432"), ("Database", "millewin"), ("Username", "millewin"), ("Password", "millewin") })
                    dsn.SetValue(name, value);
            Sql("INSERT INTO users (userid, ut_cf, ut_usl) VALUES (@u, @cf, '201'); INSERT INTO elenco_tabelle (tabella, chiave1) VALUES (@t, '200')");
            using (var stub = new FseIniStub(NewUrl()))
            try
            {
                Configure(stub.BaseUrl);
                var wrapper = new MilleFSEWrapper.MilleFSEWrapper("LANVEDOR", "VRGFSE70A01H501X", "200", "201");
                var credentials = new Dictionary<string, object> { { "username", "mario" }, { "password", "pw" } };
                string id = (string)XDocument.Parse(wrapper.MetadataReport("VRGFSE70A01H501X", "RSSMRA80A01H501U", credentials, "UFNT", null, "PSS", "N", "protocollo", "43")).Root.Element("Message");

                var status = XDocument.Parse(new Elvetia.Lanvedor.Services.GartaVo().GetStatoFSE("RSSMRA80A01H501U", "VRGFSE70A01H501X")).Root;
                Assert.Equal(("OK", "200"), ((string)status.Element("Code"), (string)status.Element("CountyCode")));
                Assert.Equal(id, (string)status.Element("DocumentIDPSS"));
            }
            finally
            {
                Sql("DELETE FROM users WHERE userid = @u; DELETE FROM elenco_tabelle WHERE tabella = @t AND chiave1 = '200'");
            }
        }

        private static void Sql(string sql)
        {
            using (var cnn = new Npgsql.NpgsqlConnection("Host=127.0.0.1;Database=millewin;Username=millewin;Password=millewin"))
            using (var cmd = new Npgsql.NpgsqlCommand(sql, cnn) { Parameters = { new Npgsql.NpgsqlParameter("u", "VREGF01"), new Npgsql.NpgsqlParameter("cf", "VRGFSE70A01H501X"), new Npgsql.NpgsqlParameter("t", @"opzioni\regione") } })
            {
                cnn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        private static string NewUrl()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return "http://127.0.0.1:" + port + "/fseini/";
        }

        /// <summary>The host's settings (HKLM\SOFTWARE\Elvetia-Dedalus\mw_gate): the regional
        /// FSE server is on, each service at the stand-in.</summary>
        private static void Configure(string baseUrl)
        {
            DAO.Millewin.ManagerProxy.InitMW();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Dedalus\mw_gate"))
            {
                key.SetValue("FSE_SERVER_REF_attiva", "yes");
                key.SetValue("FSE_SERVER_useCertificateNameForIssuer", "no");
                foreach (string service in new[] { "MetadataReport", "DocumentsSearch", "DocumentRetrieval", "GetFseStatus" })
                {
                    key.SetValue("FSE_SERVER_endpoint_" + service, baseUrl + service);
                    key.SetValue("FSE_SERVER_endpoint_200_" + service, "");
                    key.SetValue("FSE_SERVER_timeout_" + service, "10000");
                }
            }
        }
    }
}
