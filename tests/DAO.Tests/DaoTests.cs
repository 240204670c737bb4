using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Beans;
using MilleBridge;
using MilleBridge.DBModel;
using Npgsql;
using Xunit;

namespace DAO.Tests
{
    /// <summary>
    /// The DAO (078 + 124) jobs in the host's remote mode (a DBConnectionParams given), on the
    /// database that db/ creates: sign-in, municipalities, clinical lists, options, prescription forms.
    /// </summary>
    public class DaoTests
    {
        private static readonly Utility.DBConnectionParams Db = DaoBaseTests.Db;

        private static void Sql(string sql, params (string name, object value)[] pars)
        {
            using (var cnn = new NpgsqlConnection($"Host={Db.HostName};Port={Db.PortNumber};Database={Db.DataBaseName};Username={Db.UserName};Password={Db.UserPassword}"))
            {
                cnn.Open();
                using (var cmd = new NpgsqlCommand(sql, cnn))
                {
                    foreach (var (name, value) in pars)
                        cmd.Parameters.AddWithValue(name, value);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        private static string NewUser(string password, string tipo = "T")
        {
            string id = "U" + MilleBridgeUtility.getUid(6);
            string md5 = string.Concat(MD5.Create().ComputeHash(Encoding.Default.GetBytes(password.ToUpperInvariant())).Select(b => b.ToString("X2")));
            using (var storage = new MilleDbStorage(Db))
                Assert.True(storage.SaveBeans(new users { userid = id, nomepass = "nick" + id, ut_cf = "CF" + id, tipo_utente = tipo, parola = md5 }));
            return id;
        }

        [Fact]
        public void LoginManager_RefusesAWrongPasswordAndAnUnknownUser()
        {
            string id = NewUser("pwd");
            var millewin = new DAO.Millewin.Millewin();
            millewin.Connetti("TEST", "DAO", null, null, Db);
            string error = null;

            Assert.False(new LoginManager(millewin).bAccept("nick" + id, "altra", ref error, Db));
            Assert.Equal("Nome utente o password non validi", error);
            Assert.False(new LoginManager(millewin).bAccept("nessuno" + id, "pwd", ref error, Db));
            Assert.Equal("Nome utente o password non validi", error);
        }

        [Fact]
        public void MillepatPorting_DecodesMunicipalities()
        {
            string istat = MilleBridgeUtility.getUid(6);
            Sql("INSERT INTO comuni (codice_istat, codice_catastale, nome, provincia) VALUES (@i, @c, @n, 'ZZ')", ("i", istat), ("c", "Z" + istat.Substring(0, 3)), ("n", "Borgo" + istat));

            Assert.Equal("Z" + istat.Substring(0, 3), MillepatPorting.DecodificaCatastaleDaIstat(istat, Db));
            Assert.Equal(istat, MillepatPorting.GetIstatFromDenominazione("borgo" + istat, Db));
            Assert.Null(MillepatPorting.DecodificaCatastaleDaComune("Borgo", Db));
        }

        [Fact]
        public void MillepatPorting_AllergyList_AddsTheIntolerancesAndKeepsOnlyEvidencesWhenAsked()
        {
            string paz = "P" + Guid.NewGuid().ToString("N").Substring(0, 21);
            Sql("INSERT INTO cart_allergie (rowid, codice, al_des, evidenza, data_open) VALUES (@r, @c, 'Graminacee', 'S', now()), (@r2, @c, 'Polvere', 'N', now())",
                ("r", paz + "a"), ("r2", paz + "b"), ("c", paz));
            Sql("INSERT INTO cart_intoll (rowid, codice, in_codes, in_codifa, in_attivo, data_open) VALUES (@r, @c, 'Amoxicillina', '012345678', 'S', now())", ("r", paz + "i"), ("c", paz));

            var all = MillepatPorting.GetListaAllergie(new IdMwPatient(paz), false, Db);
            Assert.Equal(new[] { paz + "a", paz + "b", paz + "i" }, all.Select(a => a.Id).OrderBy(x => x));
            var evidenze = MillepatPorting.GetListaAllergie(new IdMwPatient(paz), true, Db);
            Assert.DoesNotContain(evidenze, a => a.Id == paz + "b");
        }

        [Fact]
        public void MillepatPorting_ReadsATableOptionOnlyWhenOneRowMatches()
        {
            string table = "opzioni\\t" + MilleBridgeUtility.getUid(6);
            Sql("INSERT INTO elenco_tabelle (tabella, chiave1) VALUES (@t, '080')", ("t", table));
            Assert.Equal("080", MillepatPorting.get_opzione(TipoOpzione.TabelleOmogenee, null, table, Db));

            Sql("INSERT INTO elenco_tabelle (tabella, chiave1) VALUES (@t, '090')", ("t", table));
            Assert.True(string.IsNullOrEmpty(MillepatPorting.get_opzione(TipoOpzione.TabelleOmogenee, null, table, Db)));
        }

        [Fact]
        public void Millewin_SetExtendedImpegnativa_StoresTheNreOfTheForm()
        {
            string paz = "P" + Guid.NewGuid().ToString("N").Substring(0, 21);
            Sql("INSERT INTO cart_impegnative (rowid, codice, data_open) VALUES (@r, @c, now())", ("r", paz + "r"), ("c", paz));
            var millewin = new DAO.Millewin.Millewin();
            millewin.Connetti("TEST", "DAO", null, null, Db);

            Assert.Equal(string.Empty, millewin.SetExtendedImpegnativa(paz, paz + "r", "NRE", "080A00000001"));
            using (var storage = new MilleDbStorage(Db))
                Assert.Equal("080A00000001", storage.ScalarExecute("SELECT nre FROM cart_impegnative WHERE rowid = '" + paz + "r'"));
            Assert.Null(millewin.SetExtendedImpegnativa(paz, "mancante", "NRE", "x"));
        }

        // The host engine (Millewin.Server, COM), which Mono cannot create: its incentive dataset holds
        // one service of type P per code given.
        public class IncentiveEngine
        {
            private readonly string[] codes;
            private int row;
            public IncentiveEngine(params string[] codes) { this.codes = codes; }
            public string get_error() => "";
            public string new_object(string classe, string parametro) => "h1";
            public string call_method_pipe(string handle, string metodo, string parametri) => "";
            public void destroy_object(string handle) { }
            public string call_method(string handle, string metodo, string parametro)
            {
                if (metodo == "rowcount") return codes.Length.ToString();
                if (metodo == "setrow") { row = int.Parse(parametro) - 1; return ""; }
                switch (parametro)
                {
                    case "data_esecuzione": return "2026-03-02";
                    case "codice_mw_tipo_pip": return "P";
                    case "id_paziente_mw": return "PAZ1";
                    case "codice_mw_pip": return codes[row];
                    default: return "";
                }
            }
        }

        [Fact]
        public void Millewin_IncentiveVisits_TakeTheTypeOfTheirCode()
        {
            var millewin = new DAO.Millewin.Millewin();
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            object millepat = typeof(DAO.Millewin.Millewin).GetField("millepat", flags).GetValue(millewin);
            millepat.GetType().GetField("ole_millepat", flags).SetValue(millepat, new IncentiveEngine("0000313", "0000312", "0000024", "0000289"));
            millepat.GetType().GetField("ole_millepatType", flags).SetValue(millepat, typeof(IncentiveEngine));

            var visite = millewin.GetListaPPIPAdiADp(new DateTime(2026, 3, 1), new DateTime(2026, 3, 31), new IdMwUser("MED0001"));

            Assert.Equal(new[] { Tipologia.RSADomiciliare, Tipologia.ADInternistico, Tipologia.ADPalliativaIntegrato, Tipologia.ADIntegrato },
                visite.Select(v => v.Tipologia).ToArray());
        }

        [Fact]
        public void MilleApp_DrivesTheRunningHostOverItsBus()
        {
            using (var bus = new HostBus.HostBusStub("http://127.0.0.1:18103/"))
            {
                Utility.HostBusSettings.Url = bus.BaseUrl;
                var app = new MilleApp();
                app.Connetti("", "x");
                Assert.False(app.isConnected);

                app.Connetti("medico", "x");
                Assert.True(app.isConnected);
                Assert.Equal(0, app.SetCurrentPatient("P1"));
            }
        }

        [Fact]
        public void MilleMessage_PutsTheLinkOnTheOccurrenceItNames()
        {
            using (var message = new MilleMessage.MilleMessage(MilleMessage.MilleMessageType.DEMO_APRI_SITO_MILLEWIN, null))
            {
                var label = message.Controls.OfType<System.Windows.Forms.Panel>().SelectMany(p => p.Controls.OfType<System.Windows.Forms.LinkLabel>()).Single();
                var link = label.Links.Cast<System.Windows.Forms.LinkLabel.Link>().Single();

                Assert.Equal(label.Text.LastIndexOf("qui", StringComparison.Ordinal), link.Start);
                Assert.Equal("OPEN_URL=www.vendor.example", link.LinkData);
            }
        }
    }
}
