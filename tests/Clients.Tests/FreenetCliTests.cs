using System;
using System.IO;
using System.Linq;
using Freenet.Commons;
using FreenetClient.Net45;
using FreenetServer;
using MilleBridge.Adapter;
using Microsoft.Win32;
using Npgsql;
using Utility;
using Xunit;

namespace Clients.Tests
{
    /// <summary>
    /// The COM component FreenetCli (050) as the host calls it, against the Freenet stand-in and the
    /// host database: a doctor sends back a patient brought in from a colleague's record, and a
    /// bring-in creates the colleague as a guest doctor.
    /// </summary>
    public class FreenetCliTests : IDisposable
    {
        const string Cs = "Host=127.0.0.1;Database=millewin;Username=millewin;Password=millewin";
        readonly string doctor = "F" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
        readonly string patient;
        readonly string cfDoctor, cfPatient, cfRemote;
        readonly FreenetStub server = new FreenetStub(Loopback.NewUrl());

        public FreenetCliTests()
        {
            patient = doctor + "000000000000000";
            cfDoctor = "MDC" + doctor + "X";
            cfPatient = "PZN" + doctor + "Y";
            cfRemote = "VRD" + doctor + "Z";
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "freenetcli_tests_" + Guid.NewGuid().ToString("N")));
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Database"))
                key.SetValue("Connectstring", "DSN=freenetcli_tests");
            using (var dsn = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\freenetcli_tests"))
            {
                dsn.SetValue("Servername", "127.0.0.1"); dsn.SetValue("Port", "5432"); dsn.SetValue("Database", "millewin");
                dsn.SetValue("Username", "millewin"); dsn.SetValue("Password", "millewin");
                dsn.SetValue("port", "5432"); // as db/registry ships it, beside Port
            }
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Freenet"))
            {
                key.SetValue("ApiUrl", server.BaseUrl); key.SetValue("ClientId", "millewin"); key.SetValue("ClientSecret", "local");
            }
            // A patient brought in earlier from the colleague's record (its mw-xtac row), changed since.
            Sql("INSERT INTO users (userid, ut_cf, nomeuser, cognomeuser) VALUES (@d, @cfd, 'PAOLO', 'GIALLI')",
                "INSERT INTO pazienti (codice, cognome, nome, codice_fiscale, pa_convenzione, data_upd, time_last) VALUES (@p, 'Viola', 'Marta', @cfp, 'S', now(), now())",
                "INSERT INTO nos_002 (codice, pa_medi, tel_cell, data_upd, time_last) VALUES (@p, @d, '3339876543', now(), now())",
                "INSERT INTO cart_immagini (codice, rowid, tabella, tipo, userid, dati) VALUES (@p, 'mw-xtac', 'paziente', 'X', @d, " +
                "'<DatiImportazione><datatime_acquisizione_cartella>2024-01-02 10:11:12.123</datatime_acquisizione_cartella><idCartella>freenet/1</idCartella>" +
                "<cfTitolareRemoto>" + cfRemote + "</cfTitolareRemoto><versione>1.0</versione></DatiImportazione>')");
        }

        public void Dispose()
        {
            server.Dispose();
            Sql("DELETE FROM cart_immagini WHERE codice = @p", "DELETE FROM nos_002 WHERE codice = @p", "DELETE FROM pazienti WHERE codice = @p",
                "DELETE FROM figure WHERE ut_code = @d OR fi_medi IN (SELECT userid FROM users WHERE ut_cf = @cfr)",
                "DELETE FROM users WHERE userid = @d OR ut_cf = @cfr");
        }

        [Fact]
        public void RinviaPazienti_SendsTheChangedPatientToTheColleaguesRecord()
        {
            var com = new FreenetCli.FreenetCli();
            Assert.NotEqual("", com.freenet_connetti(cfDoctor, ""));

            com.freenet_rinvia_pazienti(patient);

            string id = Newtonsoft.Json.Linq.JArray.Parse(com.freenet_dammi_lista_pazienti("", "", cfPatient, cfRemote)).Single().ToString();
            var sent = System.Xml.Linq.XDocument.Parse(new FreenetClientNet45Impl().Get(server.BaseUrl, com.freenet_connetti(cfDoctor, ""), new FreenetData { Data = id }).Data);
            Assert.Equal(cfRemote, (string)sent.Root.Element("header").Element("cfdestinazione"));
            Assert.Equal("freenet/1", (string)sent.Root.Element("header").Element("parametri").Element("idcartella"));
            Assert.Equal("Viola", (string)sent.Root.Element("dati").Element("anagrafica").Element("cognome"));
        }

        [Fact]
        public void AcquisisciPaziente_CreatesTheColleagueAsAGuestOnceTheUserListsRead()
        {
            var client = new FreenetClientNet45Impl();
            string colleague = client.GetToken(server.TokenUrl, "millewin", "local", "freenet", cfRemote, cfRemote);
            string id = client.Update(server.BaseUrl, colleague, new FreenetData { Appid = "freenet", Applicant = cfRemote, Owner = cfRemote,
                Data = "<cartella><assistito><codice_fiscale>" + cfPatient + "B</codice_fiscale><ssn>S</ssn></assistito></cartella>" }).Data;
            var com = new FreenetCli.FreenetCli();
            com.freenet_connetti(cfDoctor, "");

            // (the record's patient is not written: PrilaVia's template of the patient's data is lost); a second
            // bring-in finds the guest the first made
            for (int i = 0; i < 2; i++)
                Assert.Contains("Codice Fiscale non definito", Record.Exception(() => com.freenet_acquisisci_paziente("", id, cfRemote)).Message);

            var guest = new UserAdapter(GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString())).GetList().Single(u => u.CodiceFiscale == cfRemote && u.SonoOspite);
            Assert.Equal(7, guest.IdMw.IdStr.Length);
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
                        cmd.Parameters.AddWithValue("cfr", cfRemote);
                        cmd.ExecuteNonQuery();
                    }
            }
        }
    }
}
