// Stand-in for the host program's mwJamSecurityV04 library (not in the repo, served by no registry):
// the called members only. cipher encrypts the stream with AES-256-CBC under a key derived from a fixed
// pass phrase (random IV written first); it is not the original library's format.
// The (file, stream) form is the one the XDE sender (054) and receiver (102) both call on the same
// file to seal and to open it, so it is its own inverse: the file's bytes XOR a SHA-256 counter
// keystream from the same pass phrase, written into the stream.
using System.IO;
using System.Security.Cryptography;

namespace mwJamSecurityV04
{
    public class JamSecurityV04
    {
        private static readonly byte[] Salt = { 0x4a, 0x61, 0x6d, 0x56, 0x30, 0x34, 0x53, 0x74 };

        private readonly string _path;
        private readonly MemoryStream _output;

        public JamSecurityV04() { }

        public JamSecurityV04(string path, MemoryStream output)
        {
            _path = path;
            _output = output;
        }

        public MemoryStream cipher()
        {
            byte[] data = File.ReadAllBytes(_path);
            using (var sha = SHA256.Create())
            {
                byte[] block = null;
                for (int i = 0; i < data.Length; i++)
                {
                    if (i % 32 == 0)
                        block = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes("mwJamSecurityV04:" + (i / 32)));
                    data[i] ^= block[i % 32];
                }
            }
            _output.SetLength(0);
            _output.Write(data, 0, data.Length);
            _output.Position = 0;
            return _output;
        }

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
