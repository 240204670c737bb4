using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Eu.Teltaza.MilleCommons.Utility
{
    /// <summary>
    /// Text encryption used for the encrypted debug logs and stored credentials (callers: DAO_BASE
    /// DebugLogManager, DAO credentials, 163, 196). Written from its callers: AES with a
    /// key derived from a fixed pass phrase, random IV in front, Base64 out. The product's own key
    /// is not in the code.
    /// </summary>
    public static partial class Crypto
    {
        private static readonly byte[] Salt = Encoding.ASCII.GetBytes("Eu.Teltaza.MilleCommons");
        private const string PassPhrase = "Eu.Teltaza.MilleCommons.Utility.Crypto";

        private static Aes CreateAes()
        {
            Aes aes = Aes.Create();
            using (var keyGen = new Rfc2898DeriveBytes(PassPhrase, Salt, 1000))
            {
                aes.Key = keyGen.GetBytes(32);
            }
            return aes;
        }

        public static string EncryptText(string text)
        {
            using (Aes aes = CreateAes())
            {
                aes.GenerateIV();
                using (var output = new MemoryStream())
                {
                    output.Write(aes.IV, 0, aes.IV.Length);
                    using (var cs = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] plain = Encoding.UTF8.GetBytes(text ?? string.Empty);
                        cs.Write(plain, 0, plain.Length);
                    }
                    return Convert.ToBase64String(output.ToArray());
                }
            }
        }

        /// <summary>
        /// Decrypts a text of EncryptText. With returnInputIfNotEncrypted a text that is not such a
        /// cipher text (a value stored before encryption was switched on) comes back as it is;
        /// otherwise the error is thrown.
        /// </summary>
        public static string DecryptText(string text, bool returnInputIfNotEncrypted = false)
        {
            try
            {
                byte[] data = Convert.FromBase64String(text);
                using (Aes aes = CreateAes())
                {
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
