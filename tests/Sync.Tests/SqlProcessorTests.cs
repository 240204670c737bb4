using System;
using System.Diagnostics;
using System.IO;
using MilleBridge;
using Xunit;

namespace Sync.Tests
{
    /// <summary>Starts bin/SqlProcessor.exe under Mono with the db/registry settings, as the README does.</summary>
    public class SqlProcessorTests
    {
        private static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", ".."));

        [Fact]
        public void SqlProcessor_RunsObjectThenDataScripts()
        {
            string table = "sqlp_" + MilleBridgeUtility.getUid(8).ToLower();
            string dir = Path.Combine(Path.GetTempPath(), table);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "o.sql"), "CREATE TABLE " + table + " (id integer PRIMARY KEY, note text);");
            File.WriteAllText(Path.Combine(dir, "d.sql"), "INSERT INTO " + table + " (id, note) VALUES (1, 'ok');");

            var psi = new ProcessStartInfo("mono", "SqlProcessor.exe /O=" + Path.Combine(dir, "o.sql") + " /D=" + Path.Combine(dir, "d.sql") + " /C=1")
            {
                WorkingDirectory = Path.Combine(Root, "bin"), UseShellExecute = false,
            };
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Root, "db", "registry");
            using (var p = Process.Start(psi))
            {
                Assert.True(p.WaitForExit(60000));
                Assert.Equal(0, p.ExitCode);
            }
            using (var storage = new MilleDbStorage(SyncMLLibCommonTests.Db))
            {
                Assert.Equal("ok", storage.ScalarExecute("SELECT note FROM " + table + " WHERE id = 1"));
                storage.SqlExecute("DROP TABLE " + table);
            }
        }
    }
}
