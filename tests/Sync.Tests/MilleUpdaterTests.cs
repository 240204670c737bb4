using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using MilleUpdater;
using UpdateServer;
using Xunit;

namespace Sync.Tests
{
    public class MilleUpdaterTests
    {
        static MilleUpdaterTests()
        {
            // The service addresses are set in a registry of this process's own.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "sync_tests_registry_" + Guid.NewGuid().ToString("N")));
        }

        [Fact]
        public void WMain_InstallsTheNewerComponentTheUpdateServiceOffers()
        {
            string file = "upd_" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".txt";
            string folder = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(file));
            Directory.CreateDirectory(Path.Combine(folder, "src"));
            File.WriteAllText(Path.Combine(folder, "src", file), "v2");
            new FastZip().CreateZip(Path.Combine(folder, file + "_2.0.0.0.zip"), Path.Combine(folder, "src"), false, null);
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string installed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file);

            using (var server = new UpdateServerStub("http://127.0.0.1:" + port + "/", folder))
            {
                using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\MilleUpdater"))
                {
                    key.SetValue("service_url", server.BaseUrl + "LiveUpdateController/json");
                    key.SetValue("rest_url", server.BaseUrl);
                    key.SetValue("feed_url", server.BaseUrl + "alert.atom");
                }
                try
                {
                    using (var main = new WMain())
                    {
                        main.Show(); // checks at startup
                        main.Install();
                        main.Close();
                    }
                    Assert.Equal("v2", File.ReadAllText(installed));
                }
                finally
                {
                    File.Delete(installed);
                }
            }
        }

        // 077: the transcoding table the update service hands over is written as the host's TRANSCOD.DBF
        // (beside the program's folder) and read back, with its version.
        [Fact]
        public void TranscodingTable_IsWrittenForTheHostAndReadBackWithItsVersion()
        {
            var table = new System.Collections.Generic.List<MilleBridge.DBModel.transcod>
            {
                new MilleBridge.DBModel.transcod { tipo_cod = "_VERSION", codice_es = "_VERSIONID", codice_mw = "2024.2" },
                new MilleBridge.DBModel.transcod { tipo_cod = "ESAME", codice_es = "89.7", branca_es = "01", codice_mw = "A12", branca_mw = "1", gestione = "S" },
            };
            try
            {
                Assert.True(TranscodeMgr.Transcode_put(table));
                TranscodeStream read = TranscodeMgr.Transcode_get();
                Assert.Equal("2024.2", read.version);
                Assert.Contains("\"tipo_cod\":\"ESAME\",\"codice_mw\":\"A12\",\"codice_es\":\"89.7\"", read.jstream);
            }
            finally
            {
                File.Delete(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"..\TRANSCOD.DBF")));
            }
        }
    }
}
