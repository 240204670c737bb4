using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using GestioneAllegati;
using MilleBridge.Adapter;
using Xunit;

namespace Attachments.Tests
{
    /// <summary>GestioneAllegati (147), the attachments window: a file imported for the patient is listed and shown, and shown alone when opened by its rowid.</summary>
    public class GestioneAllegatiTests
    {
        private static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        private static void Call(object o, string name, params object[] args) =>
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(o, args);

        /// <summary>A doctor (id beginning with the given letter) and a patient of his in the host database.</summary>
        private static void NewDoctorAndPatient(string letter, out string user, out string patient)
        {
            TestSettings.Init();
            user = letter + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
            patient = Guid.NewGuid().ToString("N").Substring(0, 22).ToUpper();
            using (var db = new MilleBridge.MilleDbStorage(TestSettings.Db))
                db.SaveBeans(new System.Collections.Generic.List<object>
                {
                    new MilleBridge.DBModel.users { userid = user, nomeuser = "Luca", cognomeuser = "Verdi" },
                    new MilleBridge.DBModel.pazienti { codice = patient, cognome = "Neri", nome = "Giulia" },
                    new MilleBridge.DBModel.nos_002 { codice = patient, pa_medi = user },
                });
        }

        /// <summary>A text report of the patient's in the images folder, stored as his generic attachment with an id beginning with the given letter.</summary>
        private static string StoreReport(string letter, string user, string patient)
        {
            string file = Path.Combine(TestSettings.ImgDir, "referto_" + patient + ".txt");
            File.WriteAllText(file, "esito");
            Assert.True(new AllegatiAdapter(TestSettings.Db).Store(new System.Collections.Generic.List<Beans.Allegato> { new Beans.Allegato
            {
                Id = letter + patient.Substring(0, 5), IdPazienteMw = new Beans.IdMwPatient(patient), IdMedico = new Beans.IdMwUser(user), Riferimento = "cart_immagini",
                Tipo = Beans.TipoAllegato.generico, FullPathName = file, NomeFile = Path.GetFileName(file), DataInserimento = DateTime.Now,
            } }, true));
            return file;
        }

        [Fact]
        public void AFileImportedInTheWindowIsListedAndShown()
        {
            string user, patient;
            NewDoctorAndPatient("G", out user, out patient);
            // data without a file, as 167 keeps the vaccinations sent: no attachment
            var adapter = new AllegatiAdapter(TestSettings.Db);
            Assert.True(adapter.Store(new System.Collections.Generic.List<Beans.Allegato> { new Beans.Allegato { Id = "VACCINAZIONI_INVIATE", IdPazienteMw = new Beans.IdMwPatient(patient),
                IdMedico = new Beans.IdMwUser(user), Riferimento = "BELVATO", Tipo = Beans.TipoAllegato.Json, Testo = "[]", DataInserimento = DateTime.Now } }, true));
            string file = Path.Combine(Path.GetTempPath(), "referto_" + patient + ".rtf");
            File.WriteAllText(file, @"{\rtf1\ansi Esito negativo}");
            // the link dialog: attach to the patient alone; then the "added" message
            EventHandler answer = (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                    if (f is frmLinkAllegato link)
                        ((Button)Field(link, "buttonAvanti")).PerformClick();
                    else
                        f.Close();
            };
            Application.Idle += answer;
            try
            {
                using (var form = new frmGestioneAllegati(new UserAdapter(TestSettings.Db).GetUserFromId(user), new PazienteAdapter(TestSettings.Db).GetPatientFromId(patient)))
                {
                    form.Show();
                    var panel = (FlowLayoutPanel)Field(form, "flowLayoutPanelAllegati");
                    Assert.Empty(panel.Controls.OfType<ctrlSingleFile>());

                    // what "Nuovo > Da file" does with the chosen file
                    ((IdeAggiuntaAllegati)Field(form, "formsAggiunta")).AggiungiDaFile(null, null, file);
                    form.GetType().GetField("allegati", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, null);
                    Call(form, "MostraListaAllegati");

                    var tile = panel.Controls.OfType<ctrlSingleFile>().Single();
                    Call(tile, "ctrlSingleFile_Click", tile, EventArgs.Empty);
                    Assert.Equal("Esito negativo", ((RichTextBox)Field(form, "richTextBox1")).Text.Trim());

                    // the host opens that attachment alone (/R:<rowid> /T:cart_immagini): it is shown at once, without a data row of the same rowid
                    Assert.True(adapter.Store(new System.Collections.Generic.List<Beans.Allegato> { new Beans.Allegato { Id = tile.Attachment.Id, IdPazienteMw = new Beans.IdMwPatient(patient),
                        Pagina = 1, Riferimento = "cart_immagini", Tipo = Beans.TipoAllegato.Dato, Testo = "esito", DataInserimento = DateTime.Now } }, true));
                    using (var single = new frmGestioneAllegati(new UserAdapter(TestSettings.Db).GetUserFromId(user), new PazienteAdapter(TestSettings.Db).GetPatientFromId(patient),
                        Eu.Teltaza.MilleCommons.Beans.Beans.GenericExtensionMethods.StringToHex(tile.Attachment.Id), "cart_immagini"))
                    {
                        single.Show();
                        Assert.Single(((FlowLayoutPanel)Field(single, "flowLayoutPanelAllegati")).Controls.OfType<ctrlSingleFile>());
                        Assert.Equal("Esito negativo", ((RichTextBox)Field(single, "richTextBox1")).Text.Trim());
                    }

                    // a plain file in the folder, as MilleImporter copies an acquired report's attachments, is shown as it is
                    File.WriteAllText(tile.Attachment.FullPathName, @"{\rtf1\ansi Esito positivo}");
                    Call(tile, "ctrlSingleFile_Click", tile, EventArgs.Empty);
                    Assert.Equal("Esito positivo", ((RichTextBox)Field(form, "richTextBox1")).Text.Trim());
                }
            }
            finally
            {
                Application.Idle -= answer;
            }
        }

        [Fact]
        public void TheWindowEncryptsTheDoctorsAttachmentsOnceWhileLoadHasNotYetFoundTheCloudOwner()
        {
            string user, patient;
            NewDoctorAndPatient("C", out user, out patient);
            string file = StoreReport("C", user, patient);
            // the one-time encryption starts in the background as the window is made, before Load sets the patient's cloud owner
            string marker = Path.Combine(TestSettings.ImgDir, "Gestore_Allegati_Cifratura.txt");
            File.Delete(marker);
            using (new frmGestioneAllegati(new UserAdapter(TestSettings.Db).GetUserFromId(user), new PazienteAdapter(TestSettings.Db).GetPatientFromId(patient)))
                for (int i = 0; i < 300 && !(File.Exists(marker) && new FileInfo(marker).Length > 0); i++) System.Threading.Thread.Sleep(100);
            Assert.Equal("Cifratura allegati completata senza errori", File.ReadAllText(marker));
            Assert.NotEqual("esito", File.ReadAllText(file));
        }

        [Fact]
        public void ThePlainWindowOpensFromAFolderWhosePathBeginsLikeASwitch()
        {
            string user, patient;
            NewDoctorAndPatient("P", out user, out patient);
            // the program's folder seen from /tmp: its path begins as the /T switch does
            string folder = "/tmp/gestioneallegati_" + Guid.NewGuid().ToString("N");
            System.Diagnostics.Process.Start("ln", "-s " + AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + " " + folder).WaitForExit();
            using (var program = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mono",
                folder + "/GestioneAllegati.exe /U:" + user.StringToHex() + " /C:" + patient.StringToHex()) { UseShellExecute = false }))
                try
                {
                    Assert.False(program.WaitForExit(15000), "the window did not open");
                }
                finally
                {
                    if (!program.HasExited) program.Kill();
                    File.Delete(folder);
                }
        }

        [Fact]
        public void TheBatchStartSendsTheDoctorsAttachmentsToTheWebSpaceTheWindowMade()
        {
            string user = TestSettings.NewCloudUser();
            string patient = Guid.NewGuid().ToString("N").Substring(0, 22).ToUpper();
            using (var db = new MilleBridge.MilleDbStorage(TestSettings.Db))
                db.SaveBeans(new System.Collections.Generic.List<object>
                {
                    new MilleBridge.DBModel.pazienti { codice = patient, cognome = "Neri", nome = "Giulia", codice_fiscale = "NREGLI80A41H501" + patient.Substring(0, 1) },
                    new MilleBridge.DBModel.nos_002 { codice = patient, pa_medi = user },
                });
            // "Creare lo spazio web?" and the batch's closing message: yes
            EventHandler answer = (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList()) f.DialogResult = DialogResult.Yes; };
            Application.Idle += answer;
            using (var server = new SharpDocumentalServer.SharpDocumentalStub("http://127.0.0.1:" + TestSettings.CloudPort + "/"))
            try
            {
                // the doctor's first opening of the window makes the web space
                using (var form = new frmGestioneAllegati(new UserAdapter(TestSettings.Db).GetUserFromId(user), new PazienteAdapter(TestSettings.Db).GetPatientFromId(patient)))
                    form.Show();
                Assert.Contains("Millewin/CF" + user, server.Folders.Values);

                string file = StoreReport("B", user, patient);
                new frmGestioneAllegati(new UserAdapter(TestSettings.Db).GetUserFromId(user), DateTime.Today.ToString("yyyyMMdd"), DateTime.Today.AddDays(1).ToString("yyyyMMdd"), "B").Dispose();

                Assert.Equal("esito", System.Text.Encoding.UTF8.GetString(server.Documents.Values.Single().ContentRets[0].ContentBytes));
            }
            finally
            {
                Application.Idle -= answer;
            }
        }
    }
}
