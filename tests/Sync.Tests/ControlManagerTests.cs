using System;
using System.IO;
using MilleBridge;
using Xunit;

namespace Sync.Tests
{
    /// <summary>The control centre's schema upgrade (163 ControlManager, menu Aggiorna schema PostgreSQL) on the host database.</summary>
    public class ControlManagerTests
    {
        [Fact]
        public void AggiornaSchema_RunsTheNewerScriptsAndRecordsTheVersion()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(UpdaterTests).TypeHandle);
            using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\Database"))
                key.SetValue("Connectstring", "DSN=milleps");
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema");
            string table = "schema_" + MilleBridgeUtility.getUid(8).ToLower();
            using (var storage = new MilleDbStorage(SyncMLLibCommonTests.Db))
            {
                string before = storage.GetSchemaVersion();
                try
                {
                    storage.InsertOrUpdateVersion("schema", "9000.1");
                    Directory.CreateDirectory(folder);
                    File.WriteAllText(Path.Combine(folder, "9000.1.sql"), "CREATE TABLE " + table + "_old (id integer);");
                    File.WriteAllText(Path.Combine(folder, "9000.2.sql"), "CREATE TABLE " + table + " (id integer);");
                    var upgrade = new ControlManager.AggiornamentoSchemaDll();
                    Assert.Equal("9000.2", upgrade.DammiUltimaVersioneSchema());

                    upgrade.AggiornaSchema(true);

                    Assert.Equal("9000.2", upgrade.DammiVersioneDatabase());
                    Assert.NotNull(storage.ScalarExecute("SELECT to_regclass('" + table + "')::text"));
                    Assert.Null(storage.ScalarExecute("SELECT to_regclass('" + table + "_old')::text"));
                }
                finally
                {
                    Directory.Delete(folder, true);
                    storage.SqlExecute("DROP TABLE IF EXISTS " + table);
                    storage.InsertOrUpdateVersion("schema", before);
                }
            }
        }

        [Fact]
        public void PostgresqlRegistryKey_TheFoldersTheMenuWritesEnableTheBackupAtTheNextStart()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(UpdaterTests).TypeHandle);
            // what "Gestione Archivi > Postgresql Registry Key" writes for the chosen folder
            using (var key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Elvetia-Teltaza\database"))
            {
                key.SetValue("HomePostgres", Path.GetTempPath());
                key.SetValue("PgData", Path.Combine(Path.GetTempPath(), "Data"));
            }
            using (var form = new ControlManager.frmMain())
            {
                form.Show();
                Assert.DoesNotContain("ATTENZIONE", form.Text);
                var backup = (System.Windows.Forms.ToolStripMenuItem)form.GetType().GetField("miBackupPstgres", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
                Assert.True(backup.Enabled);
            }
        }
    }
}
