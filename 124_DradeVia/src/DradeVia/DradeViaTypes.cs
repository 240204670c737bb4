using System.Runtime.InteropServices;
using Beans;

namespace DradeVia
{
    /// <summary>The COM interface of DradeVia (ProgId "DradeVia"): the calls the host program makes.</summary>
    [ComVisible(true)]
    public interface IDradeVia
    {
        string Login();

        string Signup(IUser currentUser, out string errMsg);

        string ResetPassword(IUser currentUser, string ssoEmail, out string errMsg);
    }

    /// <summary>Where a user was authenticated: the host program's own users or the SSO cloud.</summary>
    public enum AuthType
    {
        Local,
        Cloud
    }

    /// <summary>Why the SSO account of a user could not be found.</summary>
    public enum FailType
    {
        NoError,
        UserNotFound,
        ServerUnreachable
    }

    /// <summary>The button a user chose in the login and credential dialogs.</summary>
    public enum SelectedAction
    {
        Abort,
        Login,
        Signup,
        ResetPassword,
        ChangePassword,
        ActivationCodes,
        HelpDesk
    }

    /// <summary>What the credentials dialog (App.Login.LoginForm) is opened for.</summary>
    public enum FormContext
    {
        /// <summary>Sign-up: the SSO e-mail and a new password.</summary>
        NewCredentials,
        /// <summary>Reset: the control code mailed to the SSO e-mail and a new password.</summary>
        ResetPassword
    }
}
