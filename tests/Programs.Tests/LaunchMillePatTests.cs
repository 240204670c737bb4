using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace Programs.Tests
{
    public class LaunchMillePatTests
    {
        static string Run(params string[] args)
        {
            TestSettings.Init();
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza").Close();
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "launch_millepat.exe");
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args))
            { UseShellExecute = false, RedirectStandardOutput = true };
            using (var p = Process.Start(psi)) { string o = p.StandardOutput.ReadToEnd(); p.WaitForExit(); return o; }
        }

        [Fact]
        public void LaunchesProgramWithDllFolderAddedToPath()
        {
            string dir = Path.Combine(Path.GetTempPath(), "lmp" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string script = Path.Combine(dir, "millepat.sh"), outFile = Path.Combine(dir, "out.txt");
            File.WriteAllText(script, "#!/bin/sh\necho \"$PATH\" > " + outFile + "\n");
            Process.Start("chmod", "+x " + script).WaitForExit();

            Assert.Equal("OK", Run(script, "/opt/mwdll"));
            Assert.EndsWith(";/opt/mwdll", File.ReadAllText(outFile).Trim());
        }

        [Fact]
        public void WrongArgumentCountGivesUsage()
        {
            Assert.StartsWith("Chiamata con parametri non corretti.", Run("only-one"));
        }
    }
}
