using System;
using System.IO;
using System.Linq;
using System.Reflection;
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
                // As the host calls it (examples/HostCom): one object, the calls in order, each result printed.
                var output = new StringWriter();
                TextWriter console = Console.Out;
                Console.SetOut(output);
                try
                {
                    Type.GetType("HostCom.Program, HostCom").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { new[] {
                        "SharpDocumentalClientCom", "InitStub", "false", "", "", "", user, "+", "SetNewUserFolder", "svc", "pwd", "DOCCF000",
                        "+", "GetOrSetPatientFolder", "PATCF111", "+", "PutDocumentByte", "7", "12", user, "1,2,3", "referto.pdf", "Referto", "nota",
                        "+", "GetDocumentBytes", "D3", "+", "UpdateTitolo", "D3", "Referto ECG", "+", "UpdateNota", "D3", "da rivedere",
                        "+", "GetPatientDocuments", "DOCCF000", "PATCF111", "+", "DeleteDocument", "D3" } });
                }
                finally { Console.SetOut(console); }
                string[] lines = output.ToString().Split('\n').Select(l => l.Trim()).ToArray();

                Assert.Equal("D3", lines[3]);
                Assert.Equal("\"AQID\"", lines[4]);
                // renamed and annotated: the list shows the new title and note
                Assert.Equal(new[] { "True", "True" }, lines.Skip(5).Take(2));
                var doc = Newtonsoft.Json.Linq.JArray.Parse(lines[7]).Single();
                Assert.Equal("Referto ECG", (string)doc["Titolo"]);
                Assert.Equal("da rivedere", (string)doc["Annotazione"]);
                Assert.Equal("True", lines[8]);
                Assert.Empty(server.Documents);
            }
        }
    }
}
