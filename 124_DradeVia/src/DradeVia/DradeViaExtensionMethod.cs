/*
 * Extension methods classify an IUser. IsInactive exempts TecnicoSanitario users and otherwise
 * treats a failed DradeVia.CheckPasswordAgeLimit as inactive. IsNoCloud checks the user type, then
 * a fixed id, then whether the fiscal code appears in a per-nation resource.
 */
using System;
using System.Linq;
using Beans;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Strings;

namespace DradeVia
{
    public static class DradeViaExtensionMethod
    {
        public static bool IsInactive(this IUser user)
        {
            string errore;
            // The error text from the password check is discarded.
            return user.Tipo != TipoUtente.TecnicoSanitario && !DradeVia.CheckPasswordAgeLimit(user, out errore);
        }

        public static bool IsNoCloud(this IUser user)
        {
            bool IsCloudTriageUser()
            {
                string cloudUsers = ManagerProxy.getInstance().PropertiesManager.getResourceForNation(StringTable.nVmOk8Fy6K(82464494 >> 6 ^ 1284391), StringTable.nVmOk8Fy6K(-663035990 ^ -663031932)) as string;
                // Contains matches any substring of the resource text, and a missing resource
                // means false.
                bool isCloudTriage = cloudUsers != null && cloudUsers.Contains(user.CodiceFiscale);
                if (isCloudTriage)
                    DradeVia.LogHelper?.LogInfo(StringTable.nVmOk8Fy6K(-249481322 ^ -249493508), null, "");
                return isCloudTriage;
            }

            // Because || short-circuits, the resource lookup and its log entry run only when the
            // first two checks fail.
            return user.Tipo.Equals(TipoUtente.TecnicoSanitario) || user.IdMw.IdStr.Equals(StringTable.nVmOk8Fy6K(-2142949464 ^ -2142953566)) || IsCloudTriageUser();
        }
    }
}
