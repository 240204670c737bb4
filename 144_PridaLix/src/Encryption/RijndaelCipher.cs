/*
 * Encrypts a string into Base64 text and decrypts it back with Rijndael. Both methods derive the
 * key and IV the same way, through PBKDF2 from the passphrase and the single static salt, so
 * Decrypt reverses Encrypt only when given the same passphrase. Encrypt sends text through a
 * writer, a cipher stream and a memory buffer, and Decrypt runs that chain in reverse.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace Encryption
{
    internal class RijndaelCipher
    {

        #region metodi
        public static string Encrypt(string plainText, string passPhrase)
        {
            // Empty strings are rejected along with null, and both raise ArgumentNullException.
            if ((string.IsNullOrEmpty(plainText)))
            {
                throw ((new ArgumentNullException(ResourceStrings.StringTable.L2TFRIKGCi(0))));
            }
            if ((string.IsNullOrEmpty(passPhrase)))
            {
                throw ((new ArgumentNullException(ResourceStrings.StringTable.L2TFRIKGCi(22))));
            }
            string result = null;
            System.Security.Cryptography.RijndaelManaged symmetricKey = null;
            try {
                System.Security.Cryptography.Rfc2898DeriveBytes password = new System.Security.Cryptography.Rfc2898DeriveBytes(passPhrase, salt);
                symmetricKey = new System.Security.Cryptography.RijndaelManaged();
                // With the RijndaelManaged defaults of a 256-bit key and a 128-bit block, this
                // takes 32 bytes for the key and the next 16 from the same derived stream for the
                // IV.
                symmetricKey.Key = password.GetBytes((symmetricKey.KeySize / 8));
                symmetricKey.IV = password.GetBytes((symmetricKey.BlockSize / 8));
                System.Security.Cryptography.ICryptoTransform encryptor = symmetricKey.CreateEncryptor(symmetricKey.Key, symmetricKey.IV);
                using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream()) {
                    using (System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, encryptor, System.Security.Cryptography.CryptoStreamMode.Write)) {
                        using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(cryptoStream)) {
                            streamWriter.Write(plainText);
                        }
                    }

                    // ToArray runs only after the writer's using block has closed the cipher
                    // stream, which writes the final padded block. Reading earlier would drop that
                    // tail. MemoryStream.ToArray still works after the stream is closed.
                    result = System.Convert.ToBase64String(memoryStream.ToArray());
                }
            }
            finally {
                // Clear runs even when derivation or encryption throws.
                if ((symmetricKey != null)) {
                    symmetricKey.Clear();
                }
            }
            return result;
        }
        public static string Decrypt(string cipherText, string passPhrase)
        {
            if ((string.IsNullOrEmpty(cipherText)))
            {
                throw ((new ArgumentNullException(ResourceStrings.StringTable.L2TFRIKGCi(50))));
            }
            if ((string.IsNullOrEmpty(passPhrase)))
            {
                throw ((new ArgumentNullException(ResourceStrings.StringTable.L2TFRIKGCi(22))));
            }
            System.Security.Cryptography.RijndaelManaged symmetricKey = null;
            string result = null;
            try {
                System.Security.Cryptography.Rfc2898DeriveBytes password = new System.Security.Cryptography.Rfc2898DeriveBytes(passPhrase, salt);
                symmetricKey = new System.Security.Cryptography.RijndaelManaged();
                symmetricKey.Key = password.GetBytes((symmetricKey.KeySize / 8));
                symmetricKey.IV = password.GetBytes((symmetricKey.BlockSize / 8));
                System.Security.Cryptography.ICryptoTransform decryptor = symmetricKey.CreateDecryptor(symmetricKey.Key, symmetricKey.IV);
                // Input that is not valid Base64 makes FromBase64String throw FormatException
                // before any decryption happens.
                using (System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(System.Convert.FromBase64String(cipherText))) {
                    using (System.Security.Cryptography.CryptoStream cryptoStream = new System.Security.Cryptography.CryptoStream(memoryStream, decryptor, System.Security.Cryptography.CryptoStreamMode.Read)) {
                        using (System.IO.StreamReader streamReader = new System.IO.StreamReader(cryptoStream)) {
                            // The reader's default UTF-8 decoding matches the writer's default
                            // encoding in Encrypt.
                            result = streamReader.ReadToEnd();
                        }
                    }
                }
            }
            finally {
                if ((symmetricKey != null)) {
                    symmetricKey.Clear();
                }
            }
            return result;
        }
        #endregion

        #region dati
        /// <summary>
        /// Both methods share this salt. Rfc2898DeriveBytes throws if the salt is shorter than 8
        /// bytes.
        /// </summary>
        private static byte[] salt;
        #endregion

        #region inizializzatore
        static RijndaelCipher()
        {
            // Set once, before either method first runs, from the ASCII bytes of a table string.
            salt = System.Text.Encoding.ASCII.GetBytes(ResourceStrings.StringTable.L2TFRIKGCi(74));
        }
        #endregion

    }


}
