using System;
using System.Collections.Generic;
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
    /// <summary>GestioneAllegatiCom (193), as the host calls it, sending attachments to the document-store stand-in.</summary>
    public class GestioneAllegatiComTests
    {
        [Fact]
        public void TheHostSendsTheAttachmentsOfSeveralPatientsToTheCloud()
        {
            string user = TestSettings.NewCloudUser();
            new LogicImpostazioni(TestSettings.Db).SetUploadAutomatico(new UserAdapter(TestSettings.Db).GetUserFromId(user), true);
            // an image the host program attached to each of three patients (type code "i")
            var added = new List<Allegato>();
            for (int n = 0; n < 4; n++)
            {
                string patient = Guid.NewGuid().ToString("N").Substring(0, 22).ToUpper();
                using (var db = new MilleBridge.MilleDbStorage(TestSettings.Db))
                    db.SaveBeans(new List<object>
                    {
                        new MilleBridge.DBModel.pazienti { codice = patient, cognome = "Bianchi", nome = "Luca", codice_fiscale = "BNCLCU80A01H501" + patient.Substring(0, 1) },
                        new MilleBridge.DBModel.nos_002 { codice = patient, pa_medi = user },
                    });
                string file = Path.Combine(TestSettings.ImgDir, "ecg_" + patient + ".jpg");
                File.WriteAllText(file, "tracciato " + n);
                added.Add(new Allegato
                {
                    Id = "R" + patient.Substring(0, 5), IdPazienteMw = new IdMwPatient(patient), IdMedico = new IdMwUser(user), Pagina = 0, Riferimento = "cart_immagini",
                    Tipo = Utils.ConvertTipoAllegato("i"), FullPathName = file, NomeFile = Path.GetFileName(file), DataInserimento = DateTime.Now,
                });
            }
            Assert.True(new AllegatiAdapter(TestSettings.Db).Store(added, true));

            using (var server = new SharpDocumentalStub("http://127.0.0.1:" + TestSettings.CloudPort + "/"))
            {
                // the holder's folder, as the store keeps it after the holder's first send
                new SharpDocumentalAuthClientLib.Service("http://127.0.0.1:" + TestSettings.CloudPort + "/", null).CreateUserMetadata("svc", "pwd", "CF" + user);
                var importer = new Importer();
                string hexUser = new IdMwUser(user).IdEsa;
                foreach (var a in added.Take(3))
                    Assert.Equal("", importer.InviaAllegato(false, hexUser, a.IdPazienteMw.IdStr.StringToHex(), a.Id.StringToHex(), "i", 0));
                Assert.Equal("", importer.InviaAllegato(false, hexUser, added[2].IdPazienteMw.IdStr.StringToHex(), "", "i", 0));
                // the older call by rowid alone: the type code is the row's stored kind
                Assert.Equal("", importer.InviaAllegatoByRowid(false, hexUser, added[3].IdPazienteMw.IdStr.StringToHex(), added[3].Id.StringToHex()));
                Assert.Equal("", importer.InviaAllegatoByRowid(false, hexUser, added[3].IdPazienteMw.IdStr.StringToHex(), ""));

                Assert.Equal(new[] { "tracciato 0", "tracciato 1", "tracciato 2", "tracciato 3" },
                    server.Documents.Values.Select(d => System.Text.Encoding.UTF8.GetString(d.ContentRets[0].ContentBytes)).OrderBy(t => t));
                // an attachment the patient does not have is not sent
                Assert.NotEqual("", importer.InviaAllegato(false, hexUser, added[0].IdPazienteMw.IdStr.StringToHex(), "NOROWID".StringToHex(), "i", 0));
            }
        }
    }
}
