using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using IXRIVEX;
using Npgsql;
using Xunit;

namespace Certificates.Tests
{
    public class IxrivexTests
    {
        internal static readonly Utility.DBConnectionParams Db = new Utility.DBConnectionParams
        {
            HostName = "127.0.0.1", PortNumber = 5432, DataBaseName = "millewin", UserName = "millewin", UserPassword = "millewin"
        };

        internal static void Sql(string sql)
        {
            using (var cnn = new NpgsqlConnection("Host=127.0.0.1;Database=millewin;Username=millewin;Password=millewin"))
            {
                cnn.Open();
                using (var cmd = new NpgsqlCommand(sql, cnn))
                    cmd.ExecuteNonQuery();
            }
        }

        [Fact]
        public void DiabetesPathwayTakesTheLatestReportedHbA1cAndThePressureOfTheDoctorsPatients()
        {
            const string paz = "IX042PAZ00000000000001", med = "IX042MD";
            foreach (var t in new[] { "cart_accert", "cart_pazpbl", "cart_press", "nos_002", "pazienti" })
                Sql($"DELETE FROM {t} WHERE codice = '{paz}'");
            Sql($"INSERT INTO pazienti (codice, rowid, cognome, nome, nascita) VALUES ('{paz}', 'IX042R1', 'Verdi', 'Anna', '1950-05-05');" +
                $"INSERT INTO nos_002 (codice, pa_medi) VALUES ('{paz}', '{med}');" +
                $"INSERT INTO cart_pazpbl (rowid, codice, userid, cp_code, nome_pbl, data_open) VALUES ('IX042P1', '{paz}', '{med}', '250.50', 'Diabete', '2020-01-10');" +
                $"INSERT INTO cart_accert (rowid, codice, userid, ac_code, ac_val, data_open) VALUES ('IX042A1', '{paz}', '{med}', 'Glyc', '7.9', '2024-01-10')," +
                $"('IX042A2', '{paz}', '{med}', 'Glyc', '6.8', '2025-03-01'), ('IX042A3', '{paz}', '{med}', 'Glyc', NULL, '2025-06-01');" +
                $"INSERT INTO cart_press (rowid, codice, userid, p_max, p_min, data_open) VALUES ('IX042S1', '{paz}', '{med}', '135', '85', '2025-02-02'), ('IX042S2', '{paz}', '{med}', '140', '90', '2025-01-05')");

            var pdta = new IVAQlib(Db).GetPdta2(new DateTime(2025, 12, 31), med).Single(p => p.CodicePaziente.IdStr == paz);

            var diabete = pdta.ListDiabete.Single();
            Assert.Equal("250.50", diabete.RegICDIXdiabete);
            Assert.Equal("6.8", diabete.RegGlicata); // the newest with a result; the unreported one is left out
            Assert.True(diabete.RegPao);
            Assert.Equal(new DateTime(2025, 2, 2), diabete.DataRegPao);
        }

        [Fact]
        public void CopdPathwayTakesTheLatestBronchodilatorAndTheFluVaccine()
        {
            const string paz = "IX042PAZ00000000000003", med = "IX042M3";
            foreach (var t in new[] { "cart_terap", "cart_vaccini", "cart_pazpbl", "nos_002", "pazienti" })
                Sql($"DELETE FROM {t} WHERE codice = '{paz}'");
            Sql("DELETE FROM farmaci WHERE minsan = 'IX042F1'; INSERT INTO farmaci (minsan, nome, atc) VALUES ('IX042F1', 'Salbutamolo', 'R03AC02');" +
                $"INSERT INTO pazienti (codice, rowid, cognome, nome, nascita) VALUES ('{paz}', 'IX042R3', 'Blu', 'Ada', '1940-02-02');" +
                $"INSERT INTO nos_002 (codice, pa_medi) VALUES ('{paz}', '{med}');" +
                $"INSERT INTO cart_pazpbl (rowid, codice, userid, cp_code, data_open) VALUES ('IX042P3', '{paz}', '{med}', '496', '2021-01-10');" +
                $"INSERT INTO cart_terap (rowid, codice, userid, co_codifa, data_open) VALUES ('IX042T1', '{paz}', '{med}', 'IX042F1', '2025-02-01')," +
                $"('IX042T2', '{paz}', '{med}', 'IX042F1', '2025-04-01');" +
                $"INSERT INTO cart_vaccini (rowid, codice, userid, va_code, va_data) VALUES ('IX042V1', '{paz}', '{med}', 'V048', '2025-10-15')");

            var bpco = new IVAQlib(Db).GetPdta2(new DateTime(2025, 12, 31), med).Single().ListBPCO.Single();

            Assert.True(bpco.BroncoDilatatoreATCR03);
            Assert.Equal(new DateTime(2025, 4, 1), bpco.DataATCR03);
            Assert.True(bpco.VaccInfluenza);
            Assert.Equal(new DateTime(2025, 10, 15), bpco.DataVaccinoInfluenza);
        }

        [Fact]
        public void Pdta3PathwayKeepsTheGlycatedHaemoglobinAndTheAnticoagulantProblemOfADiabetic()
        {
            const string paz = "IX042PAZ00000000000004", med = "IX042M4";
            foreach (var t in new[] { "cart_accert", "cart_pazpbl", "nos_002", "pazienti" })
                Sql($"DELETE FROM {t} WHERE codice = '{paz}'");
            Sql($"INSERT INTO pazienti (codice, rowid, cognome, nome, nascita) VALUES ('{paz}', 'IX042R4', 'Neri', 'Elsa', '1945-03-03');" +
                $"INSERT INTO nos_002 (codice, pa_medi) VALUES ('{paz}', '{med}');" +
                $"INSERT INTO cart_pazpbl (rowid, codice, userid, cp_code, data_open) VALUES ('IX042P4', '{paz}', '{med}', '250.00', '2020-01-10'), ('IX042P5', '{paz}', '{med}', 'I67.8', '2021-01-10');" +
                $"INSERT INTO cart_accert (rowid, codice, userid, ac_code, ac_val, data_open) VALUES ('IX042A4', '{paz}', '{med}', '092.24.005', '7.1', '2025-03-01')");

            var pdta = new PDTA3data(Db).EstraiDati(med, new DateTime(2025, 1, 1), new DateTime(2025, 12, 31)).Single();

            Assert.Equal("7.1", pdta.DiabetePdtaList.Single().RegGlicata);
            Assert.Equal("I67.8", pdta.TaoNaoList.Single().CodiceTao);
        }

        // The host's connection after the indicators' fill (its SQL is not in the code): the doctor's rows of
        // registry.IXRIVEX_stats, one per indicator code, summed as each select asks.
        private class StatsConnection : RealProxy
        {
            private readonly Dictionary<string, int> rows;
            public StatsConnection(Dictionary<string, int> rows) : base(typeof(Elvetia.Millewin.Contract.IMillewin)) { this.rows = rows; }
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                string sql = call.MethodName == "ExecuteSelect" ? (string)call.Args[0] : null;
                object ret = sql == null ? (object)true
                    : new List<string> { rows.Where(r => !sql.Contains(" AND codice = ") || sql.EndsWith(" AND codice = '" + r.Key + "'")).Sum(r => r.Value).ToString() };
                return new ReturnMessage(ret, null, 0, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void StatsCountThePatientsOverFourteenByTheirOwnCode()
        {
            var rows = new Dictionary<string, int> { ["paz14"] = 50, ["paz18"] = 45, ["paz40"] = 30, ["hba1c"] = 7 };
            var stats = new IXRIVEXData((Elvetia.Millewin.Contract.IMillewin)new StatsConnection(rows).GetTransparentProxy()).GetIXRIVEXStats(new DateTime(2025, 12, 31), "IX042M5");

            Assert.Equal(50, stats.Paz14);
            Assert.Equal(45, stats.Paz18);
        }

        [Fact]
        public void IndicatorsExportAsXmlAndTransformThroughTheStylesheet()
        {
            // more smokers recorded than adults: the share is capped at 1, written in two digits
            var stats = new IXRIVEX.Resources.IXRIVEXStats { Paz18 = 120, TotFumo = 150 };
            var lib = new IVAQlib(Db);
            var doc = lib.GetIxrivexXML(new IXRIVEXIndicatori(stats).GetResults(120, true), new DateTime(2026, 3, 31),
                new Beans.User { Nome = "Mario", Cognome = "Rossi", CodiceFiscale = "RSSMRA70A01H501U" });
            string xsl = Path.Combine(Path.GetTempPath(), "ixrivex_" + Guid.NewGuid().ToString("N") + ".xsl");
            File.WriteAllText(xsl, "<xsl:stylesheet version='1.0' xmlns:xsl='http://www.w3.org/1999/XSL/Transform'><xsl:output method='text'/>" +
                "<xsl:template match='/'><xsl:value-of select='//COGNOME'/>|<xsl:value-of select='//DATA_ESTRAZIONE'/>|<xsl:value-of select='//FUMO'/></xsl:template></xsl:stylesheet>");

            Assert.Equal("Rossi|20260331|01", lib.TransformXML(doc, xsl).TrimStart('\uFEFF'));
            File.Delete(xsl);
        }
    }
}
