using System;
using System.Collections.Generic;
using MilleBridge;

namespace HealthBook.Utility
{
    /// <summary>
    /// Notices shown to the doctor about the patient-app account (table mw_messages): by kind and
    /// region, within their validity dates.
    /// </summary>
    public class MwMessagesManager : IDisposable
    {
        public enum MsgType
        {
            NO_RECUPERO_UTENZA,
            RECUPERO_UTENZA,
            SEQUENZA_ACCESSO_ERRATA
        }

        private readonly MilleDbStorage _storage;

        public MwMessagesManager(global::Utility.DBConnectionParams connectionParams)
        {
            _storage = new MilleDbStorage(connectionParams);
        }

        public void CreateIfNotExists()
        {
            Db.Execute(_storage, "CREATE TABLE IF NOT EXISTS mw_messages (tipo text, codice_regione text, messaggio text, data_inizio timestamp, data_fine timestamp)",
                new Dictionary<string, object>());
        }

        /// <summary>The texts of that kind valid now, for the region or for every region (no region set).</summary>
        public List<string> GetActiveMessage(MsgType tipo, string codiceRegione)
        {
            return Db.Strings(_storage, "SELECT messaggio FROM mw_messages WHERE tipo = @t AND (codice_regione IS NULL OR codice_regione = '' OR codice_regione = @r)"
                + " AND (data_inizio IS NULL OR data_inizio <= now()) AND (data_fine IS NULL OR data_fine >= now()) ORDER BY data_inizio",
                Db.Args("t", tipo.ToString(), "r", codiceRegione ?? string.Empty));
        }

        public void Dispose()
        {
            _storage.Dispose();
        }
    }
}
