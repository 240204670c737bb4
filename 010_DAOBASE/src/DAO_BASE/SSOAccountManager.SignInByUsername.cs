using System;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;

namespace DAO_BASE
{
    public partial class SSOAccountManager
    {
        /// <summary>
        /// Sign-in of the tray client (086): asks (in front of owner) for the password of the given
        /// account user name, asking the name too when none is known, and gets the token with them;
        /// an empty entry gives null.
        /// </summary>
        public string GetAccessTokenInteractiveByUsername(ref string username, string codiceFiscale, IntPtr owner, CachingMode cachingMode, ref string refreshToken)
        {
            if (string.IsNullOrWhiteSpace(username))
                username = Elvetia.Security.TopMostMessageBox.ShowInputBox("Utente dell'account di " + codiceFiscale, codiceFiscale, MessageBoxButtons.OKCancel, string.Empty, string.Empty, 0, true, null, false);
            if (string.IsNullOrWhiteSpace(username)) return null;
            string password = Elvetia.Security.TopMostMessageBox.ShowInputBox("Password dell'account " + username, codiceFiscale, MessageBoxButtons.OKCancel, string.Empty, string.Empty, 0, true, null, true);
            if (string.IsNullOrEmpty(password)) return null;
            JObject reply = Call("POST", "token", new JObject { ["username"] = username, ["password"] = password }, null);
            return Keep(reply, cachingMode, ref refreshToken);
        }
    }
}
