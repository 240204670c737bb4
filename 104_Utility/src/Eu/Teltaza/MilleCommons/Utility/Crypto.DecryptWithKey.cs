using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Eu.Teltaza.MilleCommons.Utility
{
    // Decrypt with a caller's key (061_FSEINI MilleFSE: the certificates' passwords kept in .dat
    // resources): the same AES scheme as DecryptText, the key derived from the given pass phrase.
    public static partial class Crypto
    {
        public static string Decrypt(string text, string key, bool returnInputIfNotEncrypted)
        {
            try
            {
                byte[] data = Convert.FromBase64String(text);
                using (Aes aes = Aes.Create())
                {
                    using (var keyGen = new Rfc2898DeriveBytes(key, Salt, 1000))
                    {
                        aes.Key = keyGen.GetBytes(32);
                    }
                    byte[] iv = new byte[aes.BlockSize / 8];
                    Array.Copy(data, iv, iv.Length);
                    aes.IV = iv;
                    using (var input = new MemoryStream(data, iv.Length, data.Length - iv.Length))
                    using (var cs = new CryptoStream(input, aes.CreateDecryptor(), CryptoStreamMode.Read))
                    using (var reader = new StreamReader(cs, Encoding.UTF8))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch (Exception) when (returnInputIfNotEncrypted)
            {
                return text;
            }
        }
    }
}
