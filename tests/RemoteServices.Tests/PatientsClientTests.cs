using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using System.Linq;
using System.Configuration;
using Beans;
using DAO.Millewin;
using Elvetia.NORVATEC.PatientsClient;
using Microsoft.Win32;
using Npgsql;
using PatientsRegistry;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RemoteServices.Tests
{
    /// <summary>
    /// The GARROVO_FSE patient calls of PATIENTS_client, through PatientServer's BRINORIACore, against
    /// the registry stand-in on 127.0.0.1 that answers from a doctor and patients put in the database.
    /// </summary>
    public class PatientsClientTests : IDisposable
    {
        const string Cs = "Host=127.0.0.1;Database=millewin;Username=millewin;Password=millewin";
        readonly string doctor = "T" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
        readonly string patient = "P" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
        readonly string cfDoctor, cfPatient;
        readonly PatientsRegistryStub registry;
        readonly string url = NewUrl();

        static PatientsClientTests()
        {
            // The host database through the registry's DSN, in a registry of this process only.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "remoteservices_tests_" + Guid.NewGuid().ToString("N")));
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Database"))
                key.SetValue("Connectstring", "DSN=remoteservices_tests");
            using (var dsn = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\remoteservices_tests"))
            {
                dsn.SetValue("Servername", "127.0.0.1"); dsn.SetValue("Port", "5432"); dsn.SetValue("Database", "millewin");
                dsn.SetValue("Username", "millewin"); dsn.SetValue("Password", "millewin");
            }
            // As the client starts (its static constructor): appSettings through the secure proxy,
            // which keeps one copy for the process (GARROVO_FSE's setup writes the registry's
            // addresses into it); the 030 and secure-file tests below read it too.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(PATIENTS_client).TypeHandle);
        }

        public PatientsClientTests()
        {
            cfDoctor = "MDC" + doctor + "X";
            cfPatient = "PZN" + patient + "Y";
            Sql("INSERT INTO users (userid, ut_cf, nomeuser, cognomeuser) VALUES (@d, @cfd, 'MARIO', 'VERDI')",
                "INSERT INTO pazienti (codice, cognome, nome, codice_fiscale, sesso, nascita, comune_di_nascita, codice_comune_nasc, provincia_nascita, pa_convenzione) " +
                "VALUES (@p, 'Rossi', 'Anna', @cfp, 'F', '1980-05-01', 'AOSTA', '007003', 'AO', 'S')",
                "INSERT INTO nos_002 (codice, pa_medi, pa_dscelta, pa_ind, pa_cap, pa_cit, pa_pro, tel_cell) VALUES (@p, @d, now() - interval '30 days', 'VIA ROMA 1', '11100', 'AOSTA', 'AO', '3331234567')",
                "INSERT INTO cart_virtual (rowid, codice, item_id, virtual_id, virtual_sub_id, valore, data_upd) VALUES (@p, @p, 'identificativo', 'identificativo_privato', '020MPI', 'MPI' || @p, now())",
                "INSERT INTO cart_paz_ese (rowid, codice, cod_ese, motese, dese, dscdese) VALUES (@p, @p, '048.0', 'Tumori', '2024-01-10', '2030-01-10')");
            registry = new PatientsRegistryStub(url, Cs);
            // The address of the registry, as GARROVO_FSE reads it (mw_gate setting).
            ManagerProxy.getInstance().PropertiesManager.setResourceForNation("mw_gate", "GARROVO_FSE_url_base", url.TrimEnd('/'));
        }

        public void Dispose()
        {
            registry.Dispose();
            Sql("DELETE FROM cart_paz_ese WHERE codice = @p", "DELETE FROM cart_virtual WHERE codice = @p", "DELETE FROM nos_002 WHERE codice = @p",
                "DELETE FROM pazienti WHERE codice = @p", "DELETE FROM users WHERE userid = @d");
        }

        User Doctor => new User { IdMw = new IdMwUser(doctor), CodiceFiscale = cfDoctor, CodiceRegione = "020", CodiceAsl = "101", Cognome = "VERDI", Nome = "MARIO" };

        Credenziali Cred => new Credenziali { Username = "medico", Password = "segreta", Pincode = "1234" };

        // 018 job 2: the COM component Garrovo.FSE answers the host's patient lookup in the host XML.
        [Fact]
        public void Garrovo_GetAnagrafica_IsThePatientOfTheRegistry()
        {
            var xml = XDocument.Parse(new Garrovo.FSE.SoapHelper().GetAnagrafica(cfDoctor, "020", "101", "medico", "segreta", "1234", cfPatient));
            Assert.Equal(cfPatient, (string)xml.Descendants("PAZIENTE").Single().Element("codice_fiscale"));
        }

        [Fact]
        public void Anagrafica_IsThePatientOfTheRegistryInTheHostXml()
        {
            var xml = XDocument.Parse(PATIENTS_client.GetXmlInFormatoMw_Anagrafica("GARROVO_FSE", Doctor, Cred, null, cfPatient));

            var p = xml.Descendants("PAZIENTE").Single();
            Assert.Equal("ROSSI", (string)p.Element("cognome"));
            Assert.Equal(cfPatient, (string)p.Element("codice_fiscale"));
            Assert.Equal("F", (string)p.Element("sesso"));
            Assert.Equal("1980-05-01", (string)p.Element("NASCITA").Element("data_evento"));
            Assert.Equal("MPI" + patient, (string)p.Element("IDENTIFICATIVO_PRIVATO").Element("identificativo"));
            Assert.Equal("048", (string)p.Element("ESENZIONE").Element("codice_nazionale_esenzione"));
            Assert.Equal(cfDoctor, (string)xml.Root.Element("MMG").Element("codice_fiscale"));
        }

        [Fact]
        public void ListaAnagrafiche_HoldsTheDoctorsPatients()
        {
            var xml = XDocument.Parse(PATIENTS_client.GetXmlInFormatoMw_ListaAnagrafiche("GARROVO_FSE", Doctor, Cred, null));

            Assert.Equal(new[] { cfPatient }, xml.Descendants("PAZIENTE").Select(p => (string)p.Element("codice_fiscale")));
            Assert.Equal("yes", (string)xml.Root.Attribute("elenco_completo_assistiti"));
        }

        [Fact]
        public void Esenzione_IsTheExemptionListOfThePatientWithThatMpi()
        {
            var xml = XDocument.Parse(PATIENTS_client.GetXmlInFormatoMw_Esenzione("GARROVO_FSE", Doctor, Cred, null, "MPI" + patient));

            Assert.Equal("Esenzioni", xml.Root.Name.LocalName);
            Assert.Equal("Esenzioni", (string)xml.Root.Element("tipo_xml"));
            Assert.Equal("no", (string)xml.Root.Attribute("elenco_completo_assistiti"));
            var e = xml.Descendants("ESENZIONE").Single();
            Assert.Equal("048", (string)e.Element("codice_nazionale_esenzione"));
            Assert.Equal("0", (string)e.Element("codice_icd9_cm"));
            Assert.Equal("2030-01-10", (string)e.Element("data_scadenza_esenzione"));
        }

        // The host forces the exemption service's address: the query goes there, not to the configured base.
        [Fact]
        public void Garrovo_GetEsenzione_AsksTheForcedExemptionEndpoint()
        {
            ManagerProxy.getInstance().PropertiesManager.setResourceForNation("mw_gate", "GARROVO_FSE_url_base", "http://127.0.0.1:1");

            var xml = XDocument.Parse(new Garrovo.FSE.SoapHelper().GetEsenzione(cfDoctor, "020", "101", "medico", "segreta", "1234", "MPI" + patient,
                "", url + "sa4rest/mba/getAssistito", ""));

            Assert.Equal("048", (string)xml.Descendants("ESENZIONE").Single().Element("codice_nazionale_esenzione"));
        }

        [Fact]
        public void Esenzione_OfAnMpiTheRegistryDoesNotKnow_Throws()
        {
            var ex = Assert.ThrowsAny<Exception>(() => PATIENTS_client.GetXmlInFormatoMw_Esenzione("GARROVO_FSE", Doctor, Cred, null, "MPI-NONE"));
            Assert.Contains("Ricevuti 0 pazienti", ex.Message);
        }

        [Fact]
        public void ScelteERevoche_ListsAsChoicesThePatientsWithoutMpiTheRegistryHolds()
        {
            string other = patient + "B";
            Sql("INSERT INTO pazienti (codice, cognome, nome, codice_fiscale, pa_convenzione) VALUES (@p || 'B', 'Bianchi', 'Luca', @cfp || 'B', 'S')",
                "INSERT INTO nos_002 (codice, pa_medi, pa_dscelta) VALUES (@p || 'B', @d, now() - interval '2 days')");
            try
            {
                var xml = XDocument.Parse(PATIENTS_client.GetXmlInFormatoMw_ListaScelteERevocheEAssenti("GARROVO_FSE", Doctor, Cred, null));

                var choice = xml.Descendants("PAZIENTE").Single();
                Assert.Equal(cfPatient + "B", (string)choice.Element("codice_fiscale"));
                Assert.Equal(other, (string)choice.Element("IDENTIFICATIVO_PRIVATO").Element("identificativo"));
                Assert.Equal("no", (string)xml.Root.Attribute("elenco_completo_assistiti"));
                Assert.Equal("", (string)xml.Root.Attribute("elenco_codici_mw_esa_dei_pazienti_assenti"));
            }
            finally
            {
                Sql("DELETE FROM nos_002 WHERE codice = @p || 'B'", "DELETE FROM pazienti WHERE codice = @p || 'B'");
            }
        }

        // 091 jobs 2-3 in the MELSARIX regions: the doctor's patients with their exemptions, from
        // the national SAC's lists through PatientsFactory's MELSARIX handler.
        [Fact]
        public void Melsarix_GetPatients_IsTheDoctorsListWithTheIncomeExemptions()
        {
            Sql("INSERT INTO cart_paz_ese (rowid, codice, cod_ese, motese, dese, dscdese) VALUES (@p || 'E', @p, 'E01', 'Reddito', '2025-04-01', '2027-03-31')");
            string exemptions = ConfigurationManager.AppSettings["melsarix.exemptions"];
            ConfigurationManager.AppSettings["melsarix.patients"] = url + "ElencoAssistiti";
            ConfigurationManager.AppSettings["melsarix.exemptions"] = url + "ListaEsentiReddito";
            try
            {
                var practitioner = new RemoteServicesCommons.Models.Practitioner { CountyCode = "140", ASLCode = "201",
                    Credentials = new RemoteServicesCommons.Models.Credentials { Username = cfDoctor, Password = "segreta", Pincode = "1234" } };

                var p = PatientServer.Core.CoreFactory.GetCoreInstance("140").GetPatients(practitioner, null, null, true, null, null, null, null, null).NewPatients.Single();

                Assert.Equal(cfPatient, p.FiscalCode);
                Assert.Equal("Rossi", p.Surname);
                Assert.Equal("E01", p.Exemptions.Single().NationalCode);
                Assert.Equal(new DateTime(2027, 3, 31), p.Exemptions[0].ExpireDate);
            }
            finally
            {
                ConfigurationManager.AppSettings["melsarix.exemptions"] = exemptions;
            }
        }

        // 202 VenetoGetNewPatientList: the new choices of the Veneto list (the FHIR search of the
        // VENETO handler, with the token DogeCom hands on), not yet in the chart.
        [Fact]
        public void Veneto_ScelteERevoche_ListsThePatientsOfTheRegionsListNotInTheChart()
        {
            Sql("INSERT INTO pazienti (codice, cognome, nome, codice_fiscale, pa_convenzione) VALUES (@p || 'B', 'Bianchi', 'Luca', @cfp || 'B', 'N')",
                "INSERT INTO nos_002 (codice, pa_medi, pa_dscelta) VALUES (@p || 'B', @d, now() - interval '2 days')");
            try
            {
                var xml = XDocument.Parse(PATIENTS_client.GetXmlInFormatoMw_ListaScelteERevocheEAssenti("VENETO", new User { CodiceFiscale = cfDoctor }, null, null, 10000, url + "fhir", "", "<Assertion/>"));

                var choice = xml.Descendants("PAZIENTE").Single();
                Assert.Equal(cfPatient + "B", (string)choice.Element("codice_fiscale"));
                Assert.Equal(patient + "B", (string)choice.Element("IDENTIFICATIVO_PRIVATO").Element("identificativo"));
                Assert.Equal("", (string)xml.Root.Attribute("elenco_codici_mw_esa_dei_pazienti_assenti"));
            }
            finally
            {
                Sql("DELETE FROM nos_002 WHERE codice = @p || 'B'", "DELETE FROM pazienti WHERE codice = @p || 'B'");
            }
        }

        [Fact]
        public void Norneza_IdentifiesTheCitizenThroughTheSissSoapService()
        {
            ConfigurationManager.AppSettings["030.patients"] = url + "siss";
            var core = PatientServer.Core.CoreFactory.GetCoreInstance("030");
            var practitioner = new RemoteServicesCommons.Models.Practitioner { CountyCode = "030" };

            var found = core.GetPatients(practitioner, new List<string> { cfPatient }, null, true, null, null, "token", null, null);
            var p = found.NewPatients.Single();
            Assert.Equal("0000", found.Code);
            Assert.Equal("Rossi", p.Surname);
            Assert.Equal(new DateTime(1980, 5, 1), p.BirthDate);
            Assert.Equal("048.0", p.Exemptions.Single().NationalCode);
            Assert.Equal(cfDoctor, p.ExtraInfo.Single(e => e.Key == "practitionerFiscalCode").Value);

            var missing = core.GetPatients(practitioner, new List<string> { "NONE" + cfPatient }, null, true, null, null, "token", null, null);
            Assert.Equal("W001", missing.Code);
            Assert.Empty(missing.NewPatients);
        }

        [Fact]
        public void SecureConfig_ReadsAKeyVaultReferenceFromTheSecureFile()
        {
            Assert.Equal("http://127.0.0.1:8088/esenzioni", ConfigurationManager.AppSettings["melsarix.exemptions"]);
            Assert.Equal("plain", ConfigurationManager.AppSettings["plain.setting"]);
        }

        [Fact]
        public void AnotherProject_HasNoSinglePatientCall()
        {
            Assert.Throws<NotSupportedException>(() => PATIENTS_client.GetXmlInFormatoMw_Anagrafica("VENETO", Doctor, Cred, null, cfPatient));
        }

        void Sql(params string[] statements)
        {
            using (var cnn = new NpgsqlConnection(Cs))
            {
                cnn.Open();
                foreach (var s in statements)
                    using (var cmd = new NpgsqlCommand(s, cnn))
                    {
                        cmd.Parameters.AddWithValue("d", doctor); cmd.Parameters.AddWithValue("p", patient);
                        cmd.Parameters.AddWithValue("cfd", cfDoctor); cmd.Parameters.AddWithValue("cfp", cfPatient);
                        cmd.ExecuteNonQuery();
                    }
            }
        }

        static string NewUrl()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return "http://127.0.0.1:" + port + "/";
        }
    }
}
