/*
 * Desktop implementation for WinForms. Session values live in MW_SessionParams, and credentials
 * come from EncryptedCredentialsWrapper. GetAuthToken2F_BY_OTP loops on an input dialog. Clicking
 * its link makes the regional service send a code, or opens the browser for SOLE, and then prompts
 * again with SENT_OTP. A typed code is wrapped into a JWT as the "id_sessione" claim.
 * GetAuthToken2F_EVRALIA uses SSOAccountManager: a silent refresh first, then an interactive login
 * owned by the foreground window.
 */
using DAO.Millewin;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Beans;
using Eu.Teltaza.MilleCommons.Beans;
using Eu.Teltaza.MilleCommons.Utility;
using static MilleAuth.Auth2FConstants;
using static Eu.Teltaza.MilleCommons.Utility.MilleUtils;

namespace MilleAuth
{
    public class MwinAuth2F : AbstractAuth
    {
        /// <summary>
        /// Supplies the owner window handle for the interactive login in GetAuthToken2F_EVRALIA.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow(); // invocazione solo per BZV

        public override string GetSessionParams(string key, string codicefiscale)
        {
            // The fiscal code is not used; values are keyed by key alone.
            return Utility.MW_SessionParams.Get(key);
        }

        public override void PutSessionParams(string key, string value)
        {
            Utility.MW_SessionParams.Put(key, value);
        }

        protected override void DeletePin(string idCredenzialiPerDemat, string codiceFiscale, IUser intestatario)
        {
            // Uses intestatario.CodiceFiscale; the codiceFiscale argument is not read.
            EncryptedCredentialsWrapper.DeletePin(idCredenzialiPerDemat, intestatario.CodiceFiscale, intestatario);
        }

        protected override void LockPassword(string idCredenzialiPerDemat, string idStr)
        {
            EncryptedCredentialsWrapper.LockPassword(idCredenzialiPerDemat, idStr);
        }

        internal override Credentials getCredenzialiperDemat(string credentialsId,
            bool isPinRequired,
            string codiceFiscaleIntestatarioCredenziali,
            IUser user,
            out X509Certificate2 authCert)
        {
            // authCert is set by GetCredenziali; the result is then narrowed to the demat
            // credentials for this id and holder.
            return EncryptedCredentialsWrapper.GetCredenziali(
                credentialsId, isPinRequired, codiceFiscaleIntestatarioCredenziali, user, out authCert, "_uid", true)
                .GetCredenzialiDemat(credentialsId, codiceFiscaleIntestatarioCredenziali);
        }

        #region AUTH2F_SPECIFICO_PER_PROGETTO

        /// <summary>
        /// Returns true only when a new JWT was built from a typed code. Otherwise authToken2F
        /// becomes null and errorMessage is non-blank.
        /// </summary>
        public override bool GetAuthToken2F_BY_OTP(string projectId, string service, IUser intestatario, out string errorMessage, out string comunicationMessage, ref string authToken2F, DelegateLogHelper logHelper = null)
        {
            errorMessage = string.Empty;
            comunicationMessage = string.Empty;

            string s_auth2F_Active = IsAuth2FActive(projectId, service, intestatario.CodiceRegione);
            bool isOptional = s_auth2F_Active == GenericConstants.OPTIONAL_ON;
            string regKeyPrefix = GetRegKeyPrefixForForced(projectId, service);
            string forcedEndpoint = ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", regKeyPrefix + "_endpoint", intestatario.CodiceRegione) as string;
            // A validity override kept as text and parsed only after a code is entered, where it
            // takes precedence over the service value.
            string tmp = ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", regKeyPrefix + "_token_validity_in_minutes", intestatario.CodiceRegione) as string;
            int forcedTimeout = int.TryParse(ManagerProxy.getInstance().PropertiesManager.getResourceForRegion("mw_gate", regKeyPrefix + "_timeout", intestatario.CodiceRegione) as string, out int val) ? val : 8000;
            string auth2F = null;
            bool otpSent = false;
            DateTime dtIdSession = DateTime.MinValue;
            // The default for the token lifetime; InvokeServiceAuth2F overwrites it only when the
            // link path runs.
            int validityInMinutes = 480;
            bool retry;

            do
            {
                retry = false;
                // Example: the first prompt with no token is GET_OTP; once a link click has sent a
                // code it is SENT_OTP; a caller retrying after a rejected token sees INVALID_OTP.
                Auth2FMessageType type = otpSent ? Auth2FMessageType.SENT_OTP : (string.IsNullOrWhiteSpace(authToken2F) ? Auth2FMessageType.GET_OTP : Auth2FMessageType.INVALID_OTP);
                string message = GetMessage(projectId, service, type, intestatario.CodiceRegione, errorMessage, isOptional);
                string linkText = GetLinkText(projectId, type);
                string textBoxLabel = GetTextBoxLabel(projectId, type);
                // retry comes back true when the user leaves the box empty and then declines to
                // cancel, so the same prompt repeats.
                auth2F = GetOtpByGui(projectId, type, message, textBoxLabel, linkText, isOptional, out retry);
                // The dialog returns this marker instead of user text when its link was clicked.
                if ("PLACE_HOLDER_link_clicked".Equals(auth2F))
                {
                    // SOLE - E' prevista la gestione facendo lanciare il browser di default web
                    // da parte del servizio  AUTENTICAZIONE_WEB (componente portfolio-solealliance).
                    try
                    {
                        // auth2F è utilizzato anche per Otp o Token. In caso di hyperlink assume il valore placeholder "PLACE_HOLDER_link_clicked"
                        auth2F = null; // refresh sia per invocazione successiva che per email server-regionale 
                        // dtIdSession is set only on the link path; a code typed straight away
                        // builds claims with DateTime.MinValue.
                        dtIdSession = DateTime.Now;
                        bool isInvoke;
                        if ("SOLE".Equals(projectId))
                        {
                            Process.Start(new ProcessStartInfo(!string.IsNullOrWhiteSpace(forcedEndpoint) ? forcedEndpoint : "https://autenticazione-sar.progetto-sole.it/webapp-autenticazione/v2/webLogin.html") { UseShellExecute = true });
                            isInvoke = true;
                        }
                        else isInvoke = InvokeServiceAuth2F(projectId, service, intestatario, out errorMessage, out comunicationMessage, out validityInMinutes, logHelper, forcedEndpoint, forcedTimeout);
                        // On success the loop prompts again with SENT_OTP. On failure retry stays
                        // false, so the loop ends with auth2F null and the error path below runs.
                        if (isInvoke) 
                        {
                            otpSent = true;
                            retry = true;
                        }
                        else TopMostMessageBox.Show("Problemi di connessione al server regionale. Operazione annullata." + Environment.NewLine + Environment.NewLine + "Riprovare in un secondo momento.", "Attenzione!", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                    catch (Exception ex)
                    {
                        logHelper?.LogError(ex.Message, ex, "");
                        throw ex;
                    }
                }
            }
            while (retry);

            if (!string.IsNullOrWhiteSpace(auth2F))
            {
                // Example: an override of "60" gives 55; with no override and a service validity
                // of 30 it gives 25; with neither it gives 475.
                int tokenValidityInMinutes = int.TryParse(tmp, out int impl) ? impl : validityInMinutes;
                var authBaseClaimsEndPoint = GetJwtDefaultReservedClaims(string.Empty,
                                                                          intestatario.CodiceFiscale,
                                                                          string.Empty,
                                                                          tokenValidityInMinutes - 5,
                                                                          dtIdSession,
                                                                          DateTime.MinValue);
                var authClaimsEndPoint = new Dictionary<string, object>() { { "id_sessione", auth2F } };
                authToken2F = CreateJwtString(authBaseClaimsEndPoint,
                                                                 authClaimsEndPoint,
                                                                 null,
                                                                 null,
                                                                 "JWT",
                                                                 null,
                                                                 null);
            }
            else
            {
                authToken2F = null;
                // Service error text from InvokeServiceAuth2F is kept; only a blank message
                // becomes the cancellation text.
                errorMessage = !string.IsNullOrWhiteSpace(errorMessage) ? errorMessage : AUTH_2F_CANCELLED_ACTION;
            }
            return !string.IsNullOrWhiteSpace(authToken2F);
        }

        /// <summary>
        /// Shows the input box and returns the trimmed text, which may be empty. Only an empty,
        /// non-optional answer asks whether to cancel; any reply but Yes sets retry.
        /// </summary>
        private static string GetOtpByGui(string projectId, Auth2FMessageType messageType, string message, string textBoxLabel,  string linkText, bool isOptional, out bool retry)
        {
            retry = false;
            // Wording for the cancel confirmation; SAC projects are tested first, and unmatched
            // projects get the generic wording.
            string oggettoOtp = AbstractAuth.IsSAC(projectId) ? "dell'ID-SESSIONE" :
                                projectId.Equals("QUAVETIA") ? "del Token" :
                                projectId.Equals("OBDALIN") ? "del codice OTP" :
                                projectId.Equals("SOLE") ? "del Token" : 
                                projectId.Equals("VENETO") ? "del codice OTP" : "del codice di conferma";

            // The link is offered only on the first prompt, so SENT_OTP and INVALID_OTP prompts
            // show no link even when linkText is set.
            bool conLink = messageType.Equals(Auth2FMessageType.GET_OTP) && (!string.IsNullOrWhiteSpace(linkText));

            // temporaneamente set cursore as default. (Necessario per applicativi con cursor_wait applicato su UI).
            Cursor cursor = Cursor.Current;
            // The wait cursor is switched off so the dialog is usable, and the saved cursor state
            // is put back after the dialog.
            bool useWaitCursor = Application.UseWaitCursor;
            Cursor.Current = Cursors.Default;
            Application.UseWaitCursor = false;

            string auth2F = TopMostMessageBox.ShowInputBox(message, "Attenzione", MessageBoxButtons.OKCancel, "", textBoxLabel, 500, true, linkText, conLink).Trim();
            
            if (string.IsNullOrWhiteSpace(auth2F) && !isOptional)
            {
                retry = TopMostMessageBox.Show("In assenza " + oggettoOtp + " non sarà possibile inviare la richiesta." + Environment.NewLine + Environment.NewLine + "Confermi l'annullamento dell'operazione?",
                                "Attenzione!",
                                MessageBoxButtons.YesNo,
                                MessageBoxIcon.Exclamation) != DialogResult.Yes;
            }

            // reset cursore
            Cursor.Current = cursor;
            Application.UseWaitCursor = useWaitCursor;

            return auth2F;
        }

        #endregion

        #region AUTH2F_PER_PROGETTO_A_LIVELLO_LOCALE

        /// <summary>
        /// Exceptions are not rethrown: they become errorMessage, preferring a non-empty inner
        /// message, and the result depends only on whether authToken2F ended non-blank.
        /// </summary>
        public override bool GetAuthToken2F_EVRALIA(string projectId, string service, IUser intestatario, out string errorMessage, out string comunicationMessage, ref string authToken2F, ref string refreshToken2F)
        {
            errorMessage = string.Empty;
            comunicationMessage = string.Empty;

            try
            {
                // The account is looked up by the holder's IdStr and project, and the manager is
                // disposed when the block ends.
                using (DAO_BASE.SSOAccountManager manager = new DAO_BASE.SSOAccountManager(intestatario.IdMw.IdStr, projectId))
                {
                    if (!String.IsNullOrEmpty(refreshToken2F))
                    {
                        // refreshToken2F is passed by ref so the manager can replace it with a
                        // renewed one for the caller.
                        authToken2F = manager.GetAccessTokenSilent(DAO_BASE.SSOAccountManager.CachingMode.InMemory, ref refreshToken2F);
                    }
                    // If the caller supplied a token and no refresh token, neither call runs and
                    // the incoming token is returned as valid.
                    if (String.IsNullOrEmpty(authToken2F))
                    {
                        IntPtr mainWindowHandle = GetForegroundWindow(); // invocazione solo per BZV

                        // alla prima invocazione l'applicazione è indietro e discosta da Millewin.
                        if (mainWindowHandle.Equals(IntPtr.Zero))
                            mainWindowHandle = Process.GetCurrentProcess().MainWindowHandle;

                        // effettua l'autenticazione anche con accesso al browser/OTP
                        authToken2F = manager.GetAccessTokenInteractiveByAccount(mainWindowHandle, DAO_BASE.SSOAccountManager.CachingMode.InMemory, ref refreshToken2F);
                    }
                }
            }
            catch (Exception ex)
            {
                if ((ex.InnerException != null) && (!String.IsNullOrEmpty(ex.InnerException.Message)))
                {
                    errorMessage = ex.InnerException.Message;
                }
                else errorMessage = ex.Message;
            }

            return !string.IsNullOrWhiteSpace(authToken2F);
        }

        #endregion
    }
}
