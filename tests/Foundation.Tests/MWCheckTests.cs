using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace Foundation.Tests
{
    public class MWCheckTests
    {
        static int Run(string args, out string output)
        {
            var exe = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "MWCheck.exe");
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + args) { UseShellExecute = false, RedirectStandardOutput = true };
            using (var p = Process.Start(psi))
            {
                output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return p.ExitCode;
            }
        }

        [Fact]
        public void GetServerIpReadsTheServerOfTheHostProgramDsn()
        {
            using (var db = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Elvetia-Teltaza\\Database"))
                db.SetValue("Connectstring", "DSN=mille_mwcheck;UID=user");
            using (var dsn = Registry.CurrentUser.CreateSubKey("SOFTWARE\\ODBC\\ODBC.INI\\mille_mwcheck"))
                dsn.SetValue("Servername", "127.0.0.9");
            var log = Path.GetTempFileName();

            Assert.Equal(0, Run("/A=get_server_ip /L=" + log, out var output));
            Assert.Equal("127.0.0.9", output.Trim());
            Assert.Equal(new[] { "0", "get_server_ip", "", "" }, File.ReadAllLines(log));
        }

        [Fact]
        public void StartMillewinWithoutADsnPortChecksTheServerOnTheDefaultPort()
        {
            using (var db = Registry.LocalMachine.CreateSubKey("SOFTWARE\\Elvetia-Teltaza\\Database"))
                db.SetValue("Connectstring", "DSN=mille_mwcheck;UID=user");
            using (var dsn = Registry.CurrentUser.CreateSubKey("SOFTWARE\\ODBC\\ODBC.INI\\mille_mwcheck"))
                dsn.SetValue("Servername", "127.0.0.9");
            var log = Path.GetTempFileName();

            Assert.Equal(0, Run("/A=start_millewin /L=" + log, out _));
            Assert.Equal("start_millewin", File.ReadAllLines(log)[1]);
        }

        [Fact]
        public void AFailedCheckWritesItsCodeAndErrorToTheLogAndExitsWithIt()
        {
            var log = Path.GetTempFileName();
            // No process of that name is found (the lookup fails), so the check ends with code 101.
            Assert.Equal(101, Run("/A=check_executing /E=no_such_process.exe /L=" + log, out _));
            var lines = File.ReadAllLines(log);
            Assert.Equal("101", lines[0]);
            Assert.Equal("check_executing", lines[1]);
            Assert.Contains("no_such_process.exe", lines[2]);
        }
    }
}
