using System;
using Beans;

namespace DradeVia
{
    public partial class DradeVia
    {
        /// <summary>
        /// Checks the password of a host-program user against its local (database) password, as
        /// CheckLocalPassword does, for the callers outside the SSO dialog (MillepatPorting.Connetti,
        /// the ECG and attachments programs). origin names where the request comes from (a host, a
        /// computed hash) and is used as the SSO e-mail of the audit; message is empty on success.
        /// </summary>
        public static bool VerifyPassword_LOCAL(IUser user, string origin, string password, out string message)
        {
            if (user == null)
            {
                message = "utente non trovato";
                return false;
            }
            bool valid = CheckLocalPassword(user, origin ?? string.Empty, password ?? string.Empty);
            message = valid ? string.Empty : "password errata";
            return valid;
        }
    }
}
