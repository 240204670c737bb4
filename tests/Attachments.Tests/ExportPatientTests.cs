using System;
using System.IO;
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

        [Fact]
        public void OnlyAHolderDoctorMayExport()
        {
            string doctor = "X" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpper();
            string patient = NewPatient(doctor, "S");

            Assert.Contains("non è un titolare", new ExportPatient.MwPatientExporter().Export(patient.StringToHex(), doctor.StringToHex(), Path.GetTempFileName(), false));
        }
    }
}
