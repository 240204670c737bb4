using Beans;
using Elvetia.Millewin.Contract;
using Utility;

namespace DAO.Millewin
{
    public static partial class DaoTools
    {
        /// <summary>The professional with the host id (null for no id), as the host program knows him.</summary>
        public static User GetProfessionistaFromParamsByIdMw(GateParameters glb_params, IMillewin millewin, IdMwUser idMw)
        {
            return idMw == null ? null : millewin.GetProfessionista(idMw);
        }

        /// <summary>The professional with the fiscal code (null for no code), as the host program knows him.</summary>
        public static User GetProfessionistaFromParamsByCf(GateParameters glb_params, IMillewin millewin, string codiceFiscale)
        {
            return string.IsNullOrEmpty(codiceFiscale) ? null : millewin.GetProfessionistaByCf(codiceFiscale);
        }
    }
}
