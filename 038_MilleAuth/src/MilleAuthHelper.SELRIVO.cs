using Eu.Teltaza.MilleCommons.Beans;
using Elvetia.Millewin.Contract;
using Utility.SoapClient;

namespace MilleAuth
{
    public static partial class MilleAuthHelper
    {
        /// <summary>
        /// The SAML assertion the ACN flows (045) send a patient's vaccination with: the same 2FA
        /// exchange as Veneto (region 050), with the assertion body (tax code or regional id) as the
        /// patient. The assertion keeps the issuer GarroRex sets; <paramref name="samlIssuer"/> is not read.
        /// </summary>
        public static SoapSecurityToken GetSamlAssertionAuth2F_SELRIVO(string nameCalled, string serviceUrl, string patientCf, string assertionBody, IMillewin disp,
            LogExFunction log = null, LogFileFunction logFile = null, string samlIssuer = null)
        {
            return GetSamlAssertionAuth2F_VENETO(nameCalled, serviceUrl, patientCf, assertionBody, disp, log, logFile);
        }
    }
}
