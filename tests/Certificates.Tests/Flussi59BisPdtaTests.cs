using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Beans;
using Elvetia.Millewin.Contract;
using Flussi59BisCom;
using Microsoft.Win32;
using Xunit;
using static Certificates.Tests.IxrivexTests;
using static Certificates.Tests.Flussi59BisTests;

namespace Certificates.Tests
{
    // 160 (COM Flussi59Bis.1.0) jobs 3-6: the PDTA-15 file, the lifestyle window, the PDF report and the send's
    // login dialog, on a host connection logged in as the host does it (Start's own login needs the host's COM engine).
    public class Flussi59BisPdtaTests
    {
        private const string Paz = "P160PAZ000000000000001", Med = "P160MED";
        private static readonly User Medico = new User { IdMw = new IdMwUser(Med), CodiceFiscale = "BNCNNA70A41H501X", CodiceRegionale = "1234", CodiceRegione = "050", CodiceAsl = "115", Cognome = "Bianchi", Nome = "Anna" };
        private static readonly List<string> Seen = new List<string>();

        // Closes each modal box the windows open, keeping its caption.
        private static void WithBoxes(Action run)
        {
            EventHandler answer = (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                {
                    Seen.Add(f.Text);
                    f.Close();
                }
            };
            Seen.Clear();
            Application.Idle += answer;
            try { run(); }
            finally { Application.Idle -= answer; }
        }

        private static DAO.Millewin.Millewin Host()
        {
            // the host's database as the windows find it (its DSN)
            using (RegistryKey dsn = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\ODBC\ODBC.INI\f160_tests"))
                foreach (var v in new[] { ("Servername", "127.0.0.1"), ("Port", "5432"), ("Database", "millewin"), ("Username", "millewin"), ("Password", "millewin") })
                    dsn.SetValue(v.Item1, v.Item2);
            using (RegistryKey db = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Database"))
                db.SetValue("Connectstring", "DSN=f160_tests");
            foreach (var t in new[] { "cart_accert", "cart_pazpbl", "nos_002", "pazienti" })
                Sql($"DELETE FROM {t} WHERE codice = '{Paz}'");
            Sql($"DELETE FROM user_opzioni WHERE userid = '{Med}';" +
                $"INSERT INTO pazienti (codice, rowid, cognome, nome, nascita, pa_convenzione, codice_fiscale) VALUES ('{Paz}', 'P160R1', 'Verdi', 'Anna', '1950-05-05', 'S', 'VRDNNA50E45H501X');" +
                $"INSERT INTO nos_002 (codice, pa_medi) VALUES ('{Paz}', '{Med}');" +
                $"INSERT INTO cart_pazpbl (rowid, codice, userid, cp_code, data_open) VALUES ('P160P1', '{Paz}', '{Med}', '250.00', '2020-01-10');" +
                $"INSERT INTO cart_accert (rowid, codice, userid, ac_code, ac_val, data_open) VALUES ('P160A1', '{Paz}', '{Med}', 'NPANCDN000ITA090', 'pos', '2025-03-01')," +
                $"('P160A2', '{Paz}', '{Med}', 'NPHDG0N000ITA011', '12U/L', '2025-04-01')");
            var millewin = new DAO.Millewin.Millewin();
            millewin.Connetti("1.01", string.Empty, Medico, Db);
            return millewin;
        }

        [Fact]
        public void ThePdta15FileOfAltaPadovanaZipsEachPatientsCodedPathway()
        {
            // what the form's EstraiPdta15 and SalvaXml ask of the manager
            var host = Host();
            Sql($"DELETE FROM cart_press WHERE codice = '{Paz}'; INSERT INTO cart_press (rowid, codice, userid, p_max, p_min, data_open) VALUES " +
                $"('P160S1', '{Paz}', '{Med}', '150', '95', '2025-02-01'), ('P160S2', '{Paz}', '{Med}', '130', '80', '2025-05-01')");
            var manager = new ManagerPdta15(Db, host);
            DateTime da = new DateTime(2025, 1, 1), a = new DateTime(2025, 12, 31);
            var pdta = manager.GetDizionarioPdta15(Medico.IdMw, false, da, a, CodiceAziendaSanitaria.AziendaULSS15);
            string file = Path.Combine(Path.GetTempPath(), manager.GetNomeFile("Bianchi", CodiceAziendaSanitaria.AziendaULSS15, da, a) + ".xml");
            manager.StampaAltaPadovana(file, CodiceAziendaSanitaria.AziendaULSS15, pdta, Medico, a);

            var doc = new XmlDocument();
            using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipFile(file))
            {
                Assert.Equal("Ulss n. 6 Euganea!", zip.ZipFileComment);
                doc.Load(zip.GetInputStream(zip.GetEntry("Bianchi-25-25.zip")));
            }
            File.Delete(file);
            Assert.Equal("VRDNNA50E45H501X", doc.SelectSingleNode("//assistito/codicefiscale").InnerText);
            Assert.Equal("12", doc.SelectSingleNode("//pdta/RegMCV10Anni").InnerText); // the unit is dropped
            Assert.Equal("P", doc.SelectSingleNode("//diabetepdta15/RegGlicata").InnerText); // "pos" is coded
            Assert.Equal("130", doc.SelectSingleNode("//diabetepdta15/RegPAOmax").InnerText); // the newest reading
        }

        [Fact]
        public void APdta15FileThatCannotBeWrittenIsReportedToTheForm()
        {
            string file = Path.Combine(Path.GetTempPath(), "p160-" + Guid.NewGuid().ToString("N"), "Bianchi.xml");
            Assert.ThrowsAny<IOException>(() => new ManagerPdta15(Db, null).StampaAltaPadovana(file, CodiceAziendaSanitaria.AziendaULSS15,
                new Dictionary<Assistito59Bis, PDTA15>(), Medico, new DateTime(2025, 12, 31)));
        }

        [Fact]
        public void TheLifestyleSearchForTheDoctorFindsNothingWhileItsExaminationCodesAreHidden()
        {
            var millewin = Host();
            WithBoxes(() =>
            {
                using (var form = new FormEstrStiliVita((IMillewin)new Flussi59BisTests.HostEngine(millewin, Medico).GetTransparentProxy(), ""))
                {
                    form.Show(); // the previous month, the doctor chosen among the associates
                    Assert.Same(Medico, ((ComboBox)Field(form, "comboBoxMediciAssociati")).SelectedItem);
                    Assert.Equal(DateTime.Today.AddDays(1 - DateTime.Today.Day).AddMonths(-1), ((DateTimePicker)Field(form, "dateTimePickerDa")).Value);

                    ((Button)Field(form, "AggiornaButton")).PerformClick();
                    for (int i = 0, after = 0; i < 400 && after < 10; i++, after += Seen.Count > 0 ? 1 : 0)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(50);
                    }

                    // the codes searched for are in the assembly's string table, not in the repo: one notice, and no send
                    Assert.Single(Seen);
                    Assert.Empty((System.Collections.IDictionary)Field(form, "_PazientiMWconAccertamenti"));
                    Assert.False(((Button)Field(form, "SalvaEUscitaButton")).Visible);
                }
            });
        }

        [Fact]
        public void StartAfterTheLifestyleWindowsLoginHandsTheExtractionWindowTheDatabase()
        {
            // Start_StiliVita has logged the component's connection in, without connection parameters; then Start opens the 59-bis window
            var component = new Flussi59Bis();
            typeof(Flussi59Bis).GetField("mw", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(component, new Flussi59BisTests.HostEngine(Host(), Medico).GetTransparentProxy());
            WithBoxes(() => component.Start("", "", "", ""));
            using (var form = Application.OpenForms.OfType<FormEstr59Bis>().Single())
                Assert.Equal("millewin", ((Utility.DBConnectionParams)Field(form, "m_availableConnParams"))?.DataBaseName);
        }

        [Fact]
        public void ThePdfReportStopsAtTheEnginesLicenceCheck()
        {
            // the engine stand-in knows no vendor key: the report is refused before a page is drawn
            var ex = Assert.Throws<Exception>(() => PrintFlussi.PrintReport(new List<Assistito59Bis>(), "59BIS", "01/03/2026", "31/03/2026", Medico,
                new List<string>(), OpzioniPDF.Tutto, "106", new List<string>()));
            Assert.Equal("Unlock Error", ex.Message);
        }

        [Fact]
        public void TheSendsLoginDialogOffersTheSavedCredentialsAndRequiresAPassword()
        {
            var millewin = Host();
            WithBoxes(() =>
            {
                using (var login = new FormMultiLogin(millewin) { AskUsername = true })
                {
                    login.Show();
                    login.Username = "rep160";
                    login.Password = "pw160";
                    ((Button)Field(login, "btSalvaCredenziali")).PerformClick();
                }
                using (var login = new FormMultiLogin(millewin) { AskUsername = true })
                {
                    login.Show();
                    Assert.Equal(("rep160", "pw160"), (login.Username, login.Password));
                    login.Password = string.Empty;
                    ((Button)Field(login, "btOk")).PerformClick();
                    Assert.Equal(DialogResult.None, login.DialogResult); // a password is required
                    Assert.Equal(new[] { "Autenticazione Multi-Login" }, Seen);
                }
            });
        }
    }
}
