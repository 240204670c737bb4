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
    }
}
