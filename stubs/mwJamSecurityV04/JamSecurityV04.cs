// Stand-in for the host program's mwJamSecurityV04 library (not in the repo, served by no registry):
// the called members only. cipher encrypts the stream with AES-256-CBC under a key derived from a fixed
// pass phrase (random IV written first); it is not the original library's format.
using System.IO;
using System.Security.Cryptography;

namespace mwJamSecurityV04
{
    public class JamSecurityV04
    {
        private static readonly byte[] Salt = { 0x4a, 0x61, 0x6d, 0x56, 0x30, 0x34, 0x53, 0x74 };

        public MemoryStream cipher(MemoryStream input)
        {
            using (var kdf = new Rfc2898DeriveBytes("mwJamSecurityV04", Salt, 10000))
            using (var aes = Aes.Create())
            {
                aes.Key = kdf.GetBytes(32);
                aes.GenerateIV();
                var output = new MemoryStream();
                output.Write(aes.IV, 0, aes.IV.Length);
                using (var enc = aes.CreateEncryptor())
                {
                    byte[] data = input.ToArray();
                    byte[] sealedData = enc.TransformFinalBlock(data, 0, data.Length);
                    output.Write(sealedData, 0, sealedData.Length);
                }
                output.Position = 0;
                return output;
            }
        }
    }
}
