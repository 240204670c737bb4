using System;
using System.IO;
using System.Linq;
using Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using GestioneAllegatiCom;
using GestioneAllegatiLib;
using MilleBridge.Adapter;
using SharpDocumentalServer;
using Xunit;

namespace Attachments.Tests
{
    /// <summary>GestioneAllegatiCom (193), as the host calls it, sending an attachment to the document-store stand-in.</summary>
    public class GestioneAllegatiComTests
    {
        [Fact]
        public void TheHostSendsAPatientAttachmentToTheCloud()
        {
            string user = TestSettings.NewCloudUser();
            string patient = Guid.NewGuid().ToString("N").Substring(0, 22).ToUpper();
            using (var db = new MilleBridge.MilleDbStorage(TestSettings.Db))
                db.SaveBeans(new System.Collections.Generic.List<object>
                {
                    new MilleBridge.DBModel.pazienti { codice = patient, cognome = "Bianchi", nome = "Luca", codice_fiscale = "BNCLCU80A01H501" + patient.Substring(0, 1) },
                    new MilleBridge.DBModel.nos_002 { codice = patient, pa_medi = user },
                });
            new LogicImpostazioni(TestSettings.Db).SetUploadAutomatico(new UserAdapter(TestSettings.Db).GetUserFromId(user), true);
            // an image the host program attached to the patient (type code "i")
            string file = Path.Combine(TestSettings.ImgDir, "ecg_" + patient + ".jpg");
            File.WriteAllText(file, "tracciato");
            var added = new Allegato
            {
                Id = "R" + patient.Substring(0, 5), IdPazienteMw = new IdMwPatient(patient), IdMedico = new IdMwUser(user), Pagina = 0, Riferimento = "cart_immagini",
                Tipo = Utils.ConvertTipoAllegato("i"), FullPathName = file, NomeFile = Path.GetFileName(file), DataInserimento = DateTime.Now,
            };
            Assert.True(new AllegatiAdapter(TestSettings.Db).Store(new System.Collections.Generic.List<Allegato> { added }, true));

            using (var server = new SharpDocumentalStub("http://127.0.0.1:" + TestSettings.CloudPort + "/", "Millewin"))
            {
                // the holder's folder, as the store keeps it after the holder's first send
                new SharpDocumentalAuthClientLib.Service("http://127.0.0.1:" + TestSettings.CloudPort + "/", null).CreateUserMetadata("svc", "pwd", "CF" + user);
                var importer = new Importer();
                string hexUser = new IdMwUser(user).IdEsa;
                Assert.Equal("", importer.InviaAllegato(false, hexUser, patient.StringToHex(), added.Id.StringToHex(), "i", 0));
                Assert.Equal("", importer.InviaAllegato(false, hexUser, patient.StringToHex(), "", "i", 0));

                var doc = server.Documents.Values.Single();
                Assert.Equal("tracciato", System.Text.Encoding.UTF8.GetString(doc.ContentRets[0].ContentBytes));
            }
        }
    }
}
