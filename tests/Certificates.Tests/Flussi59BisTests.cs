using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using Beans;
using Elvetia.Millewin.Contract;
using Flussi59BisCom;
using LACN;
using Xunit;
using static Certificates.Tests.IxrivexTests;

namespace Certificates.Tests
{
    // 160 (COM Flussi59Bis.1.0) jobs 1-2: the window Flussi59Bis.Start opens, for a doctor of ULSS 6 (106, a
    // flow saved to file), on a host connection logged in as the host does it.
    public class Flussi59BisTests
    {
        private const string Paz = "F160PAZ000000000000001", Med = "F160MED";
        private static readonly User Medico = new User { IdMw = new IdMwUser(Med), CodiceFiscale = "BNCNNA70A41H501X", CodiceRegionale = "1234", CodiceRegione = "050", CodiceAsl = "106", Cognome = "Bianchi", Nome = "Anna" };

        // The doctor's associates, hospital stays and PPIP come only from the host program's engine (Millewin.Server),
        // which Mono cannot create: this connection answers those with the doctor and no stays or PPIP, and hands every
        // other call to DAO's Millewin.
        internal class HostEngine : RealProxy
        {
            private readonly DAO.Millewin.Millewin millewin;
            private readonly User medico;
            public HostEngine(DAO.Millewin.Millewin millewin, User medico) : base(typeof(IMillewin)) { this.millewin = millewin; this.medico = medico; }
            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                try
                {
                    object ret = call.MethodName == "GetListaAssocianti" ? new List<User> { medico }
                        : call.MethodName == "GetListaRicoveri" ? new List<Ricovero>()
                        : call.MethodName == "GetListaPPIPAdiADp" ? (object)new List<Visita>()
                        : call.MethodBase.Invoke(millewin, call.Args);
                    return new ReturnMessage(ret, call.Args, call.ArgCount, call.LogicalCallContext, call);
                }
                catch (TargetInvocationException ex)
                {
                    return new ReturnMessage(ex.InnerException, call);
                }
            }
        }

        internal static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        private static FormEstr59Bis Window()
        {
            foreach (var t in new[] { "cart_visite", "nos_002", "pazienti" })
                Sql($"DELETE FROM {t} WHERE codice = '{Paz}'");
            Sql($"INSERT INTO pazienti (codice, rowid, cognome, nome, nascita, pa_convenzione, codice_fiscale, comune_di_nascita) VALUES ('{Paz}', 'F160R1', 'Verdi', 'Anna', '1950-05-05', 'S', 'VRDNNA50E45H501X', 'ROMA');" +
                $"INSERT INTO nos_002 (codice, pa_medi) VALUES ('{Paz}', '{Med}');" +
                $"INSERT INTO cart_visite (codice, rowid, userid, tipo, data_open) VALUES ('{Paz}', 'F160V1', '{Med}', 'td', '2026-03-02')");
            var millewin = new DAO.Millewin.Millewin();
            millewin.Connetti("1.01", string.Empty, Medico, Db);
            using (var op = new Estrazione59BisManager(millewin, "106"))
                op.Enter();
            var form = new FormEstr59Bis((IMillewin)new HostEngine(millewin, Medico).GetTransparentProxy(), "106", Db);
            form.Show();
            return form;
        }

        [Fact]
        public void TheExtractionReadsThePeriodAndLeavesOutPatientsWithoutTheSingleConsent()
        {
            var captions = new List<string>();
            EventHandler answer = (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                {
                    captions.Add(f.Text);
                    f.Close();
                }
            };
            Application.Idle += answer;
            try
            {
                using (var form = Window())
                {
                    ((DateTimePicker)Field(form, "dTStartExtraction")).Value = new DateTime(2026, 3, 1);
                    ((DateTimePicker)Field(form, "dTEndExtraction")).Value = new DateTime(2026, 3, 31);
                    ((CheckBox)Field(form, "Gr3eZLyqJc")).Checked = true;
                    // without the pathway tab, as Load leaves it for the regions that have none (the pathways are read with
                    // hidden SQL through the host's engine)
                    ((TabControl)Field(form, "tabControl1")).TabPages.Remove((TabPage)Field(form, "tabPDTA59Bis"));
                    ((Button)Field(form, "ExtractButton")).PerformClick();
                    for (int i = 0; i < 600 && captions.Count == 0; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(50);
                    }

                    // the visit is read, but no loader gives the patient the single electronic consent the flow keeps
                    Assert.Equal(new[] { "Nessun assititio trovato" }, captions);
                    Assert.Empty((List<Assistito59Bis>)Field(form, "Assistiti"));
                    Assert.Equal(new DateTime(2026, 3, 1), (DateTime?)Field(form, "extractStartDate"));
                }
            }
            finally
            {
                Application.Idle -= answer;
            }
        }

        // An X1V1 ASL (101, Belluno): the flow goes through X1V1, with the login mode its gateway asks for.
        [Fact]
        public void AnX1V1AslSendsThroughX1V1WithTheGatewaysLoginMode()
        {
            var millewin = new DAO.Millewin.Millewin();
            millewin.Connetti("1.01", string.Empty, Medico, Db);
            var mode = new Estrazione59BisManager(millewin, Estrazione59BisManager.ASL_BELLUNO).GetSendMode();
            Assert.Equal((SendModeType.X1V1, LoginType.UsernamePassword), (mode.Type, mode.Login));
        }

        [Fact]
        public void TheFlowsZipHoldsOnlyItsFileAmongOthersOfLikeName()
        {
            // What the 59bis send does with 59bisCalsadex.xml in its folder (LACN's Zip).
            string dir = Path.Combine(Path.GetTempPath(), "zip59bis_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            foreach (var name in new[] { "59bisCalsadex.xml", "old_59bisCalsadex.xml", "59bisCalsadex.xml.bak" })
                File.WriteAllText(Path.Combine(dir, name), name);
            LACN.Zip.ZipFile(Path.Combine(dir, "59bisCalsadex.xml"), Path.Combine(dir, "59bisCalsadex.zip"), false);
            using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipFile(Path.Combine(dir, "59bisCalsadex.zip")))
                Assert.Equal(new[] { "59bisCalsadex.xml" }, zip.Cast<ICSharpCode.SharpZipLib.Zip.ZipEntry>().Select(e => e.Name));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void SavingTheFlowToFileWritesTheDoctorAndEachPatientsVisits()
        {
            string file = Path.Combine(Path.GetTempPath(), "flusso59bis_" + Guid.NewGuid().ToString("N") + ".xml");
            var assistito = new Assistito59Bis { CodiceFiscale = "VRDNNA50E45H501X", Cognome = "Verdi", Nome = "Anna", Sesso = Eu.Teltaza.MilleCommons.Beans.Sesso.F };
            assistito.Visite.Add(new Visita { DataEffettuazione = new DateTime(2026, 3, 2), Tipologia = Tipologia.PrimoAccesso });
            using (var form = Window())
            {
                var mode = new Estrazione59BisManager((IMillewin)Field(form, "m_millewin"), "106").GetSendMode();
                form.GetType().GetField("extractStartDate", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new DateTime(2026, 3, 1));
                form.GetType().GetField("extractEndDate", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, new DateTime(2026, 3, 31));

                // what the send worker runs for the mode the manager gives this ASL
                object result = form.GetType().GetMethod("InvioFlusso", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(form, new object[] { mode, new List<Assistito59Bis> { assistito }, null, null, file, Medico });

                Assert.Equal(SendModeType.File, mode.Type);
                Assert.Equal(MessageBoxIcon.Asterisk, result.GetType().GetMethod("GetIcon").Invoke(result, null));
                var doc = new System.Xml.XmlDocument();
                doc.Load(file);
                Assert.Equal("001234", doc.SelectSingleNode("/records/medico/codiceRegionaleMedico").InnerText);
                Assert.Equal("20260302", doc.SelectSingleNode("//accesso/data").InnerText);
            }
        }
    }
}
