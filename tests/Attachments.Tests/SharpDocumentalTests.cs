using System.IO;
using System.Linq;
using SharpDocumentalLibCom;
using SharpDocumentalServer;
using Xunit;

namespace Attachments.Tests
{
    /// <summary>044 SharpDocumentalClientCom over 093/106, against the document-store stand-in.</summary>
    public class SharpDocumentalTests
    {
        [Fact]
        public void ADoctorPutsAPatientDocumentInTheCloudAndGetsItBack()
        {
            string user = TestSettings.NewCloudUser();
            using (var server = new SharpDocumentalStub("http://127.0.0.1:" + TestSettings.CloudPort + "/"))
            {
                var stub = new AuthStub();
                stub.InitStub(false, "", "", "", user);
                Assert.NotEqual("", stub.SetNewUserFolder("svc", "pwd", "DOCCF000"));
                Assert.NotEqual("", stub.GetOrSetPatientFolder("PATCF111"));

                string id = stub.PutDocumentByte("7", "12", user, new byte[] { 1, 2, 3 }, "referto.pdf", "Referto", "nota");
                Assert.False(string.IsNullOrEmpty(id), stub.GetLastError(""));

                Assert.Equal(new byte[] { 1, 2, 3 }, stub.GetDocumentBytes(id));
                var docs = stub.GetPatientDocuments("DOCCF000", "PATCF111");
                Assert.Equal("Referto", docs.Single().Titolo);
                // renamed and annotated: the list shows the new title and note
                Assert.True(stub.UpdateTitolo(id, "Referto ECG") && stub.UpdateNota(id, "da rivedere"));
                docs = stub.GetPatientDocuments("DOCCF000", "PATCF111");
                Assert.Equal("Referto ECG", docs.Single().Titolo);
                Assert.Equal("da rivedere", docs.Single().Annotazione);
                Assert.True(stub.GetSpaceLeft(out long used, out long bought));
                Assert.Equal(3, used);
                Assert.True(stub.DeleteDocument(id));
                Assert.Empty(server.Documents);
            }
        }
    }
}
