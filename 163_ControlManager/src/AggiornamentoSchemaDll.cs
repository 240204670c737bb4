using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using MilleBridge;
using Utility;

namespace ControlManager
{
    /// <summary>
    /// Upgrade of the host database schema: the scripts "&lt;version&gt;.sql" of the Schema folder beside
    /// the program against the version the database records (elenco_tabelle, versione\schema).
    /// </summary>
    public class AggiornamentoSchemaDll
    {
        private readonly DBConnectionParams db = GenericUtils.GetParamsFromMillePs_dsn(GenericUtils.MilleDbCnnString());

        private static IEnumerable<string> Scripts
        {
            get
            {
                string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema");
                return Directory.Exists(folder) ? Directory.GetFiles(folder, "*.sql").OrderBy(f => Key(Path.GetFileNameWithoutExtension(f))) : Enumerable.Empty<string>();
            }
        }

        private static Version Key(string version) => Version.TryParse(version, out var v) ? v : new Version(0, 0);

        /// <summary>The latest version the shipped scripts reach (the database's own when there are none).</summary>
        public string DammiUltimaVersioneSchema() => Scripts.Select(Path.GetFileNameWithoutExtension).LastOrDefault() ?? DammiVersioneDatabase();

        public string DammiVersioneDatabase()
        {
            using (var storage = new MilleDbStorage(db))
                return storage.GetSchemaVersion();
        }

        /// <summary>Runs the scripts newer than the database, in order, recording each version reached; a failing script stops the upgrade (and throws when asked).</summary>
        public void AggiornaSchema(bool throwOnError)
        {
            using (var storage = new MilleDbStorage(db))
                foreach (string script in Scripts.Where(s => Key(Path.GetFileNameWithoutExtension(s)) > Key(storage.GetSchemaVersion())))
                {
                    try { storage.SqlExecute(File.ReadAllText(script)); }
                    catch (DbException)
                    {
                        if (throwOnError) throw new InvalidOperationException(Path.GetFileName(script) + ": " + storage.LastError);
                        return;
                    }
                    storage.InsertOrUpdateVersion("schema", Path.GetFileNameWithoutExtension(script));
                }
        }
    }
}
