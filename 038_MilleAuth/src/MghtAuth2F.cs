/*
 * Variant without a user interface: it keeps session data in the region-keyed store reached
 * through ManagerProxy instead of prompting anyone. GetAuthToken2F_BY_OTP writes two linked
 * records. The first, under the GetAuthKeyPerAuth2F key plus a suffix, holds
 * "service|projectId|timestamp". The second, under "auth2F_" plus the fiscal code, holds
 * "service|firstKey". It then calls the regional service, except for SOLE. createToken later
 * follows "auth2F_<cf>" to the first record, reads the creation time and project from it, and
 * signs a JWT that carries the caller-supplied session id. Credentials and the certificate come
 * from the instance's existing fields.
 */
using DAO.Millewin;
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Beans;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using static MilleAuth.Auth2FConstants;
using static Eu.Teltaza.MilleCommons.Utility.MilleUtils;

namespace MilleAuth
{
    public class MghtAuth2F : AbstractAuth
    {
        /// <summary>
        /// Never assigns authToken2F, so the result is true only when the caller already passed a
        /// non-blank token; the method's work is to record the session, call the service and set
        /// the prompt text.
        /// </summary>
        public override bool GetAuthToken2F_BY_OTP(string projectId, string service, IUser intestatario, out string errorMessage, out string comunicationMessage, ref string authToken2F, DelegateLogHelper logHelper = null)
        {
            errorMessage = "";
            comunicationMessage = "";

            string s_auth2F_Active = IsAuth2FActive(projectId, service, intestatario.CodiceRegione);
            bool isOptional = s_auth2F_Active == GenericConstants.OPTIONAL_ON;
            // The prefix selects the per-project override keys in "mw_gate" for the holder's
            // region: "<prefix>_endpoint" and "<prefix>_timeout". The timeout falls back to 8000
            // when it is absent or not an integer.
            string regKeyPrefix = GetRegKeyPrefixForForced(projectId, service);
            string forcedEndpoint = ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", regKeyPrefix + "_endpoint", intestatario.CodiceRegione) as string;
            _ = ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", regKeyPrefix + "_token_validity_in_minutes", intestatario.CodiceRegione) as string;
            if (!int.TryParse(ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", regKeyPrefix + "_timeout", intestatario.CodiceRegione) as string, out int forcedTimeout))
            {
                forcedTimeout = 8000;
            }
            bool isInvoke = true;
            DateTime dtIdSession = DateTime.MinValue;
            try
            {
                dtIdSession = DateTime.Now;
                // Example: project "P", service key S, fiscal code "X" gives
                // "PS_auth2F_X_IdSessioneCreationData".
                string keyIdSession = GetAuthKeyPerAuth2F(projectId, service, intestatario.CodiceFiscale) + prefix_for_keyIdSessionTimeProject;
                // The timestamp uses yyyyMMddHHmmss, which createToken parses with ParseExact, so
                // the two formats must stay identical.
                string codUnivoco = $"{service}|{projectId}|{dtIdSession.ToString("yyyyMMddHHmmss")}";
                PutSessionParams(keyIdSession, codUnivoco);

                // Keyed only by fiscal code, so a later request for the same person overwrites it,
                // and createToken only ever sees the latest service and key pair.
                string keyLookupSessionInfo = "auth2F_" + intestatario.CodiceFiscale;
                codUnivoco = $"{service}|{keyIdSession}";
                PutSessionParams(keyLookupSessionInfo, codUnivoco);
                int validityInMinutes = 0;

                // SOLE skips the service call and counts as invoked, so the prompt message is
                // still produced.
                if ("SOLE".Equals(projectId))
                {
                    isInvoke = true;
                }
                else
                {
                    isInvoke = InvokeServiceAuth2F(projectId, service, intestatario, out errorMessage, out comunicationMessage, out validityInMinutes, logHelper, forcedEndpoint, forcedTimeout);
                }
            }
            catch (Exception ex)
            {
                // The records written above are not removed when the call throws.
                logHelper?.LogError(ex.Message, ex, "");
                throw ex;
            }

            if (isInvoke)
            {
                // No incoming token selects the GET_OTP text, and a non-blank one selects
                // INVALID_OTP. A non-empty message replaces errorMessage; otherwise any text from
                // InvokeServiceAuth2F stays.
                string message = GetMessage(projectId, service, (string.IsNullOrWhiteSpace(authToken2F) ? Auth2FMessageType.GET_OTP : Auth2FMessageType.INVALID_OTP), intestatario.CodiceRegione, errorMessage, isOptional);
                if (!string.IsNullOrEmpty(message)) errorMessage = message;
            }

            return !string.IsNullOrWhiteSpace(authToken2F);
        }

        /// <summary>
        /// Always returns false. It only sets the prompt message and records the session time under
        /// the prefix followed by the fiscal code, for example "_IdSessioneCreationDataX", which is
        /// the reverse order of the key in GetAuthToken2F_BY_OTP.
        /// </summary>
        public override bool GetAuthToken2F_EVRALIA(string projectId, string service, IUser intestatario, out string errorMessage, out string comunicationMessage, ref string authToken2F, ref string refreshToken2F)
        {
            errorMessage = "";
            comunicationMessage = "";

            string s_auth2F_Active = IsAuth2FActive(projectId, service, intestatario.CodiceRegione);
            bool isOptional = s_auth2F_Active == GenericConstants.OPTIONAL_ON;

            string message = GetMessage(projectId, service, (string.IsNullOrWhiteSpace(authToken2F) ? Auth2FMessageType.GET_OTP : Auth2FMessageType.INVALID_OTP), intestatario.CodiceRegione, errorMessage, isOptional);
            if (!string.IsNullOrEmpty(message)) errorMessage = message;

            DateTime dtIdSession = DateTime.Now;
            string keyIdSession = prefix_for_keyIdSessionTimeProject + intestatario.CodiceFiscale;
            string value = $"{service}|{projectId}|{dtIdSession.ToString("yyyyMMddHHmmss")}";
            PutSessionParams(keyIdSession, value);

            return false;
        }

        public override string GetSessionParams(string key, string codicefiscale)
        {
            // Reads with an empty section and empty region code, matching how PutSessionParams
            // writes.
            return ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("", key, "") as string;
        }

        public override void PutSessionParams(string key, string value)
        {
            PutSessionParams(key, "", value);
        }
        /// <summary>
        /// Writes with an empty section name and, through the public overload, an empty region
        /// code, which is where GetSessionParams and createToken read.
        /// </summary>
        private void PutSessionParams(string key, string codiceregione, string value)
        {
            ManagerProxy.getInstance().PropertiesManager.setResourceForRegion("", key, codiceregione, value);
        }

        protected override void DeletePin(string idCredenzialiPerDemat, string codiceFiscale, IUser intestatario)
        {
        }
        protected override void LockPassword(string idCredenzialiPerDemat, string idStr)
        {
        }

        /// <summary>
        /// Returns the instance's credentials and authCert fields as they stand; none of the
        /// arguments are read.
        /// </summary>
        internal override Credentials getCredenzialiperDemat(string credentialsId,
            bool isPinRequired,
            string codiceFiscaleIntestatarioCredenziali,
            IUser user,
            out X509Certificate2 authCert)
        {
            authCert = this.authCert;
            return credentials;
        }

        public override string GetErrorMessageForGetAuth2F(string projectId, string service, string authToken2F, string errorMessage, bool isOptional, string regioncode)
        {
            // Example: "dati mancanti" becomes "USER_DATA_ENTRY:dati mancanti"; null or empty is
            // returned unchanged.
            if (!string.IsNullOrEmpty(errorMessage)) errorMessage = AUTH_2F_USERDATA_REQUEST + ":" + errorMessage;
            return errorMessage;
        }
        /// <summary>
        /// Example: projectId "QUAVETIA", fiscal code "X" gives "QUAVETIA" + service key + "_auth2F_X".
        /// </summary>
        public override string GetAuthKeyPerAuth2F(string projectId, string service, string codicefiscale)
        {
            return projectId + GetServiceKeyForAuth2F(projectId, service) + "_auth2F_" + codicefiscale;
        }
        public override string GetRefreshKeyPerAuth2F(string projectId, string service, string codicefiscale)
        {
            // Same layout as GetAuthKeyPerAuth2F with "_refreshToken2F_" in place of "_auth2F_".
            return projectId + GetServiceKeyForAuth2F(projectId, service) + "_refreshToken2F_" + codicefiscale;
        }

        /// <summary>
        /// Appended to the auth key in GetAuthToken2F_BY_OTP, but placed before the fiscal code in
        /// GetAuthToken2F_EVRALIA.
        /// </summary>
        string prefix_for_keyIdSessionTimeProject = "_IdSessioneCreationData";
        /// <summary>
        /// Each lookup or parse failure sets errorMessage and returns an empty string. A blank
        /// idSession returns null with the cancellation text. Only a complete chain with a
        /// non-blank idSession yields a JWT.
        /// </summary>
        public string createToken(string idSession, string CodiceFiscale, string CodiceRegione, out string errorMessage, out Auth2FService service, out string projectId)
        {
            string sCreationAuth2F = string.Empty;
            errorMessage = string.Empty;
            projectId = string.Empty;

            string keyLookupSessionTimeProject = "auth2F_" + CodiceFiscale;
            string value = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("", keyLookupSessionTimeProject, "");
            // A null stored value is treated as empty and fails the length check below.
            string[] elemSessioneCreationTimeProject = (value ?? string.Empty).Split('|');
            // Expects exactly "service|key" as written by GetAuthToken2F_BY_OTP; a missing record
            // (empty string, one element) or any extra '|' lands here.
            if (elemSessioneCreationTimeProject.Length != 2)
            {
                errorMessage = $"Valore {value} per key {keyLookupSessionTimeProject} non valido ";
                // An out parameter must be assigned on every return path, so this failure path
                // sets a fixed service.
                service = Auth2FService.DEMAT_FASCIA_C_INVIO;
                return sCreationAuth2F;
            }

            string serviceFromValue = elemSessioneCreationTimeProject[0];
            string keyIdSession = elemSessioneCreationTimeProject[1];

            // Enum.TryParse is case-sensitive by default and also accepts numeric strings such as
            // "2".
            if (!Enum.TryParse(serviceFromValue, out service))
            {
                errorMessage = $"Valore {serviceFromValue} non valida enum di tipo Auth2FConstants.Auth2FService ";
                return sCreationAuth2F;
            }

            string valueIdSessionCreationTimeProject = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("", keyIdSession, "");
            // Null means the record named by the lookup value was never written in this store.
            if (valueIdSessionCreationTimeProject == null)
            {
                errorMessage = $"Non trovata key {keyIdSession}";
                return sCreationAuth2F;
            }

            string[] serviceCreationTimeProject = valueIdSessionCreationTimeProject.Split('|');
            // The project comes from the stored record, not from the caller; the service part is
            // not re-checked against the first record.
            if (serviceCreationTimeProject.Length != 3)
            {
                errorMessage = $"Valore {valueIdSessionCreationTimeProject} per key {keyIdSession} non valido ";
                return sCreationAuth2F;
            }

            string creationTime = serviceCreationTimeProject[2];
            projectId = serviceCreationTimeProject[1];

            DateTime dtCreationTime = DateTime.Now;
            try
            {
                // A null format provider means the current culture; the text must match the
                // yyyyMMddHHmmss layout written when the session was recorded.
                dtCreationTime = DateTime.ParseExact(creationTime, "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.None);
            }
            catch (Exception)
            {
                errorMessage = $"Valore {creationTime} non data valida enum di emissione di IdSessione ";
                return sCreationAuth2F;
            }

            if (!string.IsNullOrWhiteSpace(idSession))
            {
                // Validity comes from "AUTH_2F_<project>_token_validity_in_minutes" for the
                // region, default 480. Five minutes are taken off, so 480 passes 475 to the claims
                // builder together with the stored creation time.
                int auth2FTimeInMins = int.TryParse((string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "AUTH_2F_" + GetProjectIdForRegKey(projectId) + "_token_validity_in_minutes", CodiceRegione), out int authTimeInMins) ? authTimeInMins : 480;

                var authBaseClaimsEndPoint = GetJwtDefaultReservedClaims(string.Empty, 
                                                                          CodiceFiscale,
                                                                          string.Empty,
                                                                          auth2FTimeInMins - 5,
                                                                          dtCreationTime,
                                                                          DateTime.MinValue);
                // The session id supplied by the caller travels as the "id_sessione" claim.
                var authClaimsEndPoint = new Dictionary<string, object>() {{ "id_sessione", idSession} };
                sCreationAuth2F = CreateJwtString(authBaseClaimsEndPoint,
                                                                 authClaimsEndPoint,
                                                                 null,
                                                                 null,
                                                                 "JWT",
                                                                 null,
                                                                 null);
            }
            else
            {
                // Same text as AUTH_2F_CANCELLED_ACTION.
                sCreationAuth2F = null;
                errorMessage = "OPERAZIONE ANNULLATA";
            }
            return sCreationAuth2F;
        }
    }
}
