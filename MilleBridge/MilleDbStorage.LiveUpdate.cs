using System.Collections.Generic;
using MilleBridge.DBModel;

namespace MilleBridge
{
    /// <summary>Live update (077 MilleUpdater): users, database engine version, catalogue presence, AIFA note text.</summary>
    public partial class MilleDbStorage
    {
        public List<users> LoadUsers() => Query<users>("SELECT * FROM users ORDER BY userid");

        public string getEngineVersion() => Scalar("SHOW server_version") as string ?? string.Empty;

        /// <summary>The examinations catalogue counts as installed once its version is recorded.</summary>
        public bool isCatalogoInstallato() => getVersionCatalogo() != string.Empty;

        public string getNotaAifaDescr(string id_nota_prescrizione)
        {
            return Scalar("SELECT descrizione FROM mn_v_tbl_note_prescrizione WHERE id_nota_prescrizione = @id", P("id", id_nota_prescrizione)) as string ?? string.Empty;
        }
    }
}
