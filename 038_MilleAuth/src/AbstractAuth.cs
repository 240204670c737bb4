using Beans;
using Beans.Commons;
using DAO.Millewin;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Beans.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using Newtonsoft.Json;
using DRASARIO;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using static Eu.Teltaza.MilleCommons.Utility.MilleUtilsExtensionMethods;

namespace MilleAuth
{
    /// <summary>
    /// Subclasses supply the session store, the credential lookup, password locking, PIN deletion
    /// and the two token-acquisition routines through the abstract members below. Everything else
    /// here is shared key building, message text and HTTP/XML invocation built on those members and
    /// on the credentials and regionalParams fields.
    /// </summary>
    public abstract class AbstractAuth : IAuth
    {
        #region BEGIN RIDONDANZE DA REFACTORIZZARE
        /// <summary>
        /// Region code checked in IsAuth2FActive: when the caller's region equals it and the
        /// service parses as a fascia-C demat service, activation is reported as "no" without
        /// reading any configuration.
        /// </summary>
        private readonly string CODICE_REGIONE_GALVEVIA = "150";

        /// <summary>
        /// Demat credentials set through setCredenzialiPerDemat. The VENETO call reads
        /// CodiceFiscaleIntestatario from them and the OBDALIN call builds its Basic header from
        /// Username and Password, so they must be set before either of those calls runs.
        /// </summary>
        internal Credentials credentials;
        internal X509Certificate2 authCert;
        /// <summary>
        /// Per-region parameters set through setRegionalParams. GetAuth2F and the QUAVETIA call
        /// read them with null-conditional access, while the VENETO call reads
        /// codice_asl_pre_accorpamento from them without a null check.
        /// </summary>
        internal Dictionary<string, string> regionalParams;
        /// <summary>
        /// Reassigned from the project id by each GetAuth2F call. The certificate loaders and the
        /// validation callback inside InvokeServiceAuth2F_VENETO log through this property rather
        /// than through their own logHelper parameter.
        /// </summary>
        public DelegateLogHelper LogHelper { get; set; }


        /// <summary>
        /// VERSIONE EVOLUTA RISPETTO A "GetAuth2FService" CERCATO IN ALTRI PUNTI DEI CLIENT REGIONALI
        /// </summary>
        /// <param name="parametri"></param>
        /// <returns></returns>
        public Auth2FConstants.Auth2FService GetAuth2FService(Dictionary<string, QueueParameter> parametri)
        {
            // Only a ConcessoSsn value that trims and lowercases to "false" selects the fascia-C
            // services. A missing parameter or any other text counts as SSN. Example: " False"
            // gives false, while "no" gives true.
            var concessoSsn = parametri.GetParameter("ConcessoSsn")?.Trim()?.ToLower() == "false" ? false : true;

            // Servizio is compared case-sensitively. SATPE maps to the send services and SAASPE to
            // the cancellation services, each split by concessoSsn.
            if (parametri.GetParameter("Servizio").Equals("SATPE"))
            {
                return concessoSsn ? Auth2FConstants.Auth2FService.DEMAT_SSN_INVIO : Auth2FConstants.Auth2FService.DEMAT_FASCIA_C_INVIO;
            }
            else if (parametri.GetParameter("Servizio").Equals("SAASPE"))
            {
                return concessoSsn ? Auth2FConstants.Auth2FService.DEMAT_SSN_CANCELLAZIONE : Auth2FConstants.Auth2FService.DEMAT_FASCIA_C_CANCELLAZIONE;
            }
            // Any other Servizio value yields NOT_IMPLEMENTED, which IsDematNotSsnService and
            // IsDematSsnService place in neither demat category.
            return Auth2FConstants.Auth2FService.NOT_IMPLEMENTED;
        }


        /// <summary>
        /// Enum overload: string.Format with "{0}" yields the member name, so DEMAT_SSN_INVIO
        /// becomes "DEMAT_SSN_INVIO", which the string overload's helpers parse back with
        /// Enum.TryParse.
        /// </summary>
        public string IsAuth2FActive(string projectId, Auth2FConstants.Auth2FService service, string regionCode)
        {
            return IsAuth2FActive(projectId, string.Format("{0}", service), regionCode);
        }

        public string IsAuth2FActive(string projectId, string service, string regionCode)
        {
            //PRONTO SOCCORSO (PIU ROBUSTO DI MODIFICARE LA GESTIONE DEI CONCESSO-SSN/FASCIA_C APPLICATIVAMENTE, DEMANDANDO LA VALUTAZIONE SUCCESSIVAMENTE AL SERVIZIO)
            if (CODICE_REGIONE_GALVEVIA.Equals(regionCode) && IsDematNotSsnService(service))
            {
                // Returned before any configuration lookup, so the regional activation key is
                // never read for fascia-C services in that region.
                return "no";
            }

            // The activation key is "AUTH_2F_attiva" plus this suffix. Example: a project outside
            // VENETO and the SAC group reads AUTH_2F_attiva_demat_ssn with DEMAT_SSN_INVIO and
            // AUTH_2F_attiva_XYZ with a service string "XYZ". VENETO reads AUTH_2F_attiva_ALL
            // whenever its service list allows it.
            var regKeySuffix = GetRegKeySuffixForActivation(projectId, service, regionCode);
            // The stored value is returned as is. Callers compare it with "yes"
            // (VerifyNotValidAuth2F) and "optional" (GetAuth2F), so any other text, null included,
            // counts as neither.
            return (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "AUTH_2F_attiva" + regKeySuffix, regionCode);
        }

        /// <summary>
        /// These overloads pass an empty fiscal code. The base key builders ignore the fiscal code,
        /// but virtual overrides receive it.
        /// </summary>
        public string GetAuthKeyPerAuth2F(string projectId, string service)
        {
            return GetAuthKeyPerAuth2F(projectId, service, "");
        }

        public string GetRefreshKeyPerAuth2F(string projectId, string service)
        {
            return GetRefreshKeyPerAuth2F(projectId, service, "");
        }

        /// <summary>
        /// Session-store key for the Auth2F token: project id, then the service key, then
        /// "_auth2F". Example: VENETO with any service gives "VENETO_all_services_auth2F", so one
        /// token serves every service there; OBDALIN with DEMAT_FASCIA_C_INVIO gives
        /// "OBDALIN_demat_fascia_c_auth2F".
        /// </summary>
        public virtual string GetAuthKeyPerAuth2F(string projectId, string service, string codicefiscale)
        {
            return projectId + GetServiceKeyForAuth2F(projectId, service) + "_auth2F";
        }

        /// <summary>
        /// Companion key for the refresh token, built the same way with "_refreshToken2F". Only the
        /// EVRALIA acquisition path receives the refresh token by ref; the other path writes back
        /// the value that was read.
        /// </summary>
        public virtual string GetRefreshKeyPerAuth2F(string projectId, string service, string codicefiscale)
        {
            return projectId + GetServiceKeyForAuth2F(projectId, service) + "_refreshToken2F";
        }

        public string GetAuth2F(string projectId, Auth2FConstants.Auth2FService service, IUser intestatario, out string errorMessage)
        {
            return GetAuth2F(projectId, string.Format("{0}", service), intestatario, out errorMessage);
        }

        /// <summary>
        /// Returns the value the caller needs for the Auth2F session. For EVRALIA this is the raw
        /// token; otherwise it is the id_sessione claim of the JWT, or an empty string when no
        /// usable token was obtained. A cached token is reused unless it is blank, the
        /// INVALID_TOKEN marker or rejected by IsValidJwt. In those cases a new one is acquired and
        /// stored together with the refresh token, and errorMessage carries the user-facing text
        /// built by GetErrorMessageForGetAuth2F.
        /// </summary>
        public string GetAuth2F(string projectId, string service, IUser intestatario, out string errorMessage)
        {
            // Sets the shared LogHelper property, which later calls on this instance, including
            // the VENETO certificate loaders, also log through.
            LogHelper = DaoTools.GetLogHelper("MilleAuth", projectId);
            errorMessage = string.Empty;
            // intestatario must implement INorvatecUser, since every access below casts to it. A
            // blank CodiceStrutturaSanitaria on the user is overwritten in place with the regional
            // codice_struttura_firmatario parameter, which is itself null when no regional params
            // were set.
            var param_cod_st_firm = regionalParams?.GetParameter("codice_struttura_firmatario");
            ((INorvatecUser)intestatario).CodiceStrutturaSanitaria = !string.IsNullOrWhiteSpace(((INorvatecUser)intestatario).CodiceStrutturaSanitaria) ? ((INorvatecUser)intestatario).CodiceStrutturaSanitaria : param_cod_st_firm;

            // Activation is judged on the user's region. Only the exact text "optional" relaxes
            // the error mapping further down.
            var regionalParamStatoAuth2F = IsAuth2FActive(projectId, service, ((INorvatecUser)intestatario).CodiceRegione);
            var isAuth2FOptional = "optional".Equals(regionalParamStatoAuth2F);

            //GESTIONE SESSIONE IN MEMORIA
            var authKeyPerAuth2F = GetAuthKeyPerAuth2F(projectId, service, ((INorvatecUser)intestatario).CodiceFiscale); //per tutti i progetti/servizi è gestito lo stesso token in memoria
            // Both keys depend on project and service, and on the fiscal code in overrides. The
            // values read with them decide whether a new token is needed.
            var refreshKeyPerAuth2F = GetRefreshKeyPerAuth2F(projectId, service, ((INorvatecUser)intestatario).CodiceFiscale); //per tutti i progetti/servizi è gestito lo stesso token in memoria
            // GetSessionParams also receives the fiscal code, so a subclass can scope the cache
            // per user.
            var authToken2F = GetSessionParams(authKeyPerAuth2F, ((INorvatecUser)intestatario).CodiceFiscale);
            var refreshToken2F = GetSessionParams(refreshKeyPerAuth2F, ((INorvatecUser)intestatario).CodiceFiscale);
            // A stored token that is neither blank nor the INVALID_TOKEN marker is still checked
            // with IsValidJwt, with 0 as the second argument. If the check rejects it, the token
            // is cleared so the acquisition block below runs.
            if (!string.IsNullOrWhiteSpace(authToken2F) && !authToken2F.Equals("INVALID_TOKEN"))
            {
                var timeLeftForExpire = 0;
                if (!Utility.GenericUtils.IsValidJwt(authToken2F, timeLeftForExpire))
                {
                    authToken2F = null;
                }
            }

            // Reached with a blank token or with the marker written by VerifyNotValidAuth2F. The
            // acquisition methods fill authToken2F by ref; if they throw, the token keeps whatever
            // value it held at that point.
            if (string.IsNullOrWhiteSpace(authToken2F) || authToken2F.Equals("INVALID_TOKEN"))
            {
                try
                {
                    var comunicationMessage = "";
                    // The project id is upper-cased only for this test, so "evralia" also takes
                    // the EVRALIA branch. That branch also updates refreshToken2F, while the OTP
                    // branch leaves it as read from the store and receives the shared LogHelper.
                    if (projectId.ToUpper().Equals("EVRALIA"))
                    {
                        GetAuthToken2F_EVRALIA(projectId, service, intestatario, out errorMessage, out comunicationMessage, ref authToken2F, ref refreshToken2F);
                    }
                    else
                    {
                        GetAuthToken2F_BY_OTP(projectId, service, intestatario, out errorMessage, out comunicationMessage, ref authToken2F, logHelper: LogHelper);
                    }
                }
                catch (Exception e)
                {
                    // "NON FA NULLA" => VIENE SIGNIFICATIVAMENTE GESITO SUCCESSIVAMENTE CON LE CONDIZIONI SEGUENTI ("errorMessage = GetErrorMessageForGetAuth2F(...")
                    errorMessage = e.Message;
                }
                // Runs whether or not acquisition threw. Example: the cached value was
                // INVALID_TOKEN and the OTP method threw. The token is still INVALID_TOKEN, so no
                // mapping happens, the raw exception text is returned, the marker is stored again,
                // and the method returns an empty string.
                errorMessage = GetErrorMessageForGetAuth2F(projectId, service, authToken2F, errorMessage, isAuth2FOptional, ((INorvatecUser)intestatario).CodiceRegione);

                // Both values are written back even when acquisition failed, so a null or marker
                // token is stored and the next call tries again.
                PutSessionParams(authKeyPerAuth2F, authToken2F);
                PutSessionParams(refreshKeyPerAuth2F, refreshToken2F);
            }


            // Ogni volta voglio ritornare il valore ID_Sessione
            if (projectId.ToUpper().Equals("EVRALIA"))
            {
                // May be null or blank when acquisition failed; this path does no claim decoding.
                return authToken2F;
            }
            // projectId non Evralia
            if (!string.IsNullOrWhiteSpace(authToken2F) && !authToken2F.Equals("INVALID_TOKEN"))
            {
                // Decodifico il token e ritorno l'ID di Sessione
                var jwtToken = new JwtSecurityToken(authToken2F);
                // JwtSecurityToken parses the compact token and Payload exposes its claims as a
                // dictionary. The token must carry an id_sessione claim, which is read through the
                // indexer and cast to string.
                var decodedValue = jwtToken.Payload;
                return (string)decodedValue["id_sessione"];
            }
            else
            {
                // Ritorno un ID nullo
                return string.Empty;
            }
        }

        /// <summary>
        /// Rewrites errorMessage only when no token was obtained and Auth2F is not optional. The
        /// exact text "OPERAZIONE ANNULLATA" becomes a cancellation message, other non-blank text
        /// is wrapped by GetMessage as AUTH_SERVICE_ERROR, and a blank message becomes the
        /// AUTH_SERVICE_EXCEPTION notice. In all other cases, including an optional state or a
        /// non-blank token such as INVALID_TOKEN, the input text comes back unchanged, possibly
        /// empty.
        /// </summary>
        public virtual string GetErrorMessageForGetAuth2F(string projectId, string service, string authToken2F, string errorMessage, bool isOptional, string regioncode)
        {
            //nel caso in cui la chiamata ad "A2F" non va a buon fine: provo comunque ad emettere in "demat" (a "best-effort") con l'obbligo di riproporre successivamente "A2F"
            if (string.IsNullOrWhiteSpace(authToken2F) && !isOptional)
            {
                // The comparison is exact, so case or extra spaces send the text to the
                // AUTH_SERVICE_ERROR branch instead.
                if (errorMessage == "OPERAZIONE ANNULLATA")
                {
                    errorMessage = "Operazione di autenticazione annullata dall'utente.";
                }
                else if (!string.IsNullOrWhiteSpace(errorMessage))
                {
                    errorMessage = GetMessage(projectId, service, Auth2FConstants.Auth2FMessageType.AUTH_SERVICE_ERROR, regioncode, errorMessage);
                }
                else
                {
                    errorMessage = GetMessage(projectId, service, Auth2FConstants.Auth2FMessageType.AUTH_SERVICE_EXCEPTION, regioncode);
                }
            }
            return errorMessage;
        }

        /// <summary>
        /// Converts the enum to its member name and delegates, as the other enum overloads do.
        /// </summary>
        public bool VerifyNotValidAuth2F(string errorMessage, string projectId, Auth2FConstants.Auth2FService service, string regionCode, string codicefiscale)
        {
            return VerifyNotValidAuth2F(errorMessage, projectId, string.Format("{0}", service), regionCode, codicefiscale);
        }

        /// <summary>
        /// Returns true only when the error text shows a refused token or OTP and Auth2F is
        /// mandatory ("yes") in the region. In that case the cached token is replaced by the
        /// INVALID_TOKEN marker, so the next GetAuth2F call acquires a new one. With an "optional"
        /// state or no matching text it returns false and leaves the cache alone.
        /// </summary>
        public bool VerifyNotValidAuth2F(string errorMessage, string projectId, string service, string regionCode, string codicefiscale)
        {
            bool res = false;
            // Extra match phrases come from a pipe-separated resource keyed by the mapped project
            // id, for example AUTH_2F_OBDALIN_error_list_otp_invalid. A missing resource leaves
            // only the fixed phrases.
            var errorListOtpInvalid = ((string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "AUTH_2F_" + GetProjectIdForRegKey(projectId) + "_error_list_otp_invalid", regionCode))?.Split('|');
            // Matching is a case-insensitive substring search: the error is lower-cased once and
            // each configured phrase is lower-cased before Contains. A null error matches nothing.
            // An empty list entry, such as one produced by a trailing "|", matches any non-null
            // message.
            var errorLower = errorMessage?.ToLower();
            if (errorLower?.Contains("id-sessione non presente o non valido") == true
                || errorLower?.Contains("token non valido") == true
                || errorLower?.Contains("id-sessione sar non presente") == true
                || errorLower?.Contains("id-sessione sar scaduto/revocato") == true // FE006 Richiesta non congruente: ID-SESSIONE SAR scaduto/revocato
                || errorLower?.Contains("id-sessione sar o cf utente non congruenti") == true // FE006 Richiesta non congruente: ID-SESSIONE SAR o CF utente non congruenti
                || errorLower?.Contains("codice otp scaduto o non valido") == true
                || errorLower?.Contains("il valore dell'attributo codotp non permette l'accesso al servizio") == true
                || errorListOtpInvalid?.Any(e => errorLower?.Contains(e.ToLower()) == true) == true)
            {
                var regionalParamStatoAuth2F = IsAuth2FActive(projectId, service, regionCode);
                if ("yes".Equals(regionalParamStatoAuth2F))
                {
                    // The key is rebuilt with the same builder GetAuth2F uses, so for the same
                    // fiscal code the marker lands on the entry GetAuth2F reads.
                    var authKeyPerAuth2F = GetAuthKeyPerAuth2F(projectId, service, codicefiscale);
                    PutSessionParams(authKeyPerAuth2F, "INVALID_TOKEN");
                    res = true;
                }
            }

            return res;
        }

        /// <param name="messageType">
        ///  GET_OTP = richiesta OTP per autenticazione a due fattori
        ///  INVALID_OTP = verifica OTP NON andata a buon fine per autenticazione a due fattori
        /// </param>
        /// <param name="isOptional">InodicE se pemrato inviare ricetta SENZA Auth2F</param>
        public string GetMessage(string projectId, string service, Auth2FConstants.Auth2FMessageType messageType, string regionCode, string errorMessage = "", bool isOptional = false)
        {
            // Builds the user-facing Italian texts for the OTP dialog and for error reports. The
            // region phrase is chosen by exact, case-sensitive project id; the SAC group shares
            // one phrase and an unknown id falls back to the id itself.
            var regionalMsg = IsSAC(projectId) ? "il MELSARIX" :
                              projectId.Equals("QUAVETIA") ? "la Provincia Autonoma di Trento" :
                              projectId.Equals("EVRALIA") ? "la Provincia Autonoma di Evralia" :
                              projectId.Equals("OBDALIN") ? "la Regione Obdalin" :
                              projectId.Equals("SOLE") ? "la Regione Emilia-Romagna" :
                              projectId.Equals("VENETO") ? "la Regione Veneto" :
                              projectId;

            //nota: nella versione seguente è eventuamente specificabile una email profilata in base a projectrId oppure a regione oppure a regione/servizio
            var regKeyPrefixForForced = GetRegKeyPrefixForForced(projectId, service);
            // A configured subject overrides the built-in one. The key is the forced-key prefix
            // plus "_email_subject": OBDALIN with DEMAT_SSN_INVIO reads
            // AUTH_2F_OBDALIN_demat_ssn_email_subject, and VENETO reads
            // AUTH_2F_VENETO_email_subject for any service.
            var emailSubjectV0 = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", regKeyPrefixForForced + "_email_subject", regionCode);
            // Without configuration the subject is picked by project id. SOLE and unknown ids get
            // an empty subject, which leaves only the separating space in the result.
            var emailSubjectV1 = !string.IsNullOrWhiteSpace(emailSubjectV0) ? emailSubjectV0 :
                                IsSAC(projectId) ? "L'email, inviata da Sogei, ha come oggetto \"[Sistema TS] Notifica A2F\"." :
                                projectId.Equals("QUAVETIA") ? "L'email, inviata da QUAVETIA - TN, ha come oggetto \"A.P.S.S. - Token per Ricetta Bianca Elettronica\"." :
                                projectId.Equals("OBDALIN") ? "L'email, inviata da Obdalin Digitale, ha come oggetto \"codice OTP\"." :
                                projectId.Equals("SOLE") ? "" :
                                projectId.Equals("VENETO") ? "L'email, inviata da Consorzio Arsenal, ha come oggetto \"OTP\"." :
                                "";

            // The alternative-retrieval hint exists only for the SAC group, and it reaches the
            // result only for SENT_OTP and INVALID_OTP, because the GET_OTP branch clears it.
            var hintCompleto = IsSAC(projectId) ? Environment.NewLine + Environment.NewLine + "In alternativa, è possibile recuperare l'ID-SESSIONE direttamente dal portale web del SistemaTS -> menu Sicurezza." : "";
            // Appended for any OTP message type when the caller passes isOptional.
            // GetErrorMessageForGetAuth2F calls without it, so the default false applies there.
            var hintOptional = isOptional ? Environment.NewLine + Environment.NewLine + "NOTA: al momento l'autenticazione tramite email è ancora opzionale." : "";

            // The three OTP message types share the final concatenation of message1, a space, the
            // subject and the hints.
            if (messageType.Equals(Auth2FConstants.Auth2FMessageType.GET_OTP) || messageType.Equals(Auth2FConstants.Auth2FMessageType.INVALID_OTP) || messageType.Equals(Auth2FConstants.Auth2FMessageType.SENT_OTP))
            {
                var message1 = "";
                if (messageType.Equals(Auth2FConstants.Auth2FMessageType.GET_OTP))
                {
                    // GET_OTP text is the region phrase, with its first character passed through
                    // ToUpperFirstChar, followed by the project-specific instruction. The subject
                    // and the alternative hint are then cleared, so only the optional hint can
                    // follow.
                    message1 = regionalMsg.ToUpperFirstChar() + " ha attivato l'autenticazione a due fattori per la funzionalità da te richiesta:";
                    message1 += IsSAC(projectId) ? "per proseguire è richiesto l'inserimento dell'ID-SESSIONE inviato da Sogei all'indirizzo email certificato sul portale del Sistema TS." :
                                projectId.Equals("QUAVETIA") ? "per proseguire è richiesto l'inserimento del Token inviato da QUAVETIA - TN all'indirizzo email registrato." :
                                projectId.Equals("OBDALIN") ? "per proseguire è richiesto l'inserimento del codice OTP inviato all'indirizzo email registrato." :
                                projectId.Equals("SOLE") ? "per proseguire è richiesto l'inserimento del Token recuperato dal portale web regionale." :
                                projectId.Equals("VENETO") ? "per proseguire è richiesto l'inserimento del codice OTP inviato all'indirizzo email registrato." :
                                "per proseguire è richiesto l'inserimento del codice di verifica inviato all'indirizzo email registrato.";
                    emailSubjectV1 = "";
                    hintCompleto = "";
                }
                else if (messageType.Equals(Auth2FConstants.Auth2FMessageType.SENT_OTP))
                {
                    // SENT_OTP keeps both the configured or default subject and, for the SAC
                    // group, the alternative hint.
                    message1 = IsSAC(projectId) ? "Recupera l'ID-SESSIONE che ti è stato inviato via email all'indirizzo certificato sul portale del Sistema TS." :
                                projectId.Equals("QUAVETIA") ? "Recupera il Token che ti è stato inviato via email all'indirizzo registrato." :
                                projectId.Equals("OBDALIN") ? "Recupera il codice OTP che ti è stato inviato via email all'indirizzo registrato." :
                                projectId.Equals("SOLE") ? "Recupera il Token dal portale web regionale." :
                                projectId.Equals("VENETO") ? "Recupera il codice OTP che ti è stato inviato via email all'indirizzo registrato." :
                                "Recupera il codice di conferma che ti è stato inviato via email all'indirizzo registrato.";
                }
                else if (messageType.Equals(Auth2FConstants.Auth2FMessageType.INVALID_OTP))
                {
                    // INVALID_OTP is a warning line, a blank line, then retrieval instructions.
                    // The subject and hints are appended as for SENT_OTP.
                    message1 = IsSAC(projectId) ? "ATTENZIONE: l'ID-SESSIONE inserito non è valido." :
                                projectId.Equals("QUAVETIA") ? "ATTENZIONE: il Token inserito non è valido." :
                                projectId.Equals("OBDALIN") ? "ATTENZIONE: il codice OTP inserito non è valido." :
                                projectId.Equals("SOLE") ? "ATTENZIONE: il Token inserito non è valido." :
                                projectId.Equals("VENETO") ? "ATTENZIONE: il codice OTP inserito non è valido." :
                                "ATTENZIONE: il codice di conferma inserito non è valido.";
                    message1 += Environment.NewLine + Environment.NewLine + (IsSAC(projectId) ? "Recupera l'ID-SESSIONE dalla email che ti è stata inviata all'indirizzo certificato sul portale del Sistema TS." :
                                projectId.Equals("QUAVETIA") ? "Recupera il Token dalla email che ti è stata inviata all'indirizzo registrato." :
                                projectId.Equals("OBDALIN") ? "Recupera il codice OTP dalla email che ti è stata inviata all'indirizzo registrato." :
                                projectId.Equals("SOLE") ? "Recupera il Token dal portale web regionale." :
                                projectId.Equals("VENETO") ? "Recupera il codice OTP dalla email che ti è stata inviata all'indirizzo registrato." :
                                "Recupera il codice di conferma dalla email che ti è stata inviata all'indirizzo registrato.");
                }
                return message1 + " " + emailSubjectV1 + hintCompleto + hintOptional;
            }
            else if (messageType.Equals(Auth2FConstants.Auth2FMessageType.AUTH_SERVICE_ERROR))
            {
                // AUTH_SERVICE_ERROR returns the service's text after the "Autenticazione a due
                // fattori: " prefix; a null errorMessage yields the prefix alone.
                var messageError = errorMessage;

                //SOLUZIONE TEMPORANEA PRIMA CHE SI IMPLEMENTI NELLE API DOGE
                if (errorMessage?.Contains("L'utente NON risulta aver censito una email certificata necessaria per il flusso A2F") == true)
                {
                    // Appended directly after the service text, with no separator, when that text
                    // reports a missing certified email.
                    messageError += "Per proseguire con l’invio demat è INDISPENSABILE certificare la propria email sul portale web del Sistema TS, utilizzando la funzione \"Certifica mail\" presente nel menu Sicurezza (disponibile nella sola modalità di accesso con identità digitale SPID/CIE/TS-CNS).";
                }

                return "Autenticazione a due fattori: " + messageError;
            }
            else if (messageType.Equals(Auth2FConstants.Auth2FMessageType.AUTH_SERVICE_EXCEPTION))
            {
                // Fixed notice naming the region phrase. GetErrorMessageForGetAuth2F uses it when
                // the token is missing and the service gave no message.
                return "ATTENZIONE: " + regionalMsg + " ha attivato l'autenticazione a due fattori " + Environment.NewLine +
                        "per l'invio e la cancellazione delle ricette bianche elettroniche " + Environment.NewLine +
                        "ma in questo momento il servizio non sta rispondendo. ";
            }
            else
            {
                // Any message type not handled above throws, so a new Auth2FMessageType member
                // needs its own branch here.
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Link caption for the OTP dialog. GET_OTP gets the first-request wording and every other
        /// type gets the request-a-new-one wording; SOLE gets a portal-opening caption in both
        /// cases.
        /// </summary>
        public string GetLinkText(string projectId, Auth2FConstants.Auth2FMessageType messageType)
        {
            return messageType.Equals(Auth2FConstants.Auth2FMessageType.GET_OTP) ?
                                IsSAC(projectId) ? "Richiedi ID-SESSIONE" : projectId.Equals("QUAVETIA") ? "Richiedi Token" : projectId.Equals("OBDALIN") ? "Richiedi codice OTP" : projectId.Equals("SOLE") ? "Apri portale web regionale" : projectId.Equals("VENETO") ? "Richiedi codice OTP" : "Richiedi codice di conferma"
                            : IsSAC(projectId) ? "Richiedi un nuovo ID-SESSIONE" : projectId.Equals("QUAVETIA") ? "Richiedi un nuovo Token" : projectId.Equals("OBDALIN") ? "Richiedi un nuovo codice OTP" : projectId.Equals("SOLE") ? "Apri portale web regionale" : projectId.Equals("VENETO") ? "Richiedi un nuovo codice OTP" : "Richiedi un nuovo codice di conferma";
        }

        /// <summary>
        /// Label for the input box, split the same way as GetLinkText. GET_OTP offers to enter a
        /// code already held, and other types ask for the code received.
        /// </summary>
        public string GetTextBoxLabel(string projectId, Auth2FConstants.Auth2FMessageType messageType)
        {
            return messageType.Equals(Auth2FConstants.Auth2FMessageType.GET_OTP) ?
                                IsSAC(projectId) ? "Oppure, se sei già in possesso di un ID-SESSIONE, inseriscilo qui:" : projectId.Equals("QUAVETIA") ? "Oppure, se sei già in possesso di un Token, inseriscilo qui:" : projectId.Equals("OBDALIN") ? "Oppure, se sei già in possesso di un codice OTP, inseriscilo qui:" : projectId.Equals("SOLE") ? "Recupera il Token dal portale web regionale e inseriscilo qui:" : projectId.Equals("VENETO") ? "Oppure, se sei già in possesso di un codice OTP, inseriscilo qui:" : "Oppure, se sei già in possesso di un codice di conferma, inseriscilo qui:"
                            : IsSAC(projectId) ? "Inserisci qui l'ID-SESSIONE ricevuto:" : projectId.Equals("QUAVETIA") ? "Inserisci qui il Token ricevuto:" : projectId.Equals("OBDALIN") ? "Inserisci qui il codice OTP ricevuto:" : projectId.Equals("SOLE") ? "Inserisci qui il Token recuperato:" : projectId.Equals("VENETO") ? "Inserisci qui il codice OTP ricevuto:" : "Inserisci il qui codice di conferma ricevuto:";
        }


        /// <summary>
        /// LOGICA DI INVOCAZIONE SERVIZIO "A_2F_ASPS"
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="service"></param>
        /// <param name="intestatario"></param>
        /// <returns>TRUE se INVIO e autenticazione a due fattori (via email) è andato a buon fine</returns>
        public bool InvokeServiceAuth2F(string projectId, string service, IUser intestatario, out string errorMessage, out string comunicationMessage, out int validityInMinutes, DelegateLogHelper logHelper = null, string forcedEndpoint = "", int forcedTimeout = 8000) //default = 8000 millisecondi
        {
            // The default of 480 minutes stays in place for the SAC and QUAVETIA branches, which
            // return no validity of their own. OBDALIN and VENETO overwrite it through their out
            // parameter.
            validityInMinutes = 480; // (8 ore)
            // Dispatch is by exact project id, and the SAC group shares one branch. Ids without a
            // branch here, such as EVRALIA or SOLE, throw NotImplementedException.
            if (IsSAC(projectId))
            {
                return InvokeServiceAuth2F_MELSARIX(projectId, service, intestatario, out errorMessage, out comunicationMessage, logHelper: logHelper, forcedEndpoint: forcedEndpoint, forcedTimeout: forcedTimeout);
            }
            else if (projectId.Equals("QUAVETIA"))
            {
                return InvokeServiceAuth2F_QUAVETIA(projectId, service, intestatario, out errorMessage, out comunicationMessage, logHelper: logHelper, forcedEndpoint: forcedEndpoint, forcedTimeout: forcedTimeout);
            }
            else if (projectId.Equals("OBDALIN"))
            {
                return InvokeServiceAuth2F_OBDALIN(projectId, service, intestatario, out errorMessage, out comunicationMessage, out validityInMinutes, logHelper: logHelper, forcedEndpoint: forcedEndpoint, forcedTimeout: forcedTimeout);
            }
            else if (projectId.Equals("VENETO"))
            {
                return InvokeServiceAuth2F_VENETO(projectId, service, intestatario, out errorMessage, out comunicationMessage, out validityInMinutes, logHelper: logHelper, forcedEndpoint: forcedEndpoint, forcedTimeout: forcedTimeout);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// VERSIONE 2.0 (CODICE REPLICATO DAL PROGETTO TEST "PJ_5aedf50b628239331a9ab6a0_1521526743405")
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="service"></param>
        /// <param name="intestatario"></param>
        /// <returns>TRUE se INVIO e autenticazione a due fattori (via email) è andato a buon fine</returns>
        public bool InvokeServiceAuth2F_MELSARIX(string projectId, string service, IUser intestatario, out string errorMessage, out string comunicationMessage, DelegateLogHelper logHelper = null, string forcedEndpoint = "", int forcedTimeout = 8000) //default = 8000 millisecondi
        {
            // The credential-set id depends on whether the service is fascia C, so SSN and
            // fascia-C sends can use separate stored credentials. The same id is later handed to
            // LockPassword and DeletePin.
            var id_param_credenzialiPerDemat = DaoTools.GetIdCredenzialiPerDemat(projectId, IsDematNotSsnService(service)); //MILLEWIN
            // The PIN is requested (true), and the subclass also returns the authentication
            // certificate through the out parameter.
            var credenzialiperDemat = getCredenzialiperDemat(id_param_credenzialiPerDemat, true, ((INorvatecUser)intestatario).CodiceFiscale, intestatario, out X509Certificate2 authCertDemat); //MILLE_AUTH
            var authOK = false;
            // The password field carries two markers: "_BLOCKED" and the empty string both stop
            // before any network call, set a fixed error message and return false.
            if (credenzialiperDemat.Password == "_BLOCKED")
            {
                errorMessage = MelsarixErrorMessage.MSG_SERV_CRED_BLOCKED;
                comunicationMessage = "";
            }
            else if (credenzialiperDemat.Password == "")
            {
                errorMessage = MelsarixErrorMessage.MSG_SERV_CRED_EMPTY;
                comunicationMessage = "";
            }
            else
            {
                //NOTE:
                //1. PER IL SERVIZIO "Auth2F" LANVEDOR ESSENZIALMENTE PONGO LA STESSA "struttura-sanitaria" DI AUTENTICAZIONE "endpointURL_codiceStrutturaSanitaria"
                //2. "endpointURL_codiceStrutturaSanitaria" = "codice_struttura_sanitaria" = "codice_struttura_firmatario" E CORRISPONDONO PERCHE' IMPOSTATTE DA AMMINISTRATORE NORVATEC SU PROGETTO (DA STUDI O DISTRETTI)
                //3. "codiceNORVATECFirmatario" = ((INorvatecUser)intestatario).CodiceNORVATEC e "codice_struttura_firmatario" del progetto SONO UGUALI
                //4. "codice_struttura_firmatario" è l'ID deldevice (infatti "codice_struttura_firmatario" = "codice_struttura_sanitaria" PERCHE' IMPOSTATTE DA AMMINISTRATORE NORVATEC SU PROGETTO (DA STUDI O DISTRETTI)
                //5. "endpointURL_codiceNORVATECAccreditato" = ((INorvatecUser)intestatario).CodiceNORVATEC

                var codiceRegioneX = intestatario.Contratto.Equals(TipoContratto.PROVINCIALE_FARMACEUTICA) ? "700" : ((INorvatecUser)intestatario).CodiceRegione;
                // With a PROVINCIALE_FARMACEUTICA contract the line above sends region "700", this
                // line moves the user's region code into the ASL slot, and the structure code
                // below is emptied. Other contracts pass region, ASL and structure unchanged.
                var codiceAslX = intestatario.Contratto.Equals(TipoContratto.PROVINCIALE_FARMACEUTICA) ? ((INorvatecUser)intestatario).CodiceRegione : ((INorvatecUser)intestatario).CodiceAsl;
                var codiceStrutturaSanitaria = intestatario.Contratto.Equals(TipoContratto.PROVINCIALE_FARMACEUTICA) ? string.Empty : ((INorvatecUser)intestatario).CodiceStrutturaSanitaria;


                // Fascia-C services use the dedicated call. All other services go through the
                // generic call with an empty fourth argument and the fixed service name
                // "RICETTA-DEM".
                if (IsDematNotSsnService(service))
                {
                    // 1. INVOCAZIONE PER SERVIZIO NON SSN (FASCIA C) => "4 parametri uguali" + "1 parametro diverso obbligatorio (codice NORVATEC è l'id device)"
                    authOK = MelsarixUtils.InvokeServiceAuth2F(((INorvatecUser)intestatario).CodiceFiscale,
                                                                        codiceRegioneX,
                                                                        codiceAslX,
                                                                        codiceStrutturaSanitaria,
                                                                        credenzialiperDemat,
                                                                        authCertDemat,
                                                                        out errorMessage,
                                                                        out comunicationMessage,
                                                                        forcedEndpoint: forcedEndpoint,
                                                                        forcedTimeout: forcedTimeout,
                                                                        logHelper: logHelper);
                }
                else
                {
                    // 2. INVOCAZIONE PER SERVIZIO SSN => "4 parametri uguali" + "1 parametro diverso facoltativo (codice NORVATEC è l'id device), e 1 specifico che ora è fisso ("RICETTA-DEM")"
                    authOK = MelsarixUtils.InvokeServiceAuth2F_AllServices(((INorvatecUser)intestatario).CodiceFiscale,
                                                                        codiceRegioneX,
                                                                        codiceAslX,
                                                                        string.Empty,
                                                                        codiceStrutturaSanitaria,
                                                                        "RICETTA-DEM", //dal 16/09/2022 fisso "RICETTA-DEM"
                                                                        credenzialiperDemat,
                                                                        authCertDemat,
                                                                        out errorMessage,
                                                                        out comunicationMessage,
                                                                        forcedEndpoint: forcedEndpoint,
                                                                        forcedTimeout: forcedTimeout,
                                                                        logHelper: logHelper);
                }

                // The error text is normalised by successive case-insensitive substring checks on
                // its current value. Each match replaces the text, so the last matching rule
                // decides the message, while isLocked and mustDelPin stay set once set. Example:
                // "Utente disabilitato" yields MSG_SERV_USER_DISABLED, a password lock and PIN
                // deletion.
                bool isLocked = false;
                bool mustDelPin = false;
                // A null error message skips all mapping and both side effects.
                if (errorMessage != null)
                {
                    if (errorMessage.ToLower().Contains("rejected by policy"))
                    {
                        errorMessage = MelsarixErrorMessage.MSG_SERV_AUTHENTICATION_ERROR;
                    }
                    if (errorMessage.ToLower().Contains("password scaduta"))
                    {
                        errorMessage = MelsarixErrorMessage.MSG_SERV_PASSW_EXPIRED;
                        isLocked = true;
                    }
                    if (errorMessage.ToLower().Contains("utente scaduto"))
                    {
                        errorMessage = MelsarixErrorMessage.MSG_SERV_USER_DISABLED;
                    }
                    if (errorMessage.ToLower().Contains("credenziali invalide"))
                    {
                        errorMessage = MelsarixErrorMessage.MSG_SERV_CRED_NOT_VALID;
                        isLocked = true;
                    }
                    if (errorMessage.ToLower().Contains("utente disabilitato"))
                    {
                        errorMessage = MelsarixErrorMessage.MSG_SERV_USER_DISABLED;
                        isLocked = true;
                        mustDelPin = true;
                    }
                    if (errorMessage.ToLower().Contains("utente non valido"))
                    {
                        errorMessage = MelsarixErrorMessage.MSG_SERV_CRED_NOT_VALID;
                        isLocked = true;
                    }
                    if (errorMessage.ToLower().Contains("unauthorized"))
                    {
                        errorMessage = MelsarixErrorMessage.MSG_SERV_AUTHENTICATION_ERROR;
                    }
                    // Both spellings of a timeout map to the generic unreachable-server message.
                    if (errorMessage.ToLower().Contains("timeout") || errorMessage.ToLower().Contains("timed out"))
                    {
                        errorMessage = MelsarixErrorMessage.MSG_SERV_NON_RAGG_TIMEOUT; //riutilizzo questoo messaggio per problemi di connessione generico in quanto mi basta avvertire l'utente che non va bene la connessione 
                    }
                    // Locking and PIN deletion are left to the subclass. They run after all
                    // message mapping and receive the same credential-set id used to fetch the
                    // credentials.
                    if (isLocked) //SBLOCCO CHIAMANDO METODO "LockPassword" IN AMBIENTI DIVERSI: GatePresGen o gate.Presgen_ECC
                    {
                        LockPassword(id_param_credenzialiPerDemat, intestatario.IdMw.IdStr);
                    }

                    if (mustDelPin) //CANCELLAZIONE DEL "PIN" IN AMBIENTI DIVERSI: GatePresGen o gate.Presgen_ECC
                    {
                        DeletePin(id_param_credenzialiPerDemat, ((INorvatecUser)intestatario).CodiceFiscale, intestatario);
                    }
                }
            }
            // authOK is false whenever a credential marker short-circuited; otherwise it is the
            // remote call's result, unaffected by the message mapping above.
            return authOK;
        }

        /// <summary>
        /// Subclass hook called when the service reports expired, invalid or disabled credentials.
        /// </summary>
        protected abstract void LockPassword(string idCredenzialiPerDemat, string idStr);
        /// <summary>
        /// Subclass hook called only when the service reports a disabled user.
        /// </summary>
        protected abstract void DeletePin(string idCredenzialiPerDemat, string codiceFiscale, IUser intestatario);
        /// <summary>
        /// Resolves the credentials and the authentication certificate for a credential-set id; the
        /// SAC path relies on the "_BLOCKED" and empty-password markers it may return.
        /// </summary>
        internal abstract Credentials getCredenzialiperDemat(string credentialsId, bool isPinRequired, string codiceFiscaleIntestatarioCredenziali, IUser user, out X509Certificate2 authCert);

        /// <summary>
        /// Acquires a token through the OTP flow and stores it in authToken2F by ref. GetAuth2F
        /// calls it for every project except EVRALIA and does not use the bool result.
        /// </summary>
        public abstract bool GetAuthToken2F_BY_OTP(string projectId, string service, IUser intestatario, out string errorMessage, out string comunicationMessage, ref string authToken2F, DelegateLogHelper logHelper = null);
        /// <summary>
        /// Read side of the session store GetAuth2F caches tokens in; a value may be blank, a token
        /// or the INVALID_TOKEN marker.
        /// </summary>
        public abstract string GetSessionParams(string authKey, string codicefiscale);
        /// <summary>
        /// Write side of that store. It receives null values when acquisition fails and the
        /// INVALID_TOKEN marker from VerifyNotValidAuth2F.
        /// </summary>
        public abstract void PutSessionParams(string key, string value);
        /// <summary>
        /// EVRALIA variant that fills both the token and the refresh token by ref.
        /// </summary>
        public abstract bool GetAuthToken2F_EVRALIA(string projectId, string service, IUser intestatario, out string errorMessage, out string comunicationMessage, ref string authToken2F, ref string refreshToken2F);

        /// <summary>
        /// LOGICA DI INVOCAZIONE SERVIZIO "A_2F_ASPS" QUAVETIA
        /// </summary>
        /// <param name="projectId"></param>
        /// <param name="service"></param>
        /// <param name="intestatario"></param>
        /// <returns>TRUE se INVIO e autenticazione a due fattori (via email) è andato a buon fine</returns>
        public bool InvokeServiceAuth2F_QUAVETIA(string projectId, string service, IUser intestatario, out string errorMessage, out string comunicationMessage, DelegateLogHelper logHelper = null, string forcedEndpoint = "", int forcedTimeout = 8000) //default = 8000 millisecondi
        {
            // Both outputs start empty, so a false result after a failed start or a cancelled send
            // carries no error text.
            errorMessage = string.Empty;
            comunicationMessage = string.Empty;
            var auth = false;
            try
            {
                // The DRASARIO client is initialised for the project. When PD_Start returns false
                // nothing is sent and the method returns false.
                var drasaRio = new DRASARIO.DRASARIO();
                drasaRio.PD_Init(projectId);
                if (drasaRio.PD_Start())
                {
                    var tmsg = string.Empty;

                    //NUOVA MODIFCA 18052021 - Aggiunto codice "codice_fiscale_titolare" nela  risoruce (sarò necessario lasciare l'else in quanto in PDP accorpati il "TITOLARE" non è più autoreferenziale)
                    var codiceFiscaleTitolare = regionalParams?.GetParameter("codice_fiscale_titolare");
                    // The sender code is the configured titolare when one is set and differs from
                    // the user's fiscal code; otherwise it is the user's own. Example: titolare
                    // "A" with user "B" sends as "A", while an unset titolare, or one equal to
                    // "B", sends as "B".
                    string codfidoc = !string.IsNullOrWhiteSpace(codiceFiscaleTitolare) && ((INorvatecUser)intestatario)?.CodiceFiscale?.Equals(codiceFiscaleTitolare) == false
                                           ? codiceFiscaleTitolare
                                           : ((INorvatecUser)intestatario)?.CodiceFiscale;

                    // The request body carries only the doctor's fiscal code, concatenated into
                    // the XML as text.
                    tmsg = "<richiesta>" +
                                "<cfMedico>" + ((INorvatecUser)intestatario)?.CodiceFiscale + "</cfMedico>" +
                            "</richiesta>";

                    // Message type "SAGT" goes out with the sender code and the user's region and
                    // ASL; the last argument is passed as true.
                    var retMsg = drasaRio.PD_SendMessageWrap("SAGT", codfidoc, ((INorvatecUser)intestatario).CodiceRegione, ((INorvatecUser)intestatario).CodiceAsl, tmsg, true);

                    // This placeholder reply means the send was called off. The method then
                    // returns false with no error text.
                    if (!"PLACE_HOLDER_invio_annullato".Equals(retMsg))
                    {
                        // Reply elements are matched by local name, so namespace prefixes do not
                        // matter; a missing element gives null.
                        var X = XDocument.Parse(retMsg);
                        var esito = X.Descendants().Where(d => d.Name.LocalName.Equals("codEsitoGetToken"))?.FirstOrDefault()?.Value;
                        var messaggio = X.Descendants().Where(d => d.Name.LocalName.Equals("esitoGetToken"))?.FirstOrDefault()?.Value;

                        // Only "T000" counts as success. Any other code, null included, returns
                        // false with the esitoGetToken text as the error.
                        if (esito == "T000")
                        {
                            auth = true;
                        }
                        else
                        {
                            auth = false;
                            errorMessage = messaggio;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions, XML parse failures included, are logged and rethrown to the caller.
                logHelper?.LogError(e.Message, e);
                throw e;
            }
            return auth;
        }

        public bool InvokeServiceAuth2F_VENETO(string projectId, string service, IUser intestatario, out string errorMessage, out string comunicationMessage, out int validityInMinutes, DelegateLogHelper logHelper = null, string forcedEndpoint = "", int forcedTimeout = 8000) //default = 8000 millisecondi
        {
            #region CARTELLE/ENDPOINT
            // A non-blank forcedEndpoint replaces the built-in endpoint, which is also the URL
            // passed to the SAML assertion request below.
            var apimEndpoint = !string.IsNullOrWhiteSpace(forcedEndpoint) ? forcedEndpoint : "https://apms-api-mfa-app.azero.veneto.it/mfaapplicativo/richiesta";
            // A zero or negative timeout falls back to 8000 milliseconds.
            var apimTimeout = forcedTimeout > 0 ? forcedTimeout : 8000; //default = 8000 millisecondi
            #endregion


            // Builds the IHE-SAML Authorization parameter from the SAML assertion. The
            // VENETO_tipo_certificato_per_get_otp resource it reads also steers both certificate
            // loaders, so one value sets compression and certificate choice together.
            Func<string, string, string> GetAuthHeaderParam = (assertion, codiceRegione) =>
            {
                string authHeaderParameter = null;


                /*
                 #### 9.2 `IHE-SAML`
                 Come descritto nel precedente paragrafo, il parametro `<parameter>` della intestazione Http Authorization è costituito dall’asserzione `<assertion>` in formato Base64 per ottenere una stringa di testo da inserire all’interno di un messaggio Http. 

                Il funzionamento del SAML 2.0 richiede che l’asserzione venga firmata elettronicamente © ed opzionalmente crittografata. L’asserzione quindi potrà avere una lunghezza piuttosto rilevante con ripercussioni sulle dimensioni del messaggio aumentandolo considerevolmente.

                Per ridurre la dimensione del messaggio in formato XML recentemente è stato introdotto il formato SAML-COMPRESS, con il quale la dimensione dell’asserzione SAML può essere ridotta fino a quattro volte. A tale scopo è necessario un algoritmo basato sulla compressione `DEFLATE` che utilizza una combinazione dell’algoritmo `LZ77` e la codifica `Huffman`. Questo formato è stato integrato all’intestazione Http `Authorization` con il nuovo prefisso `IHE-SAML`.

                Come esposto nel precedente paragrafo la stringa del parametro `<parameter>` è encodata `BASE64`. Quando l’autenticazione SAML 2.0 viene eseguita all’interno del protocollo `IHE-SAML`, la stringa `BASE64` contiene l’informazione `DEFLATE`. La terminazione di servizio tramite tale codifica, controlla se l’asserzione SAML è valida (in caso contrario lo accetta se è in `BASE64` standard). La stringa `BASE64` rappresenta la seguente struttura: 
                `base64:RFC1951(asserzione_SAML-XML)`
                – `BASE64:` – rappresenta il valore dell’intestazione Http `Authorization` (HeaderAuthorizationValue).
                – `RFC1951(asserzione_SAML-XML)` –– indica che parte dell’HeaderAuthorizationValue è in formato RFC1951 (`DEFLATE`), nell’ipotesi in cui l’asserzione sia compressa, altrimenti è lasciata in formato testo `BASE64` standard.

                Informazioni ulteriori sugli optional dell’`HeaderAuthorizationValue`:
                – `/…/` x – aggiungere una codifica BASE64 per referenziare l’Actor appendendolo al valore `base64:RFC1951(asserzione_SAML-XML)` del parametro.
                – `/…/;z3950` – aggiungere ;`z3950` al valore del parametro quando il messaggio contiene un codice di errore Z39.50.
                – `/…/;v1.0` – il protocollo ora è in versione 1.0
                – `(ca – Close Association` – transazione per chiudere un’associazione X.509 
                L’`HeaderAuthorizationValue` per SAML 2.0 è della seguente tipologia:
                Authorization: `IHE-SAML` base64:RFC1951(asserzione_SAML-XML)
                Nell’ipotesi di utilizzare `Close Association`: 
                Authorization: `IHE-SAML` base64:RFC1951(asserzione_SAML-XML)/ca

                Nell’ipotesi in cui l’asserzione SAML sia in formato provvisorio `(<Version>2.0-draft</Version>)`, la stessa dovrà essere autorizzata dal Consorzio Arsenàl il quale gestirà una intestazione Http Authorization del seguente tipo:
                Authorization: `IHE-SAML` base64:RFC1951(`DOGE_<codice IPA>_saml2.0draft`)
                Ad esempio la pubblica amministrazione con codice `XYZ` potrebbe utilizzare: 		
                Authorization: `IHE-SAML` base64:RFC1951(`DOGE_012345_saml2.0draft`)
                */

                // Se nella risorsa è specificato "senza_deflate" creo il parametro di autorizzazione senza compressione "IHE-SAML" altrimenti invio quello di defalut con compressione 

                var tipoCertificatoperGetOTPPerRegione = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "VENETO_tipo_certificato_per_get_otp", codiceRegione);

                // A value containing "senza_deflate" sends the assertion as UTF-8 bytes in plain
                // Base64; otherwise the bytes are DEFLATE-compressed first. Example:
                // "client|senza_deflate" gives an uncompressed header plus a client certificate,
                // and a blank value gives a compressed header plus a client certificate.
                if (!string.IsNullOrWhiteSpace(tipoCertificatoperGetOTPPerRegione) && tipoCertificatoperGetOTPPerRegione.Contains("senza_deflate"))
                {
                    // Senza compressione 
                    authHeaderParameter = Convert.ToBase64String(new UTF8Encoding().GetBytes(assertion));
                }
                else
                {
                    //Default => "co compressione con DEFLATE"
                    authHeaderParameter = Convert.ToBase64String(Utility.Tools.DeflateData(new UTF8Encoding().GetBytes(assertion)));
                }

                return authHeaderParameter;
            };


            //caricamento certificato client da utilizzare per "GetOTP"
            X509Certificate2 CaricaCertificato_ClientPerGetOTP(string codiceRegione, string codiceAsl)
            {
                X509Certificate2 certificate = null;

                // A client certificate is loaded when the resource is blank or contains "client".
                // A value such as "server" alone loads none, and the TLS connection is then made
                // without one.
                var tipoCertificatoperGetOTPPerRegione = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "VENETO_tipo_certificato_per_get_otp", codiceRegione);
                if (string.IsNullOrWhiteSpace(tipoCertificatoperGetOTPPerRegione) || tipoCertificatoperGetOTPPerRegione.Contains("client"))
                {
                    // The certificate subfolder is empty when
                    // AUTH_2F_VENETO_usa_certificato_ssl_demat is "no", and "GetOTP" for any other
                    // value, a missing one included.
                    var subfolder = "no".Equals((string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "AUTH_2F_VENETO_usa_certificato_ssl_demat", codiceRegione)) ? "" : "GetOTP";
                    certificate = DAO_BASE.SoapConfigurationManager.GetX509Certificate("DOGE", subfolder, LogHelper?.DelegateLogFunction, false);
                    // A missing certificate is only logged; the caller then connects without a
                    // client certificate.
                    if (certificate == null) LogHelper?.LogError($@"Certificato client per servizio GetOTP non trovato (NORVATEC\DOGE\{(string.IsNullOrWhiteSpace(subfolder) ? "" : "_" + subfolder)}_aut.tmp)");
                }
                return certificate;
            };

            //caricamento certificato SERVER PUBBLICO PER SERVIZIO "GetOTP" - EPER CATALOGO SERVIZI CONSORTILI
            X509Certificate2 CaricaCertificato_ServerPerGetOTP(string codiceRegione, string codiceAsl)
            {
                X509Certificate2 certificate = null;

                // A pinned server certificate is loaded only when the resource contains "server".
                // Otherwise the result is null, which selects policy-based validation below.
                var tipoCertificatoperGetOTPPerRegione = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "VENETO_tipo_certificato_per_get_otp", codiceRegione);
                if (!string.IsNullOrWhiteSpace(tipoCertificatoperGetOTPPerRegione) && tipoCertificatoperGetOTPPerRegione.Contains("server"))
                {
                    var subfolderFilename = @"SOGEI\VENETO_certificato_SERVER_per_get_otp.cer";
                    // The certificate file is resolved per region and ASL through the certificate
                    // manager.
                    certificate = DAO.Millewin.ManagerProxy.getInstance().CertManager.getResourceForAsl(subfolderFilename, codiceRegione, codiceAsl);
                    if (certificate == null) LogHelper?.LogError($@"Certificato server per servizio GetOTP non trovato ({subfolderFilename})");
                }
                return certificate;
            };

            // validityInMinutes stays 0 unless the service answers OK with a parseable expiry.
            validityInMinutes = 0;
            errorMessage = string.Empty;
            comunicationMessage = string.Empty;
            bool esito = false;
            try
            {
                
                // setRegionalParams must have been called first, since regionalParams is
                // dereferenced directly here.
                var codiceAslPreAccorpamento = regionalParams.GetParameter("codice_asl_pre_accorpamento");
                string samlAssertion = null;
                try
                {
                    // The assertion is requested with the shared credentials. It passes the
                    // credential holder's fiscal code twice and the user's fiscal code once.
                    // logHelper must be non-null here, because its delegates are read without a
                    // null check.
                    samlAssertion = GarroRex.GarroRex.GetSamlAssertion_VENETO(apimEndpoint,
                                                     credentials,
                                                     this.credentials.CodiceFiscaleIntestatario,
                                                     ((INorvatecUser)intestatario).CodiceFiscale,
                                                     this.credentials.CodiceFiscaleIntestatario,
                                                     string.Empty,
                                                     ((INorvatecUser)intestatario).CodiceRegione,
                                                     codiceAslPreAccorpamento,
                                                     null,
                                                     logHelper.DelegateLogFunction,
                                                     logHelper.DelegateLogFileFunction)
                                                     ?.Assertion;
                }
                catch (Exception e)
                {
                    // A failed assertion request is recorded in errorMessage and the HTTP call is
                    // skipped, so the method returns false with that text.
                    errorMessage = e.Message;
                    LogHelper?.LogError(errorMessage, e);
                }

                // A null or blank assertion ends the attempt here, with or without an exception.
                if (!string.IsNullOrWhiteSpace(samlAssertion))
                {
                    using (HttpClientHandler handler = new HttpClientHandler())
                    {
                        //1. CONFIGURAZIONE E APERTURA CONNESSIONE SSL => default: "certificato client"

                        //caricamento certificato CLIENT SSL
                        var certClient = CaricaCertificato_ClientPerGetOTP(((INorvatecUser)intestatario).CodiceRegione, ((INorvatecUser)intestatario).CodiceAsl);
                        // Both certificates are loaded before the handler is configured, and the
                        // client one is attached only if it was found.
                        var certServerForGetOTP = CaricaCertificato_ServerPerGetOTP(((INorvatecUser)intestatario).CodiceRegione, ((INorvatecUser)intestatario).CodiceAsl);
                        if (certClient != null)
                        {
                            handler.ClientCertificates.Add(certClient);
                            LogHelper?.LogInfo($@"GetOTP: utilizzato certificato client ""{certClient.GetNameInfo(X509NameType.SimpleName, true)}"" per connessione SSL");
                        }
                        else
                        {
                            LogHelper?.LogInfo($@"GetOTP: certificato client per connessione SSL NON utilizzato");
                        }


                        //caricamento certificato SERVER SSL + VERIFICA
                        System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12 | System.Net.SecurityProtocolType.Tls13;
                        // Without a pinned server certificate, the process-wide
                        // ServicePointManager callback is set to accept only certificates with no
                        // SSL policy errors. Being static, the setting stays in effect after this
                        // method returns.
                        if (certServerForGetOTP == null)
                        {
                            System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, remoteServerCertificate, chain, sslPolicyErrors) => { return sslPolicyErrors == SslPolicyErrors.None; };
                            LogHelper?.LogInfo($@"Certificato server per connessione SSL NON utilizzato");
                        }
                        else
                        {
                            // With a pinned certificate, this handler's validation is a thumbprint
                            // comparison: the callback returns isMatch regardless of
                            // sslPolicyErrors.
                            handler.ServerCertificateCustomValidationCallback = (sender, remoteServerCertificate, chain, sslPolicyErrors) =>
                            {
                                // When the override resource is "yes", the local pinned file is
                                // first copied to a unique backup name and then overwritten with
                                // the remote certificate. The certificate is reloaded into
                                // certServerForGetOTP before the comparison.
                                if ("yes".Equals((string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "AUTH_2F_VENETO_sovrascrivi_certificato_server_in_locale", ((INorvatecUser)intestatario).CodiceRegione)))
                                {
                                    var filenameCertificatoServerPerGetOTPLocale = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"SOGEI\VENETO_certificato_SERVER_per_get_otp.cer");
                                    var filenameCertificatoServerPerGetOTPLocaleBackup = Utility.Tools.GetUniqueFilename(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"SOGEI\VENETO_certificato_SERVER_per_get_otp___OLD.cer"));
                                    File.Copy(filenameCertificatoServerPerGetOTPLocale, filenameCertificatoServerPerGetOTPLocaleBackup);
                                    Utility.Tools.SaveCertificateToFile(remoteServerCertificate, filenameCertificatoServerPerGetOTPLocale);
                                    certServerForGetOTP = CaricaCertificato_ServerPerGetOTP(((INorvatecUser)intestatario).CodiceRegione, ((INorvatecUser)intestatario).CodiceAsl);
                                    LogHelper.LogInfo($@"GetOTP: sovrascritto per dubug certificato server in locale con certificato remoto");
                                }

                                // Thumbprints are compared as hex strings, ignoring case.
                                bool isMatch = string.Equals(remoteServerCertificate.GetCertHashString(), certServerForGetOTP.GetCertHashString(), StringComparison.OrdinalIgnoreCase);
                                LogHelper?.LogInfo($@"GetOTP: verificato certificato server ""{certServerForGetOTP.GetNameInfo(X509NameType.SimpleName, true)}"" per connessione SSL: verifica {(isMatch ? "riuscita" : "fallita")}{Environment.NewLine}{(isMatch ? "" : $@"(certificato remoto = ""{remoteServerCertificate.Subject} - {remoteServerCertificate.GetCertHashString()}"")")}");
                                return isMatch;
                            };
                        }


                        //2. APERTRURA CONNESSIONE SSL http://...
                        using (HttpClient httpClient = new HttpClient(handler))
                        {
                            // Questo viene dal source degli esempi su confluence
                            httpClient.Timeout = TimeSpan.FromMilliseconds(apimTimeout);

                            //SETUP Message<HttpRequestMessage>
                            var httpRequestMessage = new HttpRequestMessage(HttpMethod.Post, apimEndpoint);
                            // intestazione Http Authorization.
                            httpRequestMessage.Headers.Authorization = new AuthenticationHeaderValue(
                                                                                                     "IHE-SAML",
                                                                                                     GetAuthHeaderParam(samlAssertion, ((INorvatecUser)intestatario).CodiceRegione)
                                                                                                    );


                            // The application id comes from the mw_gate\DOGE resources; when it is
                            // blank, defaultApionId is sent instead.
                            var ApplicationId = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate\\DOGE", "application_id", ((INorvatecUser)intestatario).CodiceRegione);
                            var defaultApionId = "urn:uuid:00000000-0000-0000-0000-000000000000";


                            // Request body: a fresh urn:uuid correlation id for each call, the
                            // application id and the user's fiscal code, serialised to JSON by
                            // Newtonsoft.
                            var content = new
                            {
                                CorrelationID = "urn:uuid:" + Guid.NewGuid(),
                                ApplicationID = !string.IsNullOrWhiteSpace(ApplicationId) ? ApplicationId : defaultApionId,
                                CodiceFiscale = ((INorvatecUser)intestatario).CodiceFiscale
                            };

                            // Shape passed to DeserializeAnonymousType to read the reply; only
                            // stato, scadenza and esito are used below.
                            var anonDefinition = new
                            {
                                stato = string.Empty,
                                modalita = string.Empty,
                                recapito = string.Empty,
                                scadenza = string.Empty,
                                esito = string.Empty,
                                errore = string.Empty
                            };

                            httpRequestMessage.Content = new StringContent(JsonConvert.SerializeObject(content), Encoding.UTF8, "application/json");

                            JsonSerializerSettings settings = new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore, Formatting = Formatting.Indented };
                            string requestStr = null;
                            // The request is logged before sending. requestStr is filled by ref
                            // here and then passed to the serialisation of the response.
                            logHelper.LogRequest(Utility.ToolsExtensionMethods.Serialize(httpRequestMessage, settings, ref requestStr), "GetOTP", ".json");

                            //INVOCAZIONE SERVIZIO CON GESTIONE DELL'OUTPUT (OK/KO/Exception)
                            var response = httpClient.SendAsync(httpRequestMessage).Result;
                            // The send on the line above blocks on .Result, so failures surface as
                            // AggregateException and are handled below. The response is logged
                            // before its status is checked.
                            logHelper.LogResponse(Utility.ToolsExtensionMethods.Serialize(response, settings, requestStr), "GetOTP", ".json");

                            if (response.IsSuccessStatusCode)
                            {
                                var contentData = response.Content.ReadAsStringAsync().Result;
                                var authResponse = JsonConvert.DeserializeAnonymousType(contentData, anonDefinition);
                                // Success needs both a 2xx status and stato equal to "OK",
                                // compared case-sensitively. Otherwise esito is false and the
                                // reply's esito text becomes the error.
                                esito = "OK".Equals(authResponse?.stato);
                                if (esito)
                                {
                                    // Validity is the number of whole minutes from now until
                                    // scadenza, truncated. Example: an expiry 90 minutes and 40
                                    // seconds ahead gives 90, an unparseable date gives 0, and a
                                    // past date gives a negative number.
                                    validityInMinutes = DateTime.TryParse(authResponse?.scadenza, out DateTime scadenza) ? (int)(scadenza - DateTime.Now).TotalMinutes : 0;
                                }
                                else
                                {
                                    errorMessage = authResponse?.esito;
                                }
                                logHelper.LogResponse(contentData, "GetOTP_Content", ".json");
                            }
                            else
                            {
                                // For a non-2xx reply the reason phrase becomes the error, with a
                                // fixed text when the phrase is blank.
                                errorMessage = string.IsNullOrWhiteSpace(response?.ReasonPhrase) ? "problemi nel servzio di invio del codice OTP" : response?.ReasonPhrase ?? "";
                                // A reason phrase of "Gateway Timeout", in any case, is reworded
                                // as a temporarily unreachable server, with the original phrase
                                // kept in brackets.
                                errorMessage = "gateway timeout".Equals(errorMessage.ToLower()) ? $"server momentaneamente non raggiungibile ({errorMessage})" : errorMessage;
                                esito = false;
                            }
                        }
                    }
                }

            }
            catch (TaskCanceledException e)
            {
                //permette di ottenere messaggio chiaro su la tipologia di errore inaspettata 
                errorMessage = $"server momentaneamente non raggiungibile (TIMEOUT: {e.Message})";
                // A timeout can arrive here directly or wrapped in the AggregateException below;
                // both produce the same unreachable-server text.
                logHelper?.LogError(errorMessage, e);
            }
            catch (AggregateException ex)
            {
                //https://stackoverflow.com/a/13429561/22913250
                foreach (Exception az in ex.InnerExceptions) //process all exceptions
                {
                    // Each inner exception is examined in turn and overwrites errorMessage, so
                    // with several of them the last one handled decides the text. An unexpected
                    // type is rethrown, which ends the loop.
                    if (az is TaskCanceledException)
                    {
                        errorMessage = $"server momentaneamente non raggiungibile (TIMEOUT: {az.Message})";
                        logHelper?.LogError(errorMessage, az);
                    }
                    else if (az is HttpRequestException)
                    {
                        // For request failures the deepest available message is used: the inner
                        // exception's inner message, else the inner message, else the exception's
                        // own message.
                        errorMessage = az.InnerException?.InnerException?.Message ?? az.InnerException?.Message ?? az.Message ?? "impossibile stabilire una connessione per il canale sicuro SSL/TLS";
                        logHelper?.LogError(errorMessage, az);
                    }
                    else
                    {
                        throw az;
                    }
                }
            }

            catch (Exception e)
            {
                // Any other failure returns false with the exception message; only the
                // AggregateException loop rethrows.
                errorMessage = e.Message;
                logHelper?.LogError(errorMessage, e);
            }

            // True only for a 2xx reply whose stato is "OK".
            return esito;

        }

        /// <param name="projectId"></param>
        /// <param name="service"></param>
        /// <param name="intestatario"></param>
        /// <param name="errorMessage"></param>
        /// <param name="comunicationMessage"></param>
        /// <param name="logHelper"></param>
        /// <param name="forcedEndpoint"></param>
        /// <param name="forcedTimeout"></param>
        /// <returns></returns>
        public bool InvokeServiceAuth2F_OBDALIN(string projectId, string service, IUser intestatario, out string errorMessage, out string comunicationMessage, out int validityInMinutes, DelegateLogHelper logHelper = null, string forcedEndpoint = "", int forcedTimeout = 8000) //default = 8000 millisecondi
        {
            // OBDALIN validity is fixed at 840 minutes, whatever the reply says.
            validityInMinutes = 840; //14 ore
            errorMessage = string.Empty;
            comunicationMessage = string.Empty;
            // Endpoint and timeout follow the same override rules as the VENETO call: a blank
            // forcedEndpoint keeps the built-in URL and a non-positive timeout becomes 8000 ms.
            var apimEndpoint = string.IsNullOrWhiteSpace(forcedEndpoint) ? "https://salrbdm.regione.obdalin.it/ricettaDemaOtp/generaOtp" : forcedEndpoint; //produzione
            var apimTimeout = forcedTimeout > 0 ? forcedTimeout : 8000; //default = 8000 millisecondi
            var esito = false;
            try
            {
                //request
                var request = new HttpRequestMessage(HttpMethod.Post, apimEndpoint);
                // HTTP Basic: Base64 of the UTF-8 text "username:password" from the shared
                // credentials, so setCredenzialiPerDemat must have run first. Example: user "u"
                // with password "p" gives the parameter "dTpw".
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic",
                                                                              Convert.ToBase64String(
                                                                                  new UTF8Encoding().GetBytes(credentials.Username + ":" + credentials.Password)));
                //anonymous definition
                var anonDefinition = new
                {
                    Esito = "",
                    Descrizione = "",
                };

                JsonSerializerSettings settings = new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore, Formatting = Formatting.Indented };
                // The serialised request is logged with each occurrence of the Basic parameter
                // replaced by "***".
                logHelper.LogRequest(JsonConvert.SerializeObject(request, settings).Replace(request.Headers.Authorization.Parameter, "***"), "GetOTP_SERIALIZED", ".json");


                // Stays null when sending fails; the code below then treats that as a failed
                // reply.
                HttpResponseMessage response = null;

                //L'invocazione in questo modo risolve problema "SocketException:
                //una richiesta di connessione non può essere eseguita perché la macchina di destinazione l’ha rifiutata attivamente
                try
                {
                    // The send runs inside Task.Run with ConfigureAwait(false), and the caller
                    // blocks on GetAwaiter().GetResult(). This keeps the continuation off any
                    // captured context and rethrows the original exception rather than an
                    // AggregateException.
                    response = Task.Run(async () =>
                    {
                        using (HttpClientHandler handler = new HttpClientHandler()) {
                            using (HttpClient client = new HttpClient(handler)
                            {
                                Timeout = TimeSpan.FromMilliseconds(apimTimeout),
                            })
                            {
                                return await client.SendAsync(request).ConfigureAwait(continueOnCapturedContext: false);
                            }
                        }


                    }).GetAwaiter().GetResult();
                }
                catch (Exception e)
                {
                    // Every send failure, timeouts included, is caught here and only logged. A
                    // timeout therefore ends in the generic failure text below, not in the outer
                    // TaskCanceledException handler.
                    logHelper?.LogError(e.Message, e);
                }

                // With a null response this logs the JSON text null.
                logHelper.LogResponse(JsonConvert.SerializeObject(response, settings), "GetOTP_SERIALIZED", ".json");

                // Success requires a 2xx reply whose Esito is exactly "0000". Any other code
                // returns false with Descrizione as the error text.
                if (response?.IsSuccessStatusCode == true)
                {
                    var contentData = response.Content.ReadAsStringAsync().Result;
                    var authResponse = JsonConvert.DeserializeAnonymousType(contentData, anonDefinition);
                    esito = "0000".Equals(authResponse?.Esito);
                    if (!esito)
                    {
                        errorMessage = authResponse?.Descrizione;
                    }
                    logHelper.LogResponse(contentData, "GetOTP_Content", ".json");
                }
                else
                {
                    // No response or a non-2xx reply: the error is the reason phrase, or a fixed
                    // text when the phrase is missing.
                    errorMessage = string.IsNullOrWhiteSpace(response?.ReasonPhrase) ? "Problemi nel servzio di invio OTP tramite email." : response?.ReasonPhrase ?? "";
                    esito = false;
                }
            }
            catch (TaskCanceledException e)
            {
                // Exceptions outside the guarded send, such as while reading the content, are
                // logged and rethrown to the caller.
                logHelper?.LogError("TIMEOUT: " + e.Message, e);
                throw e;
            }
            catch (Exception e)
            {

                logHelper?.LogError(e.Message, e);
                throw e;
            }

            return esito;
            
        }

        /// <summary>
        /// Stores the shared credentials read by the VENETO SAML request and the OBDALIN Basic
        /// header.
        /// </summary>
        public void setCredenzialiPerDemat(Credentials credenzialiPerDemat)
        {
            this.credentials = credenzialiPerDemat;
        }


        /// <summary>
        /// Stores the regional parameter map read by GetAuth2F, the QUAVETIA call and the VENETO
        /// call.
        /// </summary>
        public void setRegionalParams(Dictionary<string, string> regionalParams)
        {
            this.regionalParams = regionalParams;
        }

        /// <summary>
        /// NEL CASO IN CUI "MELSARIX" OPPURE ALTRI NORVATEC-SAC ITALIA VENGANO MAPPATI COME "SSNLIGHT" ARRIVERA' "null" E RITORNIAMO "MELSARIX" (CIOE' LE CONFIGURAZIONI SARANNO QUELLE REPLICATE PER "MELSARIX")
        /// </summary>
        /// <param name="projectId"></param>
        /// <returns></returns>
        protected static string GetProjectIdForRegKey(string projectId)
        {
            // Collapses the four SAC project ids to one shared id for configuration keys, so they
            // read the same AUTH_2F_* resources; other ids pass through unchanged.
            if (IsSAC(projectId))
            {
                return "MELSARIX";
            }
            return projectId;
        }
        #endregion

        #region BEGIN DA ISOLARE/ISOLATO DAL MELSARIX (SENZA REPLICARE LA LOGICA IN PROGETTI "MELSARIX-EMULA" PERCHE' MI PIACEREBBE DISCRIMINARE CON SAC CON CODICE % "spcoop\02A0B7" TRATTATI SCENDO LOGICA ASSOCIATA A MELSARIX - LASCIO QUINDI GIA' PREDISPORSTO PER "REGION" DOPO IL NON RAGG)
        protected static string GetRegKeyPrefixForForced(string projectId, string service)
        {
            // Prefix for per-service resources such as the email subject, and the order of tests
            // matters. VENETO gets no service part; next, fascia-C services get "_fascia_c"; next,
            // the SAC group gets "_demat_ssn" for every other service; next, demat SSN services
            // get "_demat_ssn"; anything else gets "_" plus the raw service. Example: OBDALIN with
            // "XYZ" gives "AUTH_2F_OBDALIN_XYZ".
            return "AUTH_2F_" + GetProjectIdForRegKey(projectId) + (IsSameOtpForAllServices(projectId) ? "" : (IsDematNotSsnService(service) ? "_fascia_c" : (IsSameOtpForAllServicesExceptNotSsn(projectId) ? "_demat_ssn" : (IsDematSsnService(service) ? "_demat_ssn" : $"_{service}" ))));
        }

        private static string GetRegKeySuffixForActivation(string projectId, string service, string regionCode)
        {
            // Normalises the service to demat_ssn, demat_fascia_c or the raw string for the list
            // check below. The fascia-C name here is demat_fascia_c, unlike the _fascia_c part
            // used in GetRegKeyPrefixForForced.
            var serviceX = IsDematSsnService(service) ? "demat_ssn" : (IsDematNotSsnService(service) ? "demat_fascia_c" : service);
            if (IsSameOtpForAllServices(projectId))
            {
                // For VENETO, a missing AUTH_2F_lista_servizi_attivi counts as listing the current
                // service, which gives "_ALL". Example: the list "demat_ssn" gives "_ALL" for
                // DEMAT_SSN_INVIO, while DEMAT_FASCIA_C_INVIO falls through to "_demat_fascia_c".
                if (((string)ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", "AUTH_2F_lista_servizi_attivi", regionCode) ?? serviceX).Split('|').Contains(serviceX)) {
                    return "_ALL";
                }
            }
            // Per-service suffix with the same precedence as the session key: fascia C first, then
            // the SAC group's shared "_demat_ssn", then demat SSN, then the raw service name.
            return IsDematNotSsnService(service) ? "_demat_fascia_c" : (IsSameOtpForAllServicesExceptNotSsn(projectId) ? "_demat_ssn" : (IsDematSsnService(service) ? "_demat_ssn" : $"_{service}"));
        }

        protected static string GetServiceKeyForAuth2F(string projectId, string service)
        {
            // Service part of the session-store keys. VENETO shares one token across services.
            // Fascia C is tested before the SAC rule, so the SAC group keeps a separate fascia-C
            // token and shares "_all_services_except_fascia_c" for the rest. Example: OBDALIN with
            // DEMAT_SSN_CANCELLAZIONE gives "_demat_ssn", the same key as DEMAT_SSN_INVIO.
            return IsSameOtpForAllServices(projectId) ? "_all_services" : IsDematNotSsnService(service) ? "_demat_fascia_c" : IsSameOtpForAllServicesExceptNotSsn(projectId) ? "_all_services_except_fascia_c" : IsDematSsnService(service) ? "_demat_ssn" : $"_{service}";
        }

        protected static bool IsSAC(string projectId)
        {
            // Exact, case-sensitive match against four project ids; a null projectId throws here.
            return (projectId.Equals("MELSARIX") || projectId.Equals("CYVINIA") || projectId.Equals("LANVEDOR") || projectId.Equals("UMBRIA")) ? true : false;
        }

        private static bool IsSameOtpForAllServices(string projectId)
        {
            // Only VENETO uses one OTP for all services.
            return (projectId.Equals("VENETO")) ? true : false;
        }

        private static bool IsSameOtpForAllServicesExceptNotSsn(string projectId)
        {
            // The SAC group shares one OTP for all services except fascia C.
            return IsSAC(projectId); //MELSARIX-EMULA
        }

        private static bool IsDematNotSsnService(string service)
        {
            // Parses the service name ignoring case. Text that is not a member name, such as
            // "SATPE", counts as not fascia C; as with Enum.TryParse generally, a numeric string
            // also parses.
            return Enum.TryParse(service, true, out Auth2FConstants.Auth2FService serviceX) ? IsDematNotSsnService(serviceX) : false;
        }

        private static bool IsDematSsnService(string service)
        {
            // Same parsing rules as the fascia-C check, tested against the SSN demat list instead.
            return Enum.TryParse(service, true, out Auth2FConstants.Auth2FService serviceX) ? IsDematSsnService(serviceX) : false;
        }
        private static bool IsDematNotSsnService(Auth2FConstants.Auth2FService service)
        {
            // Fascia-C membership is exactly DEMAT_FASCIA_C_INVIO, DEMAT_FASCIA_C_CANCELLAZIONE
            // and DEMAT_FASCIA_C_VISUALIZZAZIONE; the list is rebuilt on each call.
            return (new List<Auth2FConstants.Auth2FService> { Auth2FConstants.Auth2FService.DEMAT_FASCIA_C_INVIO, Auth2FConstants.Auth2FService.DEMAT_FASCIA_C_CANCELLAZIONE, Auth2FConstants.Auth2FService.DEMAT_FASCIA_C_VISUALIZZAZIONE }).Contains(service);
        }

        private static bool IsDematSsnService(Auth2FConstants.Auth2FService service)
        {
            // SSN demat membership is exactly DEMAT_SSN_INVIO, DEMAT_SSN_CANCELLAZIONE and
            // DEMAT_SSN_VISUALIZZAZIONE. Any other member, NOT_IMPLEMENTED included, falls to the
            // raw service name in the key builders.
            return (new List<Auth2FConstants.Auth2FService> { Auth2FConstants.Auth2FService.DEMAT_SSN_INVIO, Auth2FConstants.Auth2FService.DEMAT_SSN_CANCELLAZIONE, Auth2FConstants.Auth2FService.DEMAT_SSN_VISUALIZZAZIONE }).Contains(service);
        }


        /// <summary>
        /// FUNZIONE NON UTILIZZATA => SEMPLICEMENTE LA PEZZA .Replace(" ", "+") in un caso reale ha risolto quasi tutti i morsi causati da differenze base64 tra C# e JAVA
        /// </summary>
        /// <param name="base64"></param>
        /// <returns></returns>
        private static string AddPaddingToBase64(string base64)
        {
            // Rimuovi eventuali spazi bianchi o altri caratteri non validi all'inizio o alla fine della stringa
            base64 = base64.Trim();

            // Calcola il multiplo più vicino di 4 che sia maggiore o uguale alla lunghezza della stringa
            var paddingLength = (base64.Length % 4 == 0) ? 0 : (4 - (base64.Length % 4));

            // Aggiungi i caratteri di padding necessari, se richiesti
            if (paddingLength > 0)
            {
                base64 += new string('=', paddingLength);
            }

            return base64;
        }
        #endregion
    }
}
