using Utility;

namespace GestioneAllegatiLib
{
    /// <summary>
    /// The doctor's cloud password is kept crypted by the host (users' RRS-net password);
    /// LogicCloud reads it in clear through this, as the host's crypt library gives it.
    /// </summary>
    internal static class CredentialExtensions
    {
        public static string rrs_pwd_decrypt(this string pwd)
        {
            return Deda32W0.rrs_pwd_decrypt(pwd);
        }
    }
}
