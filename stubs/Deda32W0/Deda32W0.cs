// Stand-in for the host program's password-crypt library (Deda32W0; 115 calls it
// SyncRRS_New.Norritix32W0), which is not in the repository. The sync parts call only
// rrs_pwd_crypt/rrs_pwd_decrypt on the "user|encrypted password" credential the host hands over.
// This stand-in keeps the password as Base64 of its UTF-8 bytes, so what rrs_pwd_crypt writes
// rrs_pwd_decrypt reads back; it is not the host's scheme.
using System;
using System.Text;

namespace Utility
{
    public static partial class Deda32W0
    {
        public static string rrs_pwd_crypt(string pwd)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(pwd ?? string.Empty));
        }

        public static string rrs_pwd_decrypt(string pwd)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(pwd ?? string.Empty));
        }
    }
}
