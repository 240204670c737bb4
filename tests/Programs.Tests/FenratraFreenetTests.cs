using System;
using System.Linq;
using Beans;
using FreenetClient.Net45;
using Freenet.Commons;
using IntegrazioneFENRATRA;
using IntegrazioneFENRATRA.Strutture;
using Microsoft.Win32;
using Npgsql;
using Xunit;

namespace Programs.Tests
{
    public class FenratraFreenetTests
    {
        private static object Scalar(string sql)
        {
            using (var cnn = new NpgsqlConnection(TestSettings.Cnn))
            using (var cmd = new NpgsqlCommand(sql, cnn))
            {
                cnn.Open();
                return cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void FenratraStoreWritesTheImportedTherapyAndExamination()
        {
            TestSettings.Init();
            TestSettings.Sql("DELETE FROM cart_terap WHERE codice='FN039PAZ00000000000001'; DELETE FROM cart_accert WHERE codice='FN039PAZ00000000000001'");
            var ec = new ElementiClinici();
            ec.Add(new Terapia { Id = "FN039T1", IdPaziente = "FN039PAZ00000000000001", CodiceMinsan = "012345678", Nome = "FARMACO 10MG", Quantita = 2 });
            ec.Add(new Accertamento { Id = "FN039A1", IdPaziente = "FN039PAZ00000000000001", CodiceAccertamento = "89.7", Nome = "VISITA" });

            Assert.True(new LogicPrinelin().Store(ec));
            Assert.Equal("012345678", Scalar("SELECT co_codifa FROM cart_terap WHERE rowid='FN039T1' AND codice='FN039PAZ00000000000001'"));
            Assert.Equal("89.7", Scalar("SELECT ac_code FROM cart_accert WHERE rowid='FN039A1' AND codice='FN039PAZ00000000000001'"));
        }

        [Fact]
        public void FenratraListsTheDoctorsChronicPatientsMatchedToTheCharts()
        {
            TestSettings.Init();
            TestSettings.Sql("DELETE FROM pazienti WHERE codice='FN039PAZ00000000000002'; DELETE FROM nos_002 WHERE codice='FN039PAZ00000000000002';" +
                "INSERT INTO pazienti(codice,rowid,cognome,nome,codice_fiscale,sesso,nascita,pa_convenzione) VALUES ('FN039PAZ00000000000002','FN039R2','Verdi','Anna','VRDNNA50A41H501X','F','1950-01-01','S');" +
                "INSERT INTO nos_002(codice,pa_medi) VALUES ('FN039PAZ00000000000002','FN039MD')");
            using (new PrinelinServer.PrinelinStub("http://127.0.0.1:18740/MMG/", new[]
            {
                "medico39;VRDNNA50A41H501X;LS1;Verdi;Anna;250;Diabete", "medico39;BNCLCU50A01H501X;LS2;Bianchi;Luca;428;Scompenso", "altro;RSSMRA50A01H501X;LS3;Rossi;Mario;250;Diabete",
            }))
            {
                var cronici = new LogicPrinelin().GetPazienti(new IdMwUser("FN039MD"), new ClientPrinelin("medico39", "pwd", "S1").GetPazientiCronici());
                Assert.Equal(new[] { "VRDNNA50A41H501X", "BNCLCU50A01H501X" }, cronici.Select(c => c.PazientePrinelin.CodiceFiscale));
                Assert.Equal("FN039PAZ00000000000002", cronici[0].PazienteMW.IdMw.IdStr);
                Assert.Null(cronici[1].PazienteMW);
            }
        }

        // The region sends the ICD9 code with or without its dot; either finds the chart's problem.
        [Fact]
        public void FenratraFindsTheProblemOfTheIcd9Code()
        {
            TestSettings.Init();
            TestSettings.Sql("DELETE FROM cart_pazpbl WHERE codice='FN039PAZ00000000000003';" +
                "INSERT INTO cart_pazpbl (rowid, codice, userid, cp_code, data_open) VALUES ('FN039P3', 'FN039PAZ00000000000003', 'FN039MD', '250.00', '2020-01-10')");
            var paziente = new IdMwPatient("FN039PAZ00000000000003");
            Assert.Equal("FN039P3", new LogicPrinelin().GetIdProblema(paziente, "25000"));
            Assert.Equal("FN039P3", new LogicPrinelin().GetIdProblema(paziente, "250.00"));
        }

        // A prescription that fails to import keeps the last extraction date, so the next import fetches it again.
        [Fact]
        public void FenratraFailedPrescriptionIsFetchedAgain()
        {
            TestSettings.Init();
            TestSettings.Sql("DELETE FROM paz_opzioni WHERE codice='FN039PAZ00000000000004'");
            var medico = new User { CodiceFiscale = "MDCFNR70A01H501X", IdMw = new IdMwUser("FN039MD") };
            var senzaRicette = new IntegrazioneFENRATRA.ServicePrinelin.Prescrizione { DataPrescrizione = new DateTime(2026, 1, 10) };
            using (var import = new frmImportazione(medico, new LogicPrinelin(), null))
                Assert.False(import.ClassificaPrescrizioni(new[] { senzaRicette }, "Verdi Anna", new IdMwPatient("FN039PAZ00000000000004"), "01"));
            Assert.Null(Scalar("SELECT valore FROM paz_opzioni WHERE codice='FN039PAZ00000000000004' AND opzione='FENRATRADate'"));
        }

        [Fact]
        public void FenratraStoreOfNothingIsNotAnImport()
        {
            TestSettings.Init();
            Assert.False(new LogicPrinelin().Store(new ElementiClinici()));
        }

        [Fact]
        public void FreenetSearchListsTheRecordsSharedWithThePatient()
        {
            TestSettings.Init();
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Freenet"))
            {
                key.SetValue("ApiUrl", "http://127.0.0.1:18085/");
                key.SetValue("ClientId", "millewin");
                key.SetValue("ClientSecret", "local");
            }
            using (new FreenetServer.FreenetStub("http://127.0.0.1:18085/"))
            {
                // Another doctor shares a record of the patient.
                var other = new FreenetClientNet45Impl();
                var token = other.GetToken("http://127.0.0.1:18085/auth/token", "millewin", "local", "freenet", "CFALTRO", "CFALTRO");
                other.Update("http://127.0.0.1:18085/", token, new FreenetData { Appid = "freenet", Applicant = "CFALTRO", Data = "<paziente>RSSMRA80A01H501U</paziente>" });

                var cli = new FreenetCli.FreenetCli();
                Assert.NotEqual(string.Empty, cli.freenet_connetti("CFMEDICO", ""));
                Assert.Equal("[\"freenet/1\"]", cli.freenet_dammi_lista_pazienti("ROSSI", "MARIO", "RSSMRA80A01H501U", "CFALTRO"));
                Assert.Equal("[]", cli.freenet_dammi_lista_pazienti("BIANCHI", "LUCA", "BNCLCU80A01H501U", "CFALTRO"));
            }
        }

        [Fact]
        public void FreenetConnectionRefusedGivesNoConnection()
        {
            TestSettings.Init();
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Freenet"))
            {
                key.SetValue("ApiUrl", "http://127.0.0.1:18085/");
                key.SetValue("ClientSecret", "");
            }
            using (new FreenetServer.FreenetStub("http://127.0.0.1:18085/"))
                Assert.Equal(string.Empty, new FreenetCli.FreenetCli().freenet_connetti("CFMEDICO", ""));
        }
    }
}
