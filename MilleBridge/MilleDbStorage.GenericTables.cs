using System.Collections.Generic;
using MilleBridge.DBModel;

namespace MilleBridge
{
    public partial class MilleDbStorage
    {
        /// <summary>Rows of elenco_tabelle matching the caller's SQL condition.</summary>
        public List<elenco_tabelle> GetGenericElencoTabelle(string whereCondition)
        {
            return Query<elenco_tabelle>("SELECT * FROM elenco_tabelle" + (string.IsNullOrEmpty(whereCondition) ? "" : " WHERE " + whereCondition));
        }

        /// <summary>Rows of tabella_generica matching the caller's SQL condition (which may end with its ORDER BY).</summary>
        public List<tabella_generica> LoadTableGenericaInfoWithSql(string whereCondition)
        {
            return Query<tabella_generica>("SELECT * FROM tabella_generica" + (string.IsNullOrEmpty(whereCondition) ? "" : " WHERE " + whereCondition));
        }
    }
}
