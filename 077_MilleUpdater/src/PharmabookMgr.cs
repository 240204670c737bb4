/*
 * Returns the AIFA note description stored for a prescription-note id, using a MilleDbStorage
 * opened from the given connection parameters and disposed after that single query.
 */
using System.Web.Services.Description;
using System.Security.Cryptography;
using System.Security.Permissions;

using Utility;
using MilleBridge;

namespace MilleUpdater
{
    public class PharmabookMgr
    {
        public static string NotaAifaDescr_get(DBConnectionParams DBCP, string id_nota_prescrizione)
        {
            string nota_aifa_descr = string.Empty;

            using (MilleDbStorage store = new MilleDbStorage(DBCP))
            {
                nota_aifa_descr = store.getNotaAifaDescr(id_nota_prescrizione);
            }
            return nota_aifa_descr;
        }
    }
}
