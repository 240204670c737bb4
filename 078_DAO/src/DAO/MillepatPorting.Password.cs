using System.Security.Cryptography;
using System.Text;
using Beans;

namespace DAO
{
    public partial class MillepatPorting
    {
        /// <summary>
        /// Checks a password against the user's local one, kept (as DradeVia.SaveLocalPassword
        /// writes it) as the MD5 of the password in capitals, in hexadecimal: the letter case of
        /// the password does not count. A user with no stored password never matches.
        /// </summary>
        public static bool ControllaPassword(IUser user, string password)
        {
            string stored = ((INorvatecUser)user)?.Password;
            if (string.IsNullOrEmpty(stored) || password == null)
            {
                return false;
            }
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.Default.GetBytes(password.ToUpperInvariant()));
                var hex = new StringBuilder();
                foreach (byte b in hash)
                {
                    hex.Append(b.ToString("X2"));
                }
                return hex.ToString() == stored.ToUpperInvariant();
            }
        }
    }
}
