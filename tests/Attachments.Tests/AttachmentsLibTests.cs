using System;
using System.IO;
using System.Linq;
using Beans;
using GestioneAllegatiLib;
using MilleBridge.Adapter;
using Xunit;

namespace Attachments.Tests
{
    /// <summary>GestioneAllegatiLib (172) on the host database and the attachments' share.</summary>
    public class AttachmentsLibTests
    {
        [Fact]
        public void AFileAddedToAPatientIsStoredOnTheShareAndListedBack()
        {
            string user = TestSettings.NewCloudUser();
            string patient = Guid.NewGuid().ToString("N").Substring(0, 22).ToUpper();
            string source = Path.Combine(Path.GetTempPath(), "referto_" + patient + ".txt");
            File.WriteAllText(source, "esito");
            var settings = new LogicImpostazioni(TestSettings.Db);
            IUser medico = new UserAdapter(TestSettings.Db).GetUserFromId(user);

            Allegato added = new LogicAggiunta(TestSettings.Db, settings, new LogicEncryption())
                .AggiungiDaFileComeAllegatoAPaziente(medico, patient, source, "nota");

            Assert.NotNull(added);
            Assert.True(File.Exists(Path.Combine(TestSettings.ImgDir, added.NomeFile)));
            var listed = new LogicLettura(TestSettings.Db, settings, new LogicCloud(TestSettings.Db, settings)).GetAllegati(patient);
            Assert.Equal(added.Id, listed.Single().AllegatoOriginario.Id);
            Assert.Equal("nota", listed.Single().AllegatoOriginario.Annotazione);
        }

        [Fact]
        public void AnEncryptedAttachmentReadsBackAsTheOriginal()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "contenuto");
            var crypt = new LogicEncryption();

            Assert.True(crypt.CriptaESostituisciFile(file));
            Assert.NotEqual("contenuto", File.ReadAllText(file));
            Assert.Equal("contenuto", File.ReadAllText(crypt.GetDecryptedTempFile(file)));
        }
    }
}
