/*
 * Contract for two-factor authentication managers. MwinAuth2F implements it, as MilleAuthHelper
 * assigns one to an IAuth. A caller configures an instance with setCredenzialiPerDemat and
 * setRegionalParams, asks IsAuth2FActive for the rule, then gets a code or token through GetAuth2F
 * or the GetAuthToken2F_* methods. Session values written with PutSessionParams link a request to
 * the later steps that read them back. The string and Auth2FService overloads offer the same
 * queries for either form of the service name.
 */
using Beans;
using Beans.Commons;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using System.Collections.Generic;
using static MilleAuth.Auth2FConstants;

namespace MilleAuth
{
    public interface IAuth
    {
        /// <summary>
        /// Both shown implementations ignore codicefiscale and look the value up by key alone.
        /// </summary>
        string GetSessionParams(string key, string codicefiscale);

        void PutSessionParams(string key, string value);

        /// <summary>
        /// The shown implementations return true only when authToken2F is non-blank on return. An
        /// incoming non-blank token selects the INVALID_OTP prompt instead of GET_OTP.
        /// </summary>
        bool GetAuthToken2F_BY_OTP(string projectId, string service, IUser intestatario, out string errorMessage, out string comunicationMessage, ref string authToken2F, DelegateLogHelper logHelper = null);

        /// <summary>
        /// refreshToken2F is by ref so an implementation can use it for silent renewal and hand
        /// back a replacement.
        /// </summary>
        bool GetAuthToken2F_EVRALIA(string projectId, string service, IUser intestatario, out string errorMessage, out string comunicationMessage, ref string authToken2F, ref string refreshToken2F);

        Auth2FService GetAuth2FService(Dictionary<string, QueueParameter> parametri);

        /// <summary>
        /// Returns a rule string, not a bool: GetOtp_VENETO treats OPTIONAL_ON as optional, "yes"
        /// as required, and any other value as two-factor off.
        /// </summary>
        string IsAuth2FActive(string projectId, Auth2FService service, string regionCode);

        string IsAuth2FActive(string projectId, string service, string regionCode);


        string GetAuth2F(string projectId, Auth2FService service, IUser intestatario, out string errorMessage);

        string GetAuth2F(string projectId, string service, IUser intestatario, out string errorMessage);

        bool VerifyNotValidAuth2F(string errorMessage, string projectId, Auth2FService service, string regionCode, string codicefiscale);

        bool VerifyNotValidAuth2F(string errorMessage, string projectId, string service, string regionCode, string codicefiscale);

        string GetAuthKeyPerAuth2F(string projectId, string service);

        string GetRefreshKeyPerAuth2F(string projectId, string service);

        /// <summary>
        /// Both shown implementations pass an endpoint and timeout read from the "mw_gate"
        /// settings, with 8000 when the timeout is missing or not numeric.
        /// </summary>
        bool InvokeServiceAuth2F(string projectId, string service, IUser intestatario, out string errorMessage, out string comunicationMessage, out int validityInMinutes, DelegateLogHelper logHelper = null, string forcedEndpoint = "", int forcedTimeout = 8000);

        bool InvokeServiceAuth2F_MELSARIX(string projectId, string service, IUser intestatario, out string errorMessage, out string comunicationMessage, DelegateLogHelper logHelper = null, string forcedEndpoint = "", int forcedTimeout = 8000);

        bool InvokeServiceAuth2F_QUAVETIA(string projectId, string service, IUser intestatario, out string errorMessage, out string comunicationMessage, DelegateLogHelper logHelper = null, string forcedEndpoint = "", int forcedTimeout = 8000);

        bool InvokeServiceAuth2F_VENETO(string projectId, string service, IUser intestatario, out string errorMessage, out string comunicationMessage, out int validityInMinutes, DelegateLogHelper logHelper = null, string forcedEndpoint = "", int forcedTimeout = 8000);

        string GetMessage(string projectId, string service, Auth2FMessageType messageType, string regionCode, string errorMessage = "", bool isOptional = false);
        string GetErrorMessageForGetAuth2F(string projectId, string service, string authToken2F, string errorMessage, bool isOptional, string regioncode);

        string GetLinkText(string projectId, Auth2FMessageType messageType);

        string GetTextBoxLabel(string projectId, Auth2FMessageType messageType);

        /// <summary>
        /// GetOtp_VENETO calls this and setRegionalParams on a fresh instance before IsAuth2FActive
        /// and GetAuth2F.
        /// </summary>
        void setCredenzialiPerDemat(Credentials credenzialiPerDemat);

        void setRegionalParams(Dictionary<string, string> regionalParams);
    }
}
