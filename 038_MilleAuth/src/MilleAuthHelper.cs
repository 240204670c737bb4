/*
 * Veneto helpers that obtain a SAML assertion for SOAP calls once the second factor has been
 * settled. The three GetSamlAssertionAuth2F_VENETO overloads differ in where their data comes
 * from. The first resolves the user, professional, credential holder, ASL code and credentials
 * through IMillewin; the other two take them from the caller. Each calls GetOtp_VENETO, which
 * builds and configures a MwinAuth2F, checks the rule and collects the code. The code is then
 * handed to GarroRex.GetSamlAssertion_VENETO. A failed code or any other error is logged through
 * delegateLog, when given, and rethrown.
 */
using Beans;
using Eu.Teltaza.MilleCommons.Beans;
using DAO.Millewin;
using MilleBridge.Adapter;
using Elvetia.Millewin.Contract;
using System;
using System.Linq;
using System.Reflection;
using Utility.SoapClient;
using static Utility.GenericUtils;
using static Eu.Teltaza.MilleCommons.Utility.GenericConstants;
using System.Collections.Generic;
using Eu.Teltaza.MilleCommons.Utility;

namespace MilleAuth
{
    public static partial class MilleAuthHelper
    {
        /// <summary>
        /// Thrown when GetOtp_VENETO returns false; the catch blocks log it prefixed with "Failed
        /// to request a valid token".
        /// </summary>
        public const string MSG_FALLITO_RECUPERO_OTP = "Operazione annullata.";

        #region AUTH2F_PER_VENETO

        // invocazione interattiva: Demat/Refertazione
        public static SoapSecurityToken GetSamlAssertionAuth2F_VENETO(string service, string urlToSpendToken, string cfTitolare, string patientId, IMillewin millewin, LogExFunction delegateLog = null, LogFileFunction delegateLogFile = null, string serviceAudience = null)
        {
            try
            {
                string projectId = GenericConstants.PROJECTID_VENETO;
                Beans.User user = (Beans.User)millewin.User;
                Beans.User professionista = millewin.GetProfessionistaByCf(cfTitolare);
                // The holder is the one whose credentials actually apply, chosen from the current
                // user and the professional for this project.
                Beans.User intestatario = DaoTools.GetIntestatarioCorrente(DaoTools.IntestatarioTypes.INTESTATARIO_CREDENZIALI_EFFETTIVO, user, professionista, projectId, millewin);
                // The holder's stored ASL code drives both the two-factor configuration and the
                // assertion request.
                string codiceAslForLoadConfiguration = millewin.GetOpzionePerAssociante(intestatario.CodiceFiscale, GenericConstants.CODICE_ASL_PRE_ACCORPAMENTO_KEY);
                Beans.Credenziali credenzialiWithProxy = DAO.Millewin.DaoTools.GetCredenzialsWithProxyByMillewin(projectId, intestatario.CodiceFiscale, false, millewin);
                // The two-factor check uses the current user's fiscal code and region, while the
                // assertion below uses the holder's region.
                if (GetOtp_VENETO(service, credenzialiWithProxy.GetCredenzialiDemat(projectId, user.CodiceFiscale), user.CodiceFiscale, user.CodiceRegione, codiceAslForLoadConfiguration, out string auth2F))
                {
                    return GarroRex.GarroRex.GetSamlAssertion_VENETO(urlToSpendToken, credenzialiWithProxy, intestatario.CodiceFiscale, user.CodiceFiscale, professionista.CodiceFiscale, patientId, intestatario.CodiceRegione ,codiceAslForLoadConfiguration, auth2F, delegateLog, delegateLogFile, serviceAudience);
                }
                else throw new Exception(MSG_FALLITO_RECUPERO_OTP);
            }
            catch(Exception ex)
            {
                if (delegateLog != null)
                    delegateLog("Failed to request a valid token " + ex.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, ex);
                throw ex;
            }
        }

        // invocazione fully-silente: Dematerializzazione in batch
        public static SoapSecurityToken GetSamlAssertionAuth2F_VENETO(string service, string urlToSpendToken, string rContext, Credentials credentialsWithProxy, string cfIntestatarioCredenzialiSAML, string cfUtenteCorrente, string patientId, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration, LogExFunction delegateLog = null, LogFileFunction delegateLogFile = null, string serviceAudience = null)
        {
            try
            {
                // Passes rContext through to the assertion call, which the interactive overload
                // does not.
                if (GetOtp_VENETO(service, credentialsWithProxy, cfUtenteCorrente, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration, out string auth2F))
                {
                    return GarroRex.GarroRex.GetSamlAssertion_VENETO(urlToSpendToken, rContext, credentialsWithProxy, cfIntestatarioCredenzialiSAML, cfUtenteCorrente, patientId, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration, auth2F, delegateLog, delegateLogFile, serviceAudience);
                }
                else throw new Exception(MSG_FALLITO_RECUPERO_OTP);
            }
            catch (Exception ex)
            {
                if (delegateLog != null)
                    delegateLog("Failed to request a valid token " + ex.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// cfTitolareAssistito fills the slot that the interactive overload fills with the
        /// professional's fiscal code.
        /// </summary>
        public static SoapSecurityToken GetSamlAssertionAuth2F_VENETO(string service, string urlToSpendToken, Credentials credentialsWithProxy, string cfIntestatarioCredenzialiSAML, string cfUtenteCorrente, string cfTitolareAssistito, string patientId, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration, LogExFunction delegateLog = null, LogFileFunction delegateLogFile = null, string serviceAudience = null)
        {
            try
            {
                if (GetOtp_VENETO(service, credentialsWithProxy, cfUtenteCorrente, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration, out string auth2F))
                {
                    return GarroRex.GarroRex.GetSamlAssertion_VENETO(urlToSpendToken, credentialsWithProxy, cfIntestatarioCredenzialiSAML, cfUtenteCorrente, cfTitolareAssistito, patientId, codiceRegioneForLoadConfiguration, codiceAslForLoadConfiguration, auth2F, delegateLog, delegateLogFile, serviceAudience);
                }
                else throw new Exception(MSG_FALLITO_RECUPERO_OTP);
            }
            catch (Exception ex)
            {
                if (delegateLog != null)
                    delegateLog("Failed to request a valid token " + ex.Message, LogLevel.Error, MethodBase.GetCurrentMethod().Name, ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns false only when the rule is "yes" and no code was obtained. It returns true when
        /// the rule is neither OPTIONAL_ON nor "yes", when a code was obtained, or when the rule is
        /// optional and the code is blank. For example, rule OPTIONAL_ON with an empty code gives
        /// true with auth2F empty.
        /// </summary>
        public static bool GetOtp_VENETO(string service, Credentials credentialsWithProxy, string cfUtenteCorrente, string codiceRegioneForLoadConfiguration, string codiceAslForLoadConfiguration, out string auth2F) 
        {
            auth2F = string.Empty;
            string projectId = GenericConstants.PROJECTID_VENETO;
            // The cast throws InvalidCastException if the lookup yields an IUser that is not a
            // Beans.User.
            Beans.User user = (Beans.User)GetUserByCf(cfUtenteCorrente);
            // The ASL code reaches the manager under CODICE_ASL_PRE_ACCORPAMENTO_KEY.
            var regionalParams = new Dictionary<string, string> { { GenericConstants.CODICE_ASL_PRE_ACCORPAMENTO_KEY, codiceAslForLoadConfiguration } };
            IAuth auth2Fmgr = new MwinAuth2F();
            auth2Fmgr.setCredenzialiPerDemat(credentialsWithProxy);
            auth2Fmgr.setRegionalParams(regionalParams);

            string rule = auth2Fmgr.IsAuth2FActive(projectId, service, codiceRegioneForLoadConfiguration);
            // Exact, case-sensitive comparison: "Yes" or "YES" counts as two-factor off.
            if (new string[] {  OPTIONAL_ON , "yes" }.Contains(rule))
            {
                string errorMessage;
                auth2F = auth2Fmgr.GetAuth2F(projectId, service, user, out errorMessage);
                if (string.IsNullOrWhiteSpace(auth2F))
                {
                    if (!OPTIONAL_ON.Equals(rule))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The adapter is disposed as soon as the lookup returns; the user object is returned as
        /// given.
        /// </summary>
        private static IUser GetUserByCf(string cf)
        {
            IUser user = null;
            using (var adapter = new UserAdapter(GetParamsFromMillePs_dsn(MilleDbCnnString())))
            {
                user = adapter.GetUserFromCF(cf);
            }
            return user;
        }
        #endregion
    }
}
