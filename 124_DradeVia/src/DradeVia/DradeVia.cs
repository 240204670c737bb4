/*
 * Drives a COM-callable sign-in flow: the user picks an account in a dialog, and the code then
 * logs in, changes or resets that user's password. Each check goes either to a cloud SSO service
 * through SSOAccountManager or to a local MD5 hash stored in the database. Login, Signup and
 * ResetPassword are the entry points, and each first sets the static LogHelper and WebProxy that
 * the helpers below use directly. Authenticate tries the cloud when an SSO email is known and
 * falls back to the local hash when the server cannot be reached. Static fields carry the auth
 * type and cloud tokens between these calls, and Login reads them once its dialog loop ends. Every
 * check is recorded by SaveAuthType, whose counters and dates CheckAccountPolicies reads to block
 * or warn before a login.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Eu.Teltaza.MilleCommons.Utility;
using Beans;
using Beans.Interface;
using DAO.Millewin;
using DAO_BASE;
using MilleBridge;
using TopMostMessageBox = Elvetia.Security.TopMostMessageBox;

namespace DradeVia
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("DradeVia")]
    public partial class DradeVia : IDradeVia
    {
        #region Costructors

        /// <summary>
        /// Public parameterless constructor with no work to do, so COM clients can create the
        /// object through its ProgId; all state is static and set up by the entry methods.
        /// </summary>
        public DradeVia()
        {
        }

        #endregion

        #region Properties
        /// <summary>
        /// Static and shared by every instance; Login, Signup and ResetPassword assign it before
        /// anything else, because the helpers call LogError and LogInfo on it without a null check.
        /// </summary>
        public static DelegateLogHelper LogHelper { get; set; }

        /// <summary>
        /// Static, so a token obtained by CloudLogin or by the fallback in Login survives into
        /// later calls in the same process and shows up in Login's return string.
        /// </summary>
        private static string accessToken;
        /// <summary>
        /// Refresh token returned alongside accessToken; it is written only when accessToken is
        /// written.
        /// </summary>
        private static string refreshToken;
        /// <summary>
        /// Written through the out parameter of Authenticate and set directly by TryChangePassword,
        /// ResetPassword and the signup branch of TryLogin; Login reads it after the dialog loop to
        /// decide whether a cloud token still has to be fetched.
        /// </summary>
        private static AuthType codeAuthType;

        /// <summary>
        /// Proxy passed to every SSOAccountManager call and to the mail sender; it is refreshed at
        /// the start of each entry method from the connection parameters.
        /// </summary>
        public static WebProxy WebProxy { get; private set; }

        /// <summary>
        /// Parses the database connection string into the parameter object used by every
        /// MilleDbStorage, adapter and proxy lookup in this class.
        /// </summary>
        private static Utility.DBConnectionParams CalculateConnectionParams()
        {
            return Utility.GenericUtils.GetParamsFromMillePs_dsn(Utility.GenericUtils.MilleDbCnnString());
        }

        /// <summary>
        /// The first read runs CalculateConnectionParams through the Lazy below; every later read
        /// returns the same cached object.
        /// </summary>
        public static Utility.DBConnectionParams ConnectionParams
        {
            get { return connectionParams.Value; }
        }

        /// <summary>
        /// A Lazy built from a factory alone uses the thread-safe ExecutionAndPublication mode, so
        /// the factory runs once; if it throws, that exception is cached and rethrown on every
        /// later access.
        /// </summary>
        private static Lazy<Utility.DBConnectionParams> connectionParams = new Lazy<Utility.DBConnectionParams>(CalculateConnectionParams);

        #endregion



        #region Main Methods
         
        /// <summary>
        /// Runs the login dialog until a password is obtained or the user leaves, and returns a
        /// text result. The local err holds the password returned by the Try methods, not an error
        /// text: a non-blank err means success. On success the result gains lines with the
        /// username, that password, both tokens and the action; otherwise only the first part is
        /// returned.
        /// </summary>
        public string Login()
        {
            // Must come before LoadUsers and the dialog, because the helpers they reach log
            // through LogHelper and call the SSO service through WebProxy.
            LogHelper = DaoTools.GetLogHelper(Strings.StringTable.Get(unchecked(-(249481322)) ^ -249480708), null);
            WebProxy = DAO.MillepatPorting.GetProxy(ConnectionParams);

            #region Control users count

            // get the list of selectable users
            List<IUser> users = LoadUsers();

            // Keeps users whose Tipo is 0 to 3 and orders them: Tipo 0 first (false sorts before
            // true), then active before inactive, then by surname and first name. The casts assume
            // every listed user also implements INorvatecUser; any that does not throws
            // InvalidCastException here.
            List<IUser> usersList = users?.Where(u => u.Tipo == (Eu.Teltaza.MilleCommons.Beans.TipoUtente)0 || u.Tipo == (Eu.Teltaza.MilleCommons.Beans.TipoUtente)1 || u.Tipo == (Eu.Teltaza.MilleCommons.Beans.TipoUtente)2 || u.Tipo == (Eu.Teltaza.MilleCommons.Beans.TipoUtente)3)
                .OrderBy(u => u.Tipo != (Eu.Teltaza.MilleCommons.Beans.TipoUtente)0)
                .ThenBy(u => DradeViaExtensionMethod.IsInactive(u))
                .ThenBy(u => ((INorvatecUser)u).Cognome)
                .ThenBy(u => ((INorvatecUser)u).Nome)
                .ToList();

            #endregion

            #region Choose Selectable User

            // Select the starting user stored by the last login
            string lastUser = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation("", Strings.StringTable.Get(1366858999 << 3 ^ -1950029370));

            // selUser stays null, so the dialog starts with no preselection when no name was
            // stored or no listed username equals it exactly.
            IUser selUser = null;
            if (!string.IsNullOrWhiteSpace(lastUser))
            {
                selUser = usersList.FirstOrDefault(u => lastUser.Equals(((INorvatecUser)u).Username));
            }

            #endregion

            #region Show user's list and wait for a good user

            GetVersionInfo(out string version, out string buildDate, out string copyright);
            SsoLogin.LoginForm dlgLogin = new SsoLogin.LoginForm(usersList, selUser, Strings.StringTable.Get(1128451407 << 3 ^ 437675236) + version + Strings.StringTable.Get(-550985589 ^ -550982087) + buildDate, copyright);

            string err;
            string toReturn = string.Empty;
            SelectedAction selAction;
            // Each pass shows the dialog once and handles one action. The loop repeats only while
            // the action is Login, Signup, ChangePassword or ResetPassword and no password has
            // been obtained; any other action, such as closing the form, ends it.
            while (true)
            {
                // The same form instance is shown again on each pass, so the user, email and typed
                // values from the previous attempt are still there.
                dlgLogin.ShowDialog();
                selAction = dlgLogin.GetSelectedAction();
                selUser = dlgLogin.GetCurrentUser();

                // Cleared on each pass so that a branch not taken this time cannot end the loop
                // with the previous pass's value.
                err = null;
                string errorMessage = string.Empty;

                if (selAction.Equals(SelectedAction.Login))
                {
                    // TryLogin may switch the dialog's action to Signup after a successful
                    // registration, so the action is read again for the exit test below.
                    err = TryLogin(dlgLogin, out errorMessage);
                    selAction = dlgLogin.GetSelectedAction();

                    // A blank result means the login failed, so the message from TryLogin is shown
                    // and the loop shows the dialog again.
                    if (string.IsNullOrWhiteSpace(err))
                    {
                        MessageBox.Show(errorMessage, Strings.StringTable.Get(-47126956 ^ -47126296), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (selAction.Equals(SelectedAction.ChangePassword))
                {
                    // TryChangePassword returns the new password when both the old password check
                    // and the change succeed, otherwise null with errorMessage set.
                    err = TryChangePassword(dlgLogin, out errorMessage);
                    if (!string.IsNullOrWhiteSpace(err))
                    {
                        // On success a fixed confirmation is shown; on failure the error is shown
                        // only when there is a message, so a silent failure just reopens the
                        // dialog.
                        MessageBox.Show(Strings.StringTable.Get(585719890 ^ 585723526));
                    }
                    else if (!string.IsNullOrWhiteSpace(errorMessage))
                    {
                        MessageBox.Show(errorMessage, Strings.StringTable.Get(unchecked(-(-1876979632)) ^ 1876975884), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else if (selAction.Equals(SelectedAction.ResetPassword))
                {
                    // On success TryResetPassword returns the new password from the reset dialog;
                    // on any refusal it returns an empty string or null with errorMessage set.
                    err = TryResetPassword(dlgLogin, out errorMessage);

                    if (!string.IsNullOrWhiteSpace(err))
                    {
                        MessageBox.Show(Strings.StringTable.Get(-477283394 ^ -477285014));
                    }
                    else
                    {
                        // On failure the message box is shown whatever errorMessage holds, even
                        // when it is blank.
                        MessageBox.Show(errorMessage, Strings.StringTable.Get(981799890 ^ 981802350), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }

                // Signup is listed because TryLogin can set it. When it does, a password has also
                // been obtained, so the non-blank err ends the loop in the same pass.
                if (!(new[] { SelectedAction.Login, SelectedAction.Signup, SelectedAction.ChangePassword,
                    SelectedAction.ResetPassword }).Contains(selAction) || !string.IsNullOrWhiteSpace(err))
                {
                    break;
                }
            }
            #endregion

            #region Exit case or return the parameters

            // if exit by pressing CLOSE button or cancel
            toReturn = (new[] { SelectedAction.Login, SelectedAction.ChangePassword, SelectedAction.ResetPassword, SelectedAction.Signup }).Contains(selAction) ? 
                Strings.StringTable.Get(791907700 ^ 791904838) : string.Format(Strings.StringTable.Get(-819332668 ^ -819333396), selAction);

            // The reset, change and signup paths can end with cloud auth but no token fetched.
            // Because accessToken is static, a token left from an earlier call in the same process
            // also skips this step.
            if (!string.IsNullOrWhiteSpace(err) && codeAuthType == AuthType.Cloud && string.IsNullOrEmpty(accessToken))
            {
                using (SSOAccountManager ssoManager = new SSOAccountManager(selUser.IdMw.IdStr))
                {
                    try
                    {
                        // Prefers the email typed in the dialog and otherwise the SSO email stored
                        // locally for the user.
                        string username = string.IsNullOrWhiteSpace(dlgLogin.GetUsername()) ? GetSsoEmailFromLocal(selUser) : dlgLogin.GetUsername();
                        string refresh;
                        // Uses the password from err and the same caching mode as FetchCloudToken;
                        // a failure here is only logged, so the login result stands and the token
                        // fields keep their previous values.
                        accessToken = ssoManager.GetAccessTokenByUserAndPwd(username, err, (SSOAccountManager.CachingMode)2, out refresh);
                        refreshToken = refresh;
                    }
                    catch (Exception exc)
                    {
                        LogHelper.LogError(Strings.StringTable.Get(unchecked(679058618 - 454398858) ^ 224659056), exc, "");
                    }
                }
            }

            // The text appended after toReturn exists only on success. Each value follows a label
            // string and a line break, so a missing token appears as an empty value after its
            // label.
            return toReturn + ((!string.IsNullOrWhiteSpace(err)) ? Environment.NewLine + Strings.StringTable.Get(-172447224 - -1880080708 ^ 1707631810) + ((INorvatecUser)selUser).Username + Environment.NewLine + Strings.StringTable.Get(981799890 ^ 981802102) + err + Environment.NewLine + Strings.StringTable.Get(-1766166409 ^ -1766162483) + accessToken + Environment.NewLine + Strings.StringTable.Get(429959611 - -925790228 ^ 1355748895) + refreshToken + Environment.NewLine + string.Format(Strings.StringTable.Get(-1408602306 ^ -1408606006), selAction) : string.Empty);

            #endregion
        }

       

        /// <summary>
        /// Shows the new-credentials form until the user either registers an SSO account or picks
        /// another action. RegisterSsoAccount shows its own code prompts and message boxes, and any
        /// false result, including a cancelled prompt, reopens the form. On success the typed email
        /// and password are stored, and the password is returned with an empty errMsg.
        /// </summary>
        public string Signup(IUser currentUser, out string errMsg)
        {
            #region Initialization

            LogHelper = DaoTools.GetLogHelper(Strings.StringTable.Get(~757790248 ^ -757790787), null);
            WebProxy = DAO.MillepatPorting.GetProxy(ConnectionParams);

            #endregion

            App.Login.LoginForm passForm = new App.Login.LoginForm(currentUser, "", FormContext.NewCredentials);

            bool resend;
            do
            {
                // Cleared on each pass, so only a failed registration in this pass shows the form
                // again.
                resend = false;

                passForm.ShowDialog();
                var lR = passForm.Action;

                if (lR.Equals(SelectedAction.Signup))
                {
                    string ssoEmail = passForm.UserName;
                    string newPwd = passForm.Password;

                    // On success the email and the local hash of the new password are saved, so a
                    // later local or offline login accepts the same password.
                    if (RegisterSsoAccount(currentUser, ssoEmail, newPwd))
                    {
                        // log the user in case of success
                        StoreCredentials(currentUser, ssoEmail, ((INorvatecUser)currentUser).Username, newPwd);
                        LogHelper.LogInfo(Strings.StringTable.Get(-1131041311 ^ -1131037187), null, "");
                    }
                    else
                    {
                        resend = true;
                    }
                }
            }
            while (resend);

            // The loop exits with the Signup action only after a registration has succeeded,
            // because a failed one sets resend; any other final action means the user gave up.
            if (passForm.Action.Equals(SelectedAction.Signup))
            {
                errMsg = string.Empty;
                return passForm.Password;
            }
            else
            {
                errMsg = Strings.StringTable.Get(unchecked(-434132232 - 1090853790) ^ -1524981956);
                return null;
            }
        }

        /// <summary>
        /// Resets the password of currentUser's SSO account. A verification mail is sent first,
        /// then the reset form asks for the emailed code and a new password. Known server errors
        /// show a message and reopen the form. Any other exception, including one from the first
        /// mail, reaches the outer catch: it is logged, and null is returned with an error message.
        /// </summary>
        public string ResetPassword(IUser currentUser, string ssoEmail, out string errMsg)
        {
            #region Initialization

            LogHelper = DaoTools.GetLogHelper(Strings.StringTable.Get(1348805637 ^ 1348807279), null);
            WebProxy = DAO.MillepatPorting.GetProxy(ConnectionParams);

            #endregion

            try
            {
                using (SSOAccountManager ssoManager = new SSOAccountManager(currentUser.IdMw.IdStr))
                {
                    // initial email sending
                    ssoManager.SendVerifyMail(ssoEmail, WebProxy);

                    // create the dialog's instance
                    App.Login.LoginForm passForm = new App.Login.LoginForm(currentUser, ssoEmail, FormContext.ResetPassword);

                    bool replay;
                    SelectedAction pResult;
                    do
                    {
                        replay = false;

                        #region Call controllable password dialog

                        // Becomes true only when ChangePwd returns without throwing; only then are
                        // the credentials stored and the auth type set to Cloud.
                        bool closeDlg = false;
                        
                        passForm.ShowDialog();
                        pResult = passForm.Action;
                        if (pResult.Equals(SelectedAction.ResetPassword))
                        {
                            // The code typed by the user is read from ResetUserId and trimmed; a
                            // blank code reopens the form without calling the server.
                            string ssoCode = passForm.ResetUserId.Trim();
                            string newPass = passForm.Password;

                            try
                            {
                                #region Control and manage error

                                if (!string.IsNullOrWhiteSpace(ssoCode))
                                {
                                    ssoManager.ChangePwd(ssoEmail, newPass, ssoCode, WebProxy);
                                    closeDlg = true;
                                }
                                else
                                {
                                    replay = true;
                                }
                                #endregion
                            }
                            catch (Exception exc)
                            {
                                // Each known error is recognised by a fragment of the exception
                                // message. The first shows a message, the second also sends a
                                // fresh verification mail, and the third shows a two-part message;
                                // in every case the form is shown again.
                                if (exc.Message?.Contains(Strings.StringTable.Get(1487519515 << 6 ^ 711972856)) ?? false)
                                {
                                    MessageBox.Show(Strings.StringTable.Get(992269641 ^ 992265233), Strings.StringTable.Get(-1264133244 ^ -1264134856));
                                }
                                else if (exc.Message?.Contains(Strings.StringTable.Get(1056582969 << 1 ^ 2113162236)) ?? false)
                                {
                                    ssoManager.SendVerifyMail(ssoEmail, WebProxy);
                                    MessageBox.Show(Strings.StringTable.Get(~444614740 ^ -444619239), Strings.StringTable.Get(unchecked(-(-1286751546)) ^ 1286753158));
                                }
                                else if (exc.Message?.Contains(Strings.StringTable.Get(-47126956 ^ -47123424)) ?? false)
                                {
                                    MessageBox.Show(Strings.StringTable.Get(-344474050 ^ -344478518) + Environment.NewLine + Environment.NewLine + Strings.StringTable.Get(-117299717 ^ -117295501), Strings.StringTable.Get(unchecked(-445657723 + 1205477799) ^ 759816592));
                                }
                                else
                                {
                                    // Unrecognised errors leave the loop here and are handled by
                                    // the outer catch, which logs them and returns null.
                                    throw exc;
                                }

                                replay = true;
                            }


                            // Stores the email and the local hash of the new password, so the
                            // local fallback accepts it too. The auth type is set to Cloud so
                            // Login fetches a token with the new password after its loop.
                            if (closeDlg)
                            {
                                StoreCredentials(currentUser, ssoEmail, ((INorvatecUser)currentUser).Username, newPass);
                                codeAuthType = AuthType.Cloud;
                                LogHelper.LogInfo(Strings.StringTable.Get(unchecked(679058618 - 454398858) ^ 224664626), null, "");
                            }
                        }
                        #endregion
                    }
                    while (replay);

                    #region Result
                    // The form can end on the ResetPassword action only after a successful change,
                    // since every failure or blank code replays, so this returns the new password.
                    if (pResult.Equals(SelectedAction.ResetPassword))
                    {
                        errMsg = string.Empty;
                        return passForm.Password;
                    }
                    else
                    {
                        errMsg = Strings.StringTable.Get(178960983 ^ 178958103);
                        return null;
                    }
                    #endregion
                }
            }
            catch (Exception exc)
            {
                // Also covers failures of the SSOAccountManager constructor and of the first
                // SendVerifyMail, so the user gets the same error message for those.
                LogHelper.LogError(Strings.StringTable.Get(329880689 << 4 ^ 983126684), exc, "");
                errMsg = Strings.StringTable.Get(-835547913 ^ -835544777);
                return null;
            }
        }

        #endregion

        #region Dialog Actions

        /// <summary>
        /// Logs the dialog's selected user in and returns the typed password on success, or an
        /// empty string or null on failure with errMsg set. The username is stored as the last user
        /// before any check, so even a failed or blocked attempt preselects that user next time.
        /// Policy warnings are added to errMsg only when the login fails.
        /// </summary>
        private string TryLogin(SsoLogin.LoginForm dialog, out string errMsg)
        {
            IUser user = dialog.GetCurrentUser();
            string ssoEmail = dialog.GetUsername();
            string password = dialog.GetPassword();
            ManagerProxy.getInstance().PropertiesManager.setResourceForNation(string.Empty, Strings.StringTable.Get(884338704 >> 1 ^ 442168950), ((INorvatecUser)user).Username);

            string result;
            // For cloud-enabled users, too many failed attempts or an expired or too old password
            // blocks the login before any password check. An empty string, not null, is returned
            // here.
            if (!CheckAccountPolicies(user, out errMsg, out string warnings))
            {
                return string.Empty;
            }

            // With a typed email, or for a user marked no-cloud, the password is checked directly;
            // with no email for a cloud user, the SSO account is looked up first.
            if (!string.IsNullOrWhiteSpace(ssoEmail) || DradeViaExtensionMethod.IsNoCloud(user))
            {
                bool authenticated = Authenticate(user, ssoEmail, ((INorvatecUser)user).Username, password, out codeAuthType, out errMsg);
                result = authenticated ? password : null;
                // Authenticate reports Cloud only when the server answered, so the account lookup
                // runs only for a real cloud rejection, where the registered username may differ
                // from the typed email.
                if (codeAuthType.Equals(AuthType.Cloud) && !authenticated)
                {
                    result = LoginWithSsoAccount(ref errMsg);
                }
            }
            else
            {
                errMsg = string.Empty;
                result = LoginWithSsoAccount(ref errMsg);
            }

            // Warnings from CheckAccountPolicies are joined with line breaks even when each one is
            // empty; IsNullOrWhiteSpace treats such a string as blank, so only real warnings are
            // appended.
            if (string.IsNullOrWhiteSpace(result) && !string.IsNullOrWhiteSpace(warnings))
            {
                errMsg = errMsg + Environment.NewLine + Environment.NewLine + warnings;
            }
            return result;

            // Local function sharing user, ssoEmail, password and dialog with TryLogin. It handles
            // three cases. If the server's username differs from the typed email, it retries the
            // cloud login with that name. If the names are the same, it returns null, so the
            // earlier failure stands. If no account is found, it checks the local password and may
            // offer signup.
            string LoginWithSsoAccount(ref string message)
            {
                string loginResult = null;
                string ssoUsername = FindSsoUsername(user, ssoEmail, out FailType failure);
                if (!string.IsNullOrWhiteSpace(ssoUsername) && !ssoUsername.Equals(ssoEmail))
                {
                    // FindSsoUsername has just saved the server username as a user option, and the
                    // dialog is told to refresh its selected user before the retry.
                    dialog.UpdateSelectedUser();
                    bool cloudOk = Authenticate(user, ssoUsername, ((INorvatecUser)user).Username, password, out codeAuthType, out message);
                    loginResult = cloudOk ? password : null;
                    if (codeAuthType.Equals(AuthType.Cloud) && !cloudOk)
                    {
                        // A second, fixed hint line is appended after the cloud error when the
                        // retry is also rejected.
                        message = message + Environment.NewLine + Environment.NewLine + Strings.StringTable.Get(~745166192 ^ -745175781);
                    }
                }
                else if (string.IsNullOrWhiteSpace(ssoUsername))
                {
                    bool localOk = Authenticate(user, string.Empty, ((INorvatecUser)user).Username, password, out codeAuthType, out message);
                    loginResult = localOk ? password : null;
                    // A blank username comes with failure set to UserNotFound or
                    // ServerUnreachable. Signup is offered only after a correct local password and
                    // only when the server answered without knowing the user.
                    if (localOk && !failure.Equals(FailType.ServerUnreachable))
                    {
                        string signupMsg;
                        // Signup returns the new SSO password or null. If the user backs out, a
                        // notice is shown and the local password is kept, so the login still
                        // succeeds locally.
                        loginResult = Signup(user, out signupMsg);
                        if (string.IsNullOrWhiteSpace(loginResult))
                        {
                            MessageBox.Show(signupMsg, Strings.StringTable.Get(-1546837151 ^ -1546834467), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            loginResult = password;
                        }
                        else
                        {
                            // Marks the dialog's action as Signup and the auth type as Cloud, so
                            // Login ends its loop and then fetches a token with the new password.
                            dialog.SetSelectedAction(SelectedAction.Signup);
                            codeAuthType = AuthType.Cloud;
                        }
                    }
                }
                return loginResult;
            }
        }

        /// <summary>
        /// Checks the old password the same way TryLogin does and, if it is accepted, changes it to
        /// the new one; returns the new password or null. The auth type starts as Local, so a
        /// failure before any authentication leaves Local.
        /// </summary>
        private static string TryChangePassword(SsoLogin.LoginForm dialog, out string errMsg)
        {
            IUser user = dialog.GetCurrentUser();
            string ssoEmail = dialog.GetUsername();
            string password = dialog.GetPassword();
            string result;
            string newPassword = dialog.GetNewPassword();
            ManagerProxy.getInstance().PropertiesManager.setResourceForNation(string.Empty, Strings.StringTable.Get(-1170436389 ^ -1170440027), ((INorvatecUser)user).Username);

            bool succeeded = false;
            codeAuthType = AuthType.Local;
            // Only cloud-enabled users are subject to the failed-attempts limit here; the expiry
            // and age checks of TryLogin are not run, so an expired password can still be changed.
            if (!DradeViaExtensionMethod.IsNoCloud(user) && !CheckLoginAttempts(user, out string attemptsMsg))
            {
                errMsg = attemptsMsg;
                return null;
            }
            if (!string.IsNullOrWhiteSpace(ssoEmail) || DradeViaExtensionMethod.IsNoCloud(user))
            {
                succeeded = Authenticate(user, ssoEmail, ((INorvatecUser)user).Username, password, out codeAuthType, out errMsg);
                result = succeeded ? password : null;
                if (codeAuthType.Equals(AuthType.Cloud) && !succeeded)
                {
                    result = CheckWithSsoAccount(ref errMsg);
                }
            }
            else
            {
                errMsg = string.Empty;
                result = CheckWithSsoAccount(ref errMsg);
            }

            if (result != null)
            {
                // The email is read again from the dialog, after CheckWithSsoAccount may have
                // called UpdateSelectedUser. A Local result passes an empty email, so
                // ChangePassword takes the local path.
                string cloudEmail = codeAuthType.Equals(AuthType.Cloud) ? dialog.GetUsername() : string.Empty;
                succeeded = ChangePassword(user, cloudEmail, ((INorvatecUser)user).Username, password, newPassword, out errMsg);
                result = succeeded ? newPassword : null;
            }
            return result;

            // Like LoginWithSsoAccount, but with no signup offer. When no account is found, the
            // local check runs only if the server answered; when the server was unreachable, only
            // a message is set and the result is null.
            string CheckWithSsoAccount(ref string message)
            {
                string checkResult = null;
                string ssoUsername = FindSsoUsername(user, ssoEmail, out FailType failure);
                if (!string.IsNullOrWhiteSpace(ssoUsername) && !ssoUsername.Equals(ssoEmail))
                {
                    dialog.UpdateSelectedUser();
                    succeeded = Authenticate(user, ssoUsername, ((INorvatecUser)user).Username, password, out codeAuthType, out message);
                    checkResult = succeeded ? password : null;
                    if (codeAuthType.Equals(AuthType.Cloud) && !succeeded)
                    {
                        message = message + Environment.NewLine + Environment.NewLine + Strings.StringTable.Get(-1249696286 ^ 1514632422 ^ -272335216);
                    }
                }
                else if (string.IsNullOrWhiteSpace(ssoUsername))
                {
                    if (failure.Equals(FailType.UserNotFound))
                    {
                        succeeded = Authenticate(user, string.Empty, ((INorvatecUser)user).Username, password, out codeAuthType, out message);
                        checkResult = succeeded ? password : null;
                    }
                    else
                    {
                        // The same message that TryResetPassword shows when the server is
                        // unreachable.
                        message = Strings.StringTable.Get(-1327342088 ^ -1327347656);
                    }
                }
                return checkResult;
            }
        }

        /// <summary>
        /// Refuses the reset for users of Tipo 0 and for no-cloud users, then looks up the SSO
        /// account and, if one exists, runs ResetPassword with the server's username as the email.
        /// It returns an empty string for the refusals and a failed lookup, and null when the reset
        /// itself fails.
        /// </summary>
        private string TryResetPassword(SsoLogin.LoginForm dialog, out string errMsg)
        {
            string result = string.Empty;
            IUser user = dialog.GetCurrentUser();
            string ssoEmail = dialog.GetUsername();
            ManagerProxy.getInstance().PropertiesManager.setResourceForNation(string.Empty, Strings.StringTable.Get(-1441706894 ^ -1441709556), ((INorvatecUser)user).Username);

            if (user.Tipo.Equals((Eu.Teltaza.MilleCommons.Beans.TipoUtente)0))
            {
                errMsg = Strings.StringTable.Get(-1712801639 ^ -756643886 ^ 1259219237);
            }
            else if (DradeViaExtensionMethod.IsNoCloud(user))
            {
                errMsg = Strings.StringTable.Get(1547309869 ^ 1547306015);
            }
            else
            {
                string ssoUsername = FindSsoUsername(user, ssoEmail, out FailType failure);
                if (string.IsNullOrWhiteSpace(ssoUsername))
                {
                    // A blank username gets one message when the server could not be reached and
                    // another when it answered without an account.
                    errMsg = failure.Equals(FailType.ServerUnreachable) ? Strings.StringTable.Get(-1327342088 ^ -1327347656) : Strings.StringTable.Get(~-2047271381 ^ 2047276774);
                }
                else
                {
                    result = ResetPassword(user, ssoUsername, out errMsg);
                }
            }
            return result;
        }

        #endregion

        #region Authentication

        /// <summary>
        /// Cloud is tried only when an email is given and the user is not marked no-cloud. If the
        /// server cannot be reached, the failure is logged and the local hash decides, with
        /// authType Local. For example, with the service down, CloudLogin sets reachable false and
        /// CheckLocalPassword gives the result. A cloud rejection from a reachable server is final.
        /// </summary>
        private static bool Authenticate(IUser user, string ssoEmail, string username, string password, out AuthType authType, out string errMsg)
        {
            if (string.IsNullOrWhiteSpace(ssoEmail) || DradeViaExtensionMethod.IsNoCloud(user))
            {
                authType = AuthType.Local;
                return LocalLogin(user, ssoEmail, password, out errMsg);
            }

            bool authenticated = CloudLogin(user, ssoEmail, password, out bool reachable, out errMsg);
            if (reachable)
            {
                authType = AuthType.Cloud;
                return authenticated;
            }

            LogHelper.LogError(Strings.StringTable.Get(-693299346 ^ -693301390), null, "");
            authType = AuthType.Local;
            return LocalLogin(user, ssoEmail, password, out errMsg);
        }

        /// <summary>
        /// CheckLocalPassword also records the attempt through SaveAuthType, so every local check
        /// updates the counters and the audit log.
        /// </summary>
        private static bool LocalLogin(IUser user, string ssoEmail, string password, out string errMsg)
        {
            bool authenticated = CheckLocalPassword(user, ssoEmail, password);
            if (authenticated)
            {
                errMsg = string.Empty;
                LogHelper.LogInfo(Strings.StringTable.Get(-117299717 ^ -117293749), null, "");
                return authenticated;
            }

            errMsg = Strings.StringTable.Get(unchecked(1648087402 - 137963825) ^ 1510125769);
            LogHelper.LogError(Strings.StringTable.Get(1572897824 ^ -2141838878 ^ -577323824), null, "");
            return authenticated;
        }

        /// <summary>
        /// On a token, both tokens go into the static fields, and the email and local hash are
        /// stored so a later offline login accepts the same password. The result is true exactly
        /// when a token came back.
        /// </summary>
        private static bool CloudLogin(IUser user, string ssoEmail, string password, out bool reachable, out string errMsg)
        {
            string refresh;
            string token = FetchCloudToken(user, ssoEmail, password, out reachable, out refresh, out errMsg);
            if (!string.IsNullOrWhiteSpace(token))
            {
                accessToken = token;
                refreshToken = refresh;
                StoreCredentials(user, ssoEmail, ((INorvatecUser)user).Username, password);
                LogHelper.LogInfo(Strings.StringTable.Get(-1735266678 << 5 ^ 306038800), null, "");
            }
            else
            {
                LogHelper.LogError(Strings.StringTable.Get(-1546837151 ^ -1546831121), null, "");
            }
            return !string.IsNullOrWhiteSpace(token);
        }

        /// <summary>
        /// Unlike Authenticate, there is no local fallback when the cloud is unreachable: a message
        /// box is shown and false is returned. errMsg keeps whatever PromptCloudPasswordChange set.
        /// </summary>
        private static bool ChangePassword(IUser user, string ssoEmail, string username, string oldPassword, string newPassword, out string errMsg)
        {
            if (string.IsNullOrWhiteSpace(ssoEmail) || DradeViaExtensionMethod.IsNoCloud(user))
            {
                return ChangeLocalPassword(user, ssoEmail, username, oldPassword, newPassword, out errMsg);
            }

            bool changed = ChangeCloudPassword(user, ssoEmail, oldPassword, newPassword, out bool reachable, out errMsg);
            if (reachable)
            {
                return changed;
            }

            MessageBox.Show(Strings.StringTable.Get(884338704 >> 1 ^ 442166728), Strings.StringTable.Get(-417603197 ^ -417599681));
            LogHelper.LogError(Strings.StringTable.Get(-1401545328 >> 1 ^ -700770558), null, "");
            return false;
        }

        /// <summary>
        /// SaveLocalPassword catches its own errors and returns false, so the catch here handles
        /// errors from the logging call. When the exception has no inner exception, the message
        /// ends with two empty lines.
        /// </summary>
        private static bool ChangeLocalPassword(IUser user, string ssoEmail, string username, string oldPassword, string newPassword, out string errMsg)
        {
            try
            {
                if (!SaveLocalPassword(user, newPassword))
                {
                    errMsg = Strings.StringTable.Get(1527595652 >> 2 ^ 381897439);
                    return false;
                }
                errMsg = string.Empty;
                LogHelper.LogInfo(Strings.StringTable.Get(-2142949464 ^ -2142947948), null, "");
                return true;
            }
            catch (Exception exc)
            {
                errMsg = Strings.StringTable.Get(1527595652 >> 2 ^ 381897439) + Environment.NewLine + Environment.NewLine + exc.InnerException?.Message;
                return false;
            }
        }

        /// <summary>
        /// After a verified cloud change, the new password's hash is stored locally as well, so the
        /// local fallback keeps matching the cloud password.
        /// </summary>
        private static bool ChangeCloudPassword(IUser user, string ssoEmail, string oldPassword, string newPassword, out bool reachable, out string errMsg)
        {
            bool changed = PromptCloudPasswordChange(user, ssoEmail, oldPassword, newPassword, out reachable, out errMsg);
            if (changed)
            {
                StoreCredentials(user, ssoEmail, ((INorvatecUser)user).Username, newPassword);
                LogHelper.LogInfo(Strings.StringTable.Get(726927276 ^ 726932766), null, "");
            }
            return changed;
        }

        #endregion

        #region SSO account helpers

        /// <summary>
        /// Reads the SSO email from one user option key and, if that is blank, from a second key.
        /// If both are blank, that blank value is written under a third key, and the blank email is
        /// returned.
        /// </summary>
        public static string GetSsoEmailFromLocal(IUser selectedUser)
        {
            string email = GetLocalSsoEmail(selectedUser.IdMw, Strings.StringTable.Get(-117299717 ^ -117293303));
            if (string.IsNullOrWhiteSpace(email))
            {
                email = GetLocalSsoEmail(selectedUser.IdMw, Strings.StringTable.Get(981799890 ^ 981797110));
                if (string.IsNullOrWhiteSpace(email))
                {
                    SetUserOption(selectedUser.IdMw, email, Strings.StringTable.Get(unchecked(1324597368 - -517528612) ^ 1842120702));
                }
            }
            return email;
        }

        private static void SaveSsoUsername(IUser user, string ssoUsername)
        {
            SetUserOption(user.IdMw, ssoUsername, Strings.StringTable.Get(49592152 ^ 49589306));
        }

        /// <summary>
        /// Saves the email under a user option key and then the password hash. Any result from
        /// SaveLocalPassword, including false, is ignored here.
        /// </summary>
        private static void StoreCredentials(IUser user, string ssoEmail, string username, string password)
        {
            SetUserOption(user.IdMw, ssoEmail, Strings.StringTable.Get(852544531 ^ 852547441));
            SaveLocalPassword(user, password);
        }

        /// <summary>
        /// Looks up the SSO account by the user's CodiceFiscale and returns its username, or an
        /// empty string. Any result that differs from the typed email is saved as a user option,
        /// even a blank one. failure is NoError when found, UserNotFound when blank, and
        /// ServerUnreachable for any exception. That includes database errors from the save, which
        /// also leave the username blank.
        /// </summary>
        internal static string FindSsoUsername(IUser user, string ssoEmail, out FailType failure)
        {
            failure = FailType.NoError;
            string ssoUsername = string.Empty;
            try
            {
                using (SSOAccountManager ssoManager = new SSOAccountManager(user.IdMw.IdStr))
                {
                    ssoUsername = ssoManager.GetUserAccount(((INorvatecUser)user).CodiceFiscale, WebProxy)?.Username ?? string.Empty;
                    if (!ssoUsername.Equals(ssoEmail))
                    {
                        SaveSsoUsername(user, ssoUsername);
                    }
                    if (string.IsNullOrWhiteSpace(ssoUsername))
                    {
                        failure = FailType.UserNotFound;
                    }
                }
            }
            catch (Exception exc)
            {
                failure = FailType.ServerUnreachable;
                LogHelper.LogError(Strings.StringTable.Get(-835547913 ^ -835544709), exc, "");
            }
            return ssoUsername;
        }

        /// <summary>
        /// Exceptions are passed on, so Login fails if the user list cannot be loaded; the adapter
        /// is disposed only after a successful read.
        /// </summary>
        internal static List<IUser> LoadUsers()
        {
            List<IUser> users;
            try
            {
                MilleBridge.Adapter.UserAdapter adapter = new MilleBridge.Adapter.UserAdapter(ConnectionParams);
                users = adapter.GetList();
                ((MilleBridge.Adapter.Abstract.AbstractAdapter)adapter).Dispose();
            }
            catch (Exception exc)
            {
                throw exc;
            }
            return users;
        }

        /// <summary>
        /// Returns the value of the first option row for this user and key, or an empty string when
        /// there are none.
        /// </summary>
        internal static string GetLocalSsoEmail(IIdMw idMw, string optionKey)
        {
            using (MilleDbStorage storage = new MilleDbStorage(ConnectionParams))
            {
                var options = storage.GetGenericUserOpzioni(idMw.IdStr, optionKey);
                if (options.Count > 0)
                {
                    return options[0].valore;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns whatever count SetUserOpzioni_WithRes reports; no caller in this class reads it.
        /// </summary>
        internal static int SetUserOption(IIdMw idMw, string value, string optionKey)
        {
            using (MilleDbStorage storage = new MilleDbStorage(ConnectionParams))
            {
                return storage.SetUserOpzioni_WithRes(idMw.IdStr, value, optionKey);
            }
        }

        /// <summary>
        /// An error inside the password check counts as a wrong password but is still recorded. If
        /// recording the attempt throws, the outer catch returns false, so a failed audit write
        /// rejects even the right password.
        /// </summary>
        internal static bool CheckLocalPassword(IUser user, string ssoEmail, string password)
        {
            try
            {
                bool valid = false;
                try
                {
                    valid = DAO.MillepatPorting.ControllaPassword(user, password);
                }
                catch (Exception)
                {
                }
                SaveAuthType(user, AuthType.Local, valid, ssoEmail);
                return valid;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Asks the SSO service for tokens. An exception whose inner message contains a known
        /// fragment counts as wrong credentials, with reachable left true. Any other exception sets
        /// reachable false and passes the raw message on. The attempt is recorded only when the
        /// server answered. A failure to record a success propagates to the caller, while a failure
        /// to record a rejection is ignored.
        /// </summary>
        internal static string FetchCloudToken(IUser user, string ssoEmail, string password, out bool reachable, out string refresh, out string errMsg)
        {
            reachable = true;
            errMsg = string.Empty;
            string token = null;
            refresh = null;
            try
            {
                using (SSOAccountManager ssoManager = new SSOAccountManager(user.IdMw.IdStr))
                {
                    token = ssoManager.GetAccessTokenByUserAndPwd(ssoEmail, password, (SSOAccountManager.CachingMode)2, out refresh);
                }
            }
            catch (Exception exc)
            {
                bool? wrongCredentials = exc.InnerException?.Message?.Contains(Strings.StringTable.Get(791907700 ^ 791909900));
                if (wrongCredentials.GetValueOrDefault())
                {
                    errMsg = Strings.StringTable.Get(884338704 >> 1 ^ 442163448);
                }
                else
                {
                    reachable = false;
                    errMsg = exc.InnerException?.Message ?? exc.Message;
                }
                LogHelper.LogError(exc.Message, exc, "");
            }

            if (!string.IsNullOrWhiteSpace(token))
            {
                SaveAuthType(user, AuthType.Cloud, true, ssoEmail);
            }
            else if (reachable)
            {
                try
                {
                    SaveAuthType(user, AuthType.Cloud, false, ssoEmail);
                }
                catch (Exception)
                {
                }
            }
            return token;
        }

        /// <summary>
        /// Hashes the password with MD5 after uppercasing it, so passwords that differ only in
        /// letter case give the same hash. Each byte is formatted with a format string from the
        /// table. When the result differs from the stored Password, ignoring case, a SQL statement
        /// with the hash, four timestamps and the username is run, and an account-created audit row
        /// follows. It returns true when nothing had to change or the write succeeded, and false on
        /// any exception.
        /// </summary>
        internal static bool SaveLocalPassword(IUser user, string password)
        {
            try
            {
                using (MD5 md5 = MD5.Create())
                {
                    byte[] hash = md5.ComputeHash(Encoding.Default.GetBytes(password.ToUpperInvariant()));
                    StringBuilder hashText = new StringBuilder();
                    for (int i = 0; i < hash.Length; i++)
                    {
                        hashText.Append(hash[i].ToString(Strings.StringTable.Get(~-2047271381 ^ 2047277602)));
                    }

                    if (hashText.ToString().ToUpperInvariant() != ((INorvatecUser)user).Password.ToUpperInvariant())
                    {
                        using (MilleDbStorage storage = new MilleDbStorage(ConnectionParams))
                        {
                            string sql = Strings.StringTable.Get(~-1001311225 ^ 1001312262) + QuoteSql(hashText.ToString().ToUpperInvariant())
                                + Strings.StringTable.Get(~1135785946 ^ -1135782893) + QuoteSql(DateTime.Now.ToString(Strings.StringTable.Get(-1077549589 ^ -1077544597)))
                                + Strings.StringTable.Get(1128451407 << 3 ^ 437679810) + QuoteSql(DateTime.Now.ToString(Strings.StringTable.Get(~1258271450 ^ -1258270299)))
                                + Strings.StringTable.Get(-550985589 ^ -550978477) + QuoteSql(DateTime.Now.ToString(Strings.StringTable.Get(82464494 >> 6 ^ 1291707)))
                                + Strings.StringTable.Get(~-2047271381 ^ 2047278370) + QuoteSql(DateTime.Now.ToString(Strings.StringTable.Get(585719890 ^ 585727186)))
                                + Strings.StringTable.Get(unchecked(-(-1286751546)) ^ 1286756396) + QuoteSql(((INorvatecUser)user).Username);
                            storage.SqlExecute(sql);
                        }
                        LogAccountCreated(user);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sends a verification mail, asks for the emailed code in an input box and calls ChangePwd
        /// with it. Two known errors reprompt with an explanation, and the second also resends the
        /// mail. A third shows a message and stops without a change. A blank entry counts as
        /// cancelled. Any other error, including from the first mail, reaches the outer catch and
        /// reports reachable false, which ChangePassword treats as an unreachable server.
        /// </summary>
        internal static bool PromptCloudPasswordChange(IUser user, string ssoEmail, string oldPassword, string newPassword, out bool reachable, out string errMsg)
        {
            bool changed = false;
            reachable = true;
            string separator = Environment.NewLine + Environment.NewLine + Strings.StringTable.Get(-1573262901 << 6 ^ -1904578664) + Environment.NewLine + Environment.NewLine;
            string intro = Strings.StringTable.Get(115554654 << 1 ^ 231108390) + Environment.NewLine + Strings.StringTable.Get(1135930725 ^ 1135932265) + ssoEmail + Strings.StringTable.Get(-482969477 >> 2 ^ -120742868) + Environment.NewLine + Environment.NewLine;
            string prompt = Strings.StringTable.Get(-1131041311 ^ -1131039793);
            try
            {
                using (SSOAccountManager ssoManager = new SSOAccountManager(user.IdMw.IdStr))
                {
                    ssoManager.SendVerifyMail(ssoEmail, WebProxy);
                    string code = string.Empty;
                    string retryMessage = string.Empty;
                    bool cancelled = false;
                    bool retry = false;
                    do
                    {
                        // The first prompt is intro plus prompt; after a known error it is that
                        // error's retry message plus prompt, and the invalid-code case puts the
                        // intro back after the separator.
                        string message = retry ? retryMessage + prompt : intro + prompt;
                        retry = false;
                        try
                        {
                            code = TopMostMessageBox.ShowInputBox(message, Strings.StringTable.Get(unchecked(-1217253370 + -1099913405) ^ 1977796925), MessageBoxButtons.OKCancel, "", "", -1, true, "", false).Trim();
                            if (!string.IsNullOrWhiteSpace(code))
                            {
                                ssoManager.ChangePwd(ssoEmail, newPassword, code, WebProxy);
                                changed = true;
                            }
                            else
                            {
                                cancelled = true;
                            }
                        }
                        catch (Exception exc)
                        {
                            if (exc.Message?.Contains(Strings.StringTable.Get(-1717717215 ^ -1717721575)) ?? false)
                            {
                                retryMessage = Strings.StringTable.Get(unchecked(1245081471 - 262556891) ^ 982531112) + separator + intro;
                                retry = true;
                            }
                            else if (exc.Message?.Contains(Strings.StringTable.Get(unchecked(-(-1498437627)) ^ 1498433141)) ?? false)
                            {
                                ssoManager.SendVerifyMail(ssoEmail, WebProxy);
                                retryMessage = Strings.StringTable.Get(1487519515 << 6 ^ 711972892) + separator;
                                retry = true;
                            }
                            else if (exc.Message?.Contains(Strings.StringTable.Get(1337025065 ^ 1337028701)) ?? false)
                            {
                                MessageBox.Show(Strings.StringTable.Get(1959614833 << 4 ^ 1289061860) + Environment.NewLine + Environment.NewLine + Strings.StringTable.Get(1316258139 >> 6 ^ 20562317), Strings.StringTable.Get(unchecked(1603767612 - -669359464) ^ -2021841896));
                                // Ends the loop with changed false and cancelled false, so errMsg
                                // stays empty and the caller shows nothing further.
                                retry = false;
                            }
                            else
                            {
                                throw exc;
                            }
                        }
                    }
                    while (retry);

                    errMsg = string.Empty;
                    if (cancelled)
                    {
                        errMsg = Strings.StringTable.Get(-156993268 ^ -156997964);
                    }
                    return changed;
                }
            }
            catch (Exception exc)
            {
                reachable = false;
                LogHelper.LogError(Strings.StringTable.Get(unchecked(-1948096820 + -1460162958) ^ 886702258), exc, "");
                errMsg = Strings.StringTable.Get(1128451407 << 3 ^ 437678086) + Environment.NewLine + Environment.NewLine + Strings.StringTable.Get(1786473255 ^ 1786465057);
                return false;
            }
        }

        /// <summary>
        /// Verifies the email with a code sent by mail, then creates the SSO account from the
        /// user's name, surname, CodiceFiscale and the chosen password. registered is reset after
        /// the code check, so only a successful CreateUserAccount returns true. Cancelling the code
        /// prompt returns false. One known creation error shows a message; any other error shows a
        /// box with its text and is logged.
        /// </summary>
        internal static bool RegisterSsoAccount(IUser user, string ssoEmail, string password)
        {
            bool registered = false;
            string separator = Environment.NewLine + Environment.NewLine + Strings.StringTable.Get(~-1001311225 ^ 1001313952) + Environment.NewLine + Environment.NewLine;
            string intro = Strings.StringTable.Get(-1735266678 << 5 ^ 306040026) + Environment.NewLine + Strings.StringTable.Get(1883516724 << 6 ^ 285987596) + ssoEmail + Strings.StringTable.Get(-1766166409 ^ -1766165947) + Environment.NewLine + Environment.NewLine;
            string prompt = Strings.StringTable.Get(-1539789403 ^ -1539787893);
            try
            {
                using (SSOAccountManager ssoManager = new SSOAccountManager(user.IdMw.IdStr))
                {
                    ssoManager.SendVerifyMail(ssoEmail, WebProxy);
                    string code = string.Empty;
                    string retryMessage = string.Empty;
                    bool cancelled = false;
                    bool retry = false;
                    do
                    {
                        // The prompt is built the same way as in PromptCloudPasswordChange: intro
                        // on the first pass, retry text afterwards.
                        string message = retry ? retryMessage + prompt : intro + prompt;
                        retry = false;
                        try
                        {
                            code = TopMostMessageBox.ShowInputBox(message, Strings.StringTable.Get(-693299346 ^ -693303014), MessageBoxButtons.OKCancel, "", "", -1, true, "", false).Trim();
                            if (!string.IsNullOrWhiteSpace(code))
                            {
                                ssoManager.CheckControlCode(ssoEmail, code, WebProxy);
                                registered = true;
                            }
                            else
                            {
                                cancelled = true;
                            }
                        }
                        catch (Exception exc)
                        {
                            if (exc.Message?.Contains(Strings.StringTable.Get(-482969477 >> 2 ^ -120746202)) ?? false)
                            {
                                retryMessage = Strings.StringTable.Get(1487519515 << 6 ^ 711972940) + separator + intro;
                                retry = true;
                            }
                            else if (exc.Message?.Contains(Strings.StringTable.Get(-1441706894 ^ -1441702404)) ?? false)
                            {
                                ssoManager.SendVerifyMail(ssoEmail, WebProxy);
                                retryMessage = Strings.StringTable.Get(-344131698 ^ -344135342) + separator;
                                retry = true;
                            }
                            else
                            {
                                throw exc;
                            }
                        }
                    }
                    while (retry);

                    // Account creation runs only when the code was accepted; a cancelled prompt
                    // skips it and returns false.
                    if (!cancelled)
                    {
                        registered = false;
                        try
                        {
                            ssoManager.CreateUserAccount(((INorvatecUser)user).Nome, ((INorvatecUser)user).CodiceFiscale, ((INorvatecUser)user).Cognome, password, ssoEmail, WebProxy);
                            registered = true;
                        }
                        catch (Exception exc)
                        {
                            if (exc.Message?.Contains(Strings.StringTable.Get(unchecked(-172447224 - -1880080708) ^ 1707637048)) ?? false)
                            {
                                MessageBox.Show(Strings.StringTable.Get(726927276 ^ 726930776) + Environment.NewLine + Environment.NewLine + Strings.StringTable.Get(-1327342088 ^ -1327346064), Strings.StringTable.Get(unchecked(1603767612 - -669359464) ^ -2021841896));
                            }
                            else
                            {
                                throw exc;
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                registered = false;
                TopMostMessageBox.Show(Strings.StringTable.Get(-1249696286 ^ 1514632422 ^ -272338626) + Environment.NewLine + exc.Message, Strings.StringTable.Get(-1766059494 >> 3 ^ -220750793), MessageBoxButtons.OK);
                LogHelper.LogError(exc.Message, exc, "");
            }
            return registered;
        }

        /// <summary>
        /// Returns false both when no account exists for the CodiceFiscale and when the call fails;
        /// failures are only logged.
        /// </summary>
        internal static bool ExistsSsoAccount(IUser user)
        {
            try
            {
                using (SSOAccountManager ssoManager = new SSOAccountManager(user.IdMw.IdStr))
                {
                    return ssoManager.ExistAccountForCF(((INorvatecUser)user).CodiceFiscale, WebProxy);
                }
            }
            catch (Exception exc)
            {
                LogHelper.LogError(Strings.StringTable.Get(-1754400441 ^ 2136857552 ^ -399504989), exc, "");
                return false;
            }
        }

        #endregion

        #region Audit and policies

        /// <summary>
        /// Writes one audit row whose action, method and result are fixed strings, with empty
        /// detail and notes.
        /// </summary>
        internal static void LogAccountCreated(IUser user)
        {
            WriteAuditLog(user, Strings.StringTable.Get(524261148 ^ 524269492), Strings.StringTable.Get(178960983 ^ 178952937), Strings.StringTable.Get(473080947 ^ 473072805), null, null);
        }

        /// <summary>
        /// Records one check. On success, three timestamps are written for the username and a
        /// success audit row follows. On failure, the stored failed count is read, treating a
        /// missing or non-numeric value as 0, and written back plus one; for a count of 2, both the
        /// row and the audit detail get 3. Three settings then decide whether mail goes to an admin
        /// address and to the user. Any error is logged and rethrown.
        /// </summary>
        internal static void SaveAuthType(IUser user, AuthType authType, bool succeeded, string ssoEmail)
        {
            try
            {
                string authName = authType.Equals(AuthType.Cloud) ? Strings.StringTable.Get(~1135785946 ^ -1135777585) : Strings.StringTable.Get(329880689 << 4 ^ 983132108);
                using (MilleDbStorage storage = new MilleDbStorage(ConnectionParams))
                {
                    if (succeeded)
                    {
                        string sql = string.Concat(new string[]
                        {
                            Strings.StringTable.Get(-156993268 ^ -157001716), QuoteSql(DateTime.Now.ToString(Strings.StringTable.Get(unchecked(-(-1609928963)) ^ 1609928067))),
                            Strings.StringTable.Get(-373320517 ^ -373323677), QuoteSql(DateTime.Now.ToString(Strings.StringTable.Get(-835547913 ^ -835547017))),
                            Strings.StringTable.Get(1366858999 << 3 ^ -1950024882), QuoteSql(DateTime.Now.ToString(Strings.StringTable.Get(992269641 ^ 992266697))),
                            Strings.StringTable.Get(unchecked(679058618 - 454398858) ^ 224667748), QuoteSql(((INorvatecUser)user).Username)
                        });
                        storage.SqlExecute(sql);
                        WriteAuditLog(user, Strings.StringTable.Get(1071770481 >> 4 ^ 66993695), authName, Strings.StringTable.Get(-835547913 ^ -835539935), null, null);
                    }
                    else
                    {
                        int failedAttempts;
                        int.TryParse(storage.ScalarExecute(string.Concat(Strings.StringTable.Get(-1546837151 ^ -1546845667), QuoteSql(((INorvatecUser)user).Username)))?.ToString(), out failedAttempts);
                        string sql = string.Concat(new string[]
                        {
                            Strings.StringTable.Get(981799890 ^ 981807616), string.Format(Strings.StringTable.Get(-1249696286 ^ 1514632422 ^ -272338700), failedAttempts + 1),
                            Strings.StringTable.Get(-1766059494 >> 3 ^ -220750181), QuoteSql(DateTime.Now.ToString(Strings.StringTable.Get(unchecked(1308923338 + 1420246214) ^ -1565798896))),
                            Strings.StringTable.Get(unchecked(157626739 + -701624115) ^ -543990090), QuoteSql(DateTime.Now.ToString(Strings.StringTable.Get(-156993268 ^ -156998260))),
                            Strings.StringTable.Get(-1754400441 ^ 2136857552 ^ -399506493), QuoteSql(((INorvatecUser)user).Username)
                        });
                        storage.SqlExecute(sql);
                        WriteAuditLog(user, Strings.StringTable.Get(unchecked(1308923338 + 1420246214) ^ -1565789640), authName, Strings.StringTable.Get(-1445635311 ^ -1445627639), string.Format(Strings.StringTable.Get(1302591580 ^ 1302583874), failedAttempts + 1), Strings.StringTable.Get(-382415095 ^ -382407357));

                        // Each flag is on only when the stored setting equals a fixed string
                        // exactly; a missing setting reads as null and leaves the flag off.
                        bool notifyAdmin = Strings.StringTable.Get(1487519515 << 6 ^ 711976470).Equals(storage.ScalarExecute(Strings.StringTable.Get(1250444954 ^ 1250452672))?.ToString());
                        bool notifyUser = Strings.StringTable.Get(~-1478628048 ^ 1478636057).Equals(storage.ScalarExecute(Strings.StringTable.Get(-72668341 ^ -72676945))?.ToString());
                        string adminEmail = storage.ScalarExecute(Strings.StringTable.Get(-1077549589 ^ -1077557605))?.ToString();
                        if (notifyAdmin && !string.IsNullOrWhiteSpace(adminEmail))
                        {
                            SendFailedLoginMail(user, adminEmail);
                        }
                        if (notifyUser)
                        {
                            // The user is notified at the SSO email when one is given and the user
                            // is cloud-enabled, otherwise at the Email field; with neither, no
                            // mail goes to the user.
                            if (!string.IsNullOrWhiteSpace(ssoEmail) && !DradeViaExtensionMethod.IsNoCloud(user))
                            {
                                SendFailedLoginMail(user, ssoEmail);
                            }
                            else if (!string.IsNullOrWhiteSpace(((INorvatecUser)user).Email))
                            {
                                SendFailedLoginMail(user, ((INorvatecUser)user).Email);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                LogHelper.LogError(exc.Message, exc, "");
                throw exc;
            }
        }

        /// <summary>
        /// Inserts one audit row built from fixed fragments plus the user's id, names,
        /// CodiceFiscale, result, station, machine name, auth method, detail, notes and action.
        /// Each value goes through QuoteSql. A null detail or notes yields just QuoteSql's two
        /// wrapper strings. Errors are logged and rethrown to the caller.
        /// </summary>
        internal static void WriteAuditLog(IUser user, string action, string authMethod, string result, string detail, string notes)
        {
            try
            {
                using (MilleDbStorage storage = new MilleDbStorage(ConnectionParams))
                {
                    string station = (string)ManagerProxy.getInstance().PropertiesManager.getResourceForNation(Strings.StringTable.Get(-172447224 - -1880080708 ^ 1707624610), Strings.StringTable.Get(-(1506925148) ^ -1506934364));
                    string machine = Environment.MachineName;
                    string sql = Strings.StringTable.Get(unchecked(-434132232 - 1090853790) ^ -1524978822) + QuoteSql(user.IdMw.IdStr)
                        + Strings.StringTable.Get(-1580676529 ^ -1580667127) + QuoteSql(((INorvatecUser)user).Cognome)
                        + Strings.StringTable.Get(1348805637 ^ 1348796739) + QuoteSql(((INorvatecUser)user).Nome)
                        + Strings.StringTable.Get(621855120 ^ 621864150) + QuoteSql(((INorvatecUser)user).CodiceFiscale)
                        + Strings.StringTable.Get(-1445635311 ^ -1445626281) + QuoteSql(result)
                        + Strings.StringTable.Get(-1589235811 ^ -1589245221) + QuoteSql(station)
                        + Strings.StringTable.Get(-1077549589 ^ -1077559123) + QuoteSql(machine)
                        + Strings.StringTable.Get(-1131610860 ^ -1131620270) + QuoteSql(authMethod)
                        + Strings.StringTable.Get(~78748715 ^ -78756206) + QuoteSql(detail)
                        + Strings.StringTable.Get(726927276 ^ 726934250) + QuoteSql(notes)
                        + Strings.StringTable.Get(-1254840934 ^ -1254850340) + QuoteSql(action)
                        + Strings.StringTable.Get(2043768067 >> 1 ^ 1021875151);
                    storage.SqlExecute(sql);
                }
            }
            catch (Exception exc)
            {
                LogHelper.LogError(exc.Message, exc, "");
                throw exc;
            }
        }

        /// <summary>
        /// Applies only to cloud-enabled users; users marked no-cloud always pass. Failed attempts,
        /// expiry and age are checked in that order, and the first failing check's message becomes
        /// errMsg. Each message, even null, is joined into warnings with a line break, so three
        /// passing checks with no messages still leave three line breaks.
        /// </summary>
        private static bool CheckAccountPolicies(IUser user, out string errMsg, out string warnings)
        {
            errMsg = string.Empty;
            warnings = string.Empty;
            if (!DradeViaExtensionMethod.IsNoCloud(user))
            {
                string attemptsMsg;
                if (!CheckLoginAttempts(user, out attemptsMsg))
                {
                    errMsg = attemptsMsg;
                    return false;
                }
                warnings = string.Join(Environment.NewLine, new string[] { warnings, attemptsMsg });

                string expiryMsg;
                if (!CheckPasswordExpiry(user, out expiryMsg))
                {
                    errMsg = expiryMsg;
                    return false;
                }
                warnings = string.Join(Environment.NewLine, new string[] { warnings, expiryMsg });

                string ageMsg;
                if (!CheckPasswordAgeLimit(user, out ageMsg))
                {
                    errMsg = ageMsg;
                    return false;
                }
                warnings = string.Join(Environment.NewLine, new string[] { warnings, ageMsg });
            }
            return true;
        }

        /// <summary>
        /// Applies only when a setting equals a fixed value and the maximum parses as a positive
        /// number. For a maximum of 5: 3 stored failures allow the login with a warning, 4 allow it
        /// silently, and 5 or more block it. With a maximum of 1 or 2 no warning is possible, since
        /// the warning needs a positive count equal to the maximum minus 2. Database errors are
        /// logged and leave the login allowed.
        /// </summary>
        internal static bool CheckLoginAttempts(IUser user, out string message)
        {
            message = null;
            bool allowed = true;
            try
            {
                using (MilleDbStorage storage = new MilleDbStorage(ConnectionParams))
                {
                    if (storage.ScalarExecute(Strings.StringTable.Get(-2035597856 ^ -2035607372))?.ToString() == Strings.StringTable.Get(unchecked(-(1506925148)) ^ -1506933390))
                    {
                        if (int.TryParse(storage.ScalarExecute(Strings.StringTable.Get(-1264133244 ^ -1264124312))?.ToString(), out int maxAttempts) && maxAttempts > 0)
                        {
                            int attempts;
                            int.TryParse(storage.ScalarExecute(Strings.StringTable.Get(-1712801639 ^ -756643886 ^ 1259216439) + QuoteSql(((INorvatecUser)user).Username))?.ToString(), out attempts);
                            if (attempts > 0 && attempts == maxAttempts - 2)
                            {
                                allowed = true;
                                message = Strings.StringTable.Get(-2142949464 ^ -2142959148);
                            }
                            else if (attempts >= maxAttempts)
                            {
                                allowed = false;
                                message = Strings.StringTable.Get(~1258271450 ^ -1258263927);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                LogHelper.LogError(exc.Message, exc, "");
            }
            return allowed;
        }

        /// <summary>
        /// Applies when a maximum age in days is set and positive. A password changed 100 days ago
        /// with a limit of 90 is expired, and exactly 90 days also counts. A missing or null change
        /// date makes the cast throw, which is logged and treated as valid.
        /// </summary>
        internal static bool CheckPasswordExpiry(IUser user, out string message)
        {
            message = null;
            bool valid = true;
            try
            {
                using (MilleDbStorage storage = new MilleDbStorage(ConnectionParams))
                {
                    if (int.TryParse(storage.ScalarExecute(Strings.StringTable.Get(unchecked(-445657723 + 1205477799) ^ 759809864))?.ToString(), out int maxDays) && maxDays > 0)
                    {
                        DateTime lastChange = (DateTime)storage.ScalarExecute(Strings.StringTable.Get(-344474050 ^ -344484146) + QuoteSql(((INorvatecUser)user).Username));
                        if ((DateTime.Now - lastChange).TotalDays >= maxDays)
                        {
                            valid = false;
                            message = Strings.StringTable.Get(-1712801639 ^ -756643886 ^ 1259214343);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                LogHelper.LogError(exc.Message, exc, "");
            }
            return valid;
        }

        /// <summary>
        /// The same test as CheckPasswordExpiry with a fixed 180-day limit, applied even when no
        /// limit is set; a missing date is logged and treated as valid.
        /// </summary>
        internal static bool CheckPasswordAgeLimit(IUser user, out string message)
        {
            message = null;
            bool valid = true;
            try
            {
                using (MilleDbStorage storage = new MilleDbStorage(ConnectionParams))
                {
                    DateTime lastChange = (DateTime)storage.ScalarExecute(Strings.StringTable.Get(1366858999 << 3 ^ -1950036436) + QuoteSql(((INorvatecUser)user).Username));
                    if ((DateTime.Now - lastChange).TotalDays >= 180d)
                    {
                        valid = false;
                        message = Strings.StringTable.Get(-819332668 ^ -819343318);
                    }
                }
            }
            catch (Exception exc)
            {
                LogHelper.LogError(exc.Message, exc, "");
            }
            return valid;
        }

        #endregion

        #region Utilities

        private static void GetVersionInfo(out string version, out string buildDate, out string copyright)
        {
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(Strings.StringTable.Get(unchecked(1569169675 - -1674453734) ^ -1051334613));
            version = string.Format(Strings.StringTable.Get(329880689 << 4 ^ 983133414), info.FileMajorPart, info.FileMinorPart, info.FileBuildPart);
            DateTime date = new DateTime(2010, 1, 1);
            date = date.AddDays(info.FilePrivatePart);
            buildDate = date.ToString(Strings.StringTable.Get(-1737900408 ^ -1737911656));
            string copyrightFormat = Strings.StringTable.Get(-550985589 ^ -550990687);
            copyright = string.Format(copyrightFormat, DateTime.Now.Year, info.LegalCopyright);
        }

        /// <summary>
        /// Joins the formatted full name, the username between two separator strings, and a marker
        /// that is added only for inactive users.
        /// </summary>
        internal static string BuildUserDisplayName(IUser user)
        {
            string inactive = DradeViaExtensionMethod.IsInactive(user) ? Strings.StringTable.Get(172870128 ^ 172877242) : string.Empty;
            return MilleUtils.GetFormattedFullName(((INorvatecUser)user).Nome, ((INorvatecUser)user).Cognome, (MilleUtils.FullNameFormat)0) + Strings.StringTable.Get(unchecked(-1093623730 + -845311427) ^ -1938940189) + ((INorvatecUser)user).Username + Strings.StringTable.Get(-1445635311 ^ -1445626273) + inactive;
        }

        /// <summary>
        /// Wraps the value between two table strings after replacing each occurrence of one table
        /// string with another; a null value skips the replace, and only the two wrapper strings
        /// are returned.
        /// </summary>
        private static string QuoteSql(string value)
        {
            return Strings.StringTable.Get(1348805637 ^ 1348798589) + value?.Replace(Strings.StringTable.Get(-382415095 ^ -382409871), Strings.StringTable.Get(-693299346 ^ -693290224)) + Strings.StringTable.Get(619968137 >> 6 ^ 9692066);
        }

        /// <summary>
        /// Sends one notice to the recipient. Its text starts with the current time and ends with
        /// the user's display name, and the properties carry the user's CodiceFiscale and
        /// CodiceRegione. Errors are rethrown into SaveAuthType, which rethrows them as well.
        /// </summary>
        private static void SendFailedLoginMail(IUser user, string recipient)
        {
            try
            {
                Utility.SMTPEmail.MailProperties properties = new Utility.SMTPEmail.MailProperties()
                {
                    Practitioner = ((INorvatecUser)user).CodiceFiscale,
                    Country = ((INorvatecUser)user).CodiceRegione,
                    KeyValues = new Dictionary<string, string>()
                    {
                        { Strings.StringTable.Get(-1408602306 ^ -1408613448), Strings.StringTable.Get(unchecked(-434132232 - 1090853790) ^ -1524989648) }
                    }
                };
                MailManager.SendEmailSSL(string.Empty, recipient, Strings.StringTable.Get(unchecked(-172447224 - -1880080708) ^ 1707624400), string.Empty, DateTime.Now.ToString(Strings.StringTable.Get(unchecked(-(1698068398)) ^ -1698061170)) + Strings.StringTable.Get(-1401545328 >> 1 ^ -700767284) + BuildUserDisplayName(user), string.Empty, properties, WebProxy);
            }
            catch (Exception exc)
            {
                LogHelper.LogError(exc.Message, exc, "");
                throw exc;
            }
        }

        /// <summary>
        /// Only local checks (no email or a no-cloud user) enforce a minimum of 8 characters; a
        /// 7-character password fails and an 8-character one passes. Cloud passwords are not
        /// length-checked here.
        /// </summary>
        internal static bool ValidatePasswordLength(IUser user, string ssoEmail, string password, out string errMsg)
        {
            errMsg = string.Empty;
            if (string.IsNullOrWhiteSpace(ssoEmail) || DradeViaExtensionMethod.IsNoCloud(user))
            {
                if (password.Length < 8)
                {
                    errMsg = Strings.StringTable.Get(unchecked(1948764652 - 873123250) ^ 1075630402);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Shows an error box and returns false for a null, empty or whitespace value; otherwise
        /// returns true without a message.
        /// </summary>
        internal static bool ValidateNotEmpty(string value)
        {
            bool valid = false;
            if (string.IsNullOrWhiteSpace(value))
            {
                MessageBox.Show(Strings.StringTable.Get(unchecked(-434132232 - 1090853790) ^ -1524981070), Strings.StringTable.Get(82464494 >> 6 ^ 1279773), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                valid = true;
            }
            return valid;
        }

        /// <summary>
        /// Checks run in a fixed order, and only the first failure is shown: same as the old
        /// password (unless allowed), length, confirmation mismatch, then any blank field. A blank
        /// new password that equals a blank old one therefore hits the first message, not the
        /// blank-field one.
        /// </summary>
        internal static bool ValidatePasswordChange(IUser user, string ssoEmail, bool allowSamePassword, string oldPassword, string newPassword, string confirmPassword)
        {
            bool valid = false;
            if (!allowSamePassword && newPassword.Equals(oldPassword))
            {
                MessageBox.Show(Strings.StringTable.Get(926793139 >> 3 ^ 115841526), Strings.StringTable.Get(-1264133244 ^ -1264126558), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                string lengthMsg;
                if (!ValidatePasswordLength(user, ssoEmail, newPassword, out lengthMsg))
                {
                    MessageBox.Show(lengthMsg, Strings.StringTable.Get(-1131610860 ^ -1131621582), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (!newPassword.Equals(confirmPassword))
                {
                    MessageBox.Show(Strings.StringTable.Get(585719890 ^ 585715426), Strings.StringTable.Get(-344474050 ^ -344485864), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (string.IsNullOrWhiteSpace(oldPassword) || string.IsNullOrWhiteSpace(newPassword) || string.IsNullOrWhiteSpace(confirmPassword))
                {
                    MessageBox.Show(Strings.StringTable.Get(473080947 ^ 473074481), Strings.StringTable.Get(1135930725 ^ 1135919939), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    valid = true;
                }
            }
            return valid;
        }

        #endregion
    }
}
