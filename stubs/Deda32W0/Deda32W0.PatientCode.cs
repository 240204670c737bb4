// Stand-in for the host program's library Deda32W0 (see Deda32W0.cs): the patient-code generator
// the patient export (073) and the Freenet client (050) draw new patient codes from. The callers
// retry while the code is taken; this draws 7 random digits and capital letters.
using System.Security.Cryptography;
using System.Text;

namespace Utility
{
    public static partial class Deda32W0
    {
        public static string GeneratePatientCode()
        {
            const string chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            var bytes = new byte[7];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(bytes);
            var sb = new StringBuilder();
            foreach (byte b in bytes)
                sb.Append(chars[b % chars.Length]);
            return sb.ToString();
        }
    }
}
