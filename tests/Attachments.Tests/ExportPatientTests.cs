using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using MilleBridge;
using MilleBridge.DBModel;
using Xunit;

namespace Attachments.Tests
{
    public class ExportPatientTests
    {
        private static string NewPatient(string doctor, string tipoUtente)
        {
            TestSettings.Init();
            string patient = "EXT" + Guid.NewGuid().ToString("N").Substring(0, 19).ToUpper();
            using (var db = new MilleDbStorage(TestSettings.Db))
            {
                db.SaveBeans(new users { userid = doctor, nomeuser = "Anna", cognomeuser = "Bianchi", ut_cf = "CF" + doctor, tipo_utente = tipoUtente });
                db.SaveBeans(new pazienti { codice = patient, cognome = "Russo", nome = "Carla", codice_fiscale = "RSSCRL60A41H501Y", nascita = new DateTime(1960, 1, 1) });
                db.SaveBeans(new nos_002 { codice = patient, pa_medi = doctor });
            }
            return patient;
        }

        [Fact]
        public void ExportedPackageNamesThePatient()
        {
            string doctor = "X" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
            string patient = NewPatient(doctor, "T");
            string file = Path.Combine(Path.GetTempPath(), "export_" + patient);
            var exporter = new ExportPatient.MwPatientExporter();

            Assert.Equal("", exporter.Export(patient.StringToHex(), doctor.StringToHex(), file, false));
            Assert.Contains("Carla Russo CF:RSSCRL60A41H501Y", exporter.GetInfo(file));
        }

        // As README runs it: from bin/ with the shipped settings; the file lies where the window keeps attachments
        // (OPZIONI\ImgDir beside the program), and the export seeks it in OPZIONI\imgscr1's folders, upper-cased.
        [Fact]
        public void ExportWithAttachmentsPacksTheFileInTheShippedAttachmentsFolder()
        {
            string doctor = "X" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
            string patient = NewPatient(doctor, "T");
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", ".."));
            string imgDir = XElement.Load(Path.Combine(root, "db", "registry", "LocalMachine", "software", "elvetia-teltaza", "opzioni", "values.xml"))
                .Elements("value").Single(v => (string)v.Attribute("name") == "ImgDir").Value;
            string file = Path.Combine(root, "bin", imgDir, "referto_" + patient + ".txt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "esito");
            new MilleBridge.Adapter.AllegatiAdapter(TestSettings.Db).Store(new List<Beans.Allegato> { new Beans.Allegato
            {
                Id = "E" + patient.Substring(3, 5), IdPazienteMw = new Beans.IdMwPatient(patient), IdMedico = new Beans.IdMwUser(doctor), Riferimento = "cart_immagini",
                Tipo = Beans.TipoAllegato.generico, FullPathName = Path.GetFileName(file), DataInserimento = DateTime.Now,
            } }, true);
            string package = Path.Combine(Path.GetTempPath(), "export_" + patient);
            var psi = new ProcessStartInfo("mono", "HostCom.exe ExportPatient.MwPatientExporter ExportWithAttachmentsP " + patient.StringToHex() + " " + doctor.StringToHex() + " " + package + " false true")
            {
                WorkingDirectory = Path.Combine(root, "bin"), UseShellExecute = false,
            };
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(root, "db", "registry");
            try
            {
                using (var p = Process.Start(psi))
                    Assert.True(p.WaitForExit(60000));
                new Utility.CryptoAttachment().DecryptFile(package, package + ".zip");
                Assert.Contains(Path.GetFileName(file), new ExportPatient.FilePackageReader(package + ".zip").GetFilenameFileList());
            }
            finally
            {
                File.Delete(file);
            }
        }

        // The window's "Includere fatture" left off: the imported patient's invoice images go, no other patient's.
        [Fact]
        public void ImportWithoutInvoicesKeepsOtherPatientsInvoiceImages()
        {
            string doctor = "X" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
            string patient = NewPatient(doctor, "T");
            string other = NewPatient(doctor, "T");
            string image = "I" + other.Substring(3, 12);
            using (var db = new MilleDbStorage(TestSettings.Db))
            {
                db.SaveBeans(new cart_certif { rowid = "F" + other.Substring(3, 12), codice = other, ce_des = "Fattura" });
                Sql(db, "INSERT INTO cart_immagini (codice, rowid, tabella, note) VALUES (@a, @b, 'cart_certif', @c)", other, image, "F" + other.Substring(3, 12));
            }
            string file = Path.Combine(Path.GetTempPath(), "export_" + patient);
            Assert.Equal("", new ExportPatient.MwPatientExporter().Export(patient.StringToHex(), doctor.StringToHex(), file, false));

            using (var form = new NoInvoicesForm())
                new ExportPatient.MwPatientExporter().ImportFromApp(doctor.StringToHex(), file, form, new System.ComponentModel.DoWorkEventArgs(null), "");

            using (var db = new MilleDbStorage(TestSettings.Db))
                Assert.Equal(1L, Convert.ToInt64(Sql(db, "SELECT count(*) FROM cart_immagini WHERE rowid = @a", image)));
        }

        private static object Sql(MilleDbStorage db, string sql, params string[] values)
        {
            using (var connection = db.GetDbConnection())
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                for (int i = 0; i < values.Length; i++)
                    ExportPatient.FileImportManager.AddParameter(command, "@" + (char)('a' + i), System.Data.DbType.String, values[i]);
                return command.ExecuteScalar();
            }
        }

        private class NoInvoicesForm : ExportPatient.ICallerForm
        {
            public override void infoMessage(string msg, string tipo, ExportPatient.FileImportManager fmgr)
            {
                if (tipo == "totpazienti")
                    fmgr.opzioniImport.Add("FATTURE", false);
            }

            public override System.ComponentModel.BackgroundWorker getBckWrk() { return new System.ComponentModel.BackgroundWorker(); }
        }

        [Fact]
        public void OnlyAHolderDoctorMayExport()
        {
            string doctor = "X" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
            string patient = NewPatient(doctor, "S");

            Assert.Contains("non è un titolare", new ExportPatient.MwPatientExporter().Export(patient.StringToHex(), doctor.StringToHex(), Path.GetTempFileName(), false));
        }
    }
}
