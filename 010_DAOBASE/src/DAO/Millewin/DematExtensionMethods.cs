/*
 * Builds a demat user bean by reading four options for the user's CodiceFiscale from the IMillewin
 * service, then handing them to the Beans.UserExtensionMethods overload that assembles the result.
 */
using Elvetia.Millewin.Contract;
namespace DAO.Millewin
{
    public static class DematExtensionMethods
    {
        public static Eu.Teltaza.MilleCommons.Beans.UserDemat GetUserDemat(this Beans.User user, IMillewin millewin)
        {
            var hoMieNre = millewin.GetOpzionePerAssociante(user.CodiceFiscale, "ho_miei_nre");
            var codificaCivica = millewin.GetOpzionePerAssociante(user.CodiceFiscale, "ho_mie_credenziali_demat");
            var codiceAsl = millewin.GetOpzionePerAssociante(user.CodiceFiscale, "codice_asl_pre_accorpamento");
            var tavCur = millewin.GetOpzionePerAssociante(user.CodiceFiscale, "LANVEDOR_CUR");
            // Arguments follow the callee's parameter order, which puts tavCur before codiceAsl,
            // unlike the fetch order above.
            return Beans.UserExtensionMethods.GetUserDemat(user, hoMieNre, codificaCivica, tavCur, codiceAsl);
        }
    }
}
