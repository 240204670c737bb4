using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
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
            Assert.Equal(0, Run(table, "CREATE TABLE " + table + " (id integer PRIMARY KEY, note text);", "INSERT INTO " + table + " (id, note) VALUES (1, 'ok');"));
            using (var storage = new MilleDbStorage(SyncMLLibCommonTests.Db))
            {
                Assert.Equal("ok", storage.ScalarExecute("SELECT note FROM " + table + " WHERE id = 1"));
                storage.SqlExecute("DROP TABLE " + table);
            }
        }

        [Fact]
        public void SqlProcessor_AFailedObjectScriptExitsWithItsCodeAndSkipsTheDataScript()
        {
            string table = "sqlp_" + MilleBridgeUtility.getUid(8).ToLower();
            using (var storage = new MilleDbStorage(SyncMLLibCommonTests.Db))
            {
                storage.SqlExecute("CREATE TABLE " + table + " (id integer PRIMARY KEY, note text)");
                // FailedToCreateSqlObject, and with /C=1 the data script does not run.
                Assert.Equal(1, Run(table, "CREATE TABLE " + table + " (id integer);", "INSERT INTO " + table + " (id, note) VALUES (1, 'ok');"));
                Assert.Null(storage.ScalarExecute("SELECT note FROM " + table + " WHERE id = 1"));
                // The reason is in the log beside the program (bin/sqlProcessorLog4net.xml).
                Assert.Contains("relation \"" + table + "\" already exists", File.ReadAllText(Path.Combine(Root, "bin", "SqlProcessor.log")));
                storage.SqlExecute("DROP TABLE " + table);
            }
        }

        // A second copy, started while the first waits on its object script, ends at once: under Mono both are mono-sgen.
        [Fact]
        public void SqlProcessor_ASecondCopyEndsWhileTheFirstRuns()
        {
            using (var first = Start("sqlp_" + MilleBridgeUtility.getUid(8).ToLower(), "SELECT pg_sleep(10);", "SELECT 1;"))
            {
                Thread.Sleep(3000);
                Assert.Equal(5, Run("sqlp_" + MilleBridgeUtility.getUid(8).ToLower(), "SELECT 1;", "SELECT 1;"));
                Assert.True(first.WaitForExit(60000));
                Assert.Equal(0, first.ExitCode);
            }
        }

        private static int Run(string name, string objects, string data)
        {
            using (var p = Start(name, objects, data))
            {
                Assert.True(p.WaitForExit(60000));
                return p.ExitCode;
            }
        }

        private static Process Start(string name, string objects, string data)
        {
            string dir = Path.Combine(Path.GetTempPath(), name);
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "o.sql"), objects);
            File.WriteAllText(Path.Combine(dir, "d.sql"), data);
            var psi = new ProcessStartInfo("mono", "SqlProcessor.exe /O=" + Path.Combine(dir, "o.sql") + " /D=" + Path.Combine(dir, "d.sql") + " /C=1")
            {
                WorkingDirectory = Path.Combine(Root, "bin"), UseShellExecute = false,
            };
            psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(Root, "db", "registry");
            return Process.Start(psi);
        }
    }
}
